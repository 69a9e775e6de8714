// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public abstract partial class TableModel
    {
        public partial class Coordinate
        {
            /// <summary>The table view the cell is shown in.</summary>
            public TableView View { get; set; }
        }
    }
}
