// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities.Table;

namespace Melmedex.UI.Views
{
    public abstract partial class TreeModel
    {
        private List<TreeNodeInfo> shownNodes = new List<TreeNodeInfo>();

        /// <summary>The nodes a table shows, one a row: the roots and, under each expanded node, its children.</summary>
        protected virtual List<TreeNodeInfo> GetShownNodes(object treeContext)
        {
            var nodes = new List<TreeNodeInfo>();
            foreach (TreeNodeInfo root in GetRoots(treeContext)) AddShown(root, nodes);
            return nodes;
        }

        private void AddShown(TreeNodeInfo node, List<TreeNodeInfo> nodes)
        {
            nodes.Add(node);
            if (node.IsExpanded) foreach (TreeNodeInfo child in GetChildren(node)) AddShown(child, nodes);
        }

        public List<Row> GetRows(object treeContext)
        {
            shownNodes = GetShownNodes(treeContext);
            return shownNodes.Select((node, index) => new Row(node.DisplayText, index)).ToList();
        }

        public override List<Row> GetRows() { return GetRows(null); }

        /// <summary>The tree column, then a column a label.</summary>
        public override List<Column> GetColumns()
        {
            var columns = new List<Column> { new Column(TreeColumnTitle == null ? string.Empty : System.Convert.ToString(TreeColumnTitle.Value), 0) };
            columns.AddRange(ColumnLabels.Select((label, index) => new Column(label, index + 1)));
            return columns;
        }

        /// <summary>The node itself in the tree column, its cells in the others.</summary>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            if (row.Index < 0 || row.Index >= shownNodes.Count) return null;
            TreeNodeInfo node = shownNodes[row.Index];
            if (column.Index == 0) return node;
            return node.Cells.ElementAtOrDefault(column.Index - 1);
        }

        public override bool SetCellValue(Row row, Column column, string value)
        {
            return row.Index >= 0 && row.Index < shownNodes.Count && SetCellData(shownNodes[row.Index], column.Index - 1, value);
        }

        /// <summary>Sets the view's state (expanded nodes, selection) after the model changed.</summary>
        protected virtual void AdjustUIState(View view, bool forModelHook) { }

        public virtual void GetCopyOption(TreeModelClipboardOperationArgs args) { }

        public virtual void GetPasteOption(TreeModelClipboardOperationArgs args) { }

        /// <summary>Sets a cell from the text the user typed; false where the cell takes no edit.</summary>
        public virtual bool SetCellData(TreeNodeInfo node, int index, string value) { return SetCellValue(node, index, value); }

        protected virtual void AdjustSavedUIState(View view, bool forModelHook) { }

        public virtual List<Melmedex.UI.Toolkit.Image> ColumnImages { get { return new List<Melmedex.UI.Toolkit.Image>(); } }

        public virtual TableCellInfo TreeColumnTitle { get { return null; } }

        public virtual string Label { get; set; } = string.Empty;

        /// <summary>The state the view keeps of the tree (collapsed nodes).</summary>
        public TreeViewUIState UIState { get; set; } = new TreeViewUIState();
    }

    public partial class TreeTableAdapter
    {
        public override List<Row> GetRows() { return TreeModel == null ? new List<Row>() : TreeModel.GetRows(TreeContext); }

        public override List<Column> GetColumns() { return TreeModel == null ? new List<Column>() : TreeModel.GetColumns(); }

        public override TableCellInfo GetCellData(Row row, Column column) { return TreeModel == null ? null : TreeModel.GetCellData(row, column); }

        protected virtual void AdjustSavedUIState(View view, bool forModelHook) { }

        public virtual void OnDeactivated(View view, bool explicitelyDeactivated) { }

        public virtual bool SetCellData(TreeNodeInfo node, int index, string value)
        {
            return TreeModel != null && TreeModel.SetCellData(node, index, value);
        }

        public virtual bool OnCellDeleted(TableView view, TableCellsKeyEventArgs args) { return false; }

        /// <summary>The state the table view keeps of the model.</summary>
        public ViewUIState UIState { get; set; } = new TableViewUIState();
    }
}
