// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class GridViewCell
    {
        public bool Selected { get; set; }
    }

    public partial class GridView
    {


        public partial class GridViewLines
        {
            public int HeaderRowHeight { get; set; }

            public GridViewLine Add(GridViewAutoSizeMode mode)
            {
                GridViewLine line = Add();
                line.AutoSizeMode = mode;
                return line;
            }
        }
    }
}
