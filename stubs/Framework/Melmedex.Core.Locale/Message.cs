// Stand-in of the host framework (see README): localisable messages, written from its callers. The text is
// used as given (no translation tables).
namespace Melmedex.Core.Locale
{
    public static partial class Message
    {
        public static string Format(string format, params object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
