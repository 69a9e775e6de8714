#region Using Directives

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Melmedex.MSExcel.Generic;
using Melviren.MSExcel.ExcelDriver;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using System.Linq;


#endregion
using Application = Microsoft.Office.Interop.Excel.Application;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Sheets = Microsoft.Office.Interop.Excel.Sheets;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Melmedex.MSExcel.ExcelDriver
{
    /// <summary>
    /// This class is used to manage the Microsoft Excel application settings, and
    /// to drive it so that it is possible to select some cells interactively (by
    /// dragging the mouse over the cell).
    /// </summary>
    public class ExcelHelper : DisposeHelper
    {
        private String _version = string.Empty;
        private readonly bool _installed;

        private Application _excel;
        bool _disposed;
        private String _decimalSeparator = ".";
        private Process _process;
        private enumExcelConnectionState _connectionState;
        private enumExcelConnectionMode _connectionMode;
        private bool _visible;
        private bool _lockedWhileCalculating;
        private String _temporaryDirectoryPath = string.Empty;

        private readonly List<ExcelWorkbook> _workbooks = new List<ExcelWorkbook>();

        private ExcelRange _range;

        private ApplicationWorkbookBeforeClose _lockWorkbookCloseHandler;
        private ApplicationWorkbookBeforeClose _anyWorkbookCloseHandler;
        private ApplicationWorkbookActivate _workbookActivateHandler;

        private readonly Object _stateSynchro = new Object();

        /// <summary>
        /// This event is triggered whenever Excel exits from another process
        /// </summary>
        public event EventHandler ExcelHasExited;

        /// <summary>
        /// This event is triggered when the data in the active Excel sheet is changed
        /// </summary>
        public event EventHandler WorkbookHasChanged;

        /// <summary>
        /// This event is triggered when the Excel connection state is changed
        /// </summary>
        public event EventHandler ConnectionStateHasChanged;

        /// <summary>
        /// This constructor does not have any parameter.
        /// </summary>
        public ExcelHelper()
        {
            ActiveWorkbook = null;
            _installed = ExcelInstallationUtilities.Installed;
            ConnectionState = enumExcelConnectionState.eNotConnected;
        }

        /// <summary>
        /// Gets the connection state of this ExcelHelper instance.
        /// </summary>
        // ReSharper disable once InconsistentlySynchronizedField
        public enumExcelConnectionState ConnectionState
        {
            get
            {
                lock (_stateSynchro)
                {
                    // _excel can be set to null by a process exit or by RestoreConnection while
                    // the stored state still says connected. In that case the getter reports
                    // eConnectionLost instead of eConnected.
                    return _connectionState == enumExcelConnectionState.eConnected && _excel == null
                        ? enumExcelConnectionState.eConnectionLost
                        : _connectionState;
                }
            }

            // Raises ConnectionStateHasChanged only when the value really changes. The event is
            // raised synchronously, inside the lock whenever the caller already holds
            // _stateSynchro, as ProcessExited does.
            private set
            {
                if (value != _connectionState)
                {
                    var oldState = _connectionState;
                    _connectionState = value;
                    var handler = ConnectionStateHasChanged;
                    handler?.Invoke(this, new ConnectionStateHasChangedEventArgs(_version, oldState, _connectionState));
                }
            }
        }

        /// <summary>
        /// Returns the connection mode of this ExcelHelper instance: the helper 
        /// connects to an Excel application running as a separate process that it
        /// creates to allow controlling Excel; it can also connect to an 
        /// application already running as a user process.
        /// </summary>
        /// <seealso cref="enumExcelConnectionMode">enumExcelConnectionMode</seealso>
        public enumExcelConnectionMode ConnectionMode => _connectionMode;

        /// <summary>
        /// This property contains the Excel version installed on the machine
        /// </summary>
        public String Version => _version;

        /// <summary>
        /// This property contains the decimal separator used by the current version of Excel installed on the machine
        /// </summary>
        public String DecimalSeparator => _decimalSeparator;

        /// <summary>
        /// This property contains the name of the Excel file, i.e.
        /// including the filesystem path of the directory where
        /// the file resides
        /// </summary>
        public String Filename => _installed && (ActiveWorkbook != null) ?
                    ActiveWorkbook.Filename : String.Empty;

        /// <summary>
        /// Returns true if the Excel window are visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                try
                {
                    if (!_installed)
                    {
                        return false;
                    }
                    if (_excel != null)
                    {
                        _visible = _excel.Visible;
                    }
                    return _visible;
                }
                catch (Exception o)
                {
                    Console.WriteLine(o.ToString());
                    throw;
                }
            }
            set
            {
                if (!_installed)
                {
                    // ReSharper disable once RedundantJumpStatement
                    return;
                }
                try
                {
                    _visible = value;
                    if (_excel != null)
                    {
                        // Visible and UserControl always move together: a shown instance is handed
                        // to the user, and a hidden one stays under helper control only.
                        ExcelModifierHelper.ModifyExcelObjectModel(new ExcelModifierHelper.ExcelObjectModelModifier(() =>
                        {
                            _excel.Visible = _visible;
                            _excel.UserControl = _visible;
                        }));
                        
                        if (_visible)
                        {
                            // Restores a minimized window so that showing Excel actually brings up
                            // its window.
                            if (_excel.WindowState == XlWindowState.xlMinimized)
                            {
                                _excel.WindowState = XlWindowState.xlNormal;
                            }
                            // The window is brought to the foreground only while the tracked Excel
                            // process is still alive, since a dead process has no main window
                            // handle.
                            if (_process != null && !_process.HasExited)
                            {
                                var hWnd = _process.MainWindowHandle;
                                NativeMethods.SetActiveWindow(hWnd);
                                NativeMethods.SwitchToThisWindow(hWnd, true);
                            }
                        }
                    }
                }
                catch (Exception o)
                {
                    Console.WriteLine(o.ToString());
                    throw;
                }
            }
        }

        /// <summary>
        /// This property contains the current range being selected,
        /// if any; if no cell range is currently selected, this
        /// property returns null.
        /// </summary>
        /// <seealso cref="CurrentRangeFormula">CurrentRangeFormula</seealso>
        /// <seealso cref="CurrentRangeValue">CurrentRangeValue</seealso>
        /// <seealso cref="CurrentRangeAddress">CurrentRangeAddress</seealso>
        /// <seealso cref="CurrentRangeError">CurrentRangeError</seealso>
        /// <seealso cref="CurrentRangeErrorCode">CurrentRangeErrorCode</seealso>
        public ExcelRange CurrentRange => _installed ? _range : null;

        /// <summary>
        /// This property contains the adress of the current range being selected.
        /// If no cell range is currently selected, this property returns an empty String.
        /// </summary>
        /// <seealso cref="CurrentRange">CurrentRange</seealso>
        public String CurrentRangeAddress => !_installed || (_range == null) ?
                    String.Empty : _range.Address;

        /// <summary>
        /// This property contains the formula associated to the current range 
        /// being selected, if any. If no cell range is currently selected, 
        /// this property returns an empty String.
        /// </summary>
        /// <seealso cref="CurrentRange">CurrentRange</seealso>
        public String CurrentRangeFormula
        {
            get { return !_installed || (_range == null) ? String.Empty : _range.Formula; }
            set
            {
                if (_installed && (_range != null))
                {
                    _range.Formula = value;
                }
            }
        }

        /// <summary>
        /// This property contains the value stored in the current range being
        /// selected, if any. If no cell range is currently selected, this 
        /// property returns an empty String.
        /// </summary>
        /// <seealso cref="CurrentRange">CurrentRange</seealso>
        public String CurrentRangeValue
        {
            get { return !_installed || (_range == null) ? String.Empty : _range.Value; }
            set
            {
                if (_installed && (_range != null))
                {
                    _range.Value = value;
                }
            }
        }

        /// <summary>
        /// This property returns a description of the current error occurring on
        /// the current range selected.  If there is no cell range selected, an
        /// empty String is returned. If the current range does not refer to an 
        /// error, an empty String is returned.
        /// </summary>
        /// <seealso cref="CurrentRangeErrorCode">CurrentRangeErrorCode</seealso>
        public String CurrentRangeError
        {
            get
            {
                String error = string.Empty;

                if (_installed && (_excel != null) && (_range != null))
                {
                    if (_range.EmptyCellReferences)
                    {
                        error = "Cell " + _range.Address +
                                " contains formula that refers to empty cells.";
                    }
                    else if (_range.EvaluateToError)
                    {
                        error = "Cell " + _range.Address + " contains formula evaluating to an error.";
                    }
                }
                return error;
            }
        }

        /// <summary>
        /// This property returns an error code indicating if there is an error 
        /// occurring on 
        /// the current range selected.  If there is no cell range selected, 
        /// eNoError is returned. If the active cell 
        /// range does not refer to an error, eNoError is returned.
        /// </summary>
        /// <seealso cref="CurrentRangeError">CurrentRangeError</seealso>
        /// <seealso cref="enumExcelRangeErrorCode">enumExcelRangeErrorCode</seealso>
        public enumExcelRangeErrorCode CurrentRangeErrorCode
        {
            get
            {
                return !_installed || (_excel == null) || (_range == null) ? enumExcelRangeErrorCode.eNoError :
                        _range.ErrorCode;
            }
        }

        /// <summary>
        /// This property contains the name of the active sheet of the active workbook.
        /// If there is no sheet active in the currently connected Excel Workbook, 
        /// this property is set to an empty String.
        /// </summary>
        public String ActiveSheetName
        {
            get { return !_installed || (ActiveWorkbook == null) ? String.Empty : ActiveWorkbook.ActiveSheetName; }
            set
            {
                if (_installed && (ActiveWorkbook != null))
                {
                    ActiveWorkbook.ActiveSheetName = value;
                }
            }
        }

        /// <summary>
        /// This property contains an array of sheetnames existing into 
        /// the current workbook, if defined. Otherwise, it returns an 
        /// empty String array.
        /// </summary>
        /// <seealso cref="ActiveSheetName">ActiveSheetName</seealso>
        public ReadOnlyCollection<String> SheetsNames => !_installed || (ActiveWorkbook == null) ?
                    new ReadOnlyCollection<String>(new String[] { }) :
                    ActiveWorkbook.SheetsNames;

        /// <summary>
        /// This property contains the range of all the cells
        /// of all columns and all rows in the active Excel
        /// sheet.
        /// </summary>
        public ExcelRange AllCells
        {
            get
            {
                if (!_installed)
                { return null; }
                // Reading this property has a side effect: it replaces the current range with a
                // fresh all-cells selection each time.
                SetCurrentRangeByMouseSelection(enumExcelSelectionType.eAllCells);
                return _range;
            }
        }

        /// <summary>
        /// This property contains the path where to store temporary files generated, related to the file at the open.
        /// </summary>
        public String TemporaryDirectoryPath
        {
            // An empty or null value falls back to the system temporary folder, so the getter
            // never returns an empty path.
            get { return string.IsNullOrEmpty(_temporaryDirectoryPath) ? System.IO.Path.GetTempPath() : _temporaryDirectoryPath; }
            set { _temporaryDirectoryPath = value; }
        }

        /// <summary>
        /// This property contains the instance of the active workbook.
        /// This read-only property returns null if there is no active
        /// workbook, or no connection to an Excel application.
        /// </summary>
        public ExcelWorkbook ActiveWorkbook { get; private set; }

        /// <summary>
        /// This property contains the id of the active workbook.
        /// If there is no active workbook it returns an empty <see cref="Guid"/>
        /// </summary>
        public Guid ActiveWorkbookID
        {
            get { return ActiveWorkbook?.ID ?? default(Guid); }
        }

        /// <summary>
        /// This property is used to manage the interaction with the Excel user 
        /// interface when the connection mode to Excel is eVisibleUserApplication.
        /// If this property is set to true, Excel ignores any kind of user event,
        /// and is only controlled by the helper. This is useful for some time-consuming 
        /// operations that do not require any user interaction.
        /// </summary>
        /// <remarks>This property also disables alerts that popup during user 
        /// interaction with the Excel user interface.
        /// </remarks>
        public bool UserControlLocked
        {
            get { return _lockedWhileCalculating; }
            internal set
            {
                if (value)
                {
                    if (_excel != null)
                    {
                        ExcelModifierHelper.ModifyExcelObjectModel(new ExcelModifierHelper.ExcelObjectModelModifier(() =>
                        {
                            _excel.Interactive = false;
                            _excel.DisplayAlerts = false;
                        }));
                        // While locked, a handler created with false is attached to the
                        // application's before-close event. It is disposed again when the lock is
                        // released.
                        _lockWorkbookCloseHandler = new ApplicationWorkbookBeforeClose(_excel, false);
                    }
                    _lockedWhileCalculating = true;
                }
                else
                {
                    if (_excel != null)
                    {
                        ExcelModifierHelper.ModifyExcelObjectModel(new ExcelModifierHelper.ExcelObjectModelModifier(() =>
                        {
                            _excel.Interactive = true;
                            _excel.DisplayAlerts = true;
                        }));
                    }
                    // Releasing the lock restores interaction and alerts, and also drops the
                    // before-close handler created when the lock was taken.
                    this.DisposeObject(ref _lockWorkbookCloseHandler);
                    _lockedWhileCalculating = false;
                }
                // Every tracked workbook takes the same lock state, so workbooks opened earlier
                // follow the application-wide setting.
                foreach (var wb in _workbooks)
                {
                    wb.UserControlLocked = value;
                }
            }
        }

        #region APIs

        /// <summary>
        /// Opens the specified file in Excel and returns the unique Id of 
        /// the opened worksheet as a <see cref="Guid"/>.
        /// </summary>
        /// <param name="filename">The file to open in read-write mode.</param>
        /// <param name="sheetName">The sheet to activate. If the file does not contain the sheetname,
        /// the first existing sheet will be active.</param>
        /// <returns>The opened Worksheet Id.</returns>
        public Guid OpenReadWrite(string filename, string sheetName = null)
        {
            return Open(filename, sheetName, true);
        }

        /// <summary>
        /// Opens the specified file in Excel and returns the unique Id of 
        /// the opened worksheet as a <see cref="Guid"/>., without locking the file.
        /// </summary>
        /// <param name="filename">The file to open.</param>
        /// <param name="sheetName">The sheet to activate. If the file does not contain the sheetname,
        /// the first existing sheet will be active.</param>
        /// <returns>The opened Worksheet Id.</returns>
        public Guid Open(string filename, string sheetName)
        {
            return Open(filename, sheetName, false);
        }

        /// <summary>
        /// Closes the file without saving.
        /// </summary>
        /// <param name="fileName">The filename of the open Worksheet to close</param>
        public void Close(string fileName)
        {
            if (!_installed) return;

            // Paths are turned into full paths because tracked workbooks are matched on their full
            // file name.
            string filename = System.IO.Path.GetFullPath(fileName);
            if (TryGetWorkbookByFilename(filename, out ExcelWorkbook wb))
            {
                wb.Close();
                Remove(wb);
            }
        }

        /// <summary>
        /// Closes the file without saving.
        /// </summary>
        /// <param name="id">The unique ID of the Worksheet to close.</param>
        public void Close(Guid id)
        {
            if (!_installed) return;

            if (TryGetWorkbookById(id, out ExcelWorkbook wb))
            {
                wb.Close();
                Remove(wb);
            }
        }

        /// <summary>
        /// Saves the workbook with the specified guid
        /// </summary>
        /// <param name="id">Guid of the workbook to save.</param>
        public void Save(Guid id)
        {
            if (!_installed) return;

            if (TryGetWorkbookById(id, out ExcelWorkbook wb))
            {
                wb.Save();
            }
        }

        /// <summary>
        /// Ensure that the workbook is closed if the named Workbook
        /// was opened in Excel.
        /// </summary>
        /// <param name="workbook">workbook about to close</param>
        public void AboutToClose(Workbook workbook)
        {
            if (!_installed) return;

            // Excel passes its own FullName here, and that name is compared directly with the
            // stored file names.
            if (TryGetWorkbookByFilename(workbook.FullName, out var wb))
            {
                wb.AboutToClose();
                Remove(wb);
            }
        }

        /// <summary>
        /// Closes Excel without saving the Workbook.
        /// </summary>
        /// <remarks>This method will close any open Workbooks and it will quit Excel 
        /// if there is a connected eCreatedApplication.
        /// </remarks>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Saves the sheet without asking the user.
        /// </summary>
        public void Save()
        {
            if (!_installed)
                return;
            if (ActiveWorkbook == null)
            { throw new NullReferenceException(); }
            ActiveWorkbook.Save();
        }

        /// <summary>
        /// Saves the Workbook as the specified filename.
        /// </summary>
        /// <param name="filename">Filename with optional fully qualified path.  If
        /// the path is not specified, the Workbook is saved in the default directory;
        /// If the workbook has never been saved the My Documents directory is the default.
        /// If the workbook was opened with Open, it saves it in the same directory
        /// the file was opened with.
        /// </param>
        public void SaveAs(String filename)
        {
            if (!_installed)
                return;
            if (ActiveWorkbook == null)
            { throw new NullReferenceException(); }
            // Always saves in the xlXLS format, whatever extension the file name has.
            ActiveWorkbook.SaveAs(filename, enumExcelFileFormat.xlXLS);
        }

        /// <summary> 
        /// This method returns an object of the class ExcelUserControlLocker. 
        /// </summary> 
        /// <returns>The ExcelUserControlLocker</returns>
        public ExcelUserControlLocker LockUserControl()
        {
            return ExcelUserControlLocker.Instance(this);
        }

        /// <summary>
        /// Calculate a macro when given macro name.
        /// </summary>
        /// <param name="macroName">Name of the macro to call.</param>
        public void Calculate(String macroName)
        {
            // Needs an existing connection. Unlike most members here, it does not check _installed
            // first.
            if (_excel == null)
            {
                throw new NullReferenceException();
            }
            // A null or empty macro name recalculates the whole application instead of running a
            // macro.
            if (string.IsNullOrEmpty(macroName))
            {
                _excel.Calculate();
            }
            else
            {
                // Application.Run takes the macro name followed by 30 optional arguments. Each one
                // is passed as Type.Missing so that the macro is called with no arguments.
                _excel.Run(
                    macroName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
        }

        /// <summary>
        /// Recalculates all cell formulas and functions on the current active sheet.
        /// </summary>
        public void CalculateSheet()
        {
            if (_excel == null)
            {
                throw new NullReferenceException();
            }
            if (ActiveWorkbook == null)
            { throw new NullReferenceException(); }
            ActiveWorkbook.ActiveSheet.Calculate();
        }

        /// <summary>
        /// Activates the named sheet from the active Workbook.
        /// </summary>
        /// <param name="sheetName">Name of the sheet to make active.</param>
        public void ActivateSheet(String sheetName)
        {
            if (!_installed)
                return;

            if (ActiveWorkbook != null)
            {
                ActiveWorkbook.ActivateSheet(sheetName);
            }
        }

        /// <summary>
        /// Activates the workbook.
        /// </summary>
        /// <param name="fileName">The filename of the workbook to activate</param>
        /// <returns>True when activated otherwise false.</returns>
        public bool ActivateWorkbook(string fileName)
        {
            if (!_installed) return false;

            // A lost connection is restored before the lookup, so that activation works on a live
            // Excel instance.
            if (ConnectionState == enumExcelConnectionState.eConnectionLost)
            {
                RestoreConnection();
            }

            string filename = System.IO.Path.GetFullPath(fileName);
            if (TryGetWorkbookByFilename(filename, out ExcelWorkbook wb))
            {
                ActivateWorkbook(wb);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Activates the workbook.
        /// </summary>
        /// <param name="id">The Guid of the workbook to activate</param>
        /// <returns>True when activated otherwise false.</returns>
        public bool ActivateWorkbook(Guid id)
        {
            if (!_installed) return false;

            if (ConnectionState == enumExcelConnectionState.eConnectionLost)
            {
                RestoreConnection();
            }

            if (TryGetWorkbookById(id, out ExcelWorkbook wb))
            {
                ActivateWorkbook(wb);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Activates the namedRange when it exists
        /// </summary>
        /// <param name="namedRange">Name of an existing named range.</param>
        /// <returns>True when successful.</returns>
        public bool ActivateNamedRange(String namedRange)
        {
            if (!_installed)
                return false;

            if (ActiveWorkbook == null)
            {
                return false;
            }

            try
            {
                // Goto selects the named range in Excel, and the resulting selection becomes the
                // current range.
                _excel.Goto(namedRange);
                Range r = (Range)_excel.Selection;
                if (_range == null)
                {
                    _range = new ExcelRange();
                }
                _range.Initialize(r);
                return true;
            }
            catch (COMException ex)
            {
                // 800A03EC is reported as a password-protection exception only when the workbook
                // has a password or the active sheet protects its contents. In every other case
                // the original COM error is rethrown.
                if (ExcelModifierHelper.ConvertComExceptionCode(ex.ErrorCode) == "800A03EC")
                {
                    if (ActiveWorkbook.Workbook.HasPassword || ActiveWorkbook.ActiveSheet.ProtectContents)
                    {
                        throw new AccessIsPasswordProtectedException(ActiveWorkbook.Workbook.Name,
                            ActiveWorkbook.ActiveSheet.Name, namedRange, ex);
                    }
                }
                throw;
            }
        }

        /// <summary>
        /// Gets any existing define named ranges that match the key in the active workbook.
        /// </summary>
        /// <param name="key">A string to search for in the named ranges or an empty string to retrieve all definedNames</param>
        /// <param name="limitToFilledRange">When true filters out the names that do not have a filled current region.</param>
        /// <param name="cellCountLimit">When specified filters out the named ranges whose current region has more cells than cellCountLimit.</param>
        /// <param name="returnMatchesOnly">When true returns only the named ranges that match the key. If key is String.Empty, no results are retrieved.</param>
        /// <returns>
        /// A list of ExcelNamedRanges that match all filter.
        /// Returns an empty list if no workbook is active or no results are found.
        /// </returns>
        // ReSharper disable once AnnotateCanBeNullParameter
        public IEnumerable<ExcelNamedRange> GetNamedRanges(string key, bool limitToFilledRange, int? cellCountLimit = null, bool returnMatchesOnly = false)
        {
            if (ActiveWorkbook != null)
            {
                foreach (var item in ActiveWorkbook.GetNamedRanges(key, limitToFilledRange, cellCountLimit,
                    returnMatchesOnly))
                {
                    yield return item;
                }
            }
        }


        /// <summary>
        /// Gets any existing macros in the active workbook.
        /// </summary>
        /// <returns>
        /// A list of Macros.
        /// Returns an empty list if no workbook is active or no results are found.
        /// </returns>
        public IEnumerable<String> GetMacros()
        {
            if (ActiveWorkbook != null)
            {
                foreach (var item in ActiveWorkbook.GetMacroNames())
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Determines if the named workbook already exists in Excel.
        /// </summary>
        /// <param name="name">Filename of the workbook to check.</param>
        /// <returns>True if the file is already open.</returns>
        public bool IsWorkbookAlreadyOpened(string name)
        {
            if (_excel == null)
            {
                return false;
            }

            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (Workbook wb in _excel.Workbooks)
            {
                // The comparison uses the short workbook name, not the full path, so a file with
                // the same name in another folder also counts as open.
                if (string.Equals(wb.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the specified cell range as the current cell range.
        /// </summary>
        /// <param name="iRow">
        /// The first argument passed to the Excel Range property: a cell address
        /// (such as "A1") or a cell.
        /// </param>
        /// <param name="iCol">
        /// The second argument passed to the Excel Range property.
        /// </param>
        /// <returns>For Internal Use Only.</returns>
        public ExcelRange SetCurrentRange(object iRow, object iCol)
        {
            // Returns null instead of throwing when there is no live connection, including a lost
            // one.
            if (ConnectionState != enumExcelConnectionState.eConnected)
            {
                return null;
            }

            if (_excel == null)
            { throw new NullReferenceException(); }

            var range1 = _excel.Range[iRow, iCol];

            if (_range == null)
            {
                _range = new ExcelRange();
            }

            _range.Initialize(range1);
            return _range;
        }

        /// <summary>
        /// This method suspends the user interface until the user has selected a 
        /// range in an already opened Excel work sheet. This method returns a valid 
        /// cell range when a valid range has been selected, or an invalid range 
        /// otherwise. The selection is driven by the event handling of Excel, so 
        /// it is interrupted if the user releases the button outside of the 
        /// Excel frame.
        /// </summary>
        /// <param name="selectionType">The selection type to be used on the sheet. Defines the range to return of one cell, a special cell Excel address, the entire Column, row, the rest of the sheet, or all of the sheet.</param>
        /// <returns>For Internal Use Only.</returns>
        /// <seealso cref="enumExcelSelectionType">enumExcelSelectionType</seealso>
        /// <seealso cref="SetCurrentRange"> SetCurrentRange</seealso>
        public ExcelRange SetCurrentRangeByMouseSelection(enumExcelSelectionType selectionType)
        {
            if (ConnectionState != enumExcelConnectionState.eConnected)
            {
                return null;
            }

            if (_excel == null)
            { throw new NullReferenceException(); }

            // The previous range is disposed before the selection starts, so the user ends up with
            // only the new result, which may be null.
            this.DisposeObject(ref _range);
            var selectionProcess = new ExcelSelectionProcess(this);
            _range = selectionProcess.Select(ActiveWorkbook, selectionType);
            this.DisposeObject(ref selectionProcess);
            return _range;
        }

        /// <summary>
        /// This method initializes the connection to the Excel application on 
        /// the local machine with default behavior. 
        /// </summary>
        public enumExcelConnectionMode SetupConnection(bool bAllowConnectionToRunningExcel)
        {
            return SetupConnection(bAllowConnectionToRunningExcel, null);
        }

        /// <summary>
        /// This method initializes the connection to the Excel application on 
        /// the local machine.<br/>
        /// The fullPathFilename parameter is optional: if specified, connection is made to an
        /// existing user-driven Excel instance when it exists and has opened the file referenced
        /// by the fullpath file name.<br/>
        /// If bAllowConnectionToRunningExcel is false, or no running Excel instance
        /// is found, a new Excel application is created.
        /// </summary>
        public enumExcelConnectionMode SetupConnection(bool bAllowConnectionToRunningExcel, String fullPathFilename)
        {
            if (!_installed)
            { return _connectionMode; }

            // A helper that already holds an application and is not in the not-connected state
            // keeps its current connection. That includes a lost connection that still references
            // an application.
            if (_excel != null && ConnectionState != enumExcelConnectionState.eNotConnected)
            {
                return _connectionMode;
            }

            var state = ConnectionState;

            if (state == enumExcelConnectionState.eNotConnected)
            {
                if (bAllowConnectionToRunningExcel)
                {
                    // Tries to attach to a running Excel, preferably one that already has
                    // fullPathFilename open. The mode depends on whether that instance is visible
                    // to the user.
                    ExcelInstallationUtilities.ExcelIsRunning(fullPathFilename, out _excel);

                    if (_excel != null)
                    {
                        _connectionMode = _excel.Visible
                                              ? enumExcelConnectionMode.eVisibleUserApplication
                                              : enumExcelConnectionMode.eInvisibleUserApplication;
                        state = enumExcelConnectionState.eConnected;
                    }
                }
            }

            if (state == enumExcelConnectionState.eNotConnected)
            {
                _excel = CreateExcelApplication();
                _connectionMode = enumExcelConnectionMode.eCreatedApplication;
                state = enumExcelConnectionState.eConnected;
            }

            if (_excel != null)
            {
                try
                {
                    // Version is read first because it is the first call that fails when the
                    // language pack is missing. Error 80028018 is reported as a dedicated
                    // exception.
                    _version = _excel.Version;
                }
                catch(COMException ex)
                {
                    if (ExcelModifierHelper.ConvertComExceptionCode(ex.ErrorCode) == "80028018")
                    {
                        throw new OfficeMultilingualUserInterfacePackNotInstalledException("Can't retrieve value of the Version property.", ex);
                    }
                    throw;
                }
                // The process is watched before the state changes to connected, so that an exit
                // from this point on is reported as a lost connection.
                MonitorExcelProcess();
                ConnectionState = state;
                _decimalSeparator = (string)_excel.get_International(XlApplicationInternational.xlDecimalSeparator);

                ExcelModifierHelper.ModifyExcelObjectModel(new ExcelModifierHelper.ExcelObjectModelModifier(InitializeExcelProperties));

                // The handler created with true reacts to any workbook closing, so that workbooks
                // the user closes in Excel are dropped from the tracked list.
                _anyWorkbookCloseHandler = new ApplicationWorkbookBeforeClose(_excel, true);
                _anyWorkbookCloseHandler.WorkbookAboutToClose += anyWorkbookCloseHandler_WorkbookAboutToClose;
                _workbookActivateHandler = new ApplicationWorkbookActivate(_excel);
            }

            return _connectionMode;
        }

        /// <summary>
        /// This method initializes the connection to the Excel application on 
        /// the local machine that has
        /// been already used in the past; calling this method is useful to 
        /// perform a reconnection after possible connection breaks. 
        /// If the connection was lost, this method creates a new Excel
        /// application or connects to the active one, depending on the
        /// previous connection mode.
        /// </summary>
        public bool RestoreConnection()
        {
            if (!_installed)
            { return false; }

            if (ConnectionState == enumExcelConnectionState.eConnected && _excel != null)
            {
                return true;
            }

            if (ConnectionState == enumExcelConnectionState.eNotConnected && _excel == null)
            {
                return false;
            }

            // The stored _excel may refer to a dead process, so it is cleared before a new
            // application is acquired.
            if (ConnectionState == enumExcelConnectionState.eConnectionLost)
            {
                _excel = null;
                // A created application is recreated. A user application is reattached through the
                // active Excel instance instead.
                if (_connectionMode == enumExcelConnectionMode.eCreatedApplication)
                {
                    _excel = CreateExcelApplication();
                }
                else
                {
                    // try to activate the Excel application used previously
                    _excel = ExcelInstallationUtilities.GetActiveExcelApplication();
                }
                if (_excel == null)
                {
                    return false;
                }

                ConnectionState = enumExcelConnectionState.eConnected;
                MonitorExcelProcess();

                ExcelModifierHelper.ModifyExcelObjectModel(new ExcelModifierHelper.ExcelObjectModelModifier(InitializeExcelProperties));
                // The old handlers still point at the previous application, so they are dropped
                // before new ones are attached to the new application.
                DisposeEventHandlers();

                _anyWorkbookCloseHandler = new ApplicationWorkbookBeforeClose(_excel, true);
                _anyWorkbookCloseHandler.WorkbookAboutToClose += anyWorkbookCloseHandler_WorkbookAboutToClose;
                _workbookActivateHandler = new ApplicationWorkbookActivate(_excel);
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Gets the ExcelWorkbook from <see cref="_workbooks"/> matching the guid given.
        /// </summary>
        /// <param name="id">The Guid to get the Workbook.</param>
        /// <param name="wkbk">The Workbook if it was found; otherwise null</param>
        /// <returns>True if the match; otherwise false</returns>
        public bool TryGetWorkbookById(Guid id, out ExcelWorkbook wkbk)
        {
            // The active workbook is checked first because it may be found faster than by scanning
            // the list.
            if (ActiveWorkbook != null && ActiveWorkbook.ID == id)
            {
                wkbk = ActiveWorkbook;
                return true;
            }

            foreach (var wb in _workbooks)
            {
                if (wb.ID == id)
                {
                    wkbk = wb;
                    return true;
                }
            }
            wkbk = null;

            return false;
        }

        #endregion

        /// <summary>
        /// Starts a hidden Excel process in automation mode on a temporary csv file,
        /// and retrieves its Application object through that file.
        /// </summary>
        /// <returns>Returns the created Application.</returns>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private Application CreateExcelApplication()
        {
            Application excel = null;
            string pathToExcel = ExcelInstallationUtilities.GetExcelApplicationPath();
            if (!string.IsNullOrEmpty(pathToExcel))
            {
                // ReSharper disable once AssignNullToNotNullAttribute
                var fakePath = System.IO.Path.Combine(TemporaryDirectoryPath, $"dummycsv{Process.GetCurrentProcess().Id}.csv");
                var fakeFile = new FileInfo(fakePath);
                if (!fakeFile.Exists)
                {
                    using (var sw = fakeFile.CreateText())
                    {
                        // Writes a single empty line so that the file exists on disk for Excel to
                        // open.
                        sw.WriteLine();
                    }
                    fakeFile.Refresh();
                }

                Exception toThrow = null;

                try
                {
                    var psi = new ProcessStartInfo
                    {
                        FileName = pathToExcel
                    };
                    var sb = new StringBuilder();
                    // /e starts Excel without its start screen and /automation starts it in
                    // automation mode. The csv path is quoted so that paths containing spaces
                    // reach Excel as one argument.
                    sb.AppendFormat("/e /automation \"{0}\"", fakePath);
                    psi.Arguments = sb.ToString();
                    psi.CreateNoWindow = true;
                    psi.WindowStyle = ProcessWindowStyle.Hidden;
                    _process = Process.Start(psi);
                    // The wait is capped at 1.5 seconds; the polling loop below covers the rest of
                    // the startup time.
                    _process.WaitForInputIdle(1500);
                    Workbook proper = null;
                    if (!_process.HasExited)
                    {
                        int numberOfRetries = 0;

                        // Polls the running object table once a second for up to 20 tries, about
                        // 20 seconds in all, until a workbook whose FullName equals the temporary
                        // csv path appears. That workbook is the only way to reach the Application
                        // object of the process started here.
                        do
                        {
                            // we need to wait for the workbook to be created
                            try
                            {
                                foreach (Workbook newWb in ExcelInstallationUtilities.GetRunningExcelObjects<Workbook>())
                                {
                                    // ReSharper disable once AssignNullToNotNullAttribute
                                    // ReSharper disable once PossibleNullReferenceException
                                    if (newWb.FullName == fakePath)
                                    {
                                        proper = newWb;
                                        break;
                                    }
                                    Marshal.ReleaseComObject(newWb);
                                }
                            }
                            catch (COMException ex)
                            {
                                // 8001010A ends this polling attempt without recording an error, so
                                // a busy Excel is polled again after the usual wait.
                                // 80028018 is turned into the language pack exception, and any
                                // other code is rethrown after the temporary file is removed.
                                switch (ExcelModifierHelper.ConvertComExceptionCode(ex.ErrorCode))
                                {
                                    case "8001010A":
                                        // message filtered
                                        break;
                                    case "80028018":
                                        toThrow = new OfficeMultilingualUserInterfacePackNotInstalledException("Can't retrieve value of the FullName property.", ex);
                                        break;
                                    default:
                                        toThrow = ex;
                                        break;
                                }
                                // Any other COM failure stops the retry loop at once instead of
                                // sleeping and trying again.
                                if (toThrow != null)
                                {
                                    break;
                                }
                            }

                            if (proper == null)
                            {
                                Thread.Sleep(1000);
                                numberOfRetries++;
                            }
                        } while (numberOfRetries < 20 && proper == null);
                    }

                    if (proper != null)
                    {
                        // The Application is taken from the temporary workbook before that
                        // workbook is closed, because after Close the workbook can no longer be
                        // used to reach it.
                        excel = proper.Application;
                        excel.UserControl = false;
                        proper.Close(false);
                        // Closes any other workbook Excel may have opened at startup, so the
                        // created instance starts with no open workbooks.
                        excel.Workbooks.Close();
                        this.DisposeObject(ref proper);

                        // clearing the recent files
                        foreach (RecentFile rf in excel.RecentFiles)
                        {
                            if (rf.Path == fakePath)
                            {
                                rf.Delete();
                                break;
                            }
                        }
                        // Forces release of the COM wrappers dropped above so that Excel is not
                        // kept alive by references that are still waiting for collection.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    else
                    {
                        // No matching workbook was found within the retry window, so the started
                        // process is killed and null is returned.
                        _process.Kill();
                        _process = null;
                    }
                }
                catch (Exception ex)
                {
                    toThrow = ex;
                    // Reading HasExited on a null process throws inside the try, and the finally
                    // still clears _process.
                    try
                    {
                        // ReSharper disable once PolymorphicFieldLikeAccessInInstanceConstructor
                        if (_process.HasExited)
                        {
                            // ReSharper disable once PolymorphicFieldLikeAccessInInstanceConstructor
                            var errorCode = _process.ExitCode;
                        }
                        else
                        {
                            _process.Kill();
                        }
                    }
                    finally
                    {
                        _process = null;
                    }
                }
                finally
                {
                    // The temporary csv is deleted whether or not startup worked. A file that is
                    // locked or not allowed to be deleted is left in place without failing the
                    // connection.
                    try
                    {
                        fakeFile.Delete();
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }

                // The COM error is rethrown only after cleanup, so the caller sees it without a
                // leftover temporary file.
                if (toThrow != null)
                {
                    throw toThrow;
                }
            }

            return excel;
        }

        private bool TryGetWorkbookByFilename(String filename, out ExcelWorkbook wkbk)
        {
            if (ActiveWorkbook != null && string.Equals(ActiveWorkbook.Filename, filename, StringComparison.OrdinalIgnoreCase))
            {
                wkbk = ActiveWorkbook;
                return true;
            }

            foreach (ExcelWorkbook wb in _workbooks)
            {
                if (string.Equals(wb.Filename, filename, StringComparison.OrdinalIgnoreCase))
                {
                    wkbk = wb;
                    return true;
                }
            }
            wkbk = null;

            return false;
        }

        private void DisposeObjects()
        {
            this.DisposeObject(ref _range);

            foreach (var wb in _workbooks)
            {
                ExcelWorkbook pWb = wb;
                pWb.SheetHasChanged -= WorkbookSheetHasChanged;
                this.DisposeObject(ref pWb);
            }

            _workbooks.Clear();
            ActiveWorkbook = null;
        }

        private void DisposeEventHandlers()
        {
            this.DisposeObject(ref _lockWorkbookCloseHandler);

            if (_anyWorkbookCloseHandler != null)
            {
                _anyWorkbookCloseHandler.WorkbookAboutToClose -= anyWorkbookCloseHandler_WorkbookAboutToClose;
                this.DisposeObject(ref _anyWorkbookCloseHandler);
            }

            if (_workbookActivateHandler != null)
            {
                _workbookActivateHandler.WorkbookActivate -= workbookActivateHandler_WorkbookActivate;
                this.DisposeObject(ref _workbookActivateHandler);
            }
        }


        private void MonitorExcelProcess()
        {
            // For a user-started Excel the process is found through the owner of the application's
            // main window. If that lookup fails, _process stays null and the next line throws.
            if (_process == null)
            {
                var processId = 0;
                var r = NativeMethods.GetWindowThreadProcessId(new IntPtr(_excel.Hwnd), out processId);
                if (r > 0)
                {
                    _process = Process.GetProcessById(processId);
                }
            }

            // Without EnableRaisingEvents, Process never raises Exited, and a lost connection
            // would go unnoticed.
            _process.EnableRaisingEvents = true;
            _process.Exited += ProcessExited;
        }


        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    if (_process != null)
                    {
                        _process.Exited -= ProcessExited;
                    }

                    DisposeEventHandlers();

                    // If Excel has already exited, its COM object is simply dropped. No call is
                    // made on a dead server.
                    if (_process != null && _process.HasExited)
                    {
                        _excel = null;
                    }
                    else if (ConnectionState == enumExcelConnectionState.eConnected && _excel != null)
                    {
                        DisposeObjects();

                        // A user instance under user control is made interactive and visible
                        // again, not quit, so the user keeps their Excel.
                        if (_excel.UserControl && _connectionMode != enumExcelConnectionMode.eCreatedApplication)
                        {
                            _excel.Interactive = true;
                            _excel.Visible = true;
                        }
                        else if (_connectionMode == enumExcelConnectionMode.eCreatedApplication)
                        {
                            try
                            {
                                // Workbooks are closed without being allowed to block the exit.
                                // Quit runs in the finally, so a created instance is ended even
                                // when closing fails.
                                _excel.Workbooks.Close();
                            }
                            catch (Exception)
                            {
                            }
                            finally
                            {
                                _excel.Quit();
                            }
                        }

                        this.DisposeObject(ref _excel);
                        ConnectionState = enumExcelConnectionState.eNotConnected;
                    }
                }
                finally
                {
                    // Marked as disposed even if cleanup throws, so Dispose never runs twice. Open
                    // resets this flag to false so that the helper can be used again.
                    _process = null;
                    _disposed = true;
                    base.Dispose(disposing);
                }
            }
        }

        private void ProcessExited(object sender, EventArgs e)
        {
            // The state changes and cleanup happen under the same lock as the ConnectionState
            // getter. ExcelHasExited is raised only after the lock is released.
            lock (this._stateSynchro)
            {
                Console.WriteLine(@"EXCEL process ID {0} has exited!", _process.Id);
                ConnectionState = enumExcelConnectionState.eConnectionLost;
                DisposeEventHandlers();
                DisposeObjects();
                _excel = null;
                // Unlocking restores interaction and alerts only if an application is present.
                // With _excel already null, it simply clears the lock state and propagates it to
                // the workbooks.
                UserControlLocked = false;
                _process = null;
            }

            var handler = ExcelHasExited;
            handler?.Invoke(this, System.EventArgs.Empty);
        }

        private void anyWorkbookCloseHandler_WorkbookAboutToClose(object sender, EventArgs e)
        {
            var eventArgs = e as AppWorkbookEventArgs;
            if (e != null)
            {
                AboutToClose(eventArgs.Workbook);
            }
        }

        private void workbookActivateHandler_WorkbookActivate(object sender, EventArgs e)
        {
            var eventArgs = e as AppWorkbookEventArgs;

            var wb = eventArgs.Workbook;
            // Ignores activation of the workbook that is already active. Activating an untracked
            // workbook clears ActiveWorkbook.
            if (ActiveWorkbook != null && ActiveWorkbook.Workbook == wb)
            {
                return;
            }
            if (TryGetWorkbookByFilename(wb.FullName, out ExcelWorkbook wkbk))
            {
                ActiveWorkbook = wkbk;
            }
            else
            {
                ActiveWorkbook = null;
            }
        }

        private void WorkbookSheetHasChanged(object sender, EventArgs e)
        {
            // Change notifications are suppressed while user control is locked, and also when
            // nobody is subscribed, to avoid building range wrappers that no one would use.
            if (WorkbookHasChanged == null || _lockedWhileCalculating)
            { return; }

            if (!(e is WorkbookSheetChangedArgs arg))
                return;

            WorkbookHasChangedEventArgs workbookHasChangedEventArgs;

            if (arg.Range != null)
            {
                var sarg = new ExcelRange();
                sarg.Initialize(arg.Range);
                workbookHasChangedEventArgs = new WorkbookHasChangedEventArgs(arg.Workbook.ID, sarg);
            }
            else
            {
                workbookHasChangedEventArgs = new WorkbookHasChangedEventArgs(arg.Workbook.ID);
            }

            // The range wrapper made for the event is disposed once the handlers return, so
            // subscribers must not keep it.
            var handler = WorkbookHasChanged;
            handler?.Invoke(this, workbookHasChangedEventArgs);
            var range = workbookHasChangedEventArgs.Range;
            this.DisposeObject(ref range);
        }

        private void ActivateWorkbook(ExcelWorkbook wkbk)
        {
            // The activate handler is detached while the helper activates the workbook itself, so
            // its own Activate call does not come back and reset ActiveWorkbook.
            if (ActiveWorkbook != wkbk)
            {
                // ReSharper disable once InconsistentlySynchronizedField
                _workbookActivateHandler.WorkbookActivate -= workbookActivateHandler_WorkbookActivate;
                ActiveWorkbook = wkbk;
                ActiveWorkbook.Activate();
                _workbookActivateHandler.WorkbookActivate += workbookActivateHandler_WorkbookActivate;
            }

        }


        private void InitializeExcelProperties()
        {
            _excel.ScreenUpdating = true;
            _excel.ErrorCheckingOptions.EvaluateToError = true;
            _excel.ErrorCheckingOptions.EmptyCellReferences = true;
        }

        private void Remove(ExcelWorkbook workbook)
        {
            // Removing the active workbook also drops the current range, because that range
            // belonged to the workbook.
            if (workbook == ActiveWorkbook)
            {
                this.DisposeObject(ref _range);
                ActiveWorkbook = null;
            }
            workbook.SheetHasChanged -= WorkbookSheetHasChanged;
            _workbooks.Remove(workbook);
        }

        private Guid Open(string filename, string sheetName, bool requiresReadWrite)
        {
            var textPath = System.IO.Path.GetFullPath(filename);

            if (_installed)
            {
                // The activate handler stays detached while the workbook is opened, so Excel's
                // activation of the new workbook cannot replace ActiveWorkbook halfway through. It
                // is attached again only when a workbook results.
                if (_workbookActivateHandler != null)
                {
                    _workbookActivateHandler.WorkbookActivate -= workbookActivateHandler_WorkbookActivate;
                }

                if (ConnectionState == enumExcelConnectionState.eConnectionLost)
                {
                    RestoreConnection();
                }

                if (ConnectionState == enumExcelConnectionState.eNotConnected)
                {
                    // If possible, attaches to a running Excel that already has this file open.
                    SetupConnection(true, textPath);
                }

                try
                {
                    if (TryGetWorkbookByFilename(textPath, out ExcelWorkbook wkbk))
                    {
                        ActiveWorkbook = wkbk;
                        ActiveWorkbook.ActivateSheet(sheetName);
                    }
                    else if (_excel != null)
                    {
                        ActiveWorkbook = new ExcelWorkbook();
                        try
                        {
                            ActiveWorkbook.Initialize(textPath, sheetName, _excel);
                        }
                        catch (WorkbookHasNoWorksheetDefinedException)
                        {
                            // A workbook without worksheets is closed and removed before the
                            // exception reaches the caller. Close finds it because it is the
                            // active workbook, even though it is not yet in _workbooks.
                            Close(ActiveWorkbook.ID);
                            throw;
                        }

                        ActiveWorkbook.SheetHasChanged += WorkbookSheetHasChanged;
                        _workbooks.Add(ActiveWorkbook);

                        // A read-write request that got a read-only workbook closes it again. If
                        // VBE is not installed, that exception is raised instead of the read-only
                        // one.
                        if (requiresReadWrite && ActiveWorkbook.Workbook.ReadOnly)
                        {
                            Close(ActiveWorkbook.ID);
                            if (!(ExcelInstallationUtilities.IsVbeInstalled))
                            {
                                throw new VisualBasicforApplicationsIsNotInstalledException();
                            }
                            throw new WorkbookIsReadOnlyException("The Workbook " + textPath + " is in Read-Only mode: cannot open it for read-write operations.", textPath);
                        }
                    }
                }
                catch (Exception o)
                {
                    if (o is COMException)
                    {
                        Console.WriteLine(o.ToString());
                    }
                    if (_workbookActivateHandler != null)
                    {
                        _workbookActivateHandler.WorkbookActivate += workbookActivateHandler_WorkbookActivate;
                    }
                    throw;
                }
                _disposed = false;


            }

            if (ActiveWorkbook != null)
            {
                _workbookActivateHandler.WorkbookActivate += workbookActivateHandler_WorkbookActivate;
                return ActiveWorkbook.ID;
            }
            else
            {
                // An empty Guid means no workbook is open, for example when Excel is not installed
                // or could not be started.
                return default(Guid);
            }
        }

        /// <summary>
        /// This method is used to keep the application user interface responsive while awaiting.  
        /// </summary>
        public static void DoEvents()
        {
            // Processes the pending Windows messages on the calling thread, so the UI stays
            // responsive while the caller waits in a loop.
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
