/*
 * Builds and refreshes a statistics chart for one output parameter. The chart shows a
 * histogram-based probability density as bars, the empirical cumulative distribution as a line
 * with sample markers, and, when enabled, the PDF and CDF of a fitted distribution. Create builds
 * the chart, its two Y axes and ten variable objects in five x/y pairs, whose references are kept
 * in the fields below. Update reads those references: it runs a statistics evaluation, fills the
 * pairs with data and relabels the chart. Delete and ExportData use the same references, so Create
 * must run before either of them or Update. Objects loaded from version 1 get their approximation
 * pairs added later by AddNewVariables, called from Update.
 */
using System.Collections.Generic;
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
using Melmedex.DesignXplorer.Utils;
using Melmedex.Graphics.Commands;
using static Melmedex.Graphics.Data.RenderStyle;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.FormatWriter;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Chart data object whose persisted references tie it to one chart, its three axes and five
    /// plotted series. IsInitialized stays false until a non-null Parameter reference arrives
    /// through HandlePropertyChanges.
    /// </summary>
    [DXChart(enumChartType.CDF, IconName = "DXDistributionChart")]
    [DataEntity(EntityType, MemberApplicabilityHandler = typeof(StatisticsChartDataObjectMemberApplicabilityHandler), IsParameterizable = false, Label = "Statistics", Exposure = ExposureLevel.Public)]
    public class StatisticsChartDataObject : BaseChartDataObject
    {
        #region nested types
        /// <summary>
        /// Choices for the fitted distribution. The option labels follow the same order as the
        /// eight members. Update casts each value to int for the "DistributionType" setting passed
        /// to the distribution helper, so the numeric values are part of that setting and should
        /// not be renumbered.
        /// </summary>
        [Spec(OptionLabels = new[] { "None", "Uniform", "Triangular", "Normal", "Lognormal", "Exponential", "Beta", "Weibull" })]
        public enum enumCdfPlotType
        {
            eNone = 0,
            eUniform = 1,
            eTriangular = 2,
            eGauss = 3,
            eLogNorm = 5,
            eExponential = 6,
            eBeta = 7,
            eWeibull = 9
        }
        #endregion

        #region constants
        /// <summary>
        /// Entity type
        /// </summary>
        public new const string EntityType = "StatisticsChart";
        public new const string ChartTypeName = "Statistics";
        #endregion

        #region fields
        /// <summary>
        /// Set on load when a version-1 object has no FittingDistributionType entry. Update then
        /// adds the approximation variables once, if PDFApproximate_Variable is still null, and
        /// clears the flag.
        /// </summary>
        private bool _needToCreateNewVariables;
        /// <summary>
        /// One helper reused across updates. Each fit in Update calls Init with new settings before
        /// EvalCdf and EvalPdf are used, so the helper keeps only the most recent fit.
        /// </summary>
        readonly IDXDistributionHelper _distribHelper = new DXDistributionHelper();

        /// <summary>
        /// Read only when the "DesignXplorer.FittingDistributionType" feature is enabled. eNone, or
        /// any value without a case in Update's switch, leaves no fitted curve.
        /// </summary>
        [Spec(Label = "Cumulative Distribution Plot Type", Default = enumCdfPlotType.eGauss, Group = "Chart",
            Exposure = ExposureLevel.Public, Feature = "DesignXplorer.FittingDistributionType")]
        public enumCdfPlotType FittingDistributionType;

        #region DataReferences
        /// <summary>
        /// Output parameter whose statistics are charted. Update binds it to get its ID, quantity,
        /// units and display name.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference Parameter;
        /// <summary>
        /// XAxis and YLeftAxis are read from the chart in Create. The left axis holds the density
        /// bars and the fitted PDF, and Update resets its RangeMax on every run.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference XAxis;
#pragma warning disable 109
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference YLeftAxis;
        /// <summary>
        /// Secondary axis added in Create with a fixed 0–100 range. Cumulative series are linked to
        /// it, because their y values are percentages.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference YRightAxis;
#pragma warning restore 109
        /// <summary>
        /// Chart-side series returned by AddVariableXYToChart. They are used to set styles, labels,
        /// Enabled and RelativeOrder, and differ from the data variables in the lists below.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference PDF_Variable;
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference CDF_Variable;
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference CDFScatter_Variable;
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference PDFApproximate_Variable;
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference CDFApproximate_Variable;

        /// <summary>
        /// Each list holds two data-variable references after Create or AddNewVariables: index 0 is
        /// the x data and index 1 the y data. Delete clears the lists and sets them to null.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> PDF_DataVariables;
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> CDF_DataVariables;
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> CDFScatter_DataVariables;
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> PDFApproximate_DataVariables;
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> CDFApproximate_DataVariables;
        #endregion
        #endregion

        #region c-tor
        /// <summary>
        /// Starts uninitialized, so Update returns early until a Parameter reference has been set.
        /// </summary>
        public StatisticsChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            IsInitialized = false;
        }
        #endregion

        #region BaseChartDataObject methods
        /// <summary>
        /// Runs after persisted data is read and before any Update that needs the migration flag.
        /// </summary>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs,
            IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);

            // For example, PersistedVersion 1 with no "FittingDistributionType" key gives true.
            // Version 2 data, or version 1 data that has the key, gives false.
            _needToCreateNewVariables = PersistedVersion == 1 && !dataPairs.ContainsKey("FittingDistributionType");
        }

        /// <summary>
        /// Marks the chart stale for the two properties that change its data, then lets the base
        /// class handle the remaining changes.
        /// </summary>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (propertyChanges.ContainsKey("FittingDistributionType"))
                IsUpToDate = false;

            object propValue;
            // Any Parameter change marks the chart stale. Only a non-null reference sets
            // IsInitialized; a null one never clears it.
            if (propertyChanges.TryGetValue("Parameter", out propValue))
            {
                IsUpToDate = false;
                DataReference value = propValue as DataReference;
                if (value != null)
                    IsInitialized = true;
            }

            base.HandlePropertyChanges(propertyChanges);
        }

        public override int Version => 2;

        /// <summary>
        /// Call order matters here. The chart and axes come first, then the data variables, then
        /// the series that reference them, then styles and axis links, and finally the stacking
        /// order. Each step uses references produced by an earlier one.
        /// </summary>
        public override void Create(IFullContext context, DataReference model)
        {
            base.Create(context, model);

            // "None" stands in for the parameter name until Update writes the real display name
            // into the title.
            _title = Message.Format("Distribution function for {0}", "None");
            string name = GetDataIdentifier().BaseName;

            // create chart
            string chartName = name + "_Stat";
            // The chart is named after this object's base name with a "_Stat" suffix. The left
            // axis is titled for density.
            Chart = CreateXYChart.InvokeAndWait(context,
                chartName, _title, "None", Message.Format("Probability Density"));

            // add secondary axis
            YRightAxis = AddSecondaryAxisToChartXY.InvokeAndWait(context, Chart,
                Melmedex.Graphics.Data.RenderStyle.Axis.YRight,
                Message.Format("Cumulative Distribution [%]"));

            // get axis references and set properties
            using (context.ContainerWriteLock(Chart.Container))
            {
                XAxis = (DataReference)context.Project.GetProperty(Chart, "XAxis");
                YLeftAxis = (DataReference)context.Project.GetProperty(Chart, "YAxis");

                // One dictionary is reused for both axes. The left axis gets no grid and a blue
                // title background. The right axis keeps ShowGrid false, takes a red title
                // background, and adds the 0–100 range, giving four entries in total.
                Dictionary<string, object> axisProperties = new Dictionary<string, object>(4);

                axisProperties.Add("ShowGrid", false);
                axisProperties.Add("TitleBackgroundColor", Palette.PowderBlue);
                context.Project.SetProperties(YLeftAxis, axisProperties);

                axisProperties["TitleBackgroundColor"] = Palette.PaleVioletRed;
                axisProperties.Add("RangeMin", 0.0);
                axisProperties.Add("RangeMax", 100.0);
                context.Project.SetProperties(YRightAxis, axisProperties);
            }

            // add variables; two pair of variables per iteration (one for each plot)
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // Two passes of five constructions leave every list with exactly two references,
                // so indexes 0 and 1 below always exist.
                for (int i = 0; i < 2; i++)
                {
                    VariableDataObjectDouble obj = new VariableDataObjectDouble("PDF", Container);
	                PDF_DataVariables.Add(obj.GetDataReference());
	                obj = new VariableDataObjectDouble("CDF", Container);
	                CDF_DataVariables.Add(obj.GetDataReference());
	                obj = new VariableDataObjectDouble("Samples", Container);
	                CDFScatter_DataVariables.Add(obj.GetDataReference());
	                obj = new VariableDataObjectDouble("PDFApproximate", Container);
	                PDFApproximate_DataVariables.Add(obj.GetDataReference());
	                obj = new VariableDataObjectDouble("CDFApproximate", Container);
	                CDFApproximate_DataVariables.Add(obj.GetDataReference());
                }
            }

            // add variable to chart
            PDF_Variable = AddVariableXYToChart.InvokeAndWait(context, Chart, PDF_DataVariables[0], PDF_DataVariables[1],
                Message.Format("Probability Density"), Melmedex.Graphics.Data.VariableBase.VariableStyle.Bars);
	        // A bar width of 0.95 leaves a small gap between histogram bars. The PDF series is not
	        // linked to another axis, so it stays on the default left axis.
	        SetRenderStyle.Create()
                .SetBarWidth(0.95f)
		        .SetFillStyle(FillStyles.Solid)
		        .SetFillColors(Palette.PowderBlue)
		        .SetRenderObject(PDF_Variable).InvokeAndWait(context);

	        // The empirical CDF line is moved to the right axis, because Update stores its y
	        // values as percentages.
	        CDF_Variable = AddVariableXYToChart.InvokeAndWait(context, Chart, CDF_DataVariables[0], CDF_DataVariables[1],
                Message.Format("Empirical Cumulative Distribution Function"));
	        SetRenderStyle.Create()
                .SetLineColors(Palette.PaleVioletRed)
                .SetLineWidth(2)
		        .SetRenderObject(CDF_Variable).InvokeAndWait(context);
	        LinkVariableToChartXYAxes.InvokeAndWait(context, Chart, XAxis, YRightAxis, CDF_Variable);

	        CDFScatter_Variable = AddVariableXYToChart.InvokeAndWait(context, Chart, CDFScatter_DataVariables[0], CDFScatter_DataVariables[1],
                Message.Format("Samples"));
	        SetRenderStyle.Create()
		        .SetDotStyle(DotStyles.Diamond)
		        .SetSymbolSize(4)
		        .SetLineStyle(Melmedex.Graphics.Data.RenderStyle.LineStyles.Line_None)
		        .SetFillStyle(FillStyles.None)
		        .SetRenderObject(CDFScatter_Variable).InvokeAndWait(context);
	        LinkVariableToChartXYAxes.InvokeAndWait(context, Chart, XAxis, YRightAxis, CDFScatter_Variable);

	        // The fitted PDF shares the left axis with the histogram bars. The fitted CDF, like
	        // the empirical one, is linked to the right axis.
	        PDFApproximate_Variable = AddVariableXYToChart.InvokeAndWait(context, Chart, PDFApproximate_DataVariables[0], PDFApproximate_DataVariables[1],
                 Message.Format("Probability Density of Approximate Distribution"));
	        SetRenderStyle.Create()
                .SetLineColors(Palette.Blue)
                .SetLineWidth(2)
		        .SetRenderObject(PDFApproximate_Variable).InvokeAndWait(context);

	        CDFApproximate_Variable = AddVariableXYToChart.InvokeAndWait(context, Chart, CDFApproximate_DataVariables[0], CDFApproximate_DataVariables[1],
                Message.Format("Cumulative Distribution of Approximate Distribution"));
	        SetRenderStyle.Create()
                .SetLineColors(Palette.Green)
                .SetLineWidth(4)
		        .SetRenderObject(CDFApproximate_Variable).InvokeAndWait(context);
	        LinkVariableToChartXYAxes.InvokeAndWait(context, Chart, XAxis, YRightAxis, CDFApproximate_Variable);

            // The five RelativeOrder values 1 to 5 set the stacking among the series.
            // AddNewVariables applies the same values so that migrated charts stack the same way.
            using (context.ContainerWriteLock(PDF_Variable.Container))
            {
		        context.Project.SetProperty(PDFApproximate_Variable, "RelativeOrder", 4);  // PDF of approximate variable
		        context.Project.SetProperty(CDFApproximate_Variable, "RelativeOrder", 3);  // CDF of approximate variable
		        context.Project.SetProperty(PDF_Variable, "RelativeOrder", 5);  // PDF variable
		        context.Project.SetProperty(CDF_Variable, "RelativeOrder", 2);  // CDF variable
		        context.Project.SetProperty(CDFScatter_Variable, "RelativeOrder", 1);  // scatter plot variable
            }
        }

        /// <summary>
        /// Any exception after the base update puts the object into OutOfDateWithError and is
        /// rethrown. IsUpToDate becomes true only when every step has finished.
        /// </summary>
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            try
            {
                base.Update(context, modifiedProperties);

                // Nothing is recomputed for a current chart or one without a parameter. A missing
                // evaluation object also returns early, leaving IsUpToDate false.
                if (IsUpToDate || !IsInitialized)
                    return;

                DXEvaluationDataObject evalObject = Addin.GetEvaluationObject(context, Model, "ChartEvaluation");
                if (evalObject == null)
                    return;

                // Migration step: version-1 charts lack the approximation series, and they are
                // created here before any data is written to them.
                if (_needToCreateNewVariables
                    && PDFApproximate_Variable == null)
                {
                    AddNewVariables(context);
                    _needToCreateNewVariables = false;
                }

                // The parameter ID selects both the evaluation output and the variate index found
                // below.
                DXParameterDataObject parameter = context.Project.TryBind<DXParameterDataObject>(Parameter);
                string paramID = parameter.ID;

                // Requests statistics data as floats for this parameter. The evaluation runs
                // synchronously, and only afterwards is the Statistics object read.
                Dictionary<string, object> evalProperties = new Dictionary<string, object>(3);
                evalProperties.Add("OutputParameterID", paramID);
                evalProperties.Add("ReturnType", enumEvaluatorReturnType.Float);
                evalProperties.Add("EvaluationType", enumEvaluatorAddlFlag.E_REQUEST_STATISTICS_DATA);
                using (context.ContainerWriteLock(evalObject.Container.ContainerReference))
                    context.Project.SetProperties(evalObject.GetDataReference(), evalProperties);
                RunEvaluationCommand.InvokeAndWait(context, evalObject.GetDataReference());

                IDXStatistics stats = evalObject.AdaptedObject.Statistics;
                if (stats == null)
                    throw new System.InvalidOperationException("Failed to retrieve the Statistics object");

                IDXMetaModel mm = context.Project.Bind<IDXMetaModel>(Model);
                IParameterSetItf ps = mm.ParameterSet;

                IDXParameterSetHelper paramSetHelper = new DXParameterSetHelper();
                int num = 0; // number of the variate. Both statistics object and meta model use numbers, but it might differ
                lock (Addin.Locker)
                {
                    paramSetHelper.ParameterSet = ps;

                    // The index is the parameter's position in the meta model's parameter order,
                    // counted from 0. If no ID matches, num ends equal to the number of parameters
                    // enumerated. The walk runs under Addin.Locker, with the helper's First/Next
                    // cursor held for its whole length.
                    IParameterItf param = paramSetHelper.First(65792);
                    while (param != null)
                    {
                        if (paramID == param.ID)
                            break;
                        param = paramSetHelper.Next();
                        ++num;
                    }
                }

                // The histogram matrix is indexed from 1. Column 1 holds bin positions, column 2
                // holds bin values, and UBound[2] is taken as the row count.
                IDXMatrix2D hist = (IDXMatrix2D)stats.get_Histogram(num);
                int nRows = hist.UBound[2];
                List<double> xData = new List<double>(nRows);
                List<double> yData = new List<double>(nRows);
                // The axis maximum starts at 1.0 and then takes the largest density, so the left
                // axis never goes below 1.
                double ymax = 1.0;
                for (int i = 1; i <= nRows; i++)
                {
                    double val = hist[i, 1];
                    xData.Add(val);
                }
                // Bin spacing comes from the first two positions, so fewer than two rows throws,
                // and the catch block below records and rethrows it. For example, positions 10 and
                // 12 give a stride of 2, and a bin value of 0.3 becomes a density of 0.15.
                double stride = xData[1] - xData[0];
                for (int i = 1; i <= nRows; i++)
                {
                    double val = hist[i, 2] / stride;
                    ymax = System.Math.Max(ymax, val);
                    yData.Add(val);
                }

                // Sizes the left axis to the tallest density bar, which is at least 1.0.
                using (context.ContainerWriteLock(PDF_Variable.Container))
                    context.Project.SetProperty(YLeftAxis, "RangeMax", ymax);

                // Perform approximations and compute them.
                IDXMatrix2D sampleList = new DXMatrix2D();
                // Fills sampleList with the variate's sample points. Column 1 is used below as x,
                // and column 2 as a cumulative fraction that is scaled by 100 for the right axis.
                stats.GetSigmaSamplePoints(num, sampleList);
                stats.TransformSigma(enumCdfPlotTypes.enumCdfPlotTypeNormal, sampleList);

                nRows = sampleList.UBound[2];
                List<double> XdataCDFfit = new List<double>(nRows);
                List<double> YdataCDFfit = new List<double>(nRows);
                List<double> cdfDataFunc = new List<double>(nRows);
                List<double> XPointsPDF = new List<double>();
                List<double> YPointsPDF = new List<double>();
                bool noApprox = true;
                string funcName = string.Empty;
                // When the feature is off, noApprox stays true whatever FittingDistributionType
                // says, and the fitted series are disabled later.
                if (Features.Current.GetFeatureState("DesignXplorer.FittingDistributionType").IsEnabled)
                {
                    switch (FittingDistributionType)
                    {
                        // The normal fit uses the sample mean and standard deviation from the
                        // statistics object directly.
                        case enumCdfPlotType.eGauss:
                            {
                                funcName = Message.Format("Normal");
                                double mean = stats.get_Mean(num);
                                double stdev = stats.get_StandardDeviation(num);

                                DXSettings settings = new DXSettings();
                                settings.put_Setting("DistributionType", (int)enumCdfPlotType.eGauss);
                                settings.put_Setting(E_DistAttrType.DistMean.ToString(), mean);
                                settings.put_Setting(E_DistAttrType.DistStandardDeviation.ToString(), stdev);
                                _distribHelper.Init(settings);
                                noApprox = false;
                            }
                            break;

                        // Fits a log-normal from the logs of the samples: logmean is their
                        // average, and logvar is their population standard deviation (divided by
                        // the count, then square-rooted).
                        case enumCdfPlotType.eLogNorm:
                            {
                                funcName = Message.Format("Lognormal");
                                double logmean = 0;
                                double logvar;
                                List<double> ydataA = new List<double>();
                                for (int i = 1; i <= nRows; i++)
                                {
                                    double val = sampleList[i, 1];
                                    // Log-normal samples must be positive. Values that are not
                                    // positive are skipped, so only positive samples are used.
                                    if (!(val > 0))
                                        continue;
                                    double logval = System.Math.Log(val);
                                    logmean += logval;
                                    ydataA.Add(logval);
                                }
                                // If no sample is positive, the count is zero and the mean and
                                // deviation come out as NaN.
                                logmean /= ydataA.Count;
                                // For example, samples 1, e and e² give logs 0, 1 and 2, so
                                // logmean = 1, sigma2 = 2 and logvar = sqrt(2/3) ≈ 0.816.
                                double sigma2 = ydataA.Sum(t => (t - logmean) * (t - logmean));
                                logvar = System.Math.Sqrt(sigma2 / ydataA.Count);

                                DXSettings settings = new DXSettings();
                                settings.put_Setting("DistributionType", (int)enumCdfPlotType.eLogNorm);
                                settings.put_Setting(E_DistAttrType.DistLogMean.ToString(), logmean);
                                settings.put_Setting(E_DistAttrType.DistLogStandardDeviation.ToString(), logvar);
                                _distribHelper.Init(settings);
                                noApprox = false;
                            }
                            break;

                        // Shifted exponential starting at the sample minimum. The rate is the
                        // reciprocal of the mean's distance above that minimum.
                        case enumCdfPlotType.eExponential:
                            {
                                funcName = Message.Format("Exponential");
                                double mean = stats.get_Mean(num);
                                double min = stats.get_Min(num);
                                // For example, mean 5 and min 3 give lambda = 1/2 = 0.5. When mean
                                // equals min, the division by zero gives infinity.
                                double lambda = 1.0 / (mean - min);

                                DXSettings settings = new DXSettings();
                                settings.put_Setting("DistributionType", (int)enumCdfPlotType.eExponential);
                                settings.put_Setting(E_DistAttrType.DistExpLambda.ToString(), lambda);
                                settings.put_Setting(E_DistAttrType.DistMin.ToString(), min);
                                _distribHelper.Init(settings);
                                noApprox = false;
                            }
                            break;

                        // The uniform fit spans exactly the observed minimum and maximum.
                        case enumCdfPlotType.eUniform:
                            {
                                funcName = Message.Format("Uniform");
                                double min = stats.get_Min(num);
                                double max = stats.get_Max(num);

                                DXSettings settings = new DXSettings();
                                settings.put_Setting("DistributionType", (int)enumCdfPlotType.eUniform);
                                settings.put_Setting(E_DistAttrType.DistMin.ToString(), min);
                                settings.put_Setting(E_DistAttrType.DistMax.ToString(), max);
                                _distribHelper.Init(settings);
                                noApprox = false;
                            }
                            break;

                        case enumCdfPlotType.eTriangular:
                            {
                                funcName = Message.Format("Triangular");
                                double mean = stats.get_Mean(num);
                                double min = stats.get_Min(num);
                                double max = stats.get_Max(num);
                                // A triangular mean is (min + max + peak) / 3, so the peak is
                                // solved from it. For example, min 0, max 10 and mean 4 give peak
                                // = 12 − 0 − 10 = 2.
                                double peak = mean*3 - min - max;
                                // A peak outside [min, max] leaves the switch without Init, so
                                // noApprox stays true. funcName is already set, but the fitted
                                // series end up disabled.
                                if (peak < min || peak > max)
                                    break;

                                DXSettings settings = new DXSettings();
                                settings.put_Setting("DistributionType", (int)enumCdfPlotType.eTriangular);
                                settings.put_Setting(E_DistAttrType.DistMin.ToString(), min);
                                settings.put_Setting(E_DistAttrType.DistMax.ToString(), max);
                                settings.put_Setting(E_DistAttrType.DistPeak.ToString(), peak);
                                _distribHelper.Init(settings);
                                noApprox = false;
                            }
                            break;

                        // Method-of-moments beta fit on [min, max]. The mean and variance are
                        // first rescaled to the unit interval.
                        case enumCdfPlotType.eBeta:
                            {
                                funcName = Message.Format("Beta");
                                double mean = stats.get_Mean(num);
                                double sigma = stats.get_StandardDeviation(num);
                                double min = stats.get_Min(num);
                                double max = stats.get_Max(num);
                                // mbar is the mean's position within [min, max], and vbar is the
                                // variance divided by the squared range.
                                double mbar = (mean - min) / (max - min);
                                double vbar = sigma * sigma / ((max - min) * (max - min));
                                // Both shape values share the factor mbar(1 − mbar)/vbar − 1. For
                                // example, min 0, max 10, mean 5 and sigma 2.5 give mbar 0.5, vbar
                                // 0.0625, factor 3, and shapes 1.5 and 1.5.
                                double alpha1 = mbar * (mbar * (1 - mbar) / vbar - 1);
                                double alpha2 = (1 - mbar) * (mbar * (1 - mbar) / vbar - 1);

                                DXSettings settings = new DXSettings();
                                settings.put_Setting("DistributionType", (int)enumCdfPlotType.eBeta);
                                settings.put_Setting(E_DistAttrType.DistMin.ToString(), min);
                                settings.put_Setting(E_DistAttrType.DistMax.ToString(), max);
                                // The two shapes are stored under the DistAlpha2 and DistBeta2
                                // keys, which are the keys the helper reads for this distribution
                                // type.
                                settings.put_Setting(E_DistAttrType.DistAlpha2.ToString(), alpha1);
                                settings.put_Setting(E_DistAttrType.DistBeta2.ToString(), alpha2);
                                _distribHelper.Init(settings);
                                noApprox = false;
                            }
                            break;

                        // Fits a Weibull by least-squares regression of ln(−ln(1 − F)) on ln(x −
                        // min), using the sample points and their cumulative fractions.
                        case enumCdfPlotType.eWeibull:
                            {
                                funcName = Message.Format("Weibull");
                                double sum_ln_x = 0;
                                double sum_ln_ln_1_y = 0;
                                double sum_ln_x_2 = 0;
                                double sum_ln_x_ln_ln_1_y = 0;
                                double weibull_min = stats.get_Min(num);
                                int n_non_zero = 0;
                                for (int i = 1; i <= nRows; i++)
                                {
                                    double val = sampleList[i, 1];
                                    double y = sampleList[i, 2];
                                    // Only points above the minimum take part, so ln(x − min) is
                                    // finite; the minimum sample itself is skipped. If no point
                                    // qualifies, n_non_zero is 0 and the fit values become NaN.
                                    if (val - weibull_min > double.Epsilon)
                                    {
                                        double weibull_var = System.Math.Log(val - weibull_min);
                                        double weibull_cdf = System.Math.Log(-System.Math.Log(1 - y));
                                        sum_ln_x += weibull_var;
                                        sum_ln_ln_1_y += weibull_cdf;
                                        sum_ln_x_2 += weibull_var*weibull_var;
                                        sum_ln_x_ln_ln_1_y += weibull_var*weibull_cdf;
                                        ++n_non_zero;
                                    }
                                }
                                // w_b is the regression slope and w_a the intercept, both computed
                                // from the four running sums.
                                double w_b = (sum_ln_x_ln_ln_1_y - sum_ln_x * sum_ln_ln_1_y / n_non_zero) / (sum_ln_x_2 - sum_ln_x * sum_ln_x / n_non_zero);
                                double w_a = sum_ln_ln_1_y / n_non_zero - w_b * sum_ln_x / n_non_zero;
                                double alpha = w_b;
                                // The shape is the slope. The scale is exp(−intercept/slope), to
                                // which the minimum is then added before it is stored as the beta
                                // setting.
                                double beta = System.Math.Exp(-w_a / w_b) + weibull_min;

                                DXSettings settings = new DXSettings();
                                settings.put_Setting("DistributionType", (int)enumCdfPlotType.eWeibull);
                                settings.put_Setting(E_DistAttrType.DistMin.ToString(), weibull_min);
                                settings.put_Setting(E_DistAttrType.DistWeibullAlpha.ToString(), alpha);
                                settings.put_Setting(E_DistAttrType.DistWeibullBeta.ToString(), beta);
                                _distribHelper.Init(settings);
                                noApprox = false;
                            }
                            break;
                    }
                }

                // Every sample gives one empirical CDF point in percent. With a fit, each sample x
                // also gets the fitted CDF in percent, so cdfDataFunc stays the same length as
                // XdataCDFfit.
                for (int i = 1; i <= nRows; i++)
                {
                    XdataCDFfit.Add(sampleList[i, 1]);
                    YdataCDFfit.Add(100 * sampleList[i, 2]);
                    if (!noApprox)
                    {
                        cdfDataFunc.Add(100 * _distribHelper.EvalCdf(XdataCDFfit[i - 1])); // Create array of function's cdf evaluation, FUNCX.
                        double pdf = _distribHelper.EvalPdf(XdataCDFfit[i - 1]); // Get Y value.
                        // Points where the fitted density is infinite are dropped. XPointsPDF and
                        // YPointsPDF can therefore be shorter than the sample list, but they
                        // always have the same length as each other.
                        if (!double.IsInfinity(pdf))
                        {
                            XPointsPDF.Add(XdataCDFfit[i - 1]); // X values.
                            YPointsPDF.Add(pdf); // Y values.
                        }
                    }
                }
                // Without a fit, each approximation series gets a single point at the first sample
                // x with value 0, so the x and y lists still match in length. This requires at
                // least one sample point.
                if (noApprox)
                {
                    cdfDataFunc.Add(0);
                    XPointsPDF.Add(XdataCDFfit[0]);
                    YPointsPDF.Add(0.0);
                }

                // All ten data variables are written under a single write lock on this object's
                // container. The x variables get quantity and units, and the y variables get data
                // only.
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    // The dictionary used for the evaluation request is reused here, so it is
                    // cleared before the x-variable properties are added.
                    evalProperties.Clear();
                    evalProperties.Add("Quantity", parameter.QuantityName);
                    evalProperties.Add("Units", parameter.DataUnits);

                    evalProperties.Add("VariableData", xData);
                    context.Project.SetProperties(PDF_DataVariables[0], evalProperties);

                    // The empirical CDF line and the sample markers share the same x and y lists,
                    // so they plot identical points in different styles.
                    evalProperties["VariableData"] = XdataCDFfit;
                    context.Project.SetProperties(CDF_DataVariables[0], evalProperties);
                    
                    evalProperties["VariableData"] = XdataCDFfit;
                    context.Project.SetProperties(CDFScatter_DataVariables[0], evalProperties);

                    evalProperties["VariableData"] = XPointsPDF;
                    context.Project.SetProperties(PDFApproximate_DataVariables[0], evalProperties);

                    // The CDF approximation uses the sample x values when a fit exists, and the
                    // single placeholder point otherwise, so it matches cdfDataFunc.
                    evalProperties["VariableData"] = noApprox ? XPointsPDF : XdataCDFfit;
                    context.Project.SetProperties(CDFApproximate_DataVariables[0], evalProperties);

                    // Each y list is paired with the x list written above for the same series, so
                    // their lengths match.
                    context.Project.SetProperty(PDF_DataVariables[1], "VariableData", yData);
                    context.Project.SetProperty(CDF_DataVariables[1], "VariableData", YdataCDFfit);
                    context.Project.SetProperty(CDFScatter_DataVariables[1], "VariableData", YdataCDFfit);
                    context.Project.SetProperty(CDFApproximate_DataVariables[1], "VariableData", cdfDataFunc);
                    context.Project.SetProperty(PDFApproximate_DataVariables[1], "VariableData", YPointsPDF);
                }

                using (context.ContainerWriteLock(Chart.Container))
                {
                    // The axis label and the title use the parameter's display name, replacing the
                    // "None" placeholder set in Create.
                    context.Project.SetProperty(XAxis, "Label", parameter.GetDisplayName(DisplayParameterFullName));
                    _title = Message.Format("Distribution function for {0}", parameter.GetDisplayName(DisplayParameterFullName));
                    context.Project.SetProperty(Chart, "Title", _title);

		            // The labels are prefixed with funcName, which is empty when no distribution
		            // case ran.
		            context.Project.SetProperty(CDFApproximate_Variable, "Label", funcName + " " + Message.Format("Cumulative Distribution Function"));
		            context.Project.SetProperty(PDFApproximate_Variable, "Label", funcName + " " + Message.Format("Probability Density Function"));
                    // Both fitted series are shown or hidden together. ExportData checks these
                    // flags before it writes the approximation sections.
                    context.Project.SetProperty(CDFApproximate_Variable, "Enabled", !noApprox);
                    context.Project.SetProperty(PDFApproximate_Variable, "Enabled", !noApprox);
                }

                // Reached only after every write above has succeeded, so a partial update never
                // counts as current.
                IsUpToDate = true;
            }
            catch (System.Exception e)
            {
                // Records the failure on the object, then writes it to the trace and rethrows it
                // to the caller.
                SetErrorState(UpdatableEntityState.OutOfDateWithError, e);

                // pass exception to client code anyway
                TraceWriter.WriteLine(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns the base class's objects to delete plus every data variable this chart owns, so
        /// the caller can remove them along with the chart.
        /// </summary>
        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            List<DataObject> others = new List<DataObject>(base.Delete(context));

            // Only reads under the container lock. Each list is cleared and then set to null, so a
            // second call finds nulls and adds nothing.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                if (PDF_DataVariables != null)
                {
                    foreach (DataReference r in PDF_DataVariables)
                    {
                        VariableDataObjectDouble variable = context.Project.Bind<VariableDataObjectDouble>(r);
                        if (variable != null)
                            others.Add(variable);
                    }
                    PDF_DataVariables.Clear();
                    PDF_DataVariables = null;
                }

                if (CDF_DataVariables != null)
                {
                    foreach (DataReference r in CDF_DataVariables)
                    {
                        VariableDataObjectDouble variable = context.Project.Bind<VariableDataObjectDouble>(r);
                        if (variable != null)
                            others.Add(variable);
                    }
                    CDF_DataVariables.Clear();
                    CDF_DataVariables = null;
                }

                if (CDFScatter_DataVariables != null)
                {
                    foreach (DataReference r in CDFScatter_DataVariables)
                    {
                        VariableDataObjectDouble variable = context.Project.Bind<VariableDataObjectDouble>(r);
                        if (variable != null)
                            others.Add(variable);
                    }
                    CDFScatter_DataVariables.Clear();
                    CDFScatter_DataVariables = null;
                }

                if (CDFApproximate_DataVariables != null)
                {
                    foreach (DataReference r in CDFApproximate_DataVariables)
                    {
                        VariableDataObjectDouble variable = context.Project.Bind<VariableDataObjectDouble>(r);
                        if (variable != null)
                            others.Add(variable);
                    }
                    CDFApproximate_DataVariables.Clear();
                    CDFApproximate_DataVariables = null;
                }

                if (PDFApproximate_DataVariables != null)
                {
                    foreach (DataReference r in PDFApproximate_DataVariables)
                    {
                        VariableDataObjectDouble variable = context.Project.Bind<VariableDataObjectDouble>(r);
                        if (variable != null)
                            others.Add(variable);
                    }
                    PDFApproximate_DataVariables.Clear();
                    PDFApproximate_DataVariables = null;
                }
            }

            return others;
        }

        /// <summary>
        /// Produces the exported text block. It starts with commented lines for the chart title and
        /// the x-axis title, followed by sections separated by null lines: the empirical CDF, the
        /// density, and, when both are enabled, the fitted CDF and PDF. Each section has a header
        /// line (the parameter's IMID and the series label) followed by x, y rows.
        /// </summary>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            List<LineFields> lines = new List<LineFields>();
            LineFields line = new LineFields();

            DXParameterDataObject p = context.Project.TryBind<DXParameterDataObject>(Parameter);

            string xtitle;
            string titleCDF, titlePDF;
            string titleCDFApprox=null, titlePDFApprox=null;
            bool approxAvailable;
            // Labels and the Enabled flags come from the chart container, and the data comes from
            // this object's container, so the two reads take separate locks.
            using (context.ContainerReadLock(Chart.Container))
            {
                xtitle = (string)context.Project.GetProperty(XAxis, "Label");
                lines.Add(new CommentedLineFields((string)context.Project.GetProperty(Chart, "Title")));

                titleCDF = (string)context.Project.GetProperty(CDF_Variable, "Label");
                titlePDF = (string)context.Project.GetProperty(PDF_Variable, "Label");

                bool approxCDFenabled = (bool) context.Project.GetProperty(CDFApproximate_Variable, "Enabled");
                bool approxPDFenabled = (bool)context.Project.GetProperty(PDFApproximate_Variable, "Enabled");
                // Approximation sections are exported only when both fitted series are enabled,
                // which Update sets together.
                approxAvailable = approxCDFenabled && approxPDFenabled;
                if (approxAvailable)
                {
                    titleCDFApprox = (string)context.Project.GetProperty(CDFApproximate_Variable, "Label");
                    titlePDFApprox = (string)context.Project.GetProperty(PDFApproximate_Variable, "Label");
                }
            }

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                List<double> xcdf = (List<double>)context.Project.GetProperty(CDF_DataVariables[0], "VariableData");
                List<double> xpdf = (List<double>)context.Project.GetProperty(PDF_DataVariables[0], "VariableData");
                List<double> ycdf = (List<double>)context.Project.GetProperty(CDF_DataVariables[1], "VariableData");
                List<double> ypdf = (List<double>)context.Project.GetProperty(PDF_DataVariables[1], "VariableData");
                string dataUnits = (string)context.Project.GetProperty(PDF_DataVariables[0], "Units");

                // For example, the label "Length" with units "mm" becomes "Length (mm)". With no
                // units, the label is left unchanged.
                if (!string.IsNullOrEmpty(dataUnits))
                    xtitle = string.Format("{0} ({1})", xtitle, dataUnits);

                lines.Add(new CommentedLineFields(xtitle));

                line.Add(p.IMID);
                line.Add(titleCDF);
                lines.Add(line);
                // Rows pair each x with the y at the same index, so each y list must be at least
                // as long as its x list. Update writes them with matching lengths.
                lines.AddRange(xcdf.Select((t, i) => new LineFields {t, ycdf[i]}));

                // A null entry separates the sections in the output.
                lines.Add(null);

                line = new LineFields();
                line.Add(p.IMID);
                line.Add(titlePDF);
                lines.Add(line);
                lines.AddRange(xpdf.Select((t, i) => new LineFields {t, ypdf[i]}));

                if (approxAvailable)
                {
                    List<double> xcdfapprox =
                        (List<double>) context.Project.GetProperty(CDFApproximate_DataVariables[0], "VariableData");
                    List<double> xpdfapprox =
                        (List<double>) context.Project.GetProperty(PDFApproximate_DataVariables[0], "VariableData");
                    List<double> ycdfapprox =
                        (List<double>) context.Project.GetProperty(CDFApproximate_DataVariables[1], "VariableData");
                    List<double> ypdfapprox =
                        (List<double>) context.Project.GetProperty(PDFApproximate_DataVariables[1], "VariableData");

                    lines.Add(null);

                    line = new LineFields();
                    line.Add(p.IMID);
                    line.Add(titleCDFApprox);
                    lines.Add(line);
                    lines.AddRange(xcdfapprox.Select((t, i) => new LineFields {t, ycdfapprox[i]}));

                    lines.Add(null);

                    line = new LineFields();
                    line.Add(p.IMID);
                    line.Add(titlePDFApprox);
                    lines.Add(line);
                    lines.AddRange(xpdfapprox.Select((t, i) => new LineFields {t, ypdfapprox[i]}));
                }
            }

            return lines;
        }
        #endregion // BaseChartDataObject methods


        #region Helping methods
        /// <summary>
        /// Migration path for version-1 charts. It adds the two approximation data pairs and their
        /// series with the same styles, axis link and stacking order that Create uses. It appends
        /// to the existing lists, which are expected to be empty, so that indexes 0 and 1 refer to
        /// the new variables.
        /// </summary>
        private void AddNewVariables(IFullContext context)
        {
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // Two passes give each approximation list one x and one y reference.
                for (int i = 0; i < 2; i++)
                {
                    VariableDataObjectDouble obj;
                    // Approximate distribution
                    obj = new VariableDataObjectDouble("PDFApproximate", Container);
                    PDFApproximate_DataVariables.Add(obj.GetDataReference());
                    obj = new VariableDataObjectDouble("CDFApproximate", Container);
                    CDFApproximate_DataVariables.Add(obj.GetDataReference());
                }
            }
            // Approximate distribution
            PDFApproximate_Variable = AddVariableXYToChart.InvokeAndWait(context, Chart, PDFApproximate_DataVariables[0],
                PDFApproximate_DataVariables[1], Message.Format("Probability Density of Approximate Distribution"));
            SetRenderStyle.Create()
                .SetLineColors(Palette.Blue)
                .SetLineWidth(2)
                .SetRenderObject(PDFApproximate_Variable).InvokeAndWait(context);

            CDFApproximate_Variable = AddVariableXYToChart.InvokeAndWait(context, Chart, CDFApproximate_DataVariables[0],
                CDFApproximate_DataVariables[1], Message.Format("Cumulative Distribution of Approximate Distribution"));
            SetRenderStyle.Create()
                .SetLineColors(Palette.Green)
                .SetLineWidth(4)
                .SetRenderObject(CDFApproximate_Variable).InvokeAndWait(context);
            // Only the fitted CDF moves to the percentage axis. The fitted PDF stays on the
            // density axis.
            LinkVariableToChartXYAxes.InvokeAndWait(context, Chart, XAxis, YRightAxis, CDFApproximate_Variable);

            // All five RelativeOrder values are applied again, so the new series take their places
            // among the existing ones.
            using (context.ContainerWriteLock(PDF_Variable.Container))
            {
                context.Project.SetProperty(PDFApproximate_Variable, "RelativeOrder", 4);  // PDF of approximate variable
                context.Project.SetProperty(CDFApproximate_Variable, "RelativeOrder", 3);  // CDF of approximate variable
                context.Project.SetProperty(PDF_Variable, "RelativeOrder", 5);  // PDF variable
                context.Project.SetProperty(CDF_Variable, "RelativeOrder", 2);  // CDF variable
                context.Project.SetProperty(CDFScatter_Variable, "RelativeOrder", 1);  // scatter plot variable
            }
        }
        #endregion
    }
}
