using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.XmlDataModel
{
	/// <summary>
	/// Defines a class to group a collection of properties
	/// </summary>
	[XmlTag("propertygroup", Description = "Definition of a property group of any user object.")]
    [PublishedApplication("All")]
    public class PropertyGroup : PropertyBase
    {
        /// <summary>
        /// Gets or sets a list of properties that belong to this group.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        [XmlChildrenTags(typeof(PropertyTable))]
        [XmlChildrenTags(typeof(Property))]
        [XmlChildrenTags(typeof(PropertyGroup))]
        public List<PropertyBase> Properties {get; set;}

        /// <summary>
        /// Indicate how the group of properties should be shown on the user interface.
        /// </summary>
        /// <value>
        /// The display.
        /// </value>
        [XmlAttribute("display", DefaultValue=PropertyDisplayEnum.Expanded)]
		public PropertyDisplayEnum Display {get; set;}

        /// <summary>
        /// Gets or sets the control to display for the property.
        /// </summary>
        /// <value>
        /// The control.
        /// </value>
        [XmlAttribute("control")]
		public string PropertyGroupControl { get { return Control; } set { Control = value; } }
    }
}
