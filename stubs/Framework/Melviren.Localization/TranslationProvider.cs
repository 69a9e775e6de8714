// Stand-in of the host framework's translation provider (see README): the stand-in has one
// language, so a text is its own translation.
namespace Melviren.Localization
{
    public partial class TranslationProvider
    {
        public string Translate(string text)
        {
            return text;
        }
    }
}
