// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The coupling cell a solver cell runs with (GetCoupledClientContainers the other way round), or null.</summary>
    [Query("GetCoupledServerContainer", Namespace = "Schematic")]
    public partial class GetCoupledServerContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> Server;

        public void Execute(IQueryContext context)
        {
            ComponentEntity server = Schematic.Components(context.Project).ToList()
                .FirstOrDefault(c => c.DataContainer != null && GetCoupledClientContainersQuery.ClientsOf(context, c.DataContainer).Contains(Container));
            Output.SetIfNotNull(Server, server == null ? null : server.DataContainer);
        }

        public static DataContainerReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetCoupledServerContainerQuery query = new GetCoupledServerContainerQuery { Container = Container, Server = new Output<DataContainerReference>() };
            context.InvokeAsync(query).Wait();
            return query.Server.Get();
        }
    }
}
