/*
 * Base for simulation entities read from XML. It gathers property children, one attributes block,
 * callback groups, and name, version, caption, class and icon attributes, plus a set of lifecycle
 * callbacks. A details child element is ignored while reading. Each callback property gets its
 * expected signature from CallbackType. PublishedApplication attributes restrict many callbacks to
 * Mechanical, or to every application except the wizard, and several are marked not public.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
	/// <summary>
	/// Any details child is skipped by the reader instead of being mapped to a property.
	/// </summary>
	[XmlIgnoreChild("details")]
	public class SimEntity : Tag
	{		
		/// <summary>
		/// Property, PropertyGroup and PropertyTable children all go into one list typed on
		/// PropertyBase.
		/// </summary>
		[XmlChildrenTags(typeof(PropertyTable))]
		[XmlChildrenTags(typeof(PropertyGroup))]
		[XmlChildrenTags(typeof(Property))]
		public List<PropertyBase> Properties { get; set; }

		/// <summary>
		/// A single attributes child, unlike the list-valued Callbacks below.
		/// </summary>
		[XmlChildrenTags]
		public Attributes Attributes { get; set; }

		[XmlAttribute("name", Mandatory = true)]
		public string Name { get; set; }

		/// <summary>
		/// Version is mandatory here, whereas ControlTemplate makes it optional with a default of
		/// 1.
		/// </summary>
		[XmlAttribute("version", Mandatory=true)]
		public int Version { get; set; }

		string _caption;

		[XmlAttribute("caption")]
		public string Caption
		{
			get
			{
				// Falls back to Name only when no caption was set; for example, name "Load" with
				// no caption shows "Load", while an empty caption stays empty.
				return _caption == null ? Name : _caption;
			}
			set
			{
				_caption = value;
			}
		}

		/// <summary>
		/// Defaults to true and is published to Mechanical only.
		/// </summary>
		[XmlAttribute("contextual", DefaultValue = true)]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public bool Contextual { get; set; }

		[XmlAttribute("class")]
		public string Class { get; set; }

		[XmlAttribute("icon")]
		public string Icon { get; set; }

		/// <summary>
		/// Several Callbacks groups may appear; each group records this entity as its parent.
		/// </summary>
		[XmlChildrenTags]
		public List<Callbacks> Callbacks { get; set; }

		/// <summary>
		/// CanAdd, OnMigrate, OnAdd and OnInit are offered everywhere except the wizard; all other
		/// published callbacks below are Mechanical only.
		/// </summary>
		[XmlTagCallback("CanAdd", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.CanAdd))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.All, ExcludedApplications = new String[] { "Wizard" })]
		public Callback CanAdd { get; set; }

		/// <summary>
		/// CanDuplicate and CanRemove each use their own callback type.
		/// </summary>
		[XmlTagCallback("CanDuplicate", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.CanDuplicate))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback CanDuplicate { get; set; }

		[XmlTagCallback("CanRemove", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.CanRemove))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback CanRemove { get; set; }

		[XmlTagCallback("IsValid", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.IsValidLocation))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback IsValid { get; set; }

		[XmlTagCallback("OnMigrate", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnEntityMigrate))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.All, ExcludedApplications = new String[] { "Wizard" })]
		public Callback OnMigrate { get; set; }

		/// <summary>
		/// OnSuppress and OnUnsuppress share one signature, so one function can serve both if it
		/// tells the cases apart.
		/// </summary>
		[XmlTagCallback("OnSuppress", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnSuppressedStateChanged))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback OnSuppress { get; set; }

		[XmlTagCallback("OnUnsuppress", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnSuppressedStateChanged))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback OnUnsuppress { get; set; }

		/// <summary>
		/// OnAdd and OnRemove share OnAddRemove, just as OnShow and OnHide share OnShowHide.
		/// </summary>
		[XmlTagCallback("OnAdd", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnAddRemove))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.All, ExcludedApplications = new String[] { "Wizard" })]
		public Callback OnAdd { get; set; }

		[XmlTagCallback("OnRemove", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnAddRemove))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback OnRemove { get; set; }

		[XmlTagCallback("OnShow", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnShowHide))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback OnShow { get; set; }

		[XmlTagCallback("OnHide", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnShowHide))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback OnHide { get; set; }

		[XmlTagCallback("OnInit", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnInitEntity))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.All, ExcludedApplications = new String[] { "Wizard" })]
		public Callback OnInit { get; set; }

		/// <summary>
		/// OnDuplicate reuses OnInitEntity, so a duplicate is handled with the same signature as a
		/// newly initialised entity.
		/// </summary>
		[XmlTagCallback("OnDuplicate", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnInitEntity))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback OnDuplicate { get; set; }

		/// <summary>
		/// OnClearData and OnGenerateData share OnDataStateChanged; OnGenerateData is marked not
		/// public.
		/// </summary>
		[XmlTagCallback("OnClearData", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnDataStateChanged))]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback OnClearData { get; set; }

		[XmlTagCallback("OnGenerateData", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnDataStateChanged), Public = false)]
		[PublishedApplication(PublishedApplicationAttribute.Applications.Mechanical)]
		public Callback OnGenerateData { get; set; }


		/// <summary>
		/// OnReady, OnBodySuppressStateChange and OnAfterGeometryUpdate carry no
		/// PublishedApplication attribute and are all marked not public.
		/// </summary>
		[XmlTagCallback("OnReady", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnReady), Public = false)]
		public Callback OnReady { get; set; }

		/// <summary>
		/// OnAfterGeometryUpdate below uses the plain ActionCallback type, which takes no typed
		/// arguments.
		/// </summary>
		[XmlTagCallback("OnBodySuppressStateChange", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.OnBodySupressStateChange), Public = false)]
		public Callback OnBodySuppressStateChange { get; set; }

		/// <summary>
		/// OnAfterGeometryUpdate
		/// </summary>
		[XmlTagCallback("OnAfterGeometryUpdate", CallbackType = typeof(Melmedex.ACT.Core.Callbacks.ActionCallback), Public = false)]
		public Callback OnAfterGeometryUpdate { get; set; }
	}
}
