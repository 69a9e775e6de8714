namespace Melmedex.MSExcel.ExcelDriver
{
    using Microsoft.Office.Interop.Excel;
    using System;

    /// <summary>
    /// The application workbook before close.
    /// </summary>
    public class ApplicationWorkbookBeforeClose : DisposeHelper
    {
        #region Constructors and Destructors

        /// <summary>
        /// The _disposed.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The _handler before close.
        /// </summary>
        private AppEvents_WorkbookBeforeCloseEventHandler _handlerBeforeClose;

        /// <summary>
        /// The _excel.
        /// </summary>
        private Application _excel;

        /// <summary>
        /// The _user can close.
        /// </summary>
        private readonly bool _userCanClose;

        #endregion

        /// <summary>
        /// Watches the application's workbook before-close event. When userCanClose is false,
        /// every close is cancelled.
        /// </summary>
        public ApplicationWorkbookBeforeClose(Application excel, bool userCanClose)
        {
            this._excel = excel;
            this._userCanClose = userCanClose;
            this._handlerBeforeClose = this.WorkbookBeforeCloseDelegate;
            this._excel.WorkbookBeforeClose += this._handlerBeforeClose;
        }

        #region Public Events

        /// <summary>
        /// The workbook about to close.
        /// </summary>
        public event EventHandler WorkbookAboutToClose;

        #endregion

        /// <summary>
        /// The _excel_ workbook before close delagate.
        /// </summary>
        /// <param name="wb">
        /// The workbook.
        /// </param>
        /// <param name="cancel">
        /// The cancel.
        /// </param>
        private void WorkbookBeforeCloseDelegate(Workbook wb, ref bool cancel)
        {
            // Cancel the Close.
            cancel = !this._userCanClose;
            // The event is raised only when the close will go ahead, so subscribers never react to
            // a close that was cancelled.
            if (!cancel && (this.WorkbookAboutToClose != null))
            {
                // A null workbook still produces arguments, with an empty full name.
                this.WorkbookAboutToClose(this, new AppWorkbookEventArgs(wb));
            }
        }

        #region IDisposable Implementation

        //*******************************
        // Clean-up code
        //*******************************

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls, including one from the finalizer, do nothing
            // after the first.
            if (!this._disposed)
            {
                try
                {
                    // Detaching from Excel can fail if the application has already gone; the error
                    // is swallowed so disposal still finishes.
                    try
                    {
                        if (this._handlerBeforeClose != null)
                        {
                            this._excel.WorkbookBeforeClose -= this._handlerBeforeClose;
                            // The delegate is a managed object, not COM, and not disposable, so
                            // this only clears the field.
                            this.DisposeObject(ref this._handlerBeforeClose);
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Cleared even when detaching failed, so a later call cannot try to detach
                        // the same handler again.
                        this._handlerBeforeClose = null;
                    }

                    this._excel = null;
                }
                finally
                {
                    // Set in a finally block so the object counts as disposed even if clean-up
                    // threw, and the base class is always called.
                    this._disposed = true;

                    // call the base class Dispose()
                    base.Dispose(disposing);
                }
            }
        }

        #endregion
    }
}
