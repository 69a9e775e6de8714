/*
 * Callback element with an optional object type, which defaults to ObjectTypeEnum.Unknown, and an
 * optional name.
 */
using System;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.XmlDataModel
{	
	[XmlTag("CallbackOnActiveObjectChange")]		
	public class CallbackOnActiveObjectChange : CallbackBase
	{
		[XmlAttribute("type", DefaultValue=ObjectTypeEnum.Unknown)]
		public ObjectTypeEnum Type { get; set; }

		[XmlAttribute("name")]
		public string Name { get; set; }
	}
}
