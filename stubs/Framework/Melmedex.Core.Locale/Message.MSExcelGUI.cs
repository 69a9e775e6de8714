// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Locale
{
    public static partial class Message
    {
        /// <summary>The text in the translation context named (the stand-in has one language: the text itself).</summary>
        public static string FormatWithContext(string context, string format, params object[] arguments) { return Format(format, arguments); }
    }
}
