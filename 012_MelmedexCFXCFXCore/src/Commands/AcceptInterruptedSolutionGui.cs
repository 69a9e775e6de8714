/*
 * Adds a context-menu entry for a selected CFX solution container: GuiItemCallBack shows it only
 * while that container's cell state is Interrupted, and Invoke passes the container to
 * MarkUpToDateInvoker.InvokeAndWait with the command context.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.CFX.Foundation;

namespace Melmedex.CFX.CFXCore.Commands
{
    [
        GuiOperation("Accept Interrupted Solution as Up-to-Date", ImageName = "upToDate"),
        ContextMenuEntry(Priority = 50.31f),
        Visibility(AttributeOptions.AnyDocumentType)
    ]
    public class AcceptInterruptedSolutionGui : IGuiOperation
    {
        public void Invoke(GuiOperationContext context)
        {
            // Both methods find the selection by the same entity-type string, so the entry is
            // shown for and runs on the same kind of container.
            DataContainerReference container = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
            // With no matching selection, nothing is invoked.
            if (container == null)
                return;

            MarkUpToDateInvoker.InvokeAndWait(context.CommandContext, container);
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            DataContainerReference container = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
            // Returning here leaves Visible unchanged by this call.
            if (container == null)
                return;
            ComponentState cellState = FoundationAddin.GetCellStateForContainer(guiInformation.QueryContext, container);
            // Any other state hides the entry.
            if (cellState.State == ProjectSchematic.State.Interrupted)
                guiInformation.Visible = true;
            else
                guiInformation.Visible = false;
        }
    }

}
