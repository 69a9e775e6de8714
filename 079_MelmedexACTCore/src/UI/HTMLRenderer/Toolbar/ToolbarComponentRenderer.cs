/*
 * Keeps a toolbar's tools in a list shared with the web object sent to the page, and mirrors their
 * types in a space-separated ToolTypes string. Each add method gives the new tool the next number
 * from a counter that only Clear resets. The check, uncheck and toggle methods send messages that
 * name a tool by that number. Initialize must run before any tool is added, since it creates the
 * list and binds the web object.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Utilities;
using Melmedex.Utilities;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar
{
	[UIComponent("toolbarComponent", true)]
	public class ToolbarComponentRenderer : ComponentRenderer, IToolbarComponent
	{
		private ToolbarWebObject _toolbarWebObject;
		private List<ITool> _tools;
		/// <summary>
		/// Highest id handed out so far. The first tool gets 1, and removals do not lower it, so
		/// ids stay unique until Clear.
		/// </summary>
		private int _idMax;

		// ----------------------------------------
		public ToolbarComponentRenderer(UIContainer container,
			PanelComponentRenderer parent,
			LayoutDefinition layoutDefinition,
			Melmedex.ACT.Core.XmlDataModel.UI.ComponentDefinition definition,
			Melmedex.ACT.Core.XmlDataModel.UI.Component component)
			:
			base(container, parent, layoutDefinition, definition, component)
		{
		}
		// ----------------------------------------
		protected override DataWebObject InternalCreateData()
		{
			return new ToolbarWebObject(_componentWebObject.Name);
		}
		// ----------------------------------------
		public override void Initialize()
		{
			base.Initialize();
			_toolbarWebObject = (ToolbarWebObject)_data;
			_toolbarWebObject.ToolTypes = "";
			_tools = new List<ITool>();
			// Until the first tool is added, the web object holds its own empty list. AddTool and
			// Clear then point it at _tools.
			_toolbarWebObject.Tools = new List<ITool>();
		}

		// ----------------------------------------
		public List<ITool> Tools
		{
			get { return _tools; }
		}

		// ----------------------------------------
		public IToolButton AddButton(string label)
		{
			_idMax += 1;
			ToolButton newButton = new ToolButton(label, _idMax, Container);
			AddTool(newButton);
			return newButton;
		}

		// ----------------------------------------
		public IToolToggleButton AddToggleButton(string label)
		{
			_idMax += 1;
			ToolToggleButton newButton = new ToolToggleButton(label, _idMax, Container);
			AddTool(newButton);
			return newButton;
		}

		// ----------------------------------------
		public IToolList AddDropDownList(List<string> items)
		{
			_idMax += 1;
			ToolList newButton = new ToolList(items, _idMax, Container);
			AddTool(newButton);
			return newButton;
		}

		// ----------------------------------------
		public IToolCheckList AddDropDownCheckList(List<string> items)
		{
			_idMax += 1;
			ToolCheckList newButton = new ToolCheckList(items, _idMax, Container);
			AddTool(newButton);
			return newButton;
		}

		// ----------------------------------------
		private void AddTool(Tool newButton)
		{
			_tools.Add(newButton);
			_toolbarWebObject.Tools = _tools;
			// Each type gets a leading space, so two tools of types A and B give " A B".
			_toolbarWebObject.ToolTypes += " " + newButton.Type;
		}

		// ----------------------------------------
		public void RemoveTool(ITool tool)
		{
			_tools.Remove(tool);
			// The type string is rebuilt from the remaining tools in order. The web object already
			// shares the _tools list, so its Tools needs no reassignment. Removing a tool that is
			// not in the list leaves the list unchanged.
			_toolbarWebObject.ToolTypes = "";
			foreach (ITool remaining in _tools)
			{
				// The cast holds for tools added through AddTool, which takes only Tool instances.
				_toolbarWebObject.ToolTypes += " " + ((Tool)remaining).Type;
			}
		}

		// ----------------------------------------
		public void Clear()
		{
			_tools = new List<ITool>();
			_toolbarWebObject.Tools = _tools;
			// Resetting the counter means the next tool added gets id 1 again.
			_idMax = 0;
			_toolbarWebObject.ToolTypes = "";
		}

		// ----------------------------------------
		public void CheckAll(int dropdownCheckListId)
		{
			// The id is the number given when the check list was added, and the message carries
			// only that id.
			ToolCallbackWebObject callbackWebObject = new ToolCallbackWebObject(dropdownCheckListId);
			SendMessage("CheckAll", callbackWebObject, true);
		}

		// ----------------------------------------
		public void UncheckAll(int dropdownCheckListId)
		{
			ToolCallbackWebObject callbackWebObject = new ToolCallbackWebObject(dropdownCheckListId);
			SendMessage("UncheckAll", callbackWebObject, true);
		}

		// ----------------------------------------
		public void CheckItem(int dropdownCheckListId, int itemIndex)
		{
			ToolCallbackWebObject callbackWebObject = new ToolCallbackWebObject(dropdownCheckListId);
			// The item index travels as the only message argument.
			callbackWebObject.Args.Add(itemIndex);
			SendMessage("CheckItem", callbackWebObject, true);
		}

		// ----------------------------------------
		public void UncheckItem(int dropdownCheckListId, int itemIndex)
		{
			ToolCallbackWebObject callbackWebObject = new ToolCallbackWebObject(dropdownCheckListId);
			callbackWebObject.Args.Add(itemIndex);
			SendMessage("UncheckItem", callbackWebObject, true);
		}

		// ----------------------------------------
		public void ToggleButton(int toggleButtonId)
		{
			ToolCallbackWebObject callbackWebObject = new ToolCallbackWebObject(toggleButtonId);
			SendMessage("Toggle", callbackWebObject, true);
		}
	}
}
