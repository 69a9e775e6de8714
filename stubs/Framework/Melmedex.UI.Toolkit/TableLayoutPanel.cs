// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    /// <summary>How a row or column of a table layout is sized (the host names each kind several ways).</summary>
    public enum TableLayoutSizeType
    {
        Absolute,
        Percent,
        AutoSize,
        Relative = Percent,
        Weighted = Percent,
        PERCENTAGE = Percent,
        Relaxed = Percent,
        Constant = Absolute,
        EXACT = Absolute,
        Pixel = Absolute,
        Manual = Absolute,
        FIT = AutoSize
    }

    /// <summary>A row or column of a table layout.</summary>
    public partial class TableLayoutStyle
    {
        public TableLayoutStyle(TableLayoutSizeType type, float size) { SizeType = type; Size = size; }

        public TableLayoutSizeType SizeType { get; set; }
        public float Size { get; set; }
    }

    /// <summary>The rows or the columns of a table layout.</summary>
    public partial class TableLayoutStyleCollection : List<TableLayoutStyle>
    {
        public TableLayoutStyle Add(TableLayoutSizeType type, float size)
        {
            TableLayoutStyle style = new TableLayoutStyle(type, size);
            Add(style);
            return style;
        }

        public TableLayoutStyle Add(TableLayoutSizeType type) { return Add(type, 0); }
    }

    /// <summary>The controls of a table layout, each in its cell.</summary>
    public partial class TableLayoutControlCollection : IEnumerable<Control>
    {
        private readonly TableLayoutPanel owner;
        private readonly List<Control> controls = new List<Control>();
        private readonly Dictionary<Control, int[]> cells = new Dictionary<Control, int[]>();

        public TableLayoutControlCollection(TableLayoutPanel owner) { this.owner = owner; }

        public int Count { get { return controls.Count; } }

        public Control this[int index] { get { return controls[index]; } }

        public void Add(Control control, int row, int column) { Add(control, row, column, 1, 1); }

        public void Add(Control control, int row, int column, int rowSpan, int columnSpan)
        {
            Remove(control);
            controls.Add(control);
            cells[control] = new[] { row, column };
            control.Parent = owner;
        }

        public void Add(Control control) { Add(control, owner.Rows.Count - 1 < 0 ? 0 : owner.Rows.Count - 1, 0); }

        public bool Remove(Control control)
        {
            if (control == null || !controls.Remove(control)) return false;
            cells.Remove(control);
            control.Parent = null;
            return true;
        }

        public void Remove(int row, int column)
        {
            Control control = GetControl(row, column);
            if (control != null) Remove(control);
        }

        public bool Contains(Control control) { return controls.Contains(control); }

        public void Clear() { foreach (Control control in controls.ToList()) Remove(control); }

        public Control GetControl(int row, int column)
        {
            return controls.FirstOrDefault(c => cells[c][0] == row && cells[c][1] == column);
        }

        /// <summary>The cell of a control: row, then column.</summary>
        public int[] GetCell(Control control) { return cells[control]; }

        public IEnumerator<Control> GetEnumerator() { return controls.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A grid of rows and columns whose cells hold controls. It draws nothing; a dialog's answers find its
    /// controls through it (a text box is named by the label in the cell before it).</summary>
    public partial class TableLayoutPanel : Control
    {
        public TableLayoutPanel()
        {
            Rows = new TableLayoutStyleCollection();
            Columns = new TableLayoutStyleCollection();
            Controls = new TableLayoutControlCollection(this);
        }

        public TableLayoutStyleCollection Rows { get; private set; }
        public TableLayoutStyleCollection Columns { get; private set; }
        public new TableLayoutControlCollection Controls { get; private set; }

        public override IEnumerable<Control> Children { get { return Controls; } }

        /// <summary>The label that names a control: the label in the cell before it, or in the cell above it.</summary>
        public override string CaptionOf(Control control)
        {
            if (!Controls.Contains(control)) return null;
            int[] cell = Controls.GetCell(control);
            for (int column = cell[1] - 1; column >= 0; column--)
            {
                Label label = Controls.GetControl(cell[0], column) as Label;
                if (label != null) return label.Text;
                if (Controls.GetControl(cell[0], column) != null) break;
            }
            Label above = Controls.GetControl(cell[0] - 1, cell[1]) as Label;
            return above != null ? above.Text : null;
        }
    }
}
