// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    public partial class GridViewSelectedCellsChangedEventArgs : EventArgs
    {
        public GridViewSelectedCellsChangedEventArgs(List<GridView.CellRange> selectedCells) { SelectedCells = selectedCells; }

        public List<GridView.CellRange> SelectedCells { get; private set; }
    }
}
