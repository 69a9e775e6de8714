// Stand-in of the host framework (see README): the host report library, as an in-memory tree of report items.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A table of a report: named columns, rows of values, row colours and how it shows.</summary>
    public partial class ReportTable : ReportItem
    {
        private readonly List<string> columns = new List<string>();
        private readonly List<List<ReportTableValue>> rows = new List<List<ReportTableValue>>();
        private readonly Dictionary<int, string> background = new Dictionary<int, string>();
        private readonly Dictionary<int, string> foreground = new Dictionary<int, string>();
        private bool showHeaders = true;
        private bool isCollapsible;

        public ReportTable(string name) : base(name) { }

        public int GetRowCount() { return rows.Count; }
        public int GetColumnCount() { return columns.Count; }
        public string GetColumnName(int index) { return columns[index]; }
        public void SetColumnName(int index, string name) { columns[index] = name; }

        /// <summary>Inserts a column; its values go to the rows in order (missing ones are empty).</summary>
        public void AddColumn(int index, string name, List<ReportTableValue> values)
        {
            columns.Insert(index, name);
            for (int row = 0; row < rows.Count; row++)
                rows[row].Insert(index, row < values.Count ? values[row] : new ReportTableValue("", "", ""));
        }

        public void RemoveColumn(int index)
        {
            columns.RemoveAt(index);
            foreach (List<ReportTableValue> row in rows) row.RemoveAt(index);
        }

        /// <summary>Inserts a row of values, one a column (missing ones are empty).</summary>
        public void AddRow(int index, List<ReportTableValue> values)
        {
            rows.Insert(index, Enumerable.Range(0, columns.Count).Select(c => c < values.Count ? values[c] : new ReportTableValue("", "", "")).ToList());
        }

        public void RemoveRow(int index) { rows.RemoveAt(index); }

        public void SetValue(int row, int column, ReportTableValue value) { rows[row][column] = value; }

        public ReportTableValue GetValue(int row, int column) { return rows[row][column]; }

        public void SetRowBackgroundColor(int index, string color) { background[index] = color; }
        public string GetRowBackgroundColor(int index) { string c; return background.TryGetValue(index, out c) ? c : null; }
        public void SetRowForegroundColor(int index, string color) { foreground[index] = color; }
        public string GetRowForegroundColor(int index) { string c; return foreground.TryGetValue(index, out c) ? c : null; }
        public bool GetShowHeaders() { return showHeaders; }
        public void SetShowHeaders(bool value) { showHeaders = value; }
        public bool GetIsCollapsible() { return isCollapsible; }
        public void setIsCollapsible(bool value) { isCollapsible = value; }
    }
}
