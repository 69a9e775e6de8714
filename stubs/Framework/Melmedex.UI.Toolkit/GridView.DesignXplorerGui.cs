// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's views).
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Toolkit
{
    public partial class GridView
    {
        public partial class GridViewLine
        {
            /// <summary>Stays in view while the grid scrolls.</summary>
            public bool Frozen { get; set; }

            public bool Hidden { get; set; }
        }

        /// <summary>A screen point in the grid's coordinates (the stand-in's grid stands at the screen's origin).</summary>
        public Point PointToClient(Point point) { return point; }
    }

    public partial class GridViewColumn
    {
        public bool Hidden { get { return line.Hidden; } set { line.Hidden = value; } }

    }

    /// <summary>The grid's columns, under the name views give them.</summary>
    public class GridViewColumnCollection
    {
        private readonly GridView.GridViewLines lines;

        private GridViewColumnCollection(GridView.GridViewLines lines) { this.lines = lines; }

        public static implicit operator GridViewColumnCollection(GridView.GridViewLines lines) { return lines == null ? null : new GridViewColumnCollection(lines); }

        public int Count { get { return lines.Count; } }

        public GridViewColumn this[int index] { get { return lines[index]; } }
    }

    public partial class GridViewCell
    {
        public int ColumnSpan { get; set; } = 1;
    }
}
