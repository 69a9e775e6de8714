// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class TableLayoutPanel
    {
        /// <summary>The label that names a control: the label in the cell before it, or in the cell above it (the EKM
        /// dialogs place a control by row, then column), else the caption of a panel holding it alone.</summary>
        public override string CaptionOf(Control control)
        {
            int[] cell = Controls.CellOf(control);
            if (cell == null) return null;
            for (int column = cell[1] - 1; column >= 0; column--)
            {
                Control before = Controls.GetControl(cell[0], column);
                if (before is Label) return before.Text;
                if (before != null) break;
            }
            Label above = Controls.GetControl(cell[0] - 1, cell[1]) as Label;
            if (above != null) return above.Text;
            // A panel that holds only the control takes the caption of the panel.
            return Parent != null && Controls.Count == 1 ? Parent.CaptionOf(this) : null;
        }

        public partial class TableControlCollection
        {
            /// <summary>The two indices the control was placed at, or null.</summary>
            public int[] CellOf(Control control)
            {
                int[] cell;
                return control != null && cells.TryGetValue(control, out cell) ? cell : null;
            }
        }
    }
}
