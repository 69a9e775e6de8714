/*
 * Represents a coefficient-of-determination histogram: for one chosen output parameter, it plots a
 * bar for each input parameter whose R2 reaches a user threshold, sorted from largest to smallest.
 * Create builds the fixed scaffolding once: output and input parameter lists, a label variable, an
 * XY chart with a 0–100 Y axis, and one data variable plus one bar per input. Update runs a
 * determination-matrix evaluation and caches the result in _determinationMatrix. It then fills bar
 * heights, widths, offsets, colours and labels from that matrix. Clean and Delete drop the cache,
 * while DuplicateProperties, Delete and ExportData copy, release and export the same state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Melmedex.Graphics.Data.Series;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using System.Globalization;
using Melmedex.Utilities.FormatWriter;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Determination Histogram Chart data object
    /// </summary>
    [DataEntity("DeterminationHistogramChart", MemberApplicabilityHandler = typeof(DeterminationHistogramChartDataObjectMemberApplicabilityHandler), IsParameterizable = false, Label = "Determination Histogram", Exposure = ExposureLevel.Standard)]
    [DXChart(enumChartType.Determination_Histogram, IconName = "DXHistogramChart")]
    public class DeterminationHistogramChartDataObject : BaseChartDataObject
    {
        #region Data object entity attribute strings

        // string used for entity type name (DataEntity attribute). This needs to be public for the Testers to refer to
        public const string EntityType = "DeterminationHistogramChart";

        // string used for the chart type name. This is used to match figure of merit type to chart during DXSE execution.
        public const string ChartTypeName = "DeterminationHistogram";

        // input parameter filter (curves for all of them)
        const int InputParamFilter = 82178;

        // output parameter filter
        const int OutputParamFilter = 4356;

        #endregion

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        /// <param name="name">Entity name.</param>
        /// <param name="owningContainer">Container the entity will belong to.</param>
        public DeterminationHistogramChartDataObject(string name, DataObjectContainer owningContainer)
            :
            base(name, owningContainer)
        {
            // Turns off input and output enabling and turns on axis selection; the Y axis may only
            // hold an output parameter, which Update later looks up in OutputParameters.
            SupportEnablingInput = false;
            SupportEnablingOutput = false;
            SupportAxes = true;
            AxesRestrictions.Add(ChartAxes.YAxis, enumAxisRestrictions.CanBeOutputParameter);
            // Create sets only the Y axis entry, hence capacity 1.
            Axes = new Dictionary<ChartAxes, DataReference>(1);
            DeterminationType = enumDeterminationCoefficientChartModes.Linear;
        }

        /// <summary>
        /// Optional overridable to hook into property changing in the UI.
        /// </summary>
        /// <param name="propertyChanges">These changes can be either old invalid values or the new valid properties.</param>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // Only these two edits mark the chart out of date, and neither clears
            // _determinationMatrix, so the next Update redraws the bars from the cached matrix
            // with the new type or threshold.
            if (propertyChanges.ContainsKey("DeterminationType") ||
                propertyChanges.ContainsKey("ThresholdR2"))
            {
                IsUpToDate = false;
            }

            // Base handling runs after the flag is set, for every change.
            base.HandlePropertyChanges(propertyChanges);
        }

        #region Properties

        /// <summary>
        /// Output parameters list.
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)] // Not parameterizable
        public List<DataReference> OutputParameters = null; // computed

        /// <summary>
        /// Input Parameters
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)] // Not parameterizable
        public List<DataReference> InputParameters = null;  // computed

        /// <summary>
        /// Chart bar
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)] // Not parameterizable
        public DataReference BarChart = null; // computed

        /// <summary>
        /// Chart label variable
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)] // Not parameterizable
        public DataReference Label = null; // computed

        /// <summary>
        /// Chart bar variables
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)] // Not parameterizable
        public List<DataReference> Bar_Variables = null; // computed

        /// <summary>
        /// Chart bar data variables
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)] // Not parameterizable
        public List<DataReference> Bar_DataVariables = null; // computed

        /// <summary>
        /// Determination Type
        /// </summary>
        [Spec(Label = "Determination Type", Default = enumDeterminationCoefficientChartModes.Linear, Group = "Chart", OptionLabels = new string[] { "Linear", "Quadratic" }, Exposure = ExposureLevel.Standard)]
        public enumDeterminationCoefficientChartModes DeterminationType = enumDeterminationCoefficientChartModes.Linear;



        /// <summary>
        /// Chart XBottomAxis
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)] // Not parameterizable
        public DataReference XBottomAxis = null; // computed


        /// <summary>
        /// Chart YLeftAxis
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)] // Not parameterizable
        public DataReference YLeftAxis = null; // computed


        /// <summary>
        /// User selected axis parameters
        /// </summary>
        [Spec(Exposure = ExposureLevel.Standard, Access = SpecAccess.Read)]
        public Dictionary<ChartAxes, DataReference> Axes = null; // one output parameter

        /// <summary>
        /// Full Model R2
        /// </summary>
        [Spec(Label = "Full Model R2 (%)", Exposure = ExposureLevel.Standard, Access = SpecAccess.Read, Group = "Chart")]
        public double FullModelR2 = 0; // compute from matrix

        /// <summary>
        /// User defined threshold for R2
        /// </summary>
        [Spec(Label = "Threshold R2 (%)", Default = 5d, Min = 0d, Max = 100d, Group = "Chart", Exposure = ExposureLevel.Standard)]
        public double ThresholdR2 = 0;

        #endregion

        #region Report methods

        /// <summary>
        /// Generates the RST text for the report.
        /// </summary>
        /// <param name="context">The query context.</param>
        public override List<string> GetReportText(Core.Commands.IQueryContext context)
        {
            // Builds two report lines, each a localized label joined to its value.
            string _tempText = Melmedex.Core.Locale.Message.Format("Determination Type") + " = ";
            // Anything other than Linear is reported as Quadratic.
            _tempText += (DeterminationType == enumDeterminationCoefficientChartModes.Linear) ? Melmedex.Core.Locale.Message.Format("Linear") : Melmedex.Core.Locale.Message.Format("Quadratic");

            // ThresholdR2 is already a percentage, so only a percent sign is appended after the
            // Addin.GetDisplayString text.
            string _tempText2 = Melmedex.Core.Locale.Message.Format("Threshold R2") + " = " + Addin.GetDisplayString(ThresholdR2) + "%";

            return new List<string>() { _tempText, _tempText2 };
        }

        #endregion

        #region Core Update methods implementation

        /// <summary>
        /// Performs chart specific create steps.
        /// For example, would create the output parameter curve objects for charts that need them created with default data.
        /// </summary>
        /// <param name="context">Creation context and queries.</param>
        /// <param name="model">Model that the chart is connected with.  Use this to have access to the full system in the callback.
        /// It can be a base type like Design Exploration, or a derived type like OptimizationSystem.</param>
        public override void Create(IFullContext context, DataReference model)
        {
            base.Create(context, model);

            // Create needs an EvaluationContainer owner; the as-cast gives null for any other
            // type, and the first GetParameterDataReference call would then throw
            // NullReferenceException.
            EvaluationContainer container = Container as EvaluationContainer;

            // The metamodel bound from the model reference provides the parameter set that is
            // walked below through DXParameterSetHelper.
            IDXMetaModel mm = context.Project.Bind<IDXMetaModel>(model);

            IParameterSetItf parSet = mm.ParameterSet;

            IDXParameterSetHelper pset = new DXParameterSetHelper { ParameterSet = parSet };

            #region Parameter name generation

            // Fresh empty lists replace any previous contents. Update and ExportData index
            // Bar_DataVariables and Bar_Variables in step, so both must receive one entry per
            // input parameter.
            Bar_DataVariables = new List<DataReference>();

            Bar_Variables = new List<DataReference>();

            OutputParameters = new List<DataReference>();
            InputParameters = new List<DataReference>();

            // Matches the Spec default of 5 percent, so inputs with R2 under 5% are hidden until
            // the user lowers the threshold.
            ThresholdR2 = 5;

            // string used for id for the parameters associated with this object. Typically
            // this is a combo of tab name and chart name. The Xml file and the data object need to base off this becasue
            // the DXSE will decide the object name.
            string id = GetDataIdentifier().BaseName;

            // Derived from the same base name that the chart and bar data variables use.
            string variableString = id + "SensLabels";
            #endregion

            #region Create Objects

            // Placeholder single-entry text for the label variable; Update replaces it with the
            // chosen output parameter's display name.
            List<string> varString = new List<string>();
            varString.Add(Melmedex.Core.Locale.Message.Format("Output Parameter"));
            IParameterItf parameter;

            // First starts a filtered walk of the parameter set and Next continues it until it
            // returns null, all under Addin.Locker so the walk is not interleaved with other users
            // of that lock.
            lock (Addin.Locker)
            {
                parameter = pset.First(OutputParamFilter);

                while (parameter != null)
                {
                    DataReference dataRef = container.GetParameterDataReference(context, parameter.ID);
                    // Output parameters keep the parameter set's order; the default Y axis and
                    // Update's matrix index, found with IndexOf, both depend on this position.
                    OutputParameters.Add(dataRef);
                    parameter = pset.Next();
                }
            }

            // With no output parameters the Y axis entry is null, so Update's IndexOf yields -1
            // and it returns at the bound check without drawing.
            if (OutputParameters.Count > 0)
            {
                Axes[ChartAxes.YAxis] = OutputParameters[0];
            }
            else
            {
                Axes[ChartAxes.YAxis] = null;
            }

            VariableDataObjectString variableDataOutputLabels;
            // The label variable is constructed under a write lock on the owning container it is
            // created in.
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                variableDataOutputLabels = new VariableDataObjectString(variableString, container);
            }
            variableDataOutputLabels.VariableData = varString;
            // The chart's labels come from this variable's reference, which is passed to
            // CreateXYChart below.
            Label = variableDataOutputLabels.GetDataReference();

            _title = Melmedex.Core.Locale.Message.Format("Coefficient of Determination");

            string _chartName = id + EntityType;

            // The chart is named from the base identifier plus EntityType, and the localized
            // "Coefficient of Determination" text serves both as the title and as one of the axis
            // texts.
            Chart = CreateXYChart.InvokeAndWait(
                context,
                _chartName,
                _title,
                Melmedex.Core.Locale.Message.Format("Output Parameter"),
                _title,
                Label);

            using (context.ContainerReadLock(Chart.Container))
            {
                // The chart's own axis objects are read once and kept, so later styling and label
                // updates can target them without another lookup.
                XBottomAxis = (DataReference)context.Project.GetProperty(Chart, "XAxis");
                YLeftAxis = (DataReference)context.Project.GetProperty(Chart, "YAxis");
            }

            using (context.ContainerWriteLock(XBottomAxis.Container))
            {
                // Fixes the Y range to 0–100 with autoscale off, matching the percentages Update
                // writes (R2 multiplied by 100).
                context.Project.SetProperty(YLeftAxis, "AutoScale", false);
                context.Project.SetProperty(YLeftAxis, "RangeMin", 0);
                context.Project.SetProperty(YLeftAxis, "RangeMax", 100);
            }

            // Each bar gets the next colour from the wheel here; Update later recolours visible
            // bars by their coefficient.
            ColorWheel wheel = new ColorWheel();
            Dictionary<string, object> propertyMap = new Dictionary<string, object>(6);
            propertyMap.Add("FillStyle", RenderStyle.FillStyles.Transparency);
            propertyMap.Add("Smoothing", true);
            // Shared style settings; the loop below reuses this map and overwrites only the two
            // colour entries for each bar.
            propertyMap.Add("BarWidth", 0.2f);
            propertyMap.Add("DotStyle", RenderStyle.DotStyles.None);




            lock (Addin.Locker)
            {
                // The input walk starts under the lock, but each step's data-model work runs
                // outside it; the lock is taken again only around Next.
                parameter = pset.First(InputParamFilter);
            }

            // One-based counter that names each bar's data variable (BarDataVariable1,
            // BarDataVariable2, ...) and labels its chart variable.
            int num = 1;
            while (parameter != null)
            {
                DataReference inpParameterRef = container.GetParameterDataReference(context, parameter.ID);
                InputParameters.Add(inpParameterRef);

                string varString1 = id + "BarDataVariable" + num;

                VariableDataObjectDouble variableDataObject;

                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    variableDataObject = new VariableDataObjectDouble(varString1, container);
                }

                // Bar_DataVariables[n-1] and Bar_Variables[n-1] describe the same bar; Update and
                // ExportData rely on this index pairing.
                Bar_DataVariables.Add(variableDataObject.GetDataReference());

                // Adds the data variable to the chart as a BarWithArrow variable labelled with the
                // counter and returns the chart-side reference.
                DataReference variableChartRef = AddVariableToChart.InvokeAndWait((IProtectedContext)context, Chart,
                variableDataObject.GetDataReference(), num.ToString(), VariableBase.VariableStyle.BarWithArrow);

                Bar_Variables.Add(variableChartRef);

                Melmedex.Utilities.Color newColor = wheel.Next();

                propertyMap["LineColors"] = new Melmedex.Utilities.Color[] { newColor };

                // & binds tighter than |, so this keeps the upper 24 bits of the line colour and
                // sets the low byte to 0x22 for the fill.
                propertyMap["FillColors"] = new Melmedex.Utilities.Color[] { new Melmedex.Utilities.Color(newColor.ToUInt() & 0xffffff00 | 0x22) };

                Variable var = context.Project.Bind<Variable>(variableChartRef);

                // The style object belongs to the chart variable, so that container is
                // write-locked while the shared property map is applied.
                using (context.ContainerWriteLock(variableChartRef.Container))
                {
                    RenderStyle rs = context.Project.Bind<RenderStyle>(var.Style);
                    rs.SetProperties(propertyMap);
                }

                lock (Addin.Locker)
                {
                    parameter = pset.Next();
                }

                // Incremented after Next, so names stay in step with list positions.
                num++;
            }
            #endregion
        }

        /// <summary>
        /// Performs chart specific clean steps.
        /// For example, would remove the current evaluation when dirty flags are set that affect evaluations (like inputs).
        /// </summary>
        /// <param name="context">Clean context and queries.</param>
        public override void Clean(IFullContext context)
        {
            // Drops the cached matrix so the next Update reruns the evaluation instead of reusing
            // old coefficients.
            base.Clean(context);
            _determinationMatrix = null;
        }

        /// <summary>
        /// Cached determination matrix; null means Update must run the evaluation. Cleared by Clean
        /// and Delete, but not by property changes.
        /// </summary>
        IDXMatrix3D _determinationMatrix = null;

        /// <summary>
        /// Perform chart specific update steps.
        /// </summary>
        /// <param name="context">Update context and queries.</param>
        /// <param name="modifiedProperties">Property changes since last update that can be used in determining a minimal update.</param>
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            try
            {
                // Base update runs first; if the chart is then up to date, nothing here is
                // recomputed.
                base.Update(context, modifiedProperties);

                if (IsUpToDate)
                {
                    return;
                }

                IDXMetaModel mm = context.Project.Bind<IDXMetaModel>(Model);

                // Only a Converged or Updated metamodel is evaluated; in any other state Update
                // returns with IsUpToDate still false, so a later call tries again.
                if ((mm.SolveStatus != enumMMSolveStatus.Converged) && (mm.SolveStatus != enumMMSolveStatus.Updated))
                {
                    return;
                }

                // compute matrix if we need it
                if (_determinationMatrix == null)
                {
                    // The shared evaluation object is looked up by name; if it does not exist, the
                    // chart stays out of date.
                    DXEvaluationDataObject evalObject = Addin.GetEvaluationObject(context, Model, "ChartEvaluation");

                    if (evalObject == null)
                    {
                        return;
                    }

                    using (context.ContainerWriteLock(evalObject.Container.ContainerReference))
                    {
                        // Switches the evaluation object to produce a determination matrix as a
                        // matrix result before it is run.
                        Dictionary<string, object> setters = new Dictionary<string, object>(3);
                        setters.Add("EvaluationType", enumEvaluatorAddlFlag.DeterminationMatrix);
                        setters.Add("ReturnType", enumEvaluatorReturnType.Matrix);
                        evalObject.SetProperties(setters);
                    }

                    // The evaluation runs only if the query allows it; a PartialFailure return
                    // type leaves the matrix unset and the chart out of date.
                    if (CanRunEvaluationQuery.InvokeAndWait(context, evalObject.GetDataReference()))
                    {
                        RunEvaluationCommand.InvokeAndWait(context, evalObject.GetDataReference());

                        if (evalObject.ReturnType == enumEvaluatorReturnType.PartialFailure)
                        {
                            // No partial stuff yet.
                            return;
                        }

                        // Cached only after a full success, so later updates reuse it until Clean
                        // or Delete.
                        _determinationMatrix = evalObject.AdaptedObject.Matrix3DObject;
                    }
                    else
                    {
                        return;
                    }
                }

                if (_determinationMatrix == null)
                {
                    // This means we didn't successfully run in CanRunEvaluationQuery
                    return;
                }

                // compute sorted list in order of highest to lowest
                int yAxis = OutputParameters.IndexOf(Axes[ChartAxes.YAxis]);

                // The three upper bounds must fit this chart's layout: the output index must lie
                // within dimension 3, dimension 2 must equal the input count plus one, and
                // dimension 1 must equal 2. Any mismatch leaves the chart unchanged and out of
                // date. With 3 inputs, dimension 2 must be 4: indices 1–3 hold the inputs and
                // index 4 holds the full model.
                int upper0 = _determinationMatrix.get_UBound(3);
                int upper1 = _determinationMatrix.get_UBound(2);
                int upper2 = _determinationMatrix.get_UBound(1);
                if (yAxis < 0 || yAxis >= upper0 || upper1 != (InputParameters.Count + 1) || upper2 != 2)
                {
                    // something wrong...
                    return;
                }

                List<double> determinationCoefficients = new List<double>();

                List<string> labels = new List<string>();

                int index = 0;

                foreach (DataReference dataRef in InputParameters)
                {
                    // Indices are 1-based: yAxis+1 picks the output, ++index walks 1..Count over
                    // the inputs in list order, and the enum value selects the determination
                    // slice. Multiplying by 100 gives a percentage, so 0.03 becomes 3 and is
                    // dropped under the default threshold of 5.
                    double value = 100 * _determinationMatrix.get_Value(yAxis + 1, ++index, (int)DeterminationType);

                    if (value < ThresholdR2)
                    {
                        continue;
                    }

                    // find correct index to insert (sort by decreasing value)
                    int i;
                    // Walks back from the end while the previous value is smaller, keeping the
                    // list in descending order; an equal value stops the walk, so ties keep input
                    // order. Example: inserting 60 into [80, 40] stops at i = 1 and gives [80, 60,
                    // 40].
                    for (i = determinationCoefficients.Count; i > 0 && determinationCoefficients[i - 1] < value; --i)
                        ;

                    determinationCoefficients.Insert(i, value);

                    InputParameterDataObject inpParDataObj = context.Project.TryBind<InputParameterDataObject>(dataRef);
                    // Inserted at the same position as its coefficient, so labels[i] names the bar
                    // holding determinationCoefficients[i].
                    labels.Insert(i, inpParDataObj.GetDisplayName(DisplayParameterFullName));
                }

                // Splits the unit width into n+1 slots for n shown bars; each bar is 80% of a slot
                // wide, and the first offset is moved back by half a width. Example: n = 4 gives
                // slot 0.2, width 0.16 and offsets 0.12, 0.32, 0.52, 0.72, so the bars are centred
                // at 0.2, 0.4, 0.6 and 0.8.
                double barOffset = 1 / (double)(determinationCoefficients.Count + 1);

                double barWidth = barOffset * 0.8;

                double initBarOffset = barOffset - barWidth * 0.5;

                // Two-colour map, fed below with each coefficient divided by 100.
                ColorMap colorMap = new ColorMap(new Melmedex.Utilities.Color[] { Melmedex.Utilities.Palette.Blue, Melmedex.Utilities.Palette.Red });

                // Iterates every bar created in Create, not only the shown ones. Bar i shows the
                // i-th largest coefficient, not the i-th input, and bars past labels.Count are
                // disabled but keep their old data.
                for (int i = 0; i < Bar_DataVariables.Count; i++)
                {
                    DataReference dataVarRef = Bar_DataVariables[i];

                    DataReference chartVarRef = Bar_Variables[i];

                    using (context.ContainerWriteLock(chartVarRef.Container))
                    {
                        context.Project.SetProperty(chartVarRef, "Enabled", i < labels.Count);
                    }

                    if (i < labels.Count)
                    {
                        Variable chartVariable = context.Project.Bind<Variable>(chartVarRef);

                        using (context.ContainerWriteLock(chartVarRef.Container))
                        {
                            RenderStyle rs = context.Project.Bind<RenderStyle>(chartVariable.Style);
                            rs.SetProperty("BarWidth", barWidth);
                            rs.SetProperty("BarOffset", initBarOffset);
                            TraceWriter.WriteLine("Bar style: width=" + barWidth + " offset=" + initBarOffset, new object[] { "BarSensitivityChart" });

                            Melmedex.Utilities.Color c = colorMap.Calculate(determinationCoefficients[i] / 100);
                            rs.SetProperty("LineColors", new Melmedex.Utilities.Color[] { c });
                            // Same byte masking as in Create: the fill colour is the line colour
                            // with its low byte replaced by 0x22.
                            rs.SetProperty("FillColors", new Melmedex.Utilities.Color[] { new Melmedex.Utilities.Color(c.ToUInt() & 0xffffff00 | 0x22) });
                        }

                        List<double> array = new List<double>();
                        // Each bar's data variable holds a single value, the coefficient in
                        // percent, which ExportData reads back as element 0.
                        array.Add(determinationCoefficients[i]);
                        using (context.ContainerWriteLock(Container.ContainerReference))
                        {
                            context.Project.SetProperty(dataVarRef, "VariableData", array);
                        }

                        using (context.ContainerWriteLock(Chart.Container))
                        {
                            context.Project.SetProperty(chartVarRef, "Label", labels[i]);
                        }

                        // Advances to the next slot only for drawn bars, so visible bars stay
                        // contiguous.
                        initBarOffset += barOffset;
                    }
                }

                {
                    // The output chosen on the Y axis supplies the label variable text, the title
                    // suffix and the axis labels.
                    OutputParameterDataObject outParDataObj = context.Project.TryBind<OutputParameterDataObject>(Axes[ChartAxes.YAxis]);

                    List<string> texts = new List<string>();
                    texts.Add(outParDataObj.GetDisplayName(DisplayParameterFullName));

                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        context.Project.SetProperty(Label, "VariableData", texts);
                    }

                    string parametersName = outParDataObj.GetDisplayName(DisplayParameterFullName);

                    // Create chart title
                    _title = Melmedex.Core.Locale.Message.Format("Coefficient of Determination") + ":" + parametersName;

                    if (DeterminationType == enumDeterminationCoefficientChartModes.Linear)
                    {
                        _title = _title + " (" + Melmedex.Core.Locale.Message.Format("Linear") + ")";
                    }
                    else
                    {
                        _title = _title + " (" + Melmedex.Core.Locale.Message.Format("Quadratic") + ")";
                    }

                    // Index upper1, the last one, holds the full-model value for the selected
                    // output and determination type.
                    FullModelR2 = 100 * _determinationMatrix.get_Value(yAxis + 1, upper1, (int)DeterminationType);

                    // The int cast truncates toward zero, so 87.9 is shown as "87 %".
                    int FullModelR2Trunc = (int)FullModelR2;

                    string barChartLabelXAxis = Melmedex.Core.Locale.Message.Format("Full Model R2") + " = " + FullModelR2Trunc + " %";

                    string barChartLabelYAxis = Melmedex.Core.Locale.Message.Format("R2[%] of") + " " + parametersName;

                    using (context.ContainerWriteLock(Chart.Container))
                    {
                        context.Project.SetProperty(XBottomAxis, "Label", barChartLabelXAxis);
                        context.Project.SetProperty(YLeftAxis, "Label", barChartLabelYAxis);
                        context.Project.SetProperty(Chart, "Title", _title);
                    }

                    // With no coefficient at or above the threshold, every bar is disabled and a
                    // warning names the chart, the threshold and the output; the chart still
                    // counts as up to date.
                    if (determinationCoefficients.Count == 0)
                    {
                        context.EventManager.PublishAndWait(
                            EventBuilder.BuildStandardMessageEvent(
                                MessageType.Warning, // Type = Warning, Error
                                "AllInpParametersR2AreLessThanThreshold", // message category (for filtering)
                                this.ToString(), // source entity name (this entity)
                                Melmedex.Core.Locale.Message.Format("The chart '{0}' is not plotted because all input parameters have " +
                                                               "a coefficient of determination smaller than the current 'Threshold R2' value (={1}) " +
                                                               "for the output parameter {2}. You can reduce the 'Threshold R2' value to plot smaller data.",
                                    DisplayText, ThresholdR2.ToString(CultureInfo.InvariantCulture),
                                    outParDataObj.GetDisplayName(DisplayParameterFullName)), // text
                                Container.ContainerReference //associatedContainerRef
                            ));
                    }
                }

                // Set only after every step has completed; each early return above leaves the flag
                // false, so the next Update retries.
                IsUpToDate = true;
            }
            catch (Exception ex)
            {
                // Marks the entity out of date with an error and logs the exception, then rethrows
                // with a bare throw, which keeps the original stack trace.
                SetErrorState(UpdatableEntityState.OutOfDateWithError, ex);
                TraceWriter.WriteLine(ex.ToString());
                throw;
            }
        }

        #endregion

        #region Update support

        public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
        {
            base.DuplicateProperties(context, sourceChart);

            Dictionary<ChartAxes, DataReference> sourceAxes;

            // 1) copy chart properties
            using (context.ContainerReadLock(sourceChart.Container))
            {
                // Copies the two user settings under a read lock on the source chart's container;
                // the unboxing casts need the stored types to match exactly.
                DeterminationType = (enumDeterminationCoefficientChartModes)context.Project.GetProperty(sourceChart, "DeterminationType");

                ThresholdR2 = (double)context.Project.GetProperty(sourceChart, "ThresholdR2");

                // 2) copy Axes
                // Use of DataReference.CopyOwnedTo depends on consistency of Project graph of model we are copying as well as destination
                // design point. We do currently replicate DesignPoints in OptimizationSystem
                // and so this is not the case (we need to lookup owning output parameter, which may not exist for the duplicated
                // design point, using a command.

                sourceAxes = (Dictionary<ChartAxes, DataReference>)context.Project.GetProperty(sourceChart, "Axes");
            }

            // Handle the Axes copy
            if (sourceChart.Container == this.Container.ContainerReference)
            {
                // Within the same container, the source's axis references are reused as they are.
                foreach (KeyValuePair<ChartAxes, DataReference> entry in sourceAxes)
                {
                    this.Axes[entry.Key] = entry.Value;
                }
            }
            else
            {
                //Parameter reference types change at each instance of MMS
                foreach (KeyValuePair<ChartAxes, DataReference> entry in sourceAxes)
                {
                    // Otherwise each axis is looked up by parameter name in this chart's Model,
                    // because parameter references differ between instances; a null axis stays
                    // null.
                    DataReference newRef = null;
                    if (entry.Value != null)
                    {
                        newRef = GetDXParameterQuery.InvokeAndWait(context, Model, entry.Value.Name);
                    }
                    this.Axes[entry.Key] = newRef;
                }
            }

            // Copies the graphics axis settings for the two axis properties named here.
            DuplicateGraphicsAxesProperties(context, sourceChart, new string[] { "XBottomAxis", "YLeftAxis"});
        }

        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            // Starts from the objects the base class returns and appends the label and bar data
            // variables this chart created.
            List<DataObject> objects = new List<DataObject>(base.Delete(context));

            // The list is emptied before the field is nulled, so any other holder of the same list
            // object sees it empty too.
            OutputParameters.Clear();
            OutputParameters = null;

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                if (Label != null)
                {
                    // Only a label that binds is added; the reference is then nulled so this
                    // object no longer points at it.
                    VariableDataObjectString label = context.Project.Bind<VariableDataObjectString>(Label);
                    if (label != null)
                    {
                        objects.Add(label);
                    }
                    Label = null;
                }

                if (Bar_DataVariables != null)
                {
                    // Each bar data variable that binds is added for removal; Bar_Variables is
                    // left alone here.
                    objects.AddRange(from dataRef in Bar_DataVariables select context.Project.Bind<VariableDataObjectDouble>(dataRef) into dataVar where dataVar != null select dataVar);
                    Bar_DataVariables.Clear();
                    Bar_DataVariables = null;
                }
            }

            // Drops the cached matrix along with the rest of the state.
            _determinationMatrix = null;

            return objects;
        }

        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            List<LineFields> newLines = new List<LineFields>();
            // The title is exported as a one-field commented line, read from the chart under its
            // container's read lock.
            CommentedLineFields titleLine = new CommentedLineFields(1);

            using (context.ContainerReadLock(Chart.Container))
            {
                titleLine.Add((string)context.Project.GetProperty(Chart, "Title"));
            }

            newLines.Add(titleLine);

            // Stored values are percentages and the export divides by 100, so 87.5 is written as
            // 0.875.
            double percentageFullR2 = FullModelR2 / 100.0;

            newLines.Add(new LineFields { Core.Locale.Message.Format("Full Model R2"), percentageFullR2 });

            // Walks the bars by index as Update does, reading the data from this object's
            // container and the label and enabled state from the chart container, under separate
            // read locks.
            for(int i = 0; i < Bar_DataVariables.Count; i++)
            {
                DataReference dataVarRef = Bar_DataVariables[i];

                DataReference chartVarRef = Bar_Variables[i];

                List<double> determinationCoefficients;
                string label;
                bool enabled;

                using (context.ContainerReadLock(Container.ContainerReference))
                {
                    determinationCoefficients = (List<double>)context.Project.GetProperty(dataVarRef, "VariableData");
                }

                using (context.ContainerReadLock(Chart.Container))
                {
                    label = (string)context.Project.GetProperty(chartVarRef, "Label");
                    enabled = (bool)context.Project.GetProperty(chartVarRef, "Enabled");
                }

                // Bars that were disabled at the last Update, because they fell below the
                // threshold, are skipped. Each exported row holds the label and element 0 of the
                // bar data divided by 100.
                if (enabled)
                {
                    string exportLabel = Melmedex.Core.Locale.Message.Format("Coefficient of Determination") + ":" + label;
                    double determCoeff = determinationCoefficients[0] / 100.0;

                    newLines.Add(new LineFields { exportLabel, determCoeff });
                }
            }

            return newLines;
        }

        #endregion
    }

    /// <summary>
    /// Supplies the property-grid member list for this chart type, as named in the DataEntity
    /// attribute above.
    /// </summary>
    public static class DeterminationHistogramChartDataObjectMemberApplicabilityHandler
    {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // Collection-initializer entries are appended after the base members, so these three
            // follow them in order.
            return new List<string>(BaseChartDataObjectMemberApplicabilityHandler.GetApplicableMembers(typeSpec, obj, data, context))
            {
                "DeterminationType",
                "FullModelR2",
                "ThresholdR2"
            }.ToArray();
        }
    }
}
