// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.UI
{
    /// <summary>Helpers of the GUI's views.</summary>
    public static partial class UIUtilities
    {
        /// <summary>Where the component's cell stands in the schematic view ("row,column"); null where the view does not show it.</summary>
        public static string GetSourceCoordinate(DataReference component)
        {
            if (component == null || UIManager.Instance == null || UIManager.Instance.View == null) return null;
            DataContainerReference container = GetContainerForComponentQuery.InvokeAndWait(component);
            System.Collections.Generic.List<Coordinate> cells;
            if (!UIManager.Instance.View.CoordinateMap.TryGetValue(container, out cells) || cells.Count == 0) return null;
            return cells[0].Row + "," + cells[0].Column;
        }
    }
}
