// Stand-in of the host framework's tabular data table model (see README): plain working replacement, written from
// its callers (the Engineering Data GUI's property-data tables, 031). It stands here, beside the Melviren tabular data
// interop it reads, because the framework stand-in does not see that interop.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.Utilities.Table;
using Melviren.TabularData;

namespace Melmedex.UI.Views
{
    /// <summary>A table over the sheets of one tabular data object: a column a visible variable of the first sheet,
    /// a row a value index (with a header row for each sheet if asked). The subclasses say which sheets it shows,
    /// which cells are read-only and which values are accepted.</summary>
    public abstract partial class TabularDataTableModel : TableModel
    {
        protected ITabularData _tabularData;
        protected DataReference _tabularDataRef;
        protected List<ISheetInfo> _sheets;
        protected TabularView _view;
        protected string _observedView;
        protected bool _useSingleUnitForColumn = true;
        protected TabularDataFilterTableModel _filterTable;

        /// <summary>The model hears the GUI's events of the session it is made in (see Receive).</summary>
        protected TabularDataTableModel()
        {
            UIState = new TableViewUIState();
            EventManager.FrameworkInstance.Subscribe(this);
        }

        /// <summary>A selection goes to DoProcessSelection; the views showing the model are told where it changed.</summary>
        public override void Receive(IEvent eventInformation)
        {
            if (eventInformation is Melmedex.UI.UISelectionEvent && DoProcessSelection(eventInformation))
                NotifyObservers(ViewModelEvent.UPDATE);
        }

        protected TabularDataTableModel(DataReference tabularDataRef, ISheetInfo sheet) : this()
        {
            SetTabularData(tabularDataRef, sheet == null ? null : new[] { sheet });
        }

        public DataReference TabularDataRef { get { return _tabularDataRef; } }

        public bool ReadOnly { get; set; }

        public bool ShowHeaderRowForEachSheet { get; set; }

        public bool UseFilterTable { get { return ShowFilterTable && _filterTable != null; } }

        public string TabularDataFilterString { get; set; }

        /// <summary>The sheet shown when the model is given no sheet: the tabular data's first.</summary>
        public ISheetInfo DefaultSheetInfo
        {
            get { return _sheets != null && _sheets.Count > 0 ? _sheets[0] : null; }
        }

        protected virtual bool CanHookTableModel { get { return true; } }

        protected virtual bool CanUnHookTableModel { get { return true; } }

        protected virtual bool ShowFilterTable { get { return false; } }

        /// <summary>Shows the sheets of the tabular data the reference names (all of them when none is given).</summary>
        public virtual void SetTabularData(DataReference tabularDataRef, IEnumerable<ISheetInfo> sheetInfo)
        {
            _tabularDataRef = tabularDataRef;
            _tabularData = tabularDataRef == null ? null : CurrentContext.AsQueryContext.Project.TryBind<ITabularData>(tabularDataRef);
            _sheets = null;
            if (_tabularData != null)
            {
                IEnumerable<ISheetInfo> sheets = sheetInfo ?? GetAvailableSheets(tabularDataRef);
                _sheets = sheets.Where(s => s != null && AcceptTabularData(tabularDataRef, s)).ToList();
            }
            ResetOptions();
        }

        protected virtual bool AcceptTabularData(DataReference tabularDataRef, ISheetInfo sheetInfo)
        {
            return tabularDataRef != null && sheetInfo != null;
        }

        protected virtual IEnumerable<ISheetInfo> GetAvailableSheets(DataReference tabularDataRef)
        {
            if (_tabularData == null) yield break;
            ISheetInfoIter iter = _tabularData.GetSheetInfoIter();
            while (iter.MoveNext()) yield return iter.Current;
        }

        protected virtual DataReference FindAssociatedTabularDataReference(DataReference dataRef, out ISheetInfo[] sheets)
        {
            sheets = null;
            return dataRef;
        }

        protected virtual void ResetOptions()
        {
        }

        protected virtual string TranslateText(string text) { return text; }

        protected virtual bool IsSheetReadOnly(ISheetInfo sheet) { return ReadOnly; }

        protected virtual bool IsVariableReadOnly(ISheetInfo sheet, IVariableInfo varInfo) { return IsSheetReadOnly(sheet); }

        protected virtual bool IsValueCellReadOnly(ISheetInfo sheet, IVariableInfo varInfo, IVariableDataIter dataItr, int rowIndex)
        {
            return IsVariableReadOnly(sheet, varInfo);
        }

        protected virtual bool IsValueCellValid(ISheetInfo sheet, TableCellInfo cell, IVariableInfo varInfo, IVariableDataIter dataItr, int rowIndex)
        {
            return true;
        }

        protected virtual bool IsVariableVisible(ISheetInfo sheet, IVariableInfo var) { return true; }

        protected virtual bool IsValueAcceptable(ISheetInfo sheet, IVariableInfo varInfo, int index, string value)
        {
            double number;
            return double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out number);
        }

        protected virtual bool AllowAddNewFilter(ITabularData uniqueData, ISheetInfo sheet) { return !ReadOnly; }

        protected virtual bool AllowDeleteFilter(ITabularData uniqueData, ISheetInfo sheet, int filterIndex, string filter) { return !ReadOnly; }

        public virtual bool AllowAddNewRow(ISheetInfo sheet) { return !IsSheetReadOnly(sheet); }

        protected virtual void SetupFilterTable(TabularDataFilterTableModel filterTable = null)
        {
            if (filterTable != null) _filterTable = filterTable;
        }

        protected virtual void AdjustSavedUIState(TableView view, bool forModelHook) { }

        /// <summary>The rows and columns are read again from the tabular data: the views showing the model (and its
        /// filter table when asked) are told.</summary>
        protected void ClearCacheData(bool rows, bool columns)
        {
            NotifyObservers(ViewModelEvent.UPDATE);
        }

        protected void NotifyFilterTableToRefresh()
        {
            if (_filterTable != null) _filterTable.NotifyObservers(ViewModelEvent.UPDATE);
        }

        /// <summary>Called before and after a paste of several values into a sheet.</summary>
        protected virtual void BeginSetBulkValue(ISheetInfo sheet) { }

        protected virtual void EndSetBulkValue(ISheetInfo sheet) { }

        /// <summary>The unit a variable's column shows.</summary>
        protected virtual string GetCustomizedUnit(IVariableInfo varInfo) { return varInfo.Unit; }

        protected virtual void CustomizeDataCell(ISheetInfo sheet, IVariableInfo variable, IVariableDataIter varDataIter, int rowIndexInTable, TableCellInfo cell)
        {
        }

        /// <summary>Handles an event of the host; the model answers whether it changed.</summary>
        protected virtual bool DoProcessEvent(IEvent eventInfo) { return false; }

        protected virtual bool DoProcessSelection(IEvent eventInfo) { return false; }

        /// <summary>The visible variables of a sheet, in the tabular data's order.</summary>
        protected List<IVariableInfo> GetVisibleVariables(ISheetInfo sheet)
        {
            var variables = new List<IVariableInfo>();
            if (_tabularData == null || sheet == null) return variables;
            IVariableInfoIter iter = _tabularData.GetVariableInfoIter(sheet);
            while (iter.MoveNext())
            {
                if (IsVariableVisible(sheet, iter.Current)) variables.Add(iter.Current);
            }
            return variables;
        }

        protected IVariableInfo GetVariableInfo(ISheetInfo sheet, int columnIndex)
        {
            List<IVariableInfo> variables = GetVisibleVariables(sheet);
            return columnIndex >= 0 && columnIndex < variables.Count ? variables[columnIndex] : null;
        }

        private int CountValues(ISheetInfo sheet)
        {
            int count = 0;
            foreach (IVariableInfo variable in GetVisibleVariables(sheet))
            {
                IVariableDataIter iter = _tabularData.GetVariableDataIter(sheet, variable);
                int n = 0;
                while (iter.MoveNext()) n++;
                count = System.Math.Max(count, n);
            }
            return count;
        }

        /// <summary>The rows of the sheets, one after another, counted from 1 (row 0 is the columns' header row, before the
        /// first sheet: 018's table model maps its rows to its sheets so).</summary>
        public override List<Row> GetRows()
        {
            var rows = new List<Row>();
            if (_sheets == null) return rows;
            foreach (ISheetInfo sheet in _sheets)
            {
                if (ShowHeaderRowForEachSheet) rows.Add(new Row(TranslateText(sheet.Name), rows.Count + 1, Row.RowStyle.READ_ONLY));
                int values = CountValues(sheet);
                for (int i = 0; i < values; i++) rows.Add(new Row((i + 1).ToString(), rows.Count + 1));
                if (AllowAddNewRow(sheet)) rows.Add(new Row("*", rows.Count + 1));
            }
            return rows;
        }

        public override List<Column> GetColumns()
        {
            var columns = new List<Column>();
            foreach (IVariableInfo variable in GetVisibleVariables(DefaultSheetInfo))
            {
                string unit = GetCustomizedUnit(variable);
                unit = string.IsNullOrEmpty(unit) ? string.Empty : " [" + unit + "]";
                columns.Add(new Column(TranslateText(variable.Name) + unit, columns.Count));
            }
            return columns;
        }

        /// <summary>The sheet a row stands in and the row's value index there (-1 for a header or the new row).</summary>
        protected ISheetInfo GetSheetForRow(int rowIndex, out int valueIndex)
        {
            valueIndex = -1;
            if (_sheets == null) return null;
            int start = 1;
            foreach (ISheetInfo sheet in _sheets)
            {
                int header = ShowHeaderRowForEachSheet ? 1 : 0;
                int values = CountValues(sheet);
                int size = header + values + (AllowAddNewRow(sheet) ? 1 : 0);
                if (rowIndex < start + size)
                {
                    int index = rowIndex - start - header;
                    valueIndex = index >= 0 && index < values ? index : -1;
                    return sheet;
                }
                start += size;
            }
            return null;
        }

        public override TableCellInfo GetCellData(Row row, Column column)
        {
            int valueIndex;
            ISheetInfo sheet = GetSheetForRow(row.Index, out valueIndex);
            IVariableInfo variable = GetVariableInfo(sheet, column.Index);
            if (variable == null || valueIndex < 0) return new TableCellInfo(string.Empty, IsSheetReadOnly(sheet));
            IVariableDataIter iter = _tabularData.GetVariableDataIter(sheet, variable);
            for (int i = 0; i <= valueIndex; i++) iter.MoveNext();
            var cell = new TableCellInfo(iter.IsUndefinedValue() ? string.Empty : iter.GetAsString(), IsValueCellReadOnly(sheet, variable, iter, valueIndex));
            CustomizeDataCell(sheet, variable, iter, valueIndex, cell);
            return cell;
        }

        /// <summary>Writes a cell's value into the variable's row through the host's tabular data command.</summary>
        public override bool SetCellValue(Row row, Column column, string value)
        {
            int valueIndex;
            ISheetInfo sheet = GetSheetForRow(row.Index, out valueIndex);
            IVariableInfo variable = GetVariableInfo(sheet, column.Index);
            if (variable == null || IsVariableReadOnly(sheet, variable)) return false;
            int index = valueIndex < 0 ? CountValues(sheet) : valueIndex;
            if (!IsValueAcceptable(sheet, variable, index, value)) return false;
            var command = new Melviren.TabularData.Commands.SetTabularDataCommand
            {
                Entity = _tabularDataRef,
                SheetName = sheet.Name,
                Index = index,
                VariableTypes = new List<string> { variable.Name },
                Data = new List<List<object>> { new List<object> { double.Parse(value, System.Globalization.CultureInfo.CurrentCulture) } }
            };
            CurrentContext.AsCommandContext.InvokeAsync(command).Wait();
            return true;
        }
    }
}
