// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>One row of a table view's grid.</summary>
    public partial class GridViewRow
    {
    }
}
