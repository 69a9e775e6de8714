// Stand-in of the host framework (see README): the host's localized text of a string, as the Engineering Data GUI
// (031) reads it; the stand-in holds no translations, so the text is its own.
namespace Melmedex.Utilities
{
    public static class Localize
    {
        public static string Value(string text)
        {
            return text;
        }
    }
}
