/*
 * Supplies the enhanced-model variant of the shared edit flow. EditModelBase runs that flow and
 * calls back into this class for the container to edit, the status-bar text and the final edit
 * command. GetContainer picks the enhanced model container from the current view, and
 * InvokeCommand opens it once any upstream refresh has been handled. UpdateGuiInformation sets the
 * menu state through the base GuiItemCallBack.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI.Attributes;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core;

namespace Melmedex.Simulation.GUI
{
    [GuiOperation("Edit...", ImageName = "mechanical", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.VisibleInProjectSchematic)]
    [ContextMenuEntry(Priority = 4.5f, IsDefault = true)]
    public class EditEnhancedModel : EditModelBase
    {
        protected override DataContainerReference GetContainer(GuiOperationContext context)
        {
            // A null result makes the base Invoke return without doing anything.
            return Addin.GetEnhancedModelContainer(context.View, context.Project);
        }

        protected override string GetStatusMessage()
        {
            return Message.Format("Starting Mechanical...");
        }

        protected override void InvokeCommand(GuiOperationContext context, DataContainerReference dcr)
        {
            // The three flags passed here match those EditModel passes to its own invoker.
            Melmedex.Simulation.Core.Commands.EditEnhancedModelInvoker.InvokeAndWait(context.CommandContext, dcr, true, false, false);
        }

        protected override void UpdateGuiInformation(GuiInformationContext guiInformation)
        {
            // Enabled - If any containers don't support editing this operation is disabled.
            // Visible - If this container supports editing, but the others don't, then the action
            // is just disabled for those components and not set to invisible for them.
            if (!ReadOnlyModeHelpers.IsEnhancedModelContainerSelected(guiInformation))
            {
                guiInformation.Visible = false;
                return;
            }

            // The checks run in order, so a selected container that fails either permission check
            // stays visible but disabled.
            if (!ReadOnlyModeHelpers.IsEditingAllowedForEnhancedModel(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }

            if (!ReadOnlyModeHelpers.AllowEditInNormalModeForEnhancedModel(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
        }
    }
}
