// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Locale
{
    /// <summary>Formats user messages; the stand-in has one language, so the text is the key itself.</summary>
    public static partial class Message
    {
        public static string Format(string format, params object[] arguments)
        {
            return arguments == null || arguments.Length == 0 ? format : string.Format(format, arguments);
        }
    }
}
