namespace Melmedex.MSExcel.ExcelDriver
{
    using Microsoft.Office.Interop.Excel;
    using System;

    /// <summary>
    /// Event arguments carrying a workbook and its full name.
    /// </summary>
    public class AppWorkbookEventArgs : EventArgs
    {
        /// <summary>
        /// The app workbook event arguments.
        /// </summary>
        /// <param name="wb">
        /// The workbook.
        /// </param>
        public AppWorkbookEventArgs(Workbook wb)
        {
            // A null workbook leaves the name as an empty string rather than null, so handlers can
            // compare or log it without a null check.
            this.WorkbookFullName = string.Empty;
            this.Workbook = wb;
            if (this.Workbook != null)
            {
                // The name is read once here, while the COM workbook is still live, so it stays
                // available after the workbook is closed or released.
                this.WorkbookFullName = this.Workbook.FullName;
            }
        }

        /// <summary>
        /// Gets the workbook.
        /// </summary>
        public Workbook Workbook { get; private set; }

        /// <summary>
        /// The full file name got from Excel Object for a given Workbook
        /// </summary>
        public string WorkbookFullName { get; private set; }
    }
}
