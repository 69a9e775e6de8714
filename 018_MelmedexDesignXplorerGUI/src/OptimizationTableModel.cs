/*
 * Builds the read-only report table for an optimization model: setting MetaModel to an
 * "OptimizationModel" reference subscribes this observer to model, method and report-setting
 * events, then SetData reads candidate points, enabled inputs, outputs with criteria and the
 * optimization method, and fills a row list, a column list and a two-dimensional cell array. The
 * view reads the table back through GetRows, GetColumns and GetCellData. Rows come in three
 * groups: one per criterion that has an objective or constraint, three for the method, then the
 * candidate section. Column 0 holds labels, and each candidate takes one column per output source.
 * Receive rebuilds everything through RefreshData when entities are deleted or modified, or when a
 * link update arrives.
 */
using System;
using System.Globalization;
using Melmedex.Core;
using Locale = Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Models;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Table;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// The view model for the optimization report tab.
    /// </summary>
    internal class OptimizationTableModel : TableModel, IDXTableModel, IEventObserver, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OptimizationTableModel"/> class.
        /// </summary>
        public OptimizationTableModel()
        {
            _groupBy = 0;
            _reportImageManagerBase = new ReportImageManagerBase();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Drops both filters so SetData would build new ones, then removes this observer from
        /// every subscription; the null check lets disposal run when no event manager exists.
        /// </summary>
        void IDisposable.Dispose()
        {
            // remove the references to the event filters
            _candidatesEventFilter = null;
            _linkEventFilter = null;

            // remove the current object from all event notification list
            if (UIManager.Instance.EventManager != null)
                UIManager.Instance.EventManager.Unsubscribe(this);
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Rebuilds the rows, columns and cells from the current model and tells observers to
        /// redraw; Receive calls this for every event it handles.
        /// </summary>
        public void RefreshData()
        {
            // Set the model data
            SetData();

            // Notify the observers that some changes have been made
            NotifyObservers(ViewModelEvent.UPDATE);
        }
        #endregion

        #region IDXTableModel Members

        /// <summary>
        /// Gets or sets the meta model.
        /// </summary>
        /// <value>The model.</value>
        public DataReference MetaModel
        {
            // Returns the reference kept by the setter, which is null unless the last value set
            // was an "OptimizationModel" reference.
            get
            {
                return _metaModelRef;
            }
            set
            {
                // Setting the same reference again returns before any clearing, so the table and
                // its subscriptions stay as they are.
                if (value == _metaModelRef)
                    return;

                // clear old table model
                ClearData();

                // remove the current object from all event notification list to not get event from the previous model
                // this also remove filters
                UIManager.Instance.EventManager.Unsubscribe(this);

                // reset the event filter
                _candidatesEventFilter = null;
                // Nulling the filters makes the next SetData create them again for the new model's
                // evaluation container; because ClearData already set _metaModelRef to null, a
                // null or non-optimization value below leaves the model empty and unsubscribed.
                _linkEventFilter = null;

                // return now the data has been reset
                if (value == null || value.Type != "OptimizationModel")
                    return;

                // keep the model reference
                _metaModelRef = value;

                // observe the model object
                UIManager.Instance.EventManager.SubscribeData(this, _metaModelRef.Type, _metaModelRef.Container.Name, null);

                // The bound model supplies the method reference; subscribing to the method's type
                // makes method edits reach Receive as data events.
                OptimizationModelDataObject model = CurrentContext.AsQueryContext.Project.Bind<OptimizationModelDataObject>(_metaModelRef);
                if (model.Method != null)
                    UIManager.Instance.EventManager.SubscribeData(this, model.Method.Type, model.Container.Name, null);

                if (_metaModelRef != null)
                {
                    // The report image row is off by default and turns on only when a report
                    // setting exists and the image name fetched for this container differs from
                    // the default name.
                    _showReportImage = false;
                    // Looks up the design point report setting linked to this model; a null result
                    // means no image row and no setting subscription.
                    DataReference settingRef = Queries.GetDesignPointReportSettingQuery.InvokeAndWait(CurrentContext.AsQueryContext, _metaModelRef);
                    if (settingRef != null)
                    {
                        DataObjectContainer modelContainer;
                        // The read lock covers only the container lookup; the image name and paths
                        // are fetched after it is released.
                        using (CurrentContext.AsQueryContext.ContainerReadLock(MetaModel.Container))
                        {
                            modelContainer = CurrentContext.AsQueryContext.Project.GetContainerObject(MetaModel.Container, "DesignXplorer_MagicKey") as DataObjectContainer;
                        }
                        _reportImageManagerBase.FetchReportImageNameAndPaths(modelContainer);
                        _showReportImage = _reportImageManagerBase.ReportImageName != DesignPointReportSettingEntity.DefaultReportImageName;

                        // Subscribing to the setting's type lets Receive see "EntityModified" for
                        // "DesignPointReportSetting" and re-evaluate _showReportImage.
                        UIManager.Instance.EventManager.SubscribeData(this, settingRef.Type, _metaModelRef.Container.Name, null);
                    }
                }
                // set the model data
                SetData();
            }
        }

        /// <summary>
        /// The method is in charge of the cell returning, from the TableCellInfo array.
        /// </summary>
        /// <param name="row">The current row.</param>
        /// <param name="column">The current column number.</param>
        /// <returns></returns>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            // Indexes the array built by SetData as [row, column]; positions the populate methods
            // never fill, such as those under a spanned cell, stay null.
            return _cells[row.Index, column.Index];
        }

        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.List<Column> GetColumns()
        {
            // Returns the list built by SetData, or null after ClearData or before any valid model
            // was set.
            return _columns;
        }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.List<Row> GetRows()
        {
            // Returns the list built by SetData; each row is named after its index in
            // invariant-culture digits.
            return _rows;
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public override string Label
        {
            get
            {
                // Holds the tab caption, which starts as an empty string.
                return _tabText;
            }
            set
            {
                _tabText = value;
            }
        }

        /// <summary>
        /// Sets the cell value.
        /// </summary>
        /// <param name="row">Row.</param>
        /// <param name="column">Column.</param>
        /// <param name="value">The new value of the cell.</param>
        /// <returns>Return true if the editable cell is updated</returns>
        public override bool SetCellValue(Row row, Column column, string value)
        {
            // Every cell is read-only, so any edit is rejected and the view keeps the old text.
            return false;
        }
        #endregion

        #region Override UIModel methods

        /// <summary>
        /// Adjust custom UI state attributes to be up-to-date or a valid data model state.
        /// </summary>
        /// <param name="view">The view to use for setup.</param>
        /// <param name="forModelHook">If <c>true</c> then adjust state after a view hooks the model.</param>
        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            // If this isn't a TabularView, we can't do anything
            TabularView tabView = view as TabularView;
            // Column 0 is frozen so labels stay visible when the view scrolls across many
            // candidate columns.
            if (tabView != null)
            {
                // The saved UI state is cast to TableViewUIState; its auto-size list is rebuilt on
                // every call.
                TableViewUIState tableState = UIState as TableViewUIState;

                // Freeze the title column as soon as there are existing columns
                if (tabView.GridView.ColumnCount > 0)
                    tabView.GridView.Columns[0].Frozen = true;

                // Always reset the column auto size
                tableState.ColumnAutoSizeMode.Clear();

                // Setup the column auto size mode
                int columnCount = _columns != null ? _columns.Count : 0;
                // Two columns happen when at most one source column exists (zero sources still
                // reserve column 1). The label column keeps its width and column 1 fills the rest
                // of the view.
                if (columnCount == 2)
                {
                    // Auto-size modes are added in column order, so index 0 applies to the label
                    // column and index 1 to the value column.
                    tableState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.NONE);
                    tableState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.FILL);
                }
                else
                {
                    // Reset column widths
                    if (tableState.ColumnWidth.Count == 2)
                        tableState.ColumnWidth.Clear();
                    else if (tableState.ColumnWidth.Count > 1)
                        tableState.ColumnWidth[1] = 0;

                    // With several candidate columns no column auto-sizes. Two saved widths are
                    // left from the two-column layout and are cleared; otherwise the width of
                    // column 1 is reset to zero.
                    for (int i = 0; i < columnCount; i++)
                        tableState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.NONE);
                }
            }

            // Let base do the default behavior
            base.AdjustSavedUIState(view, forModelHook);
        }

        /// <summary>
        /// Gets the copy option.
        /// </summary>
        /// <param name="args">The <see cref="Melmedex.UI.Views.ClipboardOperationArgs"/> instance containing the event data.</param>
        public override void GetCopyOption(ClipboardOperationArgs args)
        {
            // Copy options are the base table's defaults.
            base.GetCopyOption(args);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Clear all data from the model.
        /// </summary>
        private void ClearData()
        {
            // Drops the model reference and the whole table, so GetRows, GetColumns and
            // GetCellData see null until SetData runs again.
            _metaModelRef = null;
            _rows = null;
            _columns = null;
            _cells = null;
        }

        /// <summary>
        /// Sets the model data.
        /// </summary>
        private void SetData()
        {
            // There is no model to observe => exit
            if (_metaModelRef == null)
                return;

            // The query context is captured once and passed to each populate method, so the whole
            // table is built against one context.
            var cont = CurrentContext.AsQueryContext;
            // A missing evaluation container ends the rebuild before anything is assigned, so
            // whatever rows, columns and cells existed before stay in place.
            EvaluationContainer realEvalContainer = Commands.Addin.GetEvaluationContainerObject(cont, _metaModelRef);
            // There is no evaluation container (happens when DX analysis is dropped out of the system)
            if (realEvalContainer == null)
                return;

            // The bound model is used below for its solve status and is handed to
            // PopulateMethodGroup for the method rows.
            OptimizationModelDataObject optimMM = cont.Project.Bind<OptimizationModelDataObject>(_metaModelRef);

            // The candidates filter is created once per model and tied to the evaluation
            // container. The subscription check below stops a refresh from subscribing this
            // observer a second time.
            if (_candidatesEventFilter == null)
                _candidatesEventFilter = new CandidatesEventFilter(realEvalContainer.ContainerReference);

            // observe candidates data
            if (!UIManager.Instance.EventManager.IsObserverSubscribed(this, _candidatesEventFilter))
                UIManager.Instance.EventManager.Subscribe(this, _candidatesEventFilter);

            // The link filter carries no container, so one instance serves every refresh until
            // MetaModel changes or Dispose runs.
            if (_linkEventFilter == null)
                _linkEventFilter = new DXLinkEventFilter();

            // observe new optimization link result
            if (!UIManager.Instance.EventManager.IsObserverSubscribed(this, _linkEventFilter))
                UIManager.Instance.EventManager.Subscribe(this, _linkEventFilter);

            // GetValidationInfo candidates
            DataReferenceSet candidatePointsSet = Queries.GetCandidatePointsQuery.InvokeAndWait(cont, _metaModelRef);

            // nbCandidates counts every reference returned, including points that fail to bind;
            // only bound points reach candidatesAndSources.
            int nbCandidates = candidatePointsSet.Count;
            var candidatesAndSources = new System.Collections.Generic.List<Pair<DataReference, System.Collections.Generic.List<OutputSource>>>(nbCandidates);

            // We need to compute how many columns we need. One column per source + one column for the candidate point
            int nbOfColumns = 0;
            // Sums the up-to-date output sources of all bound candidates. Example: one candidate
            // with two sources and another with one gives nbOfColumns = 3, so the table gets 4
            // columns.
            foreach (DataReference candidateRef in candidatePointsSet)
            {
                PointDataObject candidate = cont.Project.Bind<PointDataObject>(candidateRef);

                // the point can be null
                if (candidate != null)
                {
                    // The sources list fixes both how many columns this candidate takes and the
                    // order in which they appear.
                    System.Collections.Generic.List<OutputSource> sources = candidate.GetUpToDateOutputValuesSource();
                    candidatesAndSources.Add(Pair.Make<DataReference, System.Collections.Generic.List<OutputSource>>(candidateRef, sources));

                    nbOfColumns += sources.Count;
                }
            }

            // Do a pre-pass to find all relevant optimization criteria.
            // Note that we only add criteria that have an objective or constraint
            var aliveCriteria = new System.Collections.Generic.List<OptimizationCriterionDataObject>();
            // Parameters that get a value row, in order: every enabled input, then each output
            // that has a defined criterion.
            var candidateParameters = new System.Collections.Generic.List<DataReference>();
            OptimizationCriterionDataObject inputCriterion = null;
            OptimizationCriterionDataObject outputCriterion = null;
            // Maps a parameter to its defined criterion; PopulateCandidatesGroup uses it for
            // bounds and ratings, and parameters without an entry get neither.
            var criteria = new System.Collections.Generic.Dictionary<DataReference, OptimizationCriterionDataObject>();
            // Becomes 1 only when there are no candidates yet the model solved up to date; that
            // reserves one row for the "No candidate has been found." message.
            int candidatesNotFound = 0;
            // The lock is released in the finally block, so the early return when the container
            // lookup fails still unlocks the container.
            IDisposable readLock = CurrentContext.AsQueryContext.ContainerReadLock(_metaModelRef.Container);
            try
            {
                if (nbCandidates == 0 &&
                    MetaModelManager.enumMMSolveStatus.UP_TO_DATE == optimMM.SolveStatus)
                {
                    candidatesNotFound = 1;
                }

                // Without a model container the method returns after the lock is released, leaving
                // the earlier table in place.
                ModelContainer modelCont = CurrentContext.AsQueryContext.Project.GetContainerObject(_metaModelRef.Container, "DesignXplorer_MagicKey") as ModelContainer;
                if (modelCont == null)
                    return;

                foreach (DataReference paramRef in Commands.Addin.GetInputsFromContainerNoLock(cont, _metaModelRef.Container))
                {
                    // The "Enabled" property is unboxed straight to bool; disabled inputs get no
                    // row and no criterion entry.
                    bool enabled = (bool)CurrentContext.AsQueryContext.Project.GetProperty(paramRef, "Enabled");
                    if (!enabled)
                        continue;

                    // Inputs are added whether or not they have a criterion, unlike outputs below,
                    // which need a defined criterion.
                    candidateParameters.Add(paramRef);
                    // A criterion counts only when it exists under the parameter's name and is
                    // defined. A defined criterion with neither objective nor constraint is still
                    // mapped in criteria, for rating, but gets no study row.
                    if (modelCont.TryGetDataObject<OptimizationCriterionDataObject>(new TypeNamePair("OptimizationCriterion", paramRef.Name), out inputCriterion)
                        && inputCriterion.IsDefined)
                    {
                        if (inputCriterion.ObjectiveType != enumGoalType.NONE
                            || inputCriterion.ConstraintType != enumConstraintType.NONE)
                        {
                            aliveCriteria.Add(inputCriterion);
                        }
                        // Dictionary.Add throws if the same parameter reference is added twice.
                        criteria.Add(paramRef, inputCriterion);
                    }
                }

                // Outputs are read after inputs, so output rows always follow input rows in the
                // candidate section.
                foreach (DataReference paramRef in Commands.Addin.GetOutputsFromContainerNoLock(cont, _metaModelRef.Container))
                {
                    if (modelCont.TryGetDataObject<OptimizationCriterionDataObject>(new TypeNamePair("OptimizationCriterion", paramRef.Name), out outputCriterion)
                        && outputCriterion.IsDefined)
                    {
                        if (outputCriterion.ObjectiveType != enumGoalType.NONE
                            || outputCriterion.ConstraintType != enumConstraintType.NONE)
                        {
                            aliveCriteria.Add(outputCriterion);
                        }
                        // An output's row and its criterion mapping are added together, so every
                        // output row has a criterion.
                        candidateParameters.Add(paramRef);
                        criteria.Add(paramRef, outputCriterion);
                    }
                }
            }
            finally
            {
                // The lock is released before sorting and building, so the populate methods take
                // their own locks where they need them.
                if (readLock != null)
                    readLock.Dispose();
            }

            // Sort criteria by importance
            aliveCriteria.Sort(CompareOptimizationCriterionImportance);

            // Determine how many columns we need
            int numColumns, numColumnsInStudyGroupCell;
            // Study and method descriptions in column 1 span every source column. With no sources
            // the table still gets two columns, with a span of 1, so descriptions have a place to
            // go.
            if (nbOfColumns > 0)
            {
                numColumns = 1 + nbOfColumns;
                numColumnsInStudyGroupCell = nbOfColumns;
            }
            else
            {
                numColumns = 2;
                numColumnsInStudyGroupCell = 1;
            }

            // Build column headers
            _columns = new System.Collections.Generic.List<Column>(numColumns);
            // Headers are blank because the candidate section writes its own header row; grouping
            // and sorting are disabled so the fixed row layout cannot be reordered.
            for (int i = 0; i < numColumns; i++)
                _columns.Add(new Column(string.Empty, i) { IsGroupable = false, IsSortable = false });

            // First column style
            _columns[0].Style = Column.ColumnStyle.STRING;

            // One extra row under the parameter rows holds the report images when the setting is
            // active.
            int nbRowsForReportImage = 0;
            if (_showReportImage)
            {
                nbRowsForReportImage = 1;
            }
            // Compute how many rows we need
            int numRows = aliveCriteria.Count +          // 1 row per alive criterion
                          3 +                            // 3 rows for the method
                          (nbCandidates > 0              //
                          ? candidateParameters.Count +  // 1 row per relevant input or output (candidate variable)
                                1 + nbRowsForReportImage :                         // 1 row for the column headers (candidate variable/source)
                          candidatesNotFound);           // Or 1 row if there are no points

            // Create the rows
            _rows = new System.Collections.Generic.List<Row>(numRows);
            // Example: 2 alive criteria, 3 method rows, candidates present with 4 candidate
            // parameters, a header row and an image row give 2 + 3 + 4 + 1 + 1 = 11 rows. With no
            // candidates on a solved model: 2 + 3 + 1 = 6. With no candidates on an unsolved
            // model: 5.
            for (int i = 0; i < numRows; i++)
                _rows.Add(new Row(i.ToString(System.Globalization.CultureInfo.InvariantCulture), i));

            // Cell info table
            _cells = new TableCellInfo[numRows, numColumns];

            // rowIndex is passed by reference through the three groups in order; each group starts
            // where the previous one stopped, which matches the row count computed above.
            int rowIndex = 0;

            // First group: Optimization study
            PopulateStudyGroup(cont, aliveCriteria, numColumnsInStudyGroupCell, ref rowIndex);

            // Second group: Method
            PopulateMethodGroup(cont, optimMM, numColumnsInStudyGroupCell, ref rowIndex);

            // Third group: Candidate Points
            PopulateCandidatesGroup(cont, candidatesNotFound > 0, candidatesAndSources, candidateParameters, criteria, ref rowIndex);
        }

        /// <summary>
        /// Writes one row per alive criterion, in sorted order: the criterion's "DisplayText" in
        /// column 0 and its description in column 1, spanning colSpan columns. Writes nothing when
        /// the list is empty.
        /// </summary>
        private void PopulateStudyGroup(Melmedex.Core.Commands.IQueryContext context, System.Collections.Generic.List<OptimizationCriterionDataObject> aliveCriteria,
            int colSpan, ref int rowIndex)
        {
            if (aliveCriteria.Count > 0)
            {
                // The read lock covers the property reads for every criterion in the loop.
                using (context.ContainerReadLock(_metaModelRef.Container))
                {
                    object paramName;
                    foreach (OptimizationCriterionDataObject criterion in aliveCriteria)
                    {
                        paramName = context.Project.GetProperty(criterion.GetDataReference(), "DisplayText");

                        _cells[rowIndex, 0] = new TableCellInfo(_specOptimizationStudy, paramName.ToString());
                        _cells[rowIndex, 1] = new TableCellInfo(_specOptimizationStudy, criterion.Description) { ColSpan = colSpan };
                        rowIndex++;
                    }
                }
            }
        }
        /// <summary>
        /// Always writes exactly three rows (method caption, configuration, status), even when the
        /// method cannot be bound as an optimization feature; the values then stay empty strings.
        /// </summary>
        private void PopulateMethodGroup(Melmedex.Core.Commands.IQueryContext context, OptimizationModelDataObject optimModel,
            int colSpan, ref int rowIndex)
        {
            string methodName = string.Empty;
            string methodDescription = string.Empty;
            string methodConfiguration = string.Empty;
            string methodStatus = string.Empty;
            // TryBind is checked against null below, so a missing or unsupported method leaves all
            // four texts empty.
            IOptimizationMethodFeature methodFeature = context.Project.TryBind<IOptimizationMethodFeature>(optimModel.Method);
            if (methodFeature != null)
            {
                methodName = methodFeature.Caption();
                methodDescription = methodFeature.Description();
                methodConfiguration = methodFeature.Configuration();
                methodStatus = methodFeature.Status();
            }

            _cells[rowIndex, 0] = new TableCellInfo(_specOptimizationMethod, methodName);
            // The description spans all value columns and wraps, because method text can be longer
            // than one cell.
            _cells[rowIndex, 1] = new TableCellInfo(_specOptimizationMethod, methodDescription) { ColSpan = colSpan, WordWrap = true };
            rowIndex++;

            _cells[rowIndex, 0] = new TableCellInfo(_specOptimizationMethod, Locale.Message.Format("Configuration"));
            _cells[rowIndex, 1] = new TableCellInfo(_specOptimizationMethod, methodConfiguration) { ColSpan = colSpan, WordWrap = true };
            rowIndex++;

            _cells[rowIndex, 0] = new TableCellInfo(_specOptimizationMethod, Locale.Message.Format("Status"));
            _cells[rowIndex, 1] = new TableCellInfo(_specOptimizationMethod, methodStatus) { ColSpan = colSpan, WordWrap = true };
            rowIndex++;
        }
        /// <summary>
        /// Fills the candidate section starting at rowIndex: a header row with one cell per
        /// candidate source, one value row per candidate parameter, then the optional image row.
        /// Column 0 holds the labels, and candidates take consecutive columns from 1. Unlike the
        /// other groups it does not advance rowIndex, because it is written last.
        /// </summary>
        private void PopulateCandidatesGroup(Melmedex.Core.Commands.IQueryContext context, bool bCandidatesNotFound,
            System.Collections.Generic.List<Pair<DataReference, System.Collections.Generic.List<OutputSource>>> candidatesAndSources,
            System.Collections.Generic.List<DataReference> candidateParameters,
            System.Collections.Generic.Dictionary<DataReference, OptimizationCriterionDataObject> criterionOfParameter,
            ref int rowIndex)
        {
            // Snap candidates group
            int nbCandidates = candidatesAndSources.Count;
            if (nbCandidates > 0)
            {
                // The preference is unboxed to Color and used below to tint response-surface
                // output values.
                Color colorForReferenceValue = (Color)Singleton<Commands.PreferencesHelper>.Instance.GetDXPreference("DX_ColorResponseSurfaceOutputValues");

                // The first row of the section is styled as a header; its cells in the candidate
                // columns carry each candidate's text for that source.
                _rows[rowIndex].Style = Row.RowStyle.HEADER_2;

                int colIndex = 0;

                // First cell is empty
                _cells[rowIndex, colIndex] = new TableCellInfo(_stringSpecCandidatePoints, string.Empty);

                // Now that the columns are built, we can build the header of the table
                int i = 1;
                // i starts at 1 because row rowIndex is the header, so parameter names go at
                // rowIndex+1 onward in candidateParameters order.
                foreach (DataReference inputOrOutput in candidateParameters)
                {
                    DXParameterDataObject variable = context.Project.Bind<DXParameterDataObject>(inputOrOutput);

                    // The name includes its unit, with a line break between them.
                    string name = variable.GetDisplayNameWithUnit(withCR: true);

                    _cells[rowIndex + i, colIndex] = new TableCellInfo(_stringSpecCandidatePoints, name);
                    i++;
                }

                // After the loop, i equals 1 plus the number of parameters, which puts this label
                // on the row reserved for images.
                if (_showReportImage)
                {
                    _cells[rowIndex + i, colIndex] = new TableCellInfo(
                    _stringSpecCandidatePoints, _reportImageLabel);
                }

                colIndex++;

                // Bounds of the output parameters, computed once per parameter
                var boundsCache = new System.Collections.Generic.Dictionary<IParameterItf, Pair<double, double>>();
                // A null observer means no candidate gets a linked design, so no design point
                // buttons or report images appear.
                ParameterSetDataBaseObserver observer = Commands.Addin.ParameterSetObserver;

                foreach (Pair<DataReference, System.Collections.Generic.List<OutputSource>> pair in candidatesAndSources)
                {
                    CandidatePointDataObject candidatePoint = context.Project.Bind<CandidatePointDataObject>(pair.First);
                    System.Collections.Generic.List<OutputSource> sources = pair.Second;

                    // Check if there is matching design in the project
                    DataReference linkedDesignRef = null;
                    DesignSetWrapper designSetWrapper; // aka "point set wrapper"
                    // The design set is taken for the Configured source only; its link, if any,
                    // names the design point used for the button and the images.
                    bool hasDesignSet = candidatePoint.TryGetDesignSet(OutputSource.Configured, out designSetWrapper);

                    if (hasDesignSet && observer != null)
                        linkedDesignRef = observer.GetLink(designSetWrapper.DesignSet);

                    // Build the columns for each results
                    for (int j = 0; j < sources.Count; j++)
                    {
                        // The tag pairs the candidate reference with this source and is attached
                        // to every cell of the column, so handlers can tell which candidate and
                        // source a cell belongs to.
                        DXPointTag tag = new DXPointTag(pair.First, sources[j]);

                        // Default display. Could be fixed afterward for specific sources
                        string value = candidatePoint.GetDisplayText(sources[j]);

                        // when the candidate has a real parameter set, format differently the cell
                        if (linkedDesignRef != null && j == sources.Count - 1)
                        {
                            // Only the last source column of a linked candidate gets the design
                            // point button. targetPoint is read right away for its display text.
                            DesignPointEntity targetPoint = context.Project.TryBind<DesignPointEntity>(linkedDesignRef);

                            _cells[rowIndex, colIndex + j] = new TableCellInfo(_stringSpecCandidatePoints, value) { Tag = tag };
                            // The button shows the linked design point's text and starts disabled.
                            // It is enabled below only for a retained point when the design point
                            // action feature is on, and clicking it then goes to
                            // OnEditButtonClick.
                            _cells[rowIndex, colIndex + j].ButtonText = targetPoint.DisplayText;
                            _cells[rowIndex, colIndex + j].ButtonEnabled = false;
                            _cells[rowIndex, colIndex + j].ShowEditButton = true;

                            if (targetPoint.Retained && Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.DesignPointAction").IsEnabled)
                            {
                                _cells[rowIndex, colIndex + j].ButtonToolTip = Locale.Message.Format("Click to post treatment.");
                                _cells[rowIndex, colIndex + j].ButtonImage = _imagePost;
                                _cells[rowIndex, colIndex + j].ButtonEnabled = true;
                            }
                        }

                        // regular cell
                        else
                        {
                            // An unlinked candidate, or a column other than the last source, gets
                            // a plain text header cell.
                            _cells[rowIndex, colIndex + j] = new TableCellInfo(_stringSpecCandidatePoints, value) { Tag = tag };
                        }

                        // The approval icon and its tooltip are added on top of either header cell
                        // when the feature is on and the candidate is approved for this source.
                        if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.ApprovalStateForNonParametricChange").IsEnabled 
                            && candidatePoint.IsApproved(context, sources[j]))
                        {
                            _cells[rowIndex, colIndex + j].Image = _imageApproved;
                            _cells[rowIndex, colIndex + j].ToolTipText = Locale.Message.Format("This design point was user-approved but may include non-parametric changes to the model");
                        }

                        // i is reused as the parameter offset, so value rows fall at rowIndex+1+i,
                        // matching the name rows written in column 0.
                        i = 0;
                        foreach (DataReference inputOrOutput in candidateParameters)
                        {
                            DXParameterDataObject variable = context.Project.Bind<DXParameterDataObject>(inputOrOutput);
                            OptimizationCriterionDataObject criterion;
                            // TryGetValue leaves criterion null for inputs that have no defined
                            // criterion; such values get no bounds and no rating.
                            criterionOfParameter.TryGetValue(inputOrOutput, out criterion);

                            // Extract the actual value
                            object parameterValue = candidatePoint.GetParameterValue(inputOrOutput, sources[j]).GetValue();
                            double lowerBound = 0d;
                            double upperBound = 0d;

                            // Output bounds are needed only when a criterion will rate the value;
                            // they are read from the parameter once and cached by its adapted
                            // object for all candidates and sources.
                            OutputParameterDataObject outputParameter = variable as OutputParameterDataObject;
                            if (outputParameter != null && criterion != null)
                            {
                                Pair<double, double> bounds;
                                // A cached pair of (lower, upper) is reused. Otherwise the bounds
                                // are read and stored, so later candidates skip the property
                                // reads.
                                if (boundsCache.TryGetValue(variable.AdaptedObject, out bounds) && bounds != null)
                                {
                                    lowerBound = bounds.First;
                                    upperBound = bounds.Second;
                                }
                                else
                                {
                                    lowerBound = outputParameter.LowerBound;
                                    upperBound = outputParameter.UpperBound;
                                    bounds = new Pair<double, double>(lowerBound, upperBound);
                                    boundsCache.Add(variable.AdaptedObject, bounds);
                                }
                            }

                            // Convert the value of outputs and continuous inputs to the user value
                            InputParameterDataObject inputParameter = variable as InputParameterDataObject;
                            // && binds tighter than ||, so this covers every output and only
                            // continuous inputs. Discrete inputs keep their raw value and zero
                            // bounds.
                            if (outputParameter != null || inputParameter != null && !inputParameter.IsDiscrete)
                            {
                                if (inputParameter != null && criterion != null)
                                {
                                    // Continuous inputs take their bounds from the criterion with
                                    // the true argument, replacing the zeros, before the value is
                                    // converted to user units.
                                    lowerBound = criterion.GetLowerBound(true);
                                    upperBound = criterion.GetUpperBound(true);
                                }
                                // The converted user value replaces the stored value, so the
                                // rating and the displayed text both use it.
                                double userValue = Commands.Addin.ConvertDataValueToUserValue(context, variable.GetDataReference(), parameterValue);
                                parameterValue = userValue;
                            }

                            // Get the rating of the value of parameter
                            int? parameterValueRating = null;
                            // Without a criterion the rating stays null.
                            if (criterion != null)
                                parameterValueRating = criterion.GetParameterValueRating(parameterValue, lowerBound, upperBound);

                            // Doubles use the "R" round-trip format in the invariant culture, so
                            // the text parses back to the same double; other values use invariant
                            // Convert.ToString.
                            if (parameterValue is double)
                                value = ((double)parameterValue).ToString("R", CultureInfo.InvariantCulture);
                            else
                                value = Convert.ToString(parameterValue, CultureInfo.InvariantCulture);
                            // Values use the real spec of the candidate group and are
                            // right-aligned; they carry the same tag as their header cell.
                            TableCellInfo paramValueCell = new TableCellInfo(_realSpecCandidatePoints, value) { TextAlignment = Melmedex.UI.Toolkit.Alignment.MIDDLE_RIGHT, Tag = tag };
                            // Set the rating icon
                            Singleton<ImageHelper>.Instance.SetRatingImage(paramValueCell, parameterValueRating);

                            // Output values are tinted only in the response-surface column, and
                            // only for outputs that are not derived or are flagged
                            // IsDerivedDependentFromOutput.
                            if (outputParameter != null)
                                if (outputParameter.IsDerivedDependentFromOutput || !outputParameter.IsDerived)
                                {
                                    if (sources[j] == OutputSource.ResponseSurface)
                                        paramValueCell.ForeColor = colorForReferenceValue;
                                }

                            // Spanned over two columns for input parameters
                            if (sources.Count > 1 && j == 0)
                            {
                                // When a candidate has several sources, an input's value in its
                                // first source column spans two columns, covering the next source
                                // column too.
                                if (inputParameter != null)
                                    paramValueCell.ColSpan = 2;
                            }

                            // The cell lands in the row of this parameter's name and in the column
                            // of this candidate source.
                            _cells[rowIndex + 1 + i, colIndex + j] = paramValueCell;
                            i++;
                        }

                        // At this point i equals the number of candidate parameters, so
                        // rowIndex+i+1 is the image row labelled earlier.
                        if (_showReportImage)
                        {
                            // Images appear only for a linked design, and never in the
                            // response-surface column; every other case in the image row gets an
                            // empty text cell.
                            if (linkedDesignRef != null && sources[j] != OutputSource.ResponseSurface)
                            {
                                DataObjectContainer modelCont;
                                using (context.ContainerReadLock(MetaModel.Container))
                                {
                                    modelCont = context.Project.GetContainerObject(MetaModel.Container, "DesignXplorer_MagicKey") as DataObjectContainer;
                                }
                                // The image name and paths are fetched again for each image cell,
                                // so the name used in the key and tooltip matches the setting at
                                // the time of the build.
                                _reportImageManagerBase.FetchReportImageNameAndPaths(modelCont);

                                string imagePath = _reportImageManagerBase.GetDesignPointReportImagePath(linkedDesignRef);
                                if (imagePath != null)
                                {
                                    string nameImageReport = _reportImageManagerBase.ReportImageName;

                                    // The cache key joins the design point name and the image
                                    // name, so the same point gets a new icon when the report
                                    // image changes; 80 is the size passed for the thumbnail.
                                    string iconKey = linkedDesignRef.Name + " " + nameImageReport;
                                    Melmedex.UI.Toolkit.Image image = ReportImageCache.Instance.GetOrCreateIcon(iconKey, imagePath, 80);

                                    DesignPointEntity dp = context.Project.TryBind<DesignPointEntity>(linkedDesignRef);

                                    // The icon cell keeps its full image path and has its button
                                    // enabled, so clicking it reaches OnIconButtonClick with this
                                    // key and tooltip.
                                    _cells[rowIndex + i + 1, colIndex + j] = new IconTableCellInfo(image, iconKey)
                                    {
                                        ImagePath = imagePath,
                                        ButtonEnabled = true,
                                        ToolTipText = dp.DisplayText + " " + nameImageReport,
                                        Tag = tag
                                    };
                                }
                                else
                                {
                                    // When no image path exists, the cell is an empty icon with
                                    // its button disabled, which keeps the cell type the same
                                    // across the row.
                                    _cells[rowIndex + i + 1, colIndex + j] = new IconTableCellInfo(null) { ButtonEnabled = false , Tag = tag};
                                }
                            }
                            else
                            {
                                _cells[rowIndex + i + 1, colIndex + j] = new TableCellInfo(
                                _stringSpecCandidatePoints, string.Empty) { Tag = tag };
                            }
                        }
                    }

                    // The next candidate starts right after this candidate's source columns.
                    colIndex += sources.Count;
                }
            }
            else if (bCandidatesNotFound)
            {
                // Fills the one row reserved when a solved model found no candidates; when the
                // model is unsolved, no row was reserved and nothing is written.
                _cells[rowIndex, 0] = new TableCellInfo(_stringSpecCandidatePoints, string.Empty);
                _cells[rowIndex, 1] = new TableCellInfo(_stringSpecCandidatePoints, Locale.Message.Format("No candidate has been found."));
            }
        }

        /// <summary>
        /// Only icon cells react; the dialog shows the cell's key, which is the design point and
        /// image name, and its tooltip as the title.
        /// </summary>
        public override void OnIconButtonClick(Row row, Column column, TableCellInfo cellData)
        {
            var iconCell = cellData as IconTableCellInfo;

            if (iconCell != null)
            {
                ReportImageDialog.PopupDialog(iconCell.IconCellID, cellData.ToolTipText);
            }
        }

        /// <summary>
        /// Called when [edit button click].
        /// Launches the post tool from DX.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public override string OnEditButtonClick(Row row, Column column, string value)
        {
            // Row, column and cell are ignored. The click launches the external tool and returns
            // the value unchanged, so the cell text does not change.
            GUIOperations.LaunchExeFile file = new GUIOperations.LaunchExeFile();
            file.Start();
            return value;
        }

        #endregion

        #region IEventObserver Members

        /// <summary>
        /// Handles the operation of receiving an event.
        /// Receiving an event implies listening to it and launching the corresponding action.
        /// </summary>
        /// <param name="eventInformation">The event.</param>
        public void Receive(IEvent eventInformation)
        {
            // Standard data events are handled by name; anything else is checked only as a link
            // update. Events of either kind with other names are ignored.
            StandardDataEvent standardEvent = eventInformation as StandardDataEvent;
            DXLinkUpdatedEvent linkEvent;
            
            if (standardEvent != null)
            {
                if (standardEvent.Name == "AllEntitiesDeleted" || standardEvent.Name == "EntitiesDeleted")
                {
                    // Any deletion rebuilds the whole table, because deleted candidates or
                    // parameters change both the row and the column counts.
                    RefreshData();
                }
                else if (standardEvent.Name == "EntityModified")
                {
                    // Every modification triggers a rebuild below; a modified report setting first
                    // re-reads the image name, so the image row is added or removed in the same
                    // refresh.
                    foreach (DataReference dr in standardEvent.GetDataEntities())
                    {
                        if (dr.Type == "DesignPointReportSetting")
                        {
                            DataObjectContainer modelCont;
                            // The container is read through MetaModel under a short read lock, the
                            // same way the setter reads it.
                            using (CurrentContext.AsQueryContext.ContainerReadLock(MetaModel.Container))
                            {
                                modelCont = CurrentContext.AsQueryContext.Project.GetContainerObject(MetaModel.Container, "DesignXplorer_MagicKey") as DataObjectContainer;
                            }
                            _reportImageManagerBase.FetchReportImageNameAndPaths(modelCont);
                            _showReportImage = _reportImageManagerBase.ReportImageName != DesignPointReportSettingEntity.DefaultReportImageName;
                        }
                    }
                    RefreshData();
                }
            }
            else
            {
                // The result of a guided optimization is linked
                linkEvent = eventInformation as DXLinkUpdatedEvent;
                if (linkEvent != null)
                {
                    // A new link from a guided optimization changes which candidates have design
                    // point buttons and images, so the table is rebuilt.
                    RefreshData();
                }
            }
        }

        #endregion

        #region Utility Function

        /// <summary>
        /// Compares the two instances of <see cref="OptimizationCriterionDataObject"/>,
        /// pertaining to their relative "importance" (see comment
        /// in code for a clearer explaination of 'importance')
        /// </summary>
        private static int CompareOptimizationCriterionImportance(
            OptimizationCriterionDataObject a, OptimizationCriterionDataObject b)
        {
            // An objective is always more important than a constraint
            bool aHasObjective = a.ObjectiveType != enumGoalType.NONE;
            // A negative result puts a first. A criterion with an objective sorts before one with
            // only a constraint, whatever their importance.
            bool bHasObjective = b.ObjectiveType != enumGoalType.NONE;
            if (aHasObjective != bHasObjective)
            {
                if (bHasObjective)
                    return 1;
                return -1;
            }

            // Compare importance level of objective if both have an objective
            if (aHasObjective && a.ObjectiveImportance != b.ObjectiveImportance)
            {
                // Both criteria have objectives with different importance. Example: a HIGH and b
                // LOW returns -1, so a comes first; equal objective importance falls through to
                // the constraint checks.
                return CompareImportanceLevel(a.ObjectiveImportance, b.ObjectiveImportance);
            }

            // An enabled constraint is always more important than a disabled constraint
            bool aHasConstraint = a.ConstraintType != enumConstraintType.NONE;
            // Neither criterion has an objective at this point, or both have one of equal
            // importance; a constraint then outranks no constraint.
            bool bHasConstraint = b.ConstraintType != enumConstraintType.NONE;
            if (aHasConstraint != bHasConstraint)
            {
                if (bHasConstraint)
                    return 1;
                return -1;
            }

            // With no constraint on either side, and objectives equal or absent, the two criteria
            // compare as equal.
            if (!aHasConstraint)
                return 0;

            // A hard constraint is always more important than a soft constraint
            bool aHardConstraint = a.ConstraintHandling == enumConstraintHandlingType.HARD;
            // Both have constraints here, and a HARD constraint sorts before any other handling
            // type.
            bool bHardConstraint = b.ConstraintHandling == enumConstraintHandlingType.HARD;
            if (aHardConstraint != bHardConstraint)
            {
                if (bHardConstraint)
                    return 1;
                return -1;
            }

            // Compare importance level of the constraint
            return CompareImportanceLevel(a.ConstraintImportance, b.ConstraintImportance);
        }

        /// <summary>
        /// Compares two criterion objects.
        /// </summary>
        /// <param name="a">The first object.</param>
        /// <param name="b">The second object.</param>
        /// <returns></returns>
        private static int CompareImportanceLevel(
            OptimizationCriterionDataObject.enumImportanceLevel a,
            OptimizationCriterionDataObject.enumImportanceLevel b)
        {
            // Maps importance to sort order: HIGH always first and LOW always last. Example: a LOW
            // and b HIGH hits the b HIGH check and returns 1, so b comes first. Two different
            // levels that are neither HIGH nor LOW throw.
            if (a == b)
                return 0;
            if (a == OptimizationCriterionDataObject.enumImportanceLevel.HIGH)
                return -1;
            if (b == OptimizationCriterionDataObject.enumImportanceLevel.HIGH)
                return 1;
            if (a == OptimizationCriterionDataObject.enumImportanceLevel.LOW)
                return 1;
            if (b == OptimizationCriterionDataObject.enumImportanceLevel.LOW)
                return -1;
            throw new ArgumentOutOfRangeException("a");
        }

        #endregion
        // Tab name
        string _tabText = string.Empty;
        /// <summary>
        /// Holds only references whose type is "OptimizationModel"; null means SetData returns at
        /// once.
        /// </summary>
        private DataReference _metaModelRef;
        /// <summary>
        /// Sized [row count, column count] by SetData and filled by the three populate methods in
        /// row order.
        /// </summary>
        private TableCellInfo[,] _cells;
        private System.Collections.Generic.List<Column> _columns;
        private System.Collections.Generic.List<Row> _rows;

        /// <summary>
        /// Kept so IsObserverSubscribed can check this exact filter and avoid subscribing it twice
        /// across refreshes.
        /// </summary>
        private CandidatesEventFilter _candidatesEventFilter;
        private DXLinkEventFilter _linkEventFilter;
        /// <summary>
        /// One manager is shared by the setter, the image cells and Receive; it keeps the image
        /// name from the last fetch, which the row-visibility checks compare against the default.
        /// </summary>
        private readonly ReportImageManagerBase _reportImageManagerBase;

        #region Static members
        // Group names
        private static readonly string _strGroupOptimizationStudy = Melmedex.Core.Locale.Message.Format("Optimization Study");
        /// <summary>
        /// Group names become the Group of the cell specs below, which is how the view groups the
        /// study, method and candidate rows.
        /// </summary>
        private static readonly string _strGroupOptimizationMethod = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Optimization Method");
        private static readonly string _strGroupCandidatePoints = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Candidate Points");

        private static readonly string _reportImageLabel = Melmedex.Core.Locale.Message.Format("Report Image");

        // "Candidate" specifications
        private static readonly DataSpec _specOptimizationStudy = new StringSpec { Access = SpecAccess.READONLY, Group = _strGroupOptimizationStudy };
        /// <summary>
        /// All specs are read-only, matching SetCellValue, which rejects every edit; candidate
        /// values use a real spec and labels use string specs.
        /// </summary>
        private static readonly DataSpec _specOptimizationMethod = new StringSpec { Access = SpecAccess.READONLY, Group = _strGroupOptimizationMethod };
        private static readonly DataSpec _stringSpecCandidatePoints = new StringSpec { Access = SpecAccess.READONLY, Group = _strGroupCandidatePoints };
        private static readonly DataSpec _realSpecCandidatePoints = new RealSpec<double> { Access = SpecAccess.READONLY, Group = _strGroupCandidatePoints };

        /// <summary>
        /// Both icons are loaded once for all instances: the post icon for an enabled design point
        /// button and the approval icon for approved candidates.
        /// </summary>
        private static readonly Image _imagePost = Singleton<ImageHelper>.Instance["Post_16x16"];
        private static readonly Image _imageApproved = Singleton<ImageHelper>.Instance["ApprovedStatusIcon"];
        /// <summary>
        /// Decides whether the image row is reserved and filled; it is set in the MetaModel setter
        /// and again when a report setting is modified.
        /// </summary>
        private bool _showReportImage = false;
        #endregion
    }
}
