// Stand-in of the host framework's Melmedex.Utilities.Sdk.PublishedAttribute: the level of support given to a
// member published to extension scripts.
namespace Melmedex.Utilities.Sdk
{
    public partial class PublishedAttribute
    {
        public PublishedAttribute() { }

        public PublishedAttribute(SupportLevel level) { Level = level; }

        public SupportLevel Level { get; private set; }
    }

    public enum SupportLevel
    {
        Full,
        Beta,
        Internal
    }
}
