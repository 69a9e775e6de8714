using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of an parameter of a physics user definition
    /// </summary>
    [PublishedApplication("Project")]
    [SimEntity("parameter", Public = true, Description = "Definition of a task parameter.")]
    public class Parameter : SimEntity
    {
        /// <summary>
        /// Gets or sets the usage of the parameter.
        /// </summary>
        /// <value>The usage.</value>
        [XmlAttribute("usage", Mandatory = true)]
        public string Usage { get; set; }

        /// <summary>
        /// Gets or sets the control of the parameter.
        /// </summary>
        /// <value>The control.</value>
        [XmlAttribute("control", Mandatory = true)]
        public string Control { get; set; }
    }
}
