/*
 * Provides a context menu entry that reads restart points for the coupling setup shown in the
 * workspace. Invoke warns that the solution will go out of date. Only after OK, and only when the
 * active view's model is a detail model or the tree table adapter, does it run the core
 * ReadRestartPoints command for the tree model's container. GuiItemCallBack dispatches on the
 * active view's model. From the details view the entry is offered for a single coupling
 * initialization selection; otherwise the tree view rule hides it.
 */
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.Addins.Infrastructure;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Interfaces;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.UI.Toolkit;
using Melmedex.ProjectSchematic.Queries;

using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.Messaging;
using Melmedex.MultiphysicsCoupling.GUI;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  [GuiOperation("Read restart points", ImageName = "filemonitor")]
  [ContextMenuEntry(Priority = 30.8f)]
  [Visibility(AttributeOptions.Workspace)]
  public class ReadRestartPoints : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      // The warning is shown first, and any answer other than OK aborts without reading anything.
      DialogResult result = new MessageDialog(MessageType.Warning, null, Message.Format("This operation will make your solution out-of-date."), MessageDialogButtons.OKCancel).ShowDialog(context.Workspace.FrameWindow.Window);
      if (result == DialogResult.OK)
      {
      	var containerReference = Models.SCTreeModel.GetSCTreeModel(context.Workspace).ContainerReference;
        // The OK answer alone is not enough; the command runs only when the active view shows the
        // detail model or the tree table adapter.
        if (UIManager.Instance.GetActiveWorkspace().ActiveView.Model is SCDetailModel || UIManager.Instance.GetActiveWorkspace().ActiveView.Model is Melmedex.MultiphysicsCoupling.GUI.Models.SCTreeTableAdapter)
        {
        	Melmedex.MultiphysicsCoupling.Core.Commands.ReadRestartPoints.InvokeAndWait(context.CommandContext, containerReference);
        }
      }
    }
    
    public void GuiItemCallBack(GuiInformationContext context)
    {
      // The check is against the active workspace's active view, not the context's own view.
      if (UIManager.Instance.GetActiveWorkspace().ActiveView.Model is SCDetailModel)
      {
        ShouldEnableForDetailsView(context);
      }
      else
      {
        ShouldEnableForTreeView(context);
      }
    }

    internal static void ShouldEnableForDetailsView(GuiInformationContext context)
    {
      // The detail selection is read from the Property view, looked up by name in the active
      // workspace.
      var pDetailView = UIManager.Instance.GetActiveWorkspace().GetView("Property") as Melmedex.UI.Views.PropertyView;
      if (pDetailView != null)
      {
          // Reset to hidden and disabled once a Property view exists, so only the test below can
          // enable the entry.
          context.Visible = context.Enabled = false;
        var selectedItems = pDetailView.GetSelection<SCDetailTag>();
        // Requires exactly one selected detail tag, and it must be the coupling initialization
        // entry of the analysis settings. Two tags, or any other entry, keep the entry hidden.
        if (selectedItems != null && selectedItems.Items.Count == 1 && selectedItems.Items[0].SelectionType == ESelectionType.eAnalysisSettingsCouplingInitialization)
        {
          context.Visible = context.Enabled = true;
        }
      }
    }
    internal static void ShouldEnableForTreeView(GuiInformationContext context)
    {
        // From the tree view the operation is never offered.
        context.Visible = context.Enabled = false;
    }
  }
}
