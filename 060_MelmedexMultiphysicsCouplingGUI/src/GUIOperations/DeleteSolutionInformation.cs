/*
 * Provides the Delete command for solution information entries selected in the workspace tree.
 * GuiItemCallBack binds each selected reference to a SolutionInformationEntity. It enables
 * deletion only when every item is a SolutionInformation entry that is not the default and whose
 * participant is null or no longer alive. Invoke passes the selection to the shared Utils delete
 * helper.
 */
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  [GuiOperation("Delete", ImageName = "Delete16x16", ShortcutKeys = Keys.Delete, IsNestableOperation = true)]
  [ContextMenuEntry(Priority = 31.6f)]
  [Visibility(AttributeOptions.Workspace)]
  public class DeleteSolutionInformation : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
    	// Deletion is not re-validated here; the rules in the callback decide whether the entry is
    	// offered.
    	var selection = context.View.GetSelection<SCTagInfo>();
    	Utils.PerformDeleteSelectionsOperation(selection);
    }
    
    public void GuiItemCallBack(GuiInformationContext context)
    {
    	// Hidden and disabled unless the loop below approves every item.
    	context.Visible = context.Enabled = false;
      var selectedItems = context.View.GetSelection<SCTagInfo>();
      if (selectedItems != null && selectedItems.Items != null)
      {
      	bool shouldEnable = true;
        foreach (var item in selectedItems.Items)
        {
          // The type test comes before the bind, so only SolutionInformation references are bound
          // to the entity type.
          if (item.DataReference == null || item.DataReference.Type != "SolutionInformation")
          {
            shouldEnable = false;
            break;
          }
          var entity = context.QueryContext.Project.TryBind<SolutionInformationEntity>(item.DataReference);
          // Two cases block deletion: the default entry, and an entry whose participant still
          // exists. An entry whose participant was removed, or that has none, remains deletable.
          if (entity.IsDefault || (entity.Participant != null && entity.Participant.IsAlive))
          {
            shouldEnable = false;
            break;
          }
        }
        // An empty selection passes the loop untouched, so the Count check keeps the entry hidden.
        context.Visible = context.Enabled = (shouldEnable && selectedItems.Items.Count != 0);
      }
    }
  }
}
