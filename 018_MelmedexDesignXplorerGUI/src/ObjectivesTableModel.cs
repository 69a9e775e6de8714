using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities.Table;
using Melmedex.DesignXplorer.ParameterManager;
using OptimizationCriterionConstraintType = Melmedex.DesignXplorer.API.Optimization.enumConstraintType;

namespace Melmedex.DesignXplorer.GUI
{
    class ObjectivesTableModel : TableModel, IDXTableModel, IEventObserver
    {
        #region localizable string constants
        private static readonly string _strSelectParameter = Message.Format("Select a Parameter");
        private static readonly string _strName = Message.Format("Name");
        private static readonly string _strParameter = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Parameter");
        private static readonly string _strObjective = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Objective");
        private static readonly string _strConstraint = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Constraint");
        private static readonly string _strGoalType = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Type");
        private static readonly string _strConstraintType = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Type");
        private static readonly string _strGoalValue = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Target");
        private static readonly string _strFirstValue = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Lower Bound");
        private static readonly string _strSecondValue = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Upper Bound");
        #endregion

        private static readonly ObjectivePropertiesTranslator _objectivePropertiesTranslator = new ObjectivePropertiesTranslator();

        #region local variables

        private string _tabText = string.Empty;
        private DataReference _metaModelRef = null;

        // container for gui data
        private TableCellInfo[,] _cells;
        private List<Column> _columns;
        private List<Row> _rows;

        #endregion

        #region public methods

        public ObjectivesTableModel()
        {
            // -1 turns grouping off.
            _groupBy = -1; // don't group items
        }

        /// <summary>
        /// Set the optimization model and the corresponding parameters
        /// </summary>
        public DataReference MetaModel
        {
            get { return _metaModelRef; }
            set
            {
                // Assigning the same model again does not rebuild the grid; RefreshData does that.
                if (_metaModelRef == value)
                    return;

                ClearData();

                // stop the observation -- changing the model
                UIManager.Instance.EventManager.Unsubscribe(this);
                // Unsubscribe runs before the type check, so a null or non-OptimizationModel value
                // leaves no subscription behind and _metaModelRef stays null from ClearData.
                if (value == null || value.Type != "OptimizationModel")
                {
                    return;
                }

                // store model reference
                _metaModelRef = value;

                // create initial grid data
                SetData();

                // start new  model observation
                UIManager.Instance.EventManager.SubscribeData(this, null, _metaModelRef.Container.Name, null);
            }
        }


        /// <summary>
        /// Get cell data.
        /// </summary>
        /// <param name="row">Row of the data to return</param>
        /// <param name="column">Column of the data to return</param>
        /// required by base class
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            return _cells[row.Index, column.Index];
        }

        /// <summary>
        /// Return a collection of the columns where row represents contents
        /// </summary>
        /// required by base class
        public override List<Column> GetColumns()
        {
            return _columns;
        }

        /// <summary>
        /// Return a collection of the rows where column represents contents
        /// </summary>
        /// required by base class
        public override List<Row> GetRows()
        {
            return _rows;
        }

        /// <summary>
        /// Return the label of the tab on which this table is displayed
        /// </summary>
        public override string Label
        {
            get { return _tabText; }
            set { _tabText = value; }
        }

        /// <summary>
        /// Handle value entry.
        /// </summary>
        /// required by base class
        public override bool SetCellValue(Row row, Column column, string value)
        {
            // row.Index and column.Index match the positions used when _cells was filled in
            // SetData.
            TableCellInfo cellInfo = _cells[row.Index, column.Index];

            EntityCellTag entityTag = cellInfo.Tag as EntityCellTag;
            if (entityTag != null)
            {
                // Numeric cells go through a double round trip; other cells pass the text through
                // unchanged.
                if (entityTag.IsNumber)
                {
                    // convert to "round-trip" to ensure all decimals are preserved
                    // could be a few decimal places more than the cell value displays
                    double numberValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, entityTag.Entity, entityTag.PropertyName, numberValue.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, entityTag.Entity, entityTag.PropertyName, value);
                }
                return true;
            }
            else  // it's the combobox that creates a new criterion
            {
                // An empty value is ignored, so nothing is created when no parameter was chosen.
                if (!string.IsNullOrEmpty(value))
                {
                    EvaluationContainer evalCont = Commands.Addin.GetEvaluationContainerObject(CurrentContext.AsCommandContext, _metaModelRef);
                    if (evalCont != null)
                    {
                        DataReference pref = evalCont.GetParameterDataReference(CurrentContext.AsQueryContext, value);
                        CreateOptimizationCriterionCommand.InvokeAndWait(CurrentContext.AsCommandContext, pref);
                    }
                }            
            }
            // Only property edits report true; the combo path returns false even when a criterion
            // was created.
            return false;
        }

        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            // Freeze the top row so it stays visible during scrolls and pans.
            TabularView viewTab = view as TabularView;
            // Row 0 is frozen only when the grid has rows, which avoids indexing an empty grid.
            if (viewTab != null && viewTab.GridView.RowCount > 0)
            {
                viewTab.GridView.Rows[0].Frozen = true;
            }

            base.AdjustSavedUIState(view, forModelHook);
        }

        #endregion local methods

        #region private methods

        private void ClearData()
        {
            _metaModelRef = null;
            _rows = null;
            _columns = null;
            _cells = null;
        }

        private void SetData()
        {
            if (_metaModelRef == null) 
                return;

            IQueryContext context = CurrentContext.AsQueryContext;

            EvaluationContainer evalCont = Commands.Addin.GetEvaluationContainerObject(context, _metaModelRef);

            // Columns: 0 name, 1 parameter, 2-3 objective type and target, 4-6 constraint type and
            // two bounds.
            const int nCols = 7;                       // 7 columns needed to show Criteria
            DataReferenceSet criteriaRefs = GetOptimizationCriteriaQuery.InvokeAndWait(context, _metaModelRef, true);

            // The container read lock is held for the whole build so criteria and parameters are
            // read as one consistent state; the ...NoLock helpers called inside rely on it.
            using (context.ContainerReadLock(_metaModelRef.Container))
            {
                _columns = new List<Column>(nCols);
                for (int i = 0; i < nCols; ++i)
                {
                    _columns.Add(new Column(string.Empty, i) { IsGroupable = false, IsSortable = false });
                }

                // Example: 4 criteria give 7 rows, with rows 0-1 as headers, rows 2-5 as data and
                // row 6 as the footer. With no criteria there are 3 rows and the footer sits at
                // index 2.
                int nRowsNeeded = 3 + criteriaRefs.Count;       // two column header rows and the footer row
                _rows = new List<Row>(nRowsNeeded);
                for (int i = 0; i < nRowsNeeded; i++)
                {
                    _rows.Add(new Row(i.ToString(CultureInfo.InvariantCulture), i));
                }

                _rows[0].Style = Row.RowStyle.None;             // didn't want to use the "header" style
                _rows[1].Style = Row.RowStyle.None;             // Because row heights look different

                _cells = new TableCellInfo[nRowsNeeded, nCols];

                // The first two rows are named column headers...exceptions: Name, Parameter columns don't have names in the second row 
                _cells[0, 0] = new TableCellInfo(_strName, true) { RowSpan = 2 };
                // RowSpan 2 covers row 1, so cells [1,0] and [1,1] stay unset.
                _cells[0, 1] = new TableCellInfo(_strParameter, true) { RowSpan = 2 };
                _cells[0, 2] = new TableCellInfo(_strObjective, true) { ColSpan = 2 };
                _cells[0, 4] = new TableCellInfo(_strConstraint, true) { ColSpan = 3 };

                _cells[1, 2] = new TableCellInfo(_strGoalType, true);
                _cells[1, 3] = new TableCellInfo(_strGoalValue, true);

                _cells[1, 4] = new TableCellInfo(_strConstraintType, true);
                _cells[1, 5] = new TableCellInfo(_strFirstValue, true);
                _cells[1, 6] = new TableCellInfo(_strSecondValue, true);

                int criteriaRow = 2;   // data starts at third row

                // Criteria consume a parameter, so don't offer those to combo
                // Gather up enabled input and all output parameters
                List<DataReference> uncriteriaParamRefs = new List<DataReference>();
                foreach (DataReference paramRef in Commands.Addin.GetInputsFromContainerNoLock(context, _metaModelRef.Container))
                {
                    // Disabled inputs are left out of the combo, while every output parameter is
                    // offered.
                    bool enabled = (bool)context.Project.GetProperty(paramRef, "Enabled");
                    if (enabled)
                        uncriteriaParamRefs.Add(paramRef);
                }

                uncriteriaParamRefs.AddRange(Commands.Addin.GetOutputsFromContainerNoLock(context, _metaModelRef.Container));

                // evalCont can be null; then no criterion rows are filled and those rows keep null
                // cells.
                if (criteriaRefs.Count > 0 && evalCont != null)
                {
                    foreach (DataReference critRef in criteriaRefs)
                    {
                        OptimizationCriterionDataObject critDO = context.Project.Bind<OptimizationCriterionDataObject>(critRef);
                        // Each criterion is treated as having a single parameter.
                        var idParameter = (IParameterItf)critDO.Parameter;
                        DXParameterDataObject paramDO = evalCont.GetParameterDataObjectNoLock(CurrentContext.AsCommandContext, idParameter.ID);

                        // remove this param from the uncriteriaParamRefs list
                        uncriteriaParamRefs.Remove(paramDO.GetDataReference());

                        object objName = context.Project.GetProperty(critRef, "DisplayText");
                        _cells[criteriaRow, 0] = Buildcell(critRef, critDO, "DisplayText", false, objName, null);

                        // Temporarily assume there is just one entry for parameter of a criteria.
                        _cells[criteriaRow, 1] = Buildcell(critRef, critDO, "Parameter", false, null, paramDO.GetDisplayName(true));

                        _cells[criteriaRow, 2] = Buildcell(critRef, critDO, "ObjectiveType", false, critDO.ObjectiveType, critDO.ObjectiveType.ToString());
                        _cells[criteriaRow, 3] = Buildcell(critRef, critDO, "ObjectiveTargetValue", true, critDO.ObjectiveTargetValue, null);

                        _cells[criteriaRow, 4] = Buildcell(critRef, critDO, "ConstraintType", false, critDO.ConstraintType, critDO.ConstraintType.ToString());
                        
                        // OptimizationCriterionDataObject only stores bounds as lower (ConstraintFirstValue) and upper (ConstraintSecondValue)
                        // regardless of "constraint type", so the lower bound goes under column 5 and the upper under column 6.
                        _cells[criteriaRow, 5] = Buildcell(critRef, critDO, "ConstraintFirstValue", true, critDO.ConstraintFirstValue, null);
                        _cells[criteriaRow, 6] = Buildcell(critRef, critDO, "ConstraintSecondValue", true, critDO.ConstraintSecondValue, null);
                        criteriaRow++;
                    }
                }

                // Provide a combobox to create a new criteria.
                // Put it on the last row so the EnterEdit selects the cell, but doesn't try
                // to send an empty value to SetCellValue.
                _rows[nRowsNeeded - 1].Style = Row.RowStyle.Footer;

                // Every footer cell gets an empty header-style cell first, so the footer has no
                // null entries even when the combo is not added.
                for (int i = 0; i < nCols; ++i)
                {
                    _cells[nRowsNeeded - 1, i] = new TableCellInfo(string.Empty, true);
                }

                // When every parameter already has a criterion, no combo is placed and the footer
                // stays blank.
                if (uncriteriaParamRefs.Count > 0)
                {
                    // the combobox
                    _specParamSpec.Options = new string[uncriteriaParamRefs.Count + 1];
                    _specParamSpec.OptionLabels = new string[uncriteriaParamRefs.Count + 1];
                    _specParamSpec.Options[0] = _specParamSpec.OptionLabels[0] = _strSelectParameter;

                    int cboIndex = 1;
                    foreach (DataReference paramRef in uncriteriaParamRefs)
                    {
                        DXParameterDataObject paramDO = context.Project.Bind<DXParameterDataObject>(paramRef);
                        _specParamSpec.Options[cboIndex] = paramDO.ID;
                        _specParamSpec.OptionLabels[cboIndex] = paramDO.GetDisplayName(true);
                        cboIndex++;
                    }

                    // Put the combo in the last row in the second column (below the parameter name column)
                    _cells[nRowsNeeded - 1, 1] = new TableCellInfo(_specParamSpec, _strSelectParameter);
                }
            }
        }

        /// <summary>
        /// Held by each instance of this table; each SetData call replaces its
        /// Options and OptionLabels arrays.
        /// </summary>
        private readonly OptionSpec _specParamSpec = new OptionSpec()
        {
            IsMultiSelect = false,
            Access = SpecAccess.ReadOnly
        };

        private TableCellInfo Buildcell(DataReference objective, OptimizationCriterionDataObject criterion, string propertyName, bool isNumber, object value, string altDisplayText)
        {
            string labelText = string.Empty;

            // Get a cell specification and a display value that are appropriate to this property.
            object val = value;
            // The translator may replace val with a display form and supplies the spec that
            // controls how the cell is edited.
            DataSpec cellSpec = _objectivePropertiesTranslator.GetTranslatedSpecAndValueNoLock(criterion, propertyName, ref val, out labelText);

            string displayText = altDisplayText;
            if (string.IsNullOrEmpty(displayText))
            {
                // "R" (round-trip) keeps every significant digit, e.g. 0.1 + 0.2 shows as
                // 0.30000000000000004, so the edit box holds the full stored value rather than a
                // rounded one.
                displayText = val != null ? val is double ? ((double)val).ToString("R", CultureInfo.InvariantCulture) : val.ToString() : string.Empty;
            }

            TableCellInfo cellInfo = new TableCellInfo(cellSpec, displayText);

            // tag the cell so we can get the reference to the criterion to edit the cell value.
            cellInfo.Tag = new EntityCellTag() { Entity = objective, PropertyName = propertyName, IsNumber = isNumber };
            return cellInfo;
        }

        #endregion // private methods

        #region IEventObserver
        /// <summary>
        /// Refresh the table when an entity of the observed container is modified or deleted
        /// </summary>
        public void Receive(IEvent eventInformation)
        {
            StandardDataEvent standardEvent = eventInformation as StandardDataEvent;
            if (standardEvent != null)
            {
                if ((standardEvent.Name == "EntityModified") ||
                    (standardEvent.Name == "EntitiesDeleted"))
                {
                    // Any modification or deletion in the observed container rebuilds the whole
                    // table.
                    RefreshData();
                }
            }
        }
        #endregion


        #region IDXTableModel

        public void RefreshData()
        {
            // SetData replaces rows, columns and cells before observers are notified, so views
            // read the new arrays.
            SetData();
            NotifyObservers(ViewModelEvent.UPDATE);
        }

        #endregion

    }
}
