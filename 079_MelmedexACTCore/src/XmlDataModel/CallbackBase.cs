/*
 * Shared base for callback elements: element text names the function, the owning Callbacks group
 * is recorded, and caninterrupt defaults to false.
 */
using System;
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
	public class CallbackBase : Tag
	{		
		[XmlContent]
		public string FunctionName { get; set; }

		[XmlParentPropertyInfo]
		public Callbacks Callbacks { get; set; }

		[XmlAttribute("caninterrupt", DefaultValue= false)]
		public Boolean CanInterrupt { get; set; }
	}
}
