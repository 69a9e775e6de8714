// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A cell of a grid view.</summary>
    public partial class GridViewCell
    {
        public string Text { get; set; }
        public bool ReadOnly { get; set; }
        public bool Selected { get; set; }
        public string ToolTipText { get; set; }
        public Image Image { get; set; }
        public Alignment TextAlignment { get; set; }
        public Melmedex.Utilities.Color BackColor { get; set; }
        public Melmedex.Utilities.Color ForeColor { get; set; }
        public object Tag { get; set; }

        /// <summary>The row the cell is in (set when it is put in the grid).</summary>
        public int StartRowIndex { get; internal set; }
        public int StartColumnIndex { get; internal set; }
    }

    public partial class GridViewTextCell : GridViewCell
    {
    }

    public partial class GridViewCheckBoxCell : GridViewCell
    {
        public bool Checked { get; set; }

        public event System.EventHandler<EventArgs> Toggled;

        /// <summary>The user ticks or clears the box.</summary>
        public void Toggle()
        {
            if (ReadOnly) return;
            Checked = !Checked;
            Toggled?.Invoke(this, new EventArgs());
        }
    }
}
