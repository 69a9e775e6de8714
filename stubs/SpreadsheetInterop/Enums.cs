// Stand-in of the spreadsheet application's COM interop assembly (see README): the enumerations
// and event delegates the driver (part 057) uses, written from its calls.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Each enumeration here holds only some of the application's members, so other values have no
    /// name.
    /// </summary>
    public enum XlApplicationInternational { xlDecimalSeparator = 3 }

    public enum XlDirection { xlDown = -4121, xlToRight = -4161 }

    public enum XlErrorChecks { xlEvaluateToError = 1, xlEmptyCellReferences = 7 }

    public enum XlFileFormat { xlCSV = 6 }

    public enum XlRangeValueDataType { xlRangeValueDefault = 10 }

    public enum XlRunAutoMacro { xlAutoClose = 2, xlAutoActivate = 3 }

    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public enum XlWindowState { xlMinimized = -4140, xlNormal = -4143 }

    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);

    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);

    public delegate void AppEvents_SheetChangeEventHandler(object Sh, Range Target);

    public delegate void WorkbookEvents_SheetActivateEventHandler(object Sh);

    public delegate void WorkbookEvents_SheetChangeEventHandler(object Sh, Range Target);

    public delegate void WorkbookEvents_SheetCalculateEventHandler(object Sh);

    public delegate void WorkbookEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);

    public delegate void WorkbookEvents_BeforeCloseEventHandler(ref bool Cancel);

    public delegate void DocEvents_ChangeEventHandler(Range Target);

    public delegate void DocEvents_SelectionChangeEventHandler(Range Target);
}

namespace Microsoft.Office.Core
{
    public enum MsoAutomationSecurity { msoAutomationSecurityLow = 1, msoAutomationSecurityByUI = 2 }
}
