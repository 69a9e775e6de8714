/*
 * Shows the tabular data of a model, or of the entity selected in the outline, as a table, and
 * writes cell edits back through commands. Setting MetaModel or OutlineSelectedEntity calls
 * SetupTabularData, which picks the data provider (the outline selection first, the model as
 * fallback), tracks the provider, its sheets and the report setting, and rebuilds the row index
 * map. Data events on tracked entities then lead to RefreshData, which does a partial or a full
 * rebuild. Edits from SetCellValue and both SetRangeValue overloads go to SetCellValueInternal,
 * which maps a view cell to its sheet, variable and sheet row and runs the matching command;
 * _ignoreRefresh blocks refreshes meanwhile so that a single refresh follows. The sort order and
 * update-order column visibility for each container are kept in dictionaries and saved to the
 * registry as tab-separated pairs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using System.Globalization;

using Melmedex.Utilities;
using Melmedex.Utilities.Registry;

using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;

using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melviren.TabularData;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Commands;

using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Utils;

using Melmedex.ParameterManager.Models;
using Melmedex.ParameterManager.Data;

namespace Melmedex.DesignXplorer.GUI
{
    class DXTableModel : TabularDataTableModel, IPromoteRow, IDXTableModel
    {
        /// <summary>
        /// Separates entries in the view's SortedColumns string. Each entry is a column index with
        /// an optional trailing sign, for example "0+;2-": column 0 ascending, then column 2
        /// descending. GetSortedColumns and UpdateSortedColumns split on it.
        /// </summary>
        const char TableViewSortedColumnSeparator = ';';
        /// <summary>
        /// Used to flatten both per-container dictionaries into alternating key and value fields in
        /// the registry, e.g. "A\t1+\tB\t2-\t" gives container A sorted by "1+" and container B by
        /// "2-". The trailing separator is harmless because reading uses RemoveEmptyEntries.
        /// </summary>
        const string UpdateOrderColumnVisibilityStateSeparator = "\t";

        /// <summary>
        /// Foreground colour for response-surface output values. It is static, so every instance
        /// shares it, and SetData reloads it from the preference on every partial or full refresh.
        /// </summary>
        static Melmedex.Utilities.Color _colorOfResponseSurfaceOutputValues = Melmedex.Utilities.Palette.Black;

        /// <summary>
        /// Model reference. It is the fallback provider of tabular data and the source of
        /// pending-task state, report settings and response points.
        /// </summary>
        DataReference _model;
        /// <summary>
        /// Outline selection. It is used as the provider in preference to the model, as long as it
        /// binds to tabular data that has at least one sheet.
        /// </summary>
        DataReference _outlineSelectedEntity;
        /// <summary>
        /// Coordinates and display text that build the outline-selection label.
        /// SetOutlineSelectedEntity sets them together with the entity.
        /// </summary>
        string _outlineSelectedCoordinates;
        string _outlineSelectedDisplayText;
        /// <summary>
        /// Icons loaded once by the constructor. The post icon marks retained design points; the
        /// approved icon marks user-approved design sets.
        /// </summary>
        readonly Melmedex.UI.Toolkit.Image _imagePost;
        readonly Melmedex.UI.Toolkit.Image _imageApproved;

        /// <summary>
        /// Holds the entities whose modification events cause a refresh. It also holds the sheet
        /// list that GetAvailableSheets returns and RefreshIndexHelper walks.
        /// </summary>
        readonly EntityTrackingHelper _trackHelper = new EntityTrackingHelper();
        /// <summary>
        /// Maps table-model row indices to sheets and sheet rows, and keeps a saved selection used
        /// to restore focus after an edit. RefreshIndexHelper rebuilds it from the tracked sheets.
        /// </summary>
        readonly DXIndexHelper _indexHelper = new DXIndexHelper();

        /// <summary>
        /// Label shown for the table. SetupTabularData sets it to null when neither provider has
        /// any sheet.
        /// </summary>
        string _label = string.Empty;

        /// <summary>
        /// True while an edit method runs. RefreshData calls triggered by the events that edit
        /// commands raise return at once, and the edit method refreshes a single time after
        /// resetting the flag.
        /// </summary>
        bool _ignoreRefresh;
        /// <summary>
        /// Cached from the model state by SetHasPendingTasksFlag. CustomizeDataCell uses it to mark
        /// stale output cells as being updated.
        /// </summary>
        bool _hasPendingTasks;
        /// <summary>
        /// Whether the update-order column is currently shown. When it is shown it occupies view
        /// column 1 and pushes parameter columns one place to the right.
        /// </summary>
        bool _hasUpdateOrderColumn;
        /// <summary>
        /// Set when an edit created a new row, level or response point. AdjustSavedUIState consumes
        /// it to move focus to the saved cell.
        /// </summary>
        bool _newEntry;

        /// <summary>
        /// Resolves the configured report image name and the image path of each design point.
        /// </summary>
        readonly ReportImageManagerBase _reportImageManagerBase;
        /// <summary>
        /// Whether the report image column is visible. It is true when the configured image name
        /// differs from the default one.
        /// </summary>
        bool _hasReportImageColumn;

        /// <summary>
        /// Update-order column visibility for each provider container name. InitFromRegistry
        /// restores it and SaveToRegistry writes it.
        /// </summary>
        readonly Dictionary<string, bool> _visibleUpdateOrderColumns = new Dictionary<string, bool>();
        /// <summary>
        /// SortedColumns string for each provider container name, so that each container keeps its
        /// own sort when the table switches between providers.
        /// </summary>
        readonly Dictionary<string, string> _sortedColumnByContainer = new Dictionary<string, string>();
        /// <summary>
        /// View column index of the update-order column: 1 when it is shown, otherwise -1.
        /// GetColumns sets it and GetSortedColumns compares entries against it.
        /// </summary>
        int _updateOrderColumn = -1;

        /// <summary>
        /// The model starts with no provider and shows no data until MetaModel or an outline
        /// selection is assigned.
        /// </summary>
        public DXTableModel()
        {
            CanDisplayUpdateOrderColumn = false;
            CanDisplayInsertAsDesignPoint = false;

            ModelCellDisplayText = string.Empty;
            ModelCellCoordinates = string.Empty;
            _outlineSelectedDisplayText = string.Empty;
            _outlineSelectedCoordinates = string.Empty;

            DXTabularData = null;
            TabularDataProvider = null;

            _isReadOnly = false;
            ShowHeaderRowForEachSheet = false;
            ShowUnitRow = false;

            // Icons are fetched from the shared ImageHelper by key.
            _imagePost = Singleton<ImageHelper>.Instance["Post_16x16"];
            _imageApproved = Singleton<ImageHelper>.Instance["ApprovedStatusIcon"];

            _reportImageManagerBase = new ReportImageManagerBase();
        }

        /// <summary>
        /// Assigning the current value does nothing. A new model clears the outline selection when
        /// it is null; otherwise the report setting is tracked and decides whether the report image
        /// column shows. The pending-task flag is then refreshed and the table rebuilt.
        /// </summary>
        public DataReference MetaModel
        {
            get
            {
                return _model;
            }
            set
            {
                if (value != _model)
                {
                    _model = value;

                    if (_model == null)
                    {
                        // The backing field is cleared directly, so the OutlineSelectedEntity
                        // setter and its rebuild do not run here; the single rebuild happens at
                        // the end of this setter.
                        _outlineSelectedEntity = null;
                    }
                    else
                    {
                        // Tracking the report setting routes its modification events to
                        // DoProcessEvent, which updates the report image column.
                        DataReference designPointReportSetting = GetDesignPointReportSettingQuery.InvokeAndWait(Core.Commands.CurrentContext.AsQueryContext, _model);
                        if (designPointReportSetting != null)
                            _trackHelper.TrackEntity(designPointReportSetting);
                    }

                    // report image availability
                    if (_model != null)
                    {
                        DataReference designPointReportSetting = GetDesignPointReportSettingQuery.InvokeAndWait(Core.Commands.CurrentContext.AsQueryContext, _model);
                        if (designPointReportSetting != null)
                        {
                            DesignPointReportSettingEntity designPointReportSettingEntity = Core.Commands.CurrentContext.AsQueryContext.Project.Bind<DesignPointReportSettingEntity>(designPointReportSetting);
                            // The column shows only when the setting names an image other than the
                            // default one. When no setting is found, the flag keeps its previous
                            // value.
                            _hasReportImageColumn = designPointReportSettingEntity.DesignPointReportImage != DesignPointReportSettingEntity.DefaultReportImageName;
                        }
                    }

                    SetHasPendingTasksFlag(Core.Commands.CurrentContext.AsQueryContext);
                    // With forceLoad false, SetupTabularData reloads sheets only if the bound
                    // provider data actually changed.
                    SetupTabularData(false, false);
                }
            }
        }

        /// <summary>
        /// The setter rebuilds the table only when the reference changes. The label text it uses
        /// comes from the fields that SetOutlineSelectedEntity sets.
        /// </summary>
        internal DataReference OutlineSelectedEntity
        {
            get
            {
                return _outlineSelectedEntity;
            }
            set
            {
                if (value != _outlineSelectedEntity)
                {
                    _outlineSelectedEntity = value;
                    SetupTabularData(false, false);
                }
            }
        }

        /// <summary>
        /// Coordinates and display text are stored before the entity is assigned, so that the label
        /// built in SetupTabularData uses them. If the entity is unchanged, the new text is stored
        /// but the table and label are not rebuilt.
        /// </summary>
        internal void SetOutlineSelectedEntity(DataReference selectedEntity, string coordinates, string displayText)
        {
            _outlineSelectedCoordinates = coordinates;
            _outlineSelectedDisplayText = displayText;
            OutlineSelectedEntity = selectedEntity;
        }

        /// <summary>
        /// The reference whose tabular data is shown: the outline selection, the model or null. Its
        /// container name keys the per-container sort and visibility state.
        /// </summary>
        internal DataReference TabularDataProvider
        {
            get; private set;
        }

        /// <summary>
        /// Tabular data bound from TabularDataProvider. SetupTabularData sets it to null when
        /// nothing binds.
        /// </summary>
        internal IDXTabularData DXTabularData
        {
            get; private set;
        }

        /// <summary>
        /// Set from outside and read only here, to build the schematic-selection label.
        /// </summary>
        internal string ModelCellCoordinates
        {
            private get; set;
        }

        internal string ModelCellDisplayText
        {
            private get; set;
        }

        /// <summary>
        /// Showing or hiding the column first remaps the sorted-column indices, because adding or
        /// removing column 1 shifts every later column. A refresh always follows, even when the
        /// value is unchanged. Changing the value reads TabularDataProvider's container, so a
        /// provider must be set.
        /// </summary>
        internal bool IsUpdateOrderColumnVisible
        {
            get
            {
                return _hasUpdateOrderColumn;
            }
            set
            {
                if (value != _hasUpdateOrderColumn)
                {
                    UpdateSortedColumns(value);
                    SetUpdateOrderColumnVisibility(value);
                }

                RefreshData(false);
            }
        }

        /// <summary>
        /// SetupTabularData recomputes it: it becomes true when any parametric-table sheet has
        /// update-order data.
        /// </summary>
        internal bool CanDisplayUpdateOrderColumn
        {
            get; private set;
        }

        /// <summary>
        /// SetupTabularData sets it to true when a parametric-table sheet is found among the
        /// provider's sheets.
        /// </summary>
        internal bool CanDisplayInsertAsDesignPoint
        {
            get; private set;
        }

        protected override IEnumerable<ISheetInfo> GetAvailableSheets(DataReference tabularDataRef)
        {
            // The argument is ignored; the sheets come from the tracking helper that
            // SetupTabularData fills.
            return _trackHelper.Sheets;
        }

        /// <summary>
        /// Standard data events are ignored while updates are active. An "EntityModified" event on
        /// a tracked entity causes a refresh, which is full when a property that changes the
        /// table's shape was modified. Model-updated events are consumed without a refresh,
        /// link-updated events cause a partial refresh, and any other event goes to the base class.
        /// </summary>
        protected override bool DoProcessEvent(IEvent eventInfo)
        {
            if (eventInfo is StandardDataEvent)
            {
                if (Utilities.Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
                {
                    // Returning here also skips the base class processing for the event.
                    return false;
                }

                StandardDataEvent ev = (StandardDataEvent)eventInfo;
                if (ev.Name == "EntityModified")
                {
                    // Only the first tracked entity of the event is handled, because the return
                    // below ends the loop after it.
                    foreach (DataReference dataRef in ev.GetDataEntities())
                    {
                        if (_trackHelper.IsEntityTracked(dataRef))
                        {
                            // Table needs to be rebuilt around 3 cases:
                            // 'Table Type' is changed in .../Results/Statistics/Probability-1.
                            // 'Dimension of Row' or 'Dimension of Col' is changed in the response surface.
                            // 'Nature' or 'Manufacturable Values' are changed in input parameters.
                            bool fullRefresh = false;
                            if (dataRef.Type == "ParameterStatistics")
                            {
                                // The modified property names are read from the event data under
                                // the key "Properties" as a read-only string collection.
                                var modifiedProps = (ReadOnlyCollection<string>)ev.GetData("Properties");
                                if (modifiedProps.Contains("TableType"))
                                {
                                    fullRefresh = true;
                                }
                            }
                            else if (dataRef.Type == "ParametricTable")
                            {
                                var modifiedProps = (ReadOnlyCollection<string>)ev.GetData("Properties");
                                if (modifiedProps.Contains("DimRow") || modifiedProps.Contains("DimCol"))
                                {
                                    fullRefresh = true;
                                }
                            }
                            else if (dataRef.Type == "InputParameter")
                            {
                                var modifiedProps = (ReadOnlyCollection<string>)ev.GetData("Properties");
                                if (modifiedProps.Contains("Nature")
                                    || modifiedProps.Contains("UseManufacturableValues"))
                                {
                                    fullRefresh = true;
                                }
                            }
                            else if (dataRef.Type == "DesignPointReportSetting")
                            {
                                // The report image name is read again from the model's scratch
                                // container, holding the read lock only while the container is
                                // fetched. The column's visibility then follows the new name.
                                DataObjectContainer scratchContainer;
                                using (Core.Commands.CurrentContext.AsQueryContext.ContainerReadLock(MetaModel.Container))
                                    scratchContainer = Core.Commands.CurrentContext.AsQueryContext.Project.GetContainerObject(MetaModel.Container, "DesignXplorer_MagicKey") as DataObjectContainer;

                                _reportImageManagerBase.FetchReportImageNameAndPaths(scratchContainer);
                                _hasReportImageColumn = _reportImageManagerBase.ReportImageName != DesignPointReportSettingEntity.DefaultReportImageName;
                            }

                            // For example, modifying DimRow on a ParametricTable leads to a full
                            // rebuild, while a value change on the same table only reloads cached
                            // cells.
                            RefreshData(fullRefresh, false);

                            return false;
                        }
                    }
                }
            }
            else
            {
                DXModelUpdatedEvent designXplorerEvent = eventInfo as DXModelUpdatedEvent;
                if (designXplorerEvent != null)
                {
                    // Model-updated events are consumed and do not cause a refresh here.
                    return false;
                }

                DXLinkUpdatedEvent linkEvent = eventInfo as DXLinkUpdatedEvent;
                if (linkEvent != null)
                {
                    RefreshData(false);
                    return false;
                }
            }
            return base.DoProcessEvent(eventInfo);
        }

        protected override bool DoProcessSelection(IEvent eventInfo)
        {
            // Selection events are not processed by this model.
            return false;
        }

        public override string Label
        {
            get
            {
                // When the model is a DOE model and the label is still the schematic-selection
                // label, the model description is appended in parentheses, e.g. "label
                // (description)". Outline labels and empty descriptions leave the label unchanged.
                if (_model != null && _model.Type == "DOEModel" &&
                    _label == Addin.BuildLabelForSchematicSelection(ModelCellCoordinates, ModelCellDisplayText))
                {
                    ModelDataObject modelDataObject = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<ModelDataObject>(MetaModel);
                    string modelDescription = modelDataObject.GetModelDescription(Core.Commands.CurrentContext.AsQueryContext);
                    if (!string.IsNullOrEmpty(modelDescription))
                        return string.Format("{0} ({1})", _label, modelDescription);
                }

                return _label;
            }
        }

        public override bool AllowAddNewRow(ISheetInfo sheet)
        {
            // A null sheet or a sheet that is not a DX sheet never gets a new-row row.
            if (sheet == null)
            {
                return false;
            }

            IDXSheetInfo dxSheet = sheet as IDXSheetInfo;
            if (dxSheet == null)
            {
                return false;
            }

            return dxSheet.AllowAddNewRow;
        }

        public override bool IsOperationSupported(TableModelOptions operation, Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column)
        {
            switch (operation)
            {
                case TableModelOptions.CanDeleteKey:
                case TableModelOptions.CanUseClipboardPaste:
                case TableModelOptions.CanFillValues:
                case TableModelOptions.CanFillSeries:
                    break;
            }

            return false;
        }

        protected override bool IsVariableReadOnly(ISheetInfo sheet, IVariableInfo varInfo)
        {
            // A read-only sheet makes every variable on it read-only. Otherwise the DX variable's
            // own flag decides, and variables that are not DX variables are editable.
            if (IsSheetReadOnly(sheet))
            {
                return true;
            }

            IDXVariableInfo dxVar = varInfo as IDXVariableInfo;
            if (dxVar == null)
            {
                return false;
            }

            return dxVar.IsReadOnly;
        }

        protected override bool IsSheetReadOnly(ISheetInfo sheet)
        {
            // Null sheets and sheets that are not DX sheets count as writable. CustomizeDataCell
            // and SetCellValueInternal rely on this check too.
            if (sheet == null)
            {
                return false;
            }

            IDXSheetInfo dxSheet = sheet as IDXSheetInfo;
            if (dxSheet == null)
            {
                return false;
            }

            return dxSheet.IsReadOnly;
        }

        protected override bool IsValueCellValid(ISheetInfo sheet, TableCellInfo cell,
                                                IVariableInfo varInfo, IVariableDataIter dataItr, int rowIndex)
        {
            // Numeric cells holding NaN or double.MaxValue are marked as not up to date.
            // CustomizeDataCell reads that flag to choose the update-in-progress state. No cell is
            // ever reported invalid.
            switch (varInfo.DataType)
            {
                case DatamType.real:
                case DatamType.integer:
                case DatamType.extended_integer:
                    {
                        double val = dataItr.GetAsDouble();
                        cell.UpToDate = !(double.IsNaN(val) || val == double.MaxValue);
                    }
                    break;
            }

            return true;
        }

        protected override bool AllowChangeUnit(IVariableInfo varInfo)
        {
            // Units cannot be changed from this table.
            return false;
        }

        /// <summary>
        /// Applies a list of pasted or filled cell values. The first cell decides the path.
        /// Statistics-paired parametric tables delete the selected rows and append the values at
        /// the new-row position. Continuous-with-levels inputs confirm out-of-range values and
        /// delete the levels being replaced. Every other case, and the levels case after its
        /// deletions, writes the values row by row.
        /// </summary>
        public override bool SetRangeValue(List<CellInsertionValue> values)
        {
            var dialogResult = DialogResult.None;
            bool result = false;
            // Holds the cells whose out-of-range value the user declined. The row-by-row loop
            // skips them.
            var manufacturableErrorDataMessage = new List<CellInsertionValue>();
            // Validation
            if (values == null || values.Count == 0)
                return false;

            try
            {
                // Blocks refreshes caused by the commands below. The finally block resets it and a
                // single refresh follows.
                _ignoreRefresh = true;

                // Get information about the first selected cell
                IDXSheetInfo sheet;
                IDXVariableInfo variable;
                IVariableDataIter dataIter;
                int rowSheetIndex;
                bool firstSelectionModification = true;
                // If the first cell does not map to a sheet, the special paths are skipped and
                // only the row-by-row loop runs.
                if (GetTabularDataForCell(values[0].Row, values[0].Column, out sheet, out variable, out dataIter, out rowSheetIndex))
                {
                    // When any cell in a parameter statistics table is selected, an attempt is made to get information about its paired table.
                    bool isRealTime = false;
                    string nameOfPairedParameterStatisticsTable = string.Empty;
                    // Converts table rows to sheet rows, taking the first cell as reference. For
                    // example, a first cell on table row 12 that maps to sheet row 3 gives an
                    // offset of -9, so table row 14 becomes sheet row 5.
                    int rowOffset = rowSheetIndex - values[0].Row.Index;
                    // The real-time case needs a live parameter statistics selection that binds;
                    // its probability table is the paired table.
                    if (OutlineSelectedEntity != null && OutlineSelectedEntity.Type == "ParameterStatistics" && OutlineSelectedEntity.IsAlive)
                    {
                        ParameterStatisticsDataObject stats = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<ParameterStatisticsDataObject>(OutlineSelectedEntity);
                        if (stats != null)
                        {
                            nameOfPairedParameterStatisticsTable = stats.ProbabilityTable.Name;
                            isRealTime = true;
                        }
                    }

                    // The statistics path runs only when the sheet under the first cell is a
                    // parametric table.
                    ParametricTableDataObject parametricTableData = sheet as ParametricTableDataObject;

                    // Based on the table and selection type, take necessary action
                    if (isRealTime && parametricTableData != null)
                    {
                        List<int> rowsToBeDeleted = new List<int>();

                        // In the paired table, only cells in column 0 mark their row for deletion;
                        // in other tables columns 0 and 1 do. Rows before the sheet's start and
                        // the new-row row are excluded.
                        if (parametricTableData.Name == nameOfPairedParameterStatisticsTable)
                        {
                            foreach (var cellIndex in values)
                            {
                                if (cellIndex.Row.Index + rowOffset >= 0 &&
                                    // Only the first column is editable in paired parameter statistics table.
                                    cellIndex.Row.Index < _indexHelper.LastRowTableIndexOfSheet(sheet) && cellIndex.Column.Index == 0)
                                {
                                    rowsToBeDeleted.Add(cellIndex.Row.Index + rowOffset);
                                }
                            }
                        }
                        else
                        {
                            foreach (var cellIndex in values)
                            {
                                if (cellIndex.Row.Index + rowOffset >= 0 && cellIndex.Row.Index < _indexHelper.LastRowTableIndexOfSheet(sheet))
                                {
                                    if (cellIndex.Column.Index == 0 || cellIndex.Column.Index == 1)
                                    {
                                        rowsToBeDeleted.Add(cellIndex.Row.Index + rowOffset);
                                    }
                                }
                            }
                        }

                        if (rowsToBeDeleted.Count > 0)
                        {
                            // All marked rows are deleted in one command before any value is
                            // appended, and result becomes true even if no value is written
                            // afterwards.
                            DeleteParametricTableRowInvoker.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                parametricTableData.GetDataReference(), rowsToBeDeleted);
                            result = true;
                        }

                        int lastRowIndex = -1;
                        // The index helper is rebuilt before each value because the previous write
                        // may have added a row. Each value is then written into the sheet's
                        // current new-row position, so the pasted values become new rows at the
                        // end.
                        foreach (var cellPasteValue in values)
                        {
                            RefreshIndexHelper();
                            lastRowIndex = (cellPasteValue.Row.Index == -1 ?
                                _indexHelper.LastRowTableIndexOfSheet(sheet) : cellPasteValue.Row.Index);

                            // Data is pasted starting at the last row. Pasting in the header values row is not supported.
                            result |= SetCellValueInternal(
                                new Melmedex.Utilities.Table.Row(_indexHelper.LastRowTableIndexOfSheet(sheet)),
                                cellPasteValue.Column,
                                cellPasteValue.Value,
                                true,
                                ref dialogResult);
                        }

                        if (lastRowIndex >= 0)
                        {
                            // The selection is saved at the last value's row and column, for
                            // AdjustSavedUIState to restore.
                            _indexHelper.SaveSelectionTableIndex(lastRowIndex, values[values.Count - 1].Column.Index);
                        }

                        // The values are already written, so the row-by-row loop below is skipped.
                        firstSelectionModification = false;
                    }
                    else
                    {
                        // Are we working with an input parameter that has been set to be continuous using levels?
                        InputParameterDataObject inputParameterData = sheet as InputParameterDataObject;
                        // This path only applies to writable sheets of inputs that are continuous
                        // with levels. Discrete inputs and other sheets go straight to the
                        // row-by-row loop.
                        if (!IsSheetReadOnly(sheet) && inputParameterData != null && inputParameterData.IsContinuousUsingLevels)
                        {
                            List<int> levelsToBeDeleted = new List<int>();

                            foreach (var cellPasteValue in values)
                            {
                                // Text that is not a number throws here; the outer catch then ends
                                // the paste before anything is deleted or written.
                                double currentValue = Convert.ToDouble(cellPasteValue.Value, CultureInfo.InvariantCulture);
                                if (currentValue > inputParameterData.UpperBound || currentValue < inputParameterData.LowerBound)
                                {
                                    // The out-of-range dialog appears at most once per paste. Its
                                    // answer is reused for later values and passed by ref to
                                    // SetCellValueInternal, so it does not ask again.
                                    if (dialogResult == DialogResult.None)
                                    {
                                        string dataIssueBuilder = Melmedex.Core.Locale.Message.Format("You have entered a value which falls outside of the current variation range. You can either cancel the operation or continue and extend automatically the variation range. If results and design points exist, they will be lost.");
                                        dialogResult = MessageBox.Show(UIManager.Instance.MainWindow.Window, dataIssueBuilder, Melmedex.Core.Locale.Message.Format("MELMEDEX DesignXplorer"), MessageBoxType.Warning, MessageBoxButtons.OkCancel, MessageBoxDefaultButton.Button2);
                                    }

                                    // A declined value is remembered so that the row-by-row loop
                                    // skips it, and its existing level is not deleted.
                                    if (dialogResult != DialogResult.OK)
                                    {
                                        // User has canceled
                                        manufacturableErrorDataMessage.Add(cellPasteValue);
                                        continue;
                                    }
                                }

                                // Accepted values on existing level rows, not the new-row row,
                                // mark that level for deletion; the row-by-row loop then adds the
                                // replacement levels.
                                if ((cellPasteValue.Row.Index < _indexHelper.LastRowTableIndexOfSheet(sheet)) && (cellPasteValue.Row.Index + rowOffset >= 0))
                                {
                                    levelsToBeDeleted.Add(cellPasteValue.Row.Index + rowOffset);
                                }
                            }

                            if (levelsToBeDeleted.Count > 0)
                            {
                                // The old levels go first. SetCellValueInternal is then called
                                // with fromSetRangeValueByListofValues true, so it only adds
                                // levels and does not delete another one.
                                DeleteParameterLevelsCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                                                           inputParameterData.GetDataReference(), levelsToBeDeleted);
                                result = true;
                            }
                        }
                    }
                }

                if (firstSelectionModification)
                {
                    // rowIndices holds the column that started the current target row. Seeing that
                    // column again means the values have moved on to the next row of the
                    // selection.
                    var rowIndices = new List<int>();
                    int lastRowIndex = -1;

                    foreach (var cellPasteValue in values)
                    {
                        if (manufacturableErrorDataMessage.Contains(cellPasteValue))
                        {
                            continue;
                        }

                        RefreshIndexHelper();

                        // For example, values at (r5,c1), (r5,c2) and (r6,c1) go to row 5, row 5
                        // and row 6. The target row is clamped to the new-row index, and a row
                        // index of -1 maps to that index.
                        if (rowIndices.Contains(cellPasteValue.Column.Index) || lastRowIndex == -1)
                        {
                            lastRowIndex = cellPasteValue.Row.Index == -1 ? _indexHelper.LastRowTableIndexOfSheet(sheet) : Math.Min(cellPasteValue.Row.Index, _indexHelper.LastRowTableIndexOfSheet(sheet));
                            rowIndices.Clear();
                            rowIndices.Add(cellPasteValue.Column.Index);
                        }

                        // The results are combined with |=, so any successful write makes the
                        // paste count as changed.
                        result |= SetCellValueInternal(
                            new Melmedex.Utilities.Table.Row(lastRowIndex),
                            cellPasteValue.Column,
                            cellPasteValue.Value,
                            true,
                            ref dialogResult);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged. Writes that succeeded before the exception still
                // count and still trigger the refresh below.
                TraceWriter.WriteLine(ex.ToString());
            }
            finally
            {
                _ignoreRefresh = false;
            }

            if (result)
            {
                // One refresh after all writes, because the refreshes inside them were blocked.
                RefreshData(false);
            }

            return result;
        }

        /// <summary>
        /// Writes a two-dimensional block starting at the anchor cell. Null entries are skipped,
        /// and rows that are entirely null do not advance the target row. For example, rows [a,b],
        /// [null,null], [c,d] anchored at row 4 are written to rows 4 and 5. This overload neither
        /// blocks refreshes nor refreshes itself.
        /// </summary>
        public override bool SetRangeValue(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column, string[,] values)
        {
            bool result = false;

            DialogResult defaultDialogResult = DialogResult.None;

            try
            {
                int rowsChoppedByValidation = 0;

                for (int i = 0; i < values.GetLength(0); ++i)
                {
                    bool emptyRow = true;

                    for (int j = 0; j < values.GetLength(1); ++j)
                    {
                        string value = values[i, j];
                        if (value != null)
                        {
                            emptyRow = false;
                            // The call comes before "|| result", so every cell is attempted even
                            // after an earlier success.
                            result = SetCellValueInternal(new Melmedex.Utilities.Table.Row(row.Index + rowsChoppedByValidation),
                                        new Melmedex.Utilities.Table.Column(column.Index + j), value, false, ref defaultDialogResult) || result;
                        }
                    }

                    // ignore empty rows
                    if (!emptyRow)
                        rowsChoppedByValidation++;
                }
            }
            catch (Exception ex)
            {
                TraceWriter.WriteLine(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// A cell flagged to use a manufacturable value commits the user's raw input. Any other
        /// flagged cell rejects its whole row. If any row is rejected, the user chooses OK to paste
        /// only the valid rows or Cancel to abort, and the return value reports that choice.
        /// </summary>
        protected override bool ValidateNewValue(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column, object[,] values)
        {
            int rejectedRowCount = 0;

            // for all rows
            for (int i = 0; i < values.GetLength(0); ++i)
            {
                bool removedRow = false;
                // for all columns
                for (int j = 0; j < values.GetLength(1); ++j)
                {
                    ExceptionalCellEdit cell = values[i, j] as ExceptionalCellEdit;
                    if (cell != null)
                    {
                        if (cell.Exception == ExceptionalCellEdit.ExceptionType.UseManufacturableValue)
                        {
                            cell.ValueToCommit = cell.UserInput;
                        }
                        // ignore the row
                        else
                        {
                            removedRow = true;
                            // The remaining cells of the row need not be checked once one cell
                            // rejects it.
                            break;
                        }
                    }
                }

                if (removedRow)
                {
                    // Every cell of a rejected row is emptied, including manufacturable cells
                    // already accepted in the loop above. Flagged cells get a null value to commit
                    // and plain entries become null.
                    for (int j = 0; j < values.GetLength(1); ++j)
                    {
                        ExceptionalCellEdit cell = values[i, j] as ExceptionalCellEdit;
                        if (cell != null)
                            cell.ValueToCommit = null;
                        else
                            values[i, j] = null;
                    }

                    rejectedRowCount++;
                }
            }

            if (rejectedRowCount > 0)
            {
                // For example, a three-row paste with one flagged row reports 1 row; OK pastes the
                // other two.
                string message = Melmedex.Core.Locale.Message.Format(
                    "The pasted data contain {0} rows with invalid data (e.g. values outside of the variation range of the input parameters, unknown level, etc). Click OK to paste only the valid rows, or CANCEL to abort the operation without pasting any data."
                    , rejectedRowCount);

                DialogResult result = MessageBox.Show(UIManager.Instance.MainWindow.Window, message,
                        Melmedex.Core.Locale.Message.Format("MELMEDEX DesignXplorer"), MessageBoxType.Warning, MessageBoxButtons.OkCancel, MessageBoxDefaultButton.Button1);

                return result == DialogResult.OK;
            }

            return true;
        }

        /// <summary>
        /// Single-cell edit. Refreshes are blocked during the write and one refresh follows a
        /// success. Exceptions are logged and give false. The dialog state starts as None, so an
        /// out-of-range value still gets its prompt.
        /// </summary>
        public override bool SetCellValue(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column, string value)
        {
            bool result = false;
            DialogResult defaultDialogResult = DialogResult.None;
            try
            {
                _ignoreRefresh = true;
                result = SetCellValueInternal(row, column, value, false, ref defaultDialogResult);
            }
            catch (Exception ex)
            {
                TraceWriter.WriteLine(ex.ToString());
            }
            finally
            {
                _ignoreRefresh = false;
            }

            if (result)
            {
                RefreshData(false);
            }

            return result;
        }

        protected override DataSpec GenerateSpecForVariable(ISheetInfo sheet, IVariableInfo varInfo)
        {
            // The DX variable's own spec is preferred. The base spec is used when the variable is
            // not a DX variable or has no spec.
            DataSpec spec = null;
            IDXVariableInfo dxVar = varInfo as IDXVariableInfo;
            if (dxVar != null)
            {
                spec = dxVar.DataSpec;
            }

            return spec ?? base.GenerateSpecForVariable(sheet, varInfo);
        }
        protected override string GetDisplayText(double value)
        {
            // NaN values show as empty cells.
            if (double.IsNaN(value))
            {
                return string.Empty;
            }

            return base.GetDisplayText(value);
        }

        protected override bool ShowUnitRowForSheet(ISheetInfo sheet)
        {
            return false;
        }

        protected override bool IsUndefinedValue(double value)
        {
            // NaN counts as undefined, matching the empty display above.
            return double.IsNaN(value);
        }

        protected override bool SetBulkValueInSingleCommand
        {
            get { return false; }
        }

        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            // After an edit that created a new entry, focus moves to the saved cell so the user
            // continues there. The saved selection is cleared on every call, so a selection saved
            // by an edit that created no entry is dropped.
            if (_indexHelper.SelectionSaved && _newEntry)
            {
                TableViewUIState tableViewUIState = this.UIState as TableViewUIState;
                tableViewUIState.SetFocusedCell(_indexHelper.SelectionRowViewIndex,
                                                    _indexHelper.SelectionColumnViewIndex, null, string.Empty);
                _newEntry = false;
            }

            _indexHelper.ClearSelection();

            base.AdjustSavedUIState(view, forModelHook);
        }

        public override List<Melmedex.Utilities.Table.Column> GetColumns()
        {
            // Sorting is enabled only when there is a single sheet, which then sorts globally.
            // With several sheets the columns cannot be sorted and use per-block sorting. The
            // first column takes the sheet's own sorting type.
            List<Melmedex.Utilities.Table.Column> columns = base.GetColumns();

            // GetAvailableSheets ignores its argument, so null is fine here.
            bool singleSheet = GetAvailableSheets(null).Count() == 1;

            Melmedex.Utilities.Table.Column.ColumnSortingMethod sortMethod = singleSheet
                ? Melmedex.Utilities.Table.Column.ColumnSortingMethod.Global
                : Melmedex.Utilities.Table.Column.ColumnSortingMethod.PerDataBlock;

            foreach (var column in columns)
            {
                column.IsSortable = singleSheet;
                column.SortingMethod = sortMethod;
            }

            if (columns.Count > 0)
            {
                if (singleSheet)
                {
                    var sheet = GetAvailableSheets(null).ElementAt(0) as IDXSheetInfo;
                    if (sheet != null)
                        columns[0].SortingMethod = sheet.SortingType;
                }
            }

            // Records where the update-order column sits, for GetSortedColumns.
            if (_hasUpdateOrderColumn)
                _updateOrderColumn = 1;
            else
                _updateOrderColumn = -1;

            return columns;
        }

        /// <summary>
        /// Styles cells after the base class. Header variables get the add-row label and a column
        /// span. Data rows get min-max bolding, goodness-of-fit ratings and integer text for
        /// manufacturable values. Cells with a design set also get access, state, colour, report
        /// image and design point buttons, plus response-point tracking. Each data row cell then
        /// gets a DXCellTag.
        /// </summary>
        protected override void CustomizeDataCell(ISheetInfo sheet, IVariableInfo variable, IVariableDataIter varDataIter,
            int rowIndexInTable, TableCellInfo cell)
        {
            // The base class fills the cell first; the values set below override it.
            base.CustomizeDataCell(sheet, variable, varDataIter, rowIndexInTable, cell);

            IDXVariableInfo dbInfo = variable as IDXVariableInfo;
            if (dbInfo == null)
            {
                return;
            }

            IDXSheetInfo dxSheetInfo = sheet as IDXSheetInfo;

            ParametricTableHeaderVariable headerVariable = variable as ParametricTableHeaderVariable;
            if (headerVariable != null)
            {
                // Row -1 is the new-row row; its header cell shows the table's add-row label.
                if (rowIndexInTable == -1 && headerVariable.ParametricTable.AllowAddNewRow)
                {
                    cell.DisplayText = headerVariable.ParametricTable.AllowAddNewRowLabel;
                }

                // On presentation sheets with the update-order column shown, header cells span two
                // columns, except on row -2.
                if (sheet is PresentationSheetInfo && _hasUpdateOrderColumn && rowIndexInTable != -2)
                {
                    cell.ColSpan = 2;
                }
            }
            else if (dxSheetInfo != null && rowIndexInTable == -1 && dxSheetInfo.AllowAddNewRow &&
                        dbInfo.DataType == DatamType.text && !(variable is ParametricTableReportImageVariable))
            {
                // On sheets that allow new rows, text cells of the new-row row show the sheet's
                // add-row label; the report image column does not.
                cell.DisplayText = dxSheetInfo.AllowAddNewRowLabel;
            }

            // Only data rows (index 0 and up) get the styling below and a tag.
            if (rowIndexInTable >= 0)
            {
                DataReference entity = null;
                ParametricTableDataObject dataObject = null;
                // dataObject comes from a DX variable's parametric table. It stays null for other
                // variables, which skips the design-set part.
                DXVariableInfoBase fbVar = variable as DXVariableInfoBase;
                if (fbVar != null)
                {
                    dataObject = fbVar.ParametricTable;
                }

                ParametricTableVariable parametricSheetVar = variable as ParametricTableVariable;
                if (parametricSheetVar != null)
                {
                    if (_outlineSelectedEntity != null)
                    {
                        // In a min-max search that is the current provider, a row bolds the
                        // variable whose index equals the row plus DimCol minus DimRow. For
                        // example, with DimCol 5 and DimRow 2 the offset is 3, so row 0 bolds the
                        // variable with index 3.
                        if (_outlineSelectedEntity == TabularDataProvider && _outlineSelectedEntity.Type == "MinMaxSearch")
                        {
                            // Parameters used in min-max search sheet by clicking the optimum row of Input Parameters are bold

                            int headerRowOffset = dataObject.DimCol - dataObject.DimRow;

                            if (parametricSheetVar.Index == rowIndexInTable + headerRowOffset)
                                cell.FontBold = true;

                            // Outputs may be derived or have an analytical origin,
                            // which makes it impossible to change their values.
                            if (parametricSheetVar.Parameter.Type == "OutputParameter")
                            {
                                var foMeta = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<OutputParameterDataObject>(parametricSheetVar.Parameter);
                                // Output values that are not derived, or that are derived from
                                // other outputs, get the response-surface colour.
                                if (foMeta.IsDerivedDependentFromOutput || !foMeta.IsDerived)
                                    cell.ForeColor = _colorOfResponseSurfaceOutputValues;
                            }
                        }
                        else if (_outlineSelectedEntity.Type == "GoodnessOfFit")
                        {
                            // The table's DimRow is read under the container's read lock. One row
                            // per table height is never rated: row 3 when DimRow is 7, row 2 when
                            // it is 6, row 1 when it is 5. Any other DimRow rates every row.
                            int dimRow;
                            using (Core.Commands.CurrentContext.AsQueryContext.ContainerReadLock(dataObject.GetDataReference().Container))
                                dimRow = (int)Core.Commands.CurrentContext.AsQueryContext.Project.GetProperty(dataObject.GetDataReference(), "DimRow");

                            if (((dimRow == 7) && (rowIndexInTable != 3)) ||
                                ((dimRow == 6) && (rowIndexInTable != 2)) ||
                                ((dimRow == 5) && (rowIndexInTable != 1)))
                            {
                                // The displayed text is parsed with the invariant culture to get
                                // the value that is rated.
                                var floatingPtVal = Convert.ToDouble(cell.DisplayText, CultureInfo.InvariantCulture);
                                // Row 0 (unless DimRow is 5) and row 1 when DimRow is 7 get the
                                // coefficient-of-determination rating; other rows get the maximum
                                // relative residual rating. For example, with DimRow 6, row 0 uses
                                // the first, row 1 the second, row 2 is skipped and row 3 uses the
                                // second.
                                int rating;
                                // Set Coefficient of Determination rating
                                if ((rowIndexInTable == 0 && dimRow != 5) || (dimRow == 7 && rowIndexInTable == 1))
                                    rating = GoodnessOfFitDataObject.CalculateCoefDetRating(floatingPtVal);
                                else    // Other goodness-of-fit values
                                    rating = GoodnessOfFitDataObject.CalculateMaxRelResRating(floatingPtVal);

                                Utilities.Singleton<ImageHelper>.Instance.SetRatingImage(cell, rating);
                            }
                        }
                    }

                    // Manufacturable values show the raw integer from the iterator, with no number
                    // format.
                    if (varDataIter is ParametricTableVariable.ManufacturableParameterDataIter)
                    {
                        // Value shall be displayed as is, no number format is to be applied on it!
                        cell.DisplayText = varDataIter.GetAsInteger().ToString(CultureInfo.InvariantCulture);
                    }
                }

                IDesignSet designSet = null;

                // Holds whether the sheet is read-only. A read-only sheet makes output cells
                // read-only and keeps the design set out of the cell tag.
                bool iAmASheetOfType4OrMore = IsSheetReadOnly(sheet);
                if (dataObject != null)
                {
                    DXVariableDataIter iter = varDataIter as DXVariableDataIter;
                    if (iter != null)
                    {
                        // Only DX iterators carry a design set. Without one, the design-set
                        // styling and response-point lookup below are skipped.
                        designSet = iter.GetDesignSet();
                    }

                    if (designSet != null)
                    {
                        if (_model == null)
                        {
                            // Without a model, the cell returns early and gets no tag.
                            return;
                        }

                        // Output parameter cells
                        if (parametricSheetVar != null)
                        {
                            if (parametricSheetVar.Parameter != null && parametricSheetVar.Parameter.Type == "OutputParameter")
                            {
                                OutputParameterDataObject foMeta = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<OutputParameterDataObject>(parametricSheetVar.Parameter);

                                // An output cell is writable only when the design set allows
                                // output edits, the output is not derived and the sheet is
                                // writable. Otherwise it is greyed, and its state is chosen in
                                // this order: design set failed (the tooltip shows the failure
                                // message), derived outputs failed, or stale while a background
                                // update runs for this model and design set.
                                if (designSet.OutputValuesEditable && !foMeta.IsDerived && !iAmASheetOfType4OrMore)
                                {
                                    cell.Spec.Access = SpecAccess.Writable;
                                }
                                else
                                {
                                    cell.Spec.Access = SpecAccess.ReadOnly;
                                    cell.BackColor = TableView.ReadOnlyCellColor;

                                    if (designSet.Failed)
                                    {
                                        cell.ToolTipText = designSet.FailureMessage;
                                        cell.State = TableCellInfo.CellState.Error;
                                    }
                                    else if (foMeta.IsDerived && designSet.DerivedOutputsFailed)
                                    {
                                        cell.State = TableCellInfo.CellState.Error;
                                    }
                                    else if (!cell.UpToDate && _hasPendingTasks && Singleton<UpdateDesignPointsProxy>.Instance.IsRunningInBackground(_model, designSet))
                                    {
                                        cell.State = TableCellInfo.CellState.UpdateInProgress;
                                    }
                                }

                                // Response-surface design sets colour outputs that are not
                                // derived, or that are derived from other outputs.
                                if (designSet.DesignGroupType == enumDesignGroupType.ResponseSurface && (foMeta.IsDerivedDependentFromOutput || !foMeta.IsDerived))
                                    cell.ForeColor = _colorOfResponseSurfaceOutputValues;
                            }
                        }
                        else if (variable is ParametricTableUpdateOrderVariable)
                        {
                            // Update-order cells are always writable, even on read-only sheets;
                            // SetCellValueInternal lets update-order edits through read-only
                            // sheets as well.
                            cell.Spec.Access = SpecAccess.Writable;
                        }
                        else if (variable is ParametricTableReportImageVariable)
                        {
                            // report image cells
                            if (_hasReportImageColumn)
                            {
                                // The report image name is fetched again from the scratch
                                // container for each cell, so the column follows the current
                                // setting.
                                DataObjectContainer scratchContainer;
                                using (Core.Commands.CurrentContext.AsQueryContext.ContainerReadLock(MetaModel.Container))
                                    scratchContainer = Core.Commands.CurrentContext.AsQueryContext.Project.GetContainerObject(MetaModel.Container, "DesignXplorer_MagicKey") as DataObjectContainer;

                                _reportImageManagerBase.FetchReportImageNameAndPaths(scratchContainer);

                                string reportImageName = _reportImageManagerBase.ReportImageName;

                                if (reportImageName != DesignPointReportSettingEntity.DefaultReportImageName)
                                {
                                    ParameterSetDataBaseObserver parameterSetObserver = Melmedex.DesignXplorer.Commands.Addin.ParameterSetObserver;
                                    if (parameterSetObserver != null)
                                    {
                                        DataReference designPointDataRef = parameterSetObserver.GetLink(designSet);
                                        if (designPointDataRef != null)
                                        {
                                            DesignPointEntity designPointEntity = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<DesignPointEntity>(designPointDataRef);

                                            // When the design point has an image, the cell shows
                                            // an 80-pixel thumbnail button, cached under the
                                            // design point name plus the image name. Otherwise it
                                            // shows a disabled 1×1 placeholder button.
                                            string reportImageToBeDisplayed = _reportImageManagerBase.GetDesignPointReportImagePath(designPointDataRef);
                                            if (reportImageToBeDisplayed != null)
                                            {
                                                string designPointReportImage = designPointDataRef.Name + " " + reportImageName;
                                                Image image = ReportImageCache.Instance.GetOrCreateIcon(designPointReportImage, reportImageToBeDisplayed, 80);

                                                cell.ButtonImage = image;
                                                cell.ButtonEnabled = true;
                                                cell.ShowEditButton = true;
                                                cell.ToolTipText = designPointEntity.DisplayText + " " + reportImageName;
                                            }
                                            else
                                            {
                                                cell.ButtonImage = new Image(1, 1);
                                                cell.ButtonEnabled = false;
                                                cell.ShowEditButton = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Design point column

                            ParameterSetDataBaseObserver parameterSetObserver = Melmedex.DesignXplorer.Commands.Addin.ParameterSetObserver;
                            // The design point column shows a button labelled with the design
                            // point's display text. It is disabled unless the point is retained
                            // and the design point action feature is on; then it gets the post
                            // icon and becomes enabled.
                            if (parameterSetObserver != null)
                            {
                                DataReference designPointDataRef = parameterSetObserver.GetLink(designSet);
                                if (designPointDataRef != null)
                                {
                                    DesignPointEntity designPointEntity = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<DesignPointEntity>(designPointDataRef);

                                    cell.ButtonEnabled = false;
                                    cell.ButtonText = designPointEntity.DisplayText;
                                    cell.ShowEditButton = true;

                                    if (designPointEntity.Retained &&
                                        Features.Current.GetFeatureState("DesignXplorer.DesignPointAction").IsEnabled)
                                    {
                                        cell.ButtonToolTip = Melmedex.Core.Locale.Message.Format("Click to post treatment.");
                                        cell.ButtonImage = _imagePost;
                                        cell.ButtonEnabled = true;
                                    }
                                }
                            }

                            // With the approval feature on, design sets the model reports as
                            // approved get the approved icon and a warning tooltip.
                            if (Features.Current.GetFeatureState("DesignXplorer.ApprovalStateForNonParametricChange").IsEnabled &&
                               IsApprovedDesignSet(designSet))
                            {
                                cell.Image = _imageApproved;
                                cell.ToolTipText = Melmedex.Core.Locale.Message.Format("This design point was user-approved but may include non-parametric changes to the model");
                            }
                        }

                        // response point
                        if (DXFrameworkExtensions.HasResponsePoints(_model))
                        {
                            // When the model has response points, the one named after this design
                            // set is looked up in the evaluation container. It is tracked so that
                            // its edits refresh the table, and it goes into the tag as the entity.
                            var nodeRef = new TypeNamePair("ResponsePoint", designSet.Name);
                            EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(Core.Commands.CurrentContext.AsQueryContext, _model);
                            DataObject value;
                            if (container.TryGetDataObject(nodeRef, out value))
                            {
                                entity = value.GetDataReference();
                                _trackHelper.TrackEntity(entity);
                            }
                        }
                    }
                }

                // Read-only sheets put no design set in the tag.
                IDesignSet cellDesignSet = iAmASheetOfType4OrMore ? null : designSet;

                // GetParameterName reads the variable back from this tag.
                cell.Tag = new DXCellTag(dxSheetInfo, entity, variable, rowIndexInTable, cellDesignSet);
            }

        }

        private bool IsApprovedDesignSet(IDesignSet designSet)
        {
            // With no model or no design set, the answer is false; otherwise the bound model
            // decides.
            if (_model == null || designSet == null)
            {
                return false;
            }

            ModelDataObject model = Core.Commands.CurrentContext.AsQueryContext.Project.Bind<ModelDataObject>(_model);
            if (model == null)
                return false;

            return model.IsApprovedDesignSet(designSet);
        }

        /// <summary>
        /// Opens the report image dialog for the design point of the clicked row. The dialog is
        /// named with the entity name and the last fetched report image name, and titled with the
        /// display text and that name. The value is returned unchanged, so the click never alters
        /// the cell.
        /// </summary>
        public override string OnEditButtonClick(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column, string value)
        {
            // Extract additional information
            IDXSheetInfo sheet;
            IDXVariableInfo variable;
            IVariableDataIter dataIter;
            int rowSheetIndex;
            GetTabularDataForCell(row, column, out sheet, out variable, out dataIter, out rowSheetIndex);

            DXVariableDataIter iter = dataIter as DXVariableDataIter;
            string reportImageName = _reportImageManagerBase.ReportImageName;

            if (iter != null)
            {
                IDesignSet designSet = iter.GetDesignSet();

                if (designSet != null)
                {
                    ParameterSetDataBaseObserver parameterSetObserver = Melmedex.DesignXplorer.Commands.Addin.ParameterSetObserver;
                    if (parameterSetObserver != null)
                    {
                        DataReference designPointDataRef = parameterSetObserver.GetLink(designSet);
                        if (designPointDataRef != null)
                        {
                            DesignPointEntity designPointEntity = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<DesignPointEntity>(designPointDataRef);
                            ReportImageDialog.PopupDialog(designPointEntity.Name + " " + reportImageName, designPointEntity.DisplayText + " " + reportImageName);
                        }
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Restores the two per-container dictionaries from alternating key and value fields. An
        /// empty sort value clears the sort map. An odd field count makes index + 1 go out of
        /// range, and the catch then clears that map. Visibility parsing stops at the first value
        /// that is not a boolean and keeps the earlier pairs: "A\ttrue\tB\tx" gives only A = true.
        /// </summary>
        protected override void InitFromRegistry(RegistryKey modelKey)
        {
            base.InitFromRegistry(modelKey);
            try
            {
                var sortedColumnData = modelKey.GetStringValue("SortedColumnByContainer");
                if (!string.IsNullOrEmpty(sortedColumnData))
                {
                    string[] sortedColumnValues = sortedColumnData.Split(new string[] { UpdateOrderColumnVisibilityStateSeparator }, StringSplitOptions.RemoveEmptyEntries);
                    for (int index = 0; index < sortedColumnValues.Length; index = index + 2)
                    {
                        _sortedColumnByContainer[sortedColumnValues[index]] = sortedColumnValues[index + 1];
                    }
                }
                else
                {
                    _sortedColumnByContainer.Clear();
                }
            }
            catch
            {
                _sortedColumnByContainer.Clear();
            }

            try
            {
                var dataOrder = modelKey.GetStringValue("VisibleUpdateOrderColumns");
                if (!string.IsNullOrEmpty(dataOrder))
                {
                    string[] values = dataOrder.Split(new string[] { UpdateOrderColumnVisibilityStateSeparator }, StringSplitOptions.RemoveEmptyEntries);
                    for (int index = 0; index < values.Length; index = index + 2)
                    {
                        string dataContainerName = values[index];
                        bool visible;
                        if (!bool.TryParse(values[index + 1], out visible))
                        {
                            break;
                        }
                        _visibleUpdateOrderColumns[dataContainerName] = visible;
                    }
                }
            }
            catch
            {
                _visibleUpdateOrderColumns.Clear();
            }
        }

        protected override void SaveToRegistry(RegistryKey modelKey)
        {
            base.SaveToRegistry(modelKey);

            // Nothing of this model is saved before a provider exists; the base state is already
            // written.
            if (TabularDataProvider == null)
                return; // tabular data has not been set yet

            // The current view sort is captured under the current container before the map is
            // written.
            StoreCurrentSortedColumns();

            if (_sortedColumnByContainer != null && _sortedColumnByContainer.Count > 0)
            {
                var keyValuePairString = new StringBuilder();
                foreach (var containerName in _sortedColumnByContainer.Keys)
                {
                    // Empty container names are skipped, because RemoveEmptyEntries would drop
                    // them on reading and shift every later key/value pair.
                    if (string.IsNullOrEmpty(containerName))
                    {
                        continue;
                    }
                    keyValuePairString.Append(containerName).Append(UpdateOrderColumnVisibilityStateSeparator).Append(_sortedColumnByContainer[containerName]).Append(UpdateOrderColumnVisibilityStateSeparator);
                }
                modelKey.SetValue("SortedColumnByContainer", keyValuePairString.ToString());
            }
            else
            {
                // An empty map is written as an empty string, which InitFromRegistry reads back as
                // "clear".
                modelKey.SetValue("SortedColumnByContainer", "");
            }

            // When the visibility map is empty, no visibility value is written.
            if (_visibleUpdateOrderColumns != null && _visibleUpdateOrderColumns.Count > 0)
            {
                var keyValuePairString = new StringBuilder();
                foreach (var dataContainerName in _visibleUpdateOrderColumns.Keys)
                {
                    if (string.IsNullOrEmpty(dataContainerName))
                    {
                        continue;
                    }
                    keyValuePairString.Append(dataContainerName).Append(UpdateOrderColumnVisibilityStateSeparator).Append(_visibleUpdateOrderColumns[dataContainerName].ToString()).Append(UpdateOrderColumnVisibilityStateSeparator);
                }
                modelKey.SetValue("VisibleUpdateOrderColumns", keyValuePairString.ToString());
            }
        }

        /// <summary>
        /// Copies the view's current sort into the map under the provider's container. An empty
        /// sort removes the entry, so that container comes back unsorted.
        /// </summary>
        private void StoreCurrentSortedColumns()
        {
            if (TabularDataProvider == null)
            {
                return;
            }

            var containerName = TabularDataProvider.Container.Name;
            if (string.IsNullOrEmpty(this.SortedColumns))
            {
                if (_sortedColumnByContainer.ContainsKey(containerName))
                {
                    _sortedColumnByContainer.Remove(containerName);
                }
            }
            else
            {
                _sortedColumnByContainer[containerName] = this.SortedColumns;
            }
        }

        #region IPromoteRow Members

        /// <summary>
        /// The row must map to a DX sheet. Rows at index 0 or below, and the new-row row of sheets
        /// that allow new rows, cannot be promoted; otherwise the sheet's flag decides.
        /// </summary>
        public bool CanPromoteRow(int rowIndex)
        {
            int rowSheetIndex;
            var sheetInfo = _indexHelper.GetSheetByTableModelRowIndex(rowIndex, out rowSheetIndex) as IDXSheetInfo;
            if (sheetInfo == null)
                return false;
            if (rowIndex <= 0 || (sheetInfo.AllowAddNewRow && rowIndex == _indexHelper.LastRowTableIndexOfSheet(sheetInfo)))
            {
                return false;
            }

            return sheetInfo.AllowPromoteRow;
        }

        /// <summary>
        /// Builds parameter-to-text values for a table row, using the invariant culture.
        /// Presentation sheets are unwrapped first. Only parametric-table sheets produce values;
        /// any other sheet, or a row outside the sheets, returns null.
        /// </summary>
        public IDictionary<DataReference, string> GetParameterValues(int rowIndex, bool inputsOnly)
        {
            Dictionary<DataReference, string> parameterValues = new Dictionary<DataReference, string>();

            int rowSheetIndex;
            ISheetInfo sheetInfo = _indexHelper.GetSheetByTableModelRowIndex(rowIndex, out rowSheetIndex);
            if (sheetInfo == null)
                return null;

            PresentationSheetInfo presentationSheetInfo = sheetInfo as PresentationSheetInfo;
            if (presentationSheetInfo != null)
                sheetInfo = presentationSheetInfo.WrappedSheetInfo;

            ParametricTableDataObject parametricTableData = sheetInfo as ParametricTableDataObject;
            if (parametricTableData == null)
                return null;

            // j is the column passed to GetValue. It advances only for parameters actually added,
            // so variables that are not parametric, and outputs when inputsOnly is set, do not
            // count.
            int j = 0;
            foreach (IDXVariableInfo var in Coerce.ToEnumerable(DXTabularData.GetVariableInfoIter(sheetInfo)))
            {
                ParametricTableVariable parametricTableVar = var as ParametricTableVariable;
                if (parametricTableVar == null)
                    continue;

                DXParameterDataObject parameterData = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<DXParameterDataObject>(parametricTableVar.Parameter);
                InputParameterDataObject inputParameter = parameterData as InputParameterDataObject;

                if (inputsOnly && inputParameter == null)
                    continue;

                // Table values are read while holding the add-in's shared lock.
                lock (Melmedex.DesignXplorer.Commands.Addin.Locker)
                {
                    if (inputParameter != null && inputParameter.Nature == InputParameterDataObject.enumParameterNature.Discrete)
                    {
                        // A discrete cell holds a level index, which is turned into the level
                        // value; for example, 2 becomes the text of GetLevel(2).
                        int levelIndex = Convert.ToInt32(parametricTableData.GetValue(rowSheetIndex, j), CultureInfo.InvariantCulture);
                        parameterValues.Add(parametricTableVar.Parameter,
                             Convert.ToString(inputParameter.GetLevel(levelIndex), CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        // Other parameters hold a number, which is written as a quantity in the
                        // parameter's data units.
                        double floatingPtVal = Convert.ToDouble(parametricTableData.GetValue(rowSheetIndex, j), CultureInfo.InvariantCulture);
                        var value = new Quantity(floatingPtVal, parameterData.DataUnits);
                        parameterValues.Add(parametricTableVar.Parameter, Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                    j++;
                }
            }

            return parameterValues;
        }

        /// <summary>
        /// Maps a view row to its sheet and returns the sheet's data reference, or null when the
        /// sheet is not a data object.
        /// </summary>
        public DataReference GetSheetDataReference(int viewRowIndex)
        {
            ISheetInfo sheetInfo = _indexHelper.GetSheetByViewRowIndex(viewRowIndex);
            var dataObject = sheetInfo as DataObject;
            if (dataObject != null)
                return dataObject.GetDataReference();

            return null;
        }

        #endregion

        internal bool AllowRemoveRow(IDXSheetInfo sheet, int sheetRowIndex)
        {
            // The new-row row (index -1) of a sheet that allows new rows cannot be removed;
            // otherwise the sheet's flag decides.
            if (AllowAddNewRow(sheet) && sheetRowIndex == -1)
            {
                return false;
            }

            return sheet.AllowRemoveRow;
        }

        /// <summary>
        /// Returns at once while an edit runs. Otherwise it refreshes the pending-task flag, then
        /// either rebuilds with a forced load, passing on whether the table is out of date, or
        /// clears the cache, reloads colour and row index and notifies observers.
        /// </summary>
        internal void RefreshData(bool bForceFullRefresh, bool isTableOutOfDate = false)
        {
            if (_ignoreRefresh)
            {
                return;
            }

            SetHasPendingTasksFlag(Core.Commands.CurrentContext.AsQueryContext);

            if (bForceFullRefresh)
            {
                SetupTabularData(true, isTableOutOfDate);
            }
            else
            {
                base.ClearCacheData(true, true);
                SetData();
                base.NotifyObservers(ViewModelEvent.UPDATE);
            }
        }

        private void SetHasPendingTasksFlag(IQueryContext context)
        {
            // The model state is read under its container's read lock. Without a model or a
            // context the flag is false.
            if (_model != null && context != null)
            {
                using (context.ContainerReadLock(_model.Container))
                {
                    var dataObject = context.Project.Bind<ModelDataObject>(_model);
                    _hasPendingTasks = dataObject.State.IsTrue(ModelStateDetails.HasRunningDownstreamTask);
                }
            }
            else
            {
                _hasPendingTasks = false;
            }
        }

        /// <summary>
        /// Translates SortedColumns into "name:order" strings. Column 0 becomes "Name", the
        /// update-order column becomes "UpdateOrder", and any other column becomes the parameter
        /// name found in row 1. For example, "0+;3-" gives "Name:+" and then that parameter's name
        /// with ":-". The iterator is lazy, so it reads the state current when it is enumerated.
        /// </summary>
        internal IEnumerable<string> GetSortedColumns()
        {
            if (!string.IsNullOrEmpty(this.SortedColumns))
            {
                var sb = new StringBuilder();
                foreach (var item in this.SortedColumns.Split(TableViewSortedColumnSeparator))
                {
                    var orderType = item.EndsWith("-") ? "-" : "+";
                    int columnIndex;
                    if (!Int32.TryParse(item, out columnIndex))
                    {
                        // An entry with a trailing sign fails the plain parse, so its last
                        // character is dropped before parsing.
                        columnIndex = Int32.Parse(item.Substring(0, item.Length - 1));
                    }
                    string columnHeaderExpression;
                    if (columnIndex == 0)
                    {
                        columnHeaderExpression = "Name";
                    }
                    else if (_updateOrderColumn == columnIndex)
                    {
                        columnHeaderExpression = "UpdateOrder";
                    }
                    else
                    {
                        // Row 1 is used to find the column's variable. A column whose cell has no
                        // parametric tag yields an empty name.
                        columnHeaderExpression = GetParameterName(new Melmedex.Utilities.Table.Row(1), new Melmedex.Utilities.Table.Column(columnIndex));
                    }
                    sb.Length = 0;
                    var sortedColumnKeyValuePair = sb.AppendFormat("{0}:{1}", columnHeaderExpression, orderType).ToString();
                    yield return sortedColumnKeyValuePair;
                }
            }
        }

        private string GetParameterName(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column col)
        {
            // The name comes from the DXCellTag that CustomizeDataCell put on the cell.
            TableCellInfo cellInfo = GetCellData(row, col);
            if (cellInfo != null)
            {
                var cellTag = cellInfo.Tag as DXCellTag;
                if (cellTag != null)
                {
                    var parameterData = cellTag.Variable as ParametricTableVariable;
                    if (parameterData != null)
                    {
                        return parameterData.Parameter.Name;
                    }
                }
            }
            return string.Empty;
        }

        internal void SortWithUpdateOrderColumn()
        {
            // Shows the update-order column and, with a single sheet, sorts ascending by it as
            // column 1. With several sheets the columns cannot be sorted, so the sort is cleared.
            // The old sort is replaced rather than remapped, and the caller must refresh.
            if (CanDisplayUpdateOrderColumn)
            {
                SetUpdateOrderColumnVisibility(true);
                if (DXTabularData.SheetCount == 1)
                {
                    this.SortedColumns = "1+";
                }
                else
                {
                    this.SortedColumns = string.Empty;
                }
            }
        }

        internal bool CanRefreshData(DataReference model)
        {
            // True when the given model is the provider, or when the outline selection is the
            // provider and lives in the model's container or in its evaluation container. Past the
            // first check, model must not be null.
            if (model == TabularDataProvider)
                return true;

            if (_outlineSelectedEntity != null && _outlineSelectedEntity == TabularDataProvider)
            {
                if (_outlineSelectedEntity.Container == model.Container)
                {
                    return true;
                }

                if (_outlineSelectedEntity.Container == Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerReference(Core.Commands.CurrentContext.AsQueryContext, model.Container.Name))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stores the old provider's sort, then picks the provider and label. The data is reloaded
        /// only when the bound data object changed or a load is forced. A reload clears tracking
        /// and cache, tracks the report setting, provider and sheets, sets the update-order flags,
        /// rebuilds the row index, attaches the sheets and restores the container's sort.
        /// </summary>
        void SetupTabularData(bool forceLoad, bool isTableOutOfDate = false)
        {
            IDXTabularData old = DXTabularData;

            // This must run before the provider changes, so that the sort is stored under the old
            // container.
            StoreCurrentSortedColumns();

            TabularDataProvider = null;
            DXTabularData = null;

            if (_outlineSelectedEntity != null)
            {
                TabularDataProvider = _outlineSelectedEntity;
                DXTabularData = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<IDXTabularData>(TabularDataProvider);
            }

            // Falls back to the model when the outline selection does not bind to tabular data or
            // has no sheets.
            if (DXTabularData == null || DXTabularData.SheetCount == 0)
            {
                if (_model != null)
                {
                    TabularDataProvider = _model;
                    DXTabularData = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<IDXTabularData>(TabularDataProvider);
                }

                if (DXTabularData == null || DXTabularData.SheetCount == 0)
                {
                    _label = null;
                }
                else
                {
                    _label = Addin.BuildLabelForSchematicSelection(ModelCellCoordinates, ModelCellDisplayText);
                }
            }
            else if (_outlineSelectedEntity == null || _outlineSelectedEntity == _model)
            {
                // The outline selection is the provider here; it gets the schematic label when it
                // is the model itself, and the outline label otherwise.
                _label = Addin.BuildLabelForSchematicSelection(ModelCellCoordinates, ModelCellDisplayText);
            }
            else
            {
                _label = Addin.BuildLabelForOutlineSelection(_outlineSelectedCoordinates, _outlineSelectedDisplayText);
            }

            // If the same data object is bound and no load is forced, tracking and sheets stay as
            // they are and only the label changes.
            if (DXTabularData != old || forceLoad)
            {
                // Old provider entities would otherwise keep causing refreshes; the report setting
                // is tracked again below.
                _trackHelper.ClearTracking();

                base.ClearCacheData(true, true);
                // Detaches the old sheets before the new ones are attached.
                SetTabularData(null, null);

                if (DXTabularData != null)
                {
                    if (_model != null)
                    {
                        DataReference designPointReportSetting = GetDesignPointReportSettingQuery.InvokeAndWait(Core.Commands.CurrentContext.AsQueryContext, _model);
                        if (designPointReportSetting != null)
                            _trackHelper.TrackEntity(designPointReportSetting);
                    }

                    _trackHelper.TrackEntity(TabularDataProvider);

                    if (DXTabularData.SheetCount > 0)
                    {
                        // Reset here and set back to true when any sheet has update-order data.
                        CanDisplayUpdateOrderColumn = false;
                        List<ISheetInfo> sheetInfoIter;
                        IPresentationTabularData presentationTabularData = DXTabularData as IPresentationTabularData;

                        // presentation tabular data
                        if (presentationTabularData != null)
                        {
                            // Presentation sheets are filtered by the outline entity's type, or by
                            // an empty string when nothing is selected.
                            if (_outlineSelectedEntity != null)
                            {
                                sheetInfoIter = new List<ISheetInfo>(presentationTabularData.GetPresentationSheets(_outlineSelectedEntity.Type));
                            }
                            else
                            {
                                sheetInfoIter = new List<ISheetInfo>(presentationTabularData.GetPresentationSheets(string.Empty));
                            }

                            foreach (var sheet in sheetInfoIter)
                            {
                                _trackHelper.TrackEntity(sheet);

                                ParametricTableDataObject sheetInfoData = sheet as ParametricTableDataObject;
                                if (sheetInfoData != null)
                                {
                                    CanDisplayInsertAsDesignPoint = true;
                                    if (sheetInfoData.HasUpdateOrder)
                                    {
                                        CanDisplayUpdateOrderColumn = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Plain tabular data contributes all its sheets. The enumerator is
                            // reset before the walk.
                            sheetInfoIter = new List<ISheetInfo>();
                            var sheetEnumerator = DXTabularData.GetSheetInfoIter();
                            sheetEnumerator.Reset();
                            while (sheetEnumerator.MoveNext())
                            {
                                ISheetInfo sheet = sheetEnumerator.Current;
                                _trackHelper.TrackEntity(sheet);
                                sheetInfoIter.Add(sheet);
                                ParametricTableDataObject sheetInfoData = sheet as ParametricTableDataObject;
                                if (sheetInfoData != null)
                                {
                                    // The out-of-date flag only refreshes property values on this
                                    // path, not for presentation sheets.
                                    if (isTableOutOfDate)
                                    {
                                        sheetInfoData.TriggerRefreshPropertyValues();
                                    }
                                    CanDisplayInsertAsDesignPoint = true;
                                    if (sheetInfoData.HasUpdateOrder)
                                    {
                                        CanDisplayUpdateOrderColumn = true;
                                    }
                                }
                            }
                        }

                        // The column shows only when it can and the container's saved visibility
                        // is true; unsaved containers start hidden.
                        _hasUpdateOrderColumn = CanDisplayUpdateOrderColumn && GetUpdateOrderColumnVisibility();
                        // SetData rebuilds the index from the sheets tracked above, before they
                        // are attached.
                        SetData();
                        SetTabularData(TabularDataProvider, sheetInfoIter);

                        if (TabularDataProvider != null)
                        {
                            var containerName = TabularDataProvider.Container.Name;

                            string sortedColumn;
                            // Restores the container's saved sort; a container without a saved
                            // sort starts unsorted.
                            if (_sortedColumnByContainer.TryGetValue(containerName, out sortedColumn))
                            {
                                this.SortedColumns = sortedColumn;
                            }
                            else
                            {
                                this.SortedColumns = string.Empty;
                            }
                        }
                    }
                }
            }
        }

        void SetData()
        {
            // The colour preference is read again on each call, so preference changes apply at the
            // next refresh.
            _colorOfResponseSurfaceOutputValues = (Melmedex.Utilities.Color)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ColorResponseSurfaceOutputValues");

            RefreshIndexHelper();
        }

        /// <summary>
        /// Walks the tracked DX sheets and records each sheet's end position. The view index counts
        /// one extra row before each sheet's rows, and both indices count the new-row row when the
        /// sheet allows it. For example, sheet A with 3 rows and new rows allowed ends at 4 and
        /// view 5; sheet B with 2 rows ends at 6 and view 8. Other sheets add nothing.
        /// </summary>
        private void RefreshIndexHelper()
        {
            _indexHelper.Clear();

            int rowIndex = 0;
            int rowViewIndex = 0;

            foreach (ISheetInfo sheetInfo in _trackHelper.Sheets)
            {
                IDXSheetInfo idxSheetInfo = sheetInfo as IDXSheetInfo;
                if (idxSheetInfo != null)
                {
                    rowViewIndex++;

                    int rowCountInSheet = idxSheetInfo.RowCount;
                    rowIndex += rowCountInSheet;
                    rowViewIndex += rowCountInSheet;

                    if (idxSheetInfo.AllowAddNewRow)
                    {
                        rowIndex++;
                        rowViewIndex++;
                    }

                    _indexHelper.AddSheet(idxSheetInfo, rowIndex, rowViewIndex);
                }
            }
        }

        bool GetTabularDataForCell(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column, out IDXSheetInfo sheet, out IDXVariableInfo variable,
            out IVariableDataIter varDataIter, out int rowSheetIndex)
        {
            variable = null;
            varDataIter = null;

            // A row outside every sheet returns false, with the sheet out value null.
            sheet = _indexHelper.GetSheetByTableModelRowIndex(row.Index, out rowSheetIndex) as IDXSheetInfo;
            if (sheet == null)
            {
                return false;
            }

            // When the update-order column exists but is hidden, its variable is still in the
            // list, so view columns are shifted past it; for example, column 1 maps to variable 2.
            uint already_visible = (uint)column.Index;
            if (CanDisplayUpdateOrderColumn && !_hasUpdateOrderColumn)
                ++already_visible;

            variable = ListOperations.TryItemAt(already_visible, Coerce.ToEnumerable(DXTabularData.GetVariableInfoIter(sheet))) as IDXVariableInfo;

            if (variable == null)
            {
                return false;
            }

            varDataIter = DXTabularData.GetVariableDataIter(sheet, variable);
            if (varDataIter != null)
            {
                // The iterator is placed on the sheet row: MoveNext reaches the first row, then
                // rowSheetIndex more steps follow.
                varDataIter.Reset();
                varDataIter.MoveNext();
                for (int i = 0; i < rowSheetIndex; i++)
                {
                    varDataIter.MoveNext();
                }
            }
            // The variable is looked up on the presentation sheet, but the caller gets the wrapped
            // sheet, which is the one the commands operate on.
            PresentationSheetInfo presentationSheetInfo = sheet as PresentationSheetInfo;
            if (presentationSheetInfo != null)
                sheet = presentationSheetInfo.WrappedSheetInfo;
            return true;
        }

        /// <summary>
        /// Routes one edit to a command by sheet and variable kind and returns true when a command
        /// ran. fromSetRangeValueByListofValues makes level edits add rather than replace.
        /// defaultDialogResult carries the out-of-range answer across the cells of one paste.
        /// </summary>
        bool SetCellValueInternal(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column, string value, bool fromSetRangeValueByListofValues, ref DialogResult defaultDialogResult)
        {
            // Extract additional information
            IDXSheetInfo sheet;
            IDXVariableInfo variable;
            IVariableDataIter dataIter;
            int rowSheetIndex;
            if (!GetTabularDataForCell(row, column, out sheet, out variable, out dataIter, out rowSheetIndex))
            {
                return false;
            }

            // Update-order values can still be edited on read-only sheets.
            bool canChangeUpdateOrderDataForTable = variable is ParametricTableUpdateOrderVariable;

            if (IsSheetReadOnly(sheet) && !canChangeUpdateOrderDataForTable)
            {
                return false;
            }

            // When any cell in a parameter statistics table is selected, an attempt is made to get information about its paired table.
            // The value of the "Table type" property of the selected entity (pair...) is explored if it was taken from real time update or from the serialization.
            // Depending on whether the selected paired table was real time update or from the serialization, more columns are accessible to enter many data for input parameters.
            bool isRealTime = false;
            string nameOfPairedParameterStatisticsTable = string.Empty;
            if (OutlineSelectedEntity != null && OutlineSelectedEntity.Type == "ParameterStatistics" && OutlineSelectedEntity.IsAlive)
            {
                ParameterStatisticsDataObject stats = Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<ParameterStatisticsDataObject>(OutlineSelectedEntity);
                if (stats != null)
                {
                    nameOfPairedParameterStatisticsTable = stats.ProbabilityTable.Name;
                    Core.DataModel.DataReference parameter = stats.Parameter;
                    isRealTime = true;
                }
            }

            ParametricTableDataObject parametricTableData = sheet as ParametricTableDataObject;
            ParametricTableVariable parametricTableVariable = variable as ParametricTableVariable;

            // Parameters table:
            if (parametricTableData != null)
            {
                // Response-point table: the new-row row creates a response point and other rows
                // edit one. The value depends on the parameter: discrete values stay as typed;
                // range values with manufacturable values are a level index turned into the level
                // value; other values are numbers in the parameter's units.
                if (parametricTableData.Name == "ResponsePoints")
                {
                    DataReference parameter = null;
                    if (parametricTableVariable != null)
                    {
                        parameter = parametricTableVariable.Parameter;
                    }
                    if (parameter == null)
                    {
                        return false;
                    }

                    InputParameterDataObject inputParameter = Core.Commands.CurrentContext.AsQueryContext.Project.Bind<InputParameterDataObject>(parameter);

                    // The new-row check uses the sheet from the index helper; rowSheetIndex is
                    // assigned again with the same mapping.
                    var sheetInfo = _indexHelper.GetSheetByTableModelRowIndex(row.Index, out rowSheetIndex);
                    if (row.Index == _indexHelper.LastRowTableIndexOfSheet(sheetInfo))
                    {
                        Dictionary<DataReference, string> parameterValues = new Dictionary<DataReference, string>();
                        if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.Discrete)
                        {
                            parameterValues.Add(parameter,
                                                Convert.ToString(value, CultureInfo.InvariantCulture));
                        }
                        else if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.Range && inputParameter.UseManufacturableValues)
                        {
                            parameterValues.Add(parameter,
                                      (inputParameter.GetLevel(Convert.ToInt32(value, CultureInfo.InvariantCulture))).ToString());
                        }
                        else
                        {
                            // Accepts group separators and exponents in the invariant culture,
                            // e.g. "1,000.5" or "1e3".
                            var floatingPtVal = double.Parse(value, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture);
                            Quantity newValue = new Quantity(floatingPtVal, ((DXParameterDataObject)inputParameter).Units);
                            parameterValues.Add(parameter, Convert.ToString(newValue, CultureInfo.InvariantCulture));
                        }

                        // Create response point.
                        CreateResponsePointCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                                                            _model,
                                                                            null,
                                                                            parameterValues);

                        // AdjustSavedUIState will move focus to this cell after the refresh.
                        _newEntry = true;
                        _indexHelper.SaveSelectionTableIndex(row.Index, column.Index);

                        return true;
                    }
                    else
                    {
                        // An existing row is edited through the response point named after the
                        // row's design set; if none is found, nothing changes.
                        DataReference targetEntity = null;
                        DXVariableDataIter iter = dataIter as DXVariableDataIter;
                        if (iter != null)
                        {
                            IDesignSet designSet = iter.GetDesignSet();
                            if (designSet != null)
                            {
                                TypeNamePair nodeRef = new TypeNamePair("ResponsePoint", designSet.Name);
                                EvaluationContainer container = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(Core.Commands.CurrentContext.AsQueryContext, _model);
                                DataObject responsePoint;
                                if (container.TryGetDataObject(nodeRef, out responsePoint))
                                {
                                    targetEntity = responsePoint.GetDataReference();
                                }
                            }
                        }

                        if (targetEntity == null)
                        {
                            return false;
                        }

                        string newValue;
                        if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.Discrete)
                        {
                            newValue = Convert.ToString(value, CultureInfo.InvariantCulture);
                        }
                        else if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.Range && inputParameter.UseManufacturableValues)
                        {
                            newValue = inputParameter.GetLevelAsString(Convert.ToInt32(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            double floatingPtVal = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                            var quantityValue = new Quantity(floatingPtVal, ((DXParameterDataObject)inputParameter).Units);
                            newValue = quantityValue.ToString();
                        }
                        SetParameterInResponsePointCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                                                         targetEntity,
                                                                         parameter,
                                                                         newValue);

                        _indexHelper.SaveSelectionTableIndex(row.Index, column.Index);

                        return true;
                    }
                }
                else if (isRealTime) // i.e. HISTORY_DB_TYPE_STATISTICS
                {
                    // Statistics real-time tables: the paired table accepts column 0 only and
                    // other tables accept columns 0 and 1. Editing the new-row row creates a row
                    // first, then the text is written at the sheet row with the unshifted column
                    // index.
                    if (parametricTableData.Name == nameOfPairedParameterStatisticsTable)
                    {
                        if (column.Index != 0)
                        {
                            // Only the first column is editable in paired Probability-1, the second column is dependent on the first.
                            return false;
                        }
                    }
                    else if (column.Index != 0 && column.Index != 1)
                    {
                        // Only the first &  middle columns are editable..
                        return false;
                    }

                    // Change standalone Parameter in table
                    if (row.Index == _indexHelper.LastRowTableIndexOfSheet(sheet))
                    {
                        // Editing the last blank row.
                        CreateParametricTableRowCommand.InvokeAndWait(
                            Core.Commands.CurrentContext.AsCommandContext, parametricTableData.GetDataReference());
                        _newEntry = true;
                    }

                    _indexHelper.SaveSelectionTableIndex(row.Index, column.Index);

                    SetParametricTableCellValueInvoker.InvokeAndWait(
                        Core.Commands.CurrentContext.AsCommandContext,
                        parametricTableData.GetDataReference(),
                        rowSheetIndex,
                        column.Index,
                        value);

                    return true;
                }
                else if (canChangeUpdateOrderDataForTable)
                {
                    // The value is parsed as an invariant number and becomes the row's update
                    // order.
                    SetRowUpdateOrderInvoker.InvokeAndWait(
                        Core.Commands.CurrentContext.AsCommandContext, parametricTableData.GetDataReference(),
                        rowSheetIndex, Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    return true;
                }
                else
                {
                    // General parametric table edit. The new-row row refuses output values when
                    // the table does not allow output edits, and otherwise creates the row before
                    // the value is written.
                    DataReference dataRef = parametricTableVariable.Parameter;
                    if (dataRef == null)
                    {
                        return false;
                    }

                    if (row.Index == _indexHelper.LastRowTableIndexOfSheet(sheet))
                    {
                        if (dataRef.Type == "OutputParameter" && !parametricTableData.OutputValuesEditable)
                        {
                            return false;
                        }

                        // Editing the last blank row.
                        CreateParametricTableRowCommand.InvokeAndWait(
                            Core.Commands.CurrentContext.AsCommandContext, parametricTableData.GetDataReference());
                        _newEntry = true;
                    }

                    _indexHelper.SaveSelectionTableIndex(row.Index, column.Index);

                    // With the update-order column shown, one more column is subtracted, and the
                    // command subtracts one again. For example, view column 3 becomes parameter
                    // column 1; with the column hidden it becomes parameter column 2.
                    if (_hasUpdateOrderColumn)
                    {
                        column.Index = column.Index - 1;
                    }

                    // Actual cell in this parameter/row/design point
                    if (dataRef.Type == "InputParameter")
                    {
                        string newValue;
                        InputParameterDataObject inputParameter =
                            Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<InputParameterDataObject>(dataRef);
                        // Discrete inputs store the text as typed. Manufacturable range inputs
                        // turn an index into a level value only when the variable displays with
                        // the manufacturable filter; otherwise the number is used in the
                        // parameter's units.
                        if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.Discrete)
                        {
                            newValue = Convert.ToString(value, CultureInfo.InvariantCulture);
                        }
                        else if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.Range &&
                                    inputParameter.UseManufacturableValues && parametricTableVariable.DisplayWithManufacturableFilter)
                        {
                            newValue = Convert.ToString(inputParameter.GetLevel(Convert.ToInt32(value, CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            double floatingPtVal = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                            var quantityValue = new Quantity(floatingPtVal, ((DXParameterDataObject)inputParameter).Units);
                            newValue = quantityValue.ToString();
                        }

                        SetParametricTableCellValueInvoker.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                                            parametricTableData.GetDataReference(),
                                                            rowSheetIndex,
                                                            column.Index - 1,
                                                            newValue);

                        return true;
                    }
                    else if (dataRef.Type == "OutputParameter")
                    {
                        // To get the latest updated designsets, we need to call GetSheetInfoAndVariableInfo Function again after Create_DP command is committed
                        // and newEntry flag is false. This is done because dataIter information is refreshed after CreateParametricTableRowCommand call but not
                        // while calling set_tabulardataValue.Then, we can retrieve information regarding designSetType and its output variable.

                        if (_newEntry && !GetTabularDataForCell(row, column, out sheet, out variable, out dataIter, out rowSheetIndex))
                        {
                            return false;
                        }

                        // On a freshly created row the cell was resolved again above, so the
                        // iterator now sees the new row's design set.
                        ParametricTableVariable.ParametricVariableDataIter iter = dataIter as ParametricTableVariable.ParametricVariableDataIter;
                        if (iter != null)
                        {
                            OutputParameterDataObject foMeta =
                                Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<OutputParameterDataObject>(dataRef);
                            IDesignSet designSet = iter.GetDesignSet();

                            // OutputValuesEditable is true only for response surface shared output parameters not for simulation outputs.
                            if (designSet != null && designSet.OutputValuesEditable)
                            {
                                // Output values are written only when the design set allows output
                                // edits; otherwise the edit returns false.
                                var floatingPtVal = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                                var quantityValue = new Quantity(floatingPtVal, ((DXParameterDataObject)foMeta).Units);
                                SetParametricTableCellValueInvoker.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                                                    parametricTableData.GetDataReference(),
                                                                    rowSheetIndex,
                                                                    column.Index - 1,
                                                                    quantityValue.ToString());

                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                // Discrete levels and continuous using levels table on inputs
                InputParameterDataObject inputParameterData = sheet as InputParameterDataObject;
                // Input parameter level tables. Row index -1 also counts as a new entry, and so
                // does the last row.
                if (inputParameterData != null)
                {
                    if (row.Index <= 0 && row.Index != -1)
                    {
                        // Editing read-only cell or empty area below last row.
                        return false;
                    }

                    try
                    {
                        bool addNewEntry = row.Index == _indexHelper.LastRowTableIndexOfSheet(sheet) || row.Index == -1;

                        if (inputParameterData.IsContinuousUsingLevels)
                        {
                            // Out-of-range values prompt once, with the answer shared across a
                            // paste; confirming extends the range. A new entry or a list paste
                            // adds a level. Editing an existing row deletes the level at row - 1
                            // and adds the new one; for example, row 3 replaces level 2.
                            double floatingPtVal = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                            if (floatingPtVal > inputParameterData.UpperBound || floatingPtVal < inputParameterData.LowerBound)
                            {
                                if (defaultDialogResult == DialogResult.None)
                                {
                                    string dataIssueBuilder = Melmedex.Core.Locale.Message.Format("You have entered a value which falls outside of the current variation range. You can either cancel the operation or continue and extend automatically the variation range. If results and design points exist, they will be lost.");
                                    defaultDialogResult = MessageBox.Show(UIManager.Instance.MainWindow.Window, dataIssueBuilder, Melmedex.Core.Locale.Message.Format("MELMEDEX DesignXplorer"), MessageBoxType.Warning, MessageBoxButtons.OkCancel, MessageBoxDefaultButton.Button2);
                                }

                                if (defaultDialogResult != DialogResult.OK)
                                {
                                    // User has canceled
                                    return false;
                                }
                            }

                            Quantity newValue = new Quantity(floatingPtVal, ((DXParameterDataObject)inputParameterData).Units);
                            string newLevel = Convert.ToString(newValue, CultureInfo.InvariantCulture);

                            List<string> levels = new List<string>();
                            levels.Add(newLevel);

                            // To fill values correctly, we need to insert a new level that is not present inside the list of levels. For
                            // each new inserted level, we need to remove the corresponding level at the correct index. Here, we add new level
                            // without removing any preexisting value if we are filling empty cells. If we change a value by using the `Enter` key
                            // the old value will be remove by firing an event that check if we are filling or editing the specified value.
                            // Fixed [SCR 158213].
                            if (addNewEntry || fromSetRangeValueByListofValues)
                            {
                                CreateParameterLevelsCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                                                            inputParameterData.GetDataReference(), levels, false);
                                _newEntry = true;
                            }
                            else
                            {
                                DeleteParameterLevelsCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                                                           inputParameterData.GetDataReference(), new int[] { row.Index - 1 });
                                CreateParameterLevelsCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                                                           inputParameterData.GetDataReference(), levels, false);
                            }

                            _indexHelper.SaveSelectionTableIndex(row.Index, column.Index);
                        }
                        else if (inputParameterData.IsDiscrete)
                        {
                            // Discrete levels need the level-count change to be confirmed, the
                            // value must be an integer, and duplicate text is refused. A new entry
                            // appends the level; otherwise the level at row - 1 gets the new text.
                            ReadOnlyCollection<string> changedProps = new ReadOnlyCollection<string>(new string[]
                            {
                                "NumberOfLevels"
                            });
                            if (!Addin.ParameterChangeIsConfirmed(Core.Commands.CurrentContext.AsQueryContext, inputParameterData.GetDataReference(), changedProps))
                            {
                                return false;
                            }

                            try
                            {
                                Convert.ToInt32(value, CultureInfo.InvariantCulture);
                            }
                            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                            {
                                // A value that is not an integer or is out of range shows an error
                                // explaining what discrete parameters are for, and nothing
                                // changes.
                                StringBuilder dataIssueBuilder = new StringBuilder();
                                dataIssueBuilder.AppendLine(Melmedex.Core.Locale.Message.Format("The value {0} is invalid for a discrete parameter level. ", value));
                                dataIssueBuilder.AppendLine(Melmedex.Core.Locale.Message.Format("Discrete parameters are designed to handle discrete design variations such as number of holes, load cases or material name. If your intent is to restrict the possible values of the parameter, please use a continuous parameter with manufacturable values."));

                                MessageBox.Show(UIManager.Instance.MainWindow.Window, dataIssueBuilder.ToString(), Melmedex.Core.Locale.Message.Format("MELMEDEX DesignXplorer"), MessageBoxType.Error, MessageBoxButtons.Ok);
                                return false;
                            }

                            // The level keeps the text as typed, and the duplicate check compares
                            // text, so "03" is accepted even when "3" exists.
                            string newLevel = value.ToString(CultureInfo.InvariantCulture);

                            List<string> levelStrings = new List<string>(inputParameterData.GetLevelsAsString(CultureInfo.InvariantCulture));
                            if (levelStrings.Contains(newLevel)) // value already exists
                                return false;

                            if (addNewEntry)
                            {
                                _newEntry = true;
                                CreateDiscreteLevelCommand.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                                                         inputParameterData.GetDataReference(), newLevel, -1, null);
                            }
                            else
                            {
                                SetDiscreteLevelValueInvoker.InvokeAndWait(Core.Commands.CurrentContext.AsCommandContext,
                                                                           inputParameterData.DiscreteLevels[row.Index - 1], newLevel);
                            }

                            _indexHelper.SaveSelectionTableIndex(row.Index, column.Index);
                        }

                        return true;
                    }
                    catch (Exception)
                    {
                        // Any failure in a level command ends the edit with false and is not
                        // logged.
                        return false;
                    }
                }
            }

            // Sheets of other kinds, and output edits that were not applied, end here.
            return false;
        }

        protected override bool IsVariableVisible(ISheetInfo sheet, IVariableInfo varInfo)
        {
            // The update-order and report image columns follow their flags; every other variable
            // follows the base class.
            if (varInfo is ParametricTableUpdateOrderVariable)
            {
                return _hasUpdateOrderColumn;
            }
            else if (varInfo is ParametricTableReportImageVariable)
            {
                return _hasReportImageColumn;
            }

            return base.IsVariableVisible(sheet, varInfo);
        }

        /// <summary>
        /// Remaps sorted-column indices when column 1 is added or removed. Hiding drops entries for
        /// column 1, moves higher columns down one and keeps column 0; showing moves column 1 and
        /// higher up one. For example, hiding "0+;1-;3+" gives "0+;2+", and showing "0+;2-" gives
        /// "0+;3-".
        /// </summary>
        private void UpdateSortedColumns(bool newVisibilityValue)
        {
            if (string.IsNullOrEmpty(this.SortedColumns))
            {
                return;
            }

            var sb = new StringBuilder();
            var previousSortedColumns = this.SortedColumns;
            foreach (string item in previousSortedColumns.Split(TableViewSortedColumnSeparator))
            {
                var orderType = item.EndsWith("-", StringComparison.Ordinal) ? "-" : "+";
                int columnIndex;
                if (!Int32.TryParse(item, out columnIndex))
                {
                    columnIndex = Int32.Parse(item.Substring(0, item.Length - 1), CultureInfo.InvariantCulture);
                }

                if (newVisibilityValue == false)
                {
                    if (columnIndex <= 1)
                    {
                        if (columnIndex == 1)
                        {
                            continue; // ignoring the index to the update order column
                        }
                    }
                    else
                    {
                        columnIndex--;
                    }
                }
                else
                {
                    if (columnIndex >= 1)
                    {
                        columnIndex = columnIndex + 1;
                    }
                }
                // Each entry is written with an explicit sign, so an entry without a sign comes
                // back with "+".
                sb.AppendFormat("{0}{1}{2}", columnIndex.ToString(CultureInfo.InvariantCulture), orderType, TableViewSortedColumnSeparator);
            }
            if (sb.Length > 0)
            {
                // Drops the trailing separator.
                sb.Length = sb.Length - 1;
            }
            this.SortedColumns = sb.ToString();
        }

        private bool GetUpdateOrderColumnVisibility()
        {
            // Reads the saved visibility for the provider's container, which must be set; unsaved
            // containers are hidden.
            string containerName = TabularDataProvider.Container.Name;
            bool visibility;
            if (_visibleUpdateOrderColumns.TryGetValue(containerName, out visibility))
            {
                return visibility;
            }
            return false;
        }

        private void SetUpdateOrderColumnVisibility(bool visible)
        {
            // Records the visibility for the container and applies it. No refresh happens here;
            // callers refresh.
            string containerName = TabularDataProvider.Container.Name;
            _visibleUpdateOrderColumns[containerName] = visible;

            _hasUpdateOrderColumn = visible;
        }
        #region ITableModelData Members

        public void RefreshData()
        {
            // Partial refresh for the interface, with no forced load.
            RefreshData(false, false);
        }

        #endregion
    }
}
