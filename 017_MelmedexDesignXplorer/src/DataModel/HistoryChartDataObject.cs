/*
 * Maintains an optimization history chart for one goal: an XY chart that plots the goal's
 * convergence values per step, together with constraint, bound, target-value, candidate and
 * response-surface series. Create builds the chart and twelve variable data objects whose order in
 * DataVariables is fixed, and Update, ExportData and PostLoad reach them by index. Update enables
 * and labels the curves from the goal's constraint and objective type and from the optimization
 * method's name. ExportData turns the same series into text rows with title and header lines.
 * After loading, PostLoad rebinds each stored variable to the goal's convergence lists, and
 * Migrate appends the curves that charts saved below version 6 lack, so their layout matches.
 * Delete hands the variable data objects back together with the chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melviren.ComponentSystem;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;
using Melmedex.Utilities.FormatWriter;
using LineStyles = Melmedex.Graphics.Data.RenderStyle.LineStyles;
using DotStyles = Melmedex.Graphics.Data.RenderStyle.DotStyles;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Registers the class as the "HistoryChart" data entity with the "History" label, and marks it
    /// as a history chart for the DesignXplorer chart registry.
    /// </summary>
    [DataEntity(EntityType, Label = HistoryChartDataObject.ChartTypeName, Exposure = ExposureLevel.Base, MemberApplicabilityHandler = typeof(BaseChartDataObjectMemberApplicabilityHandler), IsParameterizable = false)]
    [DXChart(enumChartType.History, IconName = "DXHistoryChart")]
    public class HistoryChartDataObject : BaseChartDataObject, IPostLoadableEntity
    {
        #region Constant Members

        /// <summary>
        /// Besides naming the entity, Delete uses this string as the name of the property it clears
        /// on the optimization criterion.
        /// </summary>
        public const string EntityType = "HistoryChart";
        /// <summary>
        /// Used as the entity label and, once localized, as the initial chart title until Update
        /// replaces it.
        /// </summary>
        public const string ChartTypeName = "History";

        #endregion

        #region Nested Types

        /// <summary>
        /// Selects the X-axis label in Update: ByIteration shows "Number of Iterations" and any
        /// other value shows "Number of Points". The second member takes the value 2.
        /// </summary>
        public enum XAxisDescription
        {
            ByPoint = 1,
            ByIteration
        };

        #endregion

        #region Internal Data
        /// <summary>
        /// The goal's convergence lists. They are captured in Create and again in PostLoad, fed
        /// into the chart variables as X and Y data, and set to null in Delete. The three *Steps
        /// lists supply step numbers and the others supply the Y values plotted against them.
        /// </summary>
        private IListCpp _convergenceSteps;
        private IListCpp _convergenceCandidatesSteps;
        private IListCpp _convergenceResponseSurfaceSteps;
        private IListCpp _convergenceValues;
        private IListCpp _convergenceGoalValues;
        private IListCpp _convergenceConstraintFirstValues;
        private IListCpp _convergenceConstraintSecondValues;
        private IListCpp _convergenceLowerBoundValues;
        private IListCpp _convergenceUpperBoundValues;
        private IListCpp _convergenceCandidatesValues;
        private IListCpp _convergenceResponseSurfaceValues;
        #endregion

        #region Properties (Public - DM) - These values ARE serialized

        /// <summary>
        /// Reference to the goal (IDXGoal) whose history is charted. Every method binds it to reach
        /// the goal's parameter, constraint, objective and convergence lists.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal, DeprecatedAlias = "ParametricGoal")]
        public DataReference OptimizationCriterion;

        /// <summary>
        /// X axis of the created chart, read from the chart's "XAxis" property in Create.
        /// CreateCurve links each curve to it, so it must be set before any curve is made.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference XAxis;

        /// <summary>
        /// Y axis of the created chart, read from the chart's "YAxis" property. Like XAxis, it must
        /// be set before CreateCurve runs.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference YLeftAxis;

        /// <summary>
        /// Variable data objects in a fixed order that other methods index directly: 0 steps, 1
        /// values, 2 constraint first, 3 constraint second, 4 lower bounds, 5 upper bounds, 6
        /// goals, 7 candidates, 8 candidate steps, 9 response surface, 10 response surface steps,
        /// 11 constant value steps. Set to null by Delete.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> DataVariables;

        /// <summary>
        /// Holds one entry, the goal's history (values) curve, whose label and X data Update
        /// changes.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> CurveVariables;

        /// <summary>
        /// Holds one entry, the target-value curve, which is enabled only when the goal type is
        /// TargetValue.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> GoalCurveVariables;

        /// <summary>
        /// Always holds two curves: the first constraint value and a second one that is used only
        /// for an Interval constraint.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> ConstraintCurveVariables;

        /// <summary>
        /// Holds the lower-bound curve at index 0 and the upper-bound curve at index 1.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> BoundCurveVariables;

        /// <summary>
        /// Holds one entry, the verification and candidate points curve, which is enabled for the
        /// MELMEDEX_ASO method.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> CandidatesCurveVariables;

        /// <summary>
        /// Holds one entry, the response surface points curve, which is enabled for the
        /// MELMEDEX_AMO method.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> ResponseSurfaceCurveVariables;

        #endregion

        /// <summary>
        /// Serialization constructor, don't use.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="owningContainer"></param>
        public HistoryChartDataObject(string name, DataObjectContainer owningContainer)
            : this(name, owningContainer, null)
        {
        }

        /// <summary>
        /// Localized curve and axis labels, built once per instance. Update applies them to the
        /// bound, candidate and response-surface curves and to the X axis.
        /// </summary>
        private readonly string _strLowerBoundLabel = Message.Format("Lower Bound Value");      //"Lower Bound Value";
        private readonly string _strUpperBoundLabel = Message.Format("Upper Bound Value");      //"Upper Bound Value";
        private readonly string _strCandidatesLabel = Message.Format("Verification and Candidate Points");      //"Verification and Candidate Points";
        private readonly string _strNumberIterations = Message.Format("Number of Iterations");      //"Number of Iterations";
        private readonly string _strNumberPoints = Message.Format("Number of Points");      //"Number of Points";
        private readonly string _strResponseSurfaceLabel = Message.Format("Response Surface Points"); //"Response Surface Points";

        /// <summary>
        /// Public constructor, to be used by the host.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="owningContainer"></param>
        /// <param name="goal"></param>
        public HistoryChartDataObject(string name, DataObjectContainer owningContainer, DataReference goal)
            : base(name, owningContainer)
        {
            // A null goal, as passed by the serialization constructor, leaves
            // OptimizationCriterion as it is, so a value restored from storage is not overwritten.
            if (goal != null)
                OptimizationCriterion = goal;

            // Turns off the base chart's axes and enabling input/output options for this chart
            // type.
            SupportAxes = false;
            SupportEnablingInput = false;
            SupportEnablingOutput = false;

            // Gives the chart a provisional localized "History" title. Update later replaces it
            // with one that names the optimization criterion.
            _title = Message.Format(ChartTypeName);
        }

        /// <summary>
        /// Current persisted version of this chart. Migrate upgrades any chart saved at 1 to 5 and
        /// skips one saved at 6 or higher, so raising this number needs a matching step in Migrate.
        /// </summary>
        public override int Version
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// Builds the chart, its step variables and all eight curves. The order of the CreateCurve
        /// calls and of the DataVariables.Add calls produces the index layout described on
        /// DataVariables. OptimizationCriterion must already refer to the goal.
        /// </summary>
        public override void Create(IFullContext context, DataReference model)
        {
            base.Create(context, model);

            // The bound goal supplies the parameter attributes, the constraint and goal types that
            // set the initial Enabled flags, and all the convergence lists.
            IDXGoal goal = context.Project.Bind<IDXGoal>(OptimizationCriterion);
            string str_wb2_unit, str_wb2_quantity, goalName;
            // Reads of the goal's unmanaged parameter are serialized on Addin.Locker here, as they
            // are in Update, ExportData, Migrate and PostLoad.
            lock (Addin.Locker)
            {
                str_wb2_quantity = UnmanagedParameterHelper.GetStringAttributeByName(goal.Parameter, "WB2Quantity", string.Empty);
                str_wb2_unit = UnmanagedParameterHelper.GetStringAttributeByName(goal.Parameter, "WB2Units", string.Empty);
            }

            // Keeps the lists returned by the goal's convergence properties. The same lists become
            // the X and Y data of every variable created below.
            _convergenceSteps = goal.ConvergenceSteps;
            _convergenceCandidatesSteps = goal.ConvergenceCandidatesSteps;
            _convergenceResponseSurfaceSteps = goal.ConvergenceResponseSurfaceSteps;
            _convergenceValues = goal.ConvergenceValues;
            _convergenceGoalValues = goal.ConvergenceGoalValues;
            _convergenceConstraintFirstValues = goal.ConvergenceConstraintFirstValues;
            _convergenceConstraintSecondValues = goal.ConvergenceConstraintSecondValues;
            _convergenceLowerBoundValues = goal.ConvergenceLowerBoundValues;
            _convergenceUpperBoundValues = goal.ConvergenceUpperBoundValues;
            _convergenceCandidatesValues = goal.ConvergenceCandidatesValues;
            _convergenceResponseSurfaceValues = goal.ConvergenceResponseSurfaceValues;
            // The chart is named after this object's base name. For a base name "P1" the chart
            // becomes "P1_Chart".
            goalName = GetDataIdentifier().BaseName;
            string chartName = goalName + "_Chart";

            // The X axis starts labelled "Number of Points". Update switches it to "Number of
            // Iterations" when the optimization method reports ByIteration.
            Chart = CreateXYChart.InvokeAndWait(context, chartName, _title, _strNumberPoints, Message.Format("Parameter Value"), null);
            using (context.ContainerWriteLock(Chart.Container))
            {
                // Both axes are read and changed under the chart container's write lock.
                // Auto-scaling is switched off on each of them.
                XAxis = (DataReference)context.Project.GetProperty(Chart, "XAxis");
                context.Project.SetProperty(XAxis, "AutoScale", false);
                YLeftAxis = (DataReference)context.Project.GetProperty(Chart, "YAxis");
                context.Project.SetProperty(YLeftAxis, "AutoScale", false);
            }

            // The capacities match the final counts: 12 data variables, 2 constraint curves, 2
            // bound curves and 1 of each other curve.
            DataVariables = new List<DataReference>(12);
            CurveVariables = new List<DataReference>(1);
            GoalCurveVariables = new List<DataReference>(1);
            ConstraintCurveVariables = new List<DataReference>(2);
            BoundCurveVariables = new List<DataReference>(2);
            CandidatesCurveVariables = new List<DataReference>(1);
            ResponseSurfaceCurveVariables = new List<DataReference>(1);

            // Step-number variables plot a step list against itself, and each serves as the X-data
            // variable for one group of curves.
            IListCppVariable steps = new ListCppVariable<int>("steps")
            {
                XData = _convergenceSteps,
                YData = _convergenceSteps
            };
            IListCppVariable candidateSteps = new ListCppVariable<int>("candidate steps")
            {
                XData = _convergenceCandidatesSteps,
                YData = _convergenceCandidatesSteps
            };

            IListCppVariable responseSurfaceSteps = new ListCppVariable<int>("response surface steps")
            {
                XData = _convergenceResponseSurfaceSteps,
                YData = _convergenceResponseSurfaceSteps
            };
            // Uses the ListCppVariable2ValuesIterator variant and feeds the constant-value curves
            // (the constraints, the goal, and the values curve for a parameter that is not
            // varied).
            IListCppVariable constantCurveSteps = new ListCppVariableBase<int, ListCppVariable2ValuesIterator>("constant value steps")
            {
                XData = _convergenceSteps,
                YData = _convergenceSteps
            };
            DataReference stepsData, candidateStepsDataRef, responseSurfaceStepsDataRef, constantCurveStepsDataRef;
            // Only the steps object is appended now, as index 0. The other three references are
            // kept and appended later, each right after the curve that pairs with it, so they land
            // at indices 8, 10 and 11.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                DXVariableInfoDataObject stepsDO = new DXVariableInfoDataObject("steps", Container) { Variable = steps };
                stepsData = stepsDO.GetDataReference();
                this.DataVariables.Add(stepsData);

                DXVariableInfoDataObject candidateStepsDO = new DXVariableInfoDataObject(candidateSteps.Name, Container) { Variable = candidateSteps };
                candidateStepsDataRef = candidateStepsDO.GetDataReference();

                DXVariableInfoDataObject responseSurfaceStepsDO = new DXVariableInfoDataObject(responseSurfaceSteps.Name, Container) { Variable = responseSurfaceSteps };
                responseSurfaceStepsDataRef = responseSurfaceStepsDO.GetDataReference();

                DXVariableInfoDataObject constantCurveStepsDO = new DXVariableInfoDataObject(constantCurveSteps.Name, Container) { Variable = constantCurveSteps };
                constantCurveStepsDataRef = constantCurveStepsDO.GetDataReference();
            }

            string optName;
            // The criterion's DisplayText labels both the values curve and the first constraint
            // curve when they are created.
            using (context.ContainerReadLock(OptimizationCriterion.Container))
            {
                optName = (string)context.Project.GetProperty(OptimizationCriterion, "DisplayText");
            }
            // The wheel is advanced once per curve before the bound curves. Migrate repeats three
            // Next calls so that its filtered bound colors come out the same as here.
            ColorWheel wheel = new ColorWheel();
            // colors that shouldn't be used for Lower Bound and Upper Bound curves
            Color[] filterColors = new Color[] { Palette.Blue, Palette.Red };
            Color color = wheel.Next();

            // Add the Goal History curve
            this.CurveVariables.Add(this.CreateCurve(context, "values", true, str_wb2_unit, str_wb2_quantity, optName, false, this._convergenceSteps, this._convergenceValues, ChartColors.HistoryColor,
                         stepsData, 5, 2, LineStyles.Solid, DotStyles.Triangle, false, 1));

            // Add the Constraint History curves (always add 2, the second one is only enabled for an interval)
            color = wheel.Next();
            // The first constraint curve is enabled for any constraint other than Unconstrained.
            // It is drawn as a hatched line against the constant steps and gets relative order 2.
            this.ConstraintCurveVariables.Add(this.CreateCurve(context, "constraint first", goal.Constraint != enumConstraintType.Unconstrained, str_wb2_unit, str_wb2_quantity,
                optName, true, this._convergenceSteps, this._convergenceConstraintFirstValues, ChartColors.ConstraintColor,
                         constantCurveStepsDataRef, 5, 2, LineStyles.Hatch, DotStyles.None, true, 2));
            // The value taken from the wheel here is not used for a curve. The call only advances
            // the wheel, which affects the colors the bound curves get below.
            color = wheel.Next();
            // The second constraint curve is always created but enabled only for an Interval
            // constraint, so index 3 exists in every chart.
            this.ConstraintCurveVariables.Add(this.CreateCurve(context, "constraint second", goal.Constraint == enumConstraintType.Interval, str_wb2_unit, str_wb2_quantity,
                string.Empty, true, this._convergenceSteps, this._convergenceConstraintSecondValues, ChartColors.ConstraintColor,
                         constantCurveStepsDataRef, 5, 2, LineStyles.Hatch, DotStyles.None, true, 3));

            // Add the Lower Bound and Upper Bound
            Color LBcolor = ChartColors.NextColorFiltered(wheel, filterColors);
            // The bound colors come from the wheel with Palette.Blue and Palette.Red filtered out.
            // Both bound curves are plotted against the history steps (index 0).
            this.BoundCurveVariables.Add(this.CreateCurve(context, "lower bounds", true, str_wb2_unit, str_wb2_quantity, string.Empty, false, this._convergenceSteps, this._convergenceLowerBoundValues, LBcolor,
                         stepsData, 5, 2, LineStyles.Solid, DotStyles.None, false, 4));
            // The upper-bound color is the next filtered color after the lower-bound one, so the
            // two bound curves differ.
            Color UBcolor = ChartColors.NextColorFiltered(wheel, filterColors);
            this.BoundCurveVariables.Add(this.CreateCurve(context, "upper bounds", true, str_wb2_unit, str_wb2_quantity, string.Empty, false, this._convergenceSteps, this._convergenceUpperBoundValues, UBcolor,
                         stepsData, 5, 2, LineStyles.Solid, DotStyles.None, false, 5));

            // Goal Value
            this.GoalCurveVariables.Add(this.CreateCurve(context, "goals", goal.Goal == enumGoalType.TargetValue, str_wb2_unit, str_wb2_quantity, string.Empty, true, this._convergenceSteps, this._convergenceGoalValues,
                         ChartColors.TargetColor, constantCurveStepsDataRef, 5, 2, LineStyles.Hatch, DotStyles.None, false, 6));

            // Design Point
            this.CandidatesCurveVariables.Add(this.CreateCurve(context, "candidates", true, str_wb2_unit, str_wb2_quantity, string.Empty, false, this._convergenceCandidatesSteps, this._convergenceCandidatesValues,
                         Palette.Green, candidateStepsDataRef, 8, 8, LineStyles.None, DotStyles.Triangle, false, 7));
            // This places candidate steps at index 8, right after the candidates curve that
            // CreateCurve appended at index 7.
            this.DataVariables.Add(candidateStepsDataRef); // add at the end, after the "history steps" data variables

            // Response Surface Design Point
            Color responseSurfaceColor = (Color)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ColorResponseSurfaceOutputValues");
            // The response-surface color comes from the DX_ColorResponseSurfaceOutputValues
            // preference. Update applies that preference again for AMO charts.
            this.ResponseSurfaceCurveVariables.Add(this.CreateCurve(context, "response surface", true, str_wb2_unit, str_wb2_quantity, string.Empty, false, this._convergenceResponseSurfaceSteps, this._convergenceResponseSurfaceValues,
                         responseSurfaceColor, responseSurfaceStepsDataRef, 8, 8, LineStyles.None, DotStyles.Triangle, false, 8));
            // Index 10, following the response surface curve at index 9.
            this.DataVariables.Add(responseSurfaceStepsDataRef); // add at the end, after the "history steps" and "candidate steps" data variables
            // Index 11. Update and PostLoad rely on the constant steps being last.
            this.DataVariables.Add(constantCurveStepsDataRef); // add at the end, after the "history steps" and "candidate steps" and "response surface steps" data variables

            // The chart counts as current right after creation. Update sets the flag again after
            // each refresh.
            IsUpToDate = true;
        }

        /// <summary>
        /// Creates one variable data object and one XY curve for it. It returns the curve reference
        /// and appends the data reference to DataVariables, so each call takes the next index.
        /// xDataVariable selects which step variable supplies the curve's X values.
        /// </summary>
        private DataReference CreateCurve(IFullContext context, string name, bool enabled, string unit, string quantity, string label, bool isConstant, IListCpp xData, IListCpp yData, Color col,
            DataReference xDataVariable, uint symbolSize, uint lineWidth, LineStyles lineStyle, DotStyles dotStyle, bool showLinearInterpolationOfLines, int relativeOrder)
        {
            IListCppVariable dataVariable = null;

            // When both lists are null, as in Migrate, the data object is created with a null
            // Variable. PostLoad later assigns a real one to that slot.
            if (xData != null || yData != null)
            {
                // Create the variable
                if (isConstant)
                {
                    // Constant curves use the ListCppVariable2ValuesIterator variant, the same
                    // choice ResetVariable makes.
                    dataVariable = new ListCppVariableBase<double, ListCppVariable2ValuesIterator>(name, quantity, unit);
                }
                else
                {
                    dataVariable = new ListCppVariable<double>(name, quantity, unit);
                }
                dataVariable.XData = xData;
                dataVariable.YData = yData;
            }

            // Wrap data in data object so it will automatically be deleted when unnneeded
            DataReference dataRef;
            // The data object is created inside the owning container, under that container's write
            // lock.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                DXVariableInfoDataObject dataObject = new DXVariableInfoDataObject(name, Container) { Variable = dataVariable };
                dataRef = dataObject.GetDataReference();
                this.DataVariables.Add(dataRef);
            }

            // Create the curve
            DataReference curveRef = AddVariableXYToChart.InvokeAndWait(context, Chart, xDataVariable, dataRef, label);
            // Line and fill share the single color. Symbol size, line width, line style and dot
            // style come straight from the arguments.
            SetRenderStyle renderStyle = SetRenderStyle.Create(curveRef).SetLineColors(new[] { col }).SetLineStyle(lineStyle).SetLineWidth(lineWidth)
                .SetFillColors(new[] { col }).SetDotStyle(dotStyle).SetSymbolSize(symbolSize);
            renderStyle.ShowLinearInterpolationOfLines = showLinearInterpolationOfLines;
            renderStyle.InvokeAndWait(context);

            // Attaches the curve to the XAxis and YLeftAxis fields, which must already refer to
            // the chart's axes.
            LinkVariableToChartXYAxes.InvokeAndWait(context, Chart, XAxis, YLeftAxis, curveRef);

            using (context.ContainerWriteLock(curveRef.Container))
            {
                // RelativeOrder sets the curve's position: Create numbers the curves 1 to 8 in the
                // order they are built.
                context.Project.SetProperty(curveRef, "RelativeOrder", relativeOrder);
                context.Project.SetProperty(curveRef, "Enabled", enabled);
            }

            return curveRef;
        }

        /// <summary>
        /// Rebuilds a variable of the constant or plain kind with the given lists and installs it
        /// in an existing data object.
        /// </summary>
        private static void ResetVariable(IFullContext context, string name, bool isConstant, string quantity, string unit, IListCpp xData, IListCpp yData, DataReference dataVariable)
        {
            IListCppVariable variable;
            if (isConstant)
            {
                variable = new ListCppVariableBase<double, ListCppVariable2ValuesIterator>(name, quantity, unit);
            }
            else
            {
                variable = new ListCppVariable<double>(name, quantity, unit);
            }
            variable.XData = xData;
            variable.YData = yData;

            // Only the data object's Variable is replaced. Its DataReference, and every curve that
            // refers to it, stays the same.
            context.Project.Bind<DXVariableInfoDataObject>(dataVariable).Variable = variable;
        }

        public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
        {
            base.DuplicateProperties(context, sourceChart);
            // After the base properties are copied, the axis properties are copied through the
            // XAxis and YLeftAxis members of both charts.
            DuplicateGraphicsAxesProperties(context, sourceChart, "XAxis", "YLeftAxis");
        }

        /// <summary>
        /// Updates the chart with the optimization results
        /// </summary>
        /// <param name="context"></param>
        /// <param name="modifiedProperties"></param>
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            // Any failure marks the chart OutOfDateWithError, writes a trace line and rethrows the
            // exception.
            try
            {
                base.Update(context, modifiedProperties);

                // Returns early, leaving IsUpToDate unchanged, when the criterion's container has
                // no ModelContainer under the DesignXplorer key.
                ModelContainer modelObject = context.Project.GetContainerObject(OptimizationCriterion.Container, "DesignXplorer_MagicKey") as ModelContainer;
                if (modelObject == null)
                    return;

                IDXGoal goal = context.Project.Bind<IDXGoal>(OptimizationCriterion);
                bool isInput, isVaried;
                string str_wb2_unit, str_wb2_quantity;
                // isInput and isVaried decide whether the values curve is constant and whether the
                // bound curves may be enabled.
                lock (Addin.Locker)
                {
                    isInput = goal.Parameter.IsInput();
                    isVaried = goal.Parameter.IsEnabled();
                    str_wb2_quantity = UnmanagedParameterHelper.GetStringAttributeByName(goal.Parameter, "WB2Quantity", string.Empty);
                    str_wb2_unit = UnmanagedParameterHelper.GetStringAttributeByName(goal.Parameter, "WB2Units", string.Empty);
                }
                // Make the variable input or control dependent
                IListCppVariable valuesData;
                // A varied parameter gets a plain variable. Otherwise the constant variant is
                // used, and further down the values curve's X data switches to the constant steps
                // at index 11.
                if (isVaried)
                {
                    valuesData = new ListCppVariable<double>(OptimizationCriterion.Name, str_wb2_quantity, str_wb2_unit);
                }
                else
                {
                    valuesData = new ListCppVariableBase<double, ListCppVariable2ValuesIterator>(OptimizationCriterion.Name, str_wb2_quantity, str_wb2_unit);
                }

                valuesData.XData = this._convergenceSteps;
                valuesData.YData = _convergenceValues;
                // Index 1 is the values data object, whose Variable is replaced under its
                // container's write lock.
                DataReference dataRef = this.DataVariables[1];
                using (context.ContainerWriteLock(dataRef.Container))
                {
                    DXVariableInfoDataObject dataObj = context.Project.Bind<DXVariableInfoDataObject>(dataRef);
                    dataObj.Variable = valuesData;
                }

                // The method name and method object are read from the metamodel under the model's
                // read lock, and the criterion is asked to refresh its property values.
                DataReference metamodel = Addin.GetMetaModelFromContainer(context, modelObject.ContainerReference);
                string methodName;
                bool isASO, isAMO;
                DataReference method;
                IOptimizationMethodFeature optimizationMethod;
                bool isHistoryXAxisByIteration;
                OptimizationCriterionDataObject optimizationCriterion;
                using (modelObject.LockForReads(context))
                {
                    methodName = (string)context.Project.GetProperty(metamodel, "MethodName");
                    // Only these two exact method names are distinguished. Any other method leaves
                    // the bound, candidate and response-surface curves disabled.
                    isASO = (methodName == "MELMEDEX_ASO");
                    isAMO = (methodName == "MELMEDEX_AMO");
                    method = (DataReference)context.Project.GetProperty(metamodel, "Method");
                    optimizationMethod = context.Project.Bind<IOptimizationMethodFeature>(method);
                    // The method chooses the X-axis label. Anything but ByIteration gives "Number
                    // of Points".
                    isHistoryXAxisByIteration = optimizationMethod.HistoryChartDescriptionOnXAxis() == XAxisDescription.ByIteration;
                    optimizationCriterion = context.Project.Bind<OptimizationCriterionDataObject>(OptimizationCriterion);
                    optimizationCriterion.TriggerRefreshPropertyValues();
                }

                // Labels
                // Set the Axis label
                DXParameterDataObject parameter = modelObject.GetParameterDataObject(context, goal.ID);
                // Without a parameter data object for the goal's ID, the method returns before
                // relabelling anything, and IsUpToDate stays unchanged.
                if (parameter == null)
                    return;

                // Each constraint value stays null unless the constraint type calls for it.
                // HasValue then drives both the Enabled flags and the labels.
                double? constraint1value = null, constraint2value = null;

                using (context.ContainerWriteLock(this.CurveVariables[0].Container))
                {
                    string labelHistory = GenerateHistoryVariableLabel(goal, parameter);
                    context.Project.SetProperty(this.CurveVariables[0], "Label", labelHistory);

                    // Unconstrained leaves both values null. Any other type fills the first value,
                    // and Interval also fills the second, each converted to the parameter's user
                    // units.
                    if (goal.Constraint != enumConstraintType.Unconstrained)
                    {
                        constraint1value = Addin.ConvertDataValueToUserValue(context, parameter.GetDataReference(), goal.ConstraintFirstValue);
                        if (goal.Constraint == enumConstraintType.Interval)
                        {
                            constraint2value = Addin.ConvertDataValueToUserValue(context, parameter.GetDataReference(), goal.ConstraintSecondValue);
                        }
                    }

                    // Curves
                    // Set the data curve ref
                    context.Project.SetProperty(this.CurveVariables[0], "XData", isVaried ? this.DataVariables[0] : this.DataVariables[11]);

                    // Set the Constraint curves
                    context.Project.SetProperty(this.ConstraintCurveVariables[0], "Enabled", constraint1value.HasValue);
                    // As a result, Unconstrained disables both constraint curves, a single-sided
                    // constraint enables only the first, and Interval enables both.
                    context.Project.SetProperty(this.ConstraintCurveVariables[1], "Enabled", constraint2value.HasValue);

                    // Set the Constraint curves Labels: One constraint
                    var firstConstraintLabel = GenerateBoundVariableLabel(goal, parameter, constraint1value, null);

                    // Set the Constraint curves Labels: Interval (set the second constraint curve label)
                    var secondConstraintLabel = GenerateBoundVariableLabel(goal, parameter, null, constraint2value);

                    // For Interval with values 10 and 20 the labels read "Constraint Lower Bound
                    // (X >= 10 u)" and "Constraint Upper Bound (X <= 20 u)". When no constraint
                    // value is set, the label falls back to the target-value text or to an empty
                    // string.
                    context.Project.SetProperty(this.ConstraintCurveVariables[0], "Label", firstConstraintLabel);
                    context.Project.SetProperty(this.ConstraintCurveVariables[1], "Label", secondConstraintLabel);

                    // Set the Lower Bound and UpperBound Curves
                    context.Project.SetProperty(this.BoundCurveVariables[0], "Enabled", (isInput && isASO ? isVaried : false));
                    // The bound curves are shown only for an input parameter that is varied, and
                    // only under MELMEDEX_ASO. Every other combination hides them.
                    context.Project.SetProperty(this.BoundCurveVariables[1], "Enabled", (isInput && isASO ? isVaried : false));

                    // Set the design candidates curve ref
                    context.Project.SetProperty(this.CandidatesCurveVariables[0], "Enabled", isASO);

                    // Set the response surface curve ref
                    context.Project.SetProperty(this.ResponseSurfaceCurveVariables[0], "Enabled", isAMO);

                    // Set the Goal Curves
                    context.Project.SetProperty(this.GoalCurveVariables[0], "Enabled", (goal.Goal == enumGoalType.TargetValue));
                    // Passing null for both values skips the constraint branches, so the label is
                    // the objective target text for TargetValue goals and empty otherwise.
                    var goalLabel = GenerateBoundVariableLabel(goal, parameter, null, null);
                    context.Project.SetProperty(this.GoalCurveVariables[0], "Label", goalLabel);

                    // Curve labels
                    context.Project.SetProperty(this.CandidatesCurveVariables[0], "Label", this._strCandidatesLabel);
                    context.Project.SetProperty(this.ResponseSurfaceCurveVariables[0], "Label", this._strResponseSurfaceLabel);
                    context.Project.SetProperty(this.BoundCurveVariables[0], "Label", this._strLowerBoundLabel);
                    context.Project.SetProperty(this.BoundCurveVariables[1], "Label", this._strUpperBoundLabel);

                    // Chart
                    // Set the Chart title
                    if (optimizationCriterion.ObjectiveType != enumGoalType.NotDefined ||
                        optimizationCriterion.ConstraintType != enumConstraintType.Unconstrained)
                    {
                        // The criterion's DisplayText is added in parentheses only when an
                        // objective or a constraint is defined. Otherwise the title names the
                        // criterion alone.
                        this._title = Message.Format("History Chart of {0} ({1})", optimizationCriterion.Name, optimizationCriterion.DisplayText);
                    }
                    else
                    {
                        this._title = Message.Format("History Chart of {0}", optimizationCriterion.Name);
                    }
                    context.Project.SetProperty(this.Chart, "Title", this._title);

                    // Set the Axes titles
                    context.Project.SetProperty(this.YLeftAxis, "Label", parameter.GetDisplayName(DisplayParameterFullName));
                    // The Y axis shows the parameter's display name, in full form when
                    // DisplayParameterFullName is set.
                    context.Project.SetProperty(this.XAxis, "Label", isHistoryXAxisByIteration ? this._strNumberIterations : this._strNumberPoints);

                    // Set the color of the response surface design point curves
                    if (isAMO)
                    {
                        // For AMO the current preference color is written again to both line and
                        // fill colors, so the curve follows the current preference setting.
                        // Nothing happens if the curve no longer binds as a VariableXY.
                        var responseSurfaceCurve = context.Project.TryBind<VariableXY>(ResponseSurfaceCurveVariables[0]);
                        if (null != responseSurfaceCurve)
                        {
                            Color[] responseSurfaceColors = new Color[] { (Color)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ColorResponseSurfaceOutputValues") };
                            var renderStyle = context.Project.TryBind<RenderStyle>(responseSurfaceCurve.Style);

                            renderStyle.SetProperty("LineColors", responseSurfaceColors);
                            renderStyle.SetProperty("FillColors", responseSurfaceColors);
                        }
                    }
                }

                // Set only when the whole refresh completes. The early returns and the exception
                // path leave it unset.
                this.IsUpToDate = true;
            }
            catch (Exception ex)
            {
                // The error state is recorded before the exception is rethrown, so callers still
                // see the failure.
                SetErrorState(UpdatableEntityState.OutOfDateWithError, ex);
                TraceWriter.WriteLine(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Detaches the chart from its criterion, then returns the base chart's deleted objects
        /// plus every variable data object that still binds.
        /// </summary>
        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            // The criterion's property named by EntityType is set to null only while the criterion
            // reference is still alive.
            if (OptimizationCriterion.IsAlive)
            {
                using (context.ContainerWriteLock(OptimizationCriterion.Container))
                {
                    context.Project.SetProperty(OptimizationCriterion, EntityType, null);
                }
            }

            // The base deletion results come first, and the variable data objects are appended
            // after them.
            List<DataObject> deletedObjects = new List<DataObject>(base.Delete(context));
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                // A null DataVariables, as left by an earlier Delete, adds nothing. References
                // that no longer bind are filtered out.
                if (DataVariables != null)
                {
                    deletedObjects.AddRange(DataVariables
                        .Select(dataRef => context.Project.Bind<DXVariableInfoDataObject>(dataRef))
                        .Where(dataVar => dataVar != null));
                    DataVariables = null;
                }
            }

            // The convergence lists are released so the deleted chart holds no references to them.
            _convergenceSteps = null;
            _convergenceCandidatesSteps = null;
            _convergenceResponseSurfaceSteps = null;
            _convergenceValues = null;
            _convergenceGoalValues = null;
            _convergenceConstraintFirstValues = null;
            _convergenceConstraintSecondValues = null;
            _convergenceLowerBoundValues = null;
            _convergenceUpperBoundValues = null;
            _convergenceCandidatesValues = null;
            _convergenceResponseSurfaceValues = null;

            return deletedObjects;
        }

        /// <summary>
        /// Appends one column to the rows in data and adds the curve's DisplayText to the header
        /// row and to the description row. It throws DXNoDataException when the data object has no
        /// usable IListCppVariable, which makes ExportData stop.
        /// </summary>
        private static void ExportCurveData(IQueryContext context, DataReference curve, DataReference dataVariable, bool isConstant, bool isSparse, bool addUnit, ref List<LineFields> data, ref LineFields dataHeader, ref CommentedLineFields parameterDescription)
        {
            DXVariableInfoDataObject dataObj = ((IExecutionContext)context).Project.Bind<DXVariableInfoDataObject>(dataVariable);

            if (dataObj.Variable == null)
                throw new DXNoDataException("Variable is null");

            IListCppVariable variable = dataObj.Variable as IListCppVariable;
            if (variable == null)
                throw new DXNoDataException("Variable is not of type IListCppVariable");

            // Sparse series (candidates, response surface) are matched to rows by step number.
            // Each row's first field is parsed as an int, and a row receives a Y value only when
            // it equals the next unused X. For rows 1–5 and X = [2, 4], rows 2 and 4 get Y[0] and
            // Y[1], and the others get no field.
            if (isSparse)
            {
                int j = 0;
                foreach (LineFields line in data)
                {
                    int val = Convert.ToInt32(line[0], System.Globalization.CultureInfo.InvariantCulture);
                    // Matching advances through X in row order only, so the variable's step
                    // numbers must increase in the same order as the rows to be found.
                    if (j < variable.DataCount && (int)variable.XData[j] == val)
                    {
                        line.AddObject(variable.YData[j]);
                        j++;
                        // The loop stops once every variable entry has been placed, leaving the
                        // remaining rows untouched.
                        if (j >= variable.DataCount)
                            break;
                    }
                }
            }
            else if (isConstant)
            {
                // Need to export all data even if constant valued
                double targetValue = (double)variable.YData[0];
                // Constant series write YData[0] into each row counted by the variable's
                // DataCount. With a target of 5.0 and 4 counted steps, rows 0–3 each get 5.0.
                for (int i = 0; i < variable.DataCount; ++i)
                {
                    data[i].Add(targetValue);
                }
            }
            else
            {
                // Dense series pair entry i with row i, so the rows must number at least
                // DataCount.
                for (int i = 0; i < variable.DataCount; ++i)
                {
                    data[i].AddObject(variable.YData[i]);
                }
            }

            using (context.ContainerReadLock(curve.Container))
            {
                string curveOutputLabel = (string)((IExecutionContext)context).Project.GetProperty(curve, "DisplayText");
                dataHeader.Add(curveOutputLabel);

                // Only the description row gets the unit. For a label "P1" with unit "mm" the
                // header stays "P1" and the description becomes "P1 (mm)".
                if (addUnit && !string.IsNullOrEmpty(variable.Unit))
                {
                    curveOutputLabel += " (" + variable.Unit + ")";
                }
                parameterDescription.Add(curveOutputLabel);
            }
        }

        /// <summary>
        /// Produces one row per history step with the step number first, then one column per
        /// applicable series. The title, description and header rows are inserted at the top only
        /// when every series exports.
        /// </summary>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            List<LineFields> chartData = new List<LineFields>();
            // Returns an empty list when the steps data object at index 0 has no variable or one
            // of another type.
            DXVariableInfoDataObject dataObj = ((IExecutionContext)context).Project.Bind<DXVariableInfoDataObject>(this.DataVariables[0]);
            if (dataObj.Variable == null)
                return chartData;

            IListCppVariable stepsData = dataObj.Variable as IListCppVariable;
            if (stepsData == null)
                return chartData;

            // Each row starts with one step number taken from the steps variable's X data, which
            // ExportCurveData later parses to match sparse series.
            for (int i = 0; i < stepsData.DataCount; i++)
            {
                LineFields ff = new LineFields(1);
                ff.AddObject(stepsData.XData[i]);
                chartData.Add(ff);
            }

            // add parameter(s) & curve output variable (value) :: set up headers. fields are header data ("names")
            LineFields dataHeader = new LineFields();
            // The description row carries labels with units and the header row carries labels
            // without them. Both start with the X-axis DisplayText.
            CommentedLineFields parameterDescription = new CommentedLineFields();
            string strXLabel;
            using (context.ContainerReadLock(this.XAxis.Container))
            {
                strXLabel = (string)((IExecutionContext)context).Project.GetProperty(this.XAxis, "DisplayText");
                dataHeader.Add(strXLabel);
                parameterDescription.Add(strXLabel);
            }

            // Here the values column counts as constant when the parameter reports IsDisabled,
            // which is passed as isConstant for index 1.
            IDXGoal goal = ((IExecutionContext)context).Project.Bind<IDXGoal>(this.OptimizationCriterion);
            bool isInput, isDisabled;
            lock (Addin.Locker)
            {
                isInput = goal.Parameter.IsInput();
                isDisabled = goal.Parameter.IsDisabled();
            }
            bool isASO, isAMO;

            // The method name is read from this chart's Model, not through the ModelContainer
            // lookup that Update uses.
            using (context.ContainerReadLock(this.Model.Container))
            {
                string methodName = (string)((IExecutionContext)context).Project.GetProperty(this.Model, "MethodName");
                isASO = (methodName == "MELMEDEX_ASO");
                isAMO = (methodName == "MELMEDEX_AMO");
            }

            try
            {
                // process "values" variable first (curve & variable)
                ExportCurveData(context, this.CurveVariables[0], this.DataVariables[1], isDisabled, false, true, ref chartData, ref dataHeader, ref parameterDescription);

                // The constraint columns follow the constraint type: none for Unconstrained, index
                // 2 for a single-sided constraint, and indices 2 and 3 for Interval.
                if (goal.Constraint != enumConstraintType.Unconstrained)
                {
                    ExportCurveData(context, this.ConstraintCurveVariables[0], this.DataVariables[2], true, false, false, ref chartData, ref dataHeader, ref parameterDescription);

                    // add constraint #2 if it's an interval
                    if (goal.Constraint == enumConstraintType.Interval)
                        ExportCurveData(context, this.ConstraintCurveVariables[1], this.DataVariables[3], true, false, false, ref chartData, ref dataHeader, ref parameterDescription);
                }

                // add upper and lower bounds only if isInput && isASO
                if (isInput)
                {
                    // The bound columns (indices 4 and 5) are exported only for an input parameter
                    // under MELMEDEX_ASO.
                    if (isASO)
                    {
                        ExportCurveData(context, this.BoundCurveVariables[0], this.DataVariables[4], false, false, false, ref chartData, ref dataHeader, ref parameterDescription);
                        ExportCurveData(context, this.BoundCurveVariables[1], this.DataVariables[5], false, false, false, ref chartData, ref dataHeader, ref parameterDescription);
                    }
                }

                // The target-value column (index 6) is exported only for TargetValue goals, and as
                // a constant.
                if (goal.Goal == enumGoalType.TargetValue)
                    ExportCurveData(context, this.GoalCurveVariables[0], this.DataVariables[6], true, false, false, ref chartData, ref dataHeader, ref parameterDescription);

                // process verification & candidate points (ASO) or response surface points (AMO)
                if (isASO)      // if ASO
                    ExportCurveData(context, this.CandidatesCurveVariables[0], this.DataVariables[7], false, true, false, ref chartData, ref dataHeader, ref parameterDescription);
                else if (isAMO) // else if AMO
                    ExportCurveData(context, this.ResponseSurfaceCurveVariables[0], this.DataVariables[9], false, true, false, ref chartData, ref dataHeader, ref parameterDescription);
            }
            catch (DXNoDataException)
            {
                // The rows filled so far are returned without the title, description and header
                // rows.
                return chartData;   // bail out at first sign of any issue
            }

            // The chart title becomes row 0, the unit-bearing description row 1 and the header row
            // 2, above the data rows.
            CommentedLineFields chartTitle = new CommentedLineFields(1);
            using (context.ContainerReadLock(this.Chart.Container))
            {
                chartTitle.Add((string)((IExecutionContext)context).Project.GetProperty(this.Chart, "Title"));
            }
            chartData.Insert(0, chartTitle);
            chartData.Insert(1, parameterDescription);
            chartData.Insert(2, dataHeader);

            return chartData;
        }

        /// <summary>
        /// Dispose used resourses.
        /// </summary>
        public override void Dispose()
        {
            // A second Dispose call returns immediately and never reaches the base a second time.
            if (base._isdisposed)
                return;

            base.Dispose();
        }

        #region Label Helpers

        /// <summary>
        /// Builds the values curve label from the parameter's IMID and the goal type. Maximize
        /// gives "History of X (Maximize)", Minimize "History of X (Minimize)", and every other
        /// type "History of X".
        /// </summary>
        private static string GenerateHistoryVariableLabel(IDXGoal dxgoal, DXParameterDataObject paramObj)
        {
            if (dxgoal.Goal == enumGoalType.Maximize)
            {
                return Message.Format("History of {0} (Maximize)", paramObj.IMID);
            }
            else if (dxgoal.Goal == enumGoalType.Minimize)
            {
                return Message.Format("History of {0} (Minimize)", paramObj.IMID);
            }
            else
            {
                return Message.Format("History of {0}", paramObj.IMID);
            }
        }

        /// <summary>
        /// Builds a constraint or target label. A first value wins, then a second value for
        /// Interval, then the goal's target value. Numbers use round-trip formatting in the
        /// invariant culture, so 0.1 prints as "0.1" with a dot in every locale.
        /// </summary>
        private static string GenerateBoundVariableLabel(IDXGoal dxgoal, DXParameterDataObject paramObj,
            double? firstValue, double? secondValue)
        {
            enumConstraintType constrainttype = dxgoal.Constraint;
            // Greater and Interval treat the first value as a lower bound (>=), Lower as an upper
            // bound (<=) and Equal as an exact value. Any other constraint type falls through to
            // the checks below.
            if (firstValue.HasValue)
            {
                if (constrainttype == enumConstraintType.Greater || constrainttype == enumConstraintType.Interval)
                {
                    return Message.Format("Constraint Lower Bound ({0} >= {1} {2})", paramObj.IMID, firstValue.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture), paramObj.Units);
                }
                else if (constrainttype == enumConstraintType.Lower)
                {
                    return Message.Format("Constraint Upper Bound ({0} <= {1} {2})", paramObj.IMID, firstValue.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture), paramObj.Units);
                }
                else if (constrainttype == enumConstraintType.Equal)
                {
                    return Message.Format("Constraint Value ({0} = {1} {2})", paramObj.IMID, firstValue.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture), paramObj.Units);
                }
            }

            // The second value is used only for Interval, where it is the upper bound.
            if (secondValue.HasValue && constrainttype == enumConstraintType.Interval)
            {
                return Message.Format("Constraint Upper Bound ({0} <= {1} {2})", paramObj.IMID, secondValue.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture), paramObj.Units);
            }

            // Reached when neither constraint branch applies. A TargetValue goal labels its
            // GoalValue, e.g. "Objective Target Value (X = 3.5 u)".
            if (dxgoal.Goal == enumGoalType.TargetValue)
            {
                return Message.Format("Objective Target Value ({0} = {1} {2})", paramObj.IMID, dxgoal.GoalValue.ToString("R", System.Globalization.CultureInfo.InvariantCulture), paramObj.Units);
            }

            // An empty label results when there is no constraint value to show and the goal is not
            // TargetValue.
            return string.Empty;
        }
        #endregion

        #region Migration support

        /// <summary>
        /// Upgrades a chart saved at versions 1–5 to the version-6 layout by appending missing
        /// curves and data objects in the order Create uses.
        /// </summary>
        internal void Migrate(IFullContext context)
        {
            // A persisted version of 0 returns with nothing changed.
            if (this.PersistedVersion == 0)
                return;

            // Charts at version 6 or above already have the full twelve-entry layout.
            if (this.PersistedVersion >= 6)
                return;

            IDXGoal goal = context.Project.Bind<IDXGoal>(this.OptimizationCriterion);

            string str_wb2_unit, str_wb2_quantity;
            bool isDisabled;
            lock (Addin.Locker)
            {
                str_wb2_quantity = UnmanagedParameterHelper.GetStringAttributeByName(goal.Parameter, "WB2Quantity", string.Empty);
                str_wb2_unit = UnmanagedParameterHelper.GetStringAttributeByName(goal.Parameter, "WB2Units", string.Empty);
                isDisabled = goal.Parameter.IsDisabled();
            }
            // The history steps at index 0 serve as X data for the bound curves added below, as in
            // Create.
            DataReference xDataRef = DataVariables[0];
            // A new constant-steps object is created with null lists for every migrated chart. It
            // is appended at index 11 at the end, and PostLoad assigns its real data.
            IListCppVariable constantCurveSteps = new ListCppVariableBase<int, ListCppVariable2ValuesIterator>("constant value steps");
            constantCurveSteps.XData = null;
            constantCurveSteps.YData = null;
            DataReference constantCurveStepsDataRef;
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                DXVariableInfoDataObject constantCurveStepsDO = new DXVariableInfoDataObject(constantCurveSteps.Name, Container) { Variable = constantCurveSteps };
                constantCurveStepsDataRef = constantCurveStepsDO.GetDataReference();
            }

            // Reuses the constant steps as X data for both constraint curves and, when the
            // parameter is disabled, for the values curve.
            using (context.ContainerWriteLock(this.CurveVariables[0].Container))
            {
                if (isDisabled)
                    context.Project.SetProperty(this.CurveVariables[0], "XData", constantCurveStepsDataRef);

                context.Project.SetProperty(this.ConstraintCurveVariables[0], "XData", constantCurveStepsDataRef);
                context.Project.SetProperty(this.ConstraintCurveVariables[1], "XData", constantCurveStepsDataRef);
            }

            // Charts older than version 2 get their bound curves here. CreateCurve appends them at
            // indices 4 and 5, following the four entries these charts already hold.
            if (this.PersistedVersion < 2)
            {
                ColorWheel wheel = new ColorWheel();

                // add lower bound and upper bound curves
                Color[] filterColors = new Color[] { Palette.Blue, Palette.Red };
                // Three Next calls match the three wheel advances Create makes before the bound
                // colors, so the filtered bound colors agree with newly created charts.
                Color color = wheel.Next();
                color = wheel.Next();
                color = wheel.Next();
                var LBcolor = ChartColors.NextColorFiltered(wheel, filterColors);
                // Null lists make CreateCurve store a data object without a variable. PostLoad
                // fills slots 4 and 5 through ResetVariable.
                this.BoundCurveVariables.Add(this.CreateCurve(context, "lower bounds", true, str_wb2_unit, str_wb2_quantity, string.Empty, false, null, null, LBcolor, xDataRef, 5, 2, LineStyles.Solid, DotStyles.None, false, 4));
                var UBcolor = ChartColors.NextColorFiltered(wheel, filterColors);
                this.BoundCurveVariables.Add(this.CreateCurve(context, "upper bounds", true, str_wb2_unit, str_wb2_quantity, string.Empty, false, null, null, UBcolor, xDataRef, 5, 2, LineStyles.Solid, DotStyles.None, false, 5));
            }

            // Before version 3 the goal curve is created at index 6. From version 3 on it exists
            // already and only moves to the constant steps.
            if (this.PersistedVersion < 3)
            {
                // add goal value
                this.GoalCurveVariables.Add(this.CreateCurve(context, "goals", (goal.Goal == enumGoalType.TargetValue), str_wb2_unit, str_wb2_quantity, string.Empty, true, null, null, ChartColors.TargetColor, constantCurveStepsDataRef, 5, 2, LineStyles.Hatch, DotStyles.None, false, 6));
            }
            else
            {
                // set goal value curve to be plotted always
                using (context.ContainerWriteLock(this.GoalCurveVariables[0].Container))
                    context.Project.SetProperty(this.GoalCurveVariables[0], "XData", constantCurveStepsDataRef);
            }

            // Adds the candidates curve at index 7 and its empty step variable at index 8, in the
            // same order as in Create.
            if (this.PersistedVersion < 4)
            {
                // add candidate points curve
                IListCppVariable candidateSteps = new ListCppVariable<int>("candidate steps");
                candidateSteps.XData = null;
                candidateSteps.YData = null;
                DataReference candidateStepsDataRef;
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    DXVariableInfoDataObject candidateStepsDO = new DXVariableInfoDataObject(candidateSteps.Name, Container) { Variable = candidateSteps };
                    candidateStepsDataRef = candidateStepsDO.GetDataReference();
                }

                this.CandidatesCurveVariables.Add(this.CreateCurve(context, "candidates", true, str_wb2_unit, str_wb2_quantity, string.Empty, false, null, null, Palette.Green, candidateStepsDataRef, 8, 8, LineStyles.None, DotStyles.Triangle, false, 7));
                // The existing comment's position holds: index 8 follows the candidates curve at
                // index 7.
                this.DataVariables.Add(candidateStepsDataRef); // add at the end, after the "history steps"
            }

            // Adds the response surface curve at index 9 and its step variable at index 10, with
            // the color taken from the current preference.
            if (this.PersistedVersion < 5)
            {
                // add response surface curve
                IListCppVariable responseSurfaceSteps = new ListCppVariable<int>("response surface steps");
                responseSurfaceSteps.XData = null;
                responseSurfaceSteps.YData = null;
                DataReference responseSurfaceStepsDataRef;
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    DXVariableInfoDataObject responseSurfaceStepsDO = new DXVariableInfoDataObject(responseSurfaceSteps.Name, Container) { Variable = responseSurfaceSteps };
                    responseSurfaceStepsDataRef = responseSurfaceStepsDO.GetDataReference();
                }

                Color responseSurfaceColor = (Color)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ColorResponseSurfaceOutputValues");
                this.ResponseSurfaceCurveVariables.Add(this.CreateCurve(context, "response surface", true, str_wb2_unit, str_wb2_quantity, string.Empty, false, null, null, responseSurfaceColor, responseSurfaceStepsDataRef, 8, 8, LineStyles.None, DotStyles.Triangle, false, 8));
                // Index 10 follows the response surface curve at index 9.
                this.DataVariables.Add(responseSurfaceStepsDataRef); // add at the end, after the "history steps"
            }

            // Always true here, since charts at version 6 or above returned earlier. The constant
            // steps take index 11.
            if (this.PersistedVersion < 6)
            {
                this.DataVariables.Add(constantCurveStepsDataRef);
            }
        }

        /// <summary>
        /// Rebuilds every variable after loading, since DataVariables holds only references. Each
        /// of the twelve slots gets a fresh variable over the goal's current convergence lists,
        /// following the index layout described on DataVariables.
        /// </summary>
        public void PostLoad(IFullContext context)
        {
            // The goal's lists are captured again, replacing anything held before loading.
            IDXGoal goal = context.Project.Bind<IDXGoal>(this.OptimizationCriterion);

            this._convergenceSteps = goal.ConvergenceSteps;
            this._convergenceCandidatesSteps = goal.ConvergenceCandidatesSteps;
            this._convergenceResponseSurfaceSteps = goal.ConvergenceResponseSurfaceSteps;
            this._convergenceValues = goal.ConvergenceValues;
            this._convergenceGoalValues = goal.ConvergenceGoalValues;
            this._convergenceConstraintFirstValues = goal.ConvergenceConstraintFirstValues;
            this._convergenceConstraintSecondValues = goal.ConvergenceConstraintSecondValues;
            this._convergenceLowerBoundValues = goal.ConvergenceLowerBoundValues;
            this._convergenceUpperBoundValues = goal.ConvergenceUpperBoundValues;
            this._convergenceCandidatesValues = goal.ConvergenceCandidatesValues;
            this._convergenceResponseSurfaceValues = goal.ConvergenceResponseSurfaceValues;

            // isDisabled decides whether the values variable at index 1 is rebuilt as constant,
            // the same test ExportData uses.
            string str_wb2_unit, str_wb2_quantity;
            bool isDisabled;
            lock (Addin.Locker)
            {
                str_wb2_quantity = UnmanagedParameterHelper.GetStringAttributeByName(goal.Parameter, "WB2Quantity", string.Empty);
                str_wb2_unit = UnmanagedParameterHelper.GetStringAttributeByName(goal.Parameter, "WB2Units", string.Empty);
                isDisabled = goal.Parameter.IsDisabled();
            }

            #region recreate data & curves
            IListCppVariable steps = new ListCppVariable<int>("steps")
            {
                XData = this._convergenceSteps,
                YData = this._convergenceSteps
            };
            // The step variables (indices 0, 8, 10, 11) are built directly as int variables. The
            // value series go through ResetVariable as doubles.
            context.Project.Bind<DXVariableInfoDataObject>(this.DataVariables[0]).Variable = steps;
            // The constraint and goal slots (2, 3, 6) are rebuilt as constant. The bound slots (4,
            // 5) and the values slot, when the parameter is enabled, are plain.
            ResetVariable(context, "values", isDisabled, str_wb2_quantity, str_wb2_unit, this._convergenceSteps, this._convergenceValues, this.DataVariables[1]);
            ResetVariable(context, "constraint first", true, str_wb2_quantity, str_wb2_unit, this._convergenceSteps, this._convergenceConstraintFirstValues, this.DataVariables[2]);
            ResetVariable(context, "constraint second", true, str_wb2_quantity, str_wb2_unit, this._convergenceSteps, this._convergenceConstraintSecondValues, this.DataVariables[3]);
            ResetVariable(context, "lower bounds", false, str_wb2_quantity, str_wb2_unit, this._convergenceSteps, this._convergenceLowerBoundValues, this.DataVariables[4]);
            ResetVariable(context, "upper bounds", false, str_wb2_quantity, str_wb2_unit, this._convergenceSteps, this._convergenceUpperBoundValues, this.DataVariables[5]);
            ResetVariable(context, "goals", true, str_wb2_quantity, str_wb2_unit, this._convergenceSteps, this._convergenceGoalValues, this.DataVariables[6]);
            // Candidates and response surface use their own step lists rather than the history
            // steps, matching the X data they were created with.
            ResetVariable(context, "candidates", false, str_wb2_quantity, str_wb2_unit, this._convergenceCandidatesSteps, this._convergenceCandidatesValues, this.DataVariables[7]);
            IListCppVariable candidatesSteps = new ListCppVariable<int>("candidate steps")
            {
                XData = this._convergenceCandidatesSteps,
                YData = this._convergenceCandidatesSteps
            };
            // Index 8 holds the candidate steps that the candidates curve uses as X data.
            context.Project.Bind<DXVariableInfoDataObject>(this.DataVariables[8]).Variable = candidatesSteps;
            ResetVariable(context, "response surface", false, str_wb2_quantity, str_wb2_unit, this._convergenceResponseSurfaceSteps, this._convergenceResponseSurfaceValues, this.DataVariables[9]);
            IListCppVariable responseSurfaceSteps = new ListCppVariable<int>("response surface steps")
            {
                XData = this._convergenceResponseSurfaceSteps,
                YData = this._convergenceResponseSurfaceSteps
            };
            // Index 10 holds the response surface steps that the response surface curve uses as X
            // data.
            context.Project.Bind<DXVariableInfoDataObject>(this.DataVariables[10]).Variable = responseSurfaceSteps;
            IListCppVariable constantCurveSteps = new ListCppVariableBase<int, ListCppVariable2ValuesIterator>("constant value steps")
            {
                XData = this._convergenceSteps,
                YData = this._convergenceSteps
            };
            // Index 11 holds the constant steps that the constraint, goal and constant values
            // curves use as X data.
            context.Project.Bind<DXVariableInfoDataObject>(this.DataVariables[11]).Variable = constantCurveSteps;
            #endregion
        }

        #endregion
    }
}
