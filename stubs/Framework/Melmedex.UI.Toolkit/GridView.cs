// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A grid of cells in rows and columns; the stand-in draws nothing.</summary>
    public partial class GridView : Control
    {
        public GridViewRowCollection Rows { get; } = new GridViewRowCollection();
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
        public GridViewCellCollection Cells { get; } = new GridViewCellCollection();
        public bool ColumnHeadersVisible { get; set; } = true;
        public bool RowHeadersVisible { get; set; } = true;
        public int RowCount { get { return Rows.Count; } }

        public List<CellRange> SelectedCells { get; } = new List<CellRange>();

        /// <summary>A rectangle of selected cells, by its first row and column.</summary>
        public partial class CellRange
        {
            public int StartRowIndex { get; set; }
            public int StartColumnIndex { get; set; }
        }

        public event System.EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged;
        public event System.EventHandler<GridViewCellMouseClickEventArgs> CellMouseDoubleClick;
        public event System.EventHandler<GridViewContextMenuEventArgs> BeforeShowContextMenu;

        public void BeginUpdate() { }

        public void EndUpdate() { }

        /// <summary>Selects the cells (a user's selection) and tells the handlers.</summary>
        public void SelectCells(params CellRange[] cells)
        {
            SelectedCells.Clear();
            SelectedCells.AddRange(cells);
            SelectedCellsChanged?.Invoke(this, new GridViewSelectedCellsChangedEventArgs(SelectedCells));
        }

        public void DoubleClickCell(int row, int column)
        {
            CellMouseDoubleClick?.Invoke(this, new GridViewCellMouseClickEventArgs(Cells[row, column]));
        }

        public void ShowContextMenu(Drawing.Point location)
        {
            BeforeShowContextMenu?.Invoke(this, new GridViewContextMenuEventArgs(location));
        }
    }

    public partial class GridViewRowCollection : List<GridViewRow>
    {
        public GridViewRow Add()
        {
            GridViewRow row = new GridViewRow(Count);
            Add(row);
            return row;
        }
    }

    public partial class GridViewColumnCollection : List<GridViewColumn>
    {
        public int HeaderRowHeight { get; set; }

        public GridViewColumn Add() { return Add(GridViewAutoSizeMode.None); }

        public GridViewColumn Add(GridViewAutoSizeMode mode)
        {
            GridViewColumn column = new GridViewColumn { AutoSizeMode = mode };
            Add(column);
            return column;
        }
    }

    public partial class GridViewCellCollection
    {
        private readonly Dictionary<long, GridViewCell> cells = new Dictionary<long, GridViewCell>();

        public GridViewCell this[int row, int column]
        {
            get { GridViewCell cell; cells.TryGetValue(((long)row << 32) + column, out cell); return cell; }
        }

        public void SetCell(int row, int column, GridViewCell cell)
        {
            cell.StartRowIndex = row;
            cell.StartColumnIndex = column;
            cells[((long)row << 32) + column] = cell;
        }
    }

    public enum GridViewAutoSizeMode
    {
        None,
        ColumnHeader,
        Fill
    }
}
