/*
 * Wizard-published element that ties a mandatory component name to its data, kept as the element's
 * default content in a string dictionary.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[XmlTag("ComponentData", Description = "Definition of the data of a component.")]
	[PublishedApplication(PublishedApplicationAttribute.Applications.Wizard)]
	public class ComponentData : Tag
	{
		public ComponentData()
		{
			// Created empty so Datas is non-null even when the element has no content.
			Datas = new Dictionary<string, string>();
		}

		[XmlAttribute("component", Mandatory = true)]
		public string ComponentName { get; set; }

		[XmlDefault]
		public Dictionary<string, string> Datas { get; set; }
	}
}
