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
        }
    }
}
