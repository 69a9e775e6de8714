// Stand-in of the spreadsheet application's COM interop assembly (see README): the application
// object, here an in-memory spreadsheet program holding the open workbooks.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
            ErrorCheckingOptions = new ErrorCheckingOptions();
            RecentFiles = new RecentFiles();
            Range = new RangeIndexer((cell1, cell2) => ActiveSheetOrFail().GetRange(cell1, cell2));
        }

        public Workbooks Workbooks { get; }
        public ErrorCheckingOptions ErrorCheckingOptions { get; }
        public RecentFiles RecentFiles { get; }
        public Workbook ActiveWorkbook { get; internal set; }
        public object Selection { get; internal set; }
        public bool Visible { get; set; }
        public bool UserControl { get; set; }
        public bool Interactive { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public bool ScreenUpdating { get; set; } = true;
        public XlWindowState WindowState { get; set; } = XlWindowState.xlNormal;
        public int Hwnd { get; set; }
        public string Version => "16.0";
        public Microsoft.Office.Core.MsoAutomationSecurity AutomationSecurity { get; set; } = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityByUI;

        /// <summary>Range[cell1, cell2] on the active sheet: an address, a defined name, or two cells.</summary>
        public RangeIndexer Range { get; }

        /// <summary>All cells of the active sheet.</summary>
        public Range Cells => ActiveSheetOrFail().Cells;

        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_SheetChangeEventHandler SheetChange;

        public object get_International(XlApplicationInternational index)
        {
            // The decimal separator is always "." here and every other index gives ","; the
            // application returns the separators of its regional settings.
            return index == XlApplicationInternational.xlDecimalSeparator ? "." : ",";
        }

        /// <summary>Formulas are evaluated whenever a value is read, so values are always current.</summary>
        public void Calculate()
        {
        }

        /// <summary>Runs a macro of the active workbook ("Module.Name" or "Name").</summary>
        public object Run(object Macro, params object[] args)
        {
            string name = Convert.ToString(Macro);
            int bang = name.LastIndexOf('!');
            if (bang >= 0)
            {
                name = name.Substring(bang + 1);
            }
            // The args are never passed to the macro and the result is always null, whereas the
            // application hands the arguments on and returns the macro's result; any workbook name
            // before '!' is dropped, so only the active workbook is searched.
            if (ActiveWorkbook == null || !ActiveWorkbook.VBProject.RunMacro(ActiveWorkbook, name))
            {
                throw new COMException("Cannot run the macro '" + Macro + "'. The macro may not be available in this workbook.", unchecked((int)0x800A03EC));
            }
            return null;
        }

        /// <summary>Selects the range a defined name or an address refers to, and activates its sheet.</summary>
        public void Goto(object Reference)
        {
            var range = (CellRange)Range[Reference, Type.Missing];
            range.Sheet.Activate();
            Selection = range;
        }

        public Range Intersect(Range Arg1, Range Arg2)
        {
            return CellRange.Intersect((CellRange)Arg1, (CellRange)Arg2);
        }

        public void Quit()
        {
            // Only the workbooks are closed here; the application's Quit also ends its own
            // process.
            Workbooks.Close();
        }

        internal _Worksheet ActiveSheetOrFail()
        {
            if (ActiveWorkbook == null || ActiveWorkbook.ActiveSheet == null)
            {
                throw new COMException("No active sheet.", unchecked((int)0x800A03EC));
            }
            return ActiveWorkbook.ActiveSheet;
        }

        internal bool RaiseBeforeClose(Workbook wb)
        {
            bool cancel = false;
            WorkbookBeforeClose?.Invoke(wb, ref cancel);
            return cancel;
        }

        internal void RaiseActivate(Workbook wb)
        {
            ActiveWorkbook = wb;
            WorkbookActivate?.Invoke(wb);
        }

        internal void RaiseSheetChange(_Worksheet sheet, Range target)
        {
            SheetChange?.Invoke(sheet, target);
        }
    }

    public class ErrorCheckingOptions
    {
        public bool EvaluateToError { get; set; }
        public bool EmptyCellReferences { get; set; }
    }

    public class RecentFile
    {
        private readonly RecentFiles _owner;

        internal RecentFile(RecentFiles owner, string path)
        {
            _owner = owner;
            Path = path;
        }

        public string Path { get; }

        public void Delete()
        {
            _owner.Remove(this);
        }
    }

    public class RecentFiles : IEnumerable<RecentFile>
    {
        private readonly List<RecentFile> _files = new List<RecentFile>();

        internal void Add(string path)
        {
            _files.RemoveAll(f => f.Path == path);
            _files.Insert(0, new RecentFile(this, path));
        }

        internal void Remove(RecentFile file)
        {
            _files.Remove(file);
        }

        public IEnumerator<RecentFile> GetEnumerator() => new List<RecentFile>(_files).GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The indexed Range property: Range[cell1] or Range[cell1, cell2].</summary>
    public class RangeIndexer
    {
        private readonly Func<object, object, Range> _get;

        internal RangeIndexer(Func<object, object, Range> get)
        {
            _get = get;
        }

        public Range this[object Cell1, object Cell2 = null] => _get(Cell1, Cell2);
    }
}
