// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The state a cell shows in the schematic.</summary>
    [Query("GetComponentDisplayState", Namespace = "Schematic")]
    public partial class GetComponentDisplayStateQuery : IQuery
    {
        [Parameter]
        public DataReference Component;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(State, GetComponentStateQuery.InvokeAndWait(context, Component));
        }

        public static ComponentState InvokeAndWait(IQueryContext context, DataReference Component)
        {
            GetComponentDisplayStateQuery query = new GetComponentDisplayStateQuery { Component = Component, State = new Output<ComponentState>() };
            context.InvokeAsync(query).Wait();
            return query.State.Get();
        }
    }
}
