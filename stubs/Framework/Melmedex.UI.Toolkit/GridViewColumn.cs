// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class GridViewColumn
    {
        public string Text { get; set; }
        public Alignment TextAlignment { get; set; }
        public bool Resizable { get; set; } = true;
        public GridViewAutoSizeMode AutoSizeMode { get; set; }
        public int Width { get; set; }
    }
}
