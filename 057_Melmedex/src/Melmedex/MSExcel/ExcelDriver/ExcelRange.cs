namespace Melmedex.MSExcel.ExcelDriver
{
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Web.UI;
    using System.Text;
    using Melmedex.MSExcel.Generic;
    using Melviren.MSExcel.ExcelDriver;

    /// <summary>
    /// The class to work with ranges.
    /// </summary>
    public class ExcelRange : DisposeHelper
    {
        /// <summary>
        /// Indicates whether the object has been disposed of.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Reference to encapsulated object.
        /// </summary>
        private Range _excelRange;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelRange"/> class.
        /// </summary>
        public ExcelRange()
        {
            // A range that was never initialized reports zero rows, columns and cells, the same as
            // one initialized with null.
            NumberOfCells = 0;
            NumberOfColumns = 0;
            NumberOfRows = 0;
        }

        /// <summary>
        /// Implementation of IDisposable with synchronization.
        /// </summary>
        /// <param name="disposing">Flag: has managed object to be disposed. False by default.</param>
        protected override void Dispose(bool disposing)
        {
            // Guards against a second call releasing the COM range again; the flag is set in
            // finally so a failed release still counts as disposed.
            if (!_disposed)
            {
                try
                {
                    // Releases the wrapped COM range so the spreadsheet process is not kept alive
                    // by a dangling reference.
                    DisposeObject(ref _excelRange);
                }

                finally
                {
                    _disposed = true;
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Gets the number or rows.
        /// </summary>
        /// <value>The number or rows.</value>
        public int NumberOfRows { get; private set; }

        /// <summary>
        /// Gets the number of columns.
        /// </summary>
        /// <value>The number of columns.</value>
        public int NumberOfColumns { get; private set; }

        /// <summary>
        /// Gets the number of cells.
        /// </summary>
        /// <value>The number of cells.</value>
        public int NumberOfCells { get; private set; }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>The address.</value>
        public string Address
        {
            get
            {
                // Returns the range address in the form worksheet_name!cell_range_name
                return _excelRange != null
                    ? string.Format("{0}!{1}", _excelRange.Worksheet.Name, _excelRange.get_Address(false, false))
                    : string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the formula.
        /// </summary>
        /// <value>The formula.</value>
        public string Formula
        {
            get
            {
                if (_excelRange != null)
                {
                    var result = false;
                    // HasFormula comes back as null when the cells of a multi-cell range disagree,
                    // so null is treated as having no formula.
                    if (((Range)_excelRange).HasFormula != null)
                    {
                        result = (bool)((Range)_excelRange).HasFormula;
                    }

                    if (result)
                    {
                        // Only a range that wholly holds formulas returns its formula text; a
                        // constant value yields an empty string instead of the value.
                        return _excelRange.Formula.ToString();
                    }
                }

                return string.Empty;
            }

            set
            {
                if (_excelRange == null)
                {
                    return;
                }

                _excelRange.Formula = value;
            }
        }

        /// <summary>
        /// Gets or sets the value2.
        /// </summary>
        /// <value>The value2.</value>
        public string Value
        {
            get
            {
                if (_excelRange == null)
                {
                    return string.Empty;
                }

                // For a single cell this is a scalar, for several cells a 1-based two-dimensional
                // array, which then becomes its type name rather than the values.
                var result = _excelRange.get_Value(XlRangeValueDataType.xlRangeValueDefault);

                return result != null
                    ? Convert.ToString(result, CultureInfo.InvariantCulture)
                    : string.Empty;
            }

            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>The values.</value>
        public object Values
        {
            get
            {
                return _excelRange == null
                    ? null
                    : _excelRange.get_Value(XlRangeValueDataType.xlRangeValueDefault);
            }

            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// Gets all values.
        /// </summary>
        /// <value>All values.</value>
        public object[] AllValues
        {
            get
            {
                if (_excelRange == null)
                {
                    return new object[] { };
                }

                var allValuesList = new List<object>();

                // Walks every area separately so a non-contiguous range such as "A1:A2,C1" yields
                // all its cells, area by area in order.
                foreach (Range range in _excelRange.Areas)
                {
                    foreach (Range cell in range.Cells)
                    {
                        allValuesList.Add(cell.Value2);
                    }
                }

                return allValuesList.ToArray();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance evaluate to error.
        /// </summary>
        /// <value>True if this instance evaluate to error; otherwise, false.</value>
        public bool EvaluateToError
        {
            get
            {
                return HasError(XlErrorChecks.xlEvaluateToError);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [empty cell references].
        /// </summary>
        /// <value>True if [empty cell references]; otherwise, false.</value>
        public bool EmptyCellReferences
        {
            get
            {
                return HasError(XlErrorChecks.xlEmptyCellReferences);
            }
        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        /// <value>The error code.</value>
        public enumExcelRangeErrorCode ErrorCode
        {
            get
            {
                if (_excelRange != null)
                {
                    // Empty cell references are checked before evaluation errors, so a range with
                    // both reports only eEmptyCellReferences.
                    if (EmptyCellReferences)
                    {
                        return enumExcelRangeErrorCode.eEmptyCellReferences;
                    }

                    if (EvaluateToError)
                    {
                        return enumExcelRangeErrorCode.eEvaluateToError;
                    }
                }

                return enumExcelRangeErrorCode.eNoError;
            }
        }

        /// <summary>
        /// Gets the Excel cell value. For example if GetValue(2,2) should return the value of the cell found in the second row and second column.
        /// If the call is unsuccessful an empty string is returned
        /// </summary>
        /// <param name="iRow">1 based row index</param>
        /// <param name="iCol">1 based column index</param>
        /// <returns>String representation of the cell value</returns>
        public string GetValue(int iRow, int iCol)
        {
            if (_excelRange == null)
            {
                return string.Empty;
            }

            // Get the item value
            var range = (Range)_excelRange.get_Item(iRow, iCol);

            // check if range is valid
            if (range == null)
            {
                return string.Empty;
            }

            // get the value and dispose of the object
            var value = range.Value2;
            // The item is a separate COM object; it is released once its value has been read.
            DisposeObject(ref range);

            // check and return the value
            return value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// Gets the cell for a specified row and column.
        /// </summary>
        /// <param name="iRow">The row index (1 based).</param>
        /// <param name="iCol">The col index (1 based).</param>
        /// <returns>The corresponding cell</returns>
        public ExcelRange GetCell(int iRow, int iCol)
        {
            if (_excelRange == null)
            {
                return null;
            }

            // The new wrapper owns this COM range and releases it on its own disposal, independent
            // of this instance.
            var range = (Range)_excelRange.Cells[iRow, iCol];
            var newExcelRange = new ExcelRange();
            newExcelRange.Initialize(range);
            return newExcelRange;
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="iItem">The item index</param>
        /// <returns>The corresponding item</returns>
        public ExcelRange GetItem(int iItem)
        {
            if (_excelRange == null)
            {
                return null;
            }

            var itemRange = (Range)_excelRange.get_Item(iItem);
            var retVal = new ExcelRange();
            retVal.Initialize(itemRange);
            return retVal;
        }

        /// <summary>
        /// Shrinks the Excel Range to include only cells within the worksheet UsedRange. 
        /// </summary>
        /// <remarks>Worksheet “UsedRange” is defined as the smallest range of cells that encompasses any cells that have contents or formatting.</remarks>
        public void LimitToFilledRange()
        {
            // The filled range
            var filledRange = _excelRange.Worksheet.UsedRange;
            var excelApplication = _excelRange.Application;

            // Get only the ranges that are filled
            var filledExcelList = new Queue<Range>();
            foreach (Range areaRangeAsObject in _excelRange.Areas)
            {
                // Intersect returns null when an area lies wholly outside the used range; such
                // areas are dropped.
                var filledArea = excelApplication.Intersect(areaRangeAsObject, filledRange);
                if (filledArea != null)
                {
                    filledExcelList.Enqueue(filledArea);
                }
            }

            // determine the number of filled ranges
            var filledRangeCount = filledExcelList.Count;

            // if there are no filled ranges, initialize to null and return
            if (filledRangeCount == 0)
            {
                // With nothing filled the range becomes null and all counts drop to zero, so
                // callers must handle an empty wrapper.
                Initialize(null);

                return;
            }

            // if only one, we don't have to create any range objects
            if (filledRangeCount == 1)
            {
                Initialize(filledExcelList.Dequeue());

                return;
            }

            // we need to reference a multiple range structure, and need to concatenate the range references
            // adds first one that manadatory
            var newRangeAddress = filledExcelList.Dequeue().get_Address(false, false);

            // add other ones
            foreach (Range nextRange in filledExcelList)
            {
                newRangeAddress += "," + nextRange.get_Address(false, false);
            }

            // get the new range
            var multiRange = _excelRange.Worksheet.Range[newRangeAddress, Type.Missing];

            // initialize
            Initialize(multiRange);
        }

        /// <summary>
        /// Gets the interior row values.
        /// </summary>
        /// <param name="iRow">The row.</param>
        /// <returns>The row values</returns>
        public object RowValues(int iRow)
        {
            if (_excelRange == null)
            {
                return string.Empty;
            }

            // get the row
            var row = (Range)((Worksheet)((Range)_excelRange).Worksheet).Rows[iRow];

            // get its values
            var rowValues = row.get_Value(XlRangeValueDataType.xlRangeValueDefault);

            // dispose of the row object
            DisposeObject(ref row);

            // return the values
            return rowValues;
        }

        /// <summary>
        /// Gets an ExcelRange from indices. i.e. GetRange("1:3") for the first three rows.
        /// </summary>
        /// <param name="indexes">The array of indices.</param>
        /// <returns>The corresponding range</returns>
        public ExcelRange GetRange(string indexes)
        {
            if (_excelRange == null)
            {
                return null;
            }

            // setting an invalid character in the index can cause a System.Runtime.InteropServices.COMException to be thrown
            // with a System.NullReferenceException as inner exception. We should check this case
            Range newRange = null;
            // An invalid address fails here; the error is logged and an empty wrapper is returned
            // rather than null.
            try
            {
                newRange = _excelRange.Range[indexes, null];
            }

            catch (Exception)
            {
                Console.WriteLine(@"Invalid indices {0}", indexes);
            }

            // get the new excel range
            var retVal = new ExcelRange();
            retVal.Initialize(newRange);

            // return the result
            return retVal;
        }

        /// <summary>
        /// Renders as HTML.
        /// </summary>
        /// <param name="iRowprefix">The row prefix.</param>
        /// <param name="transpose">if set to <c>true</c> the data will be transposed.</param>
        /// <returns>HTML code</returns>
        public string RenderAsHTML(string iRowprefix, bool transpose)
        {
            int jndex;
            var stringWriter = new StringWriter();
            var writer = new HtmlTextWriter(stringWriter);

            // starts table
            writer.WriteBeginTag("table");
            writer.WriteAttribute("id", iRowprefix + "_TABLE", false);
            writer.WriteAttribute("class", iRowprefix + "_table", false);
            writer.Write(HtmlTextWriter.TagRightChar);
            writer.WriteLine();

            // table header
            writer.WriteBeginTag("thead");
            writer.WriteAttribute("id", iRowprefix + "_THEAD", false);
            writer.WriteAttribute("class", iRowprefix + "_thead", false);
            writer.Write(HtmlTextWriter.TagRightChar);
            writer.WriteLine();

            writer.WriteFullBeginTag("tr");

            // first cell is a dummy cell
            writer.WriteBeginTag("td");
            writer.WriteAttribute("class", iRowprefix + "_header_cell", false);
            writer.Write(HtmlTextWriter.TagRightChar);
            writer.WriteEndTag("td");
            // When transposed, source rows become header columns and source columns become body
            // rows.
            if (transpose)
            {
                for (jndex = 1; jndex <= NumberOfRows; jndex++)
                {
                    // the current div id
                    string currentRowId = RowAddress(jndex);

                    writer.WriteBeginTag("td");
                    writer.WriteAttribute("class", iRowprefix + "_header_button", false);
                    writer.WriteAttribute("id", currentRowId);
                    writer.Write(HtmlTextWriter.TagRightChar);
                    writer.Write(currentRowId);
                    writer.WriteEndTag("td");
                }
            }
            else
            {
                for (jndex = 1; jndex <= NumberOfColumns; jndex++)
                {
                    // the current div id
                    string currentColemnId = ColumnAddress(jndex);

                    writer.WriteBeginTag("td");
                    writer.WriteAttribute("class", iRowprefix + "_header_button", false);
                    writer.WriteAttribute("id", currentColemnId);
                    writer.Write(HtmlTextWriter.TagRightChar);
                    writer.Write(currentColemnId);
                    writer.WriteEndTag("td");
                }
            }

            writer.WriteEndTag("tr");

            writer.WriteEndTag("thead");

            // table body
            writer.WriteBeginTag("tbody");
            writer.WriteAttribute("id", iRowprefix + "_TBODY", false);
            writer.WriteAttribute("class", iRowprefix + "_tbody", false);
            writer.Write(HtmlTextWriter.TagRightChar);
            writer.WriteLine();

            // get the values
            var values = Values;
            var allData = values as object[,];
            if (allData == null && _excelRange != null)
            {
                allData = (object[,])Array.CreateInstance(typeof(object), new[] { 1, 1 }, new[] { 1, 1 });
                allData[1, 1] = values;
            }
            if (allData != null)
            {
                if (transpose)
                {
                    // for each data columns
                    for (var index = 1; index <= NumberOfColumns; index++)
                    {
                        // the current div id
                        string currentColumnId = ColumnAddress(index);

                        writer.WriteFullBeginTag("tr");

                        // one header
                        writer.WriteBeginTag("td");
                        writer.WriteAttribute("class", iRowprefix + "_header_button");
                        writer.WriteAttribute("id", currentColumnId);
                        writer.Write(HtmlTextWriter.TagRightChar);
                        writer.Write(currentColumnId);
                        writer.WriteEndTag("td");

                        // follow row by row
                        for (jndex = 1; jndex <= NumberOfRows; jndex++)
                        {
                            // the current div id
                            string currentCellId = CellAddress(jndex, index);

                            writer.WriteBeginTag("td");
                            writer.WriteAttribute("class", iRowprefix + "_data_cell");
                            writer.WriteAttribute("id", currentCellId);
                            writer.Write(HtmlTextWriter.TagRightChar);

                            // get the data value
                            var value = allData[jndex, index];
                            if (value != null)
                            {
                                // Cell text is HTML-encoded so markup typed in cells does not
                                // enter the page.
                                writer.WriteEncodedText((value).ToString());
                            }

                            writer.WriteEndTag("td");
                        }

                        writer.WriteEndTag("tr");
                    }
                }
                else
                {
                    // for each data rows
                    for (var index = 1; index <= NumberOfRows; index++)
                    {
                        // the current div id
                        string currentRowId = RowAddress(index);

                        writer.WriteFullBeginTag("tr");

                        // one header
                        writer.WriteBeginTag("td");
                        writer.WriteAttribute("class", iRowprefix + "_header_button");
                        writer.WriteAttribute("id", currentRowId);
                        writer.Write(HtmlTextWriter.TagRightChar);
                        writer.Write(currentRowId);
                        writer.WriteEndTag("td");

                        // follow column by column
                        for (jndex = 1; jndex <= NumberOfColumns; jndex++)
                        {
                            // the current div id
                            string currentCellId = CellAddress(index, jndex);

                            writer.WriteBeginTag("td");
                            writer.WriteAttribute("class", iRowprefix + "_data_cell");
                            writer.WriteAttribute("id", currentCellId);
                            writer.Write(HtmlTextWriter.TagRightChar);

                            // get the data value
                            var value = allData[index, jndex];
                            if (value != null)
                            {
                                writer.WriteEncodedText((value).ToString());
                            }

                            writer.WriteEndTag("td");
                        }

                        writer.WriteEndTag("tr");
                    }
                }
            }

            writer.WriteEndTag("tbody");

            writer.WriteEndTag("table");
            writer.WriteLine();

            // flushes the text writer
            writer.Flush();

            return stringWriter.ToString();
        }

        /// <summary>
        /// Initializes the specified rng.
        /// </summary>
        /// <param name="rng">The RNG.</param>
        public void Initialize(Range rng)
        {
            // clean up any old ones
            DisposeObject(ref _excelRange);

            // the range
            _excelRange = rng;

            // if succeeded set the query range and register it for events
            if (_excelRange != null)
            {
                // Rows.Count and Columns.Count describe only the first area of a multi-area range,
                // while Count covers all cells.
                NumberOfRows = _excelRange.Rows.Count;
                NumberOfColumns = _excelRange.Columns.Count;
                NumberOfCells = _excelRange.Count;
            }

            else
            {
                NumberOfRows = 0;
                NumberOfColumns = 0;
                NumberOfCells = 0;
            }
        }

        /// <summary>
        /// Gets the cell address for a given row and col index.
        /// For example (2,1) returns B1
        /// </summary>
        /// <param name="row">Row index</param>
        /// <param name="col">Col index</param>
        /// <returns>Cell address</returns>
        private static string CellAddress(int row, int col)
        {
            // The upper bounds match the classic 65,536-row, 256-column sheet size.
            if (row < 0 || row > 65536)
            {
                throw new Exception(string.Format("Row number outside valid range: {0}..{1}", 0, 65536));
            }

            var address = ColumnAddress(col);
            return address + row;
        }

        /// <summary>
        /// Gets the column address for a given col index. For exampel 1 returns A
        /// </summary>
        /// <param name="col">The col index</param>
        /// <returns>The column address</returns>
        private static string ColumnAddress(int col)
        {
            if (col < 0 || col > 256)
            {
                throw new Exception(string.Format(
                    "Column number outside valid range: {0}..{1}",
                    0,
                    256));
            }

            string strColAddress;
            if (col <= 26)
            {
                // single char address
                strColAddress = Convert.ToChar(col + 64).ToString();
            }

            else
            {
                // double char address
                var first = Convert.ToByte(((col - 1) / 26) + 64);
                var second = Convert.ToByte(((col - 1) % 26) + 65);
                var bytes = new[] { first, second };

                // create a string from the different bytes arrays
                strColAddress = Encoding.ASCII.GetString(bytes);
            }

            return strColAddress;
        }

        /// <summary>
        /// Gets the row address for a given row index
        /// </summary>
        /// <param name="row">The row index</param>
        /// <returns>The  row address</returns>
        private static string RowAddress(int row)
        {
            return row.ToString();
        }

        /// <summary>
        /// Affect the new value to a cell
        /// </summary>
        /// <param name="oValue">The new value of the cell</param>
        private void SetValue(object oValue)
        {
            if (_excelRange == null)
            {
                return;
            }

            try
            {
                _excelRange.set_Value(XlRangeValueDataType.xlRangeValueDefault, oValue);
            }

            catch (COMException comException)
            {
                // This code is the spreadsheet's generic failure; it is reported as a protection
                // error only when the workbook, sheet or cell shows protection.
                if (ExcelModifierHelper.ConvertComExceptionCode(comException.ErrorCode) == "800A03EC")
                {
                    // check
                    var locked = (bool?)_excelRange.Locked;
                    if (_excelRange.Application.ActiveWorkbook.HasPassword ||
                        _excelRange.Worksheet.ProtectContents ||
                        locked.GetValueOrDefault())
                    {
                        // throw a specific exception
                        throw new AccessIsPasswordProtectedException(
                            _excelRange.Application.ActiveWorkbook.Name,
                            _excelRange.Worksheet.Name,
                            Address,
                            comException);
                    }
                }

                // transfer exception
                throw;
            }
        }

        /// <summary>
        /// Check whether the cell under treatment has errors
        /// </summary>
        /// <param name="errorCheck">The error to check</param>
        /// <returns>The result of the check</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Any exception would prevent from going further")]
        [SuppressMessage("ReSharper", "EmptyGeneralCatchClause", Justification = "Any exception would prevent from going further raised by the third party code")]
        private bool HasError(XlErrorChecks errorCheck)
        {
            if (_excelRange == null)
            {
                return false;
            }

            try
            {
                foreach (Range range in _excelRange.Areas)
                {
                    foreach (Range cell in range.Cells)
                    {
                        // Returns on the first cell with the error, so large ranges stop early.
                        if (cell.Errors[errorCheck].Value)
                        {
                            return true;
                        }
                    }
                }
            }

            catch (COMException comException)
            {
                if (ExcelModifierHelper.ConvertComExceptionCode(comException.ErrorCode) == "800A03EC")
                {
                    // check
                    if (_excelRange.Application.ActiveWorkbook.HasPassword ||
                        _excelRange.Worksheet.ProtectContents)
                    {
                        // throw a specific exception
                        throw new AccessIsPasswordProtectedException(
                            _excelRange.Application.ActiveWorkbook.Name,
                            _excelRange.Worksheet.Name,
                            Address,
                            comException);
                    }
                }

                // transfer exception
                throw;
            }

            // default result
            return false;
        }
    }
}
