using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.XmlDataModel
{
	/// <summary>
	/// Defines a property
	/// </summary>
	[XmlTag("property", Description = "Definition of a property of any user object.")]
    [PublishedApplication("All")]
    public class Property : PropertyBase
    {
        /// <summary>
        /// Gets or sets the name of the control to use to display the property.
        /// </summary>
        /// <value>
        /// The control.
        /// </value>
        [XmlAttribute("control", Mandatory = true)]
		public string PropertyControl { get { return Control; } set { Control = value; } }
    }
}
