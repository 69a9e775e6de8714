/*
 * Project-published SimEntity declared through the entity tag, adding a mandatory datatype
 * attribute.
 */
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[SimEntity("entity", Description = "Definition of a custom component data entity.", Public = true)]
	[PublishedApplication(PublishedApplicationAttribute.Applications.Project)]
	public class DataEntity : SimEntity
	{
		[XmlAttribute("datatype", Mandatory = true)]
		public string DataType { get; set; }
	}
}
