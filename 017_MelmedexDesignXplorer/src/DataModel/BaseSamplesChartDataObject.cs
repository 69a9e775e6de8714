/*
 * Keeps a parallel-axis chart of evaluated samples in step with an abstract samples cache that
 * derived classes supply. Create builds one string variable for the sample labels, the chart, and
 * one double variable per cache parameter, with its axis and filter bounds. Update has the cache
 * scan the changed properties, re-evaluate the samples, count the Pareto fronts and refresh;
 * UpdateChartVariables and UpdateDataAndStyle then write only the parts the cache flags as stale.
 * Cache.SetupParamSetHelper is called before Cache.GetParameters is enumerated, in Create and in
 * ExportData. Export, reporting and point selection all read back the Labels, Variables and
 * DataVariables references that Create stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Controller;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.FormatWriter;

namespace Melmedex.DesignXplorer.DataModel
{
    #region Base Class...BaseSamplesChartDataObject
    /// <summary>
    /// Base for sample charts whose derived classes supply the cache and call UpdateDataAndStyle
    /// with the data, labels and colors to show. The Variables and DataVariables maps share the
    /// same parameter keys, so code can index one map with a key taken from the other.
    /// </summary>
    [DataEntity(Exposure = ExposureLevel.Expert)]
    public abstract class BaseSamplesChartDataObject : BaseChartDataObject, IChartDataModelAccess
    {
        #region Constructor(s)
        /// <summary>
        /// Sets both enabling-support flags, which the base class reads when parameters are enabled
        /// or disabled.
        /// </summary>
        protected BaseSamplesChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            SupportEnablingInput = true;
            SupportEnablingOutput = true;
        }
        #endregion Constructor(s)

        #region Public Methods

        /// <summary>
        /// Only the available Pareto front count is added here, under the key NumberOfParetoFront.
        /// ProcessAugmentedPersistedData reads the same key back, so the two strings must match;
        /// Add throws if the key is already present.
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);

            // since NumberOfParetoFront (of _mode) can be changed by the user (or not), handle its specific persistence
            dataPairs.Add("NumberOfParetoFront", _numberOfAvailableParetoFront);
        }

        /// <summary>
        /// Restores what the base persistence leaves out: the available front count when the key is
        /// present, the parameter units when none were stored, and the response-surface flag, which
        /// is taken from the model's HasParent property.
        /// </summary>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
            try
            {
                // Get the number of available Pareto Fronts from restore data
                object paretoFrontNumber;
                if (dataPairs.TryGetValue("NumberOfParetoFront", out paretoFrontNumber))
                {
                    // Convert.ToUInt32 accepts whichever boxed numeric type comes back, so a
                    // stored 3 of any integer type becomes 3u.
                    _numberOfAvailableParetoFront = Convert.ToUInt32(paretoFrontNumber);
                }

                using (context.ContainerReadLock(Model.Container))
                {
                    // if the input parameter units is not filled, add all of the variable units
                    if (ParameterUnits.Count < 1)
                    {
                        // Runs only when no units were restored. Each data-variable key gets its
                        // current Units value, which UpdateDataAndStyle later uses as the source
                        // unit when it converts the filter bounds.
                        foreach (DataReference vDataVariable in DataVariables.Keys)
                        {
                            string vUnit = (string)context.Project.GetProperty(vDataVariable, "Units");
                            ParameterUnits.Add(vDataVariable, vUnit);
                        }
                    }
                    // This flag later selects the output source of point qualifiers and decides
                    // which point types CanProvideSelectedData accepts.
                    Cache.IsResponseSurfaceBasedOptimization = (bool)context.Project.GetProperty(Model, "HasParent");
                }
            }
            catch (NullReferenceException)
            {
                // Database is corrupted and the psMethod couldn't be restored
                EvaluationContainer par = Container as EvaluationContainer;
                // Records this chart in its evaluation container as an entity that failed to load,
                // instead of letting the exception leave the restore.
                par.RecordEntityFailingToLoad(GetDataReference());
            }
        }

        public override void Dispose()
        {
            // A second call returns here once _isdisposed is set, so neither the base dispose nor
            // the cache clean runs again.
            if (_isdisposed)
            {
                // Object already disposed
                return;
            }

            base.Dispose();

            // The cache comes from the derived class and is cleaned only after the base dispose
            // has finished.
            if (Cache != null)
            {
                Cache.Clean();
            }
        }
        /// <summary>
        /// Builds one line per setting. Charts other than the overall linearity-error chart report
        /// the mode, the coloring method only in Pareto front mode, and the fronts shown over the
        /// fronts available, for example "2/5". The linearity-error chart reports only the
        /// candidate coloring method.
        /// </summary>
        public override List<string> GetReportText(IQueryContext context)
        {
            var msgList = new List<string>();

            bool vIsChartTheOverallLinearityError = this.ChartType == enumChartType.LinearityError;

            if (!vIsChartTheOverallLinearityError)
            {

                string msgHeader = Message.Format("Mode") + " = ";
                msgHeader += this._mode == enumSamplesChartModes.Candidates ? Message.Format("Candidates") : Message.Format("Pareto Fronts");
                msgList.Add(msgHeader);

                if (this._mode == enumSamplesChartModes.ParetoFront)
                {
                    msgHeader = Message.Format("Coloring method") + " = ";
                    msgHeader += this._coloringMethod == enumChartColoringMethods.ColoringPerFront ? Message.Format("per Pareto Front") : Message.Format("per Samples");
                    msgList.Add(msgHeader);
                }

                msgHeader = Message.Format("Number of Pareto Fronts to Show") + " = ";
                msgHeader = msgHeader + this._numberOfParetoFront.ToString() + "/"
                            + this._numberOfAvailableParetoFront.ToString();
                msgList.Add(msgHeader);
            }
            else
            {
                string msgHeader = Message.Format("Coloring method") + " = ";
                msgHeader += this._candidatesColoringMethod == enumCandidatesColoringMethods.ColoringPerPointType
                                 ? Message.Format("per Candidate")
                                 : Message.Format("per Source");
                msgList.Add(msgHeader);
            }

            // The two infeasible-point lines appear only when the cache holds at least one
            // infeasible point.
            if (Cache.NumInfeasible > 0)
            {
                string msgHeader = Message.Format("Number of Infeasible Points") + " = " +
                                   Cache.NumInfeasible.ToString();
                msgList.Add(msgHeader);

                msgHeader = Message.Format("Show Infeasible Points") + " = ";
                msgHeader += (_showInfeasiblePoints) ? Message.Format("Enabled") : Message.Format("Disabled");
                msgList.Add(msgHeader);
            }

            return msgList;
        }

        /// <summary>
        /// Changes to manufacturable values make the cached samples stale. The cache is cleaned
        /// when the UseManufacturableValues switch changes, or when the value list changes while it
        /// is in use. Every change is then passed to the base refresh.
        /// </summary>
        public override bool Refresh(IFullContext context, IDataChange change)
        {
            var vChangedInputParam = change as InputParameterPropertiesDataChange;
            if (vChangedInputParam != null)
            {
                //Since use manufactursble settings has been changed, resolution chart must be cleared as is already not up to date
                if (vChangedInputParam.ModifiedProperties.Contains("UseManufacturableValues") ||
                    (vChangedInputParam.InputParameter.UseManufacturableValues && vChangedInputParam.ModifiedProperties.Contains("ManufacturableValues")))
                {
                    Clean(context);
                }
            }

            return base.Refresh(context, change);
        }

        /// <summary>
        /// Builds the chart structure once. The label variable and the chart come first. Then, for
        /// each cache parameter in order, it adds a data variable, a chart axis, a unit entry and
        /// bounds. The data lists start empty and are filled later by UpdateDataAndStyle.
        /// </summary>
        public override void Create(IFullContext context, DataReference model)
        {
            base.Create(context, model);

            // Set before any axis name is taken, so every axis starts with the short parameter
            // name.
            DisplayParameterFullName = false;

            var containerReference = Container as EvaluationContainer;
            // Prepares the cache's parameter set before GetParameters is enumerated below.
            Cache.SetupParamSetHelper(context, Model, containerReference);

            var sBase = GetDataIdentifier().BaseName;
            var labelName = sBase + "_Labels";
            VariableDataObjectString vx;
            // The new label variable is added to the evaluation container, so the container's
            // write lock is held while it is built.
            using (context.ContainerWriteLock(containerReference.ContainerReference))
            {
                vx = new VariableDataObjectString(labelName, containerReference);
            }
            Labels = vx.GetDataReference();

            //create chart
            var chartName = sBase + "_Chart";
            // The chart uses the parallel multi-axis style, is titled _title and takes its point
            // labels from the Labels variable just created.
            Chart = CreateMultiAxisChart.InvokeAndWait(context, chartName, _title, Labels, Graphics.Data.MultiAxisChart.ChartStyle.Parallel);

            SetRenderStyle.Create()
                .SetRenderObject(Chart)
                .SetLineStyle(Graphics.Data.RenderStyle.LineStyles.SolidLine)
                .SetSmoothing(true)
                .SetLineWidth(2)
                .InvokeAsync(context);

            // Gives each axis its position in cache order: the first parameter gets RelativeOrder
            // 1, the next 2, and so on.
            int iOrder = 1;

            foreach (DataReference collParamDataRef in Cache.GetParameters().Select(a => a.ID).Select(id => containerReference.GetParameterDataReference(context, id)))
            {
                var collParam = context.Project.TryBind<DXParameterDataObject>(collParamDataRef);

                var vals = new List<double>();

                var varName = "Var_" + collParamDataRef.Name;
                VariableDataObjectDouble vy;
                using (context.ContainerWriteLock(containerReference.ContainerReference))
                {
                    vy = new VariableDataObjectDouble(varName, containerReference);
                }

                // Starts empty; UpdateDataAndStyle later replaces VariableData with the sample
                // values.
                vy.VariableData = vals;
                // The parameter reference is the key in DataVariables, Variables and
                // ParameterUnits alike, which is why later code can look up all three with one
                // key.
                DataVariables.Add(collParamDataRef, vy.GetDataReference());

                DataReference cParamDataRef = AddVariableToChart.InvokeAndWait(context, Chart, vy.GetDataReference(),
                                                                               collParam.GetDisplayName(DisplayParameterFullName));
                Variables.Add(collParamDataRef, cParamDataRef);
                // Calls the base version directly, so the override's write of the chart variable's
                // Enabled property is skipped here.
                base.SetParameterEnabled(context, collParamDataRef, true);

                double lowerBound, upperBound;
                var propertiesAssigner = new Dictionary<string, object>(6);

                using (context.ContainerReadLock(collParamDataRef.Container))
                {
                    var paramCollProperties = context.Project.GetProperties(collParamDataRef);
                    ParameterUnits.Add(collParamDataRef, (string) paramCollProperties["Units"]);

                    // For a discrete input parameter the bounds are the smallest and largest
                    // level. For example, the levels {5, 1, 3} sort to {1, 3, 5} and give the
                    // bounds 1 and 5.
                    if (collParamDataRef.Type == "InputParameter" && ((ParameterNature) paramCollProperties["Nature"]) == ParameterNature.Discrete)
                    {
                        var ppDataRef = context.Project.Bind<InputParameterDataObject>(collParamDataRef);
                        var levels = new List<double>(ppDataRef.GetIntegerDiscreteLevelsAsDouble());
                        levels.Sort();

                        lowerBound = levels[0];

                        upperBound = levels[levels.Count - 1];
                    }
                    else
                    {
                        lowerBound = collParam.GetLowerBound(false);
                        upperBound = collParam.GetUpperBound(false);
                    }

                    // For an input parameter, the first live OptimizationCriterion in the model's
                    // container with the same ID overrides both bounds; the loop stops at that
                    // first match.
                    if (collParamDataRef.Type == "InputParameter")
                    {
                        InputParameterDataObject paramInput = context.Project.Bind<InputParameterDataObject>(collParamDataRef);
                        foreach (var vModelCriterionReference in context.Project.GetDataReferencesByType(model.Container, "OptimizationCriterion"))
                        {
                            if (vModelCriterionReference.IsAlive)
                            {
                                var parameterName = (string)context.Project.GetProperty(vModelCriterionReference, "ID");
                                if (parameterName == paramInput.ID)
                                {
                                    lowerBound = (double)context.Project.GetProperty(vModelCriterionReference, "LowerBound");
                                    upperBound = (double)context.Project.GetProperty(vModelCriterionReference, "UpperBound");
                                    break;
                                }
                            }
                        }
                    }

                    // Each bound goes through RoundToLowerFloat or RoundToUpperFloat, is converted
                    // from data to user units, and is stored as a float, because the chart
                    // properties hold user-unit values.
                    var lowerBoundParameter = (float)Addin.ConvertDataValueToUserValue(context, collParamDataRef,
                                                                                         RoundToLowerFloat(lowerBound));
                    var upperBoundParameter = (float)Addin.ConvertDataValueToUserValue(context, collParamDataRef,
                                                                                         RoundToUpperFloat(upperBound));

                    // The axis bounds and the filter bounds start out equal, so no sample is
                    // filtered out at first. Auto bounds are turned off so these fixed values are
                    // used.
                    propertiesAssigner.Add("BoundsMin", lowerBoundParameter);
                    propertiesAssigner.Add("FilterBoundsMin", lowerBoundParameter);
                    propertiesAssigner.Add("BoundsMax", upperBoundParameter);
                    propertiesAssigner.Add("FilterBoundsMax", upperBoundParameter);
                    propertiesAssigner.Add("AutoBounds", false);
                    propertiesAssigner.Add("RelativeOrder", iOrder);
                    propertiesAssigner.Add("IsFilterBoundsEnabled", true);
                }

                // The properties are written under the chart container's write lock, which is
                // taken only after the parameter container's read lock above has been released.
                using (context.ContainerWriteLock(cParamDataRef.Container))
                {
                    context.Project.SetProperties(cParamDataRef, propertiesAssigner);
                }

                // Moves to the next axis position for the next parameter.
                ++iOrder;
            }
        }

        /// <summary>
        /// Refreshes the samples and the chart when data is ready and the cache reports a change. A
        /// missing optimization run, signalled by DXNoDataException, still leaves the chart marked
        /// up to date. Any other exception sets the error state and is rethrown.
        /// </summary>
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            try
            {
                base.Update(context, modifiedProperties);

                // With no ChartEvaluation object the method returns before ScanChanges, so
                // IsUpToDate keeps its value.
                DXEvaluationDataObject psObj = Addin.GetEvaluationObject(context, Model, "ChartEvaluation");
                if (psObj == null)
                {
                    // data is not ready
                    return;
                }

                // ScanChanges runs before the IsUpToDate check, so the modified properties are
                // considered before the method decides whether anything has changed.
                Cache.ScanChanges(this, modifiedProperties);

                if (IsUpToDate)
                {
                    // if nothing has changed
                    return;
                }

                try
                {
                    var contextload = Container as EvaluationContainer;
                    Cache.SetupParamSetHelper(context, Model, contextload);

                    Cache.EvaluateSamples(context, psObj);

                    // Counts fronts only when front generation finished. For example, a Done
                    // status with 4 fronts gives 4; any other status gives 0.
                    _numberOfAvailableParetoFront = (uint)((Cache.ParetoFrontMethod.GenParetoFrontStatus == enumGenParetoFrontStatus.Done) ? Cache.ParetoFrontMethod.NumParetoFronts : 0);

                    // Must follow the count above, because the number of fronts to show is clamped
                    // against it.
                    DetermineTheNumberOfParetoFrontsToShow();

                    // If there is no feasible point, we display the infeasible points
                    if (Cache.NumFeasible == 0)
                    {
                        // Forces infeasible points on whenever no point is feasible, whatever the
                        // user chose before.
                        _showInfeasiblePoints = true;
                    }

                    HasInfeasible = Cache.NumInfeasible == 0 ? false : true;

                    // The cache receives every display option at once; the flags it sets here
                    // decide what UpdateDataAndStyle rewrites.
                    Cache.Update(context, _numberOfParetoFront, _mode, _showInfeasiblePoints, _coloringMethod,
                                 _candidatesColoringMethod);

                    // Copies the cache's Pareto front time stamp into the persisted
                    // ParetoFrontsTimeStamp field.
                    ParetoFrontsTimeStamp = Cache.ParetoFrontMethod.TimeStamp;

                }
                catch (DXNoDataException ex)
                {
                    // Optimization run hasn't been done...
                    TraceWriter.WriteLine(ex.ToString());
                }

                // Reached both after a successful evaluation and after a DXNoDataException, so
                // axis labels are refreshed in either case.
                UpdateChartVariables(context);

                IsUpToDate = true;
            } 
            catch (Exception ex)
            {
                // Puts the entity into the out-of-date-with-error state before rethrowing, so
                // callers still see the exception.
                SetErrorState(UpdatableEntityState.OutOfDateWithError, ex);
                TraceWriter.WriteLine(ex.ToString());
                throw;
            }
        }

        public override void Clean(IFullContext context)
        {
            // The cache is cleaned before the base clean.
            Cache.Clean();

            base.Clean(context);
        }

        /// <summary>
        /// Applies the enabled flag to the parameter's chart variable as well, but only when the
        /// base accepts the change. Variables[parameter] throws KeyNotFoundException for a
        /// parameter that has no axis on this chart.
        /// </summary>
        public override bool SetParameterEnabled(IFullContext context, DataReference parameter, bool isEnabled)
        {
            if (base.SetParameterEnabled(context, parameter, isEnabled) == true)
            {
                DataReference vVariableRef = Variables[parameter];
                using (context.ContainerWriteLock(vVariableRef.Container))
                {
                    context.Project.SetProperty(vVariableRef, "Enabled", isEnabled);
                }
                return true;
            }
            return false;
        }

        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            // Adds this chart's own label variable and data variables to the objects the base
            // returns for deletion, then drops the references to them.
            var ret = new List<DataObject>(base.Delete(context));
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                if (Labels != null)
                {
                    var colLabel = context.Project.Bind<VariableDataObjectString>(Labels);
                    if (colLabel != null)
                    {
                        ret.Add(colLabel);
                    }
                    Labels = null;
                }

                if (DataVariables.Count > 0)
                {
                    // References that bind to null are skipped, and the map is cleared afterwards
                    // so a later Delete adds nothing twice.
                    ret.AddRange(DataVariables.Values.Select(dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef)).Where(dataVar => dataVar != null));
                    DataVariables.Clear();
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a table of rows: the chart title, parameter names with units, IMIDs, then one row
        /// per sample. Only enabled parameters appear as columns, and a sample is dropped when any
        /// enabled value lies outside its filter bounds.
        /// </summary>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            var ret = new List<LineFields>();

            //title headers and header and param headers
            var paramNames = new CommentedLineFields(Message.Format("Name"));

            // A second commented header line that carries the chart title.
            var tablename = new CommentedLineFields(1);

            using (context.ContainerReadLock(Chart.Container))
            {
                tablename.Add((string)context.Project.GetProperty(Chart, "Title"));
            }

            var paramIMIDs = new LineFields(Message.Format("Name"));
            var containerreference = Container as EvaluationContainer;

            // As in Create, the parameter set is prepared before GetParameters is enumerated.
            Cache.SetupParamSetHelper(context, Model, containerreference);
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                // The sample count comes from the first data variable; every column is assumed to
                // hold that many values.
                List<double> varValues = (List<double>)context.Project.GetProperty(DataVariables.Values.First(), "VariableData");
                int valueCount = varValues.Count;


                int numberOfColumns = Variables.Count;
                // The matrix is addressed from 1. Row r holds sample r-1 and column c holds the
                // c-th parameter in cache order.
                DXMatrix2D values = new DXMatrix2D();
                values.Create(valueCount, numberOfColumns);
                List<double> filterBoundMins = new List<double>();
                List<double> filterBoundMaxs = new List<double>();
                List<bool> varEnabled = new List<bool>();
                int varCount = 0;

                int col = 1;
                foreach (DataReference paramCollDataRef in Cache.GetParameters().Select(a => a.ID).Select(id => containerreference.GetParameterDataReference(context, id)))
                {
                    varValues = (List<double>)context.Project.GetProperty(DataVariables[paramCollDataRef], "VariableData");

                    var varRef = Variables[paramCollDataRef];

                    double filterBoundMin, filterBoundMax;
                    bool isEnabled;
                    using (context.ContainerReadLock(varRef.Container))
                    {
                        filterBoundMin = Convert.ToDouble(context.Project.GetProperty(varRef, "FilterBoundsMin"));
                        // The filter bounds are stored in user units and converted back to data
                        // units here, so they compare directly with the stored sample values.
                        filterBoundMin = context.ConvertUserValueToDataValue(paramCollDataRef, filterBoundMin);

                        filterBoundMax = Convert.ToDouble(context.Project.GetProperty(varRef, "FilterBoundsMax"));
                        filterBoundMax = context.ConvertUserValueToDataValue(paramCollDataRef, filterBoundMax);
                        isEnabled = (bool)context.Project.GetProperty(varRef, "Enabled");
                    }

                    // Only enabled parameters add a name and an IMID to the headers. The filter
                    // bounds and the enabled flag are recorded for every column, so index j below
                    // lines up with the matrix columns.
                    if (isEnabled)
                    {
                        ++varCount;
                        var ppDataRef = context.Project.TryBind<DXParameterDataObject>(paramCollDataRef);
                        paramIMIDs.Add(ppDataRef.IMID);
                        string paramLabel = ppDataRef.GetDisplayName(true);
                        if (!string.IsNullOrEmpty(ppDataRef.DataUnits))
                        {
                            paramLabel = paramLabel + " (" + ppDataRef.DataUnits + ")";
                        }

                        paramNames.Add(paramLabel);
                    }

                    filterBoundMins.Add(filterBoundMin);
                    filterBoundMaxs.Add(filterBoundMax);
                    varEnabled.Add(isEnabled);

                    // Copies sample listIndex-1 into matrix row listIndex of the current column.
                    for (int listIndex = 1; listIndex <= varValues.Count; listIndex++)
                    {
                        values.put_Value(listIndex, col, varValues[listIndex - 1]);
                    }
                    ++col;
                }


                //Nothing present on this chart to export (eg when all variables are filtered out etc)
                if (varCount <= 0 || valueCount <= 0)
                {
                    // Returns the empty list, without even the title lines, when no column is
                    // enabled or there are no samples.
                    return ret;
                }



                // The front index column is used only when it has one entry per sample; otherwise
                // it is dropped and no "Pareto Front Index" header is added.
                var indices = GetFrontIndex();
                if (indices != null)
                {
                    if (indices.Count == valueCount)
                    {
                        paramIMIDs.Add(Message.Format("Pareto Front Index"));
                    }
                    else
                    {
                        indices = null;
                    }
                }

                ret.Add(tablename);
                ret.Add(paramNames);
                ret.Add(paramIMIDs);

                var lablesValueList = (IList<string>)context.Project.GetProperty(Labels, "VariableData");
                List<LineFields> ret2 = new List<LineFields>(); //if filters included this order then feasible then infeasible to export data
                // Walks the samples from last to first, so the rows come out in reverse sample
                // order.
                for (int i = valueCount; i >= 1; i--)
                {
                    var dataPoint = new LineFields(lablesValueList[i - 1]); //actual IMID
                    bool remove = false;
                    for (int j = 0; j < Variables.Count && !remove; j++)
                    {

                        double val = values.get_Value(i, j + 1);

                        if (varEnabled[j])
                        {
                            // An enabled value outside its filter bounds drops the whole row. For
                            // example, with bounds [0, 10] a value of 12 sets remove, and the loop
                            // condition then stops the column scan.
                            if (val < filterBoundMins[j] || val > filterBoundMaxs[j])
                            {
                                remove = true;
                                continue;
                            }
                        }
                        // Disabled columns are never written to the row, though they were stored
                        // in the matrix.
                        if (varEnabled[j])
                        {
                            dataPoint.Add(val);
                        }
                    }
                    if (!remove)
                    {
                        if (indices != null)//if there is an index value add it
                        {
                            dataPoint.Add(indices[i - 1]);
                            // An index of -1 marks a sample that matched no front color. Such rows
                            // are held back in ret2 so they follow all other rows.
                            if (indices[i - 1] == -1)
                            {
                                ret2.Add(dataPoint);
                            }
                            else
                            {

                                ret.Add(dataPoint);
                            }
                        }
                        else
                        {
                            ret.Add(dataPoint);
                        }
                    }
                }
                //add infeasible/infeasible in descending order
                if (_showInfeasiblePoints)
                {
                    // The held-back rows are exported only when infeasible points are shown.
                    // Without front indices, every row that passes the filters is exported.
                    ret.AddRange(ret2);
                }
            }

            //export
            return ret;
        }

        
        /// <summary>
        /// Clamps the number of fronts to show when any front is available. With 3 available, an
        /// unset value or a value of 5 becomes 3, and 2 stays 2. With 0 available the value is left
        /// as it is.
        /// </summary>
        protected virtual void DetermineTheNumberOfParetoFrontsToShow()
        {
            if (_numberOfAvailableParetoFront > 0)
            {
                if (!_numberOfParetoFront.HasValue || _numberOfParetoFront.Value > _numberOfAvailableParetoFront)
                {
                    _numberOfParetoFront = _numberOfAvailableParetoFront;
                }
            }
        }

        /// <summary>
        /// Recovers a front number for each sample from the color the sample was drawn with. This
        /// works only in Pareto front mode with per-front coloring; in any other case it returns
        /// null.
        /// </summary>
        private List<int> GetFrontIndex()
        {
            // The gray palette color with its lowest byte replaced by a fixed value is the color
            // that infeasible samples are compared against. Its alpha is set to 0 when infeasible
            // points are hidden.
            var infeasibleColor = new Color(Palette.Gray.ToUInt() & 0xFFFFFF00 | 0x44);
            if (!_showInfeasiblePoints)
            {
                infeasibleColor.Alpha = 0;
            }
            var colorKeys = new Dictionary<string, List<int>>();
            uint noColors = 0;
            if (_mode == enumSamplesChartModes.ParetoFront && _coloringMethod == enumChartColoringMethods.ColoringPerFront)
            {
                int index = 0;
                // Groups the sample indices by the color's string form. Each distinct color other
                // than the infeasible color counts once toward noColors.
                foreach (Melmedex.Utilities.Color C in this.Colors)
                {
                    string key = C.ToString();
                    List<int> value;
                    if (colorKeys.TryGetValue(key, out value))
                    {
                        value.Add(index);
                    }
                    else
                    {
                        if (C != infeasibleColor)
                        {
                            ++noColors;
                        }
                        colorKeys.Add(key, new List<int>(new int[] { index }));
                    }
                    ++index;
                }
                var outputIndices = new List<int>();
                // Every sample starts at -1, which stays for any sample whose color is not among
                // the generated gradient colors.
                for (int i = 0; i < index; i++)
                {
                    outputIndices.Add(-1);
                }
                int ind = (int)noColors;
                // Generates noColors gradient colors and numbers them from noColors down to 1. For
                // example, with 3 front colors the first generated color gives its samples index 3
                // and the last gives index 1, provided the strings match those in Colors.
                foreach (Melmedex.Utilities.Color C in ChartColors.GradientRedBlue.Generate(noColors))
                {
                    List<int> colorGroup;
                    if (colorKeys.TryGetValue(C.ToString(), out colorGroup))
                    {
                        if (colorGroup != null)
                        {
                            foreach (var id in colorGroup)
                            {
                                outputIndices[id] = ind;
                            }

                        }
                    }
                    --ind;
                }

                return outputIndices;
            }
            return null;
        }
        #endregion Public Methods

        #region IDataModelAccess Members
        /// <summary>
        /// Always false: this chart never offers copying its values to a response point.
        /// </summary>
        public bool CanCopyValuesToResponsePoint
        {
            get { return false; }
        }

        /// <summary>
        /// Candidate point types are always supported. Response, refinement and verification points
        /// are supported only for response-surface-based optimization. In both cases data is
        /// available only when a point is selected and the cache holds a samples matrix.
        /// </summary>
        public bool CanProvideSelectedData(enumPointTypes type, out bool dataCurrentlyAvailable)
        {
            if (type == enumPointTypes.CandidatePoint || type == enumPointTypes.CustomCandidatePoint)
            {
                dataCurrentlyAvailable = (_selectedPoint != null && Cache.SamplesMatrix != null);
                return true;
            }

            if (Cache != null && Cache.IsResponseSurfaceBasedOptimization)
            {
                if (type == enumPointTypes.ResponsePoint || type == enumPointTypes.RefinementPoint || type == enumPointTypes.VerificationPoint)
                {
                    dataCurrentlyAvailable = (_selectedPoint != null && Cache.SamplesMatrix != null);
                    return true;
                }
            }

            dataCurrentlyAvailable = false;
            return false;
        }

        public bool ProvidesMouseOverFeedback(DataReference entity)
        {
            // Always true, for any entity.
            return true;
        }

        /// <summary>
        /// Builds a qualifier for the sample under the mouse from a DataPointQualifier's index; any
        /// other qualifier gives null. The text names the model, this chart and the sample label,
        /// and ElementAtOrDefault yields null for an index beyond the labels.
        /// </summary>
        public virtual ChartPointQualifier GetCurrentChartPointQualifier(IQueryContext context, DataReference entity,
                                                                 IQualifier qualifier)
        {
            var dpQualifier = qualifier as DataPointQualifier;
            if (dpQualifier == null)
            {
                return null;
            }

            uint iSample = dpQualifier.Index;
            IEnumerable<string> labels;
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                labels = (IEnumerable<string>)context.Project.GetProperty(Labels, "VariableData");
            }

            string sampleSheetDisplayText;
            using (context.ContainerReadLock(Model.Container))
            {
                sampleSheetDisplayText = (string)context.Project.GetProperty(Model, "DisplayText");
            }

            ChartPointQualifier q = BuildQualifier(context, iSample);
            if (q != null)
            {
                // Response-surface-based optimization reports its values as the Input source;
                // every other case reports them as the Sample source.
                q.Text = Message.Format("Created from {0} / {1} Chart, {2}", sampleSheetDisplayText, DisplayText,
                                        labels.ElementAtOrDefault((int)iSample));

                //switched output source for response surface optim where in the past this was assumed input source incorrectly
                q.ValuesOutputSource = Cache.IsResponseSurfaceBasedOptimization ? OutputSource.Input : OutputSource.Sample;
            }
            return q;
        }

        /// <summary>
        /// Adds, for each data variable, the value at the sample index together with the
        /// parameter's data units. Disabled input parameters are then marked on the qualifier while
        /// the container read lock is still held.
        /// </summary>
        private ChartPointQualifier BuildQualifier(IQueryContext context, uint iSample)
        {
            var q = new ChartPointQualifier();
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                foreach (var t in DataVariables)
                {
                    var dataColl = (IEnumerable<double>) context.Project.GetProperty(t.Value, "VariableData");
                    // TryItemAt is used rather than direct indexing to fetch the value at iSample
                    // from the variable's data.
                    double d = ListOperations.TryItemAt(iSample, dataColl);
                    string u;
                    using (context.ContainerReadLock(t.Key.Container))
                    {
                        u = (string) context.Project.GetProperty(t.Key, "DataUnits");
                    }
                    q.AddValue(t.Key, d, u);
                }

                // Set any disabled input parameters to be disabled on the qualifier
                q.SetDisabledInputParameterValuesNoLock(context, Model.Container);
            }
            return q;
        }

        /// <summary>
        /// Stores only the point index from a DataPointQualifier; any other qualifier is refused
        /// and the current selection is left unchanged.
        /// </summary>
        public bool SetSingleSelectedPoint(IProtectedContext context, DataReference entity, IQualifier qualifier)
        {
            var dataPointQualifier = qualifier as DataPointQualifier;
            if (dataPointQualifier == null)
            {
                return false;
            }
            _selectedPoint = dataPointQualifier.Index;
            return true;
        }

        public void ClearSingleSelectedPoint()
        {
            _selectedPoint = null;
        }

        /// <summary>
        /// This chart never reports selected parameters, so the sequence is always empty.
        /// </summary>
        public IEnumerable<DataReference> GetSelectedParameters(IQueryContext context)
        {
            yield break;
        }

        /// <summary>
        /// Yields at most one qualifier, for the stored point, with the same text format as
        /// GetCurrentChartPointQualifier but without setting the output source.
        /// </summary>
        public IEnumerable<ChartPointQualifier> GetSelectedChartPointQualifiers(IQueryContext context)
        {
            if (_selectedPoint != null)
            {
                ChartPointQualifier q = BuildQualifier(context, _selectedPoint.Value);
                if (q != null)
                {
                    IEnumerable<string> labels;
                    using (context.ContainerReadLock(Container.ContainerReference))
                    {
                        labels = (IEnumerable<string>) context.Project.GetProperty(Labels, "VariableData");
                    }

                    string sampleSheetDisplayText;
                    using (context.ContainerReadLock(Model.Container))
                    {
                        sampleSheetDisplayText = (string) context.Project.GetProperty(Model, "DisplayText");
                    }

                    q.Text = Message.Format("Created from {0} / {1} Chart, {2}", sampleSheetDisplayText, DisplayText,
                                            labels.ElementAtOrDefault((int) _selectedPoint.Value));

                    yield return q;
                }
            }
        }
        #endregion IDataModelAccess Members

        #region Protected Methods
        /// <summary>
        /// When the cache flags labels as stale, each axis label is rewritten from its parameter's
        /// display name; the flag is then cleared so the next update skips this work.
        /// </summary>
        protected virtual void UpdateChartVariables(IFullContext context)
        {
            if (Cache.VarLabelNeedUpdate)
            {
                foreach (DataReference cParamDataRef in Variables.Keys)
                {
                    var collParam = context.Project.TryBind<DXParameterDataObject>(cParamDataRef);
                    using (context.ContainerWriteLock(Chart.Container))
                    {
                        DataReference varRef = Variables[cParamDataRef];
                        context.Project.SetProperty(varRef, "Label", collParam.GetDisplayName(DisplayParameterFullName));
                    }
                }
                Cache.VarLabelNeedUpdate = false;
            }
        }

        /// <summary>
        /// Writes only the parts the cache flags as stale: the labels, the variable data with
        /// bounds, and the colors. Each flag is cleared after its part is written. The data arrays
        /// are indexed in the order of Cache.ParamRef, and so are Cache.ParamMin and
        /// Cache.ParamMax.
        /// </summary>
        protected void UpdateDataAndStyle(IFullContext context, List<double>[] data, List<string> labels, IEnumerable<Color> colors)
        {
            if (Cache.DivisionLabelsNeedUpdate)
            {
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    context.Project.SetProperty(Labels, "VariableData", labels);
                }
                Cache.DivisionLabelsNeedUpdate = false;
            }

            if (Cache.VarsNeedUpdate)
            {
                // With no parameter list or no data in the cache, every data variable is emptied
                // and the bounds are left untouched.
                if (Cache.ParamRef == null || Cache.Data == null)
                {
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        foreach (DataReference varItem in DataVariables.Values)
                        {
                            context.Project.SetProperty(varItem, "VariableData", new List<double>());
                        }
                    }
                }
                else
                {
                    var ppAssigner = new Dictionary<string, object>(5);

                    int i = 0;

                    foreach (DataReference paramRef in Cache.ParamRef)
                    {
                        var param = context.Project.TryBind<DXParameterDataObject>(paramRef);
                        var paramAdaptedObject = param.AdaptedObject;

                        DataReference varRef = DataVariables[paramRef];
                        ppAssigner.Clear();

                        ppAssigner.Add("VariableData", data[i]);
                        ppAssigner.Add("Quantity", param.QuantityName);
                        ppAssigner.Add("Units", param.DataUnits);
                        using (context.ContainerWriteLock(Container.ContainerReference))
                        {
                            context.Project.SetProperties(varRef, ppAssigner);
                        }

                        // The cached range of a continuous parameter is widened by its own bounds
                        // when it is an input; otherwise it is widened by the bounds of a matching
                        // live OptimizationCriterion, converted to data units. For example, with a
                        // cached minimum of 2 and a bound of 0, the minimum becomes 0. Discrete
                        // parameters keep the cached range.
                        if (paramAdaptedObject.Nature != ParameterNature.Discrete)
                        {
                            using (context.ContainerReadLock(paramRef.Container))
                            {
                                if (paramAdaptedObject.Access == ParameterAccess.Input)
                                {
                                    double lowerBound = param.GetLowerBound(false);
                                    if (lowerBound < Cache.ParamMin[i])
                                    {
                                        Cache.ParamMin[i] = lowerBound;
                                    }

                                    double upperBound = param.GetUpperBound(false);
                                    if (upperBound > Cache.ParamMax[i])
                                    {
                                        Cache.ParamMax[i] = upperBound;
                                    }
                                }
                                else
                                {
                                    InputParameterDataObject paramInput =
                                        context.Project.Bind<InputParameterDataObject>(paramRef);
                                    foreach (var vModelCriterionReference in context.Project.GetDataReferencesByType(paramRef.Container, "OptimizationCriterion"))
                                    {
                                        if (vModelCriterionReference.IsAlive)
                                        {
                                            var parameterName = (string)context.Project.GetProperty(vModelCriterionReference, "ID");
                                            if (parameterName == paramInput.ID)
                                            {
                                                double lowerBound = (double)context.Project.GetProperty(vModelCriterionReference, "LowerBound");
                                                double upperBound = (double)context.Project.GetProperty(vModelCriterionReference, "UpperBound");
                                                lock (Addin.Locker)
                                                {
                                                    double val = paramInput.ConvertUserUnitAsDataUnit(lowerBound);
                                                    if (val < Cache.ParamMin[i])
                                                    {
                                                        Cache.ParamMin[i] = val;
                                                    }
                                                    val = paramInput.ConvertUserUnitAsDataUnit(upperBound);
                                                    if (val > Cache.ParamMax[i])
                                                    {
                                                        Cache.ParamMax[i] = val;
                                                    }
                                                    // Stops scanning the criteria after the first one
                                                    // with a matching ID.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        DataReference cParamDataRef = Variables[paramRef];
                        ppAssigner.Clear();

                        var lowerBoundParameter =
                        (float)Addin.ConvertDataValueToUserValue(context, paramRef, RoundToLowerFloat(Cache.ParamMin[i]));
                        var upperBoundParameter =
                            (float)Addin.ConvertDataValueToUserValue(context, paramRef, RoundToUpperFloat(Cache.ParamMax[i]));

                        ppAssigner.Add("BoundsMin", lowerBoundParameter);

                        ppAssigner.Add("BoundsMax", upperBoundParameter);

                        // On a reset, the filter bounds snap to the new axis bounds. Otherwise the
                        // current filter is kept, converted from the unit recorded in
                        // ParameterUnits to the parameter's current unit, and clamped into the
                        // axis bounds.
                        if (Cache.ResetFilterBounds)
                        {
                            ppAssigner.Add("FilterBoundsMax", upperBoundParameter);
                            ppAssigner.Add("FilterBoundsMin", lowerBoundParameter);
                        }
                        else
                        {
                            float currMax, currMin;
                            using (context.ContainerReadLock(cParamDataRef.Container))
                            {
                                currMax = (float)context.Project.GetProperty(cParamDataRef, "FilterBoundsMax");
                                currMin = (float)context.Project.GetProperty(cParamDataRef, "FilterBoundsMin");
                            }
                            var oldUnit = (ParameterUnits[paramRef]);
                            if (!string.IsNullOrEmpty(oldUnit))
                            {
                                var oldMax = new Quantity(currMax, oldUnit);
                                oldMax = oldMax.ConvertUnit(param.Units, param.QuantityName);
                                currMax = (float)oldMax.Value;
                                var oldMin = new Quantity(currMin, oldUnit);
                                oldMin = oldMin.ConvertUnit(param.Units, param.QuantityName);
                                currMin = (float)oldMin.Value;
                                // Records the new unit, so the next pass converts from it rather
                                // than from the old one.
                                ParameterUnits[paramRef] = param.Units;
                            }

                            // For example, a filter maximum of 12 with an axis maximum of 10 is
                            // clamped to 10.
                            if (currMax > (float) upperBoundParameter)
                            {
                                currMax = upperBoundParameter;
                            }
                            ppAssigner.Add("FilterBoundsMax", currMax);

                            if (currMin < (float) lowerBoundParameter)
                            {
                                currMin = lowerBoundParameter;
                            }
                            ppAssigner.Add("FilterBoundsMin", currMin);
                        }
                        ppAssigner.Add("Label", param.GetDisplayName(DisplayParameterFullName));

                        using (context.ContainerWriteLock(cParamDataRef.Container))
                        {
                            context.Project.SetProperties(cParamDataRef, ppAssigner);
                        }

                        ++i;
                    }
                }
                // Both flags are cleared even when the variables were only emptied above.
                Cache.ResetFilterBounds = false;
                Cache.VarsNeedUpdate = false;
            }

            if (Cache.VarColorsNeedUpdate)
            {
                // The colors are replaced wholesale, and the number of color bands is set to the
                // new color count.
                Colors.Clear();
                if (colors != null)
                {
                    Colors.AddRange(colors);
                }

                SetRenderStyle.Create(Chart).SetNumberOfColorBands((ushort)Colors.Count).SetLineColors(Colors).InvokeAndWait(context);
                Cache.VarColorsNeedUpdate = false;
            }
        }
        #endregion Protected Methods

        #region Protected Members
        /// <summary>
        /// Supplied by each derived class. It holds the evaluated samples, the feasibility counts,
        /// the Pareto front results and the stale-part flags that Update and UpdateDataAndStyle
        /// read.
        /// </summary>
        protected abstract ISamplesDataCache Cache { get; }

        /// <summary>
        /// Set by Update from the cache's front result and persisted under NumberOfParetoFront.
        /// </summary>
        protected uint _numberOfAvailableParetoFront;
        protected enumSamplesChartModes _mode;
        /// <summary>
        /// Null until chosen, and clamped to the available count by
        /// DetermineTheNumberOfParetoFrontsToShow.
        /// </summary>
        protected uint? _numberOfParetoFront;
        protected enumChartColoringMethods _coloringMethod;
        protected enumCandidatesColoringMethods _candidatesColoringMethod;
        /// <summary>
        /// Update forces this on when no point is feasible. It also decides whether ExportData
        /// includes rows with front index -1.
        /// </summary>
        protected bool _showInfeasiblePoints;

        #endregion Protected Members

        #region Exposed Data Members and Local Data Members
        /// <summary>
        /// The string variable holding one label per sample; ExportData, the qualifiers and Delete
        /// read it, and Delete sets it to null.
        /// </summary>
        [Spec(Default = null, Exposure = ExposureLevel.Expert)]
        public DataReference Labels = null;

        /// <summary>
        /// Maps each parameter reference to its chart axis variable created in Create.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Expert)]
        public Dictionary<DataReference, DataReference> Variables = new Dictionary<DataReference, DataReference>();

        /// <summary>
        /// Maps each parameter reference to the double variable that holds that parameter's sample
        /// values.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Expert)]
        public Dictionary<DataReference, DataReference> DataVariables = new Dictionary<DataReference, DataReference>();

        /// <summary>
        /// One color per sample as last applied to the chart; GetFrontIndex derives the front
        /// numbers from it.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Expert)]
        public List<Color> Colors = new List<Color>();

        [Spec(Exposure = ExposureLevel.Expert,
            Default = false)]
        public bool HasInfeasible = false;

        /// <summary>
        /// The unit the filter bounds were last written in, per parameter, used as the source unit
        /// for conversion in UpdateDataAndStyle.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Expert)]
        public Dictionary<DataReference, string> ParameterUnits = new Dictionary<DataReference, string>();

        [Spec(Access = SpecAccess.None, Label = "ParetoFrontsTimeStamp", Exposure = ExposureLevel.Expert, IsPersistent = true, Group = "Internal")]
        public Int64 ParetoFrontsTimeStamp;
        /// <summary>
        /// Index of the single selected sample, or null when nothing is selected.
        /// </summary>
        private uint? _selectedPoint = null;

        #endregion Exposed Data Members and Local Data Members
    }
    #endregion Base Class...BaseSamplesChartDataObject
}
