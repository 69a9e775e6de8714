using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interop;
using System;
using System.Collections.Generic;
using ComponentDefinition = Melmedex.ACT.Core.XmlDataModel.UI.ComponentDefinition;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	/// <summary>
	/// Represents a renderer for <see cref="ComponentType.TreeComponent"/> components
	/// </summary>
	[UIComponent("treeComponent", true)]
	public class TreeComponentRenderer : ComponentRenderer, ITreeComponent
	{
		/// <summary>
		/// Instantiate a TreeComponent
		/// </summary>
		/// <param name="container">The parent container</param>
		/// <param name="parent">The parent panel, if relevant</param>
		/// <param name="layoutDefinition">The layout definition for the new tree component</param>
		/// <param name="definition">The UI definition for the new tree component</param>
		/// <param name="component">The component to use as a control pad</param>
		public TreeComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component) : base(container, parent, layoutDefinition, definition, component)
		{
		}

		private int _idMax = 0;

		/// <summary>
		/// Reset the inner id counter of the tree
		/// </summary>
		public void ResetId()
		{
			_idMax = 0;
		}

		/// <summary>
		/// Create a tree node and link it to the tree component as a control pad
		/// </summary>
		/// <param name="caption">The caption displayed on the tree</param>
		/// <param name="tooltip">The tooltip of the node, if relevant</param>
		/// <returns></returns>
		public ITreeNode CreateTreeNode(string caption, string tooltip = "")
		{
			// Ids run "item_1", "item_2", and so on per tree. After ResetId the count restarts at
			// "item_1", so nodes still in the tree can share an id with new ones, and GetNode then
			// returns the first match in depth-first order.
			_idMax++;
			string id = "item_" + _idMax;
			return new TreeNode {Id = id, Caption = caption, Values = new List<TreeNode>(), TreeComponent = this, Tooltip = tooltip};
		}

		/// <summary>
		/// Defines the root-node of the tree component
		/// </summary>
		/// <param name="rootNode">The root-node to use as a control pad</param>
		public void SetTreeRoot(ITreeNode rootNode)
		{
			TreeWebObject thisData = (TreeWebObject)_data;
			// A node that is not a TreeNode gives a null root. The selection is cleared because
			// the old selected node belongs to the previous root.
			thisData.RootNode = rootNode as TreeNode;
			thisData.SelectedNode = null;
		}

		/// <summary>
		/// Create the properties for this tree component renderer
		/// </summary>
		/// <returns></returns>
		protected override DataWebObject InternalCreateData()
		{
			TreeWebObject thisData = new TreeWebObject(_componentWebObject.Name);
			
			// Create the web-data and callbacks
			CallbackWebObject itemSelected = new CallbackWebObject("select", Container);
			itemSelected.Called += new CallbackWebObject.CalledEventHandler(ItemSelectedOnCalled);

			thisData.ItemSelected = itemSelected;
			// Drag, drop and selection start disabled and toggling starts on double click until
			// the Allow* and ToggleClick methods change them.
			thisData.AllowDrag = thisData.AllowDrop = thisData.AllowSelection = false;
			thisData.ToggleMode = "dblclick";

			// Configure drag end
			thisData.DragEnd = new CallbackWebObject("DragEnd", Container);
			thisData.DragEnd.Called += new CallbackWebObject.CalledEventHandler(DragEndOnCalled);

			thisData.ContextMenuClick = new CallbackWebObject("ContextMenuClick", Container);
			thisData.ContextMenuClick.Called += new CallbackWebObject.CalledEventHandler(ContextMenuClickOnCalled);

			// Null means no selection is triggered when the tree is loaded.
			thisData.TriggerSelection = null;

			return thisData;
		}

		/// <summary>
		/// Triggered when the user is selecting an item in the tree
		/// </summary>
		public event ItemSelectedEventHandler ItemSelected;

		/// <summary>
		/// Retrieve the PadNode containing the given id
		/// </summary>
		/// <param name="id">The id of the searched node</param>
		/// <returns>The found PadNode, or null if not found</returns>
		public TreeNode GetNode(string id)
		{
			return GetNode(id, RootNode);
		}
		/// <summary>
		/// Retrieve the PadNode containing the given id
		/// </summary>
		/// <param name="id">The id of the searched node</param>
		/// <param name="currentNode">The current node to check</param>
		/// <returns>The found PadNode, or null if not found</returns>
		public TreeNode GetNode(string id, TreeNode currentNode)
		{
			// Depth-first, parent before children; the first match wins. A root must be set before
			// lookup, or this dereferences null.
			if (currentNode.Id == id)
				return currentNode;

			foreach (var node in currentNode.Values)
			{
				var res = GetNode(id, node);
				if (res != null)
					return res;
			}

			return null;
		}

		private void ItemSelectedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
		{
			// With no ItemSelected subscriber, a selection from the page is ignored and
			// SelectedNode stays unchanged.
			if (ItemSelected == null) return;

			TreeWebObject thisData = (TreeWebObject)_data;

			var res3 = GetNode(callbackEventArgs.WebObject.Args[0] as string);
			CallItemSelected(res3);
		}

		private void CallItemSelected(ITreeNode node)
		{
			TreeWebObject thisData = (TreeWebObject)_data;
			// Raises ItemSelected only when the selection actually changes, except when selection
			// is disallowed, where every call raises it again. OldSelectedNode is read before
			// SelectedNode is overwritten below, so handlers see the previous node.
			if (node != thisData.SelectedNode || !thisData.AllowSelection)
			{
				// Call events

				// Item Selected
				if (ItemSelected != null)
					ItemSelected(this, new TreeItemSelectedEventArgs { Node = node, OldSelectedNode = SelectedNode });

				thisData.SelectedNode = (TreeNode)node;
			}
		}

		/// <summary>
		/// Invoke the selected item on the custom node
		/// </summary>
		/// <param name="node">The node to select</param>
		public void OnItemSelected(ITreeNode node)
		{
			// Captured before Select, because Select overwrites SelectedNode through
			// CallItemSelected.
			var oldSelection = SelectedNode;
			Select(node);

			// Item Selected, unless Select already raised it through CallItemSelected
			if (ItemSelected != null && node == oldSelection && ((TreeWebObject)_data).AllowSelection)
				ItemSelected(this, new TreeItemSelectedEventArgs { Node = node, OldSelectedNode = oldSelection });
		}

		/// <summary>
		/// Authorize or not the drop mechanism on the tree
		/// </summary>
		/// <param name="isAllowed">True if Drop mechanism is authorized (Default), False otherwise</param>
		public void AllowDrop(bool isAllowed)
		{
			TreeWebObject thisData = (TreeWebObject)_data;
			thisData.AllowDrop = isAllowed;
		}

		/// <summary>
		/// Authorize or not the drag mechanism on the tree
		/// </summary>
		/// <param name="isAllowed">True if Drag mechanism is authorized (Default), False otherwise</param>
		public void AllowDrag(bool isAllowed)
		{
			TreeWebObject thisData = (TreeWebObject)_data;
			thisData.AllowDrag = isAllowed;
		}

		/// <summary>
		/// Authorize or not the selection of an item in the tree
		/// </summary>
		/// <param name="isAllowed">True if Selection is authorized (Default), False otherwise</param>
		public void AllowSelection(bool isAllowed)
		{
			TreeWebObject thisData = (TreeWebObject)_data;
			thisData.AllowSelection = isAllowed;
		}

		/// <summary>
		/// Gets or sets the title of the tree
		/// </summary>
		public string Title
		{
			get
			{
				TreeWebObject thisData = (TreeWebObject)_data;
				return thisData.Title;
			}
			set
			{
				TreeWebObject thisData = (TreeWebObject) _data;
				thisData.Title = value;
			}
		}

		/// <summary>
		/// Defines if the root node is visible or not in the tree
		/// </summary>
		/// <param name="hideRootNode">False the root node is visible, true otherwise. By default, the root-node is visible in the tree</param>
		public void HideRootNode(bool hideRootNode)
		{
			(_data as TreeWebObject).HideRootNode = hideRootNode;
		}

		/// <summary>
		/// Defines the toggle mode
		/// I.E. the action to execute on an item to clode / expand it
		/// </summary>
		/// <param name="toggleClick">True, item can be toggled with a single clicl, False (default), item is toggled with a double click</param>
		public void ToggleClick(bool toggleClick)
		{
			// Only the two modes "click" and "dblclick" are ever set.
			if (toggleClick)
				(_data as TreeWebObject).ToggleMode = "click";
			else
				(_data as TreeWebObject).ToggleMode = "dblclick";
		}

		/// <summary>
		/// Defines the title of the tree component -> Should use the <see cref="Title"/> property
		/// </summary>
		/// <param name="title">The title of the tree</param>
		public void SetTitle(string title)
		{
			(_data as TreeWebObject).Title = title;
		}

		/// <summary>
		/// Triggered when an item is deleted
		/// </summary>
		public event ItemSelectedEventHandler ItemDeleted;

		/// <summary>
		/// Delete a node in the tree component
		/// </summary>
		/// <param name="node">The node to delete</param>
		public void Delete(ITreeNode node)
		{
			// Nodes created by another tree are ignored.
			if (node.TreeComponent != this)
				return;

			// Item Deleted
			if (ItemDeleted != null)
				ItemDeleted(this, new TreeItemSelectedEventArgs { Node = node });

			node.Delete();
			Refresh();
		}

		/// <summary>
		/// Retrieve the root node of this TreeComponent
		/// </summary>
		public TreeNode RootNode
		{
			get { return ((TreeWebObject) _data).RootNode; }
		}

		/// <summary>
		/// Retrieve the node that is currently selected in this TreeComponent
		/// </summary>
		public ITreeNode SelectedNode
		{
			get { return ((TreeWebObject) _data).SelectedNode; }
		}

		/// <summary>
		/// Triggered when the user is dragging
		/// </summary>
		public event ItemDraggedEventHandler ItemDragged;

		private void DragEndOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
		{
			var args = callbackEventArgs.WebObject.Args;
			var dragItemId = args[0].ToString();
			var dropItemId = args[1].ToString();

			var dragItem = GetNode(dragItemId);
			var dropItem = GetNode(dropItemId);

			// Checked before ItemDragged is raised, so handlers never see a drop of a node into
			// one of its own descendants.
			if (!IsMoveAuthorized(dragItem, dropItem))
				return;
			
			// Any position string other than "inside", "before" or "after" falls back to Before.
			var dropPosition = DropPosition.Before;
			var strPos = args[2].ToString();
			switch (strPos)
			{
				case "inside":
					dropPosition = DropPosition.Inside;
					break;
				case "before":
					dropPosition = DropPosition.Before;
					break;
				case "after":
					dropPosition = DropPosition.After;
					break;
			}

			// Raise the event
			var eventArgs = new DraggedItemEventArgs(dragItem, dropItem, dropPosition);
			if (ItemDragged != null)
				ItemDragged(this, eventArgs);

			// Computed before MoveTo, since the move or the following Refresh may change which
			// node reads as selected; the dragged node is reselected only after Refresh so the
			// page gets the selection of the redrawn tree.
			bool needSelectionKept = false;
			// Handlers can clear DefaultDrag to do the move themselves; Refresh still runs either
			// way.
			if (eventArgs.DefaultDrag)
			{
				needSelectionKept = (SelectedNode == dragItem);

				// Move the node
				dragItem.MoveTo(dropItem, dropPosition);
			}

			Refresh();

			if (needSelectionKept)
				Select(dragItem);
		}

		/// <summary>
		/// Triggered when the user clicked on a menu-item of the context menu
		/// </summary>
		public event ContextMenuClickedEventHandler ContextMenuClicked;

		private void ContextMenuClickOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
		{
			// Without subscribers the arguments are not even parsed. Args[0] must be a string and
			// Args[1] and Args[2] convertible to int, or the cast or Convert throws. An unknown id
			// raises nothing.
			if (ContextMenuClicked == null)
				return;
			
			var nodeId = (string)callbackEventArgs.WebObject.Args[0];
			var pageX = Convert.ToInt32(callbackEventArgs.WebObject.Args[1]);
			var pageY = Convert.ToInt32(callbackEventArgs.WebObject.Args[2]);
			var node = GetNode(nodeId);
			if (node != null)
				ContextMenuClicked(this, node, pageX, pageY);
		}

		/// <summary>
		/// Only descendants of the dragged node are rejected here.
		/// </summary>
		private bool IsMoveAuthorized(TreeNode dragItem, TreeNode dropItem)
		{
			// We can't drag and drop a parent item into one of its child
			foreach (var child in dragItem.AllChildren())
			{
				if (child == dropItem)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Selects the corresponding ITreeNode in the Tree Component.
		/// Valid nodes can be created using the <see cref="TreeComponentRenderer.CreateTreeNode"/> and added to the <see cref="RootNode"/>.
		/// </summary>
		/// <param name="node">the node to select</param>
		public void Select(ITreeNode node)
		{
			// Just invokes the callback method
			CallItemSelected(node);

			// Notify the webpage
			SendMessage("SelectThisNode", node, true);
		}

		/// <summary>
		/// Enumerate all nodes
		/// </summary>
		/// <returns>An IEnumerable that contains all the nodes of the tree component, the root node included</returns>
		public IEnumerable<ITreeNode> GetAllNodes()
		{
			// Uses a stack, so parents come before their children but siblings come out in reverse
			// order of Children. The walk is lazy and runs only as the result is enumerated.
			Stack<ITreeNode> remainingNodes = new Stack<ITreeNode>();
			remainingNodes.Push(RootNode);
			while (remainingNodes.Count > 0)
			{
				var newNode = remainingNodes.Peek();
				remainingNodes.Pop();

				yield return newNode;

				foreach (var child in newNode.Children)
					remainingNodes.Push(child);
			}
		}

		/// <summary>
		/// Retrieve a node linked toa  user object (control pad)
		/// </summary>
		/// <param name="parent">The parent node to start searching</param>
		/// <param name="userObject">The user object (control pad) that is searched</param>
		/// <returns>An <see cref="ITreeNode"/> or null if not found</returns>
		public ITreeNode FindNode(ITreeNode parent, object userObject)
		{
			// The parent itself is never compared, only its descendants. Tags are compared by
			// reference, since both sides are typed object.
			foreach (var child in parent.Children)
			{
				if (child.Tag == userObject)
					return child;

				var res = FindNode(child, userObject);
				if (res != null)
					return res;
			}
			return null;
		}

		/// <summary>
		/// Defines if the entire treeComponent should be expanded or not when loaded
		/// </summary>
		public bool Expanded
		{
			get
			{
				return ((TreeWebObject)_data).Expanded;
			}
			set
			{
				((TreeWebObject)_data).Expanded = value;
			}
		}

		/// <summary>
		/// Refresh the HTML node
		/// </summary>
		/// <param name="node">The node to refresh</param>
		public void RefreshNode(ITreeNode node)
		{
			// Notify the webpage
			SendMessage("RefreshNode", node, true);
		}

		/// <summary>
		/// Causes an automatic trigger of 'select' on the given item
		/// </summary>
		/// <param name="id">The ID of the element that has to be selected</param>
		public void TriggerSelect(string id)
		{
			TreeWebObject webObj = (TreeWebObject)_data;
			// The second action puts TriggerSelection back to null, the same value set in
			// InternalCreateData.
			TriggerAction(() => { webObj.TriggerSelection = id; }, () => { webObj.TriggerSelection = null; });
		}

		/// <summary>
		/// Causes an automatic trigger of 'ContextMenuClicked' on the FirstMenuItem
		/// </summary>
		/// <param name="id">The ID of the item on which to trigger the contextMenu</param>
		public void TriggerContextMenuClick(string id)
		{
			TreeWebObject webObj = (TreeWebObject)_data;
			// The second action puts TriggerContextMenuClick back to null.
			TriggerAction(() => { webObj.TriggerContextMenuClick = id; }, () => { webObj.TriggerContextMenuClick = null; });
		}

		/// <summary>
		/// Represent the class of the treeComponent
		/// </summary>
		public static IFilter FiltersAll = new Filter("treeComponent", Filter.Prefix.Class, Filter.Hierarchy.Children);

		/// <summary>
		/// Represent the class of the internal TreeView component of treeComponent
		/// </summary>
		public static IFilter FiltersReal = new Filter("jqx-tree-dropdown-root", Filter.Prefix.Class, Filter.Hierarchy.Children);
	}
}
