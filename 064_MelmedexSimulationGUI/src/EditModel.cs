/*
 * Supplies the plain-model variant of the shared edit flow. EditModelBase runs that flow and calls
 * back here for the model data container in the current view, the status-bar text and the final
 * edit command. UpdateGuiInformation hides the entry when no model container is selected. It
 * disables the entry when editing is not allowed or not allowed in normal mode.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.View;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.Simulation.GUI
{
    [GuiOperation("Edit...", ImageName = "mechanical", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.VisibleInProjectSchematic)]
    [ContextMenuEntry(Priority = 4.4f, IsDefault = true)]
    public class EditModel : EditModelBase
    {
        protected override DataContainerReference GetContainer(GuiOperationContext context)
        {
            // A null result makes the base Invoke return without opening the editor.
            return Addin.GetModelDataContainer(context.View, context.Project);
        }

        protected override string GetStatusMessage()
        {
            return Message.Format("Starting Mechanical...");
        }

        protected override void InvokeCommand(GuiOperationContext context, DataContainerReference dcr)
        {
            // Runs last, inside the base class's editor lock, after any upstream refresh has
            // finished.
            Melmedex.Simulation.Core.Commands.EditModelInvoker.InvokeAndWait(context.CommandContext, dcr, true, false, false);
        }

        protected override void UpdateGuiInformation(GuiInformationContext guiInformation)
        {
            // Enabled - If any containers don't support editing this operation is disabled
            // Visible - If this container supports editing, but the others don't, then the action
            // is just disabled for those components and not set to invisiable for them.
            if (!ReadOnlyModeHelpers.IsModelContainerSelected(guiInformation))
            {
                guiInformation.Visible = false;
                return;
            }

            // Reached only when a model container is selected, so failing here greys the entry out
            // rather than hiding it.
            if (!ReadOnlyModeHelpers.IsEditingAllowedForModel(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }

            if (!ReadOnlyModeHelpers.AllowEditInNormalModeForModel(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
        }
    }
}
