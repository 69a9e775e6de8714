/*
 * Forwards each workbook SheetChange to SheetHasChanged with the workbook, the sheet and the
 * changed range. Dispose detaches the handler once.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melmedex.MSExcel.ExcelDriver
{
    /// <summary>
    /// Watches the changes of any sheet of a workbook and raises SheetHasChanged with the sheet and
    /// the changed range.
    /// </summary>
    public class WorkbookSheetChanged : DisposeHelper
    {
        private bool _disposed;
        private Excel.WorkbookEvents_SheetChangeEventHandler _sheetChangeHandler;
        private readonly ExcelWorkbook _wbook;

        public WorkbookSheetChanged(ExcelWorkbook wbook)
        {
            _wbook = wbook;
            // Kept in a field so Dispose can remove this exact delegate instance.
            _sheetChangeHandler = SheetChangeDelegate;
            _wbook.Workbook.SheetChange += _sheetChangeHandler;
        }

        public event EventHandler SheetHasChanged;

        private void SheetChangeDelegate(object sh, Excel.Range target)
        {
            // The `as` cast gives a null sheet rather than throwing when the sender is not a
            // Worksheet.
            SheetHasChanged?.Invoke(this, new WorkbookSheetChangedArgs(_wbook, sh as Excel.Worksheet, target));
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    // Skips unhooking when it has already been done or the workbook no longer
                    // exists.
                    if (_sheetChangeHandler != null && _wbook.Workbook != null)
                    {
                        _wbook.Workbook.SheetChange -= _sheetChangeHandler;
                    }
                    _sheetChangeHandler = null;
                }
                finally
                {
                    // Runs even if unhooking throws, so a second Dispose call is a no-op.
                    _disposed = true;
                    base.Dispose(disposing);
                }
            }
        }
    }
}
