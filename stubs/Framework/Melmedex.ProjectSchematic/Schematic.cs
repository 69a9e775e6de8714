// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic
{
    /// <summary>The schematic's model: systems and cells, kept as data objects in the project's static container.</summary>
    public static partial class Schematic
    {
        public static DataObjectContainer StaticContainer(Project project)
        {
            return (DataObjectContainer)project.GetContainerObject(project.GetStaticContainer(CreateSchematicCommand.StaticID), "schematic");
        }

        public static IEnumerable<ComponentEntity> Components(Project project)
        {
            return StaticContainer(project).GetDataObjectsByType<ComponentEntity>();
        }

        public static IEnumerable<ComponentEntity> ComponentsOf(Project project, DataContainerReference container)
        {
            return Components(project).Where(c => container.Equals(c.DataContainer)).ToList();
        }

        public static SystemEntity SystemOf(Project project, DataContainerReference container)
        {
            return StaticContainer(project).GetDataObjectsByType<SystemEntity>().FirstOrDefault(s => s.ContainsContainers.Contains(container));
        }
    }
}
