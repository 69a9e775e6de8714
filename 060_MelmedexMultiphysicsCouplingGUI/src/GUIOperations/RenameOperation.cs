/*
 * Offers Rename in the context menu and starts in-place editing of the selected table cell.
 * GuiItemCallBack enables it only when several conditions hold: the view has a single SCTagInfo
 * selection with a data reference, and the view is a TableView with exactly one selected text
 * cell. That cell must not be read-only, and no design point update may be running. Invoke repeats
 * the cell checks and calls BeginEdit on the cell; the rename itself happens through the cell's
 * editing.
 */
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  [GuiOperation("Rename", ImageName = "rename", IsNestableOperation = true)]
  [ContextMenuEntry(Priority = 28.7f)]
  [Visibility(AttributeOptions.Workspace)]
  public class RenameOperation : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      TableView tableView = context.View as TableView;
      // Exactly one selected cell is required; with zero or several cells, Invoke does nothing.
      if (tableView != null && tableView.GridView.SelectedCells.Count == 1)
      {
        // Only text cells can be edited this way; other cell types are skipped silently.
        GridViewTextCell cell = tableView.GridView.SelectedCells[0] as GridViewTextCell;
        if (cell != null)
        {
        	cell.BeginEdit();
        }
      }
    }
    
    public void GuiItemCallBack(GuiInformationContext context)
    {
    	// Hidden and disabled unless every check below passes.
    	context.Visible = context.Enabled = false;
    	
      var selectedItem = context.View.GetSingleUISelection<SCTagInfo>();
      if (selectedItem != null && selectedItem.DataReference != null)
      {
      	var tableView = context.View as TableView;
        // A non-table view, or a selection of more than one cell, keeps the entry hidden even with
        // a valid tag selected.
        if (tableView != null && tableView.GridView.SelectedCells.Count == 1)
        {
        	GridViewTextCell cell = tableView.GridView.SelectedCells[0] as GridViewTextCell;
        	if (cell != null)
        	{
        		// A read-only text cell hides the entry rather than just greying it.
        		context.Visible = context.Enabled = (!cell.ReadOnly);
        	}
        }
        
        if (context.Enabled) {
        	// A design point update disables the entry but leaves it visible.
        	context.Enabled = !Addin.IsDesignPointUpdating;
        }
      }
    }
  }
}
