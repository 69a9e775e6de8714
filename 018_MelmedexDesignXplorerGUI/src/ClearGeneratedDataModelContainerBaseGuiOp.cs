namespace Melmedex.DesignXplorer.GUI
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.UI;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.Core.Messaging;
    using Melmedex.UI.Dialogs;
    using Melmedex.UI.Toolkit;
    using Melmedex.ParameterManager;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.UI.Interfaces;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.ProjectSchematic.View;
    using ProgressMonitor = Melmedex.UI.ProgressMonitor;

    /// <summary>
    /// Base operation to clear all generated data for a Design Exploration component.
    /// </summary>
    public class ClearGeneratedDataModelContainerBaseGuiOp : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>Method calld to initialize the connection with the operation</summary>
        /// <param name="context">Gui context</param>
        public virtual void GuiItemCallBack(UI.GuiInformationContext context)
        {
            // Every early return leaves Visible and Enabled untouched, so they keep whatever the
            // framework set before the callback.
            ProjectSchematicView schematicPartner = context.View.Workspace.GetView("ProjectSchematic") as ProjectSchematicView;
            if (schematicPartner == null)
            {
                return;
            }

            IComponentSelection selection = schematicPartner.GetSingleUISelection<IComponentSelection>();
            if (selection == null)
            {
                return;
            }

            // The item appears only for parametric design exploration containers.
            if (!selection.Container.IsParametricDXModelContainer(context.QueryContext))
            {
                return;
            }

            // Only in case of parametric study : Active in ProjectSchematic and ToolBar or Menu
            if (!selection.IsSharingSlave())
            {
                // Sharing slaves never get the item from this code.
                context.Visible = true;
                //Operation not enabled if the component is updating/synchronizing/... so the button is not editable
                //There is no need to execute it in this case
                context.Enabled = CanUpdateComponentQuery.InvokeAndWait(context.QueryContext, selection.Entity, true);
            }
        }

        /// <summary>
        /// Method called when the button is clicked
        /// </summary>
        /// <param name="context">GUI Context</param>
        public void Invoke(UI.GuiOperationContext context)
        {
            // The selection is fetched again because it may have changed since the callback.
            ProjectSchematicView schematicPartner = context.View.Workspace.GetView("ProjectSchematic") as ProjectSchematicView;
            if (schematicPartner == null)
            {
                return;
            }

            IComponentSelection selection = schematicPartner.GetSingleUISelection<IComponentSelection>();
            if (selection == null)
            {
                return;
            }

            // The component is cleaned only after OK. The command blocks until it finishes, and
            // the progress monitor is then disposed.
            DialogResult dr = new MessageDialog(MessageType.Question, null, Message.Format("This operation will delete the component's generated data."),
                MessageDialogButtons.OK | MessageDialogButtons.Cancel).ShowDialog(context.Workspace.FrameWindow.Window);

            if (dr == DialogResult.OK)
            {
                using (IProgressMonitor progressMonitor = new ProgressMonitor())
                {
                    CleanComponentCommand.InvokeAndWait(context.CommandContext, progressMonitor, selection.Entity);
                }
            }
        }
    }
}
