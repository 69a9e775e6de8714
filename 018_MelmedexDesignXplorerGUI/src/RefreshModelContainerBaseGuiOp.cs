/*
 * Decides whether a Refresh entry applies to the single component selected in the project
 * schematic, and refreshes that component when invoked. GuiItemCallBack is a chain of early
 * returns, so it changes Visible and Enabled only when every check passes. Invoke repeats only the
 * view and selection lookup and then runs the refresh command synchronously with a new progress
 * monitor, which is disposed afterwards.
 */
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using ProgressMonitor = Melmedex.UI.ProgressMonitor;

namespace Melmedex.DesignXplorer.GUI
{
	public class RefreshModelContainerBaseGuiOp : IGuiOperation
	{
		public virtual void GuiItemCallBack(GuiInformationContext context)
		{
		    if ((context.View.Workspace.GetView("ProjectSchematic") as ProjectSchematicView) is not {} schematicView)
			{
			    return;
			}

		    if ((schematicView).GetSingleUISelection<IComponentSelection>() is not { } selection)
			{
			    return;
			}

		    if (!selection.Container.IsParametricDXModelContainer(context.QueryContext))
			{
                return;
			}

            // The entity must report that it can be updated; otherwise the item is left as it was.
            if (!CanUpdateComponentQuery.InvokeAndWait(context.QueryContext, selection.Entity, true))
			{
			    return;
			}

		    // A component whose selection reports IsSharingSlave is never offered the refresh.
		    if (selection.IsSharingSlave())
		    {
		        return;
		    }

            // This is reached only after all five checks pass. The item is shown, but it is
            // enabled only while the component state is Updateable, so in any other state it
            // appears but cannot be clicked.
            context.Visible = true;
	        ComponentState state = GetComponentStateQuery.InvokeAndWait(context.QueryContext, selection.Entity);
	        context.Enabled = state.State == Melmedex.ProjectSchematic.State.Updateable;
        }

	    public void Invoke(GuiOperationContext context)
		{
		    if ((context.View.Workspace.GetView("ProjectSchematic") as ProjectSchematicView) is not {} schematicView)
		    {
		        return;
		    }

		    if ((schematicView).GetSingleUISelection<IComponentSelection>() is not { } selection)
		    {
		        return;
		    }
            using IProgressMonitor m = new ProgressMonitor();
            // Runs against the selected component's entity and blocks until the refresh command
            // finishes.
            RefreshComponentCommand.InvokeAndWait(context.CommandContext, m, selection.Entity);
		}
	}
}
