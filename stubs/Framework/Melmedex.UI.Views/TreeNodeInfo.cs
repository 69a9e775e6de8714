// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class TreeNodeInfo
    {
        protected TreeNodeInfo()
        {
            Cells = new System.Collections.Generic.List<TableCellInfo>();
        }
    }
}
