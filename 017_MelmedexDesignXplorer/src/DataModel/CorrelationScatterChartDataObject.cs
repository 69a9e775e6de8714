/*
 * Maintains a correlation scatter chart that plots one parameter against another across the rows
 * of a design-points table, with a linear and a quadratic trend line fitted by the meta-model
 * drawn over the points. Create builds the chart and picks the first input parameter as X and the
 * first output parameter as Y. It also allocates paired X/Y data variables for the samples and for
 * both trend lines, but leaves them empty. Update fills those variables, the R2 values, the
 * coefficients and the labels when the object is out of date and the meta-model is solved. Rows
 * with a missing X or Y value are left off the plot and recorded in a skip list, which GetIdxPoint
 * uses to map a clicked point's plotted index back to its table row for hover and selection
 * qualifiers. ExportData and GetReportText read back what Update stored.
 */
#region Using directives

using Melmedex.Graphics.Controller;
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.FormatWriter;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Queries;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.Utils;

#endregion

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Registers the class as a data entity and as the chart handler for the scatter chart type;
    /// member applicability is delegated to the base chart handler.
    /// </summary>
    [DataEntity(EntityType, MemberApplicabilityHandler = typeof(BaseChartDataObjectMemberApplicabilityHandler), IsParameterizable = false, Label = "Correlation Scatter", Exposure = ExposureLevel.None)]
    [DXChart(Melmedex.DesignXplorer.MetaModelManager.enumChartType.copyScatter, IconName = "DXScatterChart")]
    public class CorrelationScatterChartDataObject : BaseChartDataObject, IChartDataModelAccess
    {
        #region Static members

        /// <summary>
        /// Entity type key used by the DataEntity attribute above.
        /// </summary>
        public const string EntityType = "CorrelationScatterChart";
        public const string ChartTypeName = "CorrelationScatter";
        /// <summary>
        /// Table row indices skipped because their X or Y value is null. Null means not yet
        /// computed, so ListDPsToignore builds it lazily; Update always rebuilds it from scratch.
        /// </summary>
        private List<int> _dpsToIgnore;

        /// <summary>
        /// Localized labels built once in the static constructor; these two name the R2 qualifier
        /// of each trend line.
        /// </summary>
        private static readonly string _strLinearTrendLineR2;
        private static readonly string _strQuadraticTrendLineR2;

        /// <summary>
        /// Localized group name and trend line legend texts. The legend texts also prefix the trend
        /// lines' display text and the report lines.
        /// </summary>
        private static readonly string _strTrendLines;
        private static readonly string _strLinearTrendLine;
        private static readonly string _strQuadraticTrendLine;

        #endregion

        #region Fields

        /// <summary>
        /// Qualifiers returned by GetVariableQualifiers. Update rebuilds them with equation text,
        /// ProcessAugmentedPersistedData rebuilds them with raw R2 values, and Delete clears them.
        /// </summary>
        private readonly List<VariableQualifier> _variableQualifiers = new List<VariableQualifier>();

        /// <summary>
        /// The index of the point selected on a chart.
        /// </summary>
        private int _selectedPoint = -1;

        /// <summary>
        /// RowIndex: the index of the parameter to use as a row parameter fot the cobweb
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Exposure = ExposureLevel.Public)]
        public int RowIndex;
        /// <summary>
        /// ColumnIndex: the index of the parameter to use as a column parameter for the cobweb
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Exposure = ExposureLevel.Public)]
        public int ColumnIndex;

        /// <summary>
        /// The X and Y-axis parameter (link)
        /// </summary>
        [Spec(Exposure = ExposureLevel.None, Access = SpecAccess.ReadWrite)]
        public Dictionary<ChartAxes, DataReference> Axes;

        /// <summary>
        /// The chart x-axis (graphical)
        /// </summary>
        [Spec(Exposure = ExposureLevel.Report)]
        public DataReference XAxis;

        /// <summary>
        /// The chart y-axis (graphical)
        /// </summary>
        [Spec(Exposure = ExposureLevel.Report)]
        public DataReference YAxis;

        /// <summary>
        /// The chart data source
        /// </summary>
        [Spec(Exposure = ExposureLevel.Report)]
        public List<DataReference> Samples_DataVariables;

        /// <summary>
        /// The linear trend line data source
        /// </summary>
        [Spec(Exposure = ExposureLevel.Report)]
        public List<DataReference> TrendLine_DataVariables;

        /// <summary>
        /// The Linear trend line 
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)]
        public DataReference LinearTrendLine_Variable;

        /// <summary>
        /// The coefficient of determination of the linear trend line
        /// </summary>
        [Spec(Exposure = ExposureLevel.Report)]
        public double R2LinearTrendLine;

        /// <summary>
        /// The quadratic trend line data source
        /// </summary>
        [Spec(Exposure = ExposureLevel.Report)]
        public List<DataReference> QuadraticTrendLine_DataVariables;

        /// <summary>
        /// The quadratic trend line 
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)]
        public DataReference QuadraticTrendLine_Variable;

        /// <summary>
        /// The coefficient of determination of the quadratic trend line
        /// </summary>
        [Spec(Exposure = ExposureLevel.Report)]
        public double R2QuadraticTrendLine;

        /// <summary>
        /// The samples variable
        /// </summary>
        [Spec(Exposure = ExposureLevel.Report)]
        public DataReference Samples_Variable;

        /// <summary>
        /// The coefficients of the linear trend line equation
        /// </summary>
        [Spec(Exposure = ExposureLevel.Report)]
        public List<double> LinearCoefficients;

        /// <summary>
        /// The coefficients of the quadratic trend line equation
        /// </summary>
        [Spec(Exposure = ExposureLevel.Report)]
        public List<double> QuadraticCoefficients;
        #endregion

        #region Constructor

        /// <summary>
        /// Runs once per type, so every chart instance shares the same localized strings.
        /// </summary>
        static CorrelationScatterChartDataObject()
        {
            _strLinearTrendLineR2 = Message.Format("Linear");
            _strQuadraticTrendLineR2 = Message.Format("Quadratic");

            _strTrendLines = Message.Format("Trend Lines");
            _strLinearTrendLine = Message.Format("Linear Trend Line");
            _strQuadraticTrendLine = Message.Format("Quadratic Trend Line");
        }

        /// <summary>
        /// Constructor to create or duplicate an entity of this type.  Derived classes should supply a similar constructor.
        /// </summary>
        /// <param name="name">The name of the new object.</param>
        /// <param name="owningContainer">The container in which the new object will reside.</param>
        public CorrelationScatterChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // Both axes accept input or output parameters, so any pairing can be plotted. The Axes
            // dictionary starts empty and is filled by Create or DuplicateProperties.
            SupportAxes = true;
            Axes = new Dictionary<ChartAxes, DataReference>(2);
            AxesRestrictions.Add(ChartAxes.XAxis, enumAxisRestrictions.CanBeInputParameter | enumAxisRestrictions.CanBeOutputParameter);
            AxesRestrictions.Add(ChartAxes.YAxis, enumAxisRestrictions.CanBeInputParameter | enumAxisRestrictions.CanBeOutputParameter);
        }

        #endregion

        #region IDataObject Members

        /// <summary>
        /// Builds the chart and its data variables but leaves them without values; the values
        /// arrive only when Update runs. The model must bind to a meta-model.
        /// </summary>
        public override void Create(IFullContext context, DataReference model)

        {
            base.Create(context, model);

            // The cast result is used below without a null check, so this object has to live in an
            // evaluation container.
            var container = this.Container as EvaluationContainer;

            // determine the parameters requested
            var metaModel = context.Project.Bind<IDXMetaModel>(model);

            // Default axes. If the parameter set has no input or no output parameter, that axis
            // reference stays null and its label empty, and Update then returns early until an
            // axis is assigned.
            var xParamRef = default(DataReference);
            var yParamRef = default(DataReference);
            string xparam = string.Empty, yparam = string.Empty;

            // The parameter set is read under the shared add-in lock, as in every other method
            // here that walks it.
            lock (Addin.Locker)
            {
                var paramSetHelper = new DXParameterSetHelper();
                paramSetHelper.ParameterSet = metaModel.ParameterSet;
                var refParam = paramSetHelper.First(enumParameterType.dpsInputPara);
                if (refParam != null)
                {
                    xParamRef = container.GetParameterDataReference(context, refParam.ID);
                    var datObj = context.Project.TryBind<DXParameterDataObject>(xParamRef);
                    xparam = datObj.GetDisplayName(DisplayParameterFullName);
                }

                refParam = paramSetHelper.First(enumParameterType.dpsOutputPara);
                if (refParam != null)
                {
                    yParamRef = container.GetParameterDataReference(context, refParam.ID);
                    var datObj = context.Project.TryBind<DXParameterDataObject>(yParamRef);
                    yparam = datObj.GetDisplayName(DisplayParameterFullName);
                }
            }

            // Initial title; Update rewrites it from the current axis labels.
            _title = Message.Format("Correlation between {0} and {1}", xparam, yparam);

            // Every chart and variable name here derives from this object's base name; for
            // example, a base name "Corr1" gives "Corr1_Chart_Samples_DataVariable".
            var htmlBaseName = this.GetDataIdentifier().BaseName;
            var baseName = htmlBaseName + "_Chart";

            var scatterVar = "_Samples_DataVariable";
            var trendTop2Var = "_LinearTrendLine_DataVariable";
            var trendTop3Var = "_QuadraticTrendLine_DataVariable";
            var samplesPtsName = baseName + scatterVar;
            var trendTop2PtsName = baseName + trendTop2Var;
            var trendTop3PtsName = baseName + trendTop3Var;

            // The XY chart is created synchronously because its XAxis and YAxis references are
            // read right after.
            Chart = CreateXYChart.InvokeAndWait(
                    context,
                    baseName,   // IM Name,
                    _title,
                    xparam, // Label,
                    yparam, // Y Axis Label,
                    null);  // dataRef

            // Stores the default parameter pair that Update uses to locate the table columns.
            Axes[ChartAxes.XAxis] = xParamRef;
            Axes[ChartAxes.YAxis] = yParamRef;

            // The graphical axis objects are kept so that Update can relabel them and ExportData
            // can read their labels.
            using (context.ContainerReadLock(Chart.Container))
            {
                this.XAxis = (DataReference)context.Project.GetProperty(Chart, "XAxis");
                this.YAxis = (DataReference)context.Project.GetProperty(Chart, "YAxis");
            }
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                // Two passes create, for each series, an X variable at index 0 and a Y variable at
                // index 1; both variables of a pair get the same name.
                for (var i = 0; i < 2; ++i)
                {
                    // sample points.
                    var varData = new VariableDataObjectDouble(samplesPtsName, container);
                    this.Samples_DataVariables.Add(varData.GetDataReference());

                    // linear trend lines
                    varData = new VariableDataObjectDouble(trendTop2PtsName, container);
                    this.TrendLine_DataVariables.Add(varData.GetDataReference());

                    // quadratic trend lines
                    varData = new VariableDataObjectDouble(trendTop3PtsName, container);
                    this.QuadraticTrendLine_DataVariables.Add(varData.GetDataReference());
                }
            }

            // The sample series is added synchronously. Its reference is what
            // ProvidesMouseOverFeedback, GetCurrentChartPointQualifier and SetSingleSelectedPoint
            // compare against.
            this.Samples_Variable = AddVariableXYToChart.InvokeAndWait(context, Chart, this.Samples_DataVariables[0], this.Samples_DataVariables[1], Message.Format("Samples"), VariableBase.VariableStyle.Dash);

            // Samples are drawn as dark blue circles of size 5 with no connecting line.
            var properties = new Dictionary<string, object>(4)
            {
                { "LineColors", new[] { Palette.DarkBlue } },
                { "LineStyle", RenderStyle.LineStyles.None },
                { "DotStyle", RenderStyle.DotStyles.Circle },
                { "SymbolSize", 5 }
            };

            var xyVar = context.Project.Bind<VariableXY>(this.Samples_Variable);

            // Style writes need the write lock of the container that owns the variable.
            using (context.ContainerWriteLock(this.Samples_Variable.Container))
            {
                var renderStyle = context.Project.Bind<RenderStyle>(xyVar.Style);
                renderStyle.SetProperties(properties);
            }

            // The linear trend series is requested asynchronously, and the style dictionary is
            // refilled while the request runs; Get waits for the result.
            var taskCommand2Trend = AddVariableXYToChart.InvokeAsync(
                context,
                Chart,
                this.TrendLine_DataVariables[0],
                this.TrendLine_DataVariables[1],
                _strLinearTrendLine, VariableBase.VariableStyle.Dash);

            // Reuses the dictionary for the linear trend: an orange-red line of width 2 with no
            // fill.
            properties.Clear();
            properties.Add("FillStyle", RenderStyle.FillStyles.None);
            properties.Add("LineColors", new[] { Palette.OrangeRed });
            properties.Add("LineWidth", 2);

            this.LinearTrendLine_Variable = taskCommand2Trend.Get();
            // Trend lines start enabled. SetVariableEnabled also mirrors the flag onto the
            // variable's Enabled property, which ExportData checks.
            this.SetVariableEnabled(context, this.LinearTrendLine_Variable, true);

            xyVar = context.Project.Bind<VariableXY>(this.LinearTrendLine_Variable);

            using (context.ContainerWriteLock(this.LinearTrendLine_Variable.Container))
            {
                var renderStyle = context.Project.Bind<RenderStyle>(xyVar.Style);
                renderStyle.SetProperties(properties);
            }

            // Same pattern for the quadratic trend, drawn dark blue at width 2.
            var taskCommand3Trend = AddVariableXYToChart.InvokeAsync(
                context,
                Chart,
                this.QuadraticTrendLine_DataVariables[0],
                this.QuadraticTrendLine_DataVariables[1],
                _strQuadraticTrendLine, VariableBase.VariableStyle.Dash);

            properties.Clear();
            properties.Add("FillStyle", RenderStyle.FillStyles.None);
            properties.Add("LineColors", new[] { Palette.DarkBlue });
            properties.Add("LineWidth", 2);

            this.QuadraticTrendLine_Variable = taskCommand3Trend.Get();
            this.SetVariableEnabled(context, this.QuadraticTrendLine_Variable, true);

            xyVar = context.Project.Bind<VariableXY>(this.QuadraticTrendLine_Variable);

            using (context.ContainerWriteLock(this.QuadraticTrendLine_Variable.Container))
            {
                var renderStyle = context.Project.Bind<RenderStyle>(xyVar.Style);
                renderStyle.SetProperties(properties);
            }
        }

        /// <summary>
        /// Recomputes the plotted data and the fits only when the evaluator holds this model's
        /// data, the meta-model is solved, both axes are set and the object is out of date. Every
        /// early return leaves IsUpToDate as it was. Any exception marks the object out of date
        /// with error and is rethrown.
        /// </summary>
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            try
            {
                base.Update(context, modifiedProperties);

                //check if the data exists in the Evaluator.
                var evaluationData = Addin.GetEvaluationObject(context, this.Model, "ChartEvaluation");
                // No evaluation object means there is nothing to plot yet.
                if (evaluationData == null)
                    return;

                //check if the data is valid in the Evaluator.
                var metaModel = context.Project.Bind<IDXMetaModel>(evaluationData.Model);
                // Only a valid or implicitly valid solve is plotted; under any other status the
                // chart keeps its previous data.
                if (metaModel.SolveStatus != enumMMSolveStatus.statusImplicitValid &&
                    metaModel.SolveStatus != enumMMSolveStatus.statusValid)
                    return;

                // An axis change invalidates the current plot, even if the base update left the
                // object up to date.
                if (modifiedProperties != null && modifiedProperties.Contains("Axes"))
                {
                    this.IsUpToDate = false;
                }

                if (this.IsUpToDate)
                {
                    return;
                }

                // A null axis entry stops the update before any table column is looked up.
                if (this.Axes == null || this.Axes[ChartAxes.XAxis] == null || this.Axes[ChartAxes.YAxis] == null)
                {
                    return;
                }

                // Reset so that the skip list matches the table read below; ListDPsToignore then
                // sees a non-null list and does not rebuild it.
                this._dpsToIgnore = new List<int>();

                var container = this.Container as EvaluationContainer;

                // The design-points table supplies one row per sample and one column per
                // parameter.
                var samples = Addin.GetParametricTable(context, evaluationData.Model, "DesignPoints", container);
                if (samples == null)
                {
                    return;
                }

                //determine the vertical and horizontal axis
                IDXDataTable table = context.Project.TryBind<IDXDataTable>(samples);
                lock (Addin.Locker)
                {
                    if (table == null || table.DimCol == 0 || table.DimRow == 0)
                    {
                        return;
                    }
                }
                // The bounds start at opposite extremes so that the first valid sample sets both
                // of them.
                double xMin = double.MaxValue;
                double xMax = double.MinValue;

                int indexOfXparam = -1;
                int indexOfYparam = -1;
                string xAxisLabel, yAxisLabel;
                List<double> valuesX, valuesY;

                lock (Addin.Locker)
                {
                    var parameterSet = metaModel.ParameterSet;
                    var paramSetHelper = new DXParameterSetHelper();
                    paramSetHelper.ParameterSet = parameterSet;
                    int nbParams = 0;
                    // Each axis's column index is its position when walking the parameter set from
                    // the first input parameter, and the walk stops once both are found. For
                    // example, X at position 0 and Y at position 3 give indexOfXparam 0 and
                    // indexOfYparam 3.
                    var parameter = paramSetHelper.First(enumParameterType.dpsInputPara);
                    while (parameter != null)
                    {
                        var paramRef = container.GetParameterDataReference(context, parameter.ID);
                        if (paramRef == this.Axes[ChartAxes.XAxis])
                            indexOfXparam = nbParams;
                        if (paramRef == this.Axes[ChartAxes.YAxis])
                            indexOfYparam = nbParams;

                        if (indexOfXparam != -1 && indexOfYparam != -1)
                            break;

                        parameter = paramSetHelper.Next();
                        nbParams += 1;
                    }


                    // Axis labels come from the parameters' display names and honour the full-name
                    // display setting.
                    var xParamDatObj = context.Project.TryBind<DXParameterDataObject>(this.Axes[ChartAxes.XAxis]);
                    var yParamDatObj = context.Project.TryBind<DXParameterDataObject>(this.Axes[ChartAxes.YAxis]);
                    xAxisLabel = xParamDatObj.GetDisplayName(DisplayParameterFullName);
                    yAxisLabel = yParamDatObj.GetDisplayName(DisplayParameterFullName);

                    var nbSamples = table.DimRow;
                    valuesX = new List<double>(nbSamples);
                    valuesY = new List<double>(nbSamples);

                    // Rows with a null X or Y are skipped and their indices recorded, so plotted
                    // point n need not be table row n. For 5 rows where row 1 has no Y, valuesX
                    // holds rows 0, 2, 3 and 4, and the skip list holds 1.
                    for (var k = 0; k < nbSamples; ++k)
                    {
                        var xval = table[k, indexOfXparam];
                        var yval = table[k, indexOfYparam];
                        if ((xval == null) || (yval == null))
                        {
                            this._dpsToIgnore.Add(k);
                            continue;
                        }
                        valuesX.Add((double)xval);
                        valuesY.Add((double)yval);
                        // Only the X bounds are tracked, because both trend lines are drawn across
                        // the X range.
                        xMax = Math.Max((double)xval, xMax);
                        xMin = Math.Min((double)xval, xMin);
                    }
                }
                // A zero-width X range is widened by one unit on each side; for example, all X
                // equal to 5 gives 4 to 6, so the trend segment and the quadratic sampling still
                // span a range.
                if (xMin.Equals(xMax))
                {
                    xMin = xMin - 1.0;
                    xMax = xMax + 1.0;
                }
                //update chart title
                this._title = Message.Format("Correlation between {0} and {1}", xAxisLabel, yAxisLabel);



                //evaluate fit
                var evaluateFitObj = new EvaluationObject();
                // Requests trend-line statistics from the meta-model as a 3D matrix. An Unknown
                // return type afterwards means no fit is available, and the chart keeps its old
                // data.
                evaluateFitObj.ReturnType = enumEvaluatorReturnType.dreMatrix3D;
                evaluateFitObj.EvaluationType = enumEvaluatorAddlFlag.dpsStatisticsTrendLines;
                lock (Addin.Locker)
                {
                    metaModel.Evaluate(evaluateFitObj);
                }
                if (evaluateFitObj.ReturnType == enumEvaluatorReturnType.Unknown)
                {
                    return;
                }

                //get all the values needed.
                var matrix = evaluateFitObj.Matrix3DObject;
                var trendXValues = new List<double>(2);
                var trendYValues = new List<double>(2);

                // The matrix is indexed from 1, so parameter positions are shifted by one. Layer 1
                // holds the slope, layer 2 the intercept and layer 3 the linear R2, all in data
                // units.
                double B0 = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 1];
                double B1 = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 2];
                this.R2LinearTrendLine = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 3];
                this.LinearCoefficients = new List<double> { B0, B1 };

                // The linear trend is drawn as a two-point segment. For example, slope 2 and
                // intercept 1 over X from 0 to 10 give the points (0, 1) and (10, 21).
                trendXValues.Add(xMin);
                trendYValues.Add(xMin * B0 + B1);

                trendXValues.Add(xMax);
                trendYValues.Add(xMax * B0 + B1);

                //Qualifiers
                this._variableQualifiers.Clear();
                // Migrate runs before the qualifiers are built, so older charts get their sample,
                // linear and quadratic variable references, and the quadratic series is created if
                // missing, before those references are used.
                Migrate(context);

                // The qualifier's text is the unit-converted equation with its R2, grouped under
                // the trend-lines heading.
                string equationString = this.BuildLinearEquationString(context);
                var linearR2Qualifier = new VariableQualifier(
                    this.LinearTrendLine_Variable,
                    equationString,
                    _strLinearTrendLineR2)
                {
                    PropertyGroup = _strTrendLines
                };

                this._variableQualifiers.Add(linearR2Qualifier);

                //Quadratic Trend
                double stepSize = (xMax - xMin) / 29;
                // Layers 4 to 11 describe the quadratic fit. a and b map X to a scaled variable;
                // c, d and e are the constant, linear and square terms in that variable; f and g
                // map the result back to Y; layer 11 holds the quadratic R2.
                var a = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 4];
                var b = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 5];
                var c = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 6];
                var d = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 7];
                var e = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 8];
                var f = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 9];
                var g = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 10];
                this.R2QuadraticTrendLine = matrix.Value[indexOfXparam + 1, indexOfYparam + 1, 11];

                // The quadratic is sampled at 30 points, in 29 equal steps from xMin to xMax
                // inclusive; for X from 0 to 29 the step is 1 and the points are 0, 1, …, 29.
                var trendQuadraticXValues = new List<double>(30);
                var trendQuadraticYValues = new List<double>(30);
                for (var i = 0; i < 30; i++)
                {
                    double xval = xMin + i * stepSize;
                    double inva = xval * a + b;
                    double yval = e * inva * inva + d * inva + c;
                    // Maps the value back to Y. For example, a=1, b=0, c=0, d=0, e=1, f=2, g=0 and
                    // x=3 give inva 3, yval 9 and a plotted value of 4.5.
                    double invY = (yval - g) / f;
                    trendQuadraticXValues.Add(xval);
                    trendQuadraticYValues.Add(invY);
                }
                //coefficients
                double quad = e * a * a / f;
                double lin = (2 * e * a * b + d * a) / f;
                double cnst = (e * b * b + d * b + c - g) / f;
                this.QuadraticCoefficients = new List<double> { quad, lin, cnst };

                // Has to run after QuadraticCoefficients is set, because the string is built from
                // it.
                string quadraticEquationString = this.BuildQuadraticEquationString(context);
                var quadraticR2Qualifier = new VariableQualifier(
                    this.QuadraticTrendLine_Variable,
                    quadraticEquationString,
                    _strQuadraticTrendLineR2)
                {
                    PropertyGroup = _strTrendLines
                };
                this._variableQualifiers.Add(quadraticR2Qualifier);

                var xParam = context.Project.TryBind<DXParameterDataObject>(this.Axes[ChartAxes.XAxis]);
                var yParam = context.Project.TryBind<DXParameterDataObject>(this.Axes[ChartAxes.YAxis]);

                // Writes the six series under the write lock of this object's container. Each
                // series is tagged with its axis parameter's quantity and data units.
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    var propertyDictionary = new Dictionary<string, object>(3);

                    propertyDictionary.Add("VariableData", valuesX);
                    propertyDictionary.Add("Quantity", xParam.QuantityName);
                    propertyDictionary.Add("Units", xParam.DataUnits);
                    context.Project.SetProperties(this.Samples_DataVariables[0], propertyDictionary);

                    propertyDictionary.Clear();
                    propertyDictionary.Add("VariableData", valuesY);
                    propertyDictionary.Add("Quantity", yParam.QuantityName);
                    propertyDictionary.Add("Units", yParam.DataUnits);
                    context.Project.SetProperties(this.Samples_DataVariables[1], propertyDictionary);

                    propertyDictionary.Clear();
                    propertyDictionary.Add("VariableData", trendXValues);
                    propertyDictionary.Add("Quantity", xParam.QuantityName);
                    propertyDictionary.Add("Units", xParam.DataUnits);
                    context.Project.SetProperties(this.TrendLine_DataVariables[0], propertyDictionary);

                    propertyDictionary.Clear();
                    propertyDictionary.Add("VariableData", trendYValues);
                    propertyDictionary.Add("Quantity", yParam.QuantityName);
                    propertyDictionary.Add("Units", yParam.DataUnits);
                    context.Project.SetProperties(this.TrendLine_DataVariables[1], propertyDictionary);

                    propertyDictionary.Clear();
                    propertyDictionary.Add("VariableData", trendQuadraticXValues);
                    propertyDictionary.Add("Quantity", xParam.QuantityName);
                    propertyDictionary.Add("Units", xParam.DataUnits);
                    context.Project.SetProperties(this.QuadraticTrendLine_DataVariables[0], propertyDictionary);

                    propertyDictionary.Clear();
                    propertyDictionary.Add("VariableData", trendQuadraticYValues);
                    propertyDictionary.Add("Quantity", yParam.QuantityName);
                    propertyDictionary.Add("Units", yParam.DataUnits);
                    context.Project.SetProperties(this.QuadraticTrendLine_DataVariables[1], propertyDictionary);
                }

                // Axis labels and the title belong to the chart's own container, hence a separate
                // lock.
                using (context.ContainerWriteLock(this.Chart.Container))
                {
                    context.Project.SetProperty(this.XAxis, "Label", xAxisLabel);
                    context.Project.SetProperty(this.YAxis, "Label", yAxisLabel);
                    context.Project.SetProperty(this.Chart, "Title", this._title);
                }

                // The legend text shows each trend name followed by its equation.
                var xyVar = context.Project.Bind<VariableXY>(this.LinearTrendLine_Variable);
                xyVar.DisplayText = _strLinearTrendLine + ": " + equationString;

                xyVar = context.Project.Bind<VariableXY>(this.QuadraticTrendLine_Variable);
                xyVar.DisplayText = _strQuadraticTrendLine + ": " + quadraticEquationString;

                // The object is marked up to date only after every write has succeeded.
                this.IsUpToDate = true;

            }
            catch (Exception e)
            {
                // Records the failure on the object, so it carries an error state, while the
                // exception still reaches the caller.
                this.SetErrorState(UpdatableEntityState.OutOfDateWithError, e);
                TraceWriter.WriteLine(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Called when the chart is about to be deleted; returns the related data objects so that they can be deleted as well.
        /// </summary>
        /// <param name="context">The context to delete in.</param>
        /// <returns>The data objects to delete along with the chart.</returns>
        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            // The qualifiers refer to trend variables that are being removed, so they are dropped
            // first.
            this._variableQualifiers.Clear();
            // The returned list combines the base's objects with every series data variable so
            // that they are deleted together. The lists are then set to null, so a later call
            // skips them.
            var result = new List<DataObject>(base.Delete(context));
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                if (this.Samples_DataVariables != null)
                {
                    // References that bind to nothing are filtered out rather than returned as
                    // null.
                    result.AddRange(this.Samples_DataVariables.Select(dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef)).Where(datavar => datavar != null));
                    this.Samples_DataVariables.Clear();
                    this.Samples_DataVariables = null;
                }

                if (this.TrendLine_DataVariables != null)
                {
                    result.AddRange(this.TrendLine_DataVariables.Select(dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef)).Where(datavar => datavar != null));
                    this.TrendLine_DataVariables.Clear();
                    this.TrendLine_DataVariables = null;
                }

                if (this.QuadraticTrendLine_DataVariables != null)
                {
                    result.AddRange(this.QuadraticTrendLine_DataVariables.Select(dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef)).Where(datavar => datavar != null));
                    this.QuadraticTrendLine_DataVariables.Clear();
                    this.QuadraticTrendLine_DataVariables = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the axes and the trend lines' enabled states from another chart of this type onto
        /// this already-created chart; the graphics axis settings are copied last.
        /// </summary>
        public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
        {
            base.DuplicateProperties(context, sourceChart);

            Dictionary<ChartAxes, DataReference> sourceAxes;
            Dictionary<DataReference, bool> variableIsEnabled;

            using (context.ContainerReadLock(sourceChart.Container))
            {
                sourceAxes = (Dictionary<ChartAxes, DataReference>)context.Project.GetProperty(sourceChart, "Axes");
                variableIsEnabled = (Dictionary<DataReference, bool>)context.Project.GetProperty(sourceChart, "VariableIsEnabled");
            }
            // Within the same container the parameter references are used as they are. Otherwise
            // each one is looked up by name in this chart's model, and a null source axis stays
            // null.
            if (sourceChart.Container == this.Container.ContainerReference)
            {
                foreach (var item in sourceAxes)
                {
                    this.Axes[item.Key] = item.Value;
                }
            }
            else
            {
                foreach (var item in sourceAxes)
                {
                    DataReference parameterRef = null;
                    if (item.Value != null)
                        parameterRef = GetDXParameterQuery.InvokeAndWait(context, this.Model, item.Value.Name);
                    this.Axes[item.Key] = parameterRef;
                }
            }

            // The source chart's trend variables are the keys of its enabled map, so they are read
            // first and their states applied to this chart's matching variables. A variable absent
            // from the map keeps its current state.
            if (variableIsEnabled != null)
            {
                DataReference linearTrendLine, quadraticTrendLine;
                using (context.ContainerReadLock(sourceChart.Container))
                {
                    linearTrendLine = (DataReference)context.Project.GetProperty(sourceChart, "LinearTrendLine_Variable");
                    quadraticTrendLine = (DataReference)context.Project.GetProperty(sourceChart, "QuadraticTrendLine_Variable");
                }
                bool isEnabled;
                if (variableIsEnabled.TryGetValue(linearTrendLine, out isEnabled))
                {
                    SetVariableEnabled(context, LinearTrendLine_Variable, isEnabled);
                }

                if (variableIsEnabled.TryGetValue(quadraticTrendLine, out isEnabled))
                {
                    SetVariableEnabled(context, QuadraticTrendLine_Variable, isEnabled);
                }
            }
            DuplicateGraphicsAxesProperties(context, sourceChart, new[] { "XAxis", "YAxis" });
        }

        #endregion

        #region IDataModelAccess Members

        public override IEnumerable<VariableQualifier> GetVariableQualifiers()
        {
            return this._variableQualifiers;
        }

        /// <summary>
        /// Delegates to the base and, only when the base accepts the change, also writes Enabled on
        /// the variable itself; ExportData reads that property to decide whether to export each
        /// trend line.
        /// </summary>
        public override bool SetVariableEnabled(IFullContext context, DataReference variable, bool isEnabled)
        {
            var result = base.SetVariableEnabled(context, variable, isEnabled);
            if (result)
            {
                using (context.ContainerWriteLock(variable.Container))
                {
                    context.Project.SetProperty(variable, "Enabled", isEnabled);
                }
            }
            return result;
        }

        #endregion

        #region IAugmentedPropertyAccess Members

        /// <summary>
        /// After persisted data is loaded, Update has not yet run, so the qualifiers are rebuilt
        /// from the stored R2 values. A trend variable that was never set gets no qualifier.
        /// </summary>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
            this._variableQualifiers.Clear();

            if (this.LinearTrendLine_Variable != null)
            {
                VariableQualifier qualif = new VariableQualifier(
                    this.LinearTrendLine_Variable,
                    this.R2LinearTrendLine,
                    _strLinearTrendLineR2)
                {
                    PropertyGroup = _strTrendLines
                };

                this._variableQualifiers.Add(qualif);
            }

            if (this.QuadraticTrendLine_Variable != null)
            {
                VariableQualifier qualif = new VariableQualifier(
                    this.QuadraticTrendLine_Variable,
                    this.R2QuadraticTrendLine,
                    _strQuadraticTrendLineR2)
                {
                    PropertyGroup = _strTrendLines
                };

                this._variableQualifiers.Add(qualif);
            }
        }

        #endregion

        #region IExportableAccess Members

        /// <summary>
        /// Export rows, in order: the chart title, a points header, the axis labels with units, the
        /// parameter IDs, then one row per plotted sample. Each enabled trend line follows after a
        /// null separator, with its legend text, its coefficients when present, the parameter ID
        /// row again and its own points.
        /// </summary>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            var exportable = new List<LineFields>();
            var linefields = new LineFields();
            // Header row holding only the chart title.
            var head = new CommentedLineFields(1);

            string title, yLabel;
            using (context.ContainerReadLock(this.Chart.Container))
            {
                head.Add((string)context.Project.GetProperty(this.Chart, "Title"));
                title = (string)context.Project.GetProperty(this.XAxis, "Label");
                yLabel = (string)context.Project.GetProperty(this.YAxis, "Label");
            }
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                var getProperty = context.Project.GetProperties(this.Samples_DataVariables[0]);
                var xpts = (List<double>)getProperty["VariableData"];
                var xUnits = (string)getProperty["Units"];
                getProperty = context.Project.GetProperties(this.Samples_DataVariables[1]);
                var ypts = (List<double>)getProperty["VariableData"];
                var yUnits = (string)getProperty["Units"];
                var fdpheader = new CommentedLineFields(Message.Format("Correlation Scatter Points"));
                // Units are appended in brackets; for example, a label "Length" with units "mm"
                // becomes "Length (mm)".
                if (!string.IsNullOrEmpty(xUnits))
                    title += " (" + xUnits + ")";
                if (!string.IsNullOrEmpty(yUnits))
                    yLabel += " (" + yUnits + ")";
                var linefieldst = new CommentedLineFields();
                linefieldst.Add(title);
                linefieldst.Add(yLabel);

                var dxparamrow = context.Project.TryBind<DXParameterDataObject>(this.Axes[ChartAxes.XAxis]);
                var dxparamcol = context.Project.TryBind<DXParameterDataObject>(this.Axes[ChartAxes.YAxis]);
                // Parameter identifier row, repeated after each trend line's header.
                linefields.Add(dxparamrow.IMID);
                linefields.Add(dxparamcol.IMID);

                //Add the header exportable
                exportable.Add(head); //Chart title
                exportable.Add(fdpheader); //Points header
                exportable.Add(linefieldst); //Axes
                exportable.Add(linefields); //parameters

                // Pairs the X and Y lists by position; Update filled both lists in step, so they
                // have equal length.
                exportable.AddRange(xpts.Select((t, i) => new LineFields { t, ypts[i] }));

                var trendLine = context.Project.Bind<VariableXY>(this.LinearTrendLine_Variable);
                if (trendLine.Enabled)
                {
                    var linfields = new CommentedLineFields(3);
                    // The coefficients are exported in data units, whereas the equation in the
                    // legend text is converted to display units.
                    if (this.LinearCoefficients.Count >= 2)
                    {
                        linfields.Add(Message.Format("Coefficients:"));
                        linfields.Add(this.LinearCoefficients[0]);
                        linfields.Add(this.LinearCoefficients[1]);
                    }
                    getProperty = context.Project.GetProperties(this.TrendLine_DataVariables[0]);
                    xpts = (List<double>)getProperty["VariableData"];
                    getProperty = context.Project.GetProperties(this.TrendLine_DataVariables[1]);
                    ypts = (List<double>)getProperty["VariableData"];

                    // A null entry marks a break before the next table.
                    exportable.Add(null); // the next lines will be exported in a new table row
                    exportable.Add(new CommentedLineFields(trendLine.DisplayText));
                    if (linfields.Any())
                        exportable.Add(linfields);
                    exportable.Add(linefields);
                    exportable.AddRange(xpts.Select((t, i) => new LineFields { t, ypts[i] }));

                }

                var trendLineQuad = context.Project.Bind<VariableXY>(this.QuadraticTrendLine_Variable);
                if (trendLineQuad.Enabled)
                {
                    var linfields = new CommentedLineFields(4);
                    if (this.QuadraticCoefficients.Count >= 3)
                    {
                        linfields.Add(Message.Format("Coefficients:"));
                        linfields.Add(this.QuadraticCoefficients[0]);
                        linfields.Add(this.QuadraticCoefficients[1]);
                        linfields.Add(this.QuadraticCoefficients[2]);
                    }
                    getProperty = context.Project.GetProperties(this.QuadraticTrendLine_DataVariables[0]);
                    xpts = (List<double>)getProperty["VariableData"];
                    getProperty = context.Project.GetProperties(this.QuadraticTrendLine_DataVariables[1]);
                    ypts = (List<double>)getProperty["VariableData"];

                    exportable.Add(null); // the next lines will be exported in a new table row
                    exportable.Add(new CommentedLineFields(trendLineQuad.DisplayText));
                    if (linfields.Any())
                        exportable.Add(linfields);
                    exportable.Add(linefields);
                    exportable.AddRange(xpts.Select((t, i) => new LineFields { t, ypts[i] }));

                }
            }
            return exportable;
        }

        /// <summary>
        /// Returns the linear and quadratic legend lines, built with the same equation strings that
        /// Update uses.
        /// </summary>
        public override List<string> GetReportText(IQueryContext context)
        {
            string equationString = this.BuildLinearEquationString(context);
            if (string.IsNullOrEmpty(equationString))
            {
                return new List<string>();
            }
            string linearTrendLineText = _strLinearTrendLine + ": " + equationString;

            string quadraticTrendLineText = _strQuadraticTrendLine + ": " + BuildQuadraticEquationString(context);
            return new List<string>() { linearTrendLineText, quadraticTrendLineText };
        }

        #endregion

        #region IChartDataModelAccess Members

        /// <summary>
        /// This chart never copies values to a response point directly; it offers them through the
        /// selected chart point qualifiers.
        /// </summary>
        public bool CanCopyValuesToResponsePoint
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Whether this chart can provide rows of data to a target point of the 
        /// specified type (response, refinement, or verification), and whether
        /// that data is currently available (a point is currently selected). 
        /// </summary>
        /// <param name="type">The target point type.</param>
        /// <param name="dataCurrentlyAvailable">True if data is available for the
        /// specified point target.</param>
        /// <returns>True if this chart provides data to the specified target point
        /// type.</returns>
        public bool CanProvideSelectedData(enumPointTypes type, out bool dataCurrentlyAvailable)
        {
            // Refinement, response, verification and unknown targets are supported. Data counts as
            // available only after SetSingleSelectedPoint has stored an index.
            if (type == enumPointTypes.RefinementPoint ||
                type == enumPointTypes.ResponsePoint ||
                type == enumPointTypes.VerificationPoint ||
                type == enumPointTypes.Unknown)
            {
                // data is available when we've selected a point (responding to a single
                // click on a chart).
                dataCurrentlyAvailable = (_selectedPoint != -1);
                return true;
            }
            else
            {
                dataCurrentlyAvailable = false;
                return false;
            }
        }

        /// <summary>
        /// Whether this chart provides mouse-over feedback, i.e., as the mouse
        /// is positioned over the display of a chart datum, a tool tip-like feedback
        /// will appear, providing info about the point itself.  This routine allows
        /// the view to determine this capability.
        /// </summary>
        /// <param name="entity">The chart entity.</param>
        /// <returns>True if this chart provides mouse-over feedback for this entity.</returns>
        public bool ProvidesMouseOverFeedback(DataReference entity)
        {
            // Only the sample series gives mouse-over feedback; the trend lines do not.
            return entity == Samples_Variable;
        }

        /// <summary>
        /// This method allows the view that displays this chart to determine 
        /// what point (by index), that qualifies it, is the current point, i.e.
        /// the one that dominates.  As of this code, this routine is used to 
        /// implement mouse-over feedback, whereby the point under the mouse 
        /// (qualified by the IQualifier parameter) is determined to be the 
        /// dominant chart feature -- then that index is passed in to obtain 
        /// the specific qualifier info for that point.  
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <param name="entity">The data reference to the chart's variable.</param>
        /// <param name="qualifier">The picking qualifier, to be cast into
        /// a ChartQualifier object, so the mousedown point can be determined.
        /// </param>
        /// <returns>A ChartPointQualifierInfo object instance representing the qualifier
        /// at the current mouse-over point.</returns>
        public ChartPointQualifier GetCurrentChartPointQualifier(
            IQueryContext context,
            DataReference entity,
            Graphics.Controller.IQualifier qualifier)
        {
            // Acts only on a data point of the sample series.
            var dpQ = qualifier as Graphics.Controller.DataPointQualifier;
            if ((entity == Samples_Variable) &&
                (dpQ != null))
            {
                var pointIndex = dpQ.Index;

                var container = this.Container as EvaluationContainer;

                if (!IsUpToDate)
                {
                    // if it's not up to date, we can't rely on a correspondence
                    // of index in the table, to a point ID in the evaluated model.
                    return null;
                }

                // Reads the table again to find the row behind the hovered point.
                var samples = Addin.GetParametricTable(context, this.Model, "DesignPoints", container);
                if (samples == null)
                {
                    return null;
                }
                var samplesTable = context.Project.TryBind<IDXDataTable>(samples);
                if (samplesTable == null)
                {
                    throw new InvalidOperationException();
                }
                // The picked index counts plotted points, so it is converted to a table row,
                // stepping past skipped rows, before the row's values are read.
                var iSample = GetIdxPoint(context, samples, (int)pointIndex);
                ChartPointQualifier qualifProps = BuildQualifier(context, iSample, samplesTable);
                if (qualifProps != null)
                {
                    string modelStr;
                    using (context.ContainerReadLock(this.Model.Container))
                    {
                        modelStr = (string)context.Project.GetProperty(this.Model, "DisplayText");
                    }
                    // The sample number shown is the 1-based plotted index, not the table row; for
                    // example, index 2 shows "Sample 3".
                    qualifProps.Text = Message.Format("Created from {0} / {1} Chart, {2}", modelStr,
                    this.DisplayText, Message.Format("Sample {0}", pointIndex + 1));
                }
                return qualifProps;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Maps a plotted point index to its table row by stepping over skipped rows in ascending
        /// order. With skipped rows 1 and 3, index 0 stays 0, index 1 becomes 2 and index 2 becomes
        /// 4.
        /// </summary>
        private int GetIdxPoint(IQueryContext context, DataReference correlationSamplesTable, int pointIndex)
        {
            // Builds the skip list if Update has not already done so.
            ListDPsToignore(context, correlationSamplesTable);
            int dpNb = pointIndex;
            for (int i = 0; i < this._dpsToIgnore.Count; i++)
            {
                // Once a skipped row lies beyond the candidate row, no later entry can affect it,
                // because the list is ascending.
                if (this._dpsToIgnore[i] > dpNb)
                    break;
                dpNb++;
            }
            return dpNb;
        }

        /// <summary>
        /// Builds a qualifier holding every parameter value of one table row. It walks the
        /// parameter set from the first input parameter and reads the columns in the same order
        /// that Update uses.
        /// </summary>
        private ChartPointQualifier BuildQualifier(IQueryContext context, int iSample, IDXDataTable samples)
        {
            var chartQualifier = new ChartPointQualifier();

            using (context.ContainerReadLock(this.Model.Container))
            {
                var container = this.Container as EvaluationContainer;
                var metaModel = context.Project.Bind<IDXMetaModel>(this.Model);

                // A meta-model with a parent marks the values as coming from a response surface.
                if (metaModel.Parent != null)
                {
                    chartQualifier.ValuesOutputSource = OutputSource.ResponseSurface;
                }
                lock (Addin.Locker)
                {
                    int nbparams = samples.DimCol;

                    //navigate the parameter list
                    var parameterSet = metaModel.ParameterSet;
                    var paramSetHelper = new DXParameterSetHelper();
                    paramSetHelper.ParameterSet = parameterSet;
                    int idxParam = 0;
                    var parameter = paramSetHelper.First(enumParameterType.dpsInputPara);
                    // Stops at the table's column count even if the parameter set holds more
                    // parameters.
                    while ((parameter != null) && idxParam < nbparams)
                    {
                        var paramRef = container.GetParameterDataReference(context, parameter.ID);
                        var parameterValue = (double)samples[iSample, idxParam++];

                        var inputParameter = context.Project.TryBind<InputParameterDataObject>(paramRef);
                        if (inputParameter != null)
                        {
                            // Discrete inputs store a level index, which is turned into the
                            // level's label. Continuous inputs and all other parameters keep the
                            // number together with their data units.
                            if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                            {
                                // Discrete input parameters need to get the string respective with the value
                                chartQualifier.AddValue(paramRef, inputParameter.GetLevel((int)parameterValue));
                            }
                            else
                                chartQualifier.AddValue(paramRef, parameterValue, inputParameter.DataUnits);
                        }
                        else
                        {
                            var dataOut = context.Project.TryBind<DXParameterDataObject>(paramRef);
                            chartQualifier.AddValue(paramRef, parameterValue, dataOut.DataUnits);
                        }

                        parameter = paramSetHelper.Next();
                    }
                }


                // Also fills in the values of disabled input parameters, under the model container
                // read lock already held here.
                chartQualifier.SetDisabledInputParameterValuesNoLock(context, this.Model.Container);
            }

            return chartQualifier;
        }

        /// <summary>
        /// Determines whether the qualifier passed in is legitimate for this chart, and
        /// if so, records this point as the "selected" point, resulting in various
        /// UI activity being enabled.
        /// </summary>
        /// <param name="context">The action context.</param>
        /// <param name="entity">The data entity for this chart, used to determine what
        /// variable the mouse was clicked on.</param>
        /// <param name="qualifier">The picking qualifier parameter.</param>
        /// <returns>True if the point was recorded as the selected point.</returns>
        public bool SetSingleSelectedPoint(
            IProtectedContext context,
            DataReference entity,
            Graphics.Controller.IQualifier qualifier)
        {
            // Only a data point on the sample series can become the selected point.
            var dpQ = qualifier as Graphics.Controller.DataPointQualifier;
            if ((entity == Samples_Variable) &&
                (dpQ != null))
            {
                // Stores the plotted index; GetSelectedChartPointQualifiers converts it to a table
                // row.
                _selectedPoint = (int)dpQ.Index;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The input parameters, if any, for the data.
        /// </summary>
        /// <param name="context">The query context</param>
        /// <returns>The input parameter data references.</returns>
        public IEnumerable<DataReference> GetSelectedParameters(IQueryContext context)
        {
            // This chart reports no selected parameters, so the iterator is empty.
            yield break;
        }

        /// <summary>
        /// Clears a selected point; called after copying data to the source point.
        /// </summary>
        public void ClearSingleSelectedPoint()
        {
            _selectedPoint = -1;
        }

        /// <summary>
        /// The chart point qualifier of the selected chart point, if any.
        /// </summary>
        /// <param name="context">The query context</param>
        /// <returns>A chart point qualifier.</returns>
        public IEnumerable<ChartPointQualifier> GetSelectedChartPointQualifiers(IQueryContext context)
        {
            // Yields at most one qualifier, and none while the chart is out of date or no point is
            // selected, because the stored index would not then match the table.
            if ((this.IsUpToDate) && (_selectedPoint != -1))
            {
                var container = this.Container as EvaluationContainer;

                var samples = Addin.GetParametricTable(context, this.Model, "DesignPoints", container);
                if (samples == null)
                {
                    yield break;
                }
                var samplesTable = context.Project.TryBind<IDXDataTable>(samples);
                if (samplesTable == null)
                {
                    throw new InvalidOperationException();
                }
                // Same plotted-to-row conversion as for mouse-over.
                var dpIndex = GetIdxPoint(context, samples, _selectedPoint);
                ChartPointQualifier qualifProps = this.BuildQualifier(context, dpIndex, samplesTable);
                if (qualifProps != null)
                {
                    string modelStr;
                    using (context.ContainerReadLock(this.Model.Container))
                    {
                        modelStr = (string)context.Project.GetProperty(this.Model, "DisplayText");
                    }
                    // Unlike the mouse-over text, this text carries no sample number.
                    var qualifPropsString = Message.Format("Created from {0} / {1} Chart", modelStr, this.DisplayText);
                    qualifProps.Text = qualifPropsString;
                    yield return qualifProps;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// migrates from an earlier version when the cor. scatt charts didn't have trend lines.
        /// </summary>
        /// <param name="context">the current context</param>
        private void Migrate(IFullContext context)
        {
            // Fills in missing variable references on charts saved before some series existed. The
            // sample series is found by a name containing the localized text, and the first
            // matching XY variable wins.
            var chart = context.Project.TryBind<ChartBase>(this.Chart);
            //scatterplot
            if (this.Samples_Variable == null)
            {
                foreach (var variable in chart.Variables)
                {
                    if (variable.Type == "VariableXY" && variable.Name.Contains(Message.Format("Samples")))
                    {
                        this.Samples_Variable = variable;
                        break;
                    }
                }
            }

            // The linear series is found the same way, by a name containing the localized "Trend
            // line" text.
            if (this.LinearTrendLine_Variable == null)
            {
                foreach (var variable in chart.Variables)
                {
                    if (variable.Type == "VariableXY" && variable.Name.Contains(Message.Format("Trend line")))
                    {
                        this.LinearTrendLine_Variable = variable;
                        break;
                    }
                }
            }

            //Quadratic Trend
            if (this.QuadraticTrendLine_Variable == null)
            {
                // A missing quadratic series is created here, with its two data variables and its
                // style, as in Create.
                var container = Container as EvaluationContainer;
                var baseName = Chart.Name + "_QuadraticTrendLine_DataVariable";
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    // Creates the X (index 0) and Y (index 1) data variables of the new series.
                    for (var i = 0; i < 2; ++i)
                    {
                        // second-order trend lines
                        var varData = new VariableDataObjectDouble(baseName, container);
                        QuadraticTrendLine_DataVariables.Add(varData.GetDataReference());
                    }
                }
                var taskCommand3Trend = AddVariableXYToChart.InvokeAsync(
                    context,
                    Chart,
                    this.QuadraticTrendLine_DataVariables[0],
                    this.QuadraticTrendLine_DataVariables[1],
                    _strQuadraticTrendLine, VariableBase.VariableStyle.Dash);

                var properties = new Dictionary<string, object>(3);
                properties.Add("FillStyle", RenderStyle.FillStyles.None);
                properties.Add("LineColors", new[] { Palette.DarkBlue });
                properties.Add("LineWidth", 2);

                this.QuadraticTrendLine_Variable = taskCommand3Trend.Get();

                var xyVar = context.Project.Bind<VariableXY>(taskCommand3Trend.Get());

                using (context.ContainerWriteLock(taskCommand3Trend.Get().Container))
                {
                    var renderStyle = context.Project.Bind<RenderStyle>(xyVar.Style);
                    renderStyle.SetProperties(properties);
                }
            }
        }

        /// <summary>
        /// Formats the linear fit as "y = &lt;slope&gt;x + &lt;intercept&gt;; R2=&lt;percent&gt;%";
        /// when the intercept is negative, its minus sign comes from the number itself. Without
        /// coefficients, only the R2 part is returned.
        /// </summary>
        private string BuildLinearEquationString(IQueryContext context)
        {
            var equationString = string.Empty;
            if (this.LinearCoefficients.Count >= 2)
            {
                double a, b;
                // The properties of both axes are read under the X axis container's lock.
                using (context.ContainerReadLock(this.Axes[ChartAxes.XAxis].Container))
                {
                    var getProperty = context.Project.GetProperties(this.Axes[ChartAxes.XAxis]);
                    var xQtty = (string)getProperty["QuantityName"];
                    var xUnits = (string)getProperty["Units"];
                    var xDataUnits = (string)getProperty["DataUnits"];
                    getProperty = context.Project.GetProperties(this.Axes[ChartAxes.YAxis]);
                    var yQtty = (string)getProperty["QuantityName"];
                    var yUnits = (string)getProperty["Units"];
                    var yDataUnits = (string)getProperty["DataUnits"];

                    double mulFactorX, addFactorX;
                    // Conversion factors from data units to display units; the formulas below
                    // treat a converted value as value × mul + add.
                    UnitsManager.GetConversionFactors(xDataUnits, xUnits, xQtty, out mulFactorX, out addFactorX);
                    double mulFactorY, addFactorY;
                    UnitsManager.GetConversionFactors(yDataUnits, yUnits, yQtty, out mulFactorY, out addFactorY);

                    // Rewrites y = A·x + B in display units. For example, if converting doubles X
                    // (mulX 2, addX 0) and leaves Y unchanged, A 3 and B 4 become slope 1.5 and
                    // intercept 4.
                    a = (this.LinearCoefficients[0] * mulFactorY) / mulFactorX;
                    b = (this.LinearCoefficients[1] * mulFactorY + addFactorY) - ((this.LinearCoefficients[0] * addFactorX) * mulFactorY) / mulFactorX;
                }

                equationString = "y = ";
                equationString += Addin.GetDisplayString(a);
                equationString += "x ";
                equationString += b >= 0 ? "+ " : "";
                equationString += Addin.GetDisplayString(b);
                equationString = equationString + "; ";
            }
            equationString += "R2=";
            // R2 is shown as a percentage; for example, 0.95 prints as 95%.
            equationString = equationString + Addin.GetDisplayString(this.R2LinearTrendLine * 100) + "%";
            return equationString;
        }

        /// <summary>
        /// Same format for the quadratic: "y = &lt;a&gt;x**2 + &lt;b&gt;x + &lt;c&gt;;
        /// R2=&lt;percent&gt;%".
        /// </summary>
        private string BuildQuadraticEquationString(IQueryContext context)
        {
            var equationString = string.Empty;
            if (this.QuadraticCoefficients.Count >= 3)
            {
                double a, b, c;
                using (context.ContainerReadLock(this.Axes[ChartAxes.XAxis].Container))
                {
                    var getProperty = context.Project.GetProperties(this.Axes[ChartAxes.XAxis]);
                    var xQtty = (string)getProperty["QuantityName"];
                    var xUnits = (string)getProperty["Units"];
                    var xDataUnits = (string)getProperty["DataUnits"];
                    getProperty = context.Project.GetProperties(this.Axes[ChartAxes.YAxis]);
                    var yQtty = (string)getProperty["QuantityName"];
                    var yUnits = (string)getProperty["Units"];
                    var yDataUnits = (string)getProperty["DataUnits"];

                    double mulFactorX, addFactorX;
                    UnitsManager.GetConversionFactors(xDataUnits, xUnits, xQtty, out mulFactorX, out addFactorX);
                    double mulFactorY, addFactorY;
                    UnitsManager.GetConversionFactors(yDataUnits, yUnits, yQtty, out mulFactorY, out addFactorY);

                    //Y = A'X2 + B'X + C' 
                    var Aq = this.QuadraticCoefficients[0];
                    var Bq = this.QuadraticCoefficients[1];
                    var Cq = this.QuadraticCoefficients[2];

                    // Substitutes x = (X − addX) / mulX into y = A·x² + B·x + C, then scales y by
                    // mulY and adds addY. For example, mulX 2, addX 0, mulY 1, addY 0 with A 4, B
                    // 2, C 1 give a 1, b 1, c 1.
                    var mulFactorX2 = mulFactorX * mulFactorX;
                    a = (mulFactorY * Aq / mulFactorX2);
                    b = (Bq * mulFactorY / mulFactorX) - 2 * addFactorX * mulFactorY * Aq / mulFactorX2;
                    c = ((mulFactorY * Aq * addFactorX * addFactorX) / mulFactorX2) - (Bq * addFactorX * mulFactorY / mulFactorX) + Cq * mulFactorY + addFactorY;
                }

                equationString = "y = ";
                equationString += Addin.GetDisplayString(a);
                equationString += "x**2 ";
                equationString += b >= 0 ? "+ " : "";
                equationString += Addin.GetDisplayString(b);
                equationString += "x ";
                equationString += c >= 0 ? "+ " : "";
                equationString += Addin.GetDisplayString(c);
                equationString = equationString + "; ";
            }
            equationString += "R2=";
            equationString = equationString + Addin.GetDisplayString(this.R2QuadraticTrendLine * 100d) + "%";
            return equationString;
        }

        /// <summary>
        /// Builds the skip list the same way Update does, for when it has not been computed yet. If
        /// the table is missing or empty, the list stays empty.
        /// </summary>
        private void ListDPsToignore(IQueryContext context, DataReference correlationSamplesTable)
        {
            if (_dpsToIgnore != null)
                return;
            _dpsToIgnore = new List<int>();


            var metaModel = context.Project.Bind<IDXMetaModel>(this.Model);

            //determine the vertical and horizontal axis
            IDXDataTable table = context.Project.TryBind<IDXDataTable>(correlationSamplesTable);
            lock (Addin.Locker)
            {
                if (table == null || table.DimCol == 0 || table.DimRow == 0)
                {
                    return;
                }
            }

            var container = this.Container as EvaluationContainer;

            int indexOfXparam = -1;
            int indexOfYparam = -1;

            lock (Addin.Locker)
            {
                var parameterSet = metaModel.ParameterSet;
                var paramSetHelper = new DXParameterSetHelper();
                paramSetHelper.ParameterSet = parameterSet;
                int nbParams = 0;
                var parameter = paramSetHelper.First(enumParameterType.dpsInputPara);
                // Same column search as in Update.
                while (parameter != null)
                {
                    var paramRef = container.GetParameterDataReference(context, parameter.ID);
                    if (paramRef == this.Axes[ChartAxes.XAxis])
                        indexOfXparam = nbParams;
                    if (paramRef == this.Axes[ChartAxes.YAxis])
                        indexOfYparam = nbParams;

                    if (indexOfXparam != -1 && indexOfYparam != -1)
                        break;

                    parameter = paramSetHelper.Next();
                    nbParams += 1;
                }


                var nbSamples = table.DimRow;
                // Only the skip list is kept; no values are collected here.
                for (var k = 0; k < nbSamples; ++k)
                {
                    object xval = table[k, indexOfXparam];
                    object yval = table[k, indexOfYparam];
                    if ((xval == null) || (yval == null))
                    {
                        this._dpsToIgnore.Add(k);
                        continue;
                    }
                }
            }
        }

        #endregion
    }
}
