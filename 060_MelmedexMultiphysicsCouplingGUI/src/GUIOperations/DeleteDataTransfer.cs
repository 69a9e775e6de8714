/*
 * Provides the Delete command (context menu and Delete key) for data transfers selected in the
 * workspace tree. GuiItemCallBack shows and enables it only when the selection is non-empty and
 * every tag refers to a DataTransfer. Invoke passes the selection to the shared Utils delete
 * helper. Unlike the chart deletes, it has no Mono chart check and no design point check.
 */
using System;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Interfaces;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  [GuiOperation("Delete", ImageName = "Delete16x16", ShortcutKeys = Keys.Delete)]
  [ContextMenuEntry(Priority = 31.6f)]
  [Visibility(AttributeOptions.Workspace)]
  public class DeleteDataTransfer : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
    	// The selection is passed on unfiltered; the type check lives only in the callback.
    	var selection = context.View.GetSelection<SCTagInfo>();
    	Utils.PerformDeleteSelectionsOperation(selection);
    }
    
    public void GuiItemCallBack(GuiInformationContext context)
    {
    	// Off by default, so a null selection or null item list hides the entry.
    	context.Visible = context.Enabled = false;
      var selectedItems = context.View.GetSelection<SCTagInfo>();
      if (selectedItems != null && selectedItems.Items != null)
      {
      	bool shouldEnable = true;
        foreach (var item in selectedItems.Items)
        {
          // Any item lacking a data reference or not of type DataTransfer disables the operation
          // for the entire selection.
          if (item.DataReference == null || item.DataReference.Type != "DataTransfer")
          {
            shouldEnable = false;
            break;
          }
        }
        // The Count check covers the empty list, for which the loop never clears shouldEnable.
        context.Visible = context.Enabled = (shouldEnable && selectedItems.Items.Count != 0);
      }
    }
   
  }
}
