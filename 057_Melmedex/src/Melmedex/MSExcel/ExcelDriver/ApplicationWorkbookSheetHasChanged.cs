namespace Melmedex.MSExcel.ExcelDriver
{
    using Microsoft.Office.Interop.Excel;
    using System;

    /// <summary>
    /// The application workbook event arguments.
    /// </summary>
    public class ApplicationSheetChangedArgs : EventArgs
    {
        /// <summary>
        /// The application sheet change event args.
        /// </summary>
        /// <param name="sheet">
        /// The sheet.
        /// </param>
        /// <param name="range">
        /// The Excel.Range.
        /// </param>
        public ApplicationSheetChangedArgs(Worksheet sheet, Range range)
        {
            // The range and sheet are stored as given; they stay COM references owned by whoever
            // handles the event.
            this.Range = range;
            this.Sheet = sheet;
        }

        /// <summary>
        /// Gets the Excel.Range.
        /// </summary>
        public Range Range { get; private set; }

        /// <summary>
        /// Gets the Excel.WorkSheet.
        /// </summary>
        public Worksheet Sheet { get; private set; }
    }

    // For Excel 12, a <see cref="Microsoft.Office.Interop.Excel.Application"/> object wraps all events and presents them as Application-level events. 
    // In previous versions, worksheet and chart object events were handled as Worksheet-level events:
    // SheetHasChange fires when any sheet any workbook is changed.

    /// <summary>
    /// The application workbook sheet has changed.
    /// </summary>
    public class ApplicationSheetChanged : DisposeHelper
    {
        /// <summary>
        /// The raise SheetHasChanged event.
        /// </summary>
        public event EventHandler SheetHasChanged;

        /// <summary>
        /// The _disposed.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The _handler any sheet change.
        /// </summary>
        private AppEvents_SheetChangeEventHandler _handlerAnySheetChange;

        /// <summary>
        /// The _excel.
        /// </summary>
        private readonly Application _excel;

        /// <summary>
        /// The excel_ sheet change delegate.
        /// </summary>
        /// <param name="sh">
        /// The sh.
        /// </param>
        /// <param name="target">
        /// The target.
        /// </param>
        private void SheetChangeDelegate(object sh, Range target)
        {
            if (this.SheetHasChanged != null)
            {
                // The sheet argument can be a chart sheet as well as a worksheet; the cast then
                // gives null, so handlers must allow a null Sheet.
                this.SheetHasChanged(this, new ApplicationSheetChangedArgs(sh as Worksheet, target));
            }
        }

        /// <summary>
        /// The dispose.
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
                    // Repeating the disposed check here has no effect; the outer check already
                    // guards it.
                    if (!this._disposed && (this._handlerAnySheetChange != null))
                    {
                        // The handler must be detached before the reference is dropped, or Excel
                        // keeps invoking this object after disposal.
                        this._excel.SheetChange -= this._handlerAnySheetChange;                        
                        this.DisposeObject(ref this._handlerAnySheetChange);
                    }
                }
                finally
                {
                    // Set in a finally block so a failing detach cannot cause a second attempt on
                    // the next Dispose call.
                    this._disposed = true;

                    // call the base class Dispose()
                    base.Dispose(disposing);
                }
            }
        }
    }
}
