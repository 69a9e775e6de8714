/*
 * Implements the customer-level CFX command ClearSolverSettings. It resolves the container named
 * by the Solution parameter, finds a CFXSolutionSource among its CFXSolutionProperties objects and
 * clears that object's execution-control CCL. The journaling attribute ties the command to the
 * ClearSettings method of the solution container type.
 */
namespace Melmedex.CFX.CFXCore.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.CFX.CFXCore;
    using Melmedex.CFX.CFXCore.Data;
    using Melmedex.CFX.Foundation;
    using Melmedex.Core.DataModel;

    [Command("ClearSolverSettings", Namespace="CFX", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Customer)]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "ClearSettings")]
    internal class ClearSolverSettingsCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Solution;
    
        public void Execute(IFullContext context)
        {
            DataObjectContainer dataContainer = context.Project.GetContainerObject(Solution, FoundationAddin.ContainerKey) as DataObjectContainer;
            CFXSolutionSource solutionSource = null;
            // Only objects returned for the CFXSolutionProperties type that are also
            // CFXSolutionSource instances qualify. The loop stops at the first match, so any later
            // matches are left untouched.
            foreach (DataObject obj in dataContainer.GetDataObjectsByType("CFXSolutionProperties"))
            {
                if (obj is CFXSolutionSource)
                {
                    solutionSource = (CFXSolutionSource)obj;
                    break;
                }
            }
            // This shouldn't happen
            if (solutionSource == null)
                return;
    
            solutionSource.ClearExecutionControlCCL();
        }
    }
}
