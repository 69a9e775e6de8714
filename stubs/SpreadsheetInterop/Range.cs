// Stand-in of the spreadsheet application's COM interop assembly (see README): ranges of cells,
// one or more rectangular areas of a sheet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public interface Range : IEnumerable
    {
        Application Application { get; }
        Worksheet Worksheet { get; }
        int Row { get; }
        int Column { get; }
        int Count { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range Cells { get; }
        IEnumerable Areas { get; }
        object Formula { get; set; }
        object HasFormula { get; }
        object Value2 { get; set; }
        object Locked { get; set; }
        Errors Errors { get; }

        /// <summary>Range[cell1, cell2] relative to this range's first cell.</summary>
        RangeIndexer Range { get; }

        /// <summary>Cells[row, column] of a range; Rows[i] and Columns[i] of a row or column list.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        Range this[object RowIndex, object ColumnIndex = null] { get; }

        string get_Address(object RowAbsolute = null, object ColumnAbsolute = null);
        object get_Value(object RangeValueDataType = null);
        void set_Value(object RangeValueDataType, object value);
        object get_Item(object RowIndex, object ColumnIndex = null);
        Range get_End(XlDirection Direction);
        Range get_Range(object Cell1, object Cell2 = null);
    }

    public class Errors
    {
        private readonly CellRange _cell;

        internal Errors(CellRange cell)
        {
            _cell = cell;
        }

        public Error this[object Index] => new Error(_cell, (XlErrorChecks)Index);
    }

    /// <summary>One error check of a cell, honouring the application's error-checking options.</summary>
    public class Error
    {
        internal Error(CellRange cell, XlErrorChecks check)
        {
            var options = cell.Application.ErrorCheckingOptions;
            string content = cell.Sheet.GetContent(cell.Row, cell.Column);
            if (content == null || !content.StartsWith("="))
            {
                return;
            }
            var result = Formulas.Evaluate(cell.Sheet, content.Substring(1), out bool refersToEmpty);
            Value = check == XlErrorChecks.xlEvaluateToError ? options.EvaluateToError && Formulas.IsError(result)
                : check == XlErrorChecks.xlEmptyCellReferences && options.EmptyCellReferences && refersToEmpty;
        }

        public bool Value { get; }
    }

    internal class CellRange : Range
    {
        internal enum Kind { Cells, Rows, Columns }

        internal struct Rect
        {
            internal Rect(int row1, int column1, int row2, int column2)
            {
                Row1 = Math.Min(row1, row2);
                Column1 = Math.Min(column1, column2);
                Row2 = Math.Max(row1, row2);
                Column2 = Math.Max(column1, column2);
            }

            internal int Row1 { get; }
            internal int Column1 { get; }
            internal int Row2 { get; }
            internal int Column2 { get; }
            internal int Rows => Row2 - Row1 + 1;
            internal int Columns => Column2 - Column1 + 1;
        }

        private readonly List<Rect> _areas;
        private readonly Kind _kind;

        internal CellRange(_Worksheet sheet, Rect area)
            : this(sheet, new[] { area }, Kind.Cells)
        {
        }

        internal CellRange(_Worksheet sheet, IEnumerable<Rect> areas, Kind kind)
        {
            Sheet = sheet;
            _areas = areas.ToList();
            _kind = kind;
        }

        internal _Worksheet Sheet { get; }
        internal Rect Areas0 => _areas[0];

        public Application Application => Sheet.Workbook.Application;
        public Worksheet Worksheet => (Worksheet)Sheet;
        public int Row => Areas0.Row1;
        public int Column => Areas0.Column1;

        public int Count => _kind == Kind.Rows ? Areas0.Rows : _kind == Kind.Columns ? Areas0.Columns : _areas.Sum(a => a.Rows * a.Columns);

        public Range Rows => new CellRange(Sheet, _areas, Kind.Rows);
        public Range Columns => new CellRange(Sheet, _areas, Kind.Columns);
        public Range Cells => new CellRange(Sheet, _areas, Kind.Cells);
        public IEnumerable Areas => _areas.Select(a => new CellRange(Sheet, a)).ToList();
        /// <summary>
        /// Locked is kept per CellRange object, starting at true, so a value set through one range
        /// is not seen through another for the same cells; the application stores it on the cells
        /// themselves.
        /// </summary>
        public object Locked { get; set; } = true;
        public Errors Errors => new Errors(this);
        public RangeIndexer Range => new RangeIndexer((cell1, cell2) => Offset((CellRange)Sheet.GetRange(cell1, cell2)));

        public object Formula
        {
            get { return Map((r, c) => (object)Sheet.GetContent(r, c) ?? string.Empty); }
            set { set_Value(null, value); }
        }

        public object HasFormula
        {
            get
            {
                var cells = AllCells().Select(p => Sheet.GetContent(p.Item1, p.Item2)?.StartsWith("=") == true).Distinct().ToList();
                return cells.Count == 1 ? (object)cells[0] : null;
            }
        }

        public object Value2
        {
            get { return get_Value(); }
            set { set_Value(null, value); }
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Range this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int i = Convert.ToInt32(RowIndex, CultureInfo.InvariantCulture);
                var a = Areas0;
                if (_kind == Kind.Rows)
                {
                    return new CellRange(Sheet, new Rect(a.Row1 + i - 1, a.Column1, a.Row1 + i - 1, a.Column2));
                }
                if (_kind == Kind.Columns)
                {
                    return new CellRange(Sheet, new Rect(a.Row1, a.Column1 + i - 1, a.Row2, a.Column1 + i - 1));
                }
                return (Range)get_Item(RowIndex, ColumnIndex);
            }
        }

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null)
        {
            bool absRow = !(RowAbsolute is bool r) || r;
            bool absColumn = !(ColumnAbsolute is bool c) || c;
            return string.Join(",", _areas.Select(a =>
            {
                string first = CellName(a.Row1, a.Column1, absRow, absColumn);
                return a.Rows * a.Columns == 1 ? first : first + ":" + CellName(a.Row2, a.Column2, absRow, absColumn);
            }));
        }

        public object get_Value(object RangeValueDataType = null)
        {
            return Map((r, c) => Formulas.Value(Sheet, r, c));
        }

        /// <summary>Writes one value in every cell, or a two-dimensional array cell by cell; a protected sheet refuses.</summary>
        public void set_Value(object RangeValueDataType, object value)
        {
            // Every write to a protected sheet is refused here, whatever Locked says; the
            // application lets unlocked cells on a protected sheet be changed.
            if (Sheet.ProtectContents)
            {
                throw new COMException("The cell or chart is on a protected sheet.", unchecked((int)0x800A03EC));
            }
            var a = Areas0;
            if (value is Array array && array.Rank == 2)
            {
                // Only the first area is written, and cells of the range beyond the array's size
                // keep their contents; the application fills them with #N/A.
                for (int i = 0; i < array.GetLength(0) && i < a.Rows; i++)
                {
                    for (int j = 0; j < array.GetLength(1) && j < a.Columns; j++)
                    {
                        Write(a.Row1 + i, a.Column1 + j, array.GetValue(array.GetLowerBound(0) + i, array.GetLowerBound(1) + j));
                    }
                }
            }
            else
            {
                foreach (var cell in AllCells())
                {
                    Write(cell.Item1, cell.Item2, value);
                }
            }
            Sheet.Changed(this);
        }

        public object get_Item(object RowIndex, object ColumnIndex = null)
        {
            var a = Areas0;
            if (ColumnIndex == null || ColumnIndex == Type.Missing)
            {
                int i = Convert.ToInt32(RowIndex, CultureInfo.InvariantCulture) - 1;
                return new CellRange(Sheet, new Rect(a.Row1 + i / a.Columns, a.Column1 + i % a.Columns, a.Row1 + i / a.Columns, a.Column1 + i % a.Columns));
            }
            int row = a.Row1 + Convert.ToInt32(RowIndex, CultureInfo.InvariantCulture) - 1;
            int column = a.Column1 + Convert.ToInt32(ColumnIndex, CultureInfo.InvariantCulture) - 1;
            return new CellRange(Sheet, new Rect(row, column, row, column));
        }

        /// <summary>The last filled cell of the run of filled cells starting at the first cell.</summary>
        public Range get_End(XlDirection Direction)
        {
            // Only xlDown and xlToRight move; any other direction returns the first cell. The walk
            // stops before the first empty cell, so from A1 with A2 empty and A5 filled it gives
            // A1, where the application jumps over the gap to A5.
            int dr = Direction == XlDirection.xlDown ? 1 : 0;
            int dc = Direction == XlDirection.xlToRight ? 1 : 0;
            int r = Row, c = Column;
            while (r + dr <= _Worksheet.MaxRows && c + dc <= _Worksheet.MaxColumns && Sheet.GetContent(r + dr, c + dc) != null)
            {
                r += dr;
                c += dc;
            }
            return new CellRange(Sheet, new Rect(r, c, r, c));
        }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            return Sheet.GetRange(Cell1, Cell2);
        }

        public IEnumerator GetEnumerator()
        {
            var a = Areas0;
            if (_kind == Kind.Rows)
            {
                return Enumerable.Range(1, a.Rows).Select(i => this[i]).GetEnumerator();
            }
            if (_kind == Kind.Columns)
            {
                return Enumerable.Range(1, a.Columns).Select(i => this[i]).GetEnumerator();
            }
            return AllCells().Select(p => (Range)new CellRange(Sheet, new Rect(p.Item1, p.Item2, p.Item1, p.Item2))).GetEnumerator();
        }

        internal static Range Intersect(CellRange x, CellRange y)
        {
            if (x.Sheet != y.Sheet)
            {
                return null;
            }
            var areas = new List<Rect>();
            foreach (var a in x._areas)
            {
                foreach (var b in y._areas)
                {
                    int r1 = Math.Max(a.Row1, b.Row1), c1 = Math.Max(a.Column1, b.Column1);
                    int r2 = Math.Min(a.Row2, b.Row2), c2 = Math.Min(a.Column2, b.Column2);
                    if (r1 <= r2 && c1 <= c2)
                    {
                        areas.Add(new Rect(r1, c1, r2, c2));
                    }
                }
            }
            return areas.Count == 0 ? null : new CellRange(x.Sheet, areas, Kind.Cells);
        }

        internal static Range Span(CellRange x, CellRange y)
        {
            return new CellRange(x.Sheet, new Rect(Math.Min(x.Row, y.Row), Math.Min(x.Column, y.Column),
                Math.Max(x.Areas0.Row2, y.Areas0.Row2), Math.Max(x.Areas0.Column2, y.Areas0.Column2)));
        }

        /// <summary>
        /// Resolves a reference: a defined name, or areas separated by commas such as
        /// "Sheet1!$A$1:$B$2" or "A1"; a reference without a sheet is taken on the given sheet
        /// (the active one when none is given). Anything else throws, as the application does.
        /// </summary>
        internal static CellRange Resolve(Workbook workbook, _Worksheet sheet, string reference)
        {
            var name = workbook.Names.Find(reference);
            if (name != null)
            {
                return Resolve(workbook, null, name.RefersTo.TrimStart('='));
            }
            _Worksheet target = null;
            var areas = new List<Rect>();
            foreach (string part in reference.Split(','))
            {
                string text = part.Trim();
                _Worksheet partSheet = sheet ?? workbook.ActiveSheet;
                int bang = text.LastIndexOf('!');
                if (bang >= 0)
                {
                    partSheet = workbook.Worksheets.Find(text.Substring(0, bang).Trim('\''));
                    text = text.Substring(bang + 1);
                }
                string[] cells = text.Split(':');
                if (cells.Length > 2 || partSheet == null || (target != null && target != partSheet))
                {
                    throw BadReference(reference);
                }
                var first = ParseCell(cells[0]);
                var last = cells.Length == 2 ? ParseCell(cells[1]) : first;
                if (first == null || last == null)
                {
                    throw BadReference(reference);
                }
                target = partSheet;
                areas.Add(new Rect(first.Item1, first.Item2, last.Item1, last.Item2));
            }
            return new CellRange(target, areas, Kind.Cells);
        }

        /// <summary>"B3" or "$B$3" as (3, 2); null when it is no cell address.</summary>
        internal static Tuple<int, int> ParseCell(string text)
        {
            var m = Regex.Match(text.Trim(), @"^\$?([A-Za-z]{1,3})\$?([0-9]{1,7})$");
            if (!m.Success)
            {
                return null;
            }
            int column = m.Groups[1].Value.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
            int row = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
            return row >= 1 && row <= _Worksheet.MaxRows && column <= _Worksheet.MaxColumns ? Tuple.Create(row, column) : null;
        }

        internal static string CellName(int row, int column, bool absRow = false, bool absColumn = false)
        {
            string letters = string.Empty;
            for (int c = column; c > 0; c = (c - 1) / 26)
            {
                letters = (char)('A' + (c - 1) % 26) + letters;
            }
            return (absColumn ? "$" : string.Empty) + letters + (absRow ? "$" : string.Empty) + row.ToString(CultureInfo.InvariantCulture);
        }

        private static COMException BadReference(string reference)
        {
            return new COMException("Reference '" + reference + "' is not valid.", unchecked((int)0x800A03EC));
        }

        private CellRange Offset(CellRange range)
        {
            return new CellRange(Sheet, range._areas.Select(a => new Rect(a.Row1 + Row - 1, a.Column1 + Column - 1, a.Row2 + Row - 1, a.Column2 + Column - 1)), Kind.Cells);
        }

        private void Write(int row, int column, object value)
        {
            // Every non-string value is stored as its invariant text, so true reads back as the
            // string "True" rather than a bool, unlike in the application.
            string content = value == null ? null
                : value is string s ? s
                : Convert.ToString(value, CultureInfo.InvariantCulture);
            Sheet.SetContent(Tuple.Create(row, column), content);
        }

        private IEnumerable<Tuple<int, int>> AllCells()
        {
            foreach (var a in _areas)
            {
                for (int r = a.Row1; r <= a.Row2; r++)
                {
                    for (int c = a.Column1; c <= a.Column2; c++)
                    {
                        yield return Tuple.Create(r, c);
                    }
                }
            }
        }

        /// <summary>One cell's result, or a 1-based two-dimensional array over the first area.</summary>
        private object Map(Func<int, int, object> cell)
        {
            var a = Areas0;
            if (a.Rows * a.Columns == 1)
            {
                return cell(a.Row1, a.Column1);
            }
            var values = Array.CreateInstance(typeof(object), new[] { a.Rows, a.Columns }, new[] { 1, 1 });
            for (int r = 0; r < a.Rows; r++)
            {
                for (int c = 0; c < a.Columns; c++)
                {
                    values.SetValue(cell(a.Row1 + r, a.Column1 + c), r + 1, c + 1);
                }
            }
            return values;
        }
    }
}
