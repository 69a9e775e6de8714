/*
 * Declares two wizard-published XML tags. UserObject is a SimEntity that adds a parent, a
 * cardinality and a flag saying whether it is based on the XML definition. UserObjectConverter
 * names a mandatory user object and binds four callbacks to it. It has the same shape as
 * ProductDataModelConverter, but every callback here is typed on IUserObject instead of the
 * application data model or a plain object.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using System.IO;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
	[XmlTag("UserObject", Description="User Object")]
	[PublishedApplication(PublishedApplicationAttribute.Applications.Wizard)]
	public class UserObject : SimEntity
	{
		/// <summary>
		/// apply only on wizard mode
		/// </summary>
		[XmlAttribute("parent")]
		public string Parent { get; set; }

		/// <summary>
		/// Cardinality is kept as a string, defaulting to "0+" when the attribute is absent; this
		/// type does not parse it.
		/// </summary>
		[XmlAttribute("cardinality", DefaultValue = "0+")]
		public string Cardinality { get; set; }

		/// <summary>
		/// Defaults to true when the attribute is omitted.
		/// </summary>
		[XmlAttribute("basedonxmldefinition", DefaultValue=true)]
		public Boolean BasedOnXmlDefinition { get; set; }
	}

	[XmlTag("UserObjectConverter", Description = "Definition of a data converter associated to a product.<br/>")]
	[PublishedApplication(PublishedApplicationAttribute.Applications.Wizard)]
	public class UserObjectConverter : Tag
	{
		[XmlAttribute("userObject", Mandatory=true)]
		public string UserObject { get; set; }

		[XmlChildrenTags]
		public List<Callbacks> Callbacks { get; set; }

		/// <summary>
		/// Read and write callbacks pair the user object with a stream, while the send callbacks
		/// pair it with the external API.
		/// </summary>
		[XmlTagCallback("OnWriteInput", CallbackType = typeof(ActionCallback<IUserObject, StreamWriter>))]
		public Callback OnWriteInput { get; set; }

		[XmlTagCallback("OnReadInput", CallbackType = typeof(ActionCallback<IUserObject, StreamReader>))]
		public Callback OnReadInput { get; set; }

		[XmlTagCallback("OnSendData", CallbackType = typeof(ActionCallback<IUserObject, IExtAPI>))]
		public Callback OnSendData { get; set; }

		[XmlTagCallback("OnSendBackData", CallbackType = typeof(ActionCallback<IUserObject, IExtAPI>))]
		public Callback OnSendBackData { get; set; }
	}
}
