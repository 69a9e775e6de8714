// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Units.Queries;

namespace Melmedex.Units.Commands
{
    /// <summary>Drops the unit system set for a container, so that it uses the project's again.</summary>
    public static partial class UnregisterContainerUnitSystemCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference container)
        {
            var systems = (DataObjectContainer)context.Project.GetContainerObject(context.Project.GetStaticContainer("UnitSystems"), "units");
            systems.DeleteDataObjects(systems.GetDataObjectsByType<ContainerUnitSystem>().Where(u => container.Equals(u.Container)).ToList());
        }
    }
}
