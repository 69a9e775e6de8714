/*
 * Context-menu operation that deletes generated data from the coupling's Solution component after
 * the user confirms. Invoke and GuiItemCallBack find that component the same way: take the first
 * component of the tree model's container, find the system that owns it, then look up that
 * system's component named "Solution". GuiItemCallBack decides whether the menu entry is shown and
 * enabled. Invoke only runs the clean command when the user answers OK.
 */
using System.Linq;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.GUI.Chart;
using Melmedex.MultiphysicsCoupling.GUI.Models;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  /// <summary>
  /// Implements a "CleanComponent" operation.
  /// </summary>
  [GuiOperation("Clear Generated Data", AllowNestedOperations = true, IsNestableOperation = false)]
  [ContextMenuEntry(Priority = 30.6f)]
  [Visibility(AttributeOptions.UIVisible | AttributeOptions.SchematicVisible | AttributeOptions.SchematicToolBarVisible | AttributeOptions.UISchematicMenuVisible | AttributeOptions.SchematicContextMenuVisible)]
  public class CleanComponent : IGuiOperation, IGuiOperationContainer
  {
    #region IGuiOperation Members

    /// <summary>
    /// Invokes the operation when executed from UI.
    /// </summary>
    /// <param name="context">GuiOperationContext used when executing the operation from UI.</param>
    public void Invoke(GuiOperationContext context)
    {
      // The dialog is modal and owned by the workspace frame window, so nothing else runs until
      // the user chooses OK or Cancel.
      var answer = new MessageDialog(MessageType.Warning, null,
        Message.Format("This operation will delete the component's generated data."),
        MessageDialogButtons.OK | MessageDialogButtons.Cancel).ShowDialog(context.Workspace.FrameWindow.Window);
      if (answer == DialogResult.OK)
      {
        var model = SCTreeModel.GetSCTreeModel(context.Workspace);
        // The Solution component is reached through its system: the first component of the tree's
        // container identifies the system, and the system is then searched for "Solution".
        var components = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, model.ContainerReference, false);
        var system = GetSystemForComponentQuery.InvokeAndWait(context.CommandContext, components[0]);
        var component = GetComponentQuery.InvokeAndWait(context.CommandContext, system, @"Solution");
        CleanComponentCommand.InvokeAndWait(context.CommandContext, component);
      }
      else
      {
        // On cancel nothing is deleted, but the chart view is rebound to the add-in's scene-graph
        // chart model.
        var model = Addin.GetChartModel(context.Workspace);
        Core.Addin.GraphicsFactory.SetChartViewModel(context.Workspace, model.SceneGraphChartModel);
      }
    }

    /// <summary>
    /// This method is called after an item defined in the GUI description is initialized.
    /// </summary>
    /// <param name="context"> Tthe GUI Information context.</param>
    public void GuiItemCallBack(GuiInformationContext context)
    {
      // Hidden and disabled by default. The entry appears only for a Solution node selected in the
      // Data view.
      context.Visible = context.Enabled = false;

      if (context.View != null && context.View.Name == @"Data")
      {

        var selection = context.View.GetSingleUISelection<SCTagInfo>();
        // Visibility depends only on the selection. Enabled state is decided further down from the
        // project schematic queries.
        if (selection != null && selection.NodeType == SCTreeNodeType.Solution)
        {
          context.Visible = true;
          var model = SCTreeModel.GetSCTreeModel(context.Workspace);
          var components = GetComponentsForContainerQuery.InvokeAndWait(context.QueryContext, model.ContainerReference, false);
          var system = GetSystemForComponentQuery.InvokeAndWait(context.QueryContext, components[0]);
          var component = GetComponentQuery.InvokeAndWait(context.QueryContext, system, @"Solution");

          // Stays visible but disabled when the component cannot be updated or its system is in
          // use.
          if (!CanUpdateComponentQuery.InvokeAndWait(context.QueryContext, component, false)
            || IsSystemInUseQuery.InvokeAndWait(context.QueryContext, system))
          {
            context.Enabled = false;
            return;
          }

          context.Enabled = true;
        }
      }
    }

    #endregion
  }
}
