using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.XmlDataModel
{
	/// <summary>
	/// Definition of a property table.
	/// </summary>
	[XmlTag("propertytable", Description = "Definition of a property table of any user object.")]
    [PublishedApplication("All")]
    public class PropertyTable : PropertyBase
    {
        /// <summary>
        /// Indicate if the table accepts empty values (the table is empty initially and no add/remove buttons is displayed).
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow empty]; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("allowempty", DefaultValue=false)]
		public bool AllowEmpty {get; set;}
        
        /// <summary>
        /// Gets or sets the list of properties each line of the table is made of.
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
        /// Gets or sets the control to use to display the property.
        /// </summary>
        /// <value>
        /// The control.
        /// </value>
        [XmlAttribute("control")]
		public string PropertyTableControl { get { return Control; } set { Control = value; } }
    }
}
