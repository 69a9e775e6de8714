// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.UI.Views
{
    public partial class View
    {
        private Dictionary<DataContainerReference, List<Coordinate>> coordinateMap;

        /// <summary>Where each container's cells stand in the view.</summary>
        public Dictionary<DataContainerReference, List<Coordinate>> CoordinateMap
        {
            get { return coordinateMap ?? (coordinateMap = new Dictionary<DataContainerReference, List<Coordinate>>()); }
        }
    }
}
