// Stand-in of the spreadsheet application's COM interop assembly (see README): worksheets holding
// their cells' contents as written (a formula "=...", a number, or text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public class _Worksheet
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;

        internal _Worksheet(Workbook workbook, string name)
        {
            Workbook = workbook;
            Name = name;
        }

        internal Workbook Workbook { get; }

        /// <summary>The contents by (row, column), in row then column order.</summary>
        internal SortedDictionary<Tuple<int, int>, string> Contents { get; } = new SortedDictionary<Tuple<int, int>, string>();

        public string Name { get; set; }
        /// <summary>
        /// ProtectContents can be set directly in this stub, whereas in the application it is
        /// read-only and changes only through Protect and Unprotect.
        /// </summary>
        public bool ProtectContents { get; set; }

        public Range Cells => Whole(CellRange.Kind.Cells);
        public Range Rows => Whole(CellRange.Kind.Rows);
        public Range Columns => Whole(CellRange.Kind.Columns);

        /// <summary>Range[cell1, cell2] on this sheet: an address, a defined name, or two cells.</summary>
        public RangeIndexer Range => new RangeIndexer(GetRange);

        /// <summary>The smallest block holding every filled cell; A1 on an empty sheet.</summary>
        public Range UsedRange
        {
            get
            {
                if (Contents.Count == 0)
                {
                    return new CellRange(this, new CellRange.Rect(1, 1, 1, 1));
                }
                var keys = Contents.Keys;
                return new CellRange(this, new CellRange.Rect(keys.Min(k => k.Item1), keys.Min(k => k.Item2), keys.Max(k => k.Item1), keys.Max(k => k.Item2)));
            }
        }

        public void Activate()
        {
            if (Workbook.Application.ActiveWorkbook != Workbook)
            {
                Workbook.Activate();
            }
            Workbook.SheetActivated(this);
        }

        /// <summary>Removes the sheet from its workbook.</summary>
        public void Delete()
        {
            // Any sheet is removed here, the only one included and with no confirmation, whereas
            // the application refuses to delete a workbook's only visible sheet.
            Workbook.Worksheets.Remove(this);
        }

        /// <summary>Formulas are evaluated whenever a value is read, so values are always current.</summary>
        public void Calculate()
        {
        }

        internal Range GetRange(object cell1, object cell2)
        {
            var first = cell1 as CellRange ?? CellRange.Resolve(Workbook, this, Convert.ToString(cell1, CultureInfo.InvariantCulture));
            if (cell2 == null || cell2 == Type.Missing)
            {
                return first;
            }
            var second = cell2 as CellRange ?? CellRange.Resolve(Workbook, this, Convert.ToString(cell2, CultureInfo.InvariantCulture));
            return CellRange.Span(first, second);
        }

        internal string GetContent(int row, int column)
        {
            return Contents.TryGetValue(Tuple.Create(row, column), out var content) ? content : null;
        }

        internal void SetContent(Tuple<int, int> cell, string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                Contents.Remove(cell);
            }
            else
            {
                Contents[cell] = content;
            }
        }

        internal void Changed(Range target)
        {
            (this as Worksheet)?.RaiseChange(target);
            Workbook.Changed(this, target);
        }

        internal string ToCsv()
        {
            var used = (CellRange)UsedRange;
            var sb = new StringBuilder();
            for (int r = 1; r <= used.Areas0.Row2; r++)
            {
                var row = new List<string>();
                for (int c = 1; c <= used.Areas0.Column2; c++)
                {
                    row.Add(Convert.ToString(Formulas.Value(this, r, c), CultureInfo.InvariantCulture));
                }
                sb.AppendLine(string.Join(",", row));
            }
            return sb.ToString();
        }

        private Range Whole(CellRange.Kind kind)
        {
            return new CellRange(this, new[] { new CellRange.Rect(1, 1, MaxRows, MaxColumns) }, kind);
        }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(Workbook workbook, string name)
            : base(workbook, name)
        {
        }

        public event DocEvents_ChangeEventHandler Change;
        public event DocEvents_SelectionChangeEventHandler SelectionChange;

        internal void RaiseChange(Range target)
        {
            Change?.Invoke(target);
        }
    }
}
