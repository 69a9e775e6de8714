// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Framework;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerReference
    {
        /// <summary>The entity of the schematic cell that shows the container.</summary>
        public DataReference Entity
        {
            get
            {
                ComponentEntity cell = Melmedex.ProjectSchematic.Schematic.StaticContainer(Session.Current.Project)
                    .GetDataObjectsByType<ComponentEntity>().FirstOrDefault(c => Equals(c.DataContainer, this));
                return cell == null ? null : cell.GetDataReference();
            }
        }
    }
}
