// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class GridViewRow
    {
        public GridViewRow(int index) { Index = index; }

        public int Index { get; private set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public int Height { get; set; }
        public bool Resizable { get; set; } = true;
    }
}
