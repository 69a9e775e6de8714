// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Views;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class UIHelpers
    {
        /// <summary>The one container selected in the view, where it is of the type.</summary>
        public static DataContainerReference GetSelectedContainerByEntityType(View view, IReadDataModel project, string containerType)
        {
            DataContainerReference container = view == null ? null : view.GetSingleUISelection<DataContainerReference>();
            return container != null && project.GetContainerType(container) == containerType ? container : null;
        }

        /// <summary>The labels of the schematic cells the container is shown in, e.g. "A2" or "A2, B2".</summary>
        public static string GetIdForContainer(View view, DataContainerReference container)
        {
            List<Coordinate> coordinates;
            if (view == null || !view.CoordinateMap.TryGetValue(container, out coordinates)) return string.Empty;
            return string.Join(", ", coordinates.Select(IDManager.GetAlphabeticLabelFromCoordinate).Distinct());
        }
    }
}
