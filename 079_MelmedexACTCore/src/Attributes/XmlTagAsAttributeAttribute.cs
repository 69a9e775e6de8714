using System;
using Melmedex.ACT.Core.Xml;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// An attribute which has the data model property build from another tag and not an attribute
    /// Note: Used on the properties in the SpecificationX.cs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class XmlTagAsAttributeAttribute : XmlBaseAttribute
    {
        /// <summary>
        /// Optional unless Mandatory is set as a named argument.
        /// </summary>
        public XmlTagAsAttributeAttribute(string name)
        {
            this.Name = name;
            this.Mandatory = false;
        }
    }
}
