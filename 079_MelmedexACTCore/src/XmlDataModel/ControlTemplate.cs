/*
 * Named, versioned template element; its version is optional and defaults to 1.
 */
using System;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;
using System.Dynamic;
using System.ComponentModel;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[XmlTag("ControlTemplate")]	
	public class ControlTemplate : Tag
	{
		[XmlAttribute("name", Mandatory = true)]
		public string Name { get; set; }

		[XmlAttribute("version", Mandatory=false, DefaultValue=1)]
		public int Version { get; set; }
		
		/// <summary>
		/// Takes one PropertyGroup, PropertyTable or Property child, held as a single PropertyBase
		/// rather than the list SimEntity uses.
		/// </summary>
		[XmlChildrenTags(typeof(PropertyGroup))]
		[XmlChildrenTags(typeof(PropertyTable))]
		[XmlChildrenTags(typeof(Property))]
		public PropertyBase Property { get; set; }
	}
}
