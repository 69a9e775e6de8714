// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>A key pressed on the selected cells of a table view.</summary>
    public partial class TableCellsKeyEventArgs
    {
    }
}
