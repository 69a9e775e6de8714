/*
 * Exposes a query that looks up a data container's schematic state through GetContainerState and
 * returns it, wrapped as a ComponentState, in an optional output.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Fluent.Query
{
    /// <summary>The state a Fluent cell shows in the schematic (its GetContainerState).</summary>
    [Query("GetCellState", Namespace = "Fluent")]
    public class GetCellState : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
            // The state is computed before the call, even when the caller supplied no State
            // output; SetIfNotNull then writes it only if that output is present.
            Output.SetIfNotNull(State, new ComponentState(GetContainerState.Of(context, Container), ""));
        }
    }
}
