/*
 * Wraps one open Excel workbook. Initialize opens the file, records its worksheet names, activates
 * a sheet and subscribes to sheet activation so that ActiveSheet follows the user. Setting
 * UserControlLocked to false creates the sheet-change and named-range-change listeners, and their
 * events are forwarded as SheetHasChanged; setting it to true detaches them during calculation.
 * Save and SaveAs write the file, and GetNamedRanges and GetMacroNames enumerate the workbook's
 * names and VBA procedures. Dispose runs the auto-close macros, closes the workbook without saving
 * on the disposing path, and releases the held references, so Initialize must come before any
 * member that reads the workbook.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Melmedex.MSExcel.Generic;
using Melviren.MSExcel.ExcelDriver;
using Ex=Microsoft.Office.Interop.Excel;
using Vbe=Microsoft.Vbe.Interop;
using Core=Microsoft.Office.Core;
using ExcelWorksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace Melmedex.MSExcel.ExcelDriver
{
    /// <summary>
    /// Implements ISelectionCaller through the Blocking property, which a selection listener clears
    /// when the user selects cells.
    /// </summary>
    public class ExcelWorkbook : DisposeHelper, ISelectionCaller
    {
        private bool _disposed;
        private Ex.Workbook _wbook;
        /// <summary>
        /// The sheet treated as active; ActivateSheet sets it, and so does the workbook's
        /// SheetActivate event whenever the activated sheet is a worksheet.
        /// </summary>
        private Ex._Worksheet _sheet;
        private string _filename = string.Empty;
        /// <summary>
        /// Generated once per instance in the constructor, so two wrappers around the same file
        /// still have distinct IDs.
        /// </summary>
        private readonly Guid _id;
        private WorkbookSheetChanged _workbookSheetChangedHandler;
        private WorkbookNamedRangesChanged _workbookNamedRangesChangedHandler;
        /// <summary>
        /// Kept in a field so that Dispose removes exactly the delegate that Initialize added.
        /// </summary>
        private Ex.WorkbookEvents_SheetActivateEventHandler _sheetActivateEventHandler;
        /// <summary>
        /// Backs UserControlLocked; it is true only while the change listeners are detached.
        /// </summary>
        private bool _lockedWhileCalculating;

        public ExcelWorkbook()
            : base()
        {
            // Stays null until Initialize reads the sheet names, and becomes null again after
            // Dispose.
            SheetsNames = null;
            Blocking = false;
            _id = Guid.NewGuid();
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (_wbook != null)
                {
                    // The auto-close macros run on both dispose paths, but Close(false) (discard
                    // changes) is called only when disposing; the AboutToClose path leaves the
                    // actual closing to Excel.
                    ExcelModifierHelper.ModifyExcelObjectModel(() =>
                        {
                            _wbook.RunAutoMacros(Ex.XlRunAutoMacro.xlAutoClose);
                            if (disposing)
                            {
                                _wbook.Close(false, Type.Missing, Type.Missing);
                            }
                        });
                }
                try
                {
                    // The SheetActivate handler is removed before _wbook is released, because
                    // unsubscribing needs the workbook reference.
                    if (_sheetActivateEventHandler != null)
                    {
                        if (_wbook != null)
                        {
                            _wbook.SheetActivate -= _sheetActivateEventHandler;
                        }
                        DisposeObject(ref _sheetActivateEventHandler);
                    }
                    DisposeObject(ref _sheet);
                    DisposeObject(ref _wbook);

                    // Each change listener is unsubscribed before it is released, so a late event
                    // cannot reach a disposed wrapper.
                    if (_workbookSheetChangedHandler != null)
                    {
                        _workbookSheetChangedHandler.SheetHasChanged -= this.WorkbookSheetChangedHandler_WorkbookSheetHasChanged;
                        this.DisposeObject(ref _workbookSheetChangedHandler);
                    }
                    if (_workbookNamedRangesChangedHandler != null)
                    {
                        _workbookNamedRangesChangedHandler.NamedRangesHaveChanged -= this.WorkbookNamedRangesChangedHandler_NamedRangesHaveChanged;
                        this.DisposeObject(ref _workbookNamedRangesChangedHandler);
                    }
                    SheetsNames = null;
                }
                finally
                {
                    // Set in finally, so a second Dispose call does nothing even if the cleanup
                    // above threw.
                    _disposed = true;
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Opens the file in the application and activates the named sheet (the first one if the
        /// name is empty). A workbook without worksheets is kept, so that the caller can close it.
        /// </summary>
        public void Initialize(string filename, string sheetName, Ex.Application excel)
        {
            _filename = filename;
            _wbook = excel.Workbooks.Open(filename);
            if (_wbook.Worksheets.Count == 0)
            {
                throw new WorkbookHasNoWorksheetDefinedException("The Workbook " + filename + " does not have any Worksheet defined.", filename);
            }
            // The names are captured once; sheets added later, including one that ActivateSheet
            // creates on the next line, do not appear in SheetsNames.
            var names = new List<string>();
            foreach (ExcelWorksheet ws in _wbook.Worksheets)
            {
                names.Add(ws.Name);
            }
            SheetsNames = new ReadOnlyCollection<string>(names);
            ActivateSheet(sheetName);
            // Subscribed only after the initial sheet is active, so that activation is applied
            // directly by ActivateSheet.
            _sheetActivateEventHandler = WorkbookSheetActivate;
            _wbook.SheetActivate += _sheetActivateEventHandler;
            // Going through the setter with false creates and attaches both change listeners, so
            // change notifications start once Initialize finishes.
            UserControlLocked = false;
        }

        public string Filename
        {
            get { return _filename; }
        }

        public Ex._Worksheet ActiveSheet
        {
            get { return _sheet; }
        }

        /// <summary>
        /// Returns an empty string when no sheet is active; assigning a value renames the active
        /// sheet, and the assignment is ignored when there is none.
        /// </summary>
        public string ActiveSheetName
        {
            get
            {
                if (_sheet != null)
                {
                    return _sheet.Name;
                }
                return string.Empty;
            }
            set
            {
                if (_sheet != null)
                {
                    _sheet.Name = value;
                }
            }
        }

        public Ex.Workbook Workbook
        {
            get { return _wbook; }
        }

        public ReadOnlyCollection<string> SheetsNames { get; private set; }

        public Guid ID
        {
            get { return _id; }
        }

        public bool Saved
        {
            // Reads _wbook with no null check, so it throws NullReferenceException before
            // Initialize or after Dispose.
            get { return _wbook.Saved; }
        }

        /// <summary>
        /// Raised for cell changes and for named-range changes alike, with this wrapper as sender
        /// and the listener's arguments passed through unchanged.
        /// </summary>
        public event EventHandler SheetHasChanged;

        /// <summary>
        /// This method is used to clean user input control when performing calcultations.
        /// </summary>
        public bool UserControlLocked
        {
            get { return _lockedWhileCalculating; }
            // Locking detaches both change handlers so calculation edits raise no SheetHasChanged;
            // unlocking creates fresh handlers only where none are attached, so unlocking twice
            // in a row keeps a single subscription.
            internal set
            {
                if (value)
                {
                    if (_workbookSheetChangedHandler != null)
                    {
                        _workbookSheetChangedHandler.SheetHasChanged -= this.WorkbookSheetChangedHandler_WorkbookSheetHasChanged;
                        this.DisposeObject(ref _workbookSheetChangedHandler);
                    }
                    if (_workbookNamedRangesChangedHandler != null)
                    {
                        _workbookNamedRangesChangedHandler.NamedRangesHaveChanged -= this.WorkbookNamedRangesChangedHandler_NamedRangesHaveChanged;
                        this.DisposeObject(ref _workbookNamedRangesChangedHandler);
                    }
                    _lockedWhileCalculating = true;
                    return;
                }
                if (this._workbookSheetChangedHandler == null)
                {
                    this._workbookSheetChangedHandler = new WorkbookSheetChanged(this);
                    this._workbookSheetChangedHandler.SheetHasChanged += this.WorkbookSheetChangedHandler_WorkbookSheetHasChanged;
                }

                if (this._workbookNamedRangesChangedHandler == null)
                {
                    this._workbookNamedRangesChangedHandler = new WorkbookNamedRangesChanged(this);
                    this._workbookNamedRangesChangedHandler.NamedRangesHaveChanged += this.WorkbookNamedRangesChangedHandler_NamedRangesHaveChanged;
                }
                _lockedWhileCalculating = false;
            }
        }

        private void WorkbookSheetActivate(object sh)
        {
            // The "as" cast yields null for any sheet that is not a worksheet, and _sheet then
            // keeps the previous worksheet.
            var ws = sh as Ex._Worksheet;
            if (ws != null)
            {
                _sheet = ws;
            }
        }

        public void Close()
        {
            // A full dispose: auto-close macros, Close without saving, then release of all
            // references.
            this.Dispose();
        }

        public void AboutToClose()
        {
            // Runs the auto-close macros and releases references without calling Close; the
            // instance then counts as disposed, so a later Close() does nothing.
            Dispose(false);
        }

        public void Save()
        {
            // Nothing is written when the workbook has no unsaved changes.
            if (_wbook != null && !_wbook.Saved)
            {
                // The current alert and macro-security settings are captured before the delegate
                // runs, so the finally block can restore them even if Save throws.
                var excelApp = _wbook.Application;
                bool currentDisplayAlerts = excelApp.DisplayAlerts;
                Core.MsoAutomationSecurity currentSecurityLevel = excelApp.AutomationSecurity;
                ExcelModifierHelper.ModifyExcelObjectModel(() =>
                    {
                        try
                        {
                            excelApp.DisplayAlerts = false;
                            excelApp.AutomationSecurity = Core.MsoAutomationSecurity.msoAutomationSecurityLow;
                            _wbook.Save();
                        }
                        finally
                        {
                            excelApp.AutomationSecurity = currentSecurityLevel;
                            excelApp.DisplayAlerts = currentDisplayAlerts;
                        }
                    });
            }
        }

        public void SaveAs(string filename, enumExcelFileFormat eFileFormat)
        {
            if (_wbook != null)
            {
                // Passes Type.Missing as the file format, so Excel picks the format; the CSV
                // branch passes xlCSV explicitly.
                if (eFileFormat == enumExcelFileFormat.xlXMLOpenOurputFormat)
                {
                    _wbook.SaveAs(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                  Ex.XlSaveAsAccessMode.xlNoChange,
                                  Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    // _filename changes only after SaveAs returns; any other enum value writes
                    // nothing and keeps the old name.
                    _filename = filename;
                }
                else if (eFileFormat == enumExcelFileFormat.xlCSV)
                {
                    _wbook.SaveAs(
                        filename,
                        Ex.XlFileFormat.xlCSV,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Ex.XlSaveAsAccessMode.xlNoChange,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing);
                    _filename = filename;
                }
            }
        }

        public void Activate()
        {
            if (_wbook != null)
            {
                _wbook.Activate();
                // Activation by automation does not run the workbook's auto-activate macros on its
                // own, so they are run explicitly here.
                _wbook.RunAutoMacros(Ex.XlRunAutoMacro.xlAutoActivate);
            }
        }

        public void ActivateSheet(string sheetname)
        {
            if (_wbook != null)
            {
                var sheetCount = _wbook.Worksheets.Count;
                if (sheetCount == 0)
                {
                    throw new InvalidOperationException("The current Workbook does not have any Worksheet defined");
                }
                // A null or empty name selects the first worksheet; the COM collection is 1-based.
                if (string.IsNullOrEmpty(sheetname))
                {
                    _sheet = (Ex._Worksheet) _wbook.Worksheets.Item[1];
                }
                else
                {
                    try
                    {
                        // Looking up a missing name throws, and that exception is what triggers
                        // creating the sheet. For example, asking for "Results" when no such sheet
                        // exists adds a new sheet named "Results".
                        _sheet = (Ex._Worksheet) _wbook.Worksheets[sheetname];
                    }
                    catch (Exception)
                    {
                        var added = (Ex._Worksheet) _wbook.Worksheets.Add();
                        try
                        {
                            added.Name = sheetname;
                        }
                        catch (Exception)
                        {
                            // If the name cannot be set, for example because it is invalid, the
                            // added sheet is removed and the exception is rethrown with _sheet
                            // left unchanged.
                            added.Delete();
                            throw;
                        }
                        _sheet = added;
                    }
                }
                if (_sheet != null) _sheet.Activate();
            }
        }

        /// <summary>
        /// A lazy iterator: nothing runs until enumeration begins, and the single ExcelRange is
        /// reused for every name and disposed when enumeration ends. A name matches when it starts
        /// with key, compared case-sensitively. With returnMatchesOnly set, only Passed entries are
        /// yielded; otherwise every name is yielded along with its FilterState.
        /// </summary>
        public IEnumerable<ExcelNamedRange> GetNamedRanges(string key, bool limitToFilledRange, int? cellCountLimit, bool returnMatchesOnly)
        {
            if (_wbook != null)
            {
                using (var xrng = new ExcelRange())
                    foreach (Ex.Name nm in _wbook.Names)
                        if (nm.Name.StartsWith(key))
                        {
                            Ex.Range xlRng;
                            try
                            {
                                // RefersToRange throws for names that refer to a constant or a
                                // formula rather than cells, and such names are reported as
                                // InvalidAddress.
                                xlRng = nm.RefersToRange;
                            }
                            catch (System.Exception)
                            {
                                xlRng = null;
                            }
                            if (xlRng != null)
                            {
                                xrng.Initialize(xlRng);
                                if (limitToFilledRange) xrng.LimitToFilledRange();
                                FilterState filterState;
                                // The empty check comes before the limit check. For example, with
                                // cellCountLimit 100, a 250-cell range is TooManyCells, a 0-cell
                                // range is EmptyCell, and a null limit never rejects a range for
                                // its size.
                                if (xrng.NumberOfCells < 1)
                                {
                                    if (returnMatchesOnly) continue;
                                    filterState = FilterState.EmptyCell;
                                }
                                else if (cellCountLimit.HasValue && xrng.NumberOfCells > cellCountLimit.Value)
                                {
                                    if (returnMatchesOnly) continue;
                                    filterState = FilterState.TooManyCells;
                                }
                                else
                                {
                                    filterState = FilterState.Passed;
                                }
                                yield return new ExcelNamedRange(nm.Name, xrng.Address, filterState);
                            }
                            else
                            {
                                if (returnMatchesOnly) continue;
                                var filterState = FilterState.InvalidAddress;
                                yield return new ExcelNamedRange(nm.Name, filterState);
                            }
                        }
                        else
                        {
                            if (returnMatchesOnly) continue;
                            var filterState = FilterState.InvalidKey;
                            yield return new ExcelNamedRange(nm.Name, filterState);
                        }
            }
        }

        /// <summary>
        /// Yields "Module.Procedure" for each VBA procedure in each component, and yields nothing
        /// if the VBA project cannot be read, for example when programmatic access to it is not
        /// allowed.
        /// </summary>
        public IEnumerable<string> GetMacroNames()
        {
            if (_wbook != null)
            {
                Vbe.VBProject project;
                Vbe.VBComponents comps;
                try
                {
                    project = _wbook.VBProject;
                    comps = project.VBComponents;
                }
                catch (System.Exception)
                {
                    yield break;
                }
                foreach (Vbe.VBComponent component in comps)
                {
                    var module = component.CodeModule;

                    for (var line = 1; line < module.CountOfLines; )
                    {
                        Vbe.vbext_ProcKind kind;
                        var procName = module.get_ProcOfLine(line, out kind);
                        if (!string.IsNullOrEmpty(procName))
                        {
                            yield return module.Name + "." + procName;
                            line += module.get_ProcCountLines(procName, kind);
                        }
                        else
                        {
                            line++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-raises the listener's event with this workbook wrapper as the sender.
        /// </summary>
        private void WorkbookSheetChangedHandler_WorkbookSheetHasChanged(object sender, EventArgs e)
        {
            if (SheetHasChanged != null)
            {
                SheetHasChanged(this, e);
            }
        }


        private void WorkbookNamedRangesChangedHandler_NamedRangesHaveChanged(object sender, EventArgs e)
        {
            if (SheetHasChanged != null)
            {
                SheetHasChanged(this, e);
            }
        }

        /// <summary>
        /// Set to false in the constructor and cleared again by a selection listener through
        /// ISelectionCaller.
        /// </summary>
        public bool Blocking{get;set;}
    }
}
