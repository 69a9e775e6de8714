using System;
using System.Xml.Serialization;
using Melmedex.Core;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using IronPython.Runtime.Types;
using Newtonsoft.Json;
using Melmedex.ACT.Core.Utilities;

namespace Melmedex.ACT.Core.UI
{
	public class ComponentDefinition
	{

		public XmlDataModel.UI.ComponentDefinition Definition
		{
			get { return _definition; }
			// Order matters: Extension must be set before Definition, or the "@extension" suffix
			// is neither stripped nor appended.
			set
			{
				_definition = value;

				// ShortName drops the last "@" plus extension name; with extension "ext",
				// "chart@ext" gives "chart".
				ShortName = _definition.Name;
				if (Extension != null)
				{
					int atPos = ShortName.LastIndexOf("@" + Extension.Name, StringComparison.Ordinal);
					if (atPos >= 0)
						ShortName = ShortName.Substring(0, atPos);
				}

				// The stored name is rewritten to the full identifier, so assigning the same
				// definition twice strips and re-adds the suffix without doubling it.
				_definition.Name = GetIdentifier();
				// An empty directory falls back to the extension's install folder, or to the HTML
				// install folder when there is no extension.
				if (string.IsNullOrEmpty(_definition.Directory))
					_definition.Directory = Extension == null ? ACTAppConfiguration.HTMLInstallFolder : Extension.InstallDir;
			}
		}

		public string ShortName { get; set; }
		public Extension Extension { get; set; }

		/// <summary>
		/// Without an extension the identifier is just ShortName; with one it is
		/// "ShortName@ExtensionName".
		/// </summary>
		private string GetIdentifier()
		{
			var identifier = ShortName;
			if (Extension != null)
				identifier += "@" + Extension.Name;
			return identifier;
		}

		#region Members

		private XmlDataModel.UI.ComponentDefinition _definition;

		#endregion
	}

	/// <summary>
	/// Use in a using block: refresh is suspended on construction and allowed again on Dispose,
	/// even when the block throws.
	/// </summary>
	public class ComponentRefreshLocker : IDisposable
	{
		public ComponentRefreshLocker(ComponentRenderer component)
		{
			_component = component;
			component.SuspendRefresh();
		}

		public void Dispose()
		{
			_component.AllowRefresh();
		}

		private readonly ComponentRenderer _component;
	}

	public class CSSProperty
	{
		public CSSProperty(string name, string value, string filter = "")
		{
			Name = name;
			Value = value;
			Filter = filter;
		}

		[JsonProperty]
		public string Name { get; set; }

		[JsonProperty]
		public string Value { get; set; }

		[JsonProperty]
		public string Filter { get; set; }
	}

	/// <summary>
	/// All three flags default to false, so a new object enables no drag, drop or tree-node drop
	/// until set.
	/// </summary>
	public class DragAndDropInfoWebObject
	{
		public DragAndDropInfoWebObject()
		{
			Draggable = false;
			Droppable = false;
			TreeNodeDropable = false;
		}

		#region Draggable properties 

		/// <summary>
		/// Can the component be dragged.
		/// </summary>
		[JsonProperty]
		public bool Draggable { get; set; }

		/// <summary>
		/// Specifies the scope: a drag will be accepted over a droppable
		/// if both agree that the scopes are the same.
		/// </summary>
		/// <remarks>
		/// The can be either comma separated, or a single string.
		/// </remarks>
		[JsonProperty]
		public string DragScope { get; set; }

		/// <summary>
		/// An optional data that you can transfer from the drag-drop.
		/// </summary>
		[JsonProperty]
		public string DragDropDataId { get; set; }

		#endregion

		#region Droppable properties 

		/// <summary>
		/// Can the component be dropped into.
		/// </summary>
		[JsonProperty]
		public bool Droppable { get; set; }

		/// <summary>
		/// Drops will be allowed if the drag scope matches the drop scope.
		/// </summary>
		/// <remarks>
		/// The can be either comma separated, or a single string.
		/// </remarks>
		[JsonProperty]
		public string DropScope { get; set; }

		/// <summary>
		/// Optional callback when the drop occurs.
		/// </summary>
		[JsonProperty]
		public CallbackWebObject Dropped { get; set; }
		#endregion

		#region Drag notification callbacks

		/// <summary>
		/// Optional callback when a drag operation has started.
		/// </summary>
		[JsonProperty]
		public CallbackWebObject DragStart { get; set; }

		/// <summary>
		/// Optional callback when a drag operation ended.
		/// </summary>
		[JsonProperty]
		public CallbackWebObject DragStop { get; set; }
		#endregion

		#region TreeNode

		/// <summary>
		/// Indicates if the component can work with a tree (node).
		/// </summary>
		/// <remarks>
		/// If true, the drag-drop will send the 'path' property of the
		/// node to the drag-drop callbacks, allowing them to send/receive
		/// nodes.
		/// </remarks>
		[JsonProperty]
		public bool TreeNodeDropable { get; set; }

		/// <summary>
		/// Optional callback when the drop occurs.
		/// </summary>
		[JsonProperty]
		public CallbackWebObject TreeNodeDrop { get; set; }

		#endregion
	}

	public class SortInfoWebObject
	{
		/// <summary>
		/// Sorting defaults to no receive cancel and no axis constraint; Sortable and SortableClone
		/// stay false by default.
		/// </summary>
		public SortInfoWebObject()
		{
			SortCancelWhenReceive = false;
			SortAxis = AxisType.none;
		}

		#region fields

		/// <summary>
		/// Can the component be dragged.
		/// </summary>
		[JsonProperty]
		public bool Sortable { get; set; }

		/// <summary>
		/// Specifies the scope: a drag will be accepted over a droppable
		/// if both agree that the scopes are the same.
		/// </summary>
		/// <remarks>
		/// The can be either comma separated, or a single string.
		/// </remarks>
		[JsonProperty]
		public string SortableItem { get; set; }

		///<summary>
		///selector for items that can be sorted.
		/// </summary>
		[JsonProperty]
		public string SortableConnectedWith { get; set; }

		///<summary>
		///Create a clone only when stop.only when connectWith is used.
		/// </summary>
		[JsonProperty]
		public bool SortableClone { get; set; }

		///<summary>
		///Set to true if you want sorting to stop when the element is received from another list.
		/// </summary>
		[JsonProperty]
		public bool SortCancelWhenReceive { get; set; }

		///<summary>
		///Constrains dragging to either the horizontal(x)or vertical(y) axis.Possible values:"x","y".If set to nonethe drag is not constrained to an axis.
		/// </summary>
		[JsonProperty]
		public AxisType SortAxis { get; set; }

		/// <summary>
		/// Optional callback when the sort update stops.
		/// </summary>
		[JsonProperty]
		public CallbackWebObject SortUpdate { get; set; }

		/// <summary>
		/// Optional callback when the sort start moving.
		/// </summary>
		[JsonProperty]
		public CallbackWebObject SortStart { get; set; }

		/// <summary>
		/// Optional callback when the sort receives another node.
		/// </summary>
		[JsonProperty]
		public CallbackWebObject SortReceive { get; set; }

		#endregion
		#region enums
		/// <summary>
		/// Member names are lower case, which is the text "x", "y" or "none" when the enum is
		/// serialized by name.
		/// </summary>
		public enum AxisType
		{
			x,
			y,
			none
		}

		#endregion
	}
}
