// Stand-in of the host framework (see README): the language and translation provider of the
// messages.
namespace Melmedex.Core.Locale
{
    public partial class MessageCatalog
    {
        public object TranslationProvider { get; private set; }

        public string Language { get; private set; }

        public void SetTranslationProvider(object provider)
        {
            TranslationProvider = provider;
        }

        public void SetLanguage(string language)
        {
            Language = language;
        }
    }
}
