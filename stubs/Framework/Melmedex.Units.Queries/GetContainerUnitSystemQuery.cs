// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Units.Queries
{
    /// <summary>The unit system entity of a container (the first use creates it with the MKS system).</summary>
    public static partial class GetContainerUnitSystemQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference container)
        {
            return ContainerUnitSystem.Of(context.Project, container).GetDataReference();
        }
    }

    [DataEntity("ContainerUnitSystem")]
    public partial class ContainerUnitSystem : DataObject
    {
        public ContainerUnitSystem(string name, DataObjectContainer container) : base(name, container) { }

        [Spec]
        public DataContainerReference Container { get; set; }

        [Spec]
        public string UnitSystemName { get; set; }

        public static ContainerUnitSystem Of(Project project, DataContainerReference container)
        {
            var systems = (DataObjectContainer)project.GetContainerObject(project.GetStaticContainer("UnitSystems"), "units");
            return systems.GetDataObjectsByType<ContainerUnitSystem>().FirstOrDefault(u => container.Equals(u.Container))
                ?? new ContainerUnitSystem("UnitSystem", systems) { Container = container, UnitSystemName = "DS_SOLV_MKS" };
        }
    }
}
