/*
 * Adds a schematic context-menu entry that opens the selected model container in read-only mode.
 * The base class gets the target from GetContainer, shows the text from GetStatusMessage, and then
 * calls InvokeCommand. UpdateGuiInformation hides or disables the entry on each refresh.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.Simulation.GUI
{
    [ContextMenuEntry(Priority = 14.4f)]
    [Visibility(AttributeOptions.SchematicControl | AttributeOptions.SchematicContextMenu)]
    [GuiOperation("Edit in Read-Only Mode...", ImageName = "mechanical", AllowNestedOperations = true)]
    public class EditModelInReadOnlyMode : EditModelBase
    {
        protected override DataContainerReference GetContainer(GuiOperationContext context)
        {
            // Resolves the model container, not the enhanced one, from the current view and
            // project at each call.
            return Addin.GetModelDataContainer(context.View, context.Project);
        }

        protected override string GetStatusMessage()
        {
            return Message.Format("Starting Mechanical in Read-Only Mode...");
        }

        protected override void InvokeCommand(GuiOperationContext context, DataContainerReference dcr)
        {
            // Waits for the model edit invoker to finish, using the same three fixed flags as the
            // other read-only edit entries.
            EditModelInvoker.InvokeAndWait(context.CommandContext, dcr, true, false, true);
        }

        protected override void UpdateGuiInformation(GuiInformationContext guiInformation)
        {
            // The first failing check decides the outcome. A non-model selection hides the entry,
            // while the two permission checks only disable it. Passing all three leaves the state
            // as it was.
            if (!ReadOnlyModeHelpers.IsModelContainerSelected(guiInformation))
            {
                guiInformation.Visible = false;
                return;
            }
            if (!ReadOnlyModeHelpers.IsEditingAllowedForModel(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
            if (!ReadOnlyModeHelpers.AllowEditInReadOnlyForModel(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
        }
    }
}
