/*
 * Event data naming the workbook wrapper, the worksheet and the range behind a change; derived
 * types take the sheet from the range's Worksheet.
 */
using System;

namespace Melmedex.MSExcel.ExcelDriver
{
    public class WorkbookSheetChangedArgs : EventArgs
    {
        public WorkbookSheetChangedArgs(
            ExcelWorkbook wbook,
            Microsoft.Office.Interop.Excel.Worksheet sheet,
            Microsoft.Office.Interop.Excel.Range range)
        {
            Workbook = wbook;
            Sheet = sheet;
            Range = range;
        }

        /// <summary>
        /// Leaves Sheet and Range null, for callers that have no range to report.
        /// </summary>
        public WorkbookSheetChangedArgs(ExcelWorkbook wbook)
            : this(wbook, null, null)
        { }

        /// <summary>
        /// The setters are private, so the arguments are fixed once constructed.
        /// </summary>
        public ExcelWorkbook Workbook { get; private set; }

        public Microsoft.Office.Interop.Excel.Worksheet Sheet { get; private set; }

        public Microsoft.Office.Interop.Excel.Range Range { get; private set; }
    }
}
