/*
 * Provides the "Clear Execution Control" context-menu entry for a selected CFX solution container.
 * GuiItemCallBack sets the entry's state: it is hidden when no such container is selected.
 * Otherwise it is enabled only if no solver task is running and the solution properties hold
 * non-empty execution-control CCL. Invoke looks up the same selection and passes it to
 * SetExecutionControlInvoker with an empty string.
 */
namespace Melmedex.CFX.CFXCore.Commands
{
    using System.Collections.ObjectModel;
    using Melmedex.Addins.Infrastructure;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Interfaces;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core;
    using Melmedex.CFX.CFXCore;
    using Melmedex.CFX.Foundation;
    using Melmedex.CFX.Foundation.Commands;

    [ContextMenuEntry(Priority=53.13f, IsDefault=false)]
    [Visibility(AttributeOptions.Core | AttributeOptions.Group | AttributeOptions.Entity)]
    [GuiOperation("Clear Execution Control")]
    public class ClearSolverSettingsGui : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
	        DataContainerReference dcref = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
	        // If nothing of the solution-container type is selected, the action does nothing
	        // instead of failing.
	        if (dcref == null)
		        return;
    
	        // The empty string is the execution-control text handed over for the selected
	        // container. InvokeAndWait is used, so Invoke returns only after that call has
	        // finished.
	        SetExecutionControlInvoker.InvokeAndWait(context.CommandContext, dcref, "");
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            DataContainerReference dcref = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
			if (dcref == null)
			{
				guiInformation.Visible = false;
            } else {
			    // Visible is not touched on this branch. Both checks must pass: for example, a
			    // running solver task disables the entry even when CCL is present.
			    guiInformation.Enabled = !HasActiveTask(guiInformation, dcref) && HasExecControl(guiInformation, dcref);
			}
        }

        private static bool HasActiveTask(GuiInformationContext guiInformation, DataContainerReference dcref)
        {
            DataObjectContainer dataContainer = guiInformation.QueryContext.Project.GetContainerObject(dcref, FoundationAddin.ContainerKey) as DataObjectContainer;
            SolverTask task = SolverTask.GetSolverTaskDataObject(dataContainer, false);

            // A container with no solver task object counts as having nothing running.
            if (task == null)
                return false;
            return task.IsRunning();
        }

        private static bool HasExecControl(GuiInformationContext guiInformation, DataContainerReference dcref)
        {
            // The read lock is held across both the reference lookup and the property read, so
            // they see the same container state.
            using (guiInformation.QueryContext.ContainerReadLock(dcref))
            {
                // Only the first CFXSolutionProperties reference is consulted; further ones are
                // ignored.
                ReadOnlyCollection<DataReference> solprop = guiInformation.QueryContext.Project.GetDataReferencesByType(dcref, "CFXSolutionProperties");
                if (solprop == null || solprop.Count == 0)
                    return false;
    
                string ccl = guiInformation.QueryContext.Project.GetProperty(solprop[0], "ExecutionControlCCL") as string;
                // A null value (property absent or not a string) and empty text both count as no
                // execution control.
                return !string.IsNullOrEmpty(ccl);
            }
        }
    }
}
