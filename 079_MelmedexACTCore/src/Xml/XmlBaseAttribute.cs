using System;

namespace Melmedex.ACT.Core.Xml
{
    /// <summary>
    /// Base for attributes with a name that only subclasses can set.
    /// </summary>
    public abstract class XmlBaseAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; protected set; }

        /// <summary>
        /// Is this attribute mandatory ?
        /// </summary>
        /// <value>
        /// The mandatory.
        /// </value>
        public bool Mandatory { get; set; }
    }
}
