// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Units
{
    /// <summary>The unit system a container works in, kept in the project's "Units" container.</summary>
    [DataEntity("ContainerUnitSystem")]
    public partial class ContainerUnitSystem : DataObject
    {
        public ContainerUnitSystem(DataContainerReference owner, string unitSystemName, DataObjectContainer container) : base(owner.Name, container)
        {
            Owner = owner;
            UnitSystemName = unitSystemName;
        }

        [Spec]
        public DataContainerReference Owner;

        [Spec]
        public string UnitSystemName;

        public static DataObjectContainer Units(Project project)
        {
            return (DataObjectContainer)project.GetContainerObject(project.GetStaticContainer("Units"), "units");
        }
    }
}
