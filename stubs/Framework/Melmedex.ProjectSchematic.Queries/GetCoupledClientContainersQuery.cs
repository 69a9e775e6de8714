// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The containers of the cells that are coupled to the container (take its data under a system coupling link).</summary>
    [Query("GetCoupledClientContainers", Namespace = "Schematic")]
    public partial class GetCoupledClientContainersQuery : IQuery
    {
        /// <summary>The data type of a system coupling link.</summary>
        public const string CouplingDataType = "SystemCoupling";

        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ReadOnlyCollection<DataContainerReference>> Clients;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Clients, Schematic.Components(context.Project)
                .Where(c => c.Sources.Any(s => s.Key.Contains(CouplingDataType) && s.Value.Contains(Container)))
                .Select(c => c.DataContainer).Distinct().ToList().AsReadOnly());
        }

        public static ReadOnlyCollection<DataContainerReference> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetCoupledClientContainersQuery query = new GetCoupledClientContainersQuery { Container = Container, Clients = new Output<ReadOnlyCollection<DataContainerReference>>() };
            context.InvokeAsync(query).Wait();
            return query.Clients.Get();
        }
    }
}
