// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A grid of cells in rows and columns, edited in place. The stand-in draws nothing.</summary>
    public partial class GridView : Control
    {
        private readonly Dictionary<long, GridViewCell> cells = new Dictionary<long, GridViewCell>();

        public GridView()
        {
            Rows = new GridViewLines(this, true);
            Columns = new GridViewLines(this, false);
            Cells = new GridViewCells(this);
        }

        public List<GridViewCell> SelectedCells { get; } = new List<GridViewCell>();

        public partial class CellRange
        {
            public int StartRowIndex { get; set; }
            public int StartColumnIndex { get; set; }
        }

        public GridViewLines Rows { get; private set; }
        public GridViewLines Columns { get; private set; }
        public GridViewCells Cells { get; private set; }

        public int RowCount { get { return Rows.Count; } }
        public int ColumnCount
        {
            get { return Columns.Count; }
            set
            {
                while (Columns.Count < value) Columns.Add();
                while (Columns.Count > value) Columns.RemoveAt(Columns.Count - 1);
            }
        }
        public bool ColumnHeadersVisible { get; set; }

        public event GridViewCellEditEventDelegate AfterCellEdit;
        public event MouseEventDelegate MouseDown;

        public void Clear()
        {
            Rows.Clear();
            Columns.Clear();
        }

        public Size GetPreferredSize() { return new Size(80 * ColumnCount, 20 * (RowCount + 1)); }

        /// <summary>The user types text into a text cell and leaves it.</summary>
        public void EditCell(int row, int column, string text)
        {
            var cell = Cells[row, column] as GridViewTextCell;
            if (cell == null) Cells.SetCell(row, column, cell = new GridViewTextCell());
            cell.Text = text;
            AfterCellEdit?.Invoke(this, new GridViewCellEditEventArgs(row, column));
        }

        public void PerformMouseDown(MouseEventArgs args) { MouseDown?.Invoke(this, args); }

        /// <summary>The rows or the columns of the grid, each with its header text and width. Inserting or removing
        /// a row moves the cells below it.</summary>
        public partial class GridViewLines : List<GridViewLine>
        {
            private readonly GridView grid;
            private readonly bool rows;

            public GridViewLines(GridView grid, bool rows) { this.grid = grid; this.rows = rows; }

            public GridViewLine Add()
            {
                var line = new GridViewLine { Lines = this };
                Add(line);
                return line;
            }

            public new void Clear()
            {
                base.Clear();
                if (rows) grid.cells.Clear();
            }

            public void InsertAt(int index) { Shift(index, 1); Insert(index, new GridViewLine { Lines = this }); }

            public new void RemoveAt(int index) { Shift(index, -1); base.RemoveAt(index); }

            private void Shift(int index, int by)
            {
                var moved = new Dictionary<long, GridViewCell>();
                foreach (KeyValuePair<long, GridViewCell> cell in grid.cells)
                {
                    int row = (int)(cell.Key >> 20), column = (int)(cell.Key & 0xFFFFF);
                    int line = rows ? row : column;
                    if (by < 0 && line == index) continue;
                    if (line >= index) line += by;
                    moved[rows ? Key(line, column) : Key(row, line)] = cell.Value;
                }
                grid.cells.Clear();
                foreach (KeyValuePair<long, GridViewCell> cell in moved) grid.cells[cell.Key] = cell.Value;
            }
        }

        /// <summary>A row or a column of a grid view.</summary>
        public partial class GridViewLine
        {
            public string Text { get; set; }
            public int Width { get; set; }
        }

        public partial class GridViewCells
        {
            private readonly GridView grid;

            public GridViewCells(GridView grid) { this.grid = grid; }

            public GridViewCell this[int row, int column]
            {
                get { GridViewCell cell; return grid.cells.TryGetValue(Key(row, column), out cell) ? cell : null; }
            }

            public void SetCell(int row, int column, GridViewCell cell)
            {
                cell.StartRowIndex = row;
                cell.StartColumnIndex = column;
                grid.cells[Key(row, column)] = cell;
            }
        }

        private static long Key(int row, int column) { return ((long)row << 20) | (uint)column; }
    }

    /// <summary>A cell of a grid view.</summary>
    public partial class GridViewCell
    {
        public string Text { get; set; } = "";
        private bool isReadOnly;

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                bool changed = isReadOnly != value;
                isReadOnly = value;
                if (changed) OnReadOnlyChanged(new EventArgs());
            }
        }

        public bool ReadOnly { get { return IsReadOnly; } set { IsReadOnly = value; } }

        protected virtual void OnReadOnlyChanged(EventArgs args) { }
    }

    public partial class GridViewTextCell : GridViewCell
    {
        public GridViewTextCell() { }

        public GridViewTextCell(string text) { Text = text; }
    }

    public delegate void GridViewCellEditEventDelegate(object sender, GridViewCellEditEventArgs args);
}
