// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;

namespace Melmedex.UI.Toolkit
{
    public enum GridViewAutoSizeMode
    {
        None,
        AfterHeader,
        DisplayedCells,
        Fill
    }

    public enum GridViewHeaderStyle
    {
        Default,
        Flat
    }

    public partial class GridViewColumn
    {
        public string Text { get; set; }
        public float Width { get; set; }
        public Alignment TextAlignment { get; set; }
        public GridViewAutoSizeMode AutoSizeMode { get; set; }
    }

    public partial class GridViewColumnCollection : List<GridViewColumn>
    {
        public GridViewColumn Add()
        {
            GridViewColumn column = new GridViewColumn();
            Add(column);
            return column;
        }
    }

    public partial class GridViewRow
    {
        public int Index { get; internal set; }
        public bool Resizable { get; set; } = true;
        public int Height { get; set; }
    }

    public partial class GridViewRowCollection : List<GridViewRow>
    {
        public GridViewRow Add()
        {
            GridViewRow row = new GridViewRow { Index = Count };
            Add(row);
            return row;
        }
    }

    /// <summary>A cell of a grid: where it stands, how it looks and its tag.</summary>
    public abstract partial class GridViewCell
    {
        public int StartRowIndex { get; internal set; }
        public int StartColumnIndex { get; internal set; }
        public object Tag { get; set; }
        public bool ReadOnly { get; set; }
        public string ToolTipText { get; set; }
        public Alignment TextAlignment { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Image Image { get; set; }

        /// <summary>What the cell shows, as text.</summary>
        public abstract string DisplayText { get; }
    }

    public partial class GridViewTextCell : GridViewCell
    {
        public GridViewTextCell() : this("") { }

        public GridViewTextCell(string text) { Text = text; }

        public string Text { get; set; }

        public override string DisplayText { get { return Text; } }
    }

    public partial class GridViewCheckBoxCell : GridViewCell
    {
        private bool isChecked;

        public event EventDelegate Toggled;

        /// <summary>The text beside the box.</summary>
        public string Text { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Toggled?.Invoke(this, new EventArgs());
            }
        }

        public override string DisplayText { get { return Text; } }
    }

    public partial class GridViewDropDownCell : GridViewCell
    {
        public partial class GridViewDropDownItem
        {
            public GridViewDropDownItem(string text) { Text = text; }

            public string Text { get; set; }
        }

        public GridViewDropDownCell(string text) { Text = text; }

        public string Text { get; set; }
        public GridViewDropDownItem[] ItemList { get; set; }

        public override string DisplayText { get { return Text; } }
    }

    /// <summary>The cells of a grid by row and column.</summary>
    public partial class GridViewCellCollection
    {
        private readonly Dictionary<long, GridViewCell> cells = new Dictionary<long, GridViewCell>();

        public GridViewCell this[int row, int column]
        {
            get
            {
                GridViewCell cell;
                return cells.TryGetValue(Key(row, column), out cell) ? cell : null;
            }
        }

        public void SetCell(int row, int column, GridViewCell cell)
        {
            cell.StartRowIndex = row;
            cell.StartColumnIndex = column;
            cells[Key(row, column)] = cell;
        }

        public void Clear() { cells.Clear(); }

        public IEnumerable<GridViewCell> All { get { return cells.Values.OrderBy(c => c.StartRowIndex).ThenBy(c => c.StartColumnIndex); } }

        private static long Key(int row, int column) { return ((long)row << 32) | (uint)column; }
    }

    public partial class GridViewSelectedCellsChangedEventArgs : EventArgs
    {
        public GridViewSelectedCellsChangedEventArgs(List<GridViewCell> cells) { SelectedCells = cells; }

        public List<GridViewCell> SelectedCells { get; private set; }
    }

    public partial class GridViewCellEditEventArgs : EventArgs
    {
        public GridViewCellEditEventArgs(GridViewCell cell, object value)
        {
            Cell = cell;
            Value = value;
        }

        public GridViewCell Cell { get; private set; }
        public object Value { get; private set; }
    }

    public partial class GridViewCellMouseClickEventArgs : EventArgs
    {
        public GridViewCellMouseClickEventArgs(GridViewCell cell) { Cell = cell; }

        public GridViewCell Cell { get; private set; }
    }

    public partial class GridViewContextMenuEventArgs : EventArgs
    {
        public Drawing.Point GlobalLocation { get; set; }
    }

    /// <summary>A grid of cells. A user selects a cell by its text, double-clicks it, edits it, and right-clicks it
    /// for the grid's context menu.</summary>
    public partial class GridView : Control
    {
        public GridView()
        {
            Columns = new GridViewColumnCollection();
            Rows = new GridViewRowCollection();
            Cells = new GridViewCellCollection();
            SelectedCells = new List<GridViewCell>();
        }

        public GridViewColumnCollection Columns { get; private set; }
        public GridViewRowCollection Rows { get; private set; }
        public GridViewCellCollection Cells { get; private set; }
        public List<GridViewCell> SelectedCells { get; private set; }
        public bool MultiSelect { get; set; }
        public bool ColumnHeadersVisible { get; set; }
        public bool RowHeadersVisible { get; set; }
        public GridViewHeaderStyle ColumnHeaderStyle { get; set; }
        public Color CellBorderColor { get; set; }

        public int ColumnCount
        {
            get { return Columns.Count; }
            set
            {
                while (Columns.Count < value) Columns.Add();
                while (Columns.Count > value) Columns.RemoveAt(Columns.Count - 1);
            }
        }

        public event GridViewSelectedCellsChangedEventDelegate SelectedCellsChanged;
        public event GridViewCellEditEventDelegate AfterCellEdit;
        public event GridViewCellMouseClickEventDelegate CellMouseDoubleClick;
        public event GridViewContextMenuEventDelegate BeforeShowContextMenu;

        public void SelectCell(GridViewCell cell)
        {
            SelectedCells.Clear();
            if (cell != null) SelectedCells.Add(cell);
            SelectedCellsChanged?.Invoke(this, new GridViewSelectedCellsChangedEventArgs(SelectedCells));
        }

        /// <summary>A user selects the cell that shows the text; " (open)" after it double-clicks the cell, and
        /// " (menu)" right-clicks it.</summary>
        public override bool SelectText(string text)
        {
            string action = null;
            foreach (string suffix in new[] { " (open)", " (menu)" })
                if (text.EndsWith(suffix))
                {
                    action = suffix;
                    text = text.Substring(0, text.Length - suffix.Length);
                }
            GridViewCell cell = Cells.All.FirstOrDefault(c => c.DisplayText == text);
            if (cell == null) return false;
            SelectCell(cell);
            if (action == " (open)") CellMouseDoubleClick?.Invoke(this, new GridViewCellMouseClickEventArgs(cell));
            if (action == " (menu)") BeforeShowContextMenu?.Invoke(this, new GridViewContextMenuEventArgs());
            return true;
        }

        /// <summary>A user ends editing a cell with that value.</summary>
        public void EditCell(GridViewCell cell, object value)
        {
            AfterCellEdit?.Invoke(this, new GridViewCellEditEventArgs(cell, value));
        }
    }
}
