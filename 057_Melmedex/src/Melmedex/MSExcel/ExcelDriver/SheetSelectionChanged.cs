/*
 * Records the most recent selection on a worksheet. On each selection it clears Blocking on the
 * ISelectionCaller, so a caller waiting for the user to pick cells can continue. Range exposes the
 * last recorded selection.
 */
using Melmedex.MSExcel.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melmedex.MSExcel.ExcelDriver
{
    public class SheetSelectionChanged : DisposeHelper
    {
        private bool _disposed;
        private Excel.DocEvents_SelectionChangeEventHandler _selectionChangeHandler;
        private Excel.Worksheet _sheet;
        private ISelectionCaller _selectionCaller;
        private Excel.Range _rng;

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    // The handler is unsubscribed while the sheet is still held, on both paths.
                    if (!_disposed && _selectionChangeHandler != null)
                    {
                        _sheet.SelectionChange -= _selectionChangeHandler;
                        DisposeObject(ref _selectionChangeHandler);
                    }
                    // References are dropped only on the disposing path.
                    if (disposing)
                    {
                        _selectionCaller = null;
                        _sheet = null;
                        _rng = null;
                    }
                }
                finally
                {
                    _disposed = true;
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Reads _selectionCaller without a null check, so a caller must already be set when a
        /// selection arrives.
        /// </summary>
        public void SelectionChangeDelegate(Excel.Range rng)
        {
            _rng = rng;
            _selectionCaller.Blocking = false;
        }

        /// <summary>
        /// Null until the first selection, and null again after a disposing Dispose.
        /// </summary>
        public object Range
        {
            get { return _rng; }
        }
    }
}
