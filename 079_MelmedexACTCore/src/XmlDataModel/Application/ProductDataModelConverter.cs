/*
 * Describes a wizard-published XML converter that binds a product to a data model, where both
 * attributes are mandatory. Nested UserObjectConverter and Callbacks children are gathered into
 * lists. Four named callbacks hook into the conversion. OnWriteInput and OnReadInput are typed to
 * take the application data model with a StreamWriter or StreamReader. OnSendData and
 * OnSendBackData take a plain object with the external API.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Common;
using System.IO;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
	[XmlTag("ProductDataModelConverter", Description = "Definition of a data converter associated to a product.<br/>")]
	[PublishedApplication(PublishedApplicationAttribute.Applications.Wizard)]
	public class ProductDataModelConverter : Tag
	{
		[XmlAttribute("product", Mandatory = true)]
		public string Product { get; set; }

		[XmlAttribute("dataModel", Mandatory = true)]
		public string DataModel { get; set; }

		/// <summary>
		/// Each UserObjectConverter child of this element is collected here, giving one converter
		/// per user object inside the product-level converter.
		/// </summary>
		[XmlChildrenTags]
		public List<UserObjectConverter> UserObjectConverters { get; set; }

		[XmlChildrenTags]
		public List<Callbacks> Callbacks { get; set; }

		/// <summary>
		/// The CallbackType sets the signature the referenced function must have; here the data
		/// model is paired with a writer to emit input.
		/// </summary>
		[XmlTagCallback("OnWriteInput", CallbackType = typeof(ActionCallback<IApplicationDataModel, StreamWriter>))]
		public Callback OnWriteInput { get; set; }

		[XmlTagCallback("OnReadInput", CallbackType = typeof(ActionCallback<IApplicationDataModel, StreamReader>))]
		public Callback OnReadInput { get; set; }

		[XmlTagCallback("OnSendData", CallbackType = typeof(ActionCallback<object, IExtAPI>))]
		public Callback OnSendData { get; set; }

		[XmlTagCallback("OnSendBackData", CallbackType = typeof(ActionCallback<object, IExtAPI>))]
		public Callback OnSendBackData { get; set; }
	}
}
