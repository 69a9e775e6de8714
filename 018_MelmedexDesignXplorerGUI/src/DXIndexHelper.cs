/*
 * Maps row positions in a table that stacks several sheets back to the sheet each row belongs to,
 * and remembers one saved cell selection. Sheets are kept in three parallel lists, indexed alike:
 * the sheet, its last table-model row and its last view row. Lookups walk these lists in insertion
 * order and take the first sheet whose last row is at or past the requested one, so sheets must be
 * added in ascending row order. The saved selection is independent of the sheet lists: Clear
 * leaves it alone, and ClearSelection leaves the sheets alone.
 */
using System.Linq;
using System.Collections.Generic;
using Melviren.TabularData;

namespace Melmedex.DesignXplorer.GUI
{
    #region --- Misc ---
    class DXIndexHelper
    {
        private readonly List<ISheetInfo> _sheets = new List<ISheetInfo>();
        private readonly List<int> _lastTableModelRowIndexes = new List<int>();
        private readonly List<int> _lastViewRowIndexes = new List<int>();
        /// <summary>
        /// A value of -1 in both fields means nothing is saved; SelectionSaved is true as soon as
        /// either field is set.
        /// </summary>
        private int _selectedRowTableIndex = -1;
        private int _selectedColumnTableIndex = -1;
        public const int VariableNameIndex = -2;
        public const int NewRowIndex = -1;

        #region --- Selection and Sheets ---
        public bool SelectionSaved
        {
            get
            {
                return _selectedRowTableIndex != -1 || _selectedColumnTableIndex != -1;
            }
        }

        public int SelectionRowViewIndex
        {
            get
            {
                // The view row is one past the table row, so saved table row 4 gives view row 5;
                // with nothing saved this yields 0.
                return _selectedRowTableIndex + 1;
            }
        }

        public int SelectionColumnViewIndex
        {
            get
            {
                return _selectedColumnTableIndex;
            }
        }

        public void SaveSelectionTableIndex(int rowTableIndex, int columnTableIndex)
        {
            _selectedRowTableIndex = rowTableIndex;
            _selectedColumnTableIndex = columnTableIndex;
        }

        public void ClearSelection()
        {
            _selectedRowTableIndex = _selectedColumnTableIndex = -1;
        }

        public void Clear()
        {
            _sheets.Clear();
            _lastTableModelRowIndexes.Clear();
            _lastViewRowIndexes.Clear();
        }

        public void AddSheet(ISheetInfo sheet, int rowTableIndex, int viewRowIndex)
        {
            // A re-added sheet keeps its list position and only gets new boundaries, so the three
            // lists stay the same length and aligned.
            if (_sheets.Contains(sheet))
            {
                _lastTableModelRowIndexes[_sheets.IndexOf(sheet)] = rowTableIndex;
                _lastViewRowIndexes[_sheets.IndexOf(sheet)] = viewRowIndex;
                return;
            }

            _sheets.Add(sheet);
            _lastTableModelRowIndexes.Add(rowTableIndex);
            _lastViewRowIndexes.Add(viewRowIndex);
        }
        #endregion

        #region --- Lookup Methods ---
        public ISheetInfo GetSheetByTableModelRowIndex(int rowTableModelIndex, out int sheetRowIndex)
        {
            sheetRowIndex = 0;
            for (int i = 0; i < _sheets.Count; i++)
            {
                if (rowTableModelIndex <= _lastTableModelRowIndexes[i])
                {
                    // The first sheet's rows start after row 0, hence the -1; later sheets count
                    // from one past the previous sheet's last row. With last rows [5, 9], index 3
                    // gives first-sheet row 2, and index 7 gives second-sheet row 1 (7-5-1).
                    sheetRowIndex = i == 0 ? rowTableModelIndex - 1 : (rowTableModelIndex - _lastTableModelRowIndexes[i - 1] - 1);
                    return _sheets[i];
                }
            }

            // Past the last boundary, or with no sheets, the method returns null and sheetRowIndex
            // stays 0.
            return null;
        }

        public ISheetInfo GetSheetByViewRowIndex(int viewRowIndex)
        {
            // View row 0 belongs to no sheet.
            if (viewRowIndex == 0)
                return null;

            for (int i = 0; i < _sheets.Count; i++)
            {
                if (viewRowIndex <= _lastViewRowIndexes[i])
                {
                    return _sheets[i];
                }
            }

            return null;
        }

        public int LastRowTableIndexOfSheet(ISheetInfo sheet)
        {
            // An unknown sheet reports 0 rather than failing.
            if (!_sheets.Contains(sheet))
                return 0;

            return _lastTableModelRowIndexes[_sheets.IndexOf(sheet)];
        }
        #endregion
    }
    #endregion
}
