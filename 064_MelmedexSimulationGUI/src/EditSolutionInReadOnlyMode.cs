/*
 * Adds a default context-menu operation that opens the selected simulation solution for editing in
 * read-only mode. UpdateGuiInformation decides visibility and enablement through
 * ReadOnlyModeHelpers. InvokeCommand passes the command context and the solution container to
 * EditSolutionInvoker and blocks until that call returns.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;

namespace Melmedex.Simulation.GUI
{
    [GuiOperation("Edit in Read-Only Mode...", ImageName = "mechanical", AllowNestedOperations = true)]
    [ContextMenuEntry(IsDefault = true, Priority = 14.7f)]
    [Visibility(AttributeOptions.ForHidden | AttributeOptions.ForAlreadyShown)]
    public class EditSolutionInReadOnlyMode : EditSolutionBase
    {
        protected override string GetStatusbarMessage()
        {
            return Message.Format("Starting Mechanical in Read-Only Mode...");
        }

        protected override void InvokeCommand(GuiOperationContext context, DataContainerReference containerReference)
        {
            EditSolutionInvoker.InvokeAndWait(context.CommandContext, containerReference, true, false, true);
        }

        protected override void UpdateGuiInformation(GuiInformationContext guiInformation)
        {
            // The order of these checks matters. If the selection is not a solution container, the
            // entry is hidden entirely. The two later checks only disable it, so the entry stays
            // visible but greyed out.
            if (!ReadOnlyModeHelpers.IsSolutionContainerSelected(guiInformation))
            {
                guiInformation.Visible = false;
                return;
            }

            if (!ReadOnlyModeHelpers.IsEditingAllowedForSolution(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }

            if (!ReadOnlyModeHelpers.AllowEditInReadOnlyForSolution(guiInformation))
            {
                guiInformation.Enabled = false;
                return;
            }
        }
    }
}
