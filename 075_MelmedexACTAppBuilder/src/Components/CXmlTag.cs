using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.AppBuilder.Components
{
    /// <summary>
    /// A component that manages a Xml Tag linked to an entity.
    /// </summary>
    internal class CXmlTag : IDEComponent
    {
        /// <summary>
        /// The tag.
        /// </summary>
        public Tag Tag { get; set; }

        /// <summary>
        /// Get the tag (with a type).
        /// </summary>
        public T GetTag<T>() where T : Tag
        {
            // A direct cast: throws InvalidCastException if Tag is not a T, and a null Tag gives
            // null.
            return (T)Tag;
        }

        /// <summary>
        /// Build a tag component.
        /// </summary>
        /// <param name="tag">The tag</param>
        public CXmlTag(Tag tag)
        {
            // Tag has a public setter, so it can be replaced after construction.
            Tag = tag;
        }
    }
}
