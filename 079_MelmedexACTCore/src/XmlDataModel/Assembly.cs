/*
 * Maps an assembly element to load, naming a mandatory source and namespace plus an optional
 * context; it is published to every application except the wizard.
 */
using System;
using System.Linq;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[XmlTag("assembly", Description = "Assembly to load.")]
	[PublishedApplication(PublishedApplicationAttribute.Applications.All, ExcludedApplications= new String[]{"Wizard"})]
	public class Assembly : Tag
	{
		[XmlAttribute("src", Mandatory = true)]
		public string Src { get; set; }

		[XmlAttribute("namespace", Mandatory = true)]
		public string Namespace { get; set; }

		[XmlAttribute("context")]
		public string Context { get; set; }
	}
}
