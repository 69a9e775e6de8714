using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.CFX.Foundation;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// Stops a solution update that was started by System Coupling (the coupling update runner asks each client
    /// to stop when the coupling service ends unexpectedly): the solution's solver task is aborted.
    /// </summary>
    [Command("StopWithCoupling", Namespace = "CFX", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "StopWithCoupling")]
    public class StopWithCouplingCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            SolverTask solverTask = SolverTask.GetSolverTaskDataObject(Container, FoundationAddin.ContainerKey);
            // No running solver task for the container means there is nothing to stop.
            if (solverTask != null && solverTask.IsInAValidStateToInterrupt)
            {
                solverTask.StopBackground(context, CommandCancellationStatus.Aborted);
            }
        }
    }
}
