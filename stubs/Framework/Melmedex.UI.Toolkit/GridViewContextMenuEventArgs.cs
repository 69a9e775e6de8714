// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class GridViewContextMenuEventArgs : EventArgs
    {
        public GridViewContextMenuEventArgs(Drawing.Point globalLocation) { GlobalLocation = globalLocation; }

        public Drawing.Point GlobalLocation { get; private set; }
    }
}
