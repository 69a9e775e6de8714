using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;
using System.Windows.Controls;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	/// <summary>
	/// The sender is typed as ITreeComponent.
	/// </summary>
	public delegate void ItemSelectedEventHandler(ITreeComponent sender, TreeItemSelectedEventArgs args);
	
	/// <summary>
	/// The handler receives the node that was clicked and the x and y position of the click.
	/// </summary>
	public delegate void ContextMenuClickedEventHandler(object sender, ITreeNode node, int x, int y);
	
	/// <summary>
	/// ItemDraggedEventHandler uses DraggedItemEventArgs.
	/// </summary>
	public delegate void ItemDraggedEventHandler(ITreeComponent sender, DraggedItemEventArgs args);

	/// <summary>
	/// API to Create and use tree Components see TreeComponent.py
	/// </summary>
	[Published]
	[PublishedApplication("All")]
	public interface ITreeComponent : IComponentRenderer
	{
		/// <summary>
		/// Create a TreeNode
		/// </summary>
		/// <param name="caption">Caption of the node</param>
		/// <param name="tooltip">Tooltip of the Node</param>
		/// <returns>ITreeNode</returns>
		ITreeNode CreateTreeNode(string caption, string tooltip = "");

		/// <summary>
		/// Define the root of the TreeComponent
		/// </summary>
		void SetTreeRoot(ITreeNode rootNode);

		/// <summary>
		/// define the event called then an item is selected
		/// </summary>
		event ItemSelectedEventHandler ItemSelected;

		/// <summary>
		/// define the event fired then a contextMenu is selected
		/// </summary>
		event ContextMenuClickedEventHandler ContextMenuClicked;

		/// <summary>
		/// Specify if the Item can receive a dragged othe piece
		/// </summary>
		void AllowDrop(bool isAllowed);

		/// <summary>
		/// AllowDrag controls whether items can be dragged.
		/// </summary>
		void AllowDrag(bool isAllowed);

		/// <summary>
		/// AllowSelection controls whether items can be selected.
		/// </summary>
		void AllowSelection(bool isAllowed);

		/// <summary>
		/// Delete removes the given node from the tree.
		/// </summary>
		void Delete(ITreeNode node);

		/// <summary>
		/// SelectedNode gives the current selection, and Select sets it.
		/// </summary>
		ITreeNode SelectedNode { get; }
		void Select(ITreeNode node);
	}
}
