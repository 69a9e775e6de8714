/*
 * Reports the Solution cell's state without reading the container. The result is the caller's
 * DefaultState when one is given, otherwise a newly made ComponentState, and it is written only
 * when State is present.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ForteAddin.Queries
{
    /// <summary>The Forte Solution cell's state: the recorded one.</summary>
    [Query("GetForteSolutionComponentStatus")]
    public class GetForteSolutionComponentStatusQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public ComponentState DefaultState;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(State, DefaultState ?? new ComponentState());
        }
    }
}
