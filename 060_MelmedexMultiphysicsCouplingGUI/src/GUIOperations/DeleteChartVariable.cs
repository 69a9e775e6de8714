/*
 * Provides the Delete command (context menu and Delete key) for chart variables selected in the
 * workspace tree. GuiItemCallBack shows and enables it only when every selected tag refers to a
 * ChartVariable. On Mono it can then grey the entry when ShowCharts rejects the first item's
 * container, and it also greys the entry while a design point update runs. Invoke hands the whole
 * selection to the shared delete helper in Utils.
 */
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.Utilities;
using System.ComponentModel.Composition;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  [GuiOperation("Delete", ImageName = "Delete16x16", ShortcutKeys = Keys.Delete, IsNestableOperation = true)]
  [ContextMenuEntry(Priority = 31.6f)]
  [Visibility(AttributeOptions.Workspace)]
  public class DeleteChartVariable : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
    	// No type filtering happens here; the selection goes to the helper as is, and only the
    	// callback limits it to chart variables.
    	var selection = context.View.GetSelection<SCTagInfo>();
    	Utils.PerformDeleteSelectionsOperation(selection);
    }
    
    public void GuiItemCallBack(GuiInformationContext context)
    {
    	// Start hidden and disabled so that a null selection or null item list leaves the entry
    	// off.
    	context.Visible = context.Enabled = false;
      var selectedItems = context.View.GetSelection<SCTagInfo>();
      if (selectedItems != null && selectedItems.Items != null)
      {
      	bool shouldEnable = true;
        foreach (var item in selectedItems.Items)
        {
          // A single item without a data reference, or of any other type, hides the entry for the
          // whole selection. For example, a chart variable plus a data transfer gives no Delete
          // from this operation.
          if (item.DataReference == null || item.DataReference.Type != "ChartVariable")
          {
            shouldEnable = false;
            break;
          }
        }
        // An empty item list leaves shouldEnable true, so the Count check is what keeps the entry
        // hidden then.
        context.Visible = context.Enabled = (shouldEnable && selectedItems.Items.Count != 0);
        if (ApplicationConfiguration.DefaultConfiguration.IsRuntimeMono && context.Visible && context.Enabled)
        {
        	// Only the first item's container is checked. When ShowCharts returns false, the entry
        	// stays visible but disabled.
        	context.Enabled = Melmedex.MultiphysicsCoupling.Core.Addin.ShowCharts(selectedItems.Items.TryFirst().DataReference.Container);
        }
        
        if (context.Enabled) {
        	// Applied last, so an ongoing design point update disables the entry even when every
        	// other check passed.
        	context.Enabled = !Addin.IsDesignPointUpdating;
        }
      }
    }
  }
}
