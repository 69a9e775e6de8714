/*
 * Adds a schematic context-menu entry that opens a setup container in read-only mode.
 * EditSetupBase supplies the container and calls InvokeCommand, and UpdateGuiInformation filters
 * the entry by selection and edit permissions.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.Simulation.GUI
{
    [ContextMenuEntry(Priority = 14.6f, IsDefault = true)]
    [Visibility(AttributeOptions.SchematicControl | AttributeOptions.SchematicContextMenu)]
    [GuiOperation("Edit in Read-Only Mode...", ImageName = "mechanical", AllowNestedOperations = true)]
    public class EditSetupInReadOnlyMode : EditSetupBase
    {
        protected override string GetStatusbarMessage()
        {
            return Message.Format("Starting Mechanical in Read-Only Mode...");
        }

        protected override void InvokeCommand(GuiOperationContext context, DataContainerReference containerReference)
        {
            // Blocks on the setup edit invoker with the container and three fixed flags that match
            // the model variants.
            EditSetupInvoker.InvokeAndWait(context.CommandContext, containerReference, true, false, true);
        }

        protected override void UpdateGuiInformation(GuiInformationContext guiInformation)
        {
            // If something other than a setup container is selected, the entry is hidden. If a
            // setup is selected but either permission check fails, the entry is greyed out
            // instead, and the remaining checks are skipped.
            if (!ReadOnlyModeHelpers.IsSetupContainerSelected(guiInformation))
            {
                guiInformation.Visible = false;
                return;
            }
            if (!ReadOnlyModeHelpers.IsEditingAllowedForSetup(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
            if (!ReadOnlyModeHelpers.AllowEditInReadOnlyForSetup(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
        }
    }
}
