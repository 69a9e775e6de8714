// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public abstract partial class TableModel
    {
        public partial class Coordinate
        {
            /// <summary>The cell's row and column in the model (the view's indices may differ when sorted or filtered).</summary>
            public int Row { get; set; }

            public int Column { get; set; }
        }
    }
}
