namespace Melmedex.ACT.Core.XmlDataModel
{
    using Melmedex.ACT.Core.Attributes;

    /// <summary>
    /// Filter python files.
    /// </summary>
    [XmlTag("filter")]
    public class Filter : Tag
    {
        /// <summary>
        /// Name of the animation tool.  It is not used.
        /// </summary>
        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        /// <summary>
        /// Directory to be filtered.
        /// </summary>
        [XmlAttribute("src")]
        public string Src { get; set; }

        /// <summary>
        /// Directory to be filtered.
        /// </summary>
        [XmlContent]
        public string Content { get; set; }
    }
}
