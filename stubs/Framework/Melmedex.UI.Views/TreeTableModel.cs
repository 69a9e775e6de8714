// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>A tree model shown as a table of properties: a title column, then the listed columns.</summary>
    public abstract partial class TreeTableModel : TreeModel
    {
        public virtual List<Image> ColumnImages { get { return new List<Image>(); } }

        public virtual TableCellInfo TreeColumnTitle { get { return null; } }

        public virtual IEnumerable<TreeNodeInfo> GetRoots() { return GetRoots(null); }

        public override IEnumerable<TreeNodeInfo> GetRoots(object treeContext) { return new TreeNodeInfo[0]; }

        /// <summary>Writes an edited cell; false where the model does not take it.</summary>
        public virtual bool SetCellData(TreeNodeInfo node, int index, string value) { return false; }

        /// <summary>Writes a cell addressed by row and column; false where the model does not take it.</summary>
        public virtual bool SetCellValue(Row row, Column column, string value) { return false; }

        /// <summary>The state of the view the model keeps between hooks (column sizing).</summary>
        public ViewUIState UIState { get; } = new TableViewUIState();

        protected virtual void AdjustSavedUIState(View view, bool forModelHook) { }
    }

    /// <summary>What a view keeps of its look between hooks of a model.</summary>
    public partial class ViewUIState
    {
    }

    public partial class TableViewUIState : ViewUIState
    {
        public List<GridViewAutoSizeMode> ColumnAutoSizeMode { get; } = new List<GridViewAutoSizeMode>();
    }

    public enum GridViewAutoSizeMode
    {
        None,
        ColumnHeader,
        Fill
    }

    /// <summary>The arguments of a key pressed on selected cells of a table.</summary>
    public partial class TableCellsKeyEventArgs : System.EventArgs
    {
        public TableCellsKeyEventArgs(Keys key) { Key = key; }

        public Keys Key { get; private set; }
    }

    public partial class TreeTableAdapter
    {
        public virtual bool SetCellData(TreeNodeInfo node, int index, string value)
        {
            TreeTableModel model = TreeModel as TreeTableModel;
            return model != null ? model.SetCellData(node, index, value) : TreeModel != null && TreeModel.SetCellValue(node, index, value);
        }

        /// <summary>The Delete key on selected cells; nothing is deleted by default.</summary>
        public virtual bool OnCellDeleted(TableView view, TableCellsKeyEventArgs args) { return false; }

        public ViewUIState UIState { get; } = new TableViewUIState();

        protected virtual void AdjustSavedUIState(View view, bool forModelHook) { }
    }
}
