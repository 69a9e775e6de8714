// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The container a cell is coupled to (GetCoupledClientContainers the other way round), or null.</summary>
    [Query("GetCoupledServerContainer", Namespace = "Schematic")]
    public partial class GetCoupledServerContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> Server;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Server, Schematic.ComponentsOf(context.Project, Container)
                .SelectMany(c => c.Sources.Where(s => s.Key.Contains(GetCoupledClientContainersQuery.CouplingDataType)).SelectMany(s => s.Value))
                .FirstOrDefault());
        }

        public static DataContainerReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetCoupledServerContainerQuery query = new GetCoupledServerContainerQuery { Container = Container, Server = new Output<DataContainerReference>() };
            context.InvokeAsync(query).Wait();
            return query.Server.Get();
        }
    }
}
