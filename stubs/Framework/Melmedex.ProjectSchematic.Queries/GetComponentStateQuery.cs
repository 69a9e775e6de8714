// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetComponentState", Namespace = "Schematic")]
    public partial class GetComponentStateQuery : IQuery
    {
        [Parameter]
        public DataReference Component;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
            ComponentEntity cell = context.Project.Bind<ComponentEntity>(Component);
            // A cell downstream of one that needs attention has its upstream data unprocessed.
            Output.SetIfNotNull(State, UpstreamNeedsAttention(context, cell, new HashSet<ComponentEntity>()) ? new ComponentState(ProjectSchematic.State.UpstreamUnprocessed, "") : StateOf(context, cell));
        }

        public static ComponentState InvokeAndWait(IQueryContext context, DataReference Component)
        {
            GetComponentStateQuery query = new GetComponentStateQuery();
            query.Component = Component;
            query.State = new Output<ComponentState>();
            context.InvokeAsync(query).Wait();
            return query.State.Get();
        }
    }
}
