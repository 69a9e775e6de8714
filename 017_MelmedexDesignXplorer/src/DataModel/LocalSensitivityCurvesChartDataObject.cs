/*
 * Builds and refreshes a local sensitivity chart: one XY curve per input parameter, showing an
 * output (the Y axis) as that input varies alone, with either the input or a second output on X.
 * Create enables the filtered inputs and creates the XY chart. It then adds, for each input in
 * enumeration order, a curve data pair and a starting-point data pair, plus a response-point
 * series. Update runs the shared evaluation object in sensitivity mode and keeps the returned
 * matrix. UpdateChartData then reads that matrix block by block, in the same input order, to fill
 * data, styles, labels and axis ranges. Enabling inputs reruns UpdateChartData, and click
 * selections feed the exported chart point qualifiers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Controller;
using Melmedex.Graphics.Data;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.FormatWriter;
using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Local sensitivity curves chart data object.
    /// </summary>
    [DXChart(enumChartType.LocalSensitivityCurves, IconName = "DXLocalSensitivityCurves",
        IsResponsePointDependent = true)]
    [DataEntity(EntityType, MemberApplicabilityHandler = typeof(LocalSensitivityCurvesChartDataObjectMemberApplicabilityHandler),
        IsParameterizable = false, Label = "Local Sensitivity Curves", Exposure = ExposureLevel.VisibleEditable)]
    public class LocalSensitivityCurvesChartDataObject : BaseChartDataObject, IChartDataModelAccess
    {
        /// <summary>
        /// Entity type name.
        /// </summary>
        public const string EntityType = "LocalSensitivityCurvesChart";

        /// <summary>
        /// Chart type name.
        /// </summary>
        public const string ChartTypeName = "LocalSensitivityCurves";

        /// <summary>
        /// Filter value passed to First and get_FilteredCount to enumerate input parameters. Every
        /// loop over inputs must use this same value, because an input's enumeration position k
        /// selects its data pairs at 2k and 2k+1 and its block in the matrix.
        /// </summary>
        private const int InputParamFilter = 65794;
        /// <summary>
        /// Filter value used to count outputs and to find the position of each axis output. The
        /// matrix has one column per output in this enumeration order, after the input column.
        /// </summary>
        private const int OutputParamFilter = 4356;

        //Not serialized
        private IDXMatrix2D _sensitivityCurves;

        /// <summary>
        /// Localized text shown on the X axis and used in Create when no single parameter name
        /// fits, such as when several inputs share a normalized X axis.
        /// </summary>
        private readonly string _selectedInputParametersLabel;

        #region Serialized
        /// <summary>
        /// Gets and sets axes range mode.
        /// </summary>
        [Spec(Label = "Axes Range", Default = enumAxesRangeModes.OutputParameterMinMax, Group = "Chart",
            OptionLabels = new[] { "Use Min Max of the Output Parameter", "Use Chart Data" },
            Exposure = ExposureLevel.VisibleEditable)]
        public enumAxesRangeModes AxesRangeMode;

        /// <summary>
        /// Gets and sets chart resolution.
        /// </summary>
        [Spec(Label = "Chart Resolution", Group = "Chart", Default = 25, Min = 2, Max = 100,
            Exposure = ExposureLevel.VisibleEditable, DeprecatedAlias = "NumberOfPoints")]
        public int ChartResolution;

        /// <summary>
        /// Gets axes.
        /// </summary>
        [Spec(Exposure = ExposureLevel.VisibleEditable, Access = SpecAccess.ReadOnly)]
        public Dictionary<ChartAxes, DataReference> Axes;

        /// <summary>
        /// Gets x axis.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ElevatedOnly)]
        public DataReference XAxis;

        /// <summary>
        /// Gets y axis.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ElevatedOnly)]
        public DataReference YAxis;

        /// <summary>
        /// Gets curve variable.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ElevatedOnly)]
        public Dictionary<DataReference, DataReference> Curve_Variables;

        /// <summary>
        /// Gets curve data variables.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ElevatedOnly)]
        public List<DataReference> Curve_DataVariables;

        /// <summary>
        /// Gets manufacturable variables.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ElevatedOnly)]
        public Dictionary<DataReference, DataReference> Manuf_Variables;

        /// <summary>
        /// Gets manufacturable data variables.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ElevatedOnly)]
        public List<DataReference> Manuf_DataVariables;

        /// <summary>
        /// Gets response point data variable.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ElevatedOnly)]
        public DataReference ResponsePoint_Variable;

        /// <summary>
        /// Gets response point data variables.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ElevatedOnly)]
        public List<DataReference> ResponsePoint_DataVariables;

        /// <summary>
        /// Gets starting point variables.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ElevatedOnly)]
        public Dictionary<DataReference, DataReference> StartingPoint_Variables;

        /// <summary>
        /// Gets starting points data variables.
        /// </summary>
        [Spec(Exposure = ExposureLevel.ElevatedOnly)]
        public List<DataReference> StartingPoint_DataVariables;
        #endregion

        /// <summary>
        /// Click selection state. SetSingleSelectedPoint sets it, ClearSingleSelectedPoint resets
        /// it, and the CanProvide, CanCopy and GetSelected members read it. A curve selection is
        /// complete only when both _pos and _selectedParam are set.
        /// </summary>
        PositionQualifier _pos;
        DataReference _selectedParam;
        bool _selectedResponsePointVariable;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalSensitivityCurvesChartDataObject"/> class.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="owningContainer">The owning container.</param>
        public LocalSensitivityCurvesChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // The label is formatted once here and reused by Create and UpdateChartData.
            this._selectedInputParametersLabel = Message.Format("Selected Input Parameters");

            // Create fills only the X and Y keys. A null X entry means the inputs themselves are
            // plotted on X.
            this.Axes = new Dictionary<ChartAxes, DataReference>(3);
            this.SupportAxes = true;
            // X may hold an output or stand for all inputs, while Y may hold only an output.
            // UpdateChartData returns false while Y is null.
            this.AxesRestrictions.Add(ChartAxes.XAxis,
                enumAxisRestrictions.CanBeOutputParameter | enumAxisRestrictions.CanBeAllInputParameters);
            this.AxesRestrictions.Add(ChartAxes.YAxis, enumAxisRestrictions.CanBeOutputParameter);

            // Inputs can be switched on or off one by one, each with its own curve. Outputs cannot
            // be toggled.
            this.SupportEnablingInput = true;
            this.SupportEnablingOutput = false;

            // The lists and maps start empty so Create and the Create*Variable helpers can append
            // to them. Delete later sets the data-variable lists to null.
            this.Curve_Variables = new Dictionary<DataReference, DataReference>();
            this.Curve_DataVariables = new List<DataReference>();
            this.Manuf_Variables = new Dictionary<DataReference, DataReference>();
            this.Manuf_DataVariables = new List<DataReference>();
            this.ResponsePoint_DataVariables = new List<DataReference>();
            this.StartingPoint_Variables = new Dictionary<DataReference, DataReference>();
            this.StartingPoint_DataVariables = new List<DataReference>();
        }

        /// <summary>
        /// Handles property changes.
        /// </summary>
        /// <param name="propertyChanges">A dictionary of changed properties/values.</param>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // Both settings change the matrix request (NumberOfPoints) or the axis ranges.
            // Clearing IsUpToDate makes the next Update rerun the evaluation instead of returning
            // early.
            if (propertyChanges.ContainsKey("ChartResolution") || propertyChanges.ContainsKey("AxesRangeMode"))
            {
                this.IsUpToDate = false;
            }

            base.HandlePropertyChanges(propertyChanges);
        }

        /// <summary>
        /// Gets the report text.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>A list of text.</returns>
        public override List<string> GetReportText(IQueryContext context)
        {
            // Only the axes range mode is reported. ChartData maps to the curves-data text, and
            // any other value maps to the output min/max text.
            string ret = Message.Format("Axes Range") + " = ";
            ret += AxesRangeMode == enumAxesRangeModes.ChartData
                    ? Message.Format("Use Curves Data")
                    : Message.Format("Use Min Max of the Output Parameter");

            // Always a single-line report.
            return new List<string> {ret};
        }

        /// <summary>
        /// Creates this instance.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="model">The model.</param>
        public override void Create(IFullContext context, DataReference model)
        {
            // The base class runs first; this method then uses Container, Model and the chart
            // helpers it sets up.
            base.Create(context, model);

            // The container maps parameter IDs to data references throughout this class.
            EvaluationContainer evalContainer = this.Container as EvaluationContainer;
            var metaModel = context.Project.Bind<IDXMetaModel>(model);
            IParameterSetItf parameterSet = metaModel.ParameterSet;
            IDXParameterSetHelper parameterSetHelper = new DXParameterSetHelper();
            parameterSetHelper.ParameterSet = parameterSet;

            IParameterItf firstOutputParameter;
            // Each filtered input is enabled through the base method, not this class's override.
            // The override goes through EnableParameters, which would touch chart variables and
            // call UpdateChartData before the chart and curves exist.
            lock (Addin.Locker)
            {
                IParameterItf parameter = parameterSetHelper.First(InputParamFilter);
                while (parameter != null)
                {
                    DataReference parameterRef = evalContainer.GetParameterDataReference(context, parameter.ID);
                    base.SetParameterEnabled(context, parameterRef, true);
                    parameter = parameterSetHelper.Next();
                }
                // First resets the helper's enumeration. The first parameter matched by this
                // filter becomes the default Y axis output.
                firstOutputParameter = parameterSetHelper.First(8);
            }

            string xAxisLabel = this._selectedInputParametersLabel;
            string yAxisLabel;
            DataReference yAxisRef;
            // With no such output, the Y axis stays null with an empty label. UpdateChartData then
            // returns false until an output is assigned to Y.
            if (firstOutputParameter != null)
            {
                yAxisRef = evalContainer.GetParameterDataReference(context, firstOutputParameter.ID);
                var outputObject = context.Project.TryBind<OutputParameterDataObject>(yAxisRef);
                yAxisLabel = outputObject.GetDisplayName(DisplayParameterFullName);
            }
            else
            {
                yAxisRef = null;
                yAxisLabel = string.Empty;
            }

            this._title = Message.Format("Local Sensitivity Curves");
            string chartName = base.GetDataIdentifier().BaseName;
            // The chart starts with the generic inputs label on X, because X defaults to all
            // inputs.
            this.Chart = CreateXYChart.InvokeAndWait(context, chartName, this._title, xAxisLabel, yAxisLabel, (DataReference)null);

            IParameterItf inputParameter;
            // The lock is held only around First and Next, so the command calls inside
            // CreateInputParameterVariables run outside it. This loop's order fixes the pair
            // positions that UpdateChartData and ExportData rely on.
            lock (Addin.Locker)
            {
                inputParameter = parameterSetHelper.First(InputParamFilter);
            }

            while (inputParameter != null)
            {
                DataReference inputRef = evalContainer.GetParameterDataReference(context, inputParameter.ID);
                this.CreateInputParameterVariables(context, inputRef);
                lock (Addin.Locker)
                {
                    inputParameter = parameterSetHelper.Next();
                }
            }

            // The resolution comes from the gridline preference, replacing the Spec default of 25.
            this.ChartResolution = (int) Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_Graph_NumberOfGridlines");
            this.Axes[ChartAxes.XAxis] = null;
            // X is null (inputs on X) and Y is the first matched output, or null.
            this.Axes[ChartAxes.YAxis] = yAxisRef;

            // The chart's axis object references are read once here. They are used later for axis
            // labels, AutoScale and range settings.
            using (context.ContainerReadLock(this.Chart.Container))
            {
                this.XAxis = (DataReference) context.Project.GetProperty(this.Chart, "XAxis");
                this.YAxis = (DataReference) context.Project.GetProperty(this.Chart, "YAxis");
            }

            // The response-point series is created last, because it is added to the Chart created
            // above.
            this.CreateResponsePointVariable(context, evalContainer);
        }

        /// <summary>
        /// Duplicates the properties.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="sourceChart">The source chart.</param>
        public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
        {
            // Range mode, resolution and the axis map are copied from the source chart under its
            // container's read lock.
            Dictionary<ChartAxes, DataReference> sourceAxes;
            using (context.ContainerReadLock(sourceChart.Container))
            {
                this.AxesRangeMode = (enumAxesRangeModes) context.Project.GetProperty(sourceChart, "AxesRangeMode");
                this.ChartResolution = (int) context.Project.GetProperty(sourceChart, "ChartResolution");
                sourceAxes = (Dictionary<ChartAxes, DataReference>) context.Project.GetProperty(sourceChart, "Axes");
            }

            base.DuplicateProperties(context, sourceChart);

            // Within the same container the source's parameter references are valid here, so the
            // axis map is copied as is.
            if (sourceChart.Container == this.Container.ContainerReference)
            {
                foreach (var pair in sourceAxes)
                {
                    this.Axes[pair.Key] = pair.Value;
                }
            }
            else
            {
                // Across containers, each non-null axis is looked up by parameter name in this
                // chart's model. A null axis, meaning inputs on X, stays null.
                foreach (var sourceAxis in sourceAxes)
                {
                    DataReference targetAxis = null;
                    if (sourceAxis.Value != null)
                    {
                        targetAxis = GetDXParameterQuery.InvokeAndWait(context,
                            this.Model,
                            sourceAxis.Value.Name);
                    }
                        this.Axes[sourceAxis.Key] = targetAxis;
                }                
            }
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="modifiedProperties">The modified properties.</param>
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            // Any exception inside marks the chart OutOfDateWithError, is traced and is rethrown.
            // The early returns below leave IsUpToDate false but set no error.
            try
            {
                base.Update(context, modifiedProperties);

                // When already up to date, the evaluation is not rerun.
                if (this.IsUpToDate)
                {
                    return;
                }

                // Without a response point there is nothing to evaluate around, so the chart
                // quietly stays out of date.
                if (this.ResponsePoint == null)
                {
                    return;
                }

                // The old matrix is dropped first, so a failed or skipped evaluation cannot leave
                // UpdateChartData drawing stale curves.
                this._sensitivityCurves = null;
                // A shared evaluation object is fetched by the name "ChartEvaluation". Its
                // evaluation type, return type and input are rewritten on each call.
                DXEvaluationDataObject evalObj =
                    Addin.GetEvaluationObject(context, this.Model, "ChartEvaluation");
                if (evalObj == null)
                {
                    return;
                }

                // The sensitivity type, real-matrix return type and response point are set under
                // the write lock of the evaluation object's container.
                using (context.ContainerWriteLock(evalObj.Container.ContainerReference))
                {
                    Dictionary<string, object> props = new Dictionary<string, object>(3)
                    {
                        { "EvaluationType", enumEvaluatorAddlFlag.sensitivity },
                        { "ReturnType", enumEvaluatorReturnType.RealMatrix },
                        { "InputData", this.ResponsePoint }
                    };
                    evalObj.SetProperties(props);
                }

                // The resolution reaches the evaluator as NumberOfPoints. UpdateChartData reads
                // each block's actual point count from the matrix rather than assuming this value.
                IDXSettings pairs = new DXSettings();
                pairs.put_Setting("NumberOfPoints", this.ChartResolution);
                evalObj.AdaptedObject.Settings = pairs;

                // When the query says the evaluation cannot run, Update returns and the chart
                // stays out of date.
                if (CanRunEvaluationQuery.InvokeAndWait(context, evalObj.GetDataReference()))
                {
                    RunEvaluationCommand.InvokeAndWait(context, evalObj.GetDataReference());
                    // An Error return type also ends the update without setting an error state.
                    if (evalObj.ReturnType == enumEvaluatorReturnType.Error)
                    {
                        return;
                    }

                    IEvaluationObject adapted = evalObj.AdaptedObject;
                    this._sensitivityCurves = adapted.MatrixObject;
                    // A run that reports no error but yields no matrix is treated as a failure,
                    // and the catch block marks the error state.
                    if (this._sensitivityCurves == null)
                    {
                        throw new Exception("Cannot retrieve sensitivity curves matrix");
                    }

                    // An upper bound of 0 in either dimension is treated as an empty result, and
                    // the chart stays out of date.
                    if (this._sensitivityCurves.get_UBound(1) == 0 || this._sensitivityCurves.get_UBound(2) == 0)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                // If the matrix does not fit the current parameter counts or axes, IsUpToDate
                // stays false.
                if (!this.UpdateChartData(context))
                {
                    return;
                }

                this.IsUpToDate = true;
            }
            catch (Exception e_invalidValue)
            {
                this.SetErrorState(UpdatableEntityState.OutOfDateWithError, e_invalidValue);
                TraceWriter.WriteLine(e_invalidValue.ToString());
                throw;
            }
        }

        /// <summary>
        /// Sets parameter enabled.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="isEnabled">True if is enabled.</param>
        /// <returns>True if succeeds.</returns>
        public override bool SetParameterEnabled(IFullContext context, DataReference parameter, bool isEnabled)
        {
            // A single parameter is wrapped in an array, so the same path handles enabling,
            // variable updates and rebuilding.
            return this.EnableParameters(context, new[] { parameter }, isEnabled);
        }

        /// <summary>
        /// Sets parameters enabled.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="isEnabled">True if is enabled.</param>
        /// <returns>True if succeeds.</returns>
        public override bool SetParametersEnabled(IFullContext context, IEnumerable<DataReference> parameters, bool isEnabled)
        {
            // An empty sequence is treated like null by EnableParameters and applies the change to
            // every parameter known to ParameterIsEnabled.
            return this.EnableParameters(context, parameters, isEnabled);
        }

        /// <summary>
        /// Sets all parameters enabled.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isEnabled">True if is enabled.</param>
        /// <returns>True if succeeds.</returns>
        public override bool SetAllParametersEnabled(IFullContext context, bool isEnabled)
        {
            // Null makes EnableParameters use every key of ParameterIsEnabled.
            return this.EnableParameters(context, null, isEnabled);
        }

        /// <summary>
        /// Delete the object.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The list of entities that are dependent on this instance.</returns>
        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            // The base class's dependents come first. The data objects behind each chart series
            // are then added so they are deleted too.
            List<DataObject> toDeft = new List<DataObject>(base.Delete(context));

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                // TryBind skips references that no longer resolve. The list is then cleared and
                // set to null, so a second Delete call adds nothing from it.
                if (this.Curve_DataVariables != null)
                {
                    foreach (var dataRef in this.Curve_DataVariables)
                    {
                        VariableDataObjectDouble dataObj = context.Project.TryBind<VariableDataObjectDouble>(dataRef);
                        if (dataObj != null)
                        {
                            toDeft.Add(dataObj);
                        }
                    }
                    this.Curve_DataVariables.Clear();
                    this.Curve_DataVariables = null;
                }

                // Same handling for the discrete-level data pairs.
                if (this.Manuf_DataVariables != null)
                {
                    foreach (var dataRef in this.Manuf_DataVariables)
                    {
                        VariableDataObjectDouble dataObj = context.Project.TryBind<VariableDataObjectDouble>(dataRef);
                        if (dataObj != null)
                        {
                            toDeft.Add(dataObj);
                        }
                    }
                    this.Manuf_DataVariables.Clear();
                    this.Manuf_DataVariables = null;
                }

                // Same handling for the response-point data pair, bound with Bind and then
                // null-checked.
                if (this.ResponsePoint_DataVariables != null)
                {
                    foreach (var dataRef in this.ResponsePoint_DataVariables)
                    {
                        VariableDataObjectDouble dataObj = context.Project.Bind<VariableDataObjectDouble>(dataRef);
                        if (dataObj != null)
                        {
                            toDeft.Add(dataObj);
                        }
                    }
                    this.ResponsePoint_DataVariables.Clear();
                    this.ResponsePoint_DataVariables = null;
                }

                // Same handling for the starting-point data pairs.
                if (this.StartingPoint_DataVariables != null)
                {
                    foreach (var dataRef in this.StartingPoint_DataVariables)
                    {
                        VariableDataObjectDouble dataObj = context.Project.Bind<VariableDataObjectDouble>(dataRef);
                        if (dataObj != null)
                        {
                            toDeft.Add(dataObj);
                        }
                    }
                    this.StartingPoint_DataVariables.Clear();
                    this.StartingPoint_DataVariables = null;
                }
            } //context.ContainerReadLock

            return toDeft;
        }

        /// <summary>
        /// Exports the data.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>A list of fields.</returns>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            // Rows hold the response-point data first, then one section per exported input.
            List<LineFields> rows = new List<LineFields>();

            if (this.ResponsePoint != null)
            {
                rows.AddRange(this.ExportResponsePointData(context));
            }

            //no outputparameter variable if not in chart data
            bool xOutIsParameter = false;
            // A non-null X axis holds an output, so its label, units and ID head the X column
            // instead of the input's.
            OutputParameterDataObject xOutObj = null;
            if (this.Axes[ChartAxes.XAxis] != null)
            {
                xOutObj = context.Project.TryBind<OutputParameterDataObject>(this.Axes[ChartAxes.XAxis]);
                xOutIsParameter = true;
            }

            EvaluationContainer evalContainer = this.Container as EvaluationContainer;
            // The model's parameter set gives the input order used to pair each input with its
            // data variables.
            var metaModel = context.Project.TryBind<IDXMetaModel>(this.Model);

            /*starting with input parameter data*/
            IParameterSetItf parameterSet = metaModel.ParameterSet;
            IDXParameterSetHelper parameterSetHelper;
            IParameterItf inputParameter;
            lock (Addin.Locker)
            {
                parameterSetHelper = new DXParameterSetHelper
                {
                    ParameterSet = parameterSet
                };
                inputParameter = parameterSetHelper.First(InputParamFilter);
            }

            // index counts every input in enumeration order, including those skipped below. That
            // keeps index*2 aligned with the pair positions appended in Create.
            int index = 0;
            while (inputParameter != null)
            {
                DataReference parameterRef = evalContainer.GetParameterDataReference(context, inputParameter.ID);
                // Only inputs that have a curve and are enabled are exported.
                if (this.Curve_Variables.ContainsKey(parameterRef) && this.ParameterEnabled(parameterRef))
                {
                    // Each section is a blank (null) row, then the chart title, a line naming the
                    // varied input, a column-label line, a data-ID line, and one (x, y) row per
                    // point.
                    CommentedLineFields headerLine = new CommentedLineFields(1);
                    CommentedLineFields separatorLine = new CommentedLineFields(1);
                    CommentedLineFields valuesLine = new CommentedLineFields(2);
                    LineFields dataIDsLine = new LineFields(2);

                    // Both the evaluation container and the chart container are read-locked, since
                    // labels come from chart axes and data from the evaluation container.
                    using (context.ContainerReadLock(this.Container.ContainerReference))
                    using (context.ContainerReadLock(this.Chart.Container))
                    {
                        headerLine.Add((string) context.Project.GetProperty(this.Chart, "Title"));

                        var inputObject = context.Project.TryBind<InputParameterDataObject>(parameterRef);
                        separatorLine.Add(Message.Format(
                            "Data for independent variation of {0}",
                            inputObject.GetDisplayName(true)));

                        // Column labels append units in parentheses when present, for example
                        // "Mass" with units "kg" becomes "Mass (kg)".
                        if (xOutIsParameter)
                        {
                            string label = (string) context.Project.GetProperty(this.XAxis, "Label");
                            if (!string.IsNullOrEmpty(xOutObj.DataUnits))
                            {
                                label += " (" + xOutObj.DataUnits + ")";
                            }
                            valuesLine.Add(label);
                            dataIDsLine.Add(xOutObj.IMID);
                        }
                        else
                        {
                            string label = inputObject.GetDisplayName(true);
                            if (!string.IsNullOrEmpty(inputObject.DataUnits))
                            {
                                label += " (" + inputObject.DataUnits + ")";
                            }
                            valuesLine.Add(label);
                            dataIDsLine.Add(inputObject.IMID);
                        }
                        // The Y column always comes from the Y axis output and the chart's Y axis
                        // label.
                        var outputObject = context.Project.TryBind<OutputParameterDataObject>(this.Axes[ChartAxes.YAxis]);
                        string label2 = (string) context.Project.GetProperty(this.YAxis, "Label");
                        if (!string.IsNullOrEmpty(outputObject.DataUnits))
                        {
                            label2 += " (" + outputObject.DataUnits + ")";
                        }
                        valuesLine.Add(label2);
                        dataIDsLine.Add(outputObject.IMID);

                        rows.Add(null);
                        rows.Add(headerLine);
                        rows.Add(separatorLine);
                        rows.Add(valuesLine);
                        rows.Add(dataIDsLine);

                        // The full curve for this input, x at the even position and y at the next.
                        DataReference xCurveRef = this.Curve_DataVariables[index * 2];
                        DataReference yCurveRef = this.Curve_DataVariables[index * 2 + 1];

                        //Manuf values
                        if (inputObject.UseManufacturableValues)
                        {
                            DataReference mVarRef;
                            if (this.Manuf_Variables.TryGetValue(parameterRef, out mVarRef))
                            {
                                var varXY = context.Project.Bind<VariableXY>(mVarRef);
                                xCurveRef = varXY.XData;
                                yCurveRef = varXY.YData;
                            }
                        }

                        if (xCurveRef != null && yCurveRef != null)
                        {
                            Func<double, int, LineFields> sel = null;
                            List<double> xpts = (List<double>)context.Project.GetProperty(xCurveRef, "VariableData");
                            List<double> ypts = (List<double>)context.Project.GetProperty(yCurveRef, "VariableData");
                            // Rows are written only when both point lists exist and have equal
                            // length, pairing x[i] with y[i].
                            if (xpts != null && ypts != null && xpts.Count == ypts.Count)
                            {
                                rows.AddRange(xpts.Select(sel ?? (sel = (t, i) => new LineFields
                                {
                                    t, ypts[i]
                                })));
                            }
                        }
                    }
                }

                // Next is called under the lock even for skipped inputs, so index advances once
                // per input.
                lock (Addin.Locker)
                {
                    inputParameter = parameterSetHelper.Next();
                }

                ++index;
            }

            return rows;
        }

        /// <summary>
        /// Method called from DataModelConnector when DM detects data changes
        /// for this object.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="change"><see cref="IDataChange"/> that summarizes all changes.</param>
        /// <returns>True if <see cref="IDataChange"/> was handled.</returns>
        public override bool Refresh(IFullContext context, IDataChange change)
        {
            // Only input-parameter property changes are acted on. Any other change is still
            // reported as handled.
            InputParameterPropertiesDataChange propChange = change as InputParameterPropertiesDataChange;
            if (propChange != null)
            {
                InputParameterDataObject inputParameterDataObject = propChange.InputParameter;
                List<string> changeset = new List<string>(propChange.ModifiedProperties);
                // A toggle of UseManufacturableValues always forces a recompute. Changes to the
                // level count or level values do so only while that input uses manufacturable
                // values.
                if (changeset.Contains("UseManufacturableValues") ||
                    (inputParameterDataObject.UseManufacturableValues &&
                    (changeset.Contains("NumberOfLevels") || changeset.Contains("ManufacturableValues"))))
                {
                    this.ForceOutOfDate();
                }
            }

            // Returns true in every case, so every change passed in counts as handled.
            return true;
        }

        /// <summary>
        /// Turns the current matrix into series data, styles, labels and axis ranges. It returns
        /// false, leaving earlier writes in place, when a precondition fails or an axis output
        /// cannot be found.
        /// </summary>
        private bool UpdateChartData(IFullContext context)
        {
            if (this.ResponsePoint == null)
            {
                return false;
            }

            if (this._sensitivityCurves == null)
            {
                return false;
            }
            // The parameter set provides the counts checked against the matrix dimensions below.
            var metaModel = context.Project.Bind<IDXMetaModel>(this.Model);
            IParameterSetItf parameterSet = metaModel.ParameterSet;

            IDXParameterSetHelper parameterSetHelper;
            int inputCount;
            int outputCount;

            lock (Addin.Locker)
            {
                parameterSetHelper = new DXParameterSetHelper
                {
                    ParameterSet = parameterSet
                };
                // The counts are taken under the lock with the same filters used for enumeration.
                inputCount = parameterSetHelper.get_FilteredCount(InputParamFilter);
                outputCount = parameterSetHelper.get_FilteredCount(OutputParamFilter);
            }

            // The matrix layout needs exactly one column per output plus one, and at least two
            // rows per input plus one. Otherwise column indexes or block positions would run
            // past the data, so the refresh stops without writing anything.
            if (this._sensitivityCurves.get_UBound(1) < inputCount * 2 + 1 || this._sensitivityCurves.get_UBound(2) != outputCount + 1)
            {
                return false;
            }

            /*Chart psoition for Outputs parameters (2 = has line header and parameter header)*/
            var evalContainer = this.Container as EvaluationContainer;
            //outputs position in list
            int xOutIndex = 0;
            // xOutIndex and yOutIndex are 1-based positions in the output enumeration, read from
            // column index+1. For example, when Y is the third output, yOutIndex is 3 and its
            // values come from column 4. When X is not an output, xOutIndex stays 0, so column 1
            // (the input itself) supplies x.
            int yOutIndex = 0;
            // An X output that is not found among the filtered outputs makes the refresh stop.
            if (this.Axes[ChartAxes.XAxis] != null)
            {
                IParameterItf param;
                lock (Addin.Locker)
                {
                    param = parameterSetHelper.First(OutputParamFilter);
                    while (param != null)
                    {
                        ++xOutIndex;
                        DataReference paramRef = evalContainer.GetParameterDataReference(context, param.ID);
                        if (this.Axes[ChartAxes.XAxis] == paramRef)
                        {
                            break;
                        }
                        param = parameterSetHelper.Next();
                    }
                }
                if (param == null)
                {
                    return false;
                }
            }
            if (this.Axes[ChartAxes.YAxis] == null)
            {
                return false;
            }

            IParameterItf param2;
            lock (Addin.Locker)
            {
                // Same search for the Y output. A Y output missing from the enumeration also stops
                // the refresh.
                param2 = parameterSetHelper.First(OutputParamFilter);
                while (param2 != null)
                {
                    ++yOutIndex;
                    DataReference paramRef = evalContainer.GetParameterDataReference(context, param2.ID);
                    if (this.Axes[ChartAxes.YAxis] == paramRef)
                    {
                        break;
                    }
                    param2 = parameterSetHelper.Next();
                }
            }
            if (param2 == null)
            {
                return false;
            }

            //starting with input parameter data
            int inputCountEnabled = GetEnabledInputCount(out DataReference firstEnabledInput);

            // X units and quantity come from the X output, or from the single enabled input when
            // exactly one is enabled. With several enabled inputs on X they stay empty, because x
            // is then normalized to [0,1].
            string xUnitSymbol = string.Empty;
            string xQuantity = string.Empty;
            InputParameterDataObject firstEnabledInputObject = null;
            OutputParameterDataObject outputObjectX = null;
            if (this.Axes[ChartAxes.XAxis] != null)
            {
                outputObjectX = context.Project.TryBind<OutputParameterDataObject>(this.Axes[ChartAxes.XAxis]);
                xUnitSymbol = outputObjectX.DataUnits;
                xQuantity = outputObjectX.QuantityName;
            }
            else if (inputCountEnabled == 1)
            {
                firstEnabledInputObject = context.Project.TryBind<InputParameterDataObject>(firstEnabledInput);
                xUnitSymbol = firstEnabledInputObject.DataUnits;
                xQuantity = firstEnabledInputObject.QuantityName;
            }

            // Y units and quantity always come from the Y axis output.
            OutputParameterDataObject outputObjectY = context.Project.TryBind<OutputParameterDataObject>(this.Axes[ChartAxes.YAxis]);
            string yUnitSymbol = outputObjectY.DataUnits;
            string yQuantity = outputObjectY.QuantityName;

            /*values*/
            var xValues = new List<double>();
            // xValues and yValues build the response-point series. It gets one point when X is an
            // output, otherwise one point per enabled input.
            var yValues = new List<double>();

            var restPoint = context.Project.TryBind<ResponsePointDataObject>(this.ResponsePoint);

            // With an output on X, the response point's values for both outputs form its single
            // marker. A missing value stops the refresh.
            if (outputObjectX != null)
            {
                object xValueObj = restPoint.Expressions[outputObjectX.GetDataReference()];
                object yValueObj = restPoint.Expressions[outputObjectY.GetDataReference()];
                if (xValueObj == null || yValueObj == null)
                {
                    return false;
                }

                // Values are converted with the invariant culture, so locale settings do not
                // change the parsing.
                double xValue = Convert.ToDouble(xValueObj, CultureInfo.InvariantCulture);
                double yValue = Convert.ToDouble(yValueObj, CultureInfo.InvariantCulture);
                xValues.Add(xValue);
                yValues.Add(yValue);
            }

            IParameterItf inputParameter;
            lock (Addin.Locker)
            {
                inputParameter = parameterSetHelper.First(InputParamFilter);
            }

            // In min/max mode the ranges start at the output bounds and are widened below by every
            // curve value, so they cover both. In ChartData mode they stay 0 and are not used.
            double xMin = 0.0;
            double xMax = 0.0;
            double yMin = 0.0;
            double yMax = 0.0;
            if (this.AxesRangeMode == enumAxesRangeModes.OutputParameterMinMax)
            {
                if (outputObjectX != null)
                {
                    xMin = outputObjectX.GetLowerBound(false);
                    xMax = outputObjectX.GetUpperBound(false);
                }
                yMin = outputObjectY.GetLowerBound(false);
                yMax = outputObjectY.GetUpperBound(false);
            }

            //count data
            var refDict = new Dictionary<string, object>(3);
            // pointCount is the input's position in the enumeration, selecting its curve and
            // starting-point pairs. parIndex counts discrete inputs, starting at -1 before the
            // first.
            int pointCount = 0;
            int parIndex = -1;
            //x header position
            int headerPos = 2;
            // One gradient color is generated per filtered input and taken in order, so each input
            // keeps its color whether or not it is enabled.
            var paletteIterator = ChartColors.GradientRedBlue.Generate((uint) inputCount).GetEnumerator();

            while (inputParameter != null)
            {
                // The row just above the block holds its point count in column 1. With headerPos
                // starting at 2, the first count is in row 1.
                var curvePointCount = (int) this._sensitivityCurves.get_Value(
                    headerPos - 1, 1);

                DataReference inputParameterRef = evalContainer.GetParameterDataReference(context, inputParameter.ID);
                var inputParameterObj = new InputParameterInfo();
                // The info object gives the input's nature and its level list for the discrete
                // handling below.
                inputParameterObj.Initialize(context, inputParameterRef);

                //has manuf values, create if needed
                if (inputParameterObj.Nature == ParameterNature.Discrete)
                {
                    // A discrete input without a level series gets one here, enabled to match the
                    // input. Non-discrete inputs have any level series removed.
                    if (!this.Manuf_Variables.ContainsKey(inputParameterRef))
                    {
                        this.CreateManufVariable(context, inputParameterRef);
                        bool manufEnabled = this.ParameterEnabled(inputParameterRef);
                        using (context.ContainerWriteLock(this.Chart.Container))
                        {
                            context.Project.SetProperty(this.Manuf_Variables[inputParameterRef], "Enabled", manufEnabled);
                        }
                    }
                }
                else
                {
                    //delete if needed, deletes graph too
                    this.DeleteManufVariables(context, inputParameterRef);
                }

                // The curve pair for this input, chosen by its position in the enumeration.
                DataReference Xdataobj = this.Curve_DataVariables[pointCount * 2];
                DataReference Ydataobj = this.Curve_DataVariables[pointCount * 2 + 1];

                DataReference Xdataobj_manuf = null;
                DataReference Ydataobj_manuf = null;
                var xRealValues = new List<double>();
                var yRealValues = new List<double>();
                var xValues_manuf = new List<double>();
                var yValues_manuf = new List<double>();

                //Manuf values
                if (inputParameterObj.Nature == ParameterNature.Discrete)
                {
                    // The level pair is taken at 2*parIndex, so Manuf_DataVariables must hold the
                    // pairs in the order the discrete inputs are enumerated.
                    parIndex++;
                    Xdataobj_manuf = this.Manuf_DataVariables[parIndex * 2];
                    Ydataobj_manuf = this.Manuf_DataVariables[parIndex * 2 + 1];
                }

                // While finished is true, no candidate point has been chosen yet for the current
                // level.
                bool finished = true;
                double minRange = 0.0;
                double rangeXReal = 0.0;
                double rangeYReal = 0.0;
                int localManufCounter = 0;

                // For each point, the varied input value r1 is compared with the current level.
                // The closest point is kept until the distance stops shrinking; that point is then
                // emitted, and the search moves to the next level, seeded with the current point.
                // Example with levels 1 and 2 and r1 of 0.5, 1.0, 1.5, 2.0: the point at 1.0 is
                // emitted when 1.5 is farther away, and 2.0 is emitted after the loop.
                for (int i = 0; i < curvePointCount; ++i)
                {
                    // With no X output, xOutIndex is 0, so xValue reads column 1 and equals r1.
                    double r1 = this._sensitivityCurves.get_Value(headerPos + i, 1);
                    double xValue = this._sensitivityCurves.get_Value(headerPos + i, xOutIndex + 1);
                    double yValue = this._sensitivityCurves.get_Value(headerPos + i, yOutIndex + 1);
                    xRealValues.Add(xValue);
                    yRealValues.Add(yValue);

                    //interpolate to find the best matching manuf value
                    if (inputParameterObj.Nature == ParameterNature.Discrete &&
                        localManufCounter < inputParameterObj.Levels.Count)
                    {
                        double neededDifference = Math.Abs(r1 - inputParameterObj.Levels[localManufCounter]);
                        // The comparison is strict, so a point at equal distance ends the search
                        // for the current level.
                        if (finished || minRange > neededDifference)
                        {
                            finished = false;
                            minRange = neededDifference;
                            rangeXReal = xValue;
                            rangeYReal = yValue;
                        }
                        else
                        {
                            xValues_manuf.Add(rangeXReal);
                            yValues_manuf.Add(rangeYReal);
                            ++localManufCounter;
                            if (localManufCounter < inputParameterObj.Levels.Count)
                            {
                                minRange = Math.Abs(r1 - inputParameterObj.Levels[localManufCounter]);
                                rangeXReal = xValue;
                                rangeYReal = yValue;
                            }
                        }
                    }

                    // In min/max mode each curve value widens the ranges that started at the
                    // output bounds.
                    if (this.AxesRangeMode == enumAxesRangeModes.OutputParameterMinMax)
                    {
                        if (outputObjectX != null)
                        {
                            xMin = Math.Min(xMin, xValue);
                            xMax = Math.Max(xMax, xValue);
                        }
                        yMin = Math.Min(yMin, yValue);
                        yMax = Math.Max(yMax, yValue);
                    }
                }

                // The candidate for the last level reached is still pending when the points run
                // out, so it is added here.
                if (inputParameterObj.Nature == ParameterNature.Discrete &&
                    localManufCounter < inputParameterObj.Levels.Count)
                {
                    xValues_manuf.Add(rangeXReal);
                    yValues_manuf.Add(rangeYReal);
                }

                // The first and last points serve as the curve's x extent. A block with zero
                // points makes this index throw, and Update turns that into an error state.
                double minCurveValue = xRealValues[0];
                double maxCurveValue = xRealValues[curvePointCount - 1];

                // With several enabled inputs sharing the X axis, each input's x is mapped to
                // [0,1] by its own extent, as in x' = (x - min) / (max - min). For example, with
                // min 10 and max 30, x = 15 becomes 0.25. Level points use the same mapping.
                if (inputCountEnabled > 1 && outputObjectX == null)
                {
                    //map to [0,1]
                    double diff = 1.0 / (maxCurveValue - minCurveValue);
                    for (int i = 0; i < curvePointCount; ++i)
                    {
                        xRealValues[i] = (xRealValues[i] - minCurveValue) * diff;
                    }
                    localManufCounter = 0;
                    for (; localManufCounter < xValues_manuf.Count; localManufCounter++)
                    {
                        xValues_manuf[localManufCounter] = (xValues_manuf[localManufCounter] - minCurveValue) * diff;
                    }
                }

                // Curve data, quantity and units are written to the pair in the evaluation
                // container under its write lock.
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    refDict.Clear();
                    refDict.Add("VariableData", xRealValues);
                    refDict.Add("Quantity", xQuantity);
                    refDict.Add("Units", xUnitSymbol);
                    context.Project.SetProperties(Xdataobj, refDict);

                    refDict.Clear();
                    refDict.Add("VariableData", yRealValues);
                    refDict.Add("Quantity", yQuantity);
                    refDict.Add("Units", yUnitSymbol);
                    context.Project.SetProperties(Ydataobj, refDict);
                }

                //manuf values exist, update
                if (inputParameterObj.Nature == ParameterNature.Discrete)
                {
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        refDict.Clear();
                        refDict.Add("VariableData", xValues_manuf);
                        refDict.Add("Quantity", xQuantity);
                        refDict.Add("Units", xUnitSymbol);
                        context.Project.SetProperties(Xdataobj_manuf, refDict);

                        refDict.Clear();
                        refDict.Add("VariableData", yValues_manuf);
                        refDict.Add("Quantity", yQuantity);
                        refDict.Add("Units", yUnitSymbol);
                        context.Project.SetProperties(Ydataobj_manuf, refDict);
                    }
                }

                bool enabled = this.ParameterEnabled(inputParameterRef);

                // With inputs on X, each enabled input adds its response-point value to the
                // response-point series, normalized like its curve when several inputs are
                // enabled. A missing value stops the refresh.
                if (outputObjectX == null && enabled)
                {
                    object startingX = restPoint.Expressions[inputParameterRef];
                    object startingY = restPoint.Expressions[outputObjectY.GetDataReference()];

                    if (startingX == null || startingY == null)
                    {
                        return false;
                    }

                    double startingXValue = Convert.ToDouble(startingX, CultureInfo.InvariantCulture);
                    double startingYValue = Convert.ToDouble(startingY, CultureInfo.InvariantCulture);
                    if (inputCountEnabled > 1)
                    {
                        startingXValue = (startingXValue - minCurveValue) / (maxCurveValue - minCurveValue);
                    }
                    xValues.Add(startingXValue);
                    yValues.Add(startingYValue);
                }
                /*starting points for the other models*/
                else if (outputObjectX != null)
                {
                    // With an output on X, this input's starting-point series gets the first curve
                    // point as its single marker.
                    DataReference startingXref = this.StartingPoint_DataVariables[pointCount * 2];
                    DataReference startingYref = this.StartingPoint_DataVariables[pointCount * 2 + 1];

                    double startP_X = xRealValues[0];
                    double startP_Y = yRealValues[0];

                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        var localValues = new List<double>(1) { startP_X };
                        refDict.Clear();
                        refDict.Add("VariableData", localValues);
                        refDict.Add("Quantity", xQuantity);
                        refDict.Add("Units", xUnitSymbol);
                        context.Project.SetProperties(startingXref, refDict);
                        var localValues2 = new List<double>(1) { startP_Y };
                        refDict.Clear();
                        refDict.Add("VariableData", localValues2);
                        refDict.Add("Quantity", yQuantity);
                        refDict.Add("Units", yUnitSymbol);
                        context.Project.SetProperties(startingYref, refDict);
                    }
                }

                paletteIterator.MoveNext();
                // The palette advances for every input, so colors follow enumeration order.
                // relativeOrder is pointCount+2, so SetStyle gives the first input's starting
                // point order 4 and its curve order 5.
                SetStyle(context, outputObjectX, inputParameterRef, enabled, paletteIterator.Current, pointCount + 2);

                lock (Addin.Locker)
                {
                    inputParameter = parameterSetHelper.Next();
                }

                ++pointCount;
                // The next block starts after this block's points plus its count row. With 25
                // points per block, counts sit in rows 1 and 27, and the data in rows 2–26 and
                // 28–52.
                headerPos += (curvePointCount + 1);
            }

            string condition;
            // The collected response-point values are written, and the response point's display
            // text is read to label its series.
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                refDict.Clear();
                refDict.Add("VariableData", xValues);
                refDict.Add("Quantity", xQuantity);
                refDict.Add("Units", xUnitSymbol);
                context.Project.SetProperties(this.ResponsePoint_DataVariables[0], refDict);
                refDict.Clear();
                refDict.Add("VariableData", yValues);
                refDict.Add("Quantity", yQuantity);
                refDict.Add("Units", yUnitSymbol);
                context.Project.SetProperties(this.ResponsePoint_DataVariables[1], refDict);
                condition = (string) context.Project.GetProperty(this.ResponsePoint, "DisplayText");
            }

            using (context.ContainerWriteLock(this.Chart.Container))
            {
                string xParamNameDisplayed = string.Empty;
                string yParamNameDisplayed = string.Empty;

                // The Y label is set only when the output yields a non-empty display name.
                if (outputObjectY != null)
                {
                    yParamNameDisplayed = outputObjectY.GetDisplayName(DisplayParameterFullName);
                }

                if (!string.IsNullOrEmpty(yParamNameDisplayed))
                {
                    context.Project.SetProperty(this.YAxis, "Label", yParamNameDisplayed);
                }

                // The X label is the X output's name, else the single enabled input's name, else
                // the generic inputs label. The title then reads "X vs Y", or "for Y" when no X
                // name applies.
                if (outputObjectX != null)
                {
                    xParamNameDisplayed = outputObjectX.GetDisplayName(DisplayParameterFullName);
                }
                else if (firstEnabledInputObject != null)
                {
                    xParamNameDisplayed = firstEnabledInputObject.GetDisplayName(DisplayParameterFullName);
                }
                context.Project.SetProperty(this.XAxis, "Label",
                    string.IsNullOrEmpty(xParamNameDisplayed) ? this._selectedInputParametersLabel : xParamNameDisplayed);
                this._title = string.IsNullOrEmpty(xParamNameDisplayed)
                                   ? Message.Format("Local Sensitivity Curves for {0}", yParamNameDisplayed)
                                   : Message.Format(
                                       "Local Sensitivity Curves {0} vs {1}", xParamNameDisplayed, yParamNameDisplayed);
                context.Project.SetProperty(this.Chart, "Title", this._title);

                //Axes range setup
                if (this.AxesRangeMode == enumAxesRangeModes.OutputParameterMinMax)
                {
                    // In min/max mode an output X axis gets a fixed range converted from data
                    // units to user units. Inputs on X use autoscale, and in ChartData mode both
                    // axes autoscale.
                    if (outputObjectX != null)
                    {
                        xMin = outputObjectX.ConvertDataUnitAsUserUnit(xMin);
                        xMax = outputObjectX.ConvertDataUnitAsUserUnit(xMax);

                        context.Project.SetProperty(this.XAxis, "AutoScale", false);
                        context.Project.SetProperty(this.XAxis, "RangeMin", xMin);
                        context.Project.SetProperty(this.XAxis, "RangeMax", xMax);
                    }
                    else/* for input param x is always 0-1*/
                    {
                        context.Project.SetProperty(this.XAxis, "AutoScale", true);
                    }
                    // The Y range is converted to user units, and autoscale is turned off so the
                    // fixed range applies.
                    yMin = outputObjectY.ConvertDataUnitAsUserUnit(yMin);
                    yMax = outputObjectY.ConvertDataUnitAsUserUnit(yMax);

                    context.Project.SetProperty(this.YAxis, "AutoScale", false);
                    context.Project.SetProperty(this.YAxis, "RangeMin", yMin);
                    context.Project.SetProperty(this.YAxis, "RangeMax", yMax);
                }
                else
                {
                    context.Project.SetProperty(this.XAxis, "AutoScale", true);
                    context.Project.SetProperty(this.YAxis, "AutoScale", true);
                }
                // The response-point series is labeled with the response point's display text and
                // given order 1, below the per-input orders, which start at 4.
                context.Project.SetProperty(this.ResponsePoint_Variable, "Label", condition);
                context.Project.SetProperty(this.ResponsePoint_Variable, "RelativeOrder", 1);
            }

            return true;
        }

        /// <summary>
        /// Colors and orders the series of one input under the chart container's write lock. The
        /// starting point uses order 2*relativeOrder; the curve, or the level series when one
        /// exists, uses 2*relativeOrder+1.
        /// </summary>
        private void SetStyle(IFullContext context, OutputParameterDataObject outputObj1, DataReference inputRef, bool enabled,
            Utilities.Color inputColor, int relativeOrder)
        {
            DataReference variableRef;
            RenderStyle rndStyle;

            using (context.ContainerWriteLock(this.Chart.Container))
            {
                // The starting-point marker is shown only when the input is enabled and an output
                // is on X. It has a white fill, an outline in the input's color and no line color.
                if (this.StartingPoint_Variables.TryGetValue(inputRef, out variableRef))
                {
                    context.Project.SetProperty(variableRef, "Enabled", enabled && outputObj1 != null);
                    context.Project.SetProperty(variableRef, "RelativeOrder", relativeOrder * 2);

                    var startingPoint = context.Project.Bind<VariableXY>(variableRef);
                    rndStyle = context.Project.Bind<RenderStyle>(startingPoint.Style);

                    Dictionary<string, object> styleProps = new Dictionary<string, object>(3)
                    {
                        { "LineColors", new Utilities.Color[0] },
                        { "FillColors", new[]{ Palette.White } },
                        { "OutlineColors", new[]{ inputColor } }
                    };
                    rndStyle.SetProperties(styleProps);
                }

                Dictionary<string, object> styleProps2 = new Dictionary<string, object>(5);
                // With a level series present, that series carries the input's color and the
                // legend entry. The full curve becomes a light gray dashed line and is left out of
                // the legend.
                if (this.Manuf_Variables.TryGetValue(inputRef, out variableRef))
                {
                    var manufDataChart = context.Project.Bind<VariableXY>(variableRef);
                    rndStyle = context.Project.Bind<RenderStyle>(manufDataChart.Style);

                    Dictionary<string, object> styleProps = new Dictionary<string, object>(3)
                    {
                        { "LineColors", new[]{ inputColor } },
                        { "FillColors", new[]{ inputColor } },
                        { "OutlineColors", ChartColors.DarkGrayArray }
                    };
                    rndStyle.SetProperties(styleProps);

                    context.Project.SetProperty(variableRef, "RelativeOrder", relativeOrder * 2 + 1);
                    context.Project.SetProperty(this.Curve_Variables[inputRef], "IsIncludedInLegend", false);

                    styleProps2.Add("LineColors", ChartColors.LightGrayArray);
                    styleProps2.Add("LineStyle", RenderStyle.LineStyles.Dash);
                    styleProps2.Add("DotStyle", RenderStyle.DotStyles.NoDots);
                }
                else
                {
                    // Without a level series, the curve itself takes the order, the legend entry
                    // and the input's color as a dashed line with no dots.
                    context.Project.SetProperty(this.Curve_Variables[inputRef], "RelativeOrder", relativeOrder * 2 + 1);
                    context.Project.SetProperty(this.Curve_Variables[inputRef], "IsIncludedInLegend", true);

                    styleProps2.Add("FillColors", new[]{ inputColor });
                    styleProps2.Add("DotStyle", RenderStyle.DotStyles.NoDots);
                    styleProps2.Add("LineStyle", RenderStyle.LineStyles.Dash);
                    styleProps2.Add("LineColors", new[] { inputColor });
                    styleProps2.Add("OutlineColors", new []{ inputColor });
                }

                // The curve's style is applied last, with whichever property set was chosen above.
                var curveObj = context.Project.Bind<VariableXY>(this.Curve_Variables[inputRef]);
                rndStyle = context.Project.Bind<RenderStyle>(curveObj.Style);

                rndStyle.SetProperties(styleProps2);
            }
        }

        /// <summary>
        /// Applies enabling through the base class, mirrors it onto this input's chart series, and
        /// rebuilds the chart data when needed. It returns true when a rebuild was attempted.
        /// </summary>
        private bool EnableParameters(IFullContext context, IEnumerable<DataReference> parameters, bool isEnabled)
        {
            bool needUpdate = false;
            DataReference firstEnabledInput;
            // The count before the change is compared with the count after, to detect moves to or
            // from a single enabled input.
            int nEnabledInputBefore = GetEnabledInputCount(out firstEnabledInput);
            //No param set given: use ParameterIsEnabled
            var parameterRefs = new List<DataReference>();
            if (parameters != null)
            {
                parameterRefs.AddRange(parameters);
            }
            // A null or empty list applies the change to every parameter in ParameterIsEnabled.
            if (parameterRefs.Count == 0)
            {
                parameterRefs.AddRange(this.ParameterIsEnabled.Keys);
            }

            DataReference chartSpecificRef;
            foreach (var prmRef in parameterRefs)
            {
                // Parameters the base class does not accept are skipped without touching their
                // series.
                if (!base.SetParameterEnabled(context, prmRef, isEnabled))
                {
                    continue;
                }

                using (context.ContainerWriteLock(this.Chart.Container))
                {
                    // A change to a curve or level series calls for a rebuild. Starting-point
                    // visibility alone does not, and SetStyle resets it on the next rebuild.
                    if (this.Curve_Variables.TryGetValue(prmRef, out chartSpecificRef))
                    {
                        context.Project.SetProperty(chartSpecificRef, "Enabled", isEnabled);
                        needUpdate = true;
                    }
                    if (this.Manuf_Variables.TryGetValue(prmRef, out chartSpecificRef))
                    {
                        context.Project.SetProperty(chartSpecificRef, "Enabled", isEnabled);
                        needUpdate = true;
                    }
                    if (this.StartingPoint_Variables.TryGetValue(prmRef, out chartSpecificRef))
                    {
                        context.Project.SetProperty(chartSpecificRef, "Enabled", isEnabled);
                    }
                }
            }

            DataReference firstEnabledInputAfter;
            // A rebuild also happens when exactly one input is enabled before or after. That count
            // decides whether x is normalized and which X label and units apply. For example,
            // going from two enabled inputs to one switches x back to raw units.
            int nEnabledInputAfter = GetEnabledInputCount(out firstEnabledInputAfter);
            //Number of enabled input changed: recalculate everything depending on it
            if (needUpdate || (nEnabledInputAfter == 1) || (nEnabledInputBefore == 1))
            {
                // A failed rebuild marks the chart out of date through SetProperty under the
                // container's write lock. The method still returns true.
                bool ok = this.UpdateChartData(context);
                if (!ok)
                {
                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        this.SetProperty("IsUpToDate", false);
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Counts entries whose value is true and whose key type is "InputParameter". The first
        /// such key in dictionary order is returned through the out parameter. A null map gives 0
        /// and null.
        /// </summary>
        private int GetEnabledInputCount(out DataReference firstEnabledInput)
        {
            int nEnabledInput = 0;
            firstEnabledInput = null;
            if (this.ParameterIsEnabled != null)
            {
                foreach (var item in this.ParameterIsEnabled)
                {
                    if (item.Value == true && item.Key.Type == "InputParameter")
                    {
                        ++nEnabledInput;
                        if (firstEnabledInput == null)
                        {
                            firstEnabledInput = item.Key;
                        }
                    }
                }
            }
            return nEnabledInput;
        }

        //DELETE IF MATCHING DATA IS OUT
        private void DeleteManufVariables(IFullContext context, DataReference inputRef)
        {
            // Does nothing when the input has no level series. Otherwise it deletes both data
            // objects, removes their references, removes the series from the chart and drops the
            // map entry. Later pairs in Manuf_DataVariables shift two places forward.
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
            DataReference sourceChartRef;
            if (this.Manuf_Variables.TryGetValue(inputRef, out sourceChartRef))
            {
                var castedVar = context.Project.Bind<VariableXY>(sourceChartRef);
                DataReference dataXRef = castedVar.XData;
                DataReference dataYRef = castedVar.YData;
                var toDel1 = context.Project.Bind<VariableDataObjectDouble>(dataXRef);
                this.Container.DeleteDataObject(toDel1);
                var toDel2 = context.Project.Bind<VariableDataObjectDouble>(dataYRef);
                this.Container.DeleteDataObject(toDel2);

                this.Manuf_DataVariables.Remove(dataXRef);
                this.Manuf_DataVariables.Remove(dataYRef);

                RemoveVariableFromChart.InvokeAndWait(context, sourceChartRef);
                this.Manuf_Variables.Remove(inputRef);
            }
            } //write lock
        }

        private void CreateInputParameterVariables(
            IFullContext context,
            DataReference inputRef)
        {
            // Creates the curve pair and the starting-point pair for one input, with their chart
            // series. Callers rely on the append order: curve x, then curve y, then starting-point
            // x, then starting-point y.
            var inputObject = context.Project.TryBind<InputParameterDataObject>(inputRef);
            bool hasManufacturableValues = inputObject.UseManufacturableValues;
            VariableDataObjectDouble pointsDataX1;
            VariableDataObjectDouble pointsDataY1;
            VariableDataObjectDouble pointsDataX2;
            VariableDataObjectDouble pointsDataY2;

            //write-protected in the evaluation containers
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // The four data objects are created under the evaluation container's write lock.
                pointsDataX1 = new VariableDataObjectDouble("Data", Container);

                pointsDataY1 = new VariableDataObjectDouble("Data", Container);

                pointsDataX2 = new VariableDataObjectDouble("Data", Container);

                pointsDataY2 = new VariableDataObjectDouble("Data", Container);
            }

            this.Curve_DataVariables.Add(pointsDataX1.GetDataReference());
            this.Curve_DataVariables.Add(pointsDataY1.GetDataReference());

            // The curve series is named after the input and drawn without fill.
            DataReference variableRef = AddVariableXYToChart.InvokeAndWait(
                context, this.Chart, pointsDataX1.GetDataReference(),
                pointsDataY1.GetDataReference(), inputObject.GetDisplayName(DisplayParameterFullName));

            this.Curve_Variables.Add(inputRef, variableRef);
            SetRenderStyle.Create().SetFillStyle(RenderStyle.FillStyles.NoFill).SetRenderObject(variableRef).InvokeAndWait(context);

            //starting Points for the chart
            this.StartingPoint_DataVariables.Add(pointsDataX2.GetDataReference());
            this.StartingPoint_DataVariables.Add(pointsDataY2.GetDataReference());

            // The starting-point series is a thick line with 10-point discs, labeled "Lower Bound"
            // and kept out of the legend.
            DataReference startingPointRef = AddVariableXYToChart.InvokeAndWait(
            context, this.Chart,
                pointsDataX2.GetDataReference(),
                pointsDataY2.GetDataReference(),
                Message.Format("Lower Bound"));

            this.StartingPoint_Variables.Add(inputRef, startingPointRef);
            SetRenderStyle.Create()
                    .SetLineStyle(RenderStyle.LineStyles.Line)
                    .SetLineWidth(2)
                    .SetDotStyle(RenderStyle.DotStyles.Disc)
                    .SetSymbolSize(10)
                    .SetRenderObject(startingPointRef)
                    .InvokeAndWait(context);

            using (context.ContainerWriteLock(variableRef.Container))
            {
                context.Project.SetProperty(startingPointRef, "IsIncludedInLegend", false);
            }

            //Special: manuf "overrides" input parameter display
            if (hasManufacturableValues)
            {
                this.CreateManufVariable(context, inputRef);
            }
        }

        private void CreateManufVariable(IFullContext context, DataReference inputRef)
        {
            // Appends one level data pair and its chart series, drawn with triangles and a light
            // gray outline and shown in the legend. Callers must ensure the input has no level
            // series yet, since the map Add would fail on a duplicate key.
            var inputObject = context.Project.TryBind<InputParameterDataObject>(inputRef);
            VariableDataObjectDouble pointsDataX1;
            VariableDataObjectDouble pointsDataY1;

            //write-protected in the evaluation containers
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                pointsDataX1 = new VariableDataObjectDouble("Data", Container);

                pointsDataY1 = new VariableDataObjectDouble("Data", Container);
            }
            this.Manuf_DataVariables.Add(pointsDataX1.GetDataReference());
            this.Manuf_DataVariables.Add(pointsDataY1.GetDataReference());

            DataReference manufRef = AddVariableXYToChart.InvokeAndWait(context, this.Chart,
                                                    pointsDataX1.GetDataReference(),
                                                    pointsDataY1.GetDataReference(),
                                                    inputObject.GetDisplayName(DisplayParameterFullName));

            this.Manuf_Variables.Add(inputRef, manufRef);

            SetRenderStyle.Create()
                    .SetLineStyle(RenderStyle.LineStyles.Line)
                    .SetDotStyle(RenderStyle.DotStyles.Triangle)
                    .SetSymbolSize(10)
                    .SetOutlineColors(ChartColors.LightGrayArray)
                    .SetRenderObject(manufRef)
                    .InvokeAndWait(context);

            using (context.ContainerWriteLock(manufRef.Container))
            {
                context.Project.SetProperty(manufRef, "IsIncludedInLegend", true);
            }
        }

        private void CreateResponsePointVariable(IFullContext context, DataObjectContainer container)
        {
            // Runs once. When a response-point series already exists, nothing is created again.
            if (this.ResponsePoint_Variable == null)
            {
                this.ResponsePoint_DataVariables.Clear();

                string currentRefName;
                VariableDataObjectDouble pointsDataX;
                VariableDataObjectDouble pointsDataY;

                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    // The x and y objects go in positions 0 and 1, where UpdateChartData writes
                    // the response-point values.
                    pointsDataX = new VariableDataObjectDouble("RPData", container);
                    this.ResponsePoint_DataVariables.Add(pointsDataX.GetDataReference());
                    pointsDataY = new VariableDataObjectDouble("RPData", container);
                    this.ResponsePoint_DataVariables.Add(pointsDataY.GetDataReference());
                    currentRefName = (string)context.Project.GetProperty(this.ResponsePoint, "DisplayText");
                }

                // A point-style series labeled with the response point's current display text.
                this.ResponsePoint_Variable = AddVariableXYToChart.InvokeAndWait(context, this.Chart,
                    this.ResponsePoint_DataVariables[0],
                    this.ResponsePoint_DataVariables[1],
                    currentRefName,
                    VariableBase.VariableStyle.Point);

                Dictionary<string, object> styleProps = new Dictionary<string, object>(6)
                {
                    { "LineStyle", RenderStyle.LineStyles.Line },
                    { "DotStyle", RenderStyle.DotStyles.Triangle },
                    { "FillStyle", RenderStyle.FillStyles.NoFill },
                    { "SymbolSize", 10 },
                    { "FillColors", new[] { Palette.Black } },
                    { "OutlineColors", ChartColors.DarkGrayArray }
                };

                // A black-filled triangle with a dark gray outline, applied under the series
                // container's write lock.
                var rp_Var = context.Project.Bind<VariableXY>(this.ResponsePoint_Variable);
                using (context.ContainerWriteLock(this.ResponsePoint_Variable.Container))
                {
                    var rndStyle = context.Project.Bind<RenderStyle>(rp_Var.Style);
                    rndStyle.SetProperties(styleProps);
                }
            }
        }

        #region Interface IChartDataModelAccess
        #region Point Selection
        /// <summary>
        /// Gets CanCopyValuesToResponsePoint.
        /// </summary>
        public bool CanCopyValuesToResponsePoint
        {
            // Selecting only the response-point series does not enable copying; a curve position
            // and its input are both needed.
            get { return this._pos != null && this._selectedParam != null; }
        }

        /// <summary>
        /// Determines whether it can provide selected data.
        /// </summary>
        /// <param name="type">The point type.</param>
        /// <param name="dataCurrentlyAvailable">Outputs whether data is currently available.</param>
        /// <returns>Result of the check.</returns>
        public bool CanProvideSelectedData(enumPointTypes type, out bool dataCurrentlyAvailable)
        {
            // Response-point and invalid requests need a full curve selection. Refinement and
            // verification requests also accept the response-point series, since && binds tighter
            // than ||. Other point types are unsupported.
            if (type == enumPointTypes.ResponsePoint ||
                type == enumPointTypes.Invalid)
            {
                dataCurrentlyAvailable = this._pos != null && this._selectedParam != null;
                return true;
            }

            if (type == enumPointTypes.RefinementPoint ||
                type == enumPointTypes.VerificationPoint)
            {
                dataCurrentlyAvailable = this._pos != null && this._selectedParam != null ||
                                         this._selectedResponsePointVariable;
                return true;
            }

            dataCurrentlyAvailable = false;
            return false;
        }

        /// <summary>
        /// Determines whether it provides mouse over feedback.
        /// </summary>
        /// <param name="entity">The target entity.</param>
        /// <returns>Result of the check.</returns>
        public bool ProvidesMouseOverFeedback(DataReference entity)
        {
            // This chart gives no hover feedback for any entity.
            return false;
        }

        /// <summary>
        /// Gets CurrentChartPointQualifier.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="entity">The target entity.</param>
        /// <param name="qualifier">The chart point qualifier.</param>
        /// <returns>Current chart point qualifier.</returns>
        public ChartPointQualifier GetCurrentChartPointQualifier(IQueryContext context, DataReference entity, IQualifier qualifier)
        {
            // No qualifier is built for the current point, so null is returned for every entity.
            return null;
        }

        /// <summary>
        /// Sets single selected point.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="entity">The target entity.</param>
        /// <param name="qualifier">The qualifier.</param>
        /// <returns>True if succeeds.</returns>
        public bool SetSingleSelectedPoint(IProtectedContext context, DataReference entity, IQualifier qualifier)
        {
            // A DataPointQualifier is tried only when the qualifier is not a PositionQualifier.
            PositionQualifier positionQualifier = qualifier as PositionQualifier;
            DataPointQualifier dataPointQualifier = positionQualifier == null
                                                        ? qualifier as DataPointQualifier
                                                        : null;

            // Clicking the response-point series sets only its flag and leaves any earlier curve
            // selection in place.
            if (entity == this.ResponsePoint_Variable)
            {
                this._selectedResponsePointVariable = true;
                return true;
            }
            // A curve click selects its input, unless that input has a level series, in which case
            // points must be picked on the level series. With an output on X, the input is
            // recorded but no position is kept, so the selection stays incomplete and false is
            // returned.
            if (this.Curve_Variables.ContainsValue(entity) && positionQualifier != null)
            {
                DataReference xref = this.Axes[ChartAxes.XAxis];
                bool xaxisIsParameter = xref != null && xref.Type == "OutputParameter";

                foreach (var pair in this.Curve_Variables)
                {
                    if (pair.Value == entity)
                    {
                        if (this.Manuf_Variables.ContainsKey(pair.Key))
                        {
                            return false;
                        }
                        this._selectedParam = pair.Key;
                        if (xaxisIsParameter)
                        {
                            return false;
                        }
                        this._pos = positionQualifier;
                        return true;
                    }
                }
            }
            else if (this.Manuf_Variables.ContainsValue(entity) && dataPointQualifier != null)
            {
                // A level-series click takes its position from the data point. If that position is
                // not a PositionQualifier, _pos becomes null and the selection is incomplete.
                DataReference xref = this.Axes[ChartAxes.XAxis];
                bool xaxisIsParameter = xref != null && xref.Type == "OutputParameter";

                foreach (var pair in this.Manuf_Variables)
                {
                    if (pair.Value == entity)
                    {
                        this._selectedParam = pair.Key;
                        if (xaxisIsParameter)
                        {
                            return false;
                        }

                        this._pos = dataPointQualifier.Position as PositionQualifier;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets selected parameters.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>An enumerable containing the data references.</returns>
        public IEnumerable<DataReference> GetSelectedParameters(IQueryContext context)
        {
            // Yields at most the one selected input.
            if (this._selectedParam != null)
            {
                yield return this._selectedParam;
            }
        }

        /// <summary>
        /// Clears the single selected point.
        /// </summary>
        public void ClearSingleSelectedPoint()
        {
            // Resets all three selection fields, so every availability check reports no data.
            this._selectedParam = null;
            this._selectedResponsePointVariable = false;
            this._pos = null;
        }

        /// <summary>
        /// Gets selected chart point qualifiers.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>An enumerable of chart point qualifier formed from the graph points that have
        /// been picked by the user.</returns>
        public IEnumerable<ChartPointQualifier> GetSelectedChartPointQualifiers(IQueryContext context)
        {
            // Builds at most one qualifier: every model input at its initial value, then the
            // response point's input values, then the clicked input's value.
            ChartPointQualifier chartPointQualifier = null;

            if (this._selectedResponsePointVariable || ((this._pos != null) && (this._selectedParam != null)))
            {
                chartPointQualifier = new ChartPointQualifier();

                // The add-in lock and the read locks on both containers are held while the model's
                // inputs and their initial values are read.
                lock (Addin.Locker)
                using (context.MultiContainerReadLock(new[]
                                                        {
                                                            this.Container.ContainerReference,
                                                            this.Model.Container
                                                        }))
                {
                    foreach (
                        DataReference paramRef in Addin.GetInputsFromContainerNoLock(context, this.Model.Container))
                    {
                        InputParameterDataObject paramObj = context.Project.Bind<InputParameterDataObject>(paramRef);
                        if (paramObj != null)
                        {
                            object val = UnmanagedParameterHelper.GetParameterInitialValue(paramObj.AdaptedObject);

                            chartPointQualifier.AddValue(paramRef, val, paramObj.DataUnits);
                        }
                    }
                }

                if (this.ResponsePoint != null)
                {
                    var rp = context.Project.Bind<ResponsePointDataObject>(this.ResponsePoint);

                    // Only response-point entries whose key binds to an input are added, after the
                    // initial values.
                    foreach (KeyValuePair<DataReference, object> entry in rp.Expressions)
                    {
                        InputParameterDataObject paramObj = context.Project.TryBind<InputParameterDataObject>(entry.Key);
                        if (paramObj != null)
                        {
                            chartPointQualifier.AddValue(entry.Key, entry.Value, paramObj.DataUnits);
                        }
                    }
                }

                // For a curve selection, the chart's X position supplies the selected input's
                // value.
                if (!this._selectedResponsePointVariable)
                {
                    int inputCountEnabled = this.GetEnabledInputCount(out DataReference firstEnabledInput);
                    InputParameterDataObject inputObj = context.Project.TryBind<InputParameterDataObject>(this._selectedParam);
                    if (inputObj != null)
                    {
                        double val = this._pos.Position[0];

                        // With several enabled inputs, X is normalized, so it is mapped back to
                        // the input's bounds and clamped. For example, bounds 10 to 30 turn x =
                        // 0.25 into 15, and x = 1.2 gives 34, which is clamped to 30. With one
                        // enabled input, the raw X is used.
                        if (inputCountEnabled > 1)
                        {
                            double p_min = inputObj.GetLowerBound(false);
                            double p_max = inputObj.GetUpperBound(false);
                            val = p_min + val * (p_max - p_min);
                            val = val < p_min ? p_min : val > p_max ? p_max : val;
                        }
                        chartPointQualifier.AddValue(this._selectedParam, val, inputObj.DataUnits);
                    }
                }
            }

            if (chartPointQualifier != null)
            {
                string modelName;
                using (context.ContainerReadLock(this.Model.Container))
                {
                    // The model's display text names the source in the qualifier text, together
                    // with this chart's display text.
                    modelName = (string)context.Project.GetProperty(this.Model, "DisplayText");
                }

                chartPointQualifier.Text = Message.Format(
                    "Created from {0} / {1} Chart", modelName, this.DisplayText);

                yield return chartPointQualifier;
            }
        }
        #endregion
        #endregion
    }
}
