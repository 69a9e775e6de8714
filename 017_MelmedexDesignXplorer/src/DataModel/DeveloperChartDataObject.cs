/*
 * Implements a developer chart that draws a 3D surface of the fixed Rosenbrock test function
 * rather than metamodel data, while taking axis labels and axis natures from the first parameters
 * of the model. Create picks the parameters, builds an XYZ chart with six data variables and two
 * graphics variables, and applies initial styles. Update samples the function on a grid whose
 * density depends on each axis nature and writes the points into data variables 0–2. When an axis
 * uses manufacturable values, it also writes a second point set into variables 3–5, then restyles.
 * SetStyleFromParametersNature chooses display and style settings from the pair of axis natures.
 */
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;
using VariableBase = Melmedex.Graphics.Data.VariableBase;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Standard Rosenbrock function with a = 1 and b = 100, sampled over a fixed window; its
    /// minimum is 0 at (1, 1).
    /// </summary>
    public class RosenbrockFunction
    {
        // Initial x in [-2, 2] and y in [-1, 3]
        public double XMin { get { return -2; } }
        public double XMax { get { return 2; } }
        public double YMin { get { return -1; } }
        public double YMax { get { return 3; } }
        public double Evaluate(double x, double y)
        {
            // Example: Evaluate(0, 0) = 1, Evaluate(1, 1) = 0 and Evaluate(-2, -1) = 100 × 25 + 9
            // = 2509.
            return
                (y - x * x) * (y - x * x) * 100 +
                (1 - x) * (1 - x);
        }
    }

    /// <summary>
    /// Data Model Entity representing the Developer chart.
    /// </summary>
    [DXChart(MetaModelManager.enumChartType.Developer, IconName="DXResponseChart", IsResponsePointDependent=true)]
    [DataEntity(EntityType,
        MemberApplicabilityHandler = typeof(DeveloperChartDataObjectMemberApplicabilityHandler),
        Exposure = ExposureLevel.Internal,
        IsParameterizable = false)]
    public partial class DeveloperChartDataObject : BaseChartDataObject
    {
        /// <summary>
        /// The Axes of the chart.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Document, Access = SpecAccess.PropertyLevelP)]
        public Dictionary<ChartAxes, DataReference> Axes;

        /// <summary>
        /// The nature of the parameter shown on the X axis.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Document, Default = DevParamAxisNature.Continuous, Access = SpecAccess.GroupLevelV)]
        public DevParamAxisNature XAxisNature;

            /// <summary>
        /// The nature of the parameter shown on the Y axis.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Document, Default = DevParamAxisNature.Continuous, Access = SpecAccess.GroupLevelV)]
        public DevParamAxisNature YAxisNature;

        /// <summary>
        /// Determines whether the chart can be in 3D mode.
        /// </summary>
        [Spec(Access = SpecAccess.Readonly, Exposure = ExposureLevel.Developer)]
        public bool Is3DModeAvailable;

        #region Graphics objects
        /// <summary>
        /// The graphics variable representing the chart's data.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Developer)]
        public DataReference GraphicsVariable;

        /// <summary>
        /// The graphics variable representing the chart's manufacturable vqlues.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Developer)]
        public DataReference GraphicsVariableManuf;

        /// <summary>
        /// The graphics variable representing the chart's x-axis data.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Developer)]
        public DataReference GraphicsXAxis;

        /// <summary>
        /// The graphics variable representing the chart's y-axis data.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Developer)]
        public DataReference GraphicsYAxis;

        /// <summary>
        /// The graphics variable representing the chart's z-axis data.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Developer)]
        public DataReference GraphicsZAxis;
        #endregion

        /// <summary>
        /// A list of references to the data variables used to populate the matrix.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Developer)]
        public List<DataReference> DataVariables;

        /// <summary>
        /// The full name of the Data Model Entity.
        /// </summary>
        public new const string EntityType = "DeveloperChart";
        /// <summary>
        /// The name of this chart used, for example, in the BeDesignXplorer CLR.
        /// </summary>
        public new const string ChartTypeName = "Developer";

        /// <summary>
        /// Creates a new Developer chart, owned by the specified owning container.
        /// </summary>
        /// <param name="name">The name of the new Developer chart.</param>
        /// <param name="owningContainer">The container that owns the new Developer chart.</param>
        public DeveloperChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // Capacity 3, for the X, Y and Z entries that Create assigns.
            Axes = new Dictionary<ChartAxes, DataReference>(3);
            SupportAxes = false;
            // X and Y take input parameters and Z an output parameter, matching the parameters
            // Create places on them.
            AxesRestrictions.Add(ChartAxes.XAxis, enumAxisRestrictions.CanBeInputParameter);
            AxesRestrictions.Add(ChartAxes.YAxis, enumAxisRestrictions.CanBeInputParameter);
            AxesRestrictions.Add(ChartAxes.ZAxis, enumAxisRestrictions.CanBeOutputParameter);
            SupportEnablingInput = false;
            SupportEnablingOutput = false;
        }

        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // Any property change marks the chart out of date, so the next Update resamples and
            // restyles.
            IsUpToDate = false;
            base.HandlePropertyChanges(propertyChanges);
        }

        /// <summary>
        /// Creates and initializes the set of supporting Data Objects for this Developer chart.
        /// </summary>
        /// <param name="context">The context in which DataModel commands should be executed. Cannot be null.</param>
        /// <param name="model">The DX metamodel container.</param>
        public override void Create(IFullContext context, DataReference model)
        {
            base.Create(context, model);

            // The owner must be an EvaluationContainer: parameter references are fetched from it,
            // and the six data variables are created in it.
            EvaluationContainer owner = Container as EvaluationContainer;

            IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(model);

            ParameterManager.IParameterSetItf parameterSet = metaModel.ParameterSet;
            IDXParameterSetHelper helper = new DXParameterSetHelper { ParameterSet = parameterSet };

            ParameterManager.IParameterItf inputParamX;
            ParameterManager.IParameterItf inputParamY;
            ParameterManager.IParameterItf outputParam;

            // The helper is walked under Addin.Locker: First with the continuous filter gives X,
            // Next gives the next matching parameter for Y, and a second First with the output
            // filter gives Z.
            lock (Addin.Locker)
            {
                // We pick the first continuous parameters from the set.
                inputParamX = helper.First((int)Type.Continuous);
                inputParamY = helper.Next();
                      // Most likely to be one of the outputs
                outputParam = helper.First((int)Type.OutputParameter);
            }

            DataReference inputDataRefX;
            string inputAxisXLabel;
            // Each missing parameter gives a null axis reference and a fallback label; when X is
            // missing, XAxisNature keeps whatever value it already held.
            if (inputParamX != null)
            {
                inputDataRefX = owner.GetParameterDataReference(context, inputParamX.ID);
                InputParameterDataObject inputParamXObj = context.Project.TryBind<InputParameterDataObject>(inputDataRefX);
                // The display name becomes the X label. The nature test that follows checks
                // IsDiscrete before IsContinuousUsingLevels, so a parameter that is both counts as
                // Discrete, and only one that is neither is Continuous.
                inputAxisXLabel = inputParamXObj.GetDisplayName(DisplayParameterFullName);

                // Discrete parameter axis.
                if (inputParamXObj.IsDiscrete)
                    XAxisNature = DevParamAxisNature.Discrete;
                else if (inputParamXObj.IsContinuousUsingLevels)
                    XAxisNature = DevParamAxisNature.ManufacturableValues;
                else
                    XAxisNature = DevParamAxisNature.Continuous;
            }
            else
            {
                inputDataRefX = null;
                inputAxisXLabel = string.Empty;
            }

            DataReference inputDataRefY;
            string inputAxisYLabel;
            if (inputParamY != null)
            {
                inputDataRefY = owner.GetParameterDataReference(context, inputParamY.ID);
                InputParameterDataObject inputParamYObj = context.Project.TryBind<InputParameterDataObject>(inputDataRefY);
                inputAxisYLabel = inputParamYObj.GetDisplayName(DisplayParameterFullName);
                // Same nature rules as for X, applied to the Y parameter.
                if (inputParamYObj.IsDiscrete)
                    YAxisNature = DevParamAxisNature.Discrete;
                else if (inputParamYObj.IsContinuousUsingLevels)
                    YAxisNature = DevParamAxisNature.ManufacturableValues;
                else
                    YAxisNature = DevParamAxisNature.Continuous;
            }
            else
            {
                inputDataRefY = null;
                // A missing Y parameter is labelled "None", while a missing X or output parameter
                // gets an empty label.
                inputAxisYLabel = "None";
            }

            DataReference outputDataRef;
            string outputAxisLabel;
            if (outputParam != null)
            {
                outputDataRef = owner.GetParameterDataReference(context, outputParam.ID);
                OutputParameterDataObject outputParamObj = context.Project.TryBind<OutputParameterDataObject>(outputDataRef);
                outputAxisLabel = outputParamObj.GetDisplayName(DisplayParameterFullName);
            }
            else
            {
                outputDataRef = null;
                outputAxisLabel = string.Empty;
            }

            _title = "Developer Chart";

            Axes[ChartAxes.XAxis] = inputDataRefX;
            Axes[ChartAxes.YAxis] = inputDataRefY;
            Axes[ChartAxes.ZAxis] = outputDataRef;


            // The chart is named after EntityType, so every developer chart created here gets the
            // same chart name.
            Chart = CreateXYZChart.InvokeAndWait(context, EntityType, _title, inputAxisXLabel, inputAxisYLabel, outputAxisLabel, false, false);

            using (context.ContainerWriteLock(owner.ContainerReference))
            {
                // Six data variables, all named "Data". Indices 0–2 hold the x, y and z of the
                // surface and 3–5 those of the manufacturable point set; UpdateDataVariables and
                // UpdateDataVariablesManuf rely on this split.
                for (int i = 0; i < 6; ++i)
                {
                    VariableDataObjectDouble data = new VariableDataObjectDouble("Data", owner);  
                    DataVariables.Add(data.GetDataReference());
                }
            }

            // The surface variable uses the output label and the Surface style. The second
            // variable is added with style None, and SetStyleFromParametersNature enables it only
            // in the manufacturable-value cases.
            GraphicsVariable = AddVariableXYZToChart.InvokeAndWait(context, Chart, DataVariables[0], DataVariables[1], DataVariables[2], outputAxisLabel, VariableBase.VariableStyle.Surface);
            GraphicsVariableManuf = AddVariableXYZToChart.InvokeAndWait(context, Chart, DataVariables[3], DataVariables[4], DataVariables[5], " Manuf", VariableBase.VariableStyle.None);

            Axes[ChartAxes.ZAxis] = outputDataRef;

            using (context.ContainerReadLock(Chart.Container))
            {
                // The chart's three axis objects are kept; X and Y later get their Usability flags
                // from SetStyleFromParametersNature.
                GraphicsXAxis = (DataReference)context.Project.GetProperty(Chart, "XAxis");
                GraphicsYAxis = (DataReference)context.Project.GetProperty(Chart, "YAxis");
                GraphicsZAxis = (DataReference)context.Project.GetProperty(Chart, "ZAxis");
            }

            // Graphics variable styling.
            VariableXYZ graphicsVariable = context.Project.Bind<VariableXYZ>(GraphicsVariable);
            // Initial surface style: a five-colour line palette graded along Z, line width 2 and
            // smoothing on.
            Dictionary<string, object> setup = new Dictionary<string, object>();
            setup.Add("LineWidth", 2);
            setup.Add("LineStyle", RenderStyle.LineStyles.Normal);
            setup.Add("LineColors", new []{
                new Color(0x0000FFFF), new Color(0x00FFFFFF), new Color(0x00FF00FF), new Color(0xFFFF00FF), new Color(0xFF0000FF)
            });
            setup.Add("GradientAxis", RenderStyle.Axis.Z);
            setup.Add("Smoothing", true);
            setup.Add("BarWidth", .2f);
            setup.Add("BarOffset", .2f);
            using (context.ContainerWriteLock(GraphicsVariable.Container))
            {
                RenderStyle graphicsVariableStyle = context.Project.Bind<RenderStyle>(graphicsVariable.Style);
                graphicsVariableStyle.SetProperties(setup);
            }

            VariableXYZ graphicsVariableManuf = context.Project.Bind<VariableXYZ>(GraphicsVariableManuf);

            // The same map is cleared and reused for the manufacturable variable, which only gets
            // a Z gradient here.
            setup.Clear();
            setup.Add("GradientAxis", RenderStyle.Axis.Z);
            using (context.ContainerWriteLock(GraphicsVariable.Container))
            {
                RenderStyle graphicsVariableManufStyle = context.Project.Bind<RenderStyle>(graphicsVariableManuf.Style);
                graphicsVariableManufStyle.SetProperties(setup);
            }

            // Do something about style.
            SetStyleFromParametersNature(context, XAxisNature, YAxisNature);
        }

        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            // Update ignores the model and its parameters and always plots the Rosenbrock function
            // over its fixed window.
            base.Update(context, modifiedProperties);

            // Regenerate chart and update data
            if (IsUpToDate)
                return;


            // Three samples per discrete axis and 25 otherwise, so a continuous pair gives 625
            // points and a discrete pair gives 9.
            int xRes = XAxisNature == DevParamAxisNature.Discrete ? 3 : 25;
            int yRes = YAxisNature == DevParamAxisNature.Discrete ? 3 : 25;

            List<double> x = new List<double>(xRes * yRes);
            List<double> y = new List<double>(xRes * yRes);
            List<double> z = new List<double>(xRes * yRes);

            RosenbrockFunction func = new RosenbrockFunction();

            // Discretize the range
            double xStep = (func.XMax - func.XMin) / (xRes - 1);
            // Both windows are 4 wide, so 25 samples step by 1/6 and 3 samples step by 2, giving y
            // = -1, 1, 3. Dividing by res - 1 makes the last sample land on the upper bound, up to
            // rounding from the repeated additions below.
            double yStep = (func.YMax - func.YMin) / (yRes - 1);
            double xCurr = func.XMin;
            double yCurr;

            double resultMin = double.MaxValue;
            double resultMax = double.MinValue;

            // Points are stored x-outer, y-inner, so the first yRes entries all share x = XMin.
            for (int intX = 0; intX < xRes; intX++)
            {
                yCurr = func.YMin;
                for (int intY = 0; intY < yRes; intY++)
                {
                    double result = func.Evaluate(xCurr, yCurr);

                    x.Add(xCurr);
                    y.Add(yCurr);
                    z.Add(result);

                    if (result < resultMin)
                        resultMin = result;
                    if (result > resultMax)
                        resultMax = result;

                    yCurr += yStep;
                }

                xCurr += xStep;
            }

            // Convert the data to generic variables
            UpdateDataVariables(context, x, y, z);


            // Manufacturable values. Do not invert xRes and yRes!
            if (XAxisNature == DevParamAxisNature.ManufacturableValues ||
                YAxisNature == DevParamAxisNature.ManufacturableValues)
            {
                // A manufacturable axis uses 5 samples, while the other axis keeps 3 or 25
                // according to its nature; for example, manufacturable X with continuous Y gives 5
                // × 25 = 125 mesh points.
                xRes = XAxisNature == DevParamAxisNature.ManufacturableValues ? 5 : (XAxisNature == DevParamAxisNature.Discrete ? 3 : 25);
                yRes = YAxisNature == DevParamAxisNature.ManufacturableValues ? 5 : (YAxisNature == DevParamAxisNature.Discrete ? 3 : 25);

                x = new List<double>(xRes * yRes);
                y = new List<double>(xRes * yRes);
                z = new List<double>(xRes * yRes);

                // Discretize the range
                xStep = (func.XMax - func.XMin) / (xRes - 1);
                yStep = (func.YMax - func.YMin) / (yRes - 1);
                xCurr = func.XMin;

                // Generate mesh values
                for (int intX = 0; intX < xRes; intX++)
                {
                    // This first pass uses the same x-outer order as the main grid.
                    yCurr = func.YMin;
                    for (int intY = 0; intY < yRes; intY++)
                    {
                        double result = func.Evaluate(xCurr, yCurr);

                        x.Add(xCurr);
                        y.Add(yCurr);
                        z.Add(result);

                        yCurr += yStep;
                    }

                    xCurr += xStep;
                }

                // A second pass appends the same grid in y-outer, x-inner order, so the lists hold
                // 2 × xRes × yRes points (250 in the 5 × 25 example).
                yCurr = func.YMin;

                // Generate segment values
                for (int intY = 0; intY < yRes; intY++)
                {
                    xCurr = func.XMin;

                    for (int intX = 0; intX < xRes; intX++)
                    {
                        double result = func.Evaluate(xCurr, yCurr);

                        x.Add(xCurr);
                        y.Add(yCurr);
                        z.Add(result);

                        xCurr += xStep;
                    }

                    yCurr += yStep;
                }

                // Written only when an axis is manufacturable; otherwise variables 3–5 keep their
                // earlier data, and the styling step disables their graphics variable.
                UpdateDataVariablesManuf(context, x, y, z);
            }

            // Almost done, do some styling
            SetStyleFromParametersNature(context, XAxisNature, YAxisNature);

            // Set at the end; an exception above leaves the chart out of date, with no error state
            // recorded here.
            IsUpToDate = true;
        }

        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            // An iterator containing only yield break returns an empty sequence and never calls
            // base.Delete, so no objects are handed back for removal.
            yield break;
        }

        private void SetStyleFromParametersNature(IFullContext context, DevParamAxisNature xNature, DevParamAxisNature yNature)
        {
            // Surface is the default display; only the discrete-discrete case switches to
            // Barchart.
            VariableBase.VariableStyle variableStyle = VariableBase.VariableStyle.Surface;
            Dictionary<string, object> setup = new Dictionary<string, object>();
            Dictionary<string, object> setupManuf = new Dictionary<string, object>();
            // A Z gradient and the Bar line style are preset for the manufacturable variable but
            // applied only when a case sets manufMode.
            setupManuf.Add("GradientAxis", RenderStyle.Axis.Z);
            setupManuf.Add("LineStyle", RenderStyle.LineStyles.Bar);
            // Manufacturable values enabling flag.
            bool manufMode = false;

            // Usability is turned on only for axes whose parameter is discrete.
            bool xAxisUsability, yAxisUsability;
            xAxisUsability = yAxisUsability = false;

            Color[] continuousPalette = new[] {new Color(0x0000FFFF), new Color(0x00FFFFFF), new Color(0x00FF00FF), new Color(0xFFFF00FF), new Color(0xFF0000FF)};
            Color[] discretePalette = new[] { new Color(0x88888822) };
            Color[] interpolationPalette = new[] { Palette.DarkGray };
            // Every pairing of the three natures named here, in either order, falls into exactly
            // one branch below.
            if (xNature == DevParamAxisNature.Continuous && yNature == DevParamAxisNature.Continuous)
            {
                setup.Add("LineStyle", RenderStyle.LineStyles.Bar);
                setup.Add("LineColors", continuousPalette);
                setup.Add("FillStyle", RenderStyle.FillStyles.Bar);
                setup.Add("FillColors", continuousPalette);
            }
            else if (xNature == DevParamAxisNature.ManufacturableValues && yNature == DevParamAxisNature.ManufacturableValues)
            {
                setup.Add("LineStyle", RenderStyle.LineStyles.Normal);
                setup.Add("LineColors", continuousPalette);

                setup.Add("FillStyle", RenderStyle.FillStyles.Outline);
                setup.Add("FillColors", discretePalette);

                // Both axes manufacturable: the main surface is outlined, and the manufacturable
                // points are drawn as size-10 diamonds with a dark grey line.
                setupManuf.Add("LineColors", interpolationPalette);
                setupManuf.Add("LineWidth", 2);

                setupManuf.Add("FillStyle", RenderStyle.FillStyles.Fill);
                setupManuf.Add("FillColors", continuousPalette);

                setupManuf.Add("DotStyle", RenderStyle.DotStyles.Diamond);
                setupManuf.Add("SymbolSize", 10);

                manufMode = true;
            }
            else if (xNature == DevParamAxisNature.Discrete && yNature == DevParamAxisNature.Discrete)
            {
                // Discrete-discrete is the only case drawn as a bar chart, and both axes become
                // usable.
                variableStyle = VariableBase.VariableStyle.Barchart;

                setup.Add("LineStyle", RenderStyle.LineStyles.Bar);
                setup.Add("FillStyle", RenderStyle.FillStyles.Outline);
                setup.Add("FillColors", discretePalette);
                setup.Add("LineColors", continuousPalette);

                xAxisUsability = true;
                yAxisUsability = true;
            }
            else if ((xNature == DevParamAxisNature.Continuous && yNature == DevParamAxisNature.ManufacturableValues) ||
                (xNature == DevParamAxisNature.ManufacturableValues && yNature == DevParamAxisNature.Continuous))
            {
                setup.Add("LineStyle", RenderStyle.LineStyles.Normal);
                setup.Add("LineColors", continuousPalette);

                setup.Add("FillStyle", RenderStyle.FillStyles.Outline);
                setup.Add("FillColors", discretePalette);

                setupManuf.Add("LineColors", continuousPalette);
                setupManuf.Add("LineWidth", 2);

                setupManuf.Add("FillStyle", RenderStyle.FillStyles.Fill);
                setupManuf.Add("FillColors", continuousPalette);

                setupManuf.Add("DotStyle", RenderStyle.DotStyles.None);
                // Sorts the manufacturable components along the other axis: Y when X holds
                // manufacturable values, X otherwise.
                setupManuf.Add("ComponentSortAxis", xNature == DevParamAxisNature.ManufacturableValues ? RenderStyle.Axis.Y : RenderStyle.Axis.X);

                manufMode = true;
            }
            else if ((xNature == DevParamAxisNature.Continuous && yNature == DevParamAxisNature.Discrete) ||
                (xNature == DevParamAxisNature.Discrete && yNature == DevParamAxisNature.Continuous))
            {
                setup.Add("LineStyle", RenderStyle.LineStyles.Bar);
                setup.Add("LineColors", continuousPalette);

                setup.Add("FillStyle", RenderStyle.FillStyles.Outline);
                setup.Add("FillColors", discretePalette);

                // Whichever axis is discrete gets Usability set to true.
                if (xNature == DevParamAxisNature.Discrete)
                    xAxisUsability = true;
                else
                    yAxisUsability = true;
            }
            else if ((xNature == DevParamAxisNature.ManufacturableValues && yNature == DevParamAxisNature.Discrete) ||
                (xNature == DevParamAxisNature.Discrete && yNature == DevParamAxisNature.ManufacturableValues))
            {
                // Manufacturable against discrete: the main variable is drawn as segments in the
                // discrete palette, and the manufacturable points as filled diamonds.
                setup.Add("LineStyle", RenderStyle.LineStyles.Segments);
                setup.Add("LineColors", discretePalette);

                setup.Add("FillStyle", RenderStyle.FillStyles.Outline);
                setup.Add("FillColors", discretePalette);

                setupManuf.Add("LineColors", interpolationPalette);
                setupManuf.Add("LineWidth", 2);

                setupManuf.Add("FillStyle", RenderStyle.FillStyles.Fill);
                setupManuf.Add("FillColors", continuousPalette);

                setupManuf.Add("DotStyle", RenderStyle.DotStyles.Diamond);
                setupManuf.Add("SymbolSize", 10);

                manufMode = true;

                if (xNature == DevParamAxisNature.Discrete)
                    xAxisUsability = true;
                else
                    yAxisUsability = true;
            }

            // All style changes, the enable switch and the axis flags are applied under one write
            // lock on GraphicsVariable's container.
            using (context.ContainerWriteLock(GraphicsVariable.Container))
            {
                VariableXYZ graphicsVariable = context.Project.TryBind<VariableXYZ>(GraphicsVariable);
                graphicsVariable.SetProperty("DisplayAs", variableStyle);
                RenderStyle graphicsVariableStyle = context.Project.TryBind<RenderStyle>(graphicsVariable.Style);
                graphicsVariableStyle.SetProperties(setup);

                // The manufacturable style is applied only in the manufacturable cases; otherwise
                // that variable keeps its previous style and is disabled just below.
                if (manufMode)
                {
                    VariableXYZ graphicsVariableManuf = context.Project.TryBind<VariableXYZ>(GraphicsVariableManuf);
                    graphicsVariableManuf.SetProperty("TesselateData", false);
                    RenderStyle graphicsVariableStyleManuf = context.Project.TryBind<RenderStyle>(graphicsVariableManuf.Style);
                    graphicsVariableStyleManuf.SetProperties(setupManuf);
                }

                // Enables the manufacturable variable and its legend entry exactly when manufMode
                // is true.
                ActivateManufVariablesNoLock(context, manufMode);

                context.Project.SetProperty(GraphicsXAxis, "Usability", xAxisUsability);
                context.Project.SetProperty(GraphicsYAxis, "Usability", yAxisUsability);
            }
        }

        #region Graphics elements handling

        /// <summary>
        /// Writes the lists into variables 0–2 under a write lock on this object's container;
        /// Create must have filled DataVariables first.
        /// </summary>
        private void UpdateDataVariables(IFullContext context, List<double> xpts, List<double> ypts, List<double> zpts)
        {
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                context.Project.SetProperty(DataVariables[0], "VariableData", xpts);
                context.Project.SetProperty(DataVariables[1], "VariableData", ypts);
                context.Project.SetProperty(DataVariables[2], "VariableData", zpts);
            }
        }

        /// <summary>
        /// Same as UpdateDataVariables, but for the manufacturable set in variables 3–5.
        /// </summary>
        private void UpdateDataVariablesManuf(IFullContext context, List<double> xpts, List<double> ypts, List<double> zpts)
        {
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                context.Project.SetProperty(DataVariables[3], "VariableData", xpts);
                context.Project.SetProperty(DataVariables[4], "VariableData", ypts);
                context.Project.SetProperty(DataVariables[5], "VariableData", zpts);
            }
        }

        /// <summary>
        /// Takes no lock itself; its one caller invokes it inside the write lock on
        /// GraphicsVariable's container.
        /// </summary>
        private void ActivateManufVariablesNoLock(IFullContext context, bool manufMode)
        {
            context.Project.SetProperty(GraphicsVariableManuf, "Enabled", manufMode);
            context.Project.SetProperty(GraphicsVariableManuf, "IsIncludedInLegend", manufMode);
        }

        #endregion
    }

    /// <summary>
    /// A utility class used to determine which data should be displayed in the property grid for the DX charts, using the PropertyGridSpec.
    /// </summary>
    public static class DeveloperChartDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Returns the members of the specified data object to display in the property grid.
        /// </summary>
        /// <param name="typeSpec">The type object specification.</param>
        /// <param name="obj">The data object instance.</param>
        /// <param name="data">Additional PropertyGridContext dataHandler.</param>
        /// <param name="context">The query context to execute the member applicabilty handler in.</param>
        /// <returns>The list of the specified data object members to display in the property grid.</returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // Starts from the base chart members and appends the two axis natures;
            // Is3DModeAvailable and the graphics references are not added.
            List<string> members = new List<string>(BaseChartDataObjectMemberApplicabilityHandler.GetApplicableMembers(typeSpec, obj, data, context));

            // Add extra members
            members.AddRange(new[] { "XAxisNature", "YAxisNature" });

            return members.ToArray();
        }
    }
}
