// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    public partial class GridView
    {
        public partial class CellRange
        {
            /// <summary>A cell spans one row here: it ends where it starts.</summary>
            public int EndRowIndex { get { return StartRowIndex; } }

            public bool Selected { get; set; }
        }

        public partial class GridViewLines
        {
            /// <summary>The header of the lines (the row headers' column, or the column headers' row).</summary>
            public GridViewLine HeaderColumn { get; } = new GridViewLine();
        }

        public partial class GridViewLine
        {
            public int MaximumWidth { get; set; }

            public void SetWidth(float width, bool fixedWidth) { Width = (int)width; Resizable = !fixedWidth; }
        }

        /// <summary>Redraws the grid; the stand-in draws nothing.</summary>
        public void Update() { }

        public GridViewSelectionManager SelectionManager { get { return new GridViewSelectionManager(this); } }
    }

    public enum GridViewCellSearchDirection { Up, Down, Left, Right }

    /// <summary>Finds cells next to a cell of a grid.</summary>
    public class GridViewSelectionManager
    {
        private readonly GridView grid;

        public GridViewSelectionManager(GridView grid) { this.grid = grid; }

        /// <summary>The nearest cell in that direction that is not read-only (the cell itself when there is none).</summary>
        public GridViewCell FindAdjacentSelectableCell(GridViewCell cell, GridViewCellSearchDirection direction)
        {
            int dRow = direction == GridViewCellSearchDirection.Down ? 1 : direction == GridViewCellSearchDirection.Up ? -1 : 0;
            int dColumn = direction == GridViewCellSearchDirection.Right ? 1 : direction == GridViewCellSearchDirection.Left ? -1 : 0;
            int row = cell.StartRowIndex + dRow, column = cell.StartColumnIndex + dColumn;
            while (row >= 0 && row < grid.Rows.Count && column >= 0 && column < grid.Columns.Count)
            {
                GridViewCell next = grid.Cells[row, column];
                if (next != null && !next.IsReadOnly) return next;
                row += dRow;
                column += dColumn;
            }
            return cell;
        }

        /// <summary>The nearest selectable cell in that direction from a selected range (its first cell); the search
        /// does not wrap round the grid.</summary>
        public GridViewCell FindAdjacentSelectableCell(GridView.CellRange range, GridViewCellSearchDirection direction, bool wrap)
        {
            return FindAdjacentSelectableCell(grid.Cells[range.StartRowIndex, range.StartColumnIndex], direction);
        }
    }

    public partial class GridViewColumn
    {
        public int MinimumWidth { get { return line.MinimumWidth; } set { line.MinimumWidth = value; } }

        public int MaximumWidth { get { return line.MaximumWidth; } set { line.MaximumWidth = value; } }

        /// <summary>Sizes the column to its cells; the stand-in keeps the width it has.</summary>
        public void ResizeToContents() { }
    }

    public partial class GridViewRow
    {
        public GridViewCell HeaderCell { get { return line.HeaderCell; } }
    }

    public partial class GridViewCellEditEventArgs
    {
        /// <summary>Set by a handler to refuse the edit.</summary>
        public bool CancelEdit { get; set; }
    }

    public partial class GridViewContextMenuEventArgs
    {
        public List<GridView.CellRange> SelectedCells { get; set; } = new List<GridView.CellRange>();
    }
}

namespace Melmedex.UI.Toolkit
{
    public partial class GridView
    {
        public partial class GridViewCells
        {
            /// <summary>A cell spanning rows and columns: it stands at its first row and column (the stand-in draws no
            /// span).</summary>
            public void SetCell(int row, int column, int rowSpan, int columnSpan, GridViewCell cell)
            {
                SetCell(row, column, cell);
            }
        }
    }
}
