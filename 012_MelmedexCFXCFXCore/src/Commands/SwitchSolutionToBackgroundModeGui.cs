/*
 * Lets the workbench GUI, batch mode and scripting switch the Update running on a selected CFX
 * solution container into background mode. It supplies the foundation container key, finds the
 * selected container from the view, and passes that reference to
 * SwitchSolutionToBackgroundModeCommand, waiting for it to return.
 */
using Melmedex.Addins.Infrastructure.Solving.Gui;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.CFX.Foundation;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Attributes;
using Melmedex.UI.Views;

namespace Melmedex.CFX.CFXCore.Commands
{
    [GuiOperation("Switch Active Solution to Background", ImageName = "CFXSolver", AllowNestedOperations = true, IsNestableOperation = true)]
    [Visibility(AttributeOptions.IsWorkbenchWinScripting | AttributeOptions.IsWorkbenchBatch | AttributeOptions.IsWorkbenchGui)]
    [ContextMenuEntry(Priority = 50.21f)]
    public sealed class SwitchSolutionToBackgroundModeGui : SwitchSolutionToBackgroundModeGuiBase
    {
        /// <inheritdoc />
        protected override ContainerKey ContainerKey
        {
            get
            {
                return FoundationAddin.ContainerKey;
            }
        }
        
        protected override DataContainerReference GetDataContainerReference(View view, IReadDataModel project)
        {
            // Only a container whose entity type is the CFX solution container is picked from the
            // view's selection.
            return UIHelpers.GetSelectedContainerByEntityType(view, project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
        }

        protected override void InvokeCommand(IProtectedContext context, DataContainerReference dataContainerRef)
        {
            // Blocks until the command returns.
            SwitchSolutionToBackgroundModeCommand.InvokeAndWait(context, dataContainerRef);
        }
    }
}
