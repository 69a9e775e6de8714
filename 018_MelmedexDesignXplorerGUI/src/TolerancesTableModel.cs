/*
 * Builds an editable tolerance table for the output parameters of a response surface model.
 * Setting MetaModel clears the table and unsubscribes from events. When the new reference has the
 * ResponseSurfaceModel type, it stores the reference, fills the rows, columns and cells through
 * SetData, and subscribes to data events of the model's container. SetData keeps only non-derived
 * outputs and writes a header row plus one row per output across six columns; with no outputs it
 * produces a single "No data" cell. SetCellValue either writes the tagged property of one
 * parameter or applies the header checkbox value to all parameters, while data events, RefreshData
 * and some sort changes rebuild the whole table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;

using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.DesignXplorer.GUI
{
    internal class TolerancesTableModel : TableModel, IDXTableModel, IEventObserver
    {
        #region Variables

        /// <summary>
        /// The model whose outputs are shown; null whenever no valid model is set.
        /// </summary>
        DataReference _metaModelRef = null;
        /// <summary>
        /// Cell grid indexed as [row.Index, column.Index]; its size always matches the _rows and
        /// _columns lists built in the same SetData pass.
        /// </summary>
        TableCellInfo[,] _cells = null;
        List<Melmedex.Utilities.Table.Column> _columns = null;
        List<Melmedex.Utilities.Table.Row> _rows = null;

        string _tabText = string.Empty;
        /// <summary>
        /// Column of the header refinement checkbox. PopulateInputParametersGroup sets it to 4, the
        /// fifth of six columns, and SetCellValue uses it to recognise the "all outputs" toggle.
        /// </summary>
        int _refinementColIndex = 4;

        #endregion

        #region Constructor

        public TolerancesTableModel()
            : base()
        {
            _groupBy = -1; // Whatever the column id is -> no grouping
        }

        #endregion

        #region Other Members

        public DataReference MetaModel
        {
            get { return _metaModelRef; }
            set
            {
                // Assigning the same reference again does nothing, so there is no rebuild and no
                // second subscription.
                if (value == _metaModelRef) return;

                // ClearData also nulls _metaModelRef, so a rejected value below leaves no model
                // set and empty table arrays.
                ClearData();

                // Unsubscribe from events
                if (UIManager.Instance.EventManager != null)
                    UIManager.Instance.EventManager.Unsubscribe(this);

                // The clear and unsubscribe above stay in effect here, so a null or other-typed
                // reference leaves the table detached from events.
                if (value == null || value.Type != "ResponseSurfaceModel")
                    return;

                // Must be stored before SetData, which reads the container and outputs through
                // this reference.
                _metaModelRef = value;

                // Set data
                SetData();

                // Subscribe to events
                UIManager.Instance.EventManager.SubscribeData(this, null, _metaModelRef.Container.Name, null);
            }
        }

        /// <summary>
        /// Looks up rows and columns by their Index, which SetData makes equal to each one's list
        /// position.
        /// </summary>
        public override TableCellInfo GetCellData(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column)
        {
            return _cells[row.Index, column.Index];
        }

        public override List<Melmedex.Utilities.Table.Column> GetColumns()
        {
            return _columns;
        }

        public override List<Melmedex.Utilities.Table.Row> GetRows()
        {
            return _rows;
        }

        public override string Label
        {
            get
            {
                // The stored tab text is put before the Tolerances message with a colon between
                // them; the setter only stores that prefix.
                return string.Format("{0}: {1}", _tabText, Message.Format("Tolerances"));
            }
            set { _tabText = value; }
        }

        static readonly string _strGroupOutputParameters = Message.Format("Tolerances");
        static readonly string _strNoData = Message.Format("No data");

        static readonly string _strName = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Name");
        static readonly string _strCalculatedMinimum = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Calculated Minimum");
        static readonly string _strCalculatedMaximum = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Calculated Maximum");
        static readonly string _strMaximumPredictedError = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Maximum Predicted Error");
        static readonly string _strRefinement = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Refinement");
        static readonly string _strTolerance = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Tolerance");
        static readonly string _strToleranceUndefined = Message.Format("Enter a tolerance value in Units");

        static readonly string _strCalculatedMinimumTooltipText = Message.Format("The parameter minimum, found from Design Points or Min-Max Search");
        static readonly string _strCalculatedMaximumTooltipText = Message.Format("The parameter maximum, found from Design Points or Min-Max Search");
        static readonly string _strMaximumPredictedErrorTooltipText = Message.Format("The accuracy margin on the parameter value (in Units)");
        static readonly string _strRefinementTooltipText = Message.Format("Enable refinement for this parameter");
        static readonly string _strToleranceTooltipText = Message.Format("The accuracy margin targeted by the refinement process (in Units)");

        /// <summary>
        /// All specs share one group name. Labels use the read-only string spec and refinement uses
        /// the writable boolean spec. Values use the read-only real spec, while the writable real
        /// spec, with a minimum of 0, is used for editable tolerances.
        /// </summary>
        static readonly DataSpec _roStringOutputParametersGroup = new StringSpec() { Access = SpecAccess.ReadOnly, Group = _strGroupOutputParameters };
        static readonly BooleanSpec _rwBooleanOutputParametersGroup = new BooleanSpec() { Access = SpecAccess.ReadWrite, Group = _strGroupOutputParameters };
        static readonly RealSpec<double> _roRealOutputParametersGroup = new RealSpec<double>() { Access = SpecAccess.ReadOnly, Group = _strGroupOutputParameters };
        static readonly RealSpec<double> _rwRealOutputParametersGroup = new RealSpec<double>() { Access = SpecAccess.ReadWrite, Group = _strGroupOutputParameters, Min = 0.0 };
        #endregion

        #region Private Members

        /// <summary>
        /// Resets the model reference and all table arrays together, so the table is never left
        /// half built from an old model.
        /// </summary>
        private void ClearData()
        {
            _metaModelRef = null;
            _rows = null;
            _columns = null;
            _cells = null;
        }

        #region Data initialization

        private void SetData()
        {
            // One query context is used for both the output lookup and the cell filling below.
            IQueryContext queryContext = CurrentContext.AsQueryContext;

            DataContainerReference modelContainer = _metaModelRef.Container;
            List<DataReference> outputParameters = GetDirectOutputParameters(queryContext, modelContainer);
            int outputParameterCount = outputParameters.Count;

            #region Special case: no output to display
            // With no direct outputs the table is a 1x1 grid holding only the No data text, and
            // PopulateInputParametersGroup is not called.
            if (outputParameterCount == 0)
            {
                _rows = new List<Melmedex.Utilities.Table.Row>(1);
                _rows.Add(new Melmedex.Utilities.Table.Row("0", 0));

                _columns = new List<Melmedex.Utilities.Table.Column>(1);
                _columns.Add(new Melmedex.Utilities.Table.Column(string.Empty, 0));

                _cells = new TableCellInfo[1, 1];
                _cells[0, 0] = new TableCellInfo(_strNoData, true);

                return;
            }
            #endregion

            // Row 0 is the header group row and the outputs fill rows 1 to N; for example, three
            // outputs give four rows.
            int rowCount = 1 + outputParameterCount;
            // Column order: name, calculated minimum, calculated maximum, maximum predicted error,
            // refinement, tolerance.
            int colCount = 6;

            _columns = new List<Melmedex.Utilities.Table.Column>(colCount);
            int colIndex = 0;
            _columns.Add(new Melmedex.Utilities.Table.Column(string.Empty, colIndex++));
            // The minimum, maximum, error and tolerance columns sort as strings with numeric
            // support, while the refinement column sorts as a plain string.
            _columns.Add(new Melmedex.Utilities.Table.Column(string.Empty, colIndex++) { IsSortable = true, SortingMethod = Melmedex.Utilities.Table.Column.ColumnSortingMethod.StringWithNumericSupport });
            _columns.Add(new Melmedex.Utilities.Table.Column(string.Empty, colIndex++) { IsSortable = true, SortingMethod = Melmedex.Utilities.Table.Column.ColumnSortingMethod.StringWithNumericSupport });
            _columns.Add(new Melmedex.Utilities.Table.Column(string.Empty, colIndex++) { IsSortable = true, SortingMethod = Melmedex.Utilities.Table.Column.ColumnSortingMethod.StringWithNumericSupport });
            _columns.Add(new Melmedex.Utilities.Table.Column(string.Empty, colIndex++) { IsSortable = true, SortingMethod = Melmedex.Utilities.Table.Column.ColumnSortingMethod.String });
            _columns.Add(new Melmedex.Utilities.Table.Column(string.Empty, colIndex) { IsSortable = true, SortingMethod = Melmedex.Utilities.Table.Column.ColumnSortingMethod.StringWithNumericSupport });

            _rows = new List<Melmedex.Utilities.Table.Row>(rowCount);

            // Row ids are the row index formatted in the invariant culture, so id, Index and list
            // position agree.
            for (int i = 0; i < rowCount; ++i)
            {
                _rows.Add(
                    new Melmedex.Utilities.Table.Row(
                        i.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        i));
            }

            // Cell values
            _cells = new TableCellInfo[rowCount, colCount];

            // Output parameters
            PopulateInputParametersGroup(queryContext, modelContainer, outputParameters);
        }

        /// <summary>
        /// Returns the outputs whose IsDerived property is false, in the order the query returns
        /// them, read under a container read lock. The query itself goes through
        /// _metaModelRef.Container, so a model must be set before calling.
        /// </summary>
        List<DataReference> GetDirectOutputParameters(IQueryContext context, DataContainerReference container)
        {
            // Nb of output parameters
            List<DataReference> list = new List<DataReference>();

            using (var readLock = context.ContainerReadLock(container))
            {
                List<DataReference> outputParametersAll = new List<DataReference>(Commands.Addin.GetOutputsFromContainerNoLock(context, _metaModelRef.Container));
                foreach (DataReference dataRef in outputParametersAll)
                {
                    // The property value is cast directly to bool, so it must be present and
                    // boolean for every output.
                    bool isDerived = (bool)context.Project.GetProperty(dataRef, "IsDerived");
                    if (!isDerived)
                        list.Add(dataRef);
                }
            }
            return list;
        }

        /// <summary>
        /// Fills the header row and then one row per output, in the given order. It requires _rows
        /// and _cells to be already sized for 1 + output count rows and six columns.
        /// </summary>
        void PopulateInputParametersGroup(IQueryContext context, DataContainerReference container, IEnumerable<DataReference> outputParameters)
        {
            int nRow = 0;
            int nCol = 0;

            // The Group style marks row 0 as the header row of the table.
            _rows[nRow].Style = Melmedex.Utilities.Table.Row.RowStyle.Group;

            // Name
            _cells[nRow, nCol++] = new TableCellInfo(_roStringOutputParametersGroup, _strName, true);

            // Calculated Minimum
            _cells[nRow, nCol++] = new TableCellInfo(_roStringOutputParametersGroup, _strCalculatedMinimum, true) { ToolTipText = _strCalculatedMinimumTooltipText };

            // Calculated Maximum
            _cells[nRow, nCol++] = new TableCellInfo(_roStringOutputParametersGroup, _strCalculatedMaximum, true) { ToolTipText = _strCalculatedMaximumTooltipText };

            // Maximum Predicted Error
            _cells[nRow, nCol++] = new TableCellInfo(_roStringOutputParametersGroup, _strMaximumPredictedError, true) { ToolTipText = _strMaximumPredictedErrorTooltipText };

            // Refinemement
            _refinementColIndex = nCol++;
            // Becomes false as soon as one output has refinement disabled; it sets the state of
            // the header checkbox.
            bool allOutputsEnabled = true;

            // Tolerance
            _cells[nRow, nCol] = new TableCellInfo(_roStringOutputParametersGroup, _strTolerance, true) { ToolTipText = _strToleranceTooltipText };

            // Output rows start at 1, below the header.
            ++nRow;

            // Preference choosing between full and short parameter display names.
            bool displayFullName = (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_DisplayParameterFullName");
            using (var readLock = context.ContainerReadLock(container))
            {
                foreach (DataReference outputParameter in outputParameters)
                {
                    OutputParameterDataObject output = context.Project.Bind<OutputParameterDataObject>(outputParameter);

                    nCol = 0;

                    // Name
                    string displayName = output.GetDisplayNameWithUnit(displayFullName);
                    _cells[nRow, nCol++] = new TableCellInfo(_roStringOutputParametersGroup, displayName, true);

                    // Only outputs with a calculated extremum show a minimum and a maximum; the
                    // others get empty read-only cells, so every row still has six cells.
                    if (output.CalculatedExtremum)
                    {
                        // Calculated Minimum
                        double calculatedMinimum = output.GetLowerBound(true);
                        // The "R" format with the invariant culture gives round-trip text that
                        // does not depend on the user locale.
                        _cells[nRow, nCol++] = new TableCellInfo(_roRealOutputParametersGroup, calculatedMinimum.ToString("R", CultureInfo.InvariantCulture)) { ToolTipText = _strCalculatedMinimumTooltipText };

                        // Calculated Maximum
                        double calculatedMaximum = output.GetUpperBound(true);
                        _cells[nRow, nCol++] = new TableCellInfo(_roRealOutputParametersGroup, calculatedMaximum.ToString("R", CultureInfo.InvariantCulture)) { ToolTipText = _strCalculatedMaximumTooltipText };
                    }
                    else
                    {
                        // Calculated Minimum
                        _cells[nRow, nCol++] = new TableCellInfo(_roRealOutputParametersGroup, String.Empty);

                        // Calculated Maximum
                        _cells[nRow, nCol++] = new TableCellInfo(_roRealOutputParametersGroup, String.Empty);
                    }

                    // Maximum Predicted Error
                    double maximumPredictedError = output.MaximumPredictedError;
                    // A negative maximum predicted error is shown as an empty cell rather than a
                    // number.
                    if (maximumPredictedError < 0)
                        _cells[nRow, nCol++] = new TableCellInfo(_roRealOutputParametersGroup, string.Empty) { ToolTipText = _strMaximumPredictedErrorTooltipText };
                    else
                        _cells[nRow, nCol++] = new TableCellInfo(_roRealOutputParametersGroup, maximumPredictedError.ToString("R", CultureInfo.InvariantCulture)) { ToolTipText = _strMaximumPredictedErrorTooltipText };

                    // Refinemement
                    bool isRefinementEnabled = output.EnableAutoRefinement;
                    if (!isRefinementEnabled)
                        allOutputsEnabled = false;

                    // The refinement cell is tagged with the output and the property name, so
                    // SetCellValue can write an edited value back to that output.
                    BooleanSpec refinementSpec = _rwBooleanOutputParametersGroup;
                    _cells[nRow, nCol++] = new TableCellInfo(refinementSpec, isRefinementEnabled.ToString())
                    {
                        ToolTipText = _strRefinementTooltipText,

                        Tag = new EntityCellTag()
                        {
                            Entity = outputParameter,
                            PropertyName = "EnableAutoRefinement"
                        }
                    };

                    // Tolerance
                    double? tolerance = output.Tolerance;
                    bool toleranceSpecified = tolerance.HasValue;
                    // The tolerance can be edited only while refinement is enabled for that
                    // output.
                    DataSpec toleranceSpec = isRefinementEnabled ? _rwRealOutputParametersGroup : _roRealOutputParametersGroup;
                    string toleranceString = toleranceSpecified ? tolerance.Value.ToString("R", CultureInfo.InvariantCulture) : string.Empty;
                    // Three cases: a specified tolerance shows its value; refinement off with no
                    // tolerance shows an empty read-only cell; refinement on with no tolerance
                    // shows an empty editable cell with the underdefined background and a prompt
                    // tooltip.
                    if (toleranceSpecified || !isRefinementEnabled)
                    {
                        _cells[nRow, nCol] = new TableCellInfo(toleranceSpec, toleranceString)
                        {
                            ToolTipText = _strToleranceTooltipText,

                            Tag = new EntityCellTag()
                            {
                                Entity = outputParameter,
                                PropertyName = "Tolerance"
                            }
                        };
                    }
                    else
                    {
                        _cells[nRow, nCol] = new TableCellInfo(toleranceSpec, string.Empty)
                        {
                            BackColor = TableView.UnderdefinedColor,
                            ToolTipText = _strToleranceUndefined,

                            Tag = new EntityCellTag()
                            {
                                Entity = outputParameter,
                                PropertyName = "Tolerance"
                            }
                        };
                    }

                    ++nRow;
                }
            }

            // Fills the header refinement cell, left unset above, with a checkbox. It is checked
            // only when every output has refinement on, in which case the tooltip offers to
            // disable them all; otherwise it offers to enable them all.
            CheckBoxTableCellInfo activationCell = new CheckBoxTableCellInfo(allOutputsEnabled, false, _strRefinement);
            activationCell.ToolTipText = allOutputsEnabled ? Message.Format("Disable all output parameters") : Message.Format("Enable all output parameters");
            _cells[0, _refinementColIndex] = activationCell;
        }

        /// <summary>
        /// Freezes the first column, which holds the names, in a tabular view with at least one
        /// column, before the base class adjusts the saved state.
        /// </summary>
        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            TabularView tabularView = view as TabularView;
            if (tabularView != null && tabularView.GridView.ColumnCount > 0)
                tabularView.GridView.Columns[0].Frozen = true;

            base.AdjustSavedUIState(view, forModelHook);
        }

        #endregion

        /// <summary>
        /// Returns true only when a command has been issued for the edit; a tag without an entity,
        /// an untagged cell other than the header toggle, or any exception all give false.
        /// </summary>
        public override bool SetCellValue(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column, System.String value)
        {
            TableCellInfo cell = _cells[row.Index, column.Index];

            try
            {
                // Tagged cells write the new text to the tagged property of their output through
                // SetEntityPropertyCommand, waiting for the command to complete.
                EntityCellTag entityCellTag = cell.Tag as EntityCellTag;
                if (entityCellTag != null)
                {
                    if (entityCellTag.Entity != null)
                    {
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, entityCellTag.Entity, entityCellTag.PropertyName, value);

                        return true;
                    }
                    return false;
                }

                // return value must never be true if the edited cell wasn't edited!
                // (it would return an exception in global SetCellValue)
                if (row.Index == 0 && column.Index == _refinementColIndex)
                {
                    IProtectedContext context = CurrentContext.AsCommandContext;
                    List<DataReference> outputParameters = GetDirectOutputParameters(context, _metaModelRef.Container);
                    foreach (DataReference outputParameter in outputParameters)
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, outputParameter, "EnableAutoRefinement", value);

                    return true;
                }
            }
            catch (Exception exception)
            {
                // The exception is only traced, and the edit then falls through to return false.
                TraceWriter.WriteLine(exception.ToString());
            }

            return false;
        }

        protected override string SortedColumns
        {
            // A rebuild is forced only when sorting is switched on from none or switched off;
            // changing from one sorted column to another only stores the new value.
            set
            {
                // Deal with the fact that changing from [] to [something] or [something] to []
                // there is 1 more filter so we don't have to show the same data
                bool bForcedRefresh = string.IsNullOrEmpty(value) != string.IsNullOrEmpty(SortedColumns);

                // Store the new sorted column
                base.SortedColumns = value;

                // Refresh the data explicitlty
                if (bForcedRefresh)
                    RefreshData();
            }
        }
        #endregion

        #region IEventObserver members

        /// <summary>
        /// Modification and deletion events rebuild the whole table from the model and notify
        /// views; other events are ignored. These events are received only while a model is set,
        /// since MetaModel subscribes only then.
        /// </summary>
        public void Receive(IEvent eventInformation)
        {
            StandardDataEvent dataEvent = eventInformation as StandardDataEvent;
            if (dataEvent != null)
            {
                if (dataEvent.Name == "EntityModified" || dataEvent.Name == "EntitiesDeleted")
                {
                    // Refresh the whole data
                    SetData();
                    NotifyObservers(ViewModelEvent.UPDATE);
                }
            }
        }

        #endregion

        #region IDXTableModel Members

        /// <summary>
        /// Rebuilds the table from the current model and notifies views. It relies on _metaModelRef
        /// being set, because SetData reads its container.
        /// </summary>
        public void RefreshData()
        {
            SetData();
            NotifyObservers(ViewModelEvent.UPDATE);
        }
        #endregion
    }
}
