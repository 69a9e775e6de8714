/*
 * Builds and maintains an XY chart of convergence data for a metamodel's output parameters: the X
 * values are the convergence steps and each curve's Y values come from one list in the metamodel's
 * convergence criteria. Create reads the fitting type, checks that enough criteria lists exist,
 * and then builds one data variable and one render object per curve. Three index layouts are used,
 * one for HighPrecisionLinear, one for Manual and one for every other type. PostLoad, ExportData
 * and Delete all index DataVariables by the same layout Create used, so the slot order is shared
 * state between them. Update, EnableParameters and SyncCurveVisibilityWithRefinementFlag later
 * toggle and relabel the render objects held in the curve dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;
using Melmedex.Utilities.FormatWriter;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Convergence curves that user can examine output data to determines a certain 
    /// level of accuracy has been achieved.
    /// </summary>
    [DataEntity(EntityType, Label = "Convergence Curves",
        Exposure = ExposureLevel.None, IsParameterizable = false,
        MemberApplicabilityHandler = typeof(BaseChartDataObjectMemberApplicabilityHandler))]
    [DXChart(enumChartType.wbdtContConvergenceCurves, IconName = "DXConvergenceChart")]
    public class ConvergenceCurvesChartDataObject : BaseChartDataObject, IPostLoadableEntity
    {
        /// <summary>
        /// The entity type.
        /// </summary>
        public const string EntityType = "ConvergenceCurvesChart";

        /// <summary>
        /// The chart type name.
        /// </summary>
        public const string ChartTypeName = "ConvergenceCurves";

        /// <summary>
        /// Constructor called by the UnloadedProxy factory.
        /// </summary>
        /// <param name="name">Entity name.</param>
        /// <param name="owningContainer">The owning container.</param>
        public ConvergenceCurvesChartDataObject(string name,
            DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // The chart has no axis selection and no input-parameter toggling; only output
            // parameters can be switched on and off, which EnableParameters handles for the
            // per-output curves.
            SupportAxes = false;
            SupportEnablingInput = false;
            SupportEnablingOutput = true;
            _title = Message.Format("Convergence Curves");
        }

        #region Object Model

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public override int Version
        {
            // PostLoad compares PersistedVersion against this value: Manual-type charts persisted
            // with a version below 2 are migrated from per-output threshold curves to a single
            // threshold curve.
            get { return 2; }
        }

        // These settings are specific to the Fitted Chart algorithm.
        private IListCpp _convergenceSteps;
        /// <summary>
        /// Neither list carries a Spec attribute; both are re-read from the metamodel settings in
        /// Create and PostLoad. Entries 0 to n-1 of the criteria list (n = output count) hold the
        /// per-output errors, and the entries after them depend on the fitting type.
        /// </summary>
        private IListCpp _convergenceCriteria;
        // Saving the fitting type on a memory is just for code simplicity.
        private Utils.enumFittingType _fittingType = Utils.enumFittingType.NonLinear;

        /// <summary>
        /// The graphics axis objects of Chart, read back after the chart is created;
        /// DuplicateProperties copies their settings by these field names.
        /// </summary>
        [Spec(Exposure = (ExposureLevel)3)]
        public DataReference XAxis;

        [Spec(Exposure = (ExposureLevel)3)]
        public DataReference YLeftAxis;

        /// <summary>
        /// Slot 0 is the shared X variable (number of design points) and slots 1 to n are the
        /// per-output error curves. After them come two maximum-error slots (HighPrecisionLinear),
        /// one threshold slot (Manual), or n required-error slots plus one maximum slot (other
        /// types).
        /// </summary>
        [Spec(Exposure = (ExposureLevel)3)]
        public List<DataReference> DataVariables;

        /// <summary>
        /// Maps each output parameter's data reference to the render object of its current-error
        /// curve; EnableParameters, Update and ExportData look curves up by parameter here.
        /// </summary>
        [Spec(Exposure = (ExposureLevel)3)]
        public Dictionary<DataReference, DataReference> CurveVariables;

        /// <summary>
        /// Maps each output parameter to the render object of its required-error curve; Create
        /// allocates it only for fitting types other than HighPrecisionLinear and Manual.
        /// </summary>
        [Spec(Exposure = (ExposureLevel)3)]
        public Dictionary<DataReference, DataReference> ThresholdVariables;

        /// <summary>
        /// Holds render objects rather than data variables, in the order created: for
        /// HighPrecisionLinear the maximum error curve then the required-maximum curve, for Manual
        /// only the threshold curve. ExportData and PostLoad read them by position.
        /// </summary>
        [Spec(Exposure = (ExposureLevel)3)]
        public List<DataReference> AddCurveVariables; // For special chart types, e.g. max relative Error

        #endregion

        #region Create

        /// <summary>
        /// Creates the specified context.
        /// This overriden version is called after the base.  Here we set some Chart specific values.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="model">The model.</param>
        public override void Create(IFullContext context, DataReference model)
        {
            // The base call runs first, so Container, Model and DisplayParameterFullName used
            // below are already in place.
            base.Create(context, model);

            using (context.ContainerWriteLock(model.Container))
            {
                // The fitting type is read from the model's "FittingType" property here, while
                // PostLoad reads it from the metamodel setting "ID_MetaModelType".
                _fittingType = (Utils.enumFittingType)context.Project.GetProperty(model, "FittingType");
            }

            // Grab a reference to the evaluation container.  This is cast to an EvaluationContainer object
            // type because there are some methods that are specific to this object type.
            EvaluationContainer evalContainer = Container as EvaluationContainer;

            // Grab the reference to actual MetaMoel system.
            IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(Model);

            // The same list instances are assigned as X or Y data of every variable below, so the
            // curves read the metamodel's lists and are not copies made here.
            _convergenceSteps = metaModel.Setting["ID_ConvergenceSteps"] as IListCpp;
            _convergenceCriteria = metaModel.Setting["ID_ConvergenceCriteria"] as IListCpp;

            IParameterSetItf paramSet = metaModel.ParameterSet;

            List<IParameterItf> outputVec = ParameterSetHelper.GetOutputParamVec(paramSet);

            // Each branch checks that the criteria list has every entry the later indexing needs;
            // if not, the method returns early with no chart built, DataVariables unset and
            // IsUpToDate not set.
            if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.HighPrecisionLinear)
            {
                if(_convergenceCriteria.Count < outputVec.Count + 2)
                {
                    // There are partial solutions, which means refinement is not done, but update is called.
                    // This could happen for ordering, in such case convergence data has not been generated yet.
                    return ;
                }
            }
            else if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.Manual)
            {
                if(_convergenceCriteria.Count < outputVec.Count + 1)
                {
                    // There are partial solutions, which means refinement is not done, but update is called.
                    // This could happen for ordering, in such case convergence data has not been generated yet.
                    return ;
                }
            }
            else
            {
                // For example, with 3 outputs a non-linear fit needs 3 current-error lists, 3
                // required-error lists and 1 maximum list, so at least 7 entries; with 6 entries
                // Create returns here.
                if(_convergenceCriteria.Count < outputVec.Count * 2 + 1)
                {
                    // There are partial solutions, which means refinement is not done, but update is called.
                    // This could happen for ordering, in such case convergence data has not been generated yet.
                    return ;
                }
            }


            // Recreate the Number of design point
            ListCppVariable<int> dpNumVariable = new ListCppVariable<int>("number of design points");
            // X and Y both point to the convergence steps, so this variable serves as the shared X
            // data for every curve added to the chart below.
            dpNumVariable.XData = _convergenceSteps;
            dpNumVariable.YData = _convergenceSteps;

            // Create the chart.
            string title = GetDataIdentifier().BaseName;
            string chartName = title + "_Chart";
            string legend = "default"; // The text display below left axis.

            // Any fitting type not named here keeps the placeholder legend "default".
            switch(_fittingType)
            {
            case Melmedex.DesignXplorer.Utils.enumFittingType.HighPrecisionLinear:
                legend = Message.Format("Current Relative Error") + " [%]";
                break;

            case Melmedex.DesignXplorer.Utils.enumFittingType.NonLinear:
                legend = Message.Format("Current Predicted Relative Error") + " [%]";
                break;

            case Melmedex.DesignXplorer.Utils.enumFittingType.Manual:
                legend = Message.Format("Maximum Predicted Error / Tolerance");
                break;
            }


            // CreateXYChart must finish before the axis lookups below, because XAxis and YLeftAxis
            // are read from the chart it returns.
            Chart =
                Melmedex.Graphics.Commands.CreateXYChart.InvokeAndWait(context, chartName,
                _title,
                    Message.Format("Number of Refinement Points"),
                    legend,
                    null);

            using (context.ContainerWriteLock(Chart.Container))
            {
                // Default the axes to user defined scaling
                XAxis = (DataReference)context.Project.GetProperty(Chart, "XAxis");
                YLeftAxis = (DataReference)context.Project.GetProperty(Chart, "YAxis");
                // The Y axis is pinned to start at 0 and both axes have autoscaling turned off, so
                // the chart uses user-defined scaling from the start.
                var dicAxis = new Dictionary<string, object>(2);
                dicAxis.Add("RangeMin", 0.0);
                dicAxis.Add("AutoScale", false);

                context.Project.SetProperties(YLeftAxis, dicAxis);

                dicAxis = new Dictionary<string, object>(1);
                dicAxis.Add("AutoScale", false);

                context.Project.SetProperties(XAxis, dicAxis);
			}

            // Reserve variables
            DataVariables = new List<DataReference>(_convergenceCriteria.Count + 1);
            // The capacities are only hints; what matters is that Create fills DataVariables in
            // the slot order PostLoad and ExportData index into.
            CurveVariables = new Dictionary<DataReference, DataReference>(outputVec.Count);

            // Only the collection that the chosen fitting type uses is allocated, so for
            // HighPrecisionLinear and Manual ThresholdVariables is not created here, and for other
            // types AddCurveVariables is not created here.
            if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.HighPrecisionLinear)
            {
                AddCurveVariables = new List<DataReference>(2);
            }
            else if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.Manual)
            {
                AddCurveVariables = new List<DataReference>(1);
            }
            else
            {
                ThresholdVariables = new Dictionary<DataReference, DataReference>(outputVec.Count);
            }

            DataReference outputCountVariableRef;

            // write lock is needed
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                // This must be the first entry added, since every other method treats
                // DataVariables[0] as the X variable.
                DXVariableInfoDataObject dataVar = new DXVariableInfoDataObject("Number of Design Points", this.Container);
                dataVar.Variable = dpNumVariable;
                outputCountVariableRef = dataVar.GetDataReference();
                DataVariables.Add(outputCountVariableRef);
            }

            ColorWheel wheel = new ColorWheel(); // For each output parameter has a color...
            // Output i takes criteria entry i and becomes DataVariables slot i + 1; curves are
            // added in output-parameter order so those indices stay aligned.
            for(int i = 0;  i < outputVec.Count;  ++i)
            {
                IParameterItf param = outputVec[i];
                DataReference dataRef;
                DXParameterDataObject dpRef ;
                string curveNameBinding;
                // The parameter lookup, binding and display-name call are done under the add-in's
                // shared lock, as in ExportData and PostLoad.
                lock(Melmedex.DesignXplorer.Commands.Addin.Locker)
                {
                    dataRef = evalContainer.GetParameterDataReference(context, param.ID);
                    dpRef = context.Project.TryBind<DXParameterDataObject>(dataRef);
                    curveNameBinding = dpRef.GetDisplayName(DisplayParameterFullName);
                }

                ListCppVariable<double> curveVariable = new ListCppVariable<double>("current relative error:" + dataRef.Name);
                curveVariable.XData = _convergenceSteps;

                // Entry i of the criteria list is taken to be a list itself; the cast yields null
                // if it is not one.
                IListCpp convergenceRefinement = _convergenceCriteria[i] as IListCpp;
                curveVariable.YData = convergenceRefinement;

                DataReference curveDataRef;

                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    DXVariableInfoDataObject dataVar = new DXVariableInfoDataObject("Current Relative Error:" + curveNameBinding, this.Container);
                    dataVar.Variable = curveVariable;
                    curveDataRef = dataVar.GetDataReference();
                    DataVariables.Add(curveDataRef);
                }

                Color color = wheel.Next();
                // Blue and Red are skipped because the fixed maximum-error curves use Red and the
                // threshold and required curves use Blue.
                while(color == Palette.Blue || color == Palette.Red) // leave the two colors for other curves
                    color = wheel.Next();

                // The curve is plotted against the shared X variable from slot 0, and the render
                // object returned here is what the dictionaries store and later toggle.
                DataReference renderObject =
                    Melmedex.Graphics.Commands.AddVariableXYToChart.InvokeAndWait(
                   context, Chart, outputCountVariableRef, curveDataRef, curveNameBinding,
                   null);

                Melmedex.Graphics.Commands.SetRenderStyle.Create()
                    .SetLineColors(new Color[] { color })
                    .SetLineStyle(RenderStyle.LineStyles.Solid)
                    .SetLineWidth(2)
                    .SetDotStyle(RenderStyle.DotStyles.Triangle)
                    .SetSymbolSize(5)
                    .SetRenderObject(renderObject)
                    .InvokeAndWait(context);
                using (context.ContainerWriteLock(renderObject.Container))
                {
                    // RelativeOrder numbers the curves from 1 in creation order: per-output curves
                    // get 1 to n and the extra curves continue after them.
                    context.Project.SetProperty(renderObject, "RelativeOrder", i + 1);
                }
                CurveVariables.Add(dataRef, renderObject);

                // In Manual mode visibility follows each parameter's auto-refinement flag;
                // otherwise the base class method is called directly, which bypasses this class's
                // override and leaves the curve's Enabled property and IsUpToDate alone.
                if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.Manual)
                {
                    SyncCurveVisibilityWithRefinementFlag(context, renderObject, dataRef);
                }
                else
                {
                    base.SetParameterEnabled(context, dataRef, true);
                }

                Melmedex.Graphics.Commands.LinkVariableToChartXYAxes.InvokeAndWait(context,
                   Chart,
                   XAxis,
                   YLeftAxis,
                   renderObject);
            }


            if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.HighPrecisionLinear)
            {
                // Maximum Relative Error
                IListCpp convergenceRefinement1 = _convergenceCriteria[outputVec.Count] as IListCpp;
                // For HighPrecisionLinear, criteria entry n (the maximum relative error) becomes
                // DataVariables slot n + 1 and is drawn as a thick red dashed line with triangle
                // markers.
                ListCppVariable<double> curveVariableMaxError = new ListCppVariable<double>("maximum relative error for all output parameters");
                curveVariableMaxError.XData = _convergenceSteps;
                curveVariableMaxError.YData = convergenceRefinement1;

                DataReference dataRefMaxError;
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    DXVariableInfoDataObject dataVar = new DXVariableInfoDataObject("Maximum Relative Error", this.Container);
                    dataVar.Variable = curveVariableMaxError;
                    dataRefMaxError = dataVar.GetDataReference();
                    DataVariables.Add(dataRefMaxError);
                }

                // The result curve.
                DataReference renderObject1 =
                    Melmedex.Graphics.Commands.AddVariableXYToChart.InvokeAndWait(
                   context, Chart, outputCountVariableRef, dataRefMaxError,
                    Message.Format("Maximum Relative Error"),
                   null);

                Melmedex.Graphics.Commands.SetRenderStyle.Create()
                    .SetLineColors(new Color[] { Palette.Red })
                    .SetLineStyle(RenderStyle.LineStyles.Dash)
                    .SetLineWidth(4)
                    .SetDotStyle(RenderStyle.DotStyles.Triangle)
                    .SetSymbolSize(5)
                    .SetRenderObject(renderObject1)
                    .InvokeAndWait(context);
                using (context.ContainerWriteLock(renderObject1.Container))
                {
                    context.Project.SetProperty(renderObject1, "RelativeOrder", outputVec.Count + 1);
                }
                AddCurveVariables.Add(renderObject1);

                Melmedex.Graphics.Commands.LinkVariableToChartXYAxes.InvokeAndWait(context,
                    Chart,
                    XAxis,
                    YLeftAxis,
                    renderObject1);

                // maximum relative error required
                IListCpp convergenceRefinement2 = _convergenceCriteria[outputVec.Count + 1] as IListCpp;
                // Criteria entry n + 1 becomes slot n + 2; its render object is the second entry
                // of AddCurveVariables, which ExportData reads by position.
                ListCppVariable<double> curveVariableMaxError2 = new ListCppVariable<double>("maximum relative error required for all output parameters");
                curveVariableMaxError2.XData = _convergenceSteps;
                curveVariableMaxError2.YData = convergenceRefinement2;

                DataReference dataRefMaxError2;
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    DXVariableInfoDataObject dataVar = new DXVariableInfoDataObject("Maximum Relative Error Required", this.Container);
                    dataVar.Variable = curveVariableMaxError2;
                    dataRefMaxError2 = dataVar.GetDataReference();
                    DataVariables.Add(dataRefMaxError2);
                }

                // The result curve.
                DataReference renderObject2 =
                    Melmedex.Graphics.Commands.AddVariableXYToChart.InvokeAndWait(
                   context, Chart, outputCountVariableRef, dataRefMaxError2,
                     Message.Format("Maximum Relative Error Required"),
                   null);

                // The required curve is drawn with no line, as a solid blue fill.
                Melmedex.Graphics.Commands.SetRenderStyle.Create()
                    .SetLineStyle(RenderStyle.LineStyles.None)
                    .SetFillColors(new Color[] { Palette.Blue })
                    .SetFillStyle(RenderStyle.FillStyles.Solid)
                    .SetRenderObject(renderObject2)
                    .InvokeAndWait(context);
                using (context.ContainerWriteLock(renderObject2.Container))
                {
                    context.Project.SetProperty(renderObject2, "RelativeOrder", outputVec.Count + 2);
                }
                AddCurveVariables.Add(renderObject2);

                Melmedex.Graphics.Commands.LinkVariableToChartXYAxes.InvokeAndWait(context,
                    Chart,
                    XAxis,
                    YLeftAxis,
                    renderObject2);
            }
            else if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.Manual)
            {
                // For Manual, the single threshold list at criteria entry n becomes DataVariables
                // slot n + 1 and is drawn as a blue fill; its render object is
                // AddCurveVariables[0].
                IListCpp convergenceRefinement = _convergenceCriteria[outputVec.Count] as IListCpp;
                ListCppVariable<double> curveVariableThreshold = new ListCppVariable<double>("threshold");
                curveVariableThreshold.XData = _convergenceSteps;
                curveVariableThreshold.YData = convergenceRefinement;

                DataReference dataRefThreshold;
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    DXVariableInfoDataObject dataVar = new DXVariableInfoDataObject("Convergence Threshold", this.Container);
                    dataVar.Variable = curveVariableThreshold;
                    dataRefThreshold = dataVar.GetDataReference();
                    DataVariables.Add(dataRefThreshold);
                }

                // The result curve.
                DataReference renderObjectThreshold =
                    Melmedex.Graphics.Commands.AddVariableXYToChart.InvokeAndWait(
                   context, Chart, outputCountVariableRef, dataRefThreshold, Message.Format("Convergence Threshold"),
                   null);

                Melmedex.Graphics.Commands.SetRenderStyle.Create()
                    .SetLineStyle(RenderStyle.LineStyles.None)
                    .SetFillColors(new Color[] { Palette.Blue })
                    .SetFillStyle(RenderStyle.FillStyles.Solid)
                    .SetRenderObject(renderObjectThreshold)
                    .InvokeAndWait(context);
                using (context.ContainerWriteLock(renderObjectThreshold.Container))
                {
                    context.Project.SetProperty(renderObjectThreshold, "RelativeOrder", outputVec.Count + 1);
                }
                AddCurveVariables.Add(renderObjectThreshold);

                Melmedex.Graphics.Commands.LinkVariableToChartXYAxes.InvokeAndWait(context,
                    Chart,
                    XAxis,
                    YLeftAxis,
                    renderObjectThreshold);
            }
            else
            {
                // All other fitting types get per-output required-error curves plus a
                // maximum-unconverged curve, built in CreateVariables after the current-error
                // curves so the DataVariables slots continue from n + 1.
                CreateVariables(context, outputVec, evalContainer, outputCountVariableRef);
            }

            // Reached only when the criteria list passed the size check and every curve was built.
            IsUpToDate = true;
        }

        /// <summary>
        /// Adds, for each output i, the required-error list at criteria entry n + i as
        /// DataVariables slot n + i + 1, then the maximum unconverged error at entry 2n as slot 2n
        /// + 1. With n = 2 the required curves fill slots 3 and 4 and the maximum fills slot 5.
        /// </summary>
        private void CreateVariables(IFullContext context, List<IParameterItf> outputVec, EvaluationContainer container,
            DataReference numberofDPsVariableRef)
        {
            ColorWheel wheel = new ColorWheel(); // For each output parameter has a color...
            for(int i = 0;  i < outputVec.Count;  ++i)
            {
                IParameterItf param = outputVec[i];
                DataReference dataRef;
                DXParameterDataObject dpRef ;
                string curveNameBinding;
                lock(Melmedex.DesignXplorer.Commands.Addin.Locker)
                {
                    dataRef = container.GetParameterDataReference(context, param.ID);
                    dpRef = context.Project.TryBind<DXParameterDataObject>(dataRef);
                    curveNameBinding = dpRef.GetDisplayName(DisplayParameterFullName);
                }

                // The required-error lists follow the n current-error lists, so output i's list is
                // at n + i, not at i.
                IListCpp convergenceRefinement = _convergenceCriteria[outputVec.Count + i] as IListCpp;
                ListCppVariable<double> curveVariable = new ListCppVariable<double>("relative error required:" + dataRef.Name);
                curveVariable.XData = _convergenceSteps;
                curveVariable.YData = convergenceRefinement;

                DataReference curveDataRef;
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    DXVariableInfoDataObject dataVar = new DXVariableInfoDataObject("Relative Error Required:" + curveNameBinding, this.Container);
                    dataVar.Variable = curveVariable;
                    curveDataRef = dataVar.GetDataReference();
                    DataVariables.Add(curveDataRef);
                }

                Color color = wheel.Next();
                while(color == Palette.Blue || color == Palette.Red)
                    color = wheel.Next();

                DataReference renderObject =
                    Melmedex.Graphics.Commands.AddVariableXYToChart.InvokeAndWait(
                   context, Chart, numberofDPsVariableRef, curveDataRef, curveNameBinding + " : " + Message.Format("accuracy required"),
                   null);

                Melmedex.Graphics.Commands.SetRenderStyle.Create()
                    .SetLineStyle(RenderStyle.LineStyles.None)
                    .SetFillColors(new Color[] { color })
                    .SetFillStyle(RenderStyle.FillStyles.Solid)
                    .SetRenderObject(renderObject)
                    .InvokeAndWait(context);
                using (context.ContainerWriteLock(renderObject.Container))
                {
                    // Required curves take RelativeOrder n + 1 to 2n, after the current-error
                    // curves.
                    context.Project.SetProperty(renderObject, "RelativeOrder", outputVec.Count + i + 1);
                }
                ThresholdVariables.Add(dataRef, renderObject);
                base.SetParameterEnabled(context, dataRef, true);

                Melmedex.Graphics.Commands.LinkVariableToChartXYAxes.InvokeAndWait(context,
                  Chart,
                  XAxis,
                  YLeftAxis,
                  renderObject);
            }

            // Maximum Relative Error
            IListCpp mixError = _convergenceCriteria[outputVec.Count*2] as IListCpp;
            // The last criteria entry, at 2n, holds the maximum unconverged value.
            ListCppVariable<double> curveVariableMaxError = new ListCppVariable<double>("maximum relative error of output parameters unconverged");
            curveVariableMaxError.XData = _convergenceSteps;
            curveVariableMaxError.YData = mixError;

            DataReference dataRefMaxError;
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                DXVariableInfoDataObject dataVar = new DXVariableInfoDataObject("Maximum Relative Error Unconverged", this.Container);
                dataVar.Variable = curveVariableMaxError;
                dataRefMaxError = dataVar.GetDataReference();
                DataVariables.Add(dataRefMaxError);
            }

            // The same data is labelled as a relative error for NonLinear and as a ratio for any
            // other type that reaches here.
            string maxErrorCurveName = _fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.NonLinear ?
                Message.Format("Maximum Relative Error Unconverged") : Message.Format("Maximum Ratio Unconverged");

            DataReference renderObject1 =
                Melmedex.Graphics.Commands.AddVariableXYToChart.InvokeAndWait(
               context, Chart, numberofDPsVariableRef, dataRefMaxError, maxErrorCurveName, null);

            Melmedex.Graphics.Commands.SetRenderStyle.Create()
                .SetLineColors(new Color[] { Palette.Red })
                .SetLineStyle(RenderStyle.LineStyles.Dash)
                .SetLineWidth(4)
                .SetDotStyle(RenderStyle.DotStyles.Triangle)
                .SetSymbolSize(5)
                .SetRenderObject(renderObject1)
                .InvokeAndWait(context);
            using (context.ContainerWriteLock(renderObject1.Container))
            {
                context.Project.SetProperty(renderObject1, "RelativeOrder", outputVec.Count * 2 + 1);
            }
            // This render object is added to AddCurveVariables, which Create allocates only for
            // HighPrecisionLinear and Manual.
            AddCurveVariables.Add(renderObject1);

            Melmedex.Graphics.Commands.LinkVariableToChartXYAxes.InvokeAndWait(context,
                Chart,
                XAxis,
                YLeftAxis,
                renderObject1);
        }

        #endregion

        #region Copy

        /// <summary>
        /// Duplicates the properties.  This is used instead of a copy constructor because chart
        /// objects and objects created via this object are tightly coupled at the time of creation.
        /// </summary>
        /// <param name="sourceChart">The source chart.</param>
        public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
        {
            // After the base copy, the axis settings are duplicated by the names of this class's
            // axis fields, XAxis and YLeftAxis.
            base.DuplicateProperties(context, sourceChart);
            DuplicateGraphicsAxesProperties(context, sourceChart, new string[] { "XAxis", "YLeftAxis" });
        }

        #endregion

        #region Update

        /// <summary>
        /// Update the state of the chart.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="modifiedProperties"></param>
        public override void Update(IFullContext context, List<string> modifiedProperties = null)
        {
            // Any exception marks the chart as out of date with an error, is written to the trace
            // and is then rethrown to the caller.
            try
            {
                base.Update(context, modifiedProperties);

                // Manual mode re-applies each curve's auto-refinement flag on every update, so
                // toggling that flag on a parameter shows or hides its curve.
                if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.Manual)
                {
                    foreach(KeyValuePair<DataReference, DataReference> p in CurveVariables)
                    {
                        DataReference dataReference = p.Key;
                        DataReference renderObject = p.Value;

                        SyncCurveVisibilityWithRefinementFlag(context, renderObject, dataReference);
                    }
                }

                // Labels are refreshed only when DisplayParameterFullName is among the modified
                // properties; a null list skips this step.
                if(modifiedProperties != null && modifiedProperties.Contains("DisplayParameterFullName"))
                {
                    foreach(KeyValuePair<DataReference, DataReference> p in CurveVariables)
                    {
                        DataReference dataReference = p.Key;
                        DataReference renderObject = p.Value;

                        DXParameterDataObject dpRef = context.Project.TryBind<DXParameterDataObject>(dataReference);

                        string displayText;
                        using (context.ContainerReadLock(renderObject.Container))
                        {
                            displayText = (string)context.Project.GetProperty(renderObject, "Label");
                        }

                        // The label is written only when it differs, which avoids taking a write
                        // lock when nothing changes.
                        if(displayText != dpRef.GetDisplayName(DisplayParameterFullName))
                        {
                            using (context.ContainerWriteLock(renderObject.Container))
                            {
                                context.Project.SetProperty(renderObject, "Label", dpRef.GetDisplayName(DisplayParameterFullName));
                            }
                        }
                    }

                    foreach(KeyValuePair<DataReference, DataReference> p in ThresholdVariables)
                    {
                        DataReference dataReference = p.Key;
                        DataReference renderObject = p.Value;

                        DXParameterDataObject dpRef = context.Project.TryBind<DXParameterDataObject>(dataReference);

                        string displayText;
                        using (context.ContainerReadLock(renderObject.Container))
                        {
                            displayText = (string)context.Project.GetProperty(renderObject, "Label");
                        }

                        if(displayText != dpRef.GetDisplayName(DisplayParameterFullName))
                        {
                            using (context.ContainerWriteLock(renderObject.Container))
                            {
                                // Required-error labels carry the " : accuracy required" suffix
                                // that CreateVariables gave them.
                                context.Project.SetProperty(renderObject, "Label", dpRef.GetDisplayName(DisplayParameterFullName) + " : " + Message.Format("accuracy required"));
                            }
                        }
                    }
                }

                IsUpToDate = true;
            }
            catch(Exception e)
            {
                // The exception is recorded before rethrow so the chart shows as errored even
                // though the caller also sees the exception.
                SetErrorState(UpdatableEntityState.OutOfDateWithError, e);
                TraceWriter.WriteLine(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Makes a Manual-mode curve follow its parameter's "EnableAutoRefinement" property, using
        /// the parameter's enabled-list entry to decide whether anything needs to change.
        /// </summary>
        private void SyncCurveVisibilityWithRefinementFlag(IFullContext context,
            DataReference curve, DataReference paramRef)
        {
            bool enableAutoRefinement;
            using (context.ContainerReadLock(paramRef.Container))
            {
                enableAutoRefinement = (bool)context.Project.GetProperty(paramRef, "EnableAutoRefinement");
            }

            if(enableAutoRefinement)
            {
                // When the flag is on, the curve is switched on only if the parameter has no entry
                // yet; an existing entry, whatever its value, is left as it is.
                if(!ParameterIsEnabled.ContainsKey(paramRef))
                {
                    base.SetParameterEnabled(context, paramRef, true);
                    using (context.ContainerWriteLock(curve.Container))
                    {
                        context.Project.SetProperty(curve, "Enabled", true);
                    }
                }
            }
            else
            {
                // When the flag is off, the parameter is dropped from the enabled list and the
                // curve is disabled, whether or not it had an entry.
                if(ParameterIsEnabled.ContainsKey(paramRef))
                {
                    RemoveFromParameterEnabledList(paramRef);
                }

                using (context.ContainerWriteLock(curve.Container))
                {
                    context.Project.SetProperty(curve, "Enabled", false);
                }
            }
        }


        #endregion

        #region Delete

        /// <summary>
        /// Delete this instance.
        /// </summary>
        /// <param name="context">The Context.</param>
        public override IEnumerable<Melmedex.Core.DataModel.DataObjects.DataObject> Delete(IFullContext context)
        {
            // Starts from the objects the base class deletes and adds the variable data objects
            // this chart created, so they are removed with it.
            List<Melmedex.Core.DataModel.DataObjects.DataObject> objectsToBeDeleted = new List<Melmedex.Core.DataModel.DataObjects.DataObject>(base.Delete(context));

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                // DataVariables is null when Create returned early or Delete already ran; binds
                // that yield null are filtered out before the results are added.
                if (DataVariables != null)
                {
                    // Convert to data variable references, since may have deleted an unsaved chart.
                    objectsToBeDeleted.AddRange(
                        DataVariables.Select(dataRef => context.Project.Bind<DXVariableInfoDataObject>(dataRef)).
                        Where(dataVar => dataVar != null));
                    DataVariables = null;
                }
            }

            // The lists belong to the metamodel and are only released here, not cleared.
            _convergenceSteps = null;
            _convergenceCriteria = null;

            return objectsToBeDeleted;
        }

        #endregion

        #region ExportData

        /// <summary>
        /// Builds the export as rows: three header rows (chart title, curve names, column labels)
        /// followed by one row per convergence step holding the X value and then one value per
        /// exported curve.
        /// </summary>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            List<LineFields> lines = new List<LineFields>();

            // The header rows are filled while the data rows are built and are inserted at the
            // front only at the end, so data row k stays at lines[k] during the loops.
            CommentedLineFields curveNames = new CommentedLineFields(); // curve names
            CommentedLineFields chartTitle = new CommentedLineFields(1); // title
            LineFields labelRow = new LineFields(); // column label, e.g. X axis name,  "curve1", "curve2"...

            // If the X variable has no data, an empty list is returned with no header rows.
            DXVariableInfoDataObject dataVar0 = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[0]);
            if(dataVar0.Variable == null)
                return lines;

            ListCppVariable<int> dataVariable0 = dataVar0.Variable as ListCppVariable<int>;
            // The step count of the X variable sets the row count for every column; with 4 steps,
            // 4 data rows are created, each starting with its X value cast to int.
            for(int k = 0;  k < dataVariable0.DataCount;  ++k)
            {
                lines.Add(new LineFields()
                {
                    (int)dataVariable0.XData[k]
                }
                );
            }

            string yLeftBinding;
            using (context.ContainerReadLock(XAxis.Container))
            {
                string xLabel = ((string)context.Project.GetProperty(XAxis, "DisplayText"));
                labelRow.Add(xLabel);
                yLeftBinding = ((string)context.Project.GetProperty(YLeftAxis, "DisplayText"));
            } // curve label row

            EvaluationContainer evalContainer = Container as EvaluationContainer;
            IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(Model);

            IParameterSetItf paramSet = metaModel.ParameterSet;

            List<IParameterItf> outputVec = ParameterSetHelper.GetOutputParamVec(paramSet);
            // Only outputs that have an entry in the enabled list, are enabled and have a curve
            // are exported; each one takes DataVariables slot i + 1.
            for(int i = 0;  i < outputVec.Count;  ++i)
            {
                IParameterItf param = outputVec[i];
                DataReference dataRef;
                lock(Melmedex.DesignXplorer.Commands.Addin.Locker)
                {
                    dataRef = evalContainer.GetParameterDataReference(context, param.ID);
                }
                bool enableCurve;
                // A parameter with no entry in the enabled list adds no column and no name.
                if(ParameterIsEnabled.TryGetValue(dataRef, out enableCurve))
                {
                    DataReference curveRef;
                    if(enableCurve && CurveVariables.TryGetValue(dataRef, out curveRef))
                    {
                        dataVar0 = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[i + 1]);
                        if(dataVar0.Variable == null)
                            return lines;
                        ListCppVariable<double> dataVariable = dataVar0.Variable as ListCppVariable<double>;
                        for(int k = 0;  k < dataVariable0.DataCount;  ++k)
                        {
                            // Values are appended across rows in column order; with 2 enabled
                            // outputs and 4 steps each data row ends up as X, value1, value2.
                            lines[k].AddObject(dataVariable.YData[k]);
                        }

                        using (context.ContainerReadLock(curveRef.Container))
                        {
                            string curveNameItem = ((string)context.Project.GetProperty(curveRef, "DisplayText"));
                            curveNames.Add(curveNameItem);
                            string curveLabel = curveNameItem + ":" + yLeftBinding;
                            labelRow.Add(curveLabel);
                        }
                    }
                }
            }

            // The two HighPrecisionLinear maximum curves are always exported, read from slots n +
            // 1 and n + 2 and labelled with their display text plus "[%]".
            if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.HighPrecisionLinear)
            {
                for(int i = 0;  i < 2;  ++i)
                {
                    // A null variable here returns the rows built so far, without the header rows.
                    dataVar0 = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[outputVec.Count + 1 + i]);
                    if(dataVar0.Variable == null)
                        return lines;
                    ListCppVariable<double> dataVariable = dataVar0.Variable as ListCppVariable<double>;
                    for(int k = 0;  k < dataVariable0.DataCount;  ++k)
                    {
                        lines[k].AddObject(dataVariable.YData[k]);
                    }

                    DataReference curveRef = AddCurveVariables[i];
                    using (context.ContainerReadLock(curveRef.Container))
                    {
                        string curveNameItem = ((string)context.Project.GetProperty(curveRef, "DisplayText"));
                        string curveLabel = curveNameItem + "[%]";
                        labelRow.Add(curveLabel);
                    }
                }
            }
            else if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.Manual)
            {
                // Manual exports the single threshold column from slot n + 1, labelled only with
                // the curve's display text.
                dataVar0 = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[outputVec.Count + 1]);
                if(dataVar0.Variable == null)
                    return lines;
                ListCppVariable<double> dataVariable = dataVar0.Variable as ListCppVariable<double>;
                for(int k = 0;  k < dataVariable0.DataCount;  ++k)
                {
                    lines[k].AddObject(dataVariable.YData[k]);
                }

                DataReference curveRef = AddCurveVariables[0];
                using (context.ContainerReadLock(curveRef.Container))
                {
                    string curveNameItem = ((string)context.Project.GetProperty(curveRef, "DisplayText"));
                    labelRow.Add(curveNameItem);
                }
            }
            else
            {
                // Other fitting types export each enabled output's required-error curve from slot
                // n + i + 1, labelled like the current-error columns.
                for(int i = 0;  i < outputVec.Count;  ++i)
                {
                    IParameterItf param = outputVec[i];
                    DataReference dataRef;
                    lock(Melmedex.DesignXplorer.Commands.Addin.Locker)
                    {
                        dataRef = evalContainer.GetParameterDataReference(context, param.ID);
                    }
                    bool enableThreshold;
                    if(ParameterIsEnabled.TryGetValue(dataRef, out enableThreshold))
                    {
                        DataReference thresholdRef;
                        if(enableThreshold && ThresholdVariables.TryGetValue(dataRef, out thresholdRef))
                        {
                            // Only the required-error columns are exported for these types; the
                            // maximum-unconverged variable in slot 2n + 1 is not read.
                            dataVar0 = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[outputVec.Count + i + 1]);
                            if(dataVar0.Variable == null)
                                return lines;
                            ListCppVariable<double> dataVariable = dataVar0.Variable as ListCppVariable<double>;
                            for(int k = 0;  k < dataVariable0.DataCount;  ++k)
                            {
                                lines[k].AddObject(dataVariable.YData[k]);
                            }

                            using (context.ContainerReadLock(thresholdRef.Container))
                            {
                                string curveNameItem = ((string)context.Project.GetProperty(thresholdRef, "DisplayText"));
                                curveNames.Add(curveNameItem);
                                string curveLabel = curveNameItem + ":" + yLeftBinding;
                                labelRow.Add(curveLabel);
                            }
                        }
                    }
                }
            }

            using (context.ContainerReadLock(Chart.Container))
            {
                chartTitle.Add((string)context.Project.GetProperty(Chart, "Title")); // the Chart title
            } 
            // The headers are inserted in this order so the title is row 0, the curve names row 1
            // and the column labels row 2.
            lines.Insert(0, chartTitle);
            lines.Insert(1, curveNames);
            lines.Insert(2, labelRow);
    
            return lines;
        }
        #endregion

        #region ParameterEnable

        /// <summary>
        /// Sets the state of a parameter.  If set to false, the corresponding entity in this table will be
        /// disabled (unchecked)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="parameter"></param>
        /// <param name="isEnabled"></param>
        public override bool SetParameterEnabled(IFullContext context, DataReference parameter, bool isEnabled)
        {
            // Routes single-parameter changes through EnableParameters so the matching curve is
            // toggled along with the enabled flag.
            return EnableParameters(context, parameter, isEnabled);
        }

        /// <summary>
        /// Sets the state of all output parameters.  If set to false, the corresponding entity in this table will be
        /// disabled (unchecked)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isEnabled"></param>
        public override bool SetAllParametersEnabled(IFullContext context, bool isEnabled)
        {
            // A null parameter makes EnableParameters apply the change to every entry in the
            // enabled list.
            return EnableParameters(context, null, isEnabled);
        }

        /// <summary>
        /// Exposes the fitting type read in Create or PostLoad, which decides which curve layout
        /// this chart uses.
        /// </summary>
        public Utils.enumFittingType GetFittingType()
        {
            return _fittingType;
        }

        #endregion ParameterEnable

        #region Custom

        /// <summary>
        /// Turn on and off of a curve based on the isEnble value, and update the chart
        /// </summary>
        /// <param name="context"></param>
        /// <param name="parameter"></param>
        /// <param name="isEnabled"></param>
        private bool EnableParameters(IFullContext context, DataReference parameter, bool isEnabled)
        {
            // Returns true when an output parameter was targeted or a curve was toggled; in that
            // case the chart is also marked out of date.
            bool bOutput = false;
            // The loop runs over a copy of the keys, so the enabled dictionary can be changed by
            // the base call inside the loop.
            List<DataReference> parameters = new List<DataReference>(ParameterIsEnabled.Keys);
            foreach(DataReference pa in parameters)
            {
                // A null parameter matches every entry; otherwise only the entry equal to the
                // given reference is processed.
                if(parameter == null || pa == parameter)
                {
                    // Targeting an output parameter yields true even if the base call reports no
                    // change.
                    if(parameter != null && parameter.Type == "OutputParameter")
                        bOutput = true;

                    // The curve and required-curve render objects are toggled only when the base
                    // class reports that it applied the change.
                    if(base.SetParameterEnabled(context, pa, isEnabled))
                    {
                        DataReference render;
                        if(CurveVariables.TryGetValue(pa, out render))
                        {
                            using (context.ContainerWriteLock(render.Container))
                            {
                                context.Project.SetProperty(render, "Enabled", isEnabled);
                            }
                            bOutput = true;
                        }

                        if(ThresholdVariables.TryGetValue(pa, out render))
                        {
                            using (context.ContainerWriteLock(render.Container))
                            {
                                context.Project.SetProperty(render, "Enabled", isEnabled);
                            }
                            bOutput = true;
                        }
                    }
                }
            }

            // Setting IsUpToDate to false flags the chart for a later update instead of redrawing
            // it here.
            if (bOutput)
            {
                using (context.ContainerWriteLock(this.Container.ContainerReference))
                {
                    this.SetProperty("IsUpToDate", false);
                }
            }
            return bOutput;
        }
        #endregion

        #region IPostLoadableEntity Members

        /// <summary>
        /// Post-loading; called by PostLoader.
        /// </summary>
        /// <param name="context"></param>
        public void PostLoad(IFullContext context)
        {
            // Restores the runtime data after loading: the criteria lists and fitting type are
            // re-read from the metamodel and re-attached to the existing variable data objects by
            // slot. If the metamodel cannot be bound, nothing is restored.
            IDXMetaModel metaModel = context.Project.TryBind<IDXMetaModel>(Model);
            if(metaModel == null)
                return;

            // The lists are fetched again here, because the variables persisted with the chart do
            // not hold these lists after loading.
            _convergenceSteps = metaModel.Setting["ID_ConvergenceSteps"] as IListCpp;
            _convergenceCriteria = metaModel.Setting["ID_ConvergenceCriteria"] as IListCpp;
            // Unlike Create, the fitting type is taken from the metamodel setting
            // "ID_MetaModelType".
            _fittingType = (Melmedex.DesignXplorer.Utils.enumFittingType)metaModel.Setting["ID_MetaModelType"];

            IParameterSetItf paramSet = metaModel.ParameterSet;

            List<IParameterItf> outputVec = ParameterSetHelper.GetOutputParamVec(paramSet);

            // The same size checks as in Create; too short a criteria list leaves the variables
            // without data.
            if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.HighPrecisionLinear)
            {
                if(_convergenceCriteria.Count < outputVec.Count + 2)
                {
                    // There are partial solutions, which means refinement is not done, but update is called.
                    // This could happen for ordering, in such case convergence data has not been generated yet.
                    return ;
                }
            }
            else if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.Manual)
            {
                if(_convergenceCriteria.Count < outputVec.Count + 1)
                {
                    // There are partial solutions, which means refinement is not done, but update is called.
                    // This could happen for ordering, in such case convergence data has not been generated yet.
                    return ;
                }
            }
            else
            {
                if(_convergenceCriteria.Count < outputVec.Count * 2 + 1)
                {
                    // There are partial solutions, which means refinement is not done, but update is called.
                    // This could happen for ordering, in such case convergence data has not been generated yet.
                    return ;
                }
            }


            // Recreate the Number of design point
            ListCppVariable<int> dpNumVariable = new ListCppVariable<int>("number of design points");
            dpNumVariable.XData = _convergenceSteps;
            dpNumVariable.YData = _convergenceSteps;

            // Slot 0 is rebound to a new X variable built the same way Create built it.
            DXVariableInfoDataObject dataVar = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[0]);
            dataVar.Variable = dpNumVariable;

            lock(Melmedex.DesignXplorer.Commands.Addin.Locker)
            {
                for(int i = 0;  i < outputVec.Count;  ++i)
                {
                    IParameterItf param = outputVec[i];

                    // The variable names here use each parameter's immutable id, not the data
                    // reference name that Create used.
                    string curveNameBinding = Melmedex.DesignXplorer.Commands.Addin.GetParamImmutableIdFromIParameterItf(param);

                    IListCpp convergenceRefinement = _convergenceCriteria[i] as IListCpp;
                    ListCppVariable<double> curveVariable = new ListCppVariable<double>("current relative error:" + curveNameBinding);
                    curveVariable.XData = _convergenceSteps;
                    curveVariable.YData = convergenceRefinement;

                    // Output i's current-error variable goes back into slot i + 1, the slot Create
                    // placed it in.
                    dataVar = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[i + 1]);
                    dataVar.Variable = curveVariable;
                }
            }

            // HighPrecisionLinear reattaches the maximum error to slot n + 1 and the required
            // maximum to slot n + 2.
            if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.HighPrecisionLinear)
            {
                // Maximum Relative Error
                IListCpp convergenceRefinement1 = _convergenceCriteria[outputVec.Count] as IListCpp;
                ListCppVariable<double> curveVariableMaxError = new ListCppVariable<double>("maximum relative error for all output parameters");
                curveVariableMaxError.XData = _convergenceSteps;
                curveVariableMaxError.YData = convergenceRefinement1;

                dataVar = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[outputVec.Count + 1]);
                dataVar.Variable = curveVariableMaxError;

                // maximum relative error required
                IListCpp convergenceRefinement2 = _convergenceCriteria[outputVec.Count + 1] as IListCpp;
                ListCppVariable<double> curveVariableMaxError2 = new ListCppVariable<double>("maximum relative error required for all output parameters");
                curveVariableMaxError2.XData = _convergenceSteps;
                curveVariableMaxError2.YData = convergenceRefinement2;

                dataVar = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[outputVec.Count + 2]);
                dataVar.Variable = curveVariableMaxError2;
            }
            else if(_fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.Manual)
            {
                IListCpp convergenceRefinement = _convergenceCriteria[outputVec.Count] as IListCpp;
                ListCppVariable<double> curveVariableThreshold = new ListCppVariable<double>("threshold");
                curveVariableThreshold.XData = _convergenceSteps;
                curveVariableThreshold.YData = convergenceRefinement;

                // For a Manual chart persisted with a version below 2, the per-output threshold
                // entries are removed and the remaining slot after them becomes the single
                // threshold curve.
                if(PersistedVersion < 2)
                {
                    int thresholdCount = ThresholdVariables.Count;
                    // Removing from the highest index down keeps the lower indices valid; with n =
                    // 2 and 2 thresholds, slot 4 is removed and then slot 3, and the entry that
                    // followed them moves down to slot 3 (n + 1).
                    for(int i = thresholdCount - 1; i >= 0; --i)
                    {
                        using (Container.LockForWrites(context))
                        {
                            var dataObject = Container.GetDataObject(DataVariables[1 + outputVec.Count + i]);
                            Container.DeleteDataObject(dataObject);
                            DataVariables.RemoveAt(1 + outputVec.Count + i);
                        }
                    }

                    // The removed thresholds' render objects are also taken off the chart before
                    // the map is cleared.
                    foreach(KeyValuePair<DataReference, DataReference> p in ThresholdVariables)
                    {
                        Melmedex.Graphics.Commands.RemoveVariableFromChart.InvokeAndWait(context, p.Value);
                    }

                    ThresholdVariables.Clear();

                    // After the removals, slot n + 1 holds the variable that now carries the
                    // single threshold list.
                    dataVar = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[outputVec.Count + 1]);
                    dataVar.Variable = curveVariableThreshold;

                    // The existing curve is restyled to match Create's threshold style: no line,
                    // no markers and a solid blue fill.
                    var updates = new Dictionary<string, object>(4);
                    updates.Add("LineStyle", RenderStyle.LineStyles.None);
                    updates.Add("DotStyle", RenderStyle.DotStyles.None);
                    updates.Add("FillColors", new Color[] { Palette.Blue });
                    updates.Add("FillStyle", RenderStyle.FillStyles.Solid);

                    VariableXY curve = context.Project.Bind<VariableXY>(AddCurveVariables[0]);
                    using (context.ContainerWriteLock(AddCurveVariables[0].Container))
                    {
                        RenderStyle renderStyle = context.Project.Bind<RenderStyle>(curve.Style);
                        renderStyle.SetProperties(updates);
                    }

                    // The label is set under the chart container's write lock, and the migrated
                    // curve gets the same label Create gives a new threshold curve.
                    using (context.ContainerWriteLock(Chart.Container))
                    {
                        context.Project.SetProperty(AddCurveVariables[0], "Label", Message.Format("Convergence Threshold"));
                    }
                }
                else
                {
                    // Charts at version 2 or above already use the single-threshold layout, so
                    // only the data list is reattached.
                    dataVar = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[outputVec.Count + 1]);
                    dataVar.Variable = curveVariableThreshold;
                }
            }
            else
            {
                // Other types reattach each output's required-error list at criteria entry n + i
                // to slot n + i + 1.
                lock(Melmedex.DesignXplorer.Commands.Addin.Locker)
                {
                    for(int i = 0;  i < outputVec.Count;  ++i)
                    {
                        IParameterItf param = outputVec[i];

                        string curveNameBinding = Melmedex.DesignXplorer.Commands.Addin.GetParamImmutableIdFromIParameterItf(param);

                        IListCpp convergenceRefinement = _convergenceCriteria[outputVec.Count + i] as IListCpp;
                        ListCppVariable<double> curveVariable = new ListCppVariable<double>("relative error required:" + curveNameBinding);
                        curveVariable.XData = _convergenceSteps;
                        curveVariable.YData = convergenceRefinement;

                        dataVar = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[outputVec.Count + i + 1]);
                        dataVar.Variable = curveVariable;
                    }
                }

                // Maximum Relative Error
                IListCpp mixError = _convergenceCriteria[outputVec.Count * 2] as IListCpp;
                ListCppVariable<double> curveVariableMaxError = new ListCppVariable<double>("maximum relative error of output parameters unconverged");
                curveVariableMaxError.XData = _convergenceSteps;
                curveVariableMaxError.YData = mixError;

                // The maximum-unconverged list from criteria entry 2n goes back into the last
                // slot, 2n + 1.
                dataVar = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[outputVec.Count * 2 + 1]);
                dataVar.Variable = curveVariableMaxError;
            }
        }

        #endregion IPostLoadableEntity Members
    }
}
