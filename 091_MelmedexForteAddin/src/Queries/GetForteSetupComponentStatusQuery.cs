/*
 * Starts from DefaultState, or from a new ComponentState when none is passed. That state is
 * replaced by an Updating state with a run-in-progress message only when GetSolutionStatus returns
 * 1; any other status keeps it.
 */
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ForteAddin.Queries
{
    /// <summary>The Forte setup cell's state: updating while its run goes on (GetSolutionStatus), else the recorded
    /// state.</summary>
    [Query("GetForteSetupComponentStatus")]
    public class GetForteSetupComponentStatusQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public ComponentState DefaultState;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
            ComponentState state = DefaultState ?? new ComponentState();
            // GetSolutionStatus runs to completion here, so each status request checks the run's
            // marker files again.
            if (GetSolutionStatus.InvokeAndWait(Container) == 1)
                state = new ComponentState(Melmedex.ProjectSchematic.State.Updating, "The FORTE run is in progress.");
            Output.SetIfNotNull(State, state);
        }
    }
}
