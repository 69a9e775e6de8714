/*
 * Resets the Solution component of the coupling system shown in the workspace, after a warning
 * that local and generated data will be deleted. On OK, Invoke resolves the same chain as the
 * refresh operation: the tree model's container, its first component, that component's system, and
 * the system's Solution component. It then runs ResetComponentCommand on that component. On any
 * other answer it sets the chart view model from the workspace's chart model. GuiItemCallBack
 * shows the entry for a single Solution node in the Data view. It enables the entry when that
 * component can be updated and its system is not in use.
 */
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Dialogs;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.MultiphysicsCoupling.GUI.Chart;
using Melmedex.MultiphysicsCoupling.GUI.Models;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  [GuiOperation("Reset", IsNestableOperation=false, AllowNestedOperations=true)]
  [ContextMenuEntry(Priority = 30.8f)]
  [Visibility(AttributeOptions.Workspace)]
  public class ResetComponent : IGuiOperation, IGuiOperationContainer
  {
  	
    public void Invoke(GuiOperationContext context)
    {
      // Nothing is reset unless the user confirms with OK.
      DialogResult result = new MessageDialog(MessageType.Warning, null, Message.Format("This operation will delete the component's local and generated data."), MessageDialogButtons.OKCancel).ShowDialog(context.Workspace.FrameWindow.Window);
      if (result == DialogResult.OK)
      {
      	// The container comes from the workspace tree model rather than the current tab, and its
      	// type is not checked here.
      	var tree = SCTreeModel.GetSCTreeModel(context.Workspace);
      	
      	var refColl = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, tree.ContainerReference);
	      // The first component of the container is used only to reach the owning system.
	      var systemDataReference = GetSystemForComponentQuery.InvokeAndWait(context.CommandContext, refColl[0]);
	      var def = GetComponentQuery.InvokeAndWait(context.CommandContext, systemDataReference, @"Solution");
	      // Resets the system's component named Solution, not the container's own component.
	      ResetComponentCommand.InvokeAndWait(context.CommandContext, def);
      }
      else
      {
      	// When the dialog is not confirmed, this branch passes the chart model's scene graph chart
      	// model to the graphics factory for this workspace.
      	var tree = Addin.GetChartModel(context.Workspace);
      	Melmedex.MultiphysicsCoupling.GUI.Chart.GraphicsFactoryExtensionMethods.SetChartViewModel(Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory, context.Workspace, tree.SceneGraphChartModel);
      }
    }
    
    public void GuiItemCallBack(GuiInformationContext context)
    {
    	// Hidden and disabled unless a single Solution node is selected in the Data view.
    	context.Visible = context.Enabled = false;
    	SCTagInfo result;
    	if (context.View != null && context.View.Name == "Data")
	    {
    		result = context.View.GetSingleUISelection<SCTagInfo>();
    		if (result != null && result.NodeType == SCTreeNodeType.Solution) {
    			// Shown as soon as a Solution node is selected; the component checks below only
    			// decide whether it is enabled.
    			context.Visible = true;
    			var tree = SCTreeModel.GetSCTreeModel(context.Workspace);
    			
    			var refColl = GetComponentsForContainerQuery.InvokeAndWait(context.QueryContext, tree.ContainerReference);
			      var systemDataReference = GetSystemForComponentQuery.InvokeAndWait(context.QueryContext, refColl[0]);
			      var def = GetComponentQuery.InvokeAndWait(context.QueryContext, systemDataReference, @"Solution");
			      // Unlike refresh, no NeedsUpdate state is required. An up-to-date Solution
			      // component can be reset as long as it is updatable and its system is not in
			      // use.
			      if (!CanUpdateComponentQuery.InvokeAndWait(context.QueryContext, def) || IsSystemInUseQuery.InvokeAndWait(context.QueryContext, systemDataReference))
			      {
			        context.Enabled = false;
			        return;
			      }
			      context.Enabled = true;
    		}
	    }
    }
  }
}
