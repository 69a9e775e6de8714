// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Framework;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.View
{
    public partial class ProjectSchematicView
    {
        /// <summary>Where each container's cells are: its system's column (systems in order of creation), the cell's row in the system.</summary>
        public Dictionary<DataContainerReference, List<Coordinate>> CoordinateMap
        {
            get
            {
                Project project = Session.Current.Project;
                List<SystemEntity> systems = Schematic.StaticContainer(project).GetDataObjectsByType<SystemEntity>().ToList();
                Dictionary<DataContainerReference, List<Coordinate>> map = new Dictionary<DataContainerReference, List<Coordinate>>();
                for (int column = 0; column < systems.Count; column++)
                    for (int row = 0; row < systems[column].ContainsContainers.Count; row++)
                    {
                        DataContainerReference container = systems[column].ContainsContainers[row];
                        if (!map.ContainsKey(container)) map[container] = new List<Coordinate>();
                        map[container].Add(new Coordinate(column, row));
                    }
                return map;
            }
        }
    }
}
