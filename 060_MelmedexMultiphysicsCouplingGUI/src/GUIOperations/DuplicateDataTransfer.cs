/*
 * Provides a Duplicate context menu entry for data transfers selected in the workspace tree.
 * GuiItemCallBack enables it only when the selection is non-empty and every tag refers to a
 * DataTransfer. Invoke then runs the core duplicate command once per selected item, each through
 * the command context. Each call waits for completion before the next item is duplicated.
 */
using System;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;
using Melmedex.Utilities;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  [GuiOperation("Duplicate", ImageName = "Duplicate")]
  [Visibility(AttributeOptions.Workspace)]
  [ContextMenuEntry(Priority = 28.8f)]
  public class DuplicateDataTransfer : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
    	// Items are not re-checked here; the callback's DataTransfer test is what restricts the
    	// input.
    	var selectionResult = context.View.GetSelection<SCTagInfo>();
    	// One duplicate per selected item, in selection order. For example, three selected
    	// transfers give three separate duplicate commands.
    	foreach (var item in selectionResult.Items)
    	{
    		Melmedex.MultiphysicsCoupling.Core.Commands.DuplicateDataTransferInvoker.InvokeAndWait(context.CommandContext, item.DataReference);
    	}
    }
    
    public void GuiItemCallBack(GuiInformationContext context)
    {
    	// Starts off so that a null selection or item list keeps the entry hidden.
    	context.Visible = context.Enabled = false;
      var selectedItems = context.View.GetSelection<SCTagInfo>();
      if (selectedItems != null && selectedItems.Items != null)
      {
      	bool shouldEnable = true;
        foreach (var item in selectedItems.Items)
        {
          // The first item that is not a DataTransfer, or has no data reference, rules out the
          // whole selection.
          if (item.DataReference == null || item.DataReference.Type != "DataTransfer")
          {
            shouldEnable = false;
            break;
          }
        }
        // The Count check excludes the empty selection, which the loop alone would let through.
        context.Visible = context.Enabled = (shouldEnable && selectedItems.Items.Count != 0);
      }
    }
  }
}
