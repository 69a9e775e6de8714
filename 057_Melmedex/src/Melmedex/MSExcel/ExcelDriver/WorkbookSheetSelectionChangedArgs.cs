/*
 * Selection event data whose Sheet is read from the selected range's Worksheet, so the range must
 * not be null.
 */
using Excel = Microsoft.Office.Interop.Excel;

namespace Melmedex.MSExcel.ExcelDriver
{
    public class WorkbookSheetSelectionChangedArgs:WorkbookSheetChangedArgs
    {
        public WorkbookSheetSelectionChangedArgs(ExcelWorkbook wbook, Excel.Range range)
            : base(wbook, range.Worksheet, range)
        { }
    }
}
