/*
 * Keeps a snapshot of the workbook's defined names, each stored as one "name=reference" string,
 * and rebuilds it on every sheet change or recalculation in any sheet. The event fires only when
 * the fresh list differs from the snapshot, and the snapshot is replaced first. Dispose detaches
 * both workbook handlers once and then hands over to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melmedex.MSExcel.ExcelDriver
{
    /// <summary>
    /// Watches the defined names of a workbook: after each sheet change or recalculation it
    /// compares the names and their addresses with the last ones seen, and raises
    /// NamedRangesHaveChanged when they differ.
    /// </summary>
    public class WorkbookNamedRangesChanged : DisposeHelper
    {
        private bool _disposed;
        private Excel.WorkbookEvents_SheetChangeEventHandler _sheetChangeHandler;
        private Excel.WorkbookEvents_SheetCalculateEventHandler _sheetCalculateHandler;
        private readonly ExcelWorkbook _wbook;
        private List<string> _names;

        public WorkbookNamedRangesChanged(ExcelWorkbook wbook)
        {
            _wbook = wbook;
            _names = ReadNames();
            // The lambdas are kept in fields because removing a handler needs the same delegate
            // instance; a new lambda in Dispose would not match and would stay attached.
            _sheetChangeHandler = (sh, target) => Compare();
            _sheetCalculateHandler = sh => Compare();
            _wbook.Workbook.SheetChange += _sheetChangeHandler;
            _wbook.Workbook.SheetCalculate += _sheetCalculateHandler;
        }

        public event EventHandler NamedRangesHaveChanged;

        private List<string> ReadNames()
        {
            var names = new List<string>();
            foreach (Excel.Name nm in _wbook.Workbook.Names)
            {
                // Joining name and reference means a moved range (for example "Rate=Sheet1!$B$2"
                // becoming "Rate=Sheet1!$C$2") counts as a change even though the name stays the
                // same.
                names.Add(nm.Name + "=" + nm.RefersTo);
            }
            return names;
        }

        private void Compare()
        {
            var names = ReadNames();
            // SequenceEqual compares element by element in order, so the same names read back in
            // another order also count as a change.
            if (!names.SequenceEqual(_names))
            {
                // The snapshot is replaced before the event is raised, so a handler that triggers
                // another recalculation finds no difference and does not fire the event again.
                _names = names;
                NamedRangesHaveChanged?.Invoke(this, new WorkbookSheetChangedArgs(_wbook));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    // If the workbook is already gone, there is nothing left to unhook.
                    if (_wbook.Workbook != null)
                    {
                        _wbook.Workbook.SheetChange -= _sheetChangeHandler;
                        _wbook.Workbook.SheetCalculate -= _sheetCalculateHandler;
                    }
                    _sheetChangeHandler = null;
                    _sheetCalculateHandler = null;
                }
                finally
                {
                    // Set in finally so a failed unhook still marks the object disposed and later
                    // Dispose calls do nothing.
                    _disposed = true;
                    base.Dispose(disposing);
                }
            }
        }
    }
}
