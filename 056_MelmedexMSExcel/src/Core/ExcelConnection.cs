/*
 * Wraps one ExcelHelper behind a singleton and maps project file references to the workbook IDs
 * the helper returns when it opens files. Most public operations first call RestoreIfExcelExited,
 * which reopens the last active workbook when the helper reports a restarted connection. They then
 * act through the Helper property, which builds the helper on first use. Helper exceptions are
 * rethrown as UserReadableFailureException with prepared messages: a missing language pack,
 * missing VBA, a read-only workbook, a waiting dialog or a protected sheet. Helper events clear
 * the file map when Excel exits and mark the matching file data object out of date when a workbook
 * changes, using the context stored by SetCallbackContext.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Units;

using Melmedex.MSExcel.ExcelDriver;
using Melmedex.MSExcel.Generic;
using Melviren.MSExcel.ExcelDriver;
using Melmedex.MSExcel.DataModel;

using Melmedex.Utilities;

namespace Melmedex.MSExcel.Core
{
    /// <summary>
    /// Manipulates an Excel application instance.
    /// </summary>
    public sealed partial class ExcelConnection: Singleton<ExcelConnection>, IDisposable
    {
        /// <summary>
        /// Shared lock that keeps helper creation in the Helper getter and teardown in Dispose from
        /// interleaving.
        /// </summary>
        private static readonly object Synchro = new object();

        /// <summary>
        /// Gets if a Microsoft Office Excel application version (minimum 2007) has been installed on the current computer.
        /// </summary>
        public bool Installed { get; private set; }

        /// <summary>
        /// Gets if the installed Microsoft Office Excel application version is supported.
        /// </summary>
        public bool Supported { get; private set; }

        /// <summary>
        /// Maps each opened project file reference to the workbook ID returned by OpenReadWrite.
        /// Open, ActivateWorkbook and RestoreIfExcelExited add entries and Close removes one; the
        /// whole map is cleared when Excel exits and on Dispose.
        /// </summary>
        private readonly Dictionary<DataReference, Guid> _files;
        /// <summary>
        /// Reference and path of the last workbook made active. RestoreIfExcelExited reopens this
        /// path after a restart, and both values are reset together when reactivation fails.
        /// </summary>
        private DataReference _activeWorkbookFileRef;
        private string _activeWorkbookFileLocation;
        /// <summary>
        /// Context used by HelperWorkbookHasChanged to bind file data objects; only the first one
        /// given to SetCallbackContext is kept, and it is disposed by Dispose.
        /// </summary>
        private IFullContext _callbackContext;
        private readonly string _multilingualUserInterfacePackNotInstalledMessage;
        private readonly string _fileAlreadyInUseInExcelMessage;
        private readonly string _visualBasicforApplicationsIsNotInstalledMessage;
        private readonly string _userActionIsRequestedMessage;
        /// <summary>
        /// Held here so it can be copied onto the helper when the helper is created or when the
        /// path changes later.
        /// </summary>
        private string _temporaryDirectoryPath;
        /// <summary>
        /// Cleared once the unsupported-version notice has been published, so later Helper accesses
        /// do not publish it again.
        /// </summary>
        private bool _publishOfficeUnsupportedMessage = true;
        /// <summary>
        /// Versions accepted by the Supported check; any other detected version makes the Helper
        /// getter publish an informational notice.
        /// </summary>
        private readonly List<MicrosoftOfficeVersion> _supportedVersions = new List<MicrosoftOfficeVersion>(
            new[] {
                MicrosoftOfficeVersion.OfficeExcel2007,
                MicrosoftOfficeVersion.OfficeExcel2010,
                MicrosoftOfficeVersion.OfficeExcel2013,
                MicrosoftOfficeVersion.OfficeExcel2016
            });

        private ExcelConnection()
            : base()
        {
            _files = new Dictionary<DataReference, Guid>();
            _activeWorkbookFileRef = null;
            _activeWorkbookFileLocation = string.Empty;

            // On Unix no Excel lookup is attempted, so both flags stay false.
            if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                Installed = false;
                Supported = false;
            }
            else
            {
                Installed = ExcelInstallationUtilities.Installed;
                Supported = _supportedVersions.Contains(ExcelInstallationUtilities.CurrentVersion);
            }

            // These four messages are formatted once here and reused by every catch block that
            // translates the matching helper exception.
            _multilingualUserInterfacePackNotInstalledMessage = Message.Format(
                "You are running an English version of Microsoft Office Excel.\nHowever, the regional settings for the computer are configured for a non-English language.\nThe language pack for the configured language is not found.\nTo fix the current situation, you can save your project and exit from Workbench, install the Multilingual User Interface Pack for your version of Microsoft Office and then re-open the saved project.");
            _fileAlreadyInUseInExcelMessage = Message.Format(
                "The file is already opened in Excel and cannot be modified by Workbench. Please close the file or the Excel application and try again.");
            _visualBasicforApplicationsIsNotInstalledMessage = Message.Format(
                "Visual Basic for Applications is not found on your computer. If the Excel file contains Visual Basic macros, you can save your project and exit from Workbench, install the Visual Basic for Applications program for your version of Microsoft Office and then re-open the saved project.");
            _userActionIsRequestedMessage = Message.Format(
                "The Microsoft Office Excel application is waiting for an input from the user. Please close all the dialog boxes before retrying the operation.");
        }

        #region Standard Operations

        /// <summary>
        /// Creates the helper on first use and subscribes to its exit, workbook-change and
        /// connection-state events, which Dispose later unsubscribes.
        /// </summary>
        private ExcelHelper Helper
        {
            get
            {
                if (_helper == null)
                {
                    // The null check is repeated inside the lock, so two threads racing here
                    // build only one helper.
                    lock (Synchro)
                    {
                        if (_helper == null)
                        {
                            _helper = new ExcelHelper();
                            _helper.ExcelHasExited += HelperExcelHasExited;
                            _helper.WorkbookHasChanged += HelperWorkbookHasChanged;
                            _helper.ConnectionStateHasChanged += HelperConnectionStateHasChanged;
                        }
                    }
                    // Runs only when the outer check found no helper. A path set after that
                    // reaches the helper through SetTemporaryDirectoryPath instead.
                    _helper.TemporaryDirectoryPath = _temporaryDirectoryPath;
                }

                // Publishes the unsupported-version notice at most once, and only when a current
                // context is available. Without a context the flag stays set, so the notice is
                // tried again on the next access.
                if (!Supported && _publishOfficeUnsupportedMessage && CurrentContext.IsAvailable)
                {
                    var publishedMessage = Message.Format("The installed Microsoft Office Excel application is not supported. You may encounter some issues while using the Microsoft Office Excel system. Look at the Help for the list of supported Microsoft Office Excel releases.");
                    CurrentContext.EventManager.PublishAndWait(new StandardMessageEvent(MessageType.Info, "ExcelNotSupported", typeof(ExcelConnection).Name, publishedMessage, null));
                    _publishOfficeUnsupportedMessage = false;
                }

                return _helper;
            }
        }
        private ExcelHelper _helper;

        /// <summary>
        /// Reads the backing field rather than Helper, so asking for the version never creates a
        /// helper or publishes the notice; it is empty until the helper exists.
        /// </summary>
        public string ExcelVersion
        {
            get { return _helper != null ? _helper.Version : string.Empty; }
        }

        /// <summary>
        /// Reports NotInitialized until the first Helper access has built the helper.
        /// </summary>
        public enumExcelConnectionState ExcelStatus
        {
            get { return _helper != null ? _helper.ConnectionState : enumExcelConnectionState.NotInitialized; }
        }

        /// <summary>
        /// Keeps the first context it receives. Any later non-null context is disposed at once, so
        /// the caller gives up ownership of the argument in every case.
        /// </summary>
        public void SetCallbackContext(IFullContext context)
        {
            if (_callbackContext == null)
            {
                _callbackContext = context;
            }
            else if (context != null)
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// Stores the path for a helper created later and forwards it at once to an existing one.
        /// </summary>
        public void SetTemporaryDirectoryPath(string value)
        {
            _temporaryDirectoryPath = value;
            if (_helper != null)
            {
                _helper.TemporaryDirectoryPath = value;
            }
        }

        /// <summary>
        /// Returns null instead of selecting when no workbook is active after the restart check.
        /// </summary>
        private ExcelRange SelectCells(string address)
        {
            RestoreIfExcelExited();

            if (Helper.ActiveWorkbook == null)
                return null;

            return Helper.SetCurrentRange(address, Type.Missing);
        }

        /// <summary>
        /// Takes the same steps as SelectCells: the restart check, null when no workbook is active,
        /// then setting the current range by address.
        /// </summary>
        private ExcelRange SelectSingleCell(string address)
        {
            RestoreIfExcelExited();

            if (Helper.ActiveWorkbook == null)
                return null;

            return Helper.SetCurrentRange(address, Type.Missing);
        }

        /// <summary>
        /// Writes only the numeric value of the quantity and leaves any unit cell untouched.
        /// Nothing is written when the named range cannot be activated.
        /// </summary>
        public void QuantityToNamedRange(Quantity quant, string namedRange)
        {
            bool hasNamedRange = ActivateByNamedRange(namedRange);

            if (hasNamedRange)
            {
                try
                {
                    // A one-cell range takes the value directly. For a larger range the first
                    // value decides the layout: for example, 12.5 parses, so cell (1, 1) is
                    // written; "mm" does not, so cell (2, 1) is written.
                    if (Helper.CurrentRange.NumberOfCells == 1)
                    {
                        Helper.CurrentRange.Values = quant.Value;
                    }
                    else
                    {
                        var values = Helper.CurrentRange.AllValues;
                        // Converted and parsed with the invariant culture, so a stored 1.5 becomes
                        // "1.5" and parses back as a number under any regional setting.
                        string value0 = Convert.ToString(values[0], CultureInfo.InvariantCulture);

                        double value;
                        if (double.TryParse(value0, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out value))
                        {
                            // Layout in two lines (Value and Unit)
                            Helper.CurrentRange.GetCell(1, 1).Values = quant.Value;
                        }
                        else
                        {
                            // Layout in two columns (Value and Unit)
                            Helper.CurrentRange.GetCell(2, 1).Values = quant.Value;
                        }
                    }
                }
                catch (AccessIsPasswordProtectedException ex)
                {
                    // A protected sheet becomes a user-readable failure that names the range,
                    // sheet and workbook.
                    var message = PasswordProtectedMessage(namedRange, ex);
                    throw new UserReadableFailureException(message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Catches every exception, including the user-readable ones raised by
        /// ActivateByNamedRange, and reports it as false with a null quantity.
        /// </summary>
        public bool NamedRangeToQuantity(string namedRange, out Quantity quant)
        {
            try
            {
                bool hasNamedRange = ActivateByNamedRange(namedRange);
                // True can still come with a null quantity, when the range is found but its text
                // does not parse as a number.
                quant = hasNamedRange ? CurrentRangeToQuantity() : null;
                return hasNamedRange;
            }
            catch (Exception)
            {
                quant = null;
                return false;
            }
        }

        /// <summary>
        /// Reads the current range as a value and a unit. A single cell yields its number with a
        /// null unit, and blank text gives 0. Text that should be a number but does not parse
        /// returns null.
        /// </summary>
        public Quantity CurrentRangeToQuantity()
        {
            double value = 0;
            string unit = null;

            if (Helper.CurrentRange.NumberOfCells == 1)
            {
                string s = Helper.CurrentRangeValue;
                if (!string.IsNullOrWhiteSpace(s) && !double.TryParse(s, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out value))
                    return null;
            }
            else
            {
                // Only the first two entries are read. If the first parses (12.5 then "mm"), it is
                // the value and the second is the unit. Otherwise ("mm" then 12.5) the first is
                // the unit and the second the value, and a blank second value gives 0.
                var values = Helper.CurrentRange.AllValues;
                string value0 = Convert.ToString(values[0], CultureInfo.InvariantCulture);
                if (double.TryParse(value0, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out value))
                {
                    // Layout in two lines (Value and Unit)
                    unit = Convert.ToString(values[1], CultureInfo.InvariantCulture);
                }
                else
                {
                    // Layout in two columns (Value and Unit)
                    unit = value0;

                    string value1 = Convert.ToString(values[1], CultureInfo.InvariantCulture);
                    if (!string.IsNullOrWhiteSpace(value1))
                    {
                        if (!double.TryParse(value1, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out value))
                            return null;
                    }
                }
            }

            return new Quantity(value, unit);
        }

        /// <summary>
        /// Returns true for any code other than NoError. The message is empty for codes that
        /// RangeErrorMessage does not describe, so true can come with an empty message.
        /// </summary>
        public bool CurrentRangeHasError(out string errorMessage)
        {
            try
            {
                var rangeErrorCode = Helper.CurrentRangeErrorCode;
                errorMessage = RangeErrorMessage(rangeErrorCode, Helper.CurrentRangeAddress);
                return rangeErrorCode != enumExcelRangeErrorCode.NoError;
            }
            catch (AccessIsPasswordProtectedException ex)
            {
                // A protected sheet is reported at warning level rather than as an error.
                throw new UserReadableFailureException(Message.Format(
                    "It's not possible to retrieve the error status for the range {0} of the sheet {1} in the workbook {2} because the sheet is protected.",
                    ex.RangeAddress, ex.WorkSheetName, ex.WorkBookName), ex)
                    .SetMessageType(MessageType.Warning).OverrideVisibility(MessageType.Warning);
            }
        }

        private static string RangeErrorMessage(enumExcelRangeErrorCode code, string address)
        {
            switch (code)
            {
                case enumExcelRangeErrorCode.ReferenceToEmpty:
                    return Message.Format(
                        "Cell {0} contains formula that refers to empty cells.", address);
                case enumExcelRangeErrorCode.ErrorEvaluatingFormula:
                    return Message.Format(
                        "Cell {0} contains formula evaluating to an error.", address);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Does nothing for a reference that was never opened. The entry is removed only after the
        /// helper has closed the workbook, so a failing close leaves it in the map.
        /// </summary>
        public void Close(DataReference fileRef)
        {
            try
            {
                if (_files.TryGetValue(fileRef, out var id))
                {
                    Helper.Close(id);
                    _files.Remove(fileRef);
                }
            }
            catch (ExcelApplicationNeedsUserActionException e)
            {
                throw new UserReadableFailureException(_userActionIsRequestedMessage, e.InnerException);
            }
        }

        /// <summary>
        /// Opens the file and makes it active only when the reference is not mapped yet. An already
        /// mapped reference leaves the active workbook unchanged, even if fileName differs.
        /// </summary>
        public void Open(DataReference fileRef, string fileName)
        {
            try
            {
                RestoreIfExcelExited();

                if (!_files.TryGetValue(fileRef, out _))
                {
                    _files.Add(fileRef, Helper.OpenReadWrite(fileName));
                    _activeWorkbookFileRef = fileRef;
                    _activeWorkbookFileLocation = fileName;
                }
            }
            catch (OfficeMultilingualUserInterfacePackNotInstalledException e)
            {
                throw new UserReadableFailureException(_multilingualUserInterfacePackNotInstalledMessage, e.InnerException);
            }
            catch (VisualBasicforApplicationsIsNotInstalledException e)
            {
                throw new UserReadableFailureException(_visualBasicforApplicationsIsNotInstalledMessage, e.InnerException);
            }
            catch (WorkbookIsReadOnlyException e)
            {
                throw new UserReadableFailureException(_fileAlreadyInUseInExcelMessage, e.InnerException);
            }
            catch (ExcelApplicationNeedsUserActionException e)
            {
                throw new UserReadableFailureException(_userActionIsRequestedMessage, e.InnerException);
            }
        }

        public bool ActivateWorkbook(IQueryContext context, DataReference fileRef)
        {
            try
            {
                // Resolves the path in two queries: the reference's FileReference property, then
                // that entity's Location.
                var externalFileRef = (DataReference)GetEntityPropertyQuery.InvokeAndWait(context, fileRef, "FileReference");
                var file = (string)GetEntityPropertyQuery.InvokeAndWait(context, externalFileRef, "Location");

                // An unmapped reference is opened here first, so the activation check below always
                // has an ID to test.
                if (!_files.TryGetValue(fileRef, out var id))
                {
                    id = Helper.OpenReadWrite(file);
                    _files.Add(fileRef, id);
                }

                // Verify if the Excel file ID is registered in Excel
                if ((Helper.ActiveWorkbookID == id) || Helper.ActivateWorkbook(id))
                {
                    _activeWorkbookFileRef = fileRef;
                    _activeWorkbookFileLocation = file;
                }
                else
                {
                    // Try once more: Excel might have restarted in the meantime
                    var newId = Helper.OpenReadWrite(file);

                    // Update the list of opened files with the new ID
                    _files.Remove(fileRef);
                    // Added after the old entry was removed, because Dictionary.Add throws for a
                    // key that is still present.
                    _files.Add(fileRef, newId);

                    // The Excel file should be available this time.
                    _activeWorkbookFileRef = fileRef;
                    _activeWorkbookFileLocation = file;
                }

                // Both branches above have just assigned fileRef, so this is true whenever the
                // method returns normally; failures leave through exceptions.
                return _activeWorkbookFileRef != null;
            }
            catch (OfficeMultilingualUserInterfacePackNotInstalledException mle)
            {
                throw new UserReadableFailureException(_multilingualUserInterfacePackNotInstalledMessage, mle.InnerException);
            }
            catch (VisualBasicforApplicationsIsNotInstalledException vbe)
            {
                throw new UserReadableFailureException(_visualBasicforApplicationsIsNotInstalledMessage, vbe.InnerException);
            }
            catch (WorkbookIsReadOnlyException re)
            {
                throw new UserReadableFailureException(_fileAlreadyInUseInExcelMessage, re.InnerException);
            }
            catch (ExcelApplicationNeedsUserActionException e)
            {
                throw new UserReadableFailureException(_userActionIsRequestedMessage, e.InnerException);
            }
        }

        /// <summary>
        /// Selects all cells through the helper's AllCells selection mode, and does nothing when no
        /// workbook is active.
        /// </summary>
        public void SelectAllCells()
        {
            RestoreIfExcelExited();

            if (Helper.ActiveWorkbook == null)
                return;

            Helper.SetCurrentRangeByMouseSelection(enumExcelSelectionType.AllCells);
        }

        /// <summary>
        /// Runs the restart check first, so the names are listed from the restored connection.
        /// </summary>
        public IEnumerable<ExcelNamedRange> GetFilteredNamedRanges(string filter)
        {
            RestoreIfExcelExited();

            return Helper.GetNamedRanges(filter, true);
        }

        /// <summary>
        /// Unlike Open, this does not translate missing-VBA or user-action exceptions; they
        /// propagate as the helper throws them.
        /// </summary>
        public bool IsWorkbookAlreadyOpened(string name)
        {
            RestoreIfExcelExited();

            try
            {
                return Helper.IsWorkbookAlreadyOpened(name);
            }
            catch (OfficeMultilingualUserInterfacePackNotInstalledException mle)
            {
                throw new UserReadableFailureException(_multilingualUserInterfacePackNotInstalledMessage, mle.InnerException);
            }
            catch (WorkbookIsReadOnlyException re)
            {
                throw new UserReadableFailureException(_fileAlreadyInUseInExcelMessage, re.InnerException);
            }
        }

        /// <summary>
        /// Returns the helper's IDisposable unchanged; the caller is responsible for disposing it.
        /// </summary>
        public IDisposable LockUserControl()
        {
            try
            {
                return Helper.LockUserControl();
            }
            catch (ExcelApplicationNeedsUserActionException e)
            {
                throw new UserReadableFailureException(_userActionIsRequestedMessage, e.InnerException);
            }
        }

        /// <summary>
        /// Does nothing without an active workbook. A COMException is surfaced to the user with its
        /// own message text.
        /// </summary>
        public void Calculate(string macroName)
        {
            RestoreIfExcelExited();

            if (Helper.ActiveWorkbook == null)
                return;

            try
            {
                Helper.Calculate(macroName);
            }
            catch (COMException e)
            {
                throw new UserReadableFailureException(e.Message, e.InnerException);
            }
        }

        /// <summary>
        /// Activates the workbook, opening it first if needed, and then sets the helper visible.
        /// </summary>
        public void OpenInApplication(IQueryContext context, DataReference fileRef)
        {
            ActivateWorkbook(context, fileRef);
            Helper.Visible = true;
        }

        /// <summary>
        /// Returns the helper's result for activating the name after the restart check; protected
        /// access becomes a user-readable failure.
        /// </summary>
        public bool ActivateByNamedRange(string namedRange)
        {
            RestoreIfExcelExited();

            string message;
            try
            {
                return Helper.ActivateNamedRange(namedRange);
            }
            catch (AccessIsPasswordProtectedException ex)
            {
                message = PasswordProtectedMessage(namedRange, ex);
                throw new UserReadableFailureException(message, ex.InnerException);
            }
        }

        private static string PasswordProtectedMessage(string namedRange, AccessIsPasswordProtectedException ex)
        {
            return Message.Format(
                "The access to the range {0} of the worksheet {1} from the workbook {2} is protected.\n Please unprotect it from the Microsoft Office Excel interface before re-trying your operation.",
                namedRange, ex.WorkSheetName, ex.WorkBookName);
        }

        /// <summary>
        /// Returns false for references never opened and for IDs the helper no longer resolves to a
        /// workbook.
        /// </summary>
        public bool HasPendingChanges(DataReference fileRef)
        {
            RestoreIfExcelExited();

            if (!_files.TryGetValue(fileRef, out var id))
                return false;

            if (!Helper.TryGetWorkbookById(id, out var wkb))
                return false;

            // The value returned is the inverse of Excel's Saved flag for the workbook.
            return !wkb.Saved;
        }

        /// <summary>
        /// Saves only mapped references and ignores others. Unlike most operations here, it runs no
        /// restart check first.
        /// </summary>
        public void Save(DataReference fileRef)
        {
            if (_files.TryGetValue(fileRef, out var id))
            {
                Helper.Save(id);
            }
        }

        /// <summary>
        /// Detaches from the helper under the same lock that guards its creation. A failure is only
        /// traced, and the finally block still drops the helper and disposes the callback context.
        /// A later Helper access therefore builds a fresh helper.
        /// </summary>
        public void Dispose()
        {
            lock (Synchro)
            {
                try
                {
                    _files.Clear();

                    if (_helper != null)
                    {
                        _helper.ExcelHasExited -= HelperExcelHasExited;
                        _helper.WorkbookHasChanged -= HelperWorkbookHasChanged;
                        _helper.ConnectionStateHasChanged -= HelperConnectionStateHasChanged;
                        _helper.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    TraceWriter.WriteLine(ex.ToString());
                }
                finally
                {
                    _helper = null;

                    if (_callbackContext != null)
                    {
                        _callbackContext.Dispose();
                        _callbackContext = null;
                    }
                }
            }
        }

        #endregion

        #region Helper Events

        /// <summary>
        /// Acts only when the helper reports a restarted connection. With no active workbook path
        /// it restores the bare connection; otherwise it reopens and maps the last active workbook.
        /// </summary>
        private void RestoreIfExcelExited()
        {
            if (Helper.ConnectionState == enumExcelConnectionState.Restarted)
            {
                try
                {
                    // The path is empty both before any workbook was opened and after a failed
                    // reactivation below, so either case only restores the connection.
                    if (string.IsNullOrEmpty(_activeWorkbookFileLocation))
                    {
                        Helper.RestoreConnection();
                    }
                    else
                    {
                        var id = Helper.OpenReadWrite(_activeWorkbookFileLocation);
                        // Add needs the map to hold no entry for this reference; the map is
                        // cleared when the helper raises ExcelHasExited.
                        _files.Add(_activeWorkbookFileRef, id);
                        // If the reopened workbook cannot be activated, the active reference and
                        // path are cleared, but its new map entry stays.
                        if (!Helper.ActivateWorkbook(id))
                        {
                            _activeWorkbookFileRef = null;
                            _activeWorkbookFileLocation = string.Empty;
                        }
                    }
                }
                catch (OfficeMultilingualUserInterfacePackNotInstalledException mle)
                {
                    throw new UserReadableFailureException(_multilingualUserInterfacePackNotInstalledMessage, mle.InnerException);
                }
                catch (VisualBasicforApplicationsIsNotInstalledException vbe)
                {
                    throw new UserReadableFailureException(_visualBasicforApplicationsIsNotInstalledMessage, vbe.InnerException);
                }
                catch (WorkbookIsReadOnlyException re)
                {
                    throw new UserReadableFailureException(_fileAlreadyInUseInExcelMessage, re.InnerException);
                }
            }
        }

        /// <summary>
        /// Drops the workbook IDs of the exited instance, so ActivateWorkbook opens files again
        /// instead of reusing old IDs.
        /// </summary>
        private void HelperExcelHasExited(object sender, EventArgs e)
        {
            _files.Clear();
        }

        /// <summary>
        /// Finds the reference mapped to the changed workbook ID and marks its data object
        /// OutOfDate while holding a write lock on that reference's container.
        /// </summary>
        private void HelperWorkbookHasChanged(object sender, EventArgs e)
        {
            // Without a callback context no project is available to bind data objects, so the
            // event is ignored.
            if (_callbackContext == null) return;

            var newEvent = e as WorkbookHasChangedEventArgs;
            if (newEvent != null)
            {
                foreach (var pair in _files)
                {
                    if (pair.Value == newEvent.WorkbookId)
                    {
                        using (_callbackContext.ContainerWriteLock(pair.Key.Container))
                        {
                            var dataObject = _callbackContext.Project.TryBind<MSExcelFileDataObject>(pair.Key);
                            dataObject?.SetProperty("State", MSExcelFileDataObject.Status.OutOfDate);
                            // Stops after the first matching reference, which also ends the loop
                            // over the map while the lock is still held.
                            break;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
