// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>
    /// A tree model shown as a table of properties: a title column, then the listed columns; as a table its
    /// rows are the tree's nodes, depth first, and a row's cells the node's cells.
    /// </summary>
    public abstract partial class TreeTableModel : TableModel
    {
        public virtual List<string> ColumnLabels { get { return new List<string>(); } }

        public abstract IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent);

        private List<TreeNodeInfo> Nodes()
        {
            List<TreeNodeInfo> nodes = new List<TreeNodeInfo>();
            System.Action<IEnumerable<TreeNodeInfo>> add = null;
            add = level => { foreach (TreeNodeInfo node in level) { nodes.Add(node); add(GetChildren(node)); } };
            add(GetRoots(null));
            return nodes;
        }

        public override List<Row> GetRows()
        {
            List<TreeNodeInfo> nodes = Nodes();
            List<Row> rows = new List<Row>();
            for (int i = 0; i < nodes.Count; i++) rows.Add(new Row(nodes[i].DisplayText, i));
            return rows;
        }

        public override List<Column> GetColumns()
        {
            List<Column> columns = new List<Column> { new Column(TreeColumnTitle == null ? string.Empty : (string)TreeColumnTitle.Value, 0) };
            List<string> labels = ColumnLabels;
            for (int i = 0; i < labels.Count; i++) columns.Add(new Column(labels[i], i + 1));
            return columns;
        }

        /// <summary>The node's text in the first column, its cells in the others.</summary>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            TreeNodeInfo node = Nodes()[row.Index];
            if (column.Index == 0) return new TableCellInfo(node.DisplayText, true);
            return column.Index - 1 < node.Cells.Count ? node.Cells[column.Index - 1] : CreateEmptyReadOnlyCell();
        }

        public virtual List<Image> ColumnImages { get { return new List<Image>(); } }

        public virtual TableCellInfo TreeColumnTitle { get { return null; } }

        public virtual IEnumerable<TreeNodeInfo> GetRoots() { return GetRoots(null); }

        public virtual IEnumerable<TreeNodeInfo> GetRoots(object treeContext) { return new TreeNodeInfo[0]; }

        /// <summary>Writes an edited cell; false where the model does not take it.</summary>
        public virtual bool SetCellData(TreeNodeInfo node, int index, string value) { return false; }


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
            return TreeModel != null && TreeModel.SetCellValue(node, index, value);
        }

        /// <summary>The Delete key on selected cells; nothing is deleted by default.</summary>
        public virtual bool OnCellDeleted(TableView view, TableCellsKeyEventArgs args) { return false; }

        public ViewUIState UIState { get; } = new TableViewUIState();

        protected virtual void AdjustSavedUIState(View view, bool forModelHook) { }
    }
}
