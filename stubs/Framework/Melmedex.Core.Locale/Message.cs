// Stand-in of the host framework: localised message texts; the stand-in has one language, so it formats the text as given.
namespace Melmedex.Core.Locale
{
    public static partial class Message
    {
        public static string Format(string text, params object[] args)
        {
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
