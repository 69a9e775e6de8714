/*
 * Turns a worksheet Change event into a HasChanged event carrying SheetChangedArgs, which hold the
 * workbook wrapper, the changed range and that range's worksheet. Dispose detaches the stored
 * Change handler from the sheet and releases the handler and the sheet, and it does this at most
 * once.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melmedex.MSExcel.ExcelDriver
{
    public class SheetChangedArgs : WorkbookSheetChangedArgs
    {
        public SheetChangedArgs(ExcelWorkbook wbook, Excel.Range range)
            : base(wbook, range.Worksheet, range)
        { }
    }

    public class SheetChanged : DisposeHelper
    {
        #region blind implementation

        private bool _disposed;
        private Excel.DocEvents_ChangeEventHandler _sheetChangeHandler;
        private readonly ExcelWorkbook _wbook;
        private Excel.Worksheet _sheet;

        /// <summary>
        /// Event that is risen when an activity has been detected
        /// </summary>
        public event EventHandler HasChanged;

        /// <summary>
        /// Raises HasChanged only when there are subscribers; the target range passes straight into
        /// the arguments.
        /// </summary>
        private void ChangeDelegate(Excel.Range target)
        {
            if (HasChanged != null)
            {
                HasChanged(this, new SheetChangedArgs(_wbook, target));
            }
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    // The sheet is released only together with a held handler, and the handler is
                    // removed from the sheet first.
                    if (!_disposed && _sheetChangeHandler != null)
                    {
                        _sheet.Change -= _sheetChangeHandler;
                        DisposeObject(ref _sheetChangeHandler);
                        DisposeObject(ref _sheet);
                    }
                }
                finally
                {
                    _disposed = true;
                    base.Dispose(disposing);
                }
            }
        }
        #endregion
    }
}
