// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class GridViewRow
    {
        public object Tag { get { return line.Tag; } set { line.Tag = value; } }
        public bool Visible { get { return line.Visible; } set { line.Visible = value; } }
    }

    public partial class GridView
    {
        public partial class GridViewLine
        {
            public object Tag { get; set; }
            public bool Visible { get; set; } = true;

            public int MinimumWidth { get; set; }

            /// <summary>The header cell of the row or column (its text is the line's text).</summary>
            public GridViewCell HeaderCell { get { return headerCell ?? (headerCell = new GridViewCell()); } }

            private GridViewCell headerCell;
        }

        /// <summary>How the row headers are labelled (AutoNumber: 1, 2, 3, ...).</summary>
        public GridViewHeaderStyle RowHeaderStyle { get; set; }

        /// <summary>Number of BeginUpdate calls not yet ended; the stand-in draws nothing either way.</summary>
        public int UpdateDepth { get; private set; }

        public void BeginUpdate() { UpdateDepth++; }

        public void EndUpdate() { if (UpdateDepth > 0) UpdateDepth--; }
    }
}
