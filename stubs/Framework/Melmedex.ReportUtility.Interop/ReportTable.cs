// Stand-in of the report utility interop (see README): an in-memory report of sections, texts, images, links and tables, written out as XML.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A table of a report. Row 0 holds the column headers; a column's values and a row go in the rows after it.</summary>
    public partial class ReportTable : ReportItem
    {
        private readonly List<List<ReportTableValue>> _rows = new List<List<ReportTableValue>> { new List<ReportTableValue>() };

        public ReportTable(string name) : base(name) { }

        public int GetRowCount() { return _rows.Count; }

        public int GetColumnCount() { return _rows[0].Count; }

        public ReportTableValue GetValue(int row, int column) { return _rows[row][column]; }

        /// <summary>Inserts a column at that index: its header, then its values from the first row on.</summary>
        public void AddColumn(int index, string header, IEnumerable<ReportTableValue> values)
        {
            List<ReportTableValue> column = new List<ReportTableValue> { new ReportTableValue(header, string.Empty, string.Empty) };
            column.AddRange(values);
            while (_rows.Count < column.Count) _rows.Add(Enumerable.Range(0, GetColumnCount()).Select(i => Empty()).ToList());
            for (int row = 0; row < _rows.Count; row++) _rows[row].Insert(index, row < column.Count ? column[row] : Empty());
        }

        /// <summary>Inserts a row of values at that index (0 is the first row after the headers).</summary>
        public void AddRow(int index, IEnumerable<ReportTableValue> values)
        {
            List<ReportTableValue> row = values.ToList();
            while (row.Count < GetColumnCount()) row.Add(Empty());
            _rows.Insert(index + 1, row);
        }

        public void RemoveRow(int index) { _rows.RemoveAt(index); }

        public void RemoveColumn(int index) { foreach (List<ReportTableValue> row in _rows) row.RemoveAt(index); }

        public override XElement ToXml()
        {
            XElement element = base.ToXml();
            foreach (List<ReportTableValue> row in _rows) element.Add(new XElement("row", row.Select(v => v.ToXml())));
            return element;
        }

        private static ReportTableValue Empty() { return new ReportTableValue(string.Empty, string.Empty, string.Empty); }
    }
}
