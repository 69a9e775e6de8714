/*
 * Supplies the result variant of the shared result-edit flow. EditResultBase finds the result
 * container, runs any upstream refresh and then calls InvokeCommand here to open the result in the
 * editor. UpdateGuiInformation hides the entry when no result container is selected. It disables
 * the entry when either permission check fails.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.View;
using Melmedex.Simulation.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.GUI
{
    [Visibility(AttributeOptions.VisibleInProjectSchematic)]
    [ContextMenuEntry(Priority = 4.7f, IsDefault = true)]
    [GuiOperation("Edit...", ImageName = "mechanical", AllowNestedOperations = true)]
    public class EditResult : EditResultBase
    {
        protected override string GetStatusbarMessage()
        {
            return Message.Format("Starting Mechanical...");
        }

        protected override void InvokeCommand(GuiOperationContext context, DataContainerReference containerReference)
        {
            // This invoker takes four flags, one more than the model edit invokers.
            Melmedex.Simulation.Core.Commands.EditResultInvoker.InvokeAndWait(context.CommandContext, containerReference, true, false, false, false);
        }

        protected override void UpdateGuiInformation(GuiInformationContext guiInformation)
        {
            // Enabled - If any containers don't support editing this operation is disabled.
            // Visible invisible if results are not there
            if (!ReadOnlyModeHelpers.IsResultContainerSelected(guiInformation))
            {
                guiInformation.Visible = false;
                return;
            }

            // Reached only when a result container is selected, so failing here greys the entry
            // out instead of hiding it.
            if (!ReadOnlyModeHelpers.IsEditingAllowedForResult(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }

            if (!ReadOnlyModeHelpers.AllowEditInNormalModeForResult(guiInformation))
            {
                guiInformation.Enabled = false;
            }
        }
    }
}
