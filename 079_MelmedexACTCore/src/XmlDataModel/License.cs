namespace Melmedex.ACT.Core.XmlDataModel
{
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.System;

    /// <summary>
    /// Information about the license.
    /// </summary>
    [PublishedApplication("All")]
    [XmlTag("License", Public=false)]
    public class License : Tag
    {
        /// <summary>
        /// License name
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }
    }
}
