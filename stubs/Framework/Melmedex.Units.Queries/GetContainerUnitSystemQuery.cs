// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Units.Queries
{
    /// <summary>The unit system registered for a container (its "UnitSystemName"); null where none is.</summary>
    [Query("GetContainerUnitSystem", Namespace = "Units")]
    public partial class GetContainerUnitSystemQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> UnitSystem;

        public void Execute(IQueryContext context)
        {
            ContainerUnitSystem found = ContainerUnitSystem.Units(context.Project).GetDataObjectsByType<ContainerUnitSystem>().FirstOrDefault(u => Container.Equals(u.Owner));
            Output.SetIfNotNull(UnitSystem, found == null ? null : found.GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetContainerUnitSystemQuery query = new GetContainerUnitSystemQuery { Container = Container, UnitSystem = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.UnitSystem.Get();
        }
    }
}
