// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class GridViewCell
    {
        public bool Selected { get; set; }
    }

    public partial class GridView
    {
        /// <summary>Changes between these calls are shown at once at the end; the stand-in draws nothing.</summary>
        public void BeginUpdate() { }

        public void EndUpdate() { }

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
