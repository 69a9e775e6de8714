// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's outline
// and property views).
namespace Melmedex.UI.Views
{
    public partial class TreeNodeInfo
    {
        public TreeNodeInfo(object tag, string imageName, string toolTipText) : this(tag, imageName) { ToolTipText = toolTipText; }

        /// <summary>The node where the user types a new row's name ("New Response Point").</summary>
        public bool IsNewDataNode { get; set; }
    }

    /// <summary>A cell showing a link that runs a GUI operation (its type) with the cell as the selection.</summary>
    public class GuiOperationTableCellInfo : TableCellInfo
    {
        public GuiOperationTableCellInfo(System.Type operationType, string text) : base((object)text, true)
        {
            OperationType = operationType;
            DisplayText = text;
            Spec = new Melmedex.Core.DataSpecs.StringSpec();
        }

        public System.Type OperationType { get; private set; }
    }
}
