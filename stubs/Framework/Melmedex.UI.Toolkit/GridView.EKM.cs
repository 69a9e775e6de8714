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
        Fill,
        AllCells,
        DisplayedColumns,
        ColumnHeader,
        NotSet,
        Fixed,
        ColumnContent, ColumnsRows, NONE = None, FILL = Fill
    }

    public enum GridViewHeaderStyle
    {
        Default,
        Flat,
        AutoNumber
    }

    /// <summary>A column of a grid view, as its line in the grid's Columns.</summary>
    public partial class GridViewColumn
    {
        private readonly GridView.GridViewLine line;

        private GridViewColumn(GridView.GridViewLine line) { this.line = line; }

        public static implicit operator GridViewColumn(GridView.GridViewLine line) { return line == null ? null : new GridViewColumn(line); }

        public string Text { get { return line.Text; } set { line.Text = value; } }
        public float Width { get { return line.Width; } set { line.Width = (int)value; } }
        public Alignment TextAlignment { get { return line.TextAlignment; } set { line.TextAlignment = value; } }
        public GridViewAutoSizeMode AutoSizeMode { get { return line.AutoSizeMode; } set { line.AutoSizeMode = value; } }
    }

    /// <summary>A row of a grid view, as its line in the grid's Rows.</summary>
    public partial class GridViewRow
    {
        private readonly GridView.GridViewLine line;

        private GridViewRow(GridView.GridViewLine line) { this.line = line; }

        public static implicit operator GridViewRow(GridView.GridViewLine line) { return line == null ? null : new GridViewRow(line); }

        public int Index { get { return line.Index; } }
        public bool Resizable { get { return line.Resizable; } set { line.Resizable = value; } }
        public int Height { get { return line.Height; } set { line.Height = value; } }
    }

    /// <summary>A cell of a grid: where it stands (the range it starts), how it looks and its tag.</summary>
    public partial class GridViewCell : GridView.CellRange
    {
        public string ToolTipText { get; set; }
        public Alignment TextAlignment { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Image Image { get; set; }

        /// <summary>What the cell shows, as text.</summary>
        public virtual string DisplayText { get { return Text; } }
    }

    public partial class GridViewCheckBoxCell : GridViewCell
    {
        private bool isChecked;

        public event EventDelegate Toggled;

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
    }

    public partial class GridViewDropDownCell : GridViewCell
    {
        public partial class GridViewDropDownItem
        {
            public GridViewDropDownItem(string text) { Text = text; }

            public string Text { get; set; }
        }

        public GridViewDropDownCell(string text) { Text = text; }

        public GridViewDropDownItem[] ItemList { get; set; }
    }

    public partial class GridViewSelectedCellsChangedEventArgs : EventArgs
    {
        public GridViewSelectedCellsChangedEventArgs(List<GridView.CellRange> cells) { SelectedCells = cells; }

        public List<GridView.CellRange> SelectedCells { get; private set; }
    }

    public partial class GridViewCellEditEventArgs
    {
        public GridViewCellEditEventArgs(GridViewCell cell, object value)
        {
            Cell = cell;
            Value = value;
            Row = cell.StartRowIndex;
            Column = cell.StartColumnIndex;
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

    /// <summary>A user selects a cell by its text, double-clicks it, edits it, and right-clicks it for the grid's
    /// context menu.</summary>
    public partial class GridView
    {
        public partial class CellRange
        {
            public object Tag { get; set; }
        }

        public partial class GridViewLine
        {
            internal GridViewLines Lines { get; set; }

            public int Index { get { return Lines != null ? Lines.IndexOf(this) : -1; } }
            public Alignment TextAlignment { get; set; }
            public GridViewAutoSizeMode AutoSizeMode { get; set; }
            public bool Resizable { get; set; } = true;
            public int Height { get; set; }
        }

        public partial class GridViewCells
        {
            /// <summary>The cells by row, then column.</summary>
            public IEnumerable<GridViewCell> All { get { return grid.cells.Values.OrderBy(c => c.StartRowIndex).ThenBy(c => c.StartColumnIndex); } }
        }

        public bool MultiSelect { get; set; }
        public bool RowHeadersVisible { get; set; }
        public GridViewHeaderStyle ColumnHeaderStyle { get; set; }
        public Color CellBorderColor { get; set; }

        public event GridViewSelectedCellsChangedEventDelegate SelectedCellsChanged;
        public event GridViewCellMouseClickEventDelegate CellMouseDoubleClick;
        public event GridViewContextMenuEventDelegate BeforeShowContextMenu;

        public void SelectCell(GridViewCell cell)
        {
            SelectedCells.Clear();
            if (cell != null) SelectedCells.Add(cell);
            SelectedCellsChanged?.Invoke(this, new GridViewSelectedCellsChangedEventArgs(SelectedCells.ConvertAll<GridView.CellRange>(c => c)));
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
