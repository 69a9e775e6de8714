namespace Melmedex.ACT.Core.XmlDataModel
{
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.System;

    /// <summary>
    /// IO item of a task 
    /// </summary>
    [PublishedApplication("Project")]
    public class IOItem : InputBase
    {
        /// <summary>
        /// The type of input/output
        /// </summary>
        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// The IO item format
        /// </summary>
        [XmlAttribute("format")]
        public string Format { get; set; }
    }
}
