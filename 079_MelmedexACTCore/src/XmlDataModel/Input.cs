namespace Melmedex.ACT.Core.XmlDataModel
{
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.System;

    /// <summary>
    /// Definition of a task Input
    /// </summary>
    [PublishedApplication("Project")]
    [SimEntity("input", Public=true, Description="Definition of a task input.")]
    public class Input : IOItem
    {
        /// <summary>
        /// Defines the item count of the input
        /// </summary>
        [XmlAttribute("count", DefaultValue=-1)]
        public int Count { get; set; }
    }
}
