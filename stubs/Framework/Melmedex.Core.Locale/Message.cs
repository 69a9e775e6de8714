// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Locale
{
    /// <summary>Builds user messages; the stand-in holds no translations, so the text is its own key.</summary>
    public static partial class Message
    {
        public static string Format(string text, params object[] args)
        {
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
