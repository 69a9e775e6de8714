/*
 * Projectdata element that collects DataEntity children into a list and records the element that
 * owns it.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[XmlTag("projectdata")]
	public class ProjectData : Tag
	{
		[XmlChildrenTags(typeof(DataEntity))]
		public List<DataEntity> EntityCollection { get; set; }

		[XmlParentPropertyInfo]
		public object Parent { get; set; }
	}
}
