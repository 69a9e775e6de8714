/*
 * Maps an ActionCallback XML element to a callback that adds a mandatory name, an optional icon,
 * and a caption that falls back to the name.
 */
using System;
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[XmlTag("ActionCallback")]
	public class Action : CallbackBase
	{		
		[XmlAttribute("name", Mandatory = true)]
		public string Name { get; set; }

		string _caption;

		[XmlAttribute("caption")]
		public string Caption
		{
			get
			{
				// Only a null caption falls back to Name; an empty caption string is returned
				// unchanged.
				return _caption == null ? Name : _caption;
			}
			set
			{
				_caption = value;
			}
		}

		[XmlAttribute("icon")]
		public string Icon { get; set; }
	}
}
