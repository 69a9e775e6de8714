// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities.Table;

namespace Melmedex.UI.Views
{
    /// <summary>A tree shown as a table: the first column holds the nodes' texts, the others their cells. The rows are
    /// the nodes, depth first, each brought up to date by the model before it shows.</summary>
    public abstract partial class TreeTableModel : TableModel
    {
        private readonly List<TreeNodeInfo> rows = new List<TreeNodeInfo>();

        public virtual IEnumerable<TreeNodeInfo> Nodes { get { return Enumerable.Empty<TreeNodeInfo>(); } }

        public virtual IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent) { return Enumerable.Empty<TreeNodeInfo>(); }

        public virtual void UpdateNode(ref TreeNodeInfo node) { }

        public virtual bool SetCellData(TreeNodeInfo node, int index, string value) { return false; }

        public virtual List<string> ColumnLabels { get { return new List<string>(); } }

        public virtual List<string> ColumnToolTips { get { return new List<string>(); } }

        public virtual List<Image> ColumnImages { get { return new List<Image>(); } }

        public virtual TableCellInfo TreeColumnTitle { get { return new TableCellInfo(string.Empty, true); } }

        public override List<Row> GetRows()
        {
            rows.Clear();
            foreach (TreeNodeInfo node in Nodes) AddRow(node);
            return rows.Select((node, index) => new Row(node.DisplayText, index)).ToList();
        }

        private void AddRow(TreeNodeInfo node)
        {
            UpdateNode(ref node);
            rows.Add(node);
            foreach (TreeNodeInfo child in GetChildren(node)) AddRow(child);
        }

        public override List<Column> GetColumns()
        {
            var columns = new List<Column> { new Column(System.Convert.ToString(TreeColumnTitle.Value), 0) };
            columns.AddRange(ColumnLabels.Select((label, index) => new Column(label, index + 1)));
            return columns;
        }

        public override TableCellInfo GetCellData(Row row, Column column)
        {
            if (row.Index >= rows.Count) GetRows();
            if (row.Index >= rows.Count) return CreateEmptyReadOnlyCell();
            TreeNodeInfo node = rows[row.Index];
            if (column.Index == 0) return new TableCellInfo(node.DisplayText, true);
            return column.Index - 1 < node.Cells.Count ? node.Cells[column.Index - 1] : CreateEmptyReadOnlyCell();
        }

        public override bool SetCellValue(Row row, Column column, string value)
        {
            if (row.Index >= rows.Count) GetRows();
            return row.Index < rows.Count && column.Index > 0 && SetCellData(rows[row.Index], column.Index - 1, value);
        }
    }
}
