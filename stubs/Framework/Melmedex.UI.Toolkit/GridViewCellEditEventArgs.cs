// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A grid view's cell was edited.</summary>
    public partial class GridViewCellEditEventArgs : EventArgs
    {
        public GridViewCellEditEventArgs(int row, int column) { Row = row; Column = column; }

        public int Row { get; private set; }
        public int Column { get; private set; }
    }
}
