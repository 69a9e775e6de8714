// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    /// <summary>How a row or column of a table layout is sized.</summary>
    public enum TableLayoutSizeType
    {
        Absolute,
        Relative,
        Auto
    }

    /// <summary>A row's or column's sizing.</summary>
    public partial class TableLayoutStyle
    {
        public TableLayoutStyle(TableLayoutSizeType sizeType, float size)
        {
            SizeType = sizeType;
            Size = size;
        }

        public TableLayoutSizeType SizeType { get; private set; }
        public float Size { get; private set; }
    }

    public partial class TableLayoutStyleCollection : List<TableLayoutStyle>
    {
        public void Add(TableLayoutSizeType sizeType, float size) { Add(new TableLayoutStyle(sizeType, size)); }
    }

    /// <summary>A grid of rows and columns whose cells hold controls; the stand-in draws nothing.</summary>
    public partial class TableLayoutPanel : Control
    {
        private readonly Dictionary<KeyValuePair<int, int>, Control> cells = new Dictionary<KeyValuePair<int, int>, Control>();

        public TableLayoutStyleCollection Columns { get; } = new TableLayoutStyleCollection();
        public TableLayoutStyleCollection Rows { get; } = new TableLayoutStyleCollection();

        /// <summary>Puts the control in the cell (replacing the one there).</summary>
        public void SetCell(Control control, int row, int column)
        {
            Control old;
            if (cells.TryGetValue(new KeyValuePair<int, int>(row, column), out old)) Controls.Remove(old);
            cells[new KeyValuePair<int, int>(row, column)] = control;
            Controls.Add(control);
        }

        public Control GetCell(int row, int column)
        {
            Control control;
            return cells.TryGetValue(new KeyValuePair<int, int>(row, column), out control) ? control : null;
        }
    }
}
