namespace Melmedex.MSExcel.ExcelDriver
{
    using Microsoft.Office.Interop.Excel;
    using System;

    /// <summary>
    /// The application workbook activate.
    /// </summary>
    public class ApplicationWorkbookActivate : DisposeHelper
    {
        #region Constructors and Destructors

        /// <summary>
        /// The _disposed.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The _handler workbook activate.
        /// </summary>
        private AppEvents_WorkbookActivateEventHandler _handlerWorkbookActivate;

        /// <summary>
        /// The _excel.
        /// </summary>
        private Application _excel;

        #endregion

        /// <summary>
        /// Watches the application's workbook activate event.
        /// </summary>
        public ApplicationWorkbookActivate(Application excel)
        {
            this._excel = excel;
            this._handlerWorkbookActivate = this.WorkbookActivateDelegate;
            this._excel.WorkbookActivate += this._handlerWorkbookActivate;
        }

        #region Public Events

        /// <summary>
        /// Triggered when a new workbook is activated
        /// </summary>
        public event EventHandler WorkbookActivate;

        #endregion

        /// <summary>
        /// The excel_ workbook activate delegate.
        /// </summary>
        /// <param name="wb">
        /// The wb.
        /// </param>
        private void WorkbookActivateDelegate(Workbook wb)
        {
            // Nothing is built or raised without subscribers, so activations cost nothing while no
            // one listens.
            if (this.WorkbookActivate != null)
            {
                this.WorkbookActivate(this, new AppWorkbookEventArgs(wb));
            }
        }

        #region IDisposable Implementation

        /****************************************************
         *      IDisposable Implementation   *
        *****************************************************/

        /// <summary>
        /// Clean-up code
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                try
                {
                    // Detaching is wrapped on its own so a failure from a closed Excel still lets
                    // the reference be cleared below.
                    try
                    {
                        if (this._handlerWorkbookActivate != null)
                        {
                            // Without this line Excel keeps a reference to this object and calls
                            // it after disposal.
                            this._excel.WorkbookActivate -= this._handlerWorkbookActivate;
                            this.DisposeObject(ref this._handlerWorkbookActivate);
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Cleared whether or not detaching worked, so the handler is never
                        // detached twice.
                        this._handlerWorkbookActivate = null;
                    }

                    // Dropping the application reference keeps this wrapper from holding Excel
                    // alive.
                    this._excel = null;
                }
                finally
                {
                    // Marked disposed even after a failure, so repeated calls stay harmless and
                    // the base clean-up still runs.
                    this._disposed = true;

                    // call the base class Dispose()
                    base.Dispose(disposing);
                }
            }
        }

        #endregion
    }
}
