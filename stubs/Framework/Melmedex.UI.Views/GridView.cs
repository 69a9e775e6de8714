// Stand-in of the host framework (see README): written from the EngineeringData chart controller.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    /// <summary>The grid control of a table view: its selected cell ranges.</summary>
    public partial class GridView
    {
        public List<CellRange> SelectedCells { get; } = new List<CellRange>();

        public partial class CellRange
        {
            public int StartRowIndex { get; set; }
            public int StartColumnIndex { get; set; }
        }
    }
}
