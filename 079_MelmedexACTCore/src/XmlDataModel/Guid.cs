namespace Melmedex.ACT.Core.XmlDataModel
{
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.System;

    /// <summary>
    /// Extension unique identifier
    /// </summary>
    [PublishedApplication("All", ExcludedApplications = new string[] { "Wizard" })]
    [XmlTag("guid", Description="Extension unique identifier", ValueName="guid")]
    public class Guid : Tag
    {
        /// <summary>
        /// Extension artificial short unique identifier.
        /// </summary>
        [XmlAttribute("shortid")]
        public string ShortId { get; set; }

        /// <summary>
        /// Extension unique guid in its context.
        /// </summary>
        [XmlContent]
        public string Content { get; set; }
    }
}
