/*
 * Answers a workbook's BeforeClose event: the close is cancelled unless the user may close, and a
 * permitted close raises WorkbookAboutToClose. Dispose detaches the handler, ignores any error
 * from doing so, and drops the workbook reference.
 */
using System;
using Excel=Microsoft.Office.Interop.Excel;

namespace Melmedex.MSExcel.ExcelDriver
{
    public class WorkbookBeforeClose:DisposeHelper
    {
        private bool _disposed;
        private Excel.WorkbookEvents_BeforeCloseEventHandler _beforeCloseHandler;
        private Excel.Workbook _wbook;
        private readonly bool _userCanClose;

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    // Errors from unsubscribing are swallowed, for example when the workbook is
                    // already gone, so disposal still completes and the handler field is cleared
                    // in finally.
                    try
                    {
                        if (_beforeCloseHandler != null)
                        {
                            _wbook.BeforeClose -= _beforeCloseHandler;
                            DisposeObject(ref _beforeCloseHandler);
                        }
                    }
                    catch
                    { }
                    finally
                    {
                        _beforeCloseHandler = null;
                    }
                    _wbook = null;
                }
                finally
                {
                    _disposed = true;
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Event that gets risen when the user has requested to close the active workbook
        /// </summary>
        public event EventHandler WorkbookAboutToClose;

        public void WorkbookBeforeCloseDelegate(ref bool cancel)
        {
            // Overwrites cancel on every call, so a value set earlier is replaced rather than
            // combined.
            cancel = !_userCanClose;
            if (!cancel)
            {
                // Subscribers are told about the close only when it is allowed to proceed.
                if (WorkbookAboutToClose != null)
                {
                    WorkbookAboutToClose(this, EventArgs.Empty);
                }
            }
        }

    }
}
