// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Locale
{
    public static partial class Message
    {
        /// <summary>Marks a text for the translation files; the text itself is used.</summary>
        public static string MarkAsTranslatable(string text) { return text; }
    }
}
