using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.Table;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Class for populating data for Correlation model filtering part used by UI to display
    /// metamodel correlation info in a tabular format.
    /// </summary>
    class CorrelationFilteringTableModel : TableModel, IDXTableModel, IEventObserver, IDisposable
    {
        #region Fields
        private DataReference _metaModelRef; // correlation meta model dataref
        private string _tabText = string.Empty; // tab text for this view

        // Declaration of 2D array to store data for tabular view for UI to display. Elements of this array may
        // contain empty strings or item info in the case of a drop-down table cell or a null in the event when
        // an element belongs to the column area of the table. Finally this 2D array gets assigned to respective
        // sub-member of the SheetData that will be supplied to the UI rendering engine.
        private TableCellInfo[,] _cells;
        private List<Column> _columns; // table columns
        private List<Row> _rows; // table rows

        private string[] _inputParameterNames;  // names of input parameters
        private string[] _outputParameterNames; // names of output parameters

        // group names. Please make sure they use the messages from other add-ins.
        private static readonly string _strGroupFilteringMethod = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Filtering Method");
        private static readonly string _strGroupMajorInputs = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Major Input Parameters");
        private static readonly string _strGroupMinorInputs = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Minor Input Parameters");

        // table header and column messages. Please note that 'Best Relationship With Filtering Output Parameter'
        // contains embedded number for output parameter, hence do not move it to context message file.
        private static readonly string _strBestRelationshipsHeaderLabel = Message.Format("Best Relationship With Filtering Output Parameter");

        // data specs of each group
        private static readonly DataSpec _specFilteringMethod = new StringSpec { Access = SpecAccess.ReadOnly, Group = _strGroupFilteringMethod };
        private static readonly DataSpec _stringSpecMajorInputs = new StringSpec { Access = SpecAccess.ReadOnly, Group = _strGroupMajorInputs };
        private static readonly DataSpec _stringSpecMinorInputs = new StringSpec { Access = SpecAccess.ReadOnly, Group = _strGroupMinorInputs };
        private static readonly DataSpec _realSpecMajorInputs = new RealSpec<double> { Access = SpecAccess.ReadOnly, Group = _strGroupMajorInputs };
        private static readonly DataSpec _realSpecMinorInputs = new RealSpec<double> { Access = SpecAccess.ReadOnly, Group = _strGroupMinorInputs };

        // image
        private static readonly Image _imagePost = Singleton<ImageHelper>.Instance["Post_16x16"];
        #endregion

        /// <summary>
        /// CorrelationFilteringTableModel default constructor
        /// </summary>
        public CorrelationFilteringTableModel() : base()
        {
            _groupBy = 0; // group by Method column
        }

        #region Model Properties

        /// <summary>
        /// MetaModel ref
        /// </summary>
        public DataReference MetaModel
        {
            get { return _metaModelRef; }
            set
            {
                // Assigning the same reference again is a no-op, so no unsubscribe or rebuild
                // happens and existing rows stay as they are.
                if (value == _metaModelRef)
                {
                    return;
                }

                // Old rows, columns and cells are dropped before the type check, so an invalid or
                // null reference leaves the view empty rather than showing the previous model.
                ClearData();

                // The old subscription is dropped before the new reference is checked, so a
                // rejected value leaves this observer unsubscribed.
                UIManager.Instance.EventManager.Unsubscribe(this);

                // Only references of type "CorrelationModel" are accepted; anything else leaves
                // _metaModelRef null after ClearData.
                if (value == null || value.Type != "CorrelationModel")
                {
                    return;
                }

                _metaModelRef = value;

                // Data is built before subscribing, so no event can arrive and refresh against a
                // half-set model.
                SetData();

                UIManager.Instance.EventManager.SubscribeData(this, _metaModelRef.Type,
                    _metaModelRef.Container.Name, null);
            }
        }
        #endregion

        #region IDXTableModel members

        /// <summary>
        /// Get cell data specified by the 'row' and 'column' objects.
        /// </summary>
        /// <param name="row">Row containing target cell</param>
        /// <param name="column">Column containing target cell</param>
        /// <returns>cell data in string read from data object containing correlation data</returns>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            // Cells never assigned are null; callers get null for cells covered by a row or column
            // span.
            var cell = _cells[row.Index, column.Index];
            return cell;
        }

        /// <summary>
        /// Get all columns in this table model instance.
        /// </summary>
        /// <returns>list of columns</returns>
        public override List<Column> GetColumns()
        {
            return _columns;
        }

        /// <summary>
        /// Get all rows in this table model instance.
        /// </summary>
        /// <returns></returns>
        public override List<Row> GetRows()
        {
            return _rows;
        }

        /// <summary>
        /// UI Label
        /// </summary>
        public override string Label
        {
            get { return _tabText; }
            set { _tabText = value; }
        }

        // Typically, DXPlus cannot edit correlation values and dispatch map setting.
        // Setting values in correlation table and correlation dispatch map is a
        // JobManager job.
        public override bool SetCellValue(Row row, Column column, string value)
        {
            // Always refuses edits, so the table stays read-only whatever the cell specs say.
            return false;
        }        
        #endregion

        /// <summary>
        /// Adjust usage object of UI
        /// </summary>
        /// <param name="view"></param>
        /// <param name="forModelHook"></param>
        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            TabularView tabularView = view as TabularView;
            if (tabularView != null)
            {
                TableViewUIState state = this.UIState as TableViewUIState;
                if (tabularView.GridView.ColumnCount > 0)
                {
                    // Freezing the first column keeps parameter names and labels visible when
                    // scrolling horizontally.
                    tabularView.GridView.Columns[0].Frozen = true;
                }

                state.ColumnAutoSizeMode.Clear();

                // columns could be empty
                int columnCount = _columns != null ? _columns.Count : 0;
                // Two columns means the empty layout or a method-only table: the label column
                // keeps its width and the value column fills the rest.
                if (columnCount == 2)
                {
                    state.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.None);
                    state.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.Fill);
                }
                else
                {
                    // row width should be re-assigned first, so that it matches the column counts
                    if (state.ColumnWidth.Count == 2)
                    {
                        state.ColumnWidth.Clear();
                    }
                    else if (state.ColumnWidth.Count > 1)
                    {
                        // resets column width for the columns after the first column
                        state.ColumnWidth[1] = 0;
                    }

                    // Foreach column, we have an AutoSizeMode to add
                    for (int column = 0; column < columnCount; column++)
                    {
                        // One AutoSizeMode entry per column keeps the saved state the same length
                        // as the column list.
                        state.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.None);
                    }
                }
            }

            // The base call runs after the state is adjusted so it applies the corrected widths
            // and modes.
            base.AdjustSavedUIState(view, forModelHook);
        }

        #region Private Methods

        /// <summary>
        /// Clear data
        /// </summary>
        private void ClearData()
        {
            _metaModelRef = null;
            _rows = null;
            _columns = null;
            _cells = null;
            _inputParameterNames = null;
            _outputParameterNames = null;
        }

        /// <summary>
        /// Set cells with data read from correlation model data object
        /// </summary>
        private void SetData()
        {
            // Without a model there is nothing to show; rows, columns and cells keep whatever
            // ClearData left.
            if (_metaModelRef == null)
            {
                return;
            }

            var context = CurrentContext.AsQueryContext;

            // retrieve evaluation container
            EvaluationContainer container = Commands.Addin.GetEvaluationContainerObject(
                context, _metaModelRef);
            if (container == null)
            {
                // A missing evaluation container stops the rebuild early, so the previous rows,
                // columns and cells remain.
                return;
            }

            // retrieve correlation model cell
            CorrelationModelDataObject corrModel =
                context.Project.Bind<CorrelationModelDataObject>(_metaModelRef);

            using (context.ContainerReadLock(_metaModelRef.Container))
            {
                // retrieve all enabled input/output parameter names to display preprocessing and postprocessing owner data object names
                Commands.Addin.GetEnabledParameterNamesFromContainerNoLock(context, _metaModelRef.Container,
                    out _inputParameterNames, out _outputParameterNames);
            }

            // retrieve major input parameter table cell
            DataReference majorInputParametricTable = GetParametricTableQuery.InvokeAndWait(context,
                _metaModelRef, "MajorInputParametersTable");

            int majorRows;
            int majorCols;
            using (context.ContainerReadLock(majorInputParametricTable.Container))
            {
                majorRows = (int)context.Project.GetProperty(majorInputParametricTable, "DimRow");
                majorCols = (int)context.Project.GetProperty(majorInputParametricTable, "DimCol");
            }

            // retrieve minor input parameter table cell
            DataReference minorInputParametricTable = GetParametricTableQuery.InvokeAndWait(context,
                _metaModelRef, "MinorInputParametersTable");

            int minorRows;
            int minorCols;
            using (context.ContainerReadLock(minorInputParametricTable.Container))
            {
                minorRows = (int)context.Project.GetProperty(minorInputParametricTable, "DimRow");
                minorCols = (int)context.Project.GetProperty(minorInputParametricTable, "DimCol");
            }

            // Rows holding parameter data only, not counting the method rows or the title rows.
            int rowCount = majorRows + minorRows; // 0, if no parameter in both tables

            int columnCount; // might be 2, if no parameter in both tables
            int columnCountTable; // might be 1, if no parameter in both tables
            int maxColumnCount = Math.Max(majorCols, minorCols);
            // The widest parametric table sets the column count, and the method values span every
            // column after the label; e.g. 4 columns give a span of 3.
            if (rowCount > 0)
            {
                columnCount = maxColumnCount;
                columnCountTable = maxColumnCount - 1;
            }
            else
            {
                // With no parameters the table still needs a label column and a value column for
                // the method group.
                columnCount = 2;
                columnCountTable = 1;
            }

            // construct columns
            _columns = new List<Column>(columnCount);
            for (int i = 0; i < columnCount; i++)
            {
                _columns.Add(new Column(string.Empty, i) { IsGroupable = false, IsSortable = false });
            }
            _columns[0].Style = Column.ColumnStyle.Text;

            // construct rows
            // add two title rows above each parametric table that has rows
            int rowsCountAll = 3;
            if (majorRows > 0)
            {
                rowsCountAll += majorRows + 2;
            }
            if (minorRows > 0)
            {
                rowsCountAll += minorRows + 2;
            }
            _rows = new List<Row>(rowsCountAll);
            for (int i = 0; i < rowsCountAll; i++)
            {
                _rows.Add(new Row(i.ToString(CultureInfo.InvariantCulture), i));
            }

            // set number of rows and cell spans to the "cells 2D array"
            _cells = new TableCellInfo[rowsCountAll, columnCount];

            // after rows and columns are created and cells initialized, populate it with metamodel data
            int rowIndex = 0;

            // first populate method
            bool corrValFilterEnabled = true;
            // The method group must be filled first because it advances rowIndex past its three
            // rows.
            PopulateMethodGroup(context, corrModel, columnCountTable, ref rowIndex,
                ref corrValFilterEnabled);

            // then major input parameters, if any
            if (majorRows > 0)
            {
                PopulateParametersGroup(context, majorInputParametricTable,
                    Message.Format("Major Input Parameters"), true, // keep the value used (not version with "&" for access keys)
                    corrValFilterEnabled, ref rowIndex);
            }

            // then minor input parameters, if any
            if (minorRows > 0)
            {
                PopulateParametersGroup(context, minorInputParametricTable,
                    Message.Format("Minor Input Parameters"), false, // keep the value used (not version with "&" for access keys)
                    corrValFilterEnabled, ref rowIndex);
            }
        }

        /// <summary>
        /// Populate GUI table region for method group
        /// </summary>
        /// <param name="context">query context</param>
        /// <param name="corrModel">correlation model data object</param>
        /// <param name="colSpan">column span to use for last column if the table contains widths different than two</param>
        /// <param name="rowIndex"> row index of correaltion table to populate last GUI row</param>
        private void PopulateMethodGroup(IQueryContext context, CorrelationModelDataObject corrModel,
            int colSpan, ref int rowIndex, ref bool corrValFilterEnabled)
        {
            string strRelevanceThreshold = string.Empty;
            string strConfiguration = string.Empty;
            string filteringOuts = string.Empty;

            ReadOnlyDictionary<string, object> pbCorrThres = null;

            using (context.ContainerReadLock(_metaModelRef.Container))
            {
                pbCorrThres = context.Project.GetProperties(_metaModelRef);
            }

            strRelevanceThreshold = Commands.Addin.GetDisplayString((double)pbCorrThres["RelevanceThreshold"]);
            corrValFilterEnabled = (bool)pbCorrThres["CorrelationFiltering"];

            // determine show correlation in percentage or in double (wrapped from non-const object)
            strConfiguration = corrModel.Configuration();

            // determine filtering outputs
            ModelContainer container;
            OutputParameterDataObject output;
            using (context.ContainerReadLock(_metaModelRef.Container))
            {
                container = context.Project.GetContainerObject(
                    _metaModelRef.Container, "DesignXplorer_MagicKey") as ModelContainer;
                if (container == null)
                {
                    // An early return here leaves the three method rows null and rowIndex
                    // unchanged, so the parameter groups then start at row 0.
                    return; // look like container has been deleted just after reading _metaModelRef above, stop populating the rest
                }

                var outputRefs = Commands.Addin.GetOutputsFromContainerNoLock(context,
                    _metaModelRef.Container);

                foreach (var outputRef in outputRefs)
                {
                    output = context.Project.TryBind<OutputParameterDataObject>(outputRef);
                    // Outputs flagged IgnoreForFiltering are left out of the comma-separated list.
                    if (output.IgnoreForFiltering)
                    {
                        continue;
                    }

                    // The first name starts the list with no separator; later names get ", " in
                    // front, e.g. "P1, P2".
                    if (string.IsNullOrEmpty(filteringOuts))
                    {
                        filteringOuts = output.DisplayText;
                    }
                    else
                    {
                        filteringOuts += ", " + output.DisplayText;
                    }
                }
            }

            _cells[rowIndex, 0] = new TableCellInfo(_specFilteringMethod, Message.Format("Relevance Threshold"));
            _cells[rowIndex, 1] = new TableCellInfo(_specFilteringMethod, strRelevanceThreshold)
            { ColSpan = colSpan, WordWrap = true };
            rowIndex++;

            _cells[rowIndex, 0] = new TableCellInfo(_specFilteringMethod, Message.Format("Configuration"));
            _cells[rowIndex, 1] = new TableCellInfo(_specFilteringMethod, strConfiguration)
            { ColSpan = colSpan, WordWrap = true };
            rowIndex++;

            _cells[rowIndex, 0] = new TableCellInfo(_specFilteringMethod, Message.Format("Filtering Output Parameters"));
            _cells[rowIndex, 1] = new TableCellInfo(_specFilteringMethod, filteringOuts)
            { ColSpan = colSpan, WordWrap = true };
            rowIndex++;
        }

        /// <summary>
        /// Populate GUI table region with either Major or Minor input parameters used in correlation table
        /// </summary>
        /// <param name="context">query context</param>
        /// <param name="parametricTable">data reference to major or minor input parameter correlation table</param>
        /// <param name="tableDisplayText">text of the table with none embedded mnemonic markup</param>
        /// <param name="majorInputs">indicate if table contains major input parameters</param>
        /// <param name="corrValFilterEnabled">indicate if relevance threshold and correlation table must be shown</param>
        /// <param name="rowIndex">row index of correaltion table to populate last GUI row</param>
        private void PopulateParametersGroup(IQueryContext context, DataReference parametricTable,
            string tableDisplayText, bool majorInputs, bool corrValFilterEnabled, ref int rowIndex)
        {
            int rows;
            int cols;

            using (context.ContainerReadLock(parametricTable.Container))
            {
                rows = (int)context.Project.GetProperty(parametricTable, "DimRow");
                cols = (int)context.Project.GetProperty(parametricTable, "DimCol");
            }

            // An empty table leaves rowIndex unchanged, which matches SetData not reserving rows
            // for it.
            if (rows > 0)
            {
                // bind correlation table data object
                var corrTable = context.Project.Bind<ParametricTableDataObject>(parametricTable);

                // first two rows are inherentely used to display parameter names
                _rows[rowIndex].Style = Row.RowStyle.SpanTitle;
                // Both title rows are marked SpanTitle because the first-column header spans them.
                _rows[rowIndex + 1].Style = Row.RowStyle.SpanTitle;

                // first populate first two rows
                lock (Commands.Addin.Locker)
                {
                    // Column 0's name is the header cell, spanning both title rows, so row two
                    // gets no cell in column 0.
                    var parameterNameDataIndex = corrTable.AdaptedObject.get_NameCol(0);
                    _cells[rowIndex, 0] = new TableCellInfo(majorInputs ? _stringSpecMajorInputs : _stringSpecMinorInputs,
                        parameterNameDataIndex) { RowSpan = 2 };
                }
                // The header covers every column after the first, so its span is cols - 1.
                _cells[rowIndex, 1] = new TableCellInfo(majorInputs ? _stringSpecMajorInputs : _stringSpecMinorInputs,
                    _strBestRelationshipsHeaderLabel) { ColSpan = cols - 1 };

                rowIndex++;

                // The second title row names each column from index 1 onward, under the spanning
                // header.
                for (int c = 1; c < cols; c++)
                {
                    string cellContents;
                    lock (Commands.Addin.Locker)
                    {
                        cellContents = corrTable.AdaptedObject.get_NameCol(c);
                    }
                    _cells[rowIndex, c] = new TableCellInfo(
                        majorInputs ? _stringSpecMajorInputs : _stringSpecMinorInputs, cellContents);
                }

                rowIndex++;

                // then remaining rows
                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < cols; c++)
                    {
                        object cellValue;
                        lock (Commands.Addin.Locker)
                        {
                            cellValue = corrTable.AdaptedObject.get_Value(r, c);
                        }
                        string strCellContents = string.Empty;
                        // Column 0 stores an index into the enabled input names; an index outside
                        // the list shows as an empty string.
                        if (c == 0)
                        {
                            // need to print parameter name not it's index c column
                            int index = int.Parse(cellValue.ToString());
                            if (index < _inputParameterNames.Count())
                            {
                                strCellContents = _inputParameterNames[index];
                            }
                            _cells[rowIndex, c] = new TableCellInfo(
                                majorInputs ? _stringSpecMajorInputs : _stringSpecMinorInputs, strCellContents);
                        }
                        else if (c == 2)
                        {
                            // need to print parameter name not it's index in column c
                            int index = int.Parse(cellValue.ToString());
                            if (index < _outputParameterNames.Count())
                            {
                                strCellContents = _outputParameterNames[index];
                            }
                            _cells[rowIndex, c] = new TableCellInfo(
                                majorInputs ? _stringSpecMajorInputs : _stringSpecMinorInputs, strCellContents);
                        }
                        else
                        {
                            // Other columns hold doubles, written with round-trip "R" format in
                            // invariant culture so the full value is kept and the separator does
                            // not follow the locale.
                            strCellContents = ((double)cellValue).ToString("R", CultureInfo.InvariantCulture);
                            _cells[rowIndex, c] = new TableCellInfo(
                                majorInputs ? _realSpecMajorInputs : _realSpecMinorInputs, strCellContents);
                        }
                    }
                    rowIndex++;
                }
            }
        }

        #endregion

        #region IEventObserver Interface Implementation

        /// <summary>
        /// Process events received
        /// </summary>
        /// <param name="eventInformation">event info</param>
        public void Receive(IEvent eventInformation)
        {
            var selfEvent = eventInformation as StandardDataEvent;
            if (selfEvent != null)
            {
                // Only modified, deleted or all-deleted entity events trigger a rebuild; all other
                // events are ignored.
                if (selfEvent.Name == StandardEvent.EntityModified ||
                    selfEvent.Name == StandardEvent.EntitiesDeleted ||
                    selfEvent.Name == StandardEvent.AllEntitiesDeleted)
                {
                    RefreshData();
                }
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// release any resources help in metamodel correlation view hook
        /// </summary>
        void IDisposable.Dispose()
        {
            // EventManager may already be gone during shutdown, so unsubscribing is skipped then.
            if (UIManager.Instance.EventManager != null)
            {
                UIManager.Instance.EventManager.Unsubscribe(this);
            }
        }

        #endregion

        /// <summary>
        /// Force refresh the data for this model
        /// </summary>
        public void RefreshData()
        {
            // The rebuild comes before notification so observers read the new rows, columns and
            // cells.
            SetData();
            NotifyObservers(ViewModelEvent.UPDATE);
        }
    }
}
