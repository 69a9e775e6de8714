/*
 * Describes a toolbar or menu entry, published to every application except the wizard. Entries can
 * nest further entries and separators, so a tree of Entry elements forms a menu. An entry can name
 * a user object and an icon, hold Callbacks groups, and bind an OnClick callback that receives an
 * IDataModelObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
	/// <summary>
	/// Entry class to construct the extension toolbar or menu
	/// </summary>
	[XmlTag("entry", Description="Add an entry in the toolbar")]
	[PublishedApplication(PublishedApplicationAttribute.Applications.All, ExcludedApplications=new String[] {"Wizard"})]
	public class Entry : EntryBase
	{
		// Unlike SimEntity and Action, Caption has no fallback to Name, so an entry without a
		// caption yields null.
		private string _caption;

		[XmlAttribute("name", Mandatory = true)]
		public string Name { get; set; }

		[XmlAttribute("caption")]
		public string Caption
		{
			get { return _caption; }
			set { _caption = value; }
		}

		[XmlAttribute("userobject")]
		public string UserObject { get; set; }

		[XmlAttribute("Icon")]
		public string Icon { get; set; }

		// Both child types share EntryBase, so entries and separators can sit in one ordered list.
		[XmlChildrenTags(typeof(Entry))]
		[XmlChildrenTags(typeof(Separator))]
		public List<EntryBase> Entries { get; set; }

		[XmlChildrenTags]
		public List<Callbacks> Callbacks { get; set; }

		[XmlTagCallback("OnClick", CallbackType = typeof(ActionCallback<IDataModelObject>))]
		public Callback OnClick { get; set; }


	}
}
