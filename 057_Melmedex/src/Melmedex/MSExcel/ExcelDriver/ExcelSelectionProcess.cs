namespace Melmedex.MSExcel.ExcelDriver
{
    using Microsoft.Office.Interop.Excel;
    using System;
    using Melmedex.MSExcel.Generic;

    /// <summary>
    /// A class to run a Excel selection process.
    /// </summary>
    public class ExcelSelectionProcess : DisposeHelper, ISelectionCaller
    {
        /// <summary>
        /// Indicates whether the object has been disposed of.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Excel object that need to be unlocked while in selection process.
        /// </summary>
        private ExcelHelper _excelObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelSelectionProcess"/> class.
        /// </summary>
        /// <param name="excel">
        /// The Excel instance that need to be unlocked while in selection process.
        /// </param>
        public ExcelSelectionProcess(ExcelHelper excel)
        {
            Blocking = false;
            _excelObject = excel;
        }

        /// <summary>
        /// Implementation of IDisposable with synchronization.
        /// </summary>
        /// <param name="disposing">Flag: has managed object to be disposed. False by default.</param>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    _excelObject = null;
                }
                finally
                {
                    _disposed = true;
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Runs the selection process
        /// </summary>
        /// <param name="wbook">The Excel workbook object reference.</param>
        /// <param name="type">Type of selection.</param>
        /// <returns>The selected range</returns>
        public ExcelRange Select(ExcelWorkbook wbook, enumExcelSelectionType type)
        {
            // proceed with selection attempt
            ExcelRange exRange = new ExcelRange();
            if (type == enumExcelSelectionType.eAllCells)
            {
                if (null != wbook.ActiveSheet)
                {
                    // Starting from every row of the active sheet and shrinking to the used range
                    // yields all filled cells.
                    var range = (Range)wbook.ActiveSheet.Rows;
                    exRange.Initialize(range);
                    exRange.LimitToFilledRange();
                }
            }
            else
            {
                Range seleRange;
                Worksheet sheet;
                Range firstCell;
                // The watcher is disposed before the range is used, so the selection has to be
                // read inside the block.
                using (var watcher = new WorkbookSheetSelectionChanged(this, wbook))
                {
                    // in case of Excel based user interface, we need to unlock it temporalily
                    if (null != _excelObject)
                    {
                        // Hides the helper while the user selects; it is shown again only after
                        // selection ends.
                        _excelObject.Visible = false;
                    }

                    var excel = _excelObject;
                    Blocking = true;
                    // Pumps messages until Terminate, called by the watcher, ends the wait; the
                    // loop never times out.
                    while (Blocking)
                    {
                        ExcelHelper.DoEvents();
                    }

                    if (null != excel)
                    {
                        excel.Visible = true;
                    }

                    seleRange = watcher.Range;
                    sheet = watcher.Sheet;
                    // The top-left cell anchors the row, column and range built below.
                    firstCell = (Range)seleRange.get_Item(1, 1);
                }

                switch (type)
                {
                    case enumExcelSelectionType.eSingleCell:
                        // A multi-cell selection is reduced to its first cell.
                        exRange.Initialize(seleRange.Count > 1
                                          ? firstCell
                                          : seleRange);
                        break;
                    case enumExcelSelectionType.eSingleRow:
                        {
                            var item = (Range)sheet.Rows[firstCell.Row];
                            exRange.Initialize(item);
                        }

                        break;
                    case enumExcelSelectionType.eSingleColumn:
                        {
                            var item = (Range)sheet.Columns[firstCell.Column];
                            exRange.Initialize(item);
                        }

                        break;
                    case enumExcelSelectionType.eSingleRowOrColumn:
                        {
                            // A selection wider than tall is read as a row, extended right to the
                            // end of the data; otherwise as a column extended down.
                            if (seleRange.Columns.Count > seleRange.Rows.Count)
                            {
                                var rows = (Range)sheet.Rows[seleRange.Row];
                                Range end = seleRange.get_End(XlDirection.xlToRight);
                                var range = rows.get_Range(firstCell, end);
                                exRange.Initialize(range);
                            }
                            else
                            {
                                var columns = (Range)sheet.Columns[seleRange.Column];
                                Range end = seleRange.get_End(XlDirection.xlDown);
                                var range = columns.get_Range(firstCell, end);
                                exRange.Initialize(range);
                            }
                        }

                        break;
                    default:
                        exRange.Initialize(seleRange);
                        break;
                }
            }

            return exRange;
        }

        /// <summary>
        /// Call when a call is selection occurs to terminate the additional selection process that has
        /// been performed by the user.
        /// </summary>
        public void Terminate()
        {
            // Disposing lets go of the helper; clearing Blocking ends the wait in Select.
            Blocking = false;
            Dispose();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is blocking.
        /// </summary>
        /// <value>True if this instance is blocking; otherwise, false.</value>
        public bool Blocking { get; set; }
    }
}
