// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.UI.Views
{
    /// <summary>The schematic cells each container is shown in, and the cells of each system.</summary>
    public partial class CoordinateMapDictionary : Dictionary<DataContainerReference, List<Coordinate>>
    {
        public Dictionary<DataReference, List<Coordinate>> Systems { get; } = new Dictionary<DataReference, List<Coordinate>>();

        /// <summary>The cells of a system; null where the view does not show it.</summary>
        public List<Coordinate> this[DataReference system]
        {
            get { List<Coordinate> coordinates; return Systems.TryGetValue(system, out coordinates) ? coordinates : null; }
        }

        public bool TryGetValue(DataReference system, out List<Coordinate> coordinates) { return Systems.TryGetValue(system, out coordinates); }

        /// <summary>The cells of a container or of a system (018 asks with either).</summary>
        public bool TryGetValue(object containerOrSystem, out List<Coordinate> coordinates)
        {
            coordinates = null;
            if (containerOrSystem is DataContainerReference container) return base.TryGetValue(container, out coordinates);
            if (containerOrSystem is DataReference system) return Systems.TryGetValue(system, out coordinates);
            return false;
        }
    }
}
