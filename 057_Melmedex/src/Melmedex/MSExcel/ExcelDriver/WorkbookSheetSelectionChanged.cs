/*
 * Stores the target range and sheet of each selection change in any sheet and clears the caller's
 * Blocking flag. A caller can therefore wait on Blocking and then read Range and Sheet. Later
 * selections overwrite both values until Dispose detaches the handler and drops the caller.
 */
using Melmedex.MSExcel.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melmedex.MSExcel.ExcelDriver
{
    /// <summary>
    /// Watches the selection of any sheet of a workbook: the first selection made is kept with its
    /// sheet, and the waiting caller stops blocking.
    /// </summary>
    public class WorkbookSheetSelectionChanged : DisposeHelper
    {
        private bool _disposed;
        private Excel.WorkbookEvents_SheetSelectionChangeEventHandler _selectionChangeHandler;
        private ISelectionCaller _selectionCaller;
        private readonly ExcelWorkbook _wbook;

        public WorkbookSheetSelectionChanged(ISelectionCaller caller, ExcelWorkbook wbook)
        {
            _selectionCaller = caller;
            _wbook = wbook;
            _selectionChangeHandler = SelectionChangeDelegate;
            _wbook.Workbook.SheetSelectionChange += _selectionChangeHandler;
        }

        /// <summary>
        /// Stays null until the first selection change arrives.
        /// </summary>
        public Excel.Range Range { get; private set; }

        public Excel.Worksheet Sheet { get; private set; }

        private void SelectionChangeDelegate(object sh, Excel.Range target)
        {
            // Range and Sheet are set before Blocking is cleared, so a caller released by the flag
            // finds both values already in place.
            Range = target;
            Sheet = sh as Excel.Worksheet;
            _selectionCaller.Blocking = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    if (_selectionChangeHandler != null && _wbook.Workbook != null)
                    {
                        _wbook.Workbook.SheetSelectionChange -= _selectionChangeHandler;
                    }
                    _selectionChangeHandler = null;
                    // Drops the caller so that later events cannot reach it.
                    _selectionCaller = null;
                }
                finally
                {
                    // Set in finally so a repeated Dispose call does nothing even if unhooking
                    // failed.
                    _disposed = true;
                    base.Dispose(disposing);
                }
            }
        }
    }
}
