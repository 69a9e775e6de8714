/*
 * Adds a schematic context-menu entry that opens the enhanced model container in read-only mode.
 * The base class uses GetContainer to pick the target and GetStatusMessage for the status text,
 * then passes the container to InvokeCommand. UpdateGuiInformation decides on each refresh whether
 * the entry is shown and enabled.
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
    [ContextMenuEntry(Priority = 14.5f, IsDefault = true)]
    [Visibility(AttributeOptions.SchematicControl | AttributeOptions.SchematicContextMenu)]
    [GuiOperation("Edit in Read-Only Mode...", ImageName = "mechanical", AllowNestedOperations = true)]
    public class EditEnhancedModelInReadOnlyMode : EditModelBase
    {
        protected override DataContainerReference GetContainer(GuiOperationContext context)
        {
            // The container is looked up from the current view and project each time, so it
            // follows the selection at the moment of the call.
            return Addin.GetEnhancedModelContainer(context.View, context.Project);
        }

        protected override string GetStatusMessage()
        {
            return Message.Format("Starting Mechanical in Read-Only Mode...");
        }

        protected override void InvokeCommand(GuiOperationContext context, DataContainerReference dcr)
        {
            // Blocks until the enhanced-model edit invoker returns, passing the container and
            // three fixed flags whose meaning belongs to the invoker.
            EditEnhancedModelInvoker.InvokeAndWait(context.CommandContext, dcr, true, false, true);
        }

        protected override void UpdateGuiInformation(GuiInformationContext guiInformation)
        {
            // Check order matters: a wrong selection hides the entry, but the two later failures
            // only grey it out. When all three checks pass, neither Visible nor Enabled is changed
            // here.
            if (!ReadOnlyModeHelpers.IsEnhancedModelContainerSelected(guiInformation))
            {
                guiInformation.Visible = false;
                return;
            }
            if (!ReadOnlyModeHelpers.IsEditingAllowedForEnhancedModel(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
            if (!ReadOnlyModeHelpers.AllowEditInReadOnlyForEnhancedModel(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
        }
    }
}
