/*
 * Shows the validation message of a locked item in an information message box. Both methods read
 * the selection from the workspace's active view, which must be a DataView, rather than from the
 * context's view. The entry is offered only when exactly one SCTagInfo is selected and its state
 * is Locked. Invoke re-checks the same condition before showing that item's StateInfo text.
 */
using System.ComponentModel.Composition;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;

using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;

namespace Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.GUIOperations
{
  [Visibility(AttributeOptions.Workspace)]
  [GuiOperation("Display Validation Failure",ImageName = "Info_16x16", IsNestableOperation = true)]
  [ContextMenuEntry(Priority=27.1f)]
  public class DisplayValidationFailure : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      // Any active view that is not a DataView makes Invoke do nothing.
      DataView dataView = context.Workspace.ActiveView as DataView;
      if (dataView != null)
      {
        UISelection<SCTagInfo> result = dataView.GetSelection<SCTagInfo>();
        // Exactly one Locked item is required; two items, or an unlocked one, show no message.
        if ((result != null) && (result.Items.Count == 1) && (result.Items[0].State == ProjectSchematic.State.Locked))
        {
          // The text shown comes from the item's StateInfo.
          var msg = result.Items[0].StateInfo;
          MessageBox.Show(UIManager.Instance.MainWindow.Window, msg, Message.Format("System Coupling Validation"), MessageBoxType.Information);
        }
      }
    }
    
    public void GuiItemCallBack(GuiInformationContext context)
    {
    	// Hidden unless the active DataView holds one Locked selection.
    	context.Visible = context.Enabled = false;
    	DataView dataView = context.Workspace.ActiveView as DataView;
    	if (dataView != null)
    	{
    		var result = dataView.GetSelection<SCTagInfo>();
    		// Same test as in Invoke, so the entry is only offered when Invoke will actually show
    		// a message.
    		if (result != null && result.Items.Count == 1 && result.Items[0].State == State.Locked)
    		{
    			context.Visible = context.Enabled = true;
    		}
    	}
    }
    
  }
}
