// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A grid of rows and columns whose cells hold controls (row, column, spans).</summary>
    public partial class TableLayoutPanel : Control
    {
        public TableLayoutStyleCollection Rows { get; } = new TableLayoutStyleCollection();
        public TableLayoutStyleCollection Columns { get; } = new TableLayoutStyleCollection();
        public new TableLayoutControlCollection Controls { get; } = new TableLayoutControlCollection();
        public Padding Margins { get; set; }

        public void SuspendLayout() { }

        public void ResumeLayout() { }
    }

    /// <summary>The sizes of a table layout's rows or columns.</summary>
    public partial class TableLayoutStyleCollection : List<KeyValuePair<TableLayoutSizeType, float>>
    {
        public void Add(TableLayoutSizeType type, float size) { Add(new KeyValuePair<TableLayoutSizeType, float>(type, size)); }
    }

    /// <summary>The controls of a table layout, each in its cell.</summary>
    public partial class TableLayoutControlCollection : List<Control>
    {
        private readonly Dictionary<Control, int[]> cells = new Dictionary<Control, int[]>();

        public void Add(Control control, int row, int column) { Add(control, row, column, 1, 1); }

        public void Add(Control control, int row, int column, int rowSpan, int columnSpan)
        {
            Add(control);
            cells[control] = new[] { row, column, rowSpan, columnSpan };
        }

        /// <summary>The control whose cell starts at the row and column; null where none does.</summary>
        public Control GetControl(int row, int column)
        {
            foreach (KeyValuePair<Control, int[]> cell in cells)
                if (cell.Value[0] == row && cell.Value[1] == column) return cell.Key;
            return null;
        }
    }
}
