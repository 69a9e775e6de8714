// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    public enum TableLayoutSizeType
    {
        Absolute,
        Relative,
        Percent,
        Percentage,
        AutoSize,
        Auto,
        Automatic,
        MinSize,
        Weighted = Percent,
        Fixed = Absolute,
        PERCENTAGE = Percent,
        Relaxed = Percent,
        Constant = Absolute,
        EXACT = Absolute,
        Pixel = Absolute,
        Manual = Absolute,
        FIT = AutoSize,
        Fill = Percent
    }

    /// <summary>A grid of rows and columns whose cells hold controls. The stand-in lays nothing out: it keeps each
    /// control with its column and row.</summary>
    public partial class TableLayoutPanel : Control
    {
        public TableLayoutPanel()
        {
            Controls = new TableControlCollection(this);
        }

        public TableLayoutStyles Rows { get; } = new TableLayoutStyles();
        public TableLayoutStyles Columns { get; } = new TableLayoutStyles();

        public new TableControlCollection Controls { get; private set; }

        /// <summary>Puts the control in the cell (replacing the one there).</summary>
        public void SetCell(Control control, int row, int column)
        {
            Control old = GetControl(column, row);
            if (old != null) Controls.Remove(old);
            Controls.Add(control, column, row);
        }

        public Control GetCell(int row, int column) { return GetControl(column, row); }

        /// <summary>The control in a cell, or null.</summary>
        public Control GetControl(int column, int row)
        {
            return Controls.GetControl(column, row);
        }

        public partial class TableControlCollection : List<Control>
        {
            private readonly TableLayoutPanel owner;
            private readonly Dictionary<Control, int[]> cells = new Dictionary<Control, int[]>();

            public TableControlCollection(TableLayoutPanel owner) { this.owner = owner; }

            public new void Add(Control control) { Add(control, 0, Count); }

            public void Add(Control control, int column, int row) { Add(control, column, row, 1, 1); }

            public void Add(Control control, int column, int row, int columnSpan, int rowSpan)
            {
                if (control == null) return;
                base.Add(control);
                cells[control] = new[] { column, row };
                control.Parent = owner;
                owner.BaseControls.Add(control);
            }

            public new void Remove(Control control)
            {
                base.Remove(control);
                cells.Remove(control);
                owner.BaseControls.Remove(control);
            }

            public new void Clear()
            {
                foreach (Control c in this) owner.BaseControls.Remove(c);
                base.Clear();
                cells.Clear();
            }

            public Control GetControl(int column, int row)
            {
                foreach (KeyValuePair<Control, int[]> cell in cells)
                    if (cell.Value[0] == column && cell.Value[1] == row) return cell.Key;
                return null;
            }
        }

        private List<Control> BaseControls { get { return base.Controls; } }
    }

    /// <summary>The rows or the columns of a table layout, each with its size.</summary>
    public partial class TableLayoutStyles : List<KeyValuePair<TableLayoutSizeType, double>>
    {
        public void Add(TableLayoutSizeType type, double size) { Add(new KeyValuePair<TableLayoutSizeType, double>(type, size)); }
    }
}
