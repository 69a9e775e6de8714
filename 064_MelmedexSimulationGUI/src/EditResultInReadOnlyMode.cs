/*
 * Adds a schematic context-menu entry that opens a result container in read-only mode. This class
 * does not override the container lookup, so EditResultBase supplies the container passed to
 * InvokeCommand. UpdateGuiInformation controls visibility and enablement on each refresh.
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
    [ContextMenuEntry(Priority = 14.7f, IsDefault = true)]
    [Visibility(AttributeOptions.SchematicControl | AttributeOptions.SchematicContextMenu)]
    [GuiOperation("Edit in Read-Only Mode..", ImageName = "mechanical", AllowNestedOperations = true)]
    public class EditResultInReadOnlyMode : EditResultBase, IGuiOperation, IGuiOperationContainer
    {
        protected override string GetStatusbarMessage()
        {
            return Message.Format("Starting Mechanical in Read-Only Mode...");
        }

        protected override void InvokeCommand(GuiOperationContext context, DataContainerReference containerReference)
        {
            // Unlike the model, enhanced-model and setup variants, the result invoker takes four
            // fixed flags. Here they are true, false, true, false, and the call blocks until the
            // command finishes.
            EditResultInvoker.InvokeAndWait(context.CommandContext, containerReference, true, false, true, false);
        }

        protected override void UpdateGuiInformation(GuiInformationContext guiInformation)
        {
            // Only a result selection keeps the entry visible. Failing either later check leaves
            // it visible but disabled, and passing all checks changes nothing.
            if (!ReadOnlyModeHelpers.IsResultContainerSelected(guiInformation))
            {
                guiInformation.Visible = false;
                return;
            }
            if (!ReadOnlyModeHelpers.IsEditingAllowedForResult(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
            if (!ReadOnlyModeHelpers.AllowEditInReadOnlyForResult(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
        }
    }
}
