/*
 * Builds and maintains a monitoring chart: one XY curve per monitored quantity, arranged in
 * groups, plus gray diamond overlays that mark unfeasible points. Create asks an
 * IMonitoringChartData source for style parameters, step lists and value lists. For every curve it
 * makes a steps data variable and a values data variable, kept in DataVariables as pairs at 2k and
 * 2k+1, then adds the curve to the chart and records it in CurveVariables, GroupCurve and
 * PropertiesDisplayed. SetVariableEnabled toggles whole groups through their first curve, and
 * ExportData writes the cached steps and values as table lines. PostLoad reads the source again
 * after loading, drops curves whose data is gone and rebinds the rest; the private caches share
 * one index order with CurveVariables, regular curves first and overlays last.
 */
using Melmedex.Graphics.Controller;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.DesignXplorer.DataModel
{
	using DXDataCppIterator = ListCppVariable2ValuesIterator;

    /// <summary>
    /// Monitoring chart data
    /// </summary>
    [Melmedex.Core.DataSpecs.DataEntity(Exposure = Core.DataSpecs.ExposureLevel.All)]
    public abstract class BaseMonitoringChartDataObject : BaseChartDataObject
    {
        /// <summary>
        /// Localized property-group name given to every group qualifier, both in Create and when
        /// PostLoad rebuilds the qualifiers.
        /// </summary>
        private static readonly string _strCriteria = Melmedex.Core.Locale.Message.Format("Criteria");
        private static readonly string _strUnfeasiblePoints = Melmedex.Core.Locale.Message.Format("Unfeasible Points");
		/// <summary>
		/// Per-curve value lists (_convergenceData) and step lists (_convergenceStep), in the same
		/// index order as CurveVariables, so entry k holds the values and steps of curve k. They
		/// carry no Spec attribute; Create fills them, PostLoad refills them and Delete drops them.
		/// </summary>
		private List<Melviren.ComponentSystem.IListCpp> _convergenceData;
		private List<Melviren.ComponentSystem.IListCpp> _convergenceStep;

        /// <summary>
        /// X axis of the variables.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = Core.DataSpecs.ExposureLevel.All)]
        public Melmedex.Core.DataModel.DataReference XAxis;

        /// <summary>
        /// X upper axis of the variables.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = Core.DataSpecs.ExposureLevel.All)]
        public Melmedex.Core.DataModel.DataReference XUpperAxis;

        /// <summary>
        /// Left Y axis of the variables.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = Core.DataSpecs.ExposureLevel.All)]
        public Melmedex.Core.DataModel.DataReference YLeftAxis;

        /// <summary>
        /// Right Y axis of the variables.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = Core.DataSpecs.ExposureLevel.All)]
        public Melmedex.Core.DataModel.DataReference YRightAxis;

        /// <summary>
        /// List of the variables.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = Core.DataSpecs.ExposureLevel.All)]
        public List<Melmedex.Core.DataModel.DataReference> DataVariables;

		/// <summary>
		/// Graphic curve
		/// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = Core.DataSpecs.ExposureLevel.All)]
        public List<Melmedex.Core.DataModel.DataReference> CurveVariables;

        /// <summary>
        /// Maps the first curve of each group to the list of all curves in that group, including
        /// the feasibility overlays that Create attaches to its curves. SetVariableEnabled only
        /// acts on references that are keys here.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = Core.DataSpecs.ExposureLevel.All)]
        public Dictionary<Melmedex.Core.DataModel.DataReference, List<Melmedex.Core.DataModel.DataReference>> GroupCurve;

        /// <summary>
        /// Name of the properties displayed
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = Core.DataSpecs.ExposureLevel.All)]
        public Dictionary<int, string> PropertiesDisplayed;

        /// <summary>
        /// For each feasibility overlay, in order, the index of the regular curve it belongs to.
        /// The overlays themselves fill the tail of CurveVariables, so overlay j is
        /// CurveVariables[CurveVariables.Count - IdxFeasibilityCurves.Count + j].
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Access = Melmedex.Core.DataSpecs.SpecAccess.Full, Exposure = Core.DataSpecs.ExposureLevel.All)]
        public List<int> IdxFeasibilityCurves;

        /// <summary>
        /// Units and Quantities get one entry per regular curve only; an overlay looks up the unit
        /// and quantity of the curve its IdxFeasibilityCurves entry points to.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = Core.DataSpecs.ExposureLevel.All)]
        public List<string> Units;

        /// <summary>
        /// Quantity for each curve in the chart
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Exposure = Core.DataSpecs.ExposureLevel.All)]
        public List<string> Quantities;

        /// <summary>
        /// One qualifier per curve group, labelled with the group label; Create and PostLoad add to
        /// it and Delete clears it.
        /// </summary>
        private readonly List<VariableQualifier> _variableQualifiers = new List<VariableQualifier>();

        /// <summary>
        /// Instantiates a <see cref="BaseMonitoringChartDataObject"/> instance
        /// </summary>
        /// <param name="name"> Name of the data object to construct </param>
        /// <param name="owningContainer"> Container holding the data object to construct </param>
        public BaseMonitoringChartDataObject(string name, Melmedex.Core.DataModel.DataObjects.DataObjectContainer owningContainer) 
        : base(name, owningContainer)
        {
            SupportAxes = false;
            SupportEnablingInput = false;
            SupportEnablingOutput = false;
        }

        /// <summary>
        /// Create the design of screening data chart
        /// </summary>
        /// <param name="context"> Execution context </param>
        /// <param name="model"> Model pointer </param>
        /// <param name="monitoring"> Get points to be displayed in the chart</param>
        public virtual void Create(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference model, IMonitoringChartData monitoring)
        {
            // Base class equally creates scalar design points, but we only have list
            base.Create(context, model);
            // Both dictionaries are replaced on each call. PropertiesDisplayed maps the
            // CurveVariables index of a group's first curve to that group's label.
            GroupCurve = new Dictionary<Melmedex.Core.DataModel.DataReference, List<Melmedex.Core.DataModel.DataReference>>();
            PropertiesDisplayed = new Dictionary<int, string>();
            List<uint> lineWidth;// Thickness of lines
            List<Melmedex.Graphics.Data.RenderStyle.LineStyles> lineStyleList;// Style of the line
            List<Melmedex.Utilities.Color> colorList;// Curve color
            List<Melmedex.Graphics.Data.RenderStyle.DotStyles> dotStyles;// Style of the dots            
            List<string> label;// Curve legend
            List<uint> dotWidth;// Thickness of circular points (symbols)
            // The style lists share one index: the regular curves of all groups in order, followed
            // by one entry per feasibility index. Their count is therefore the number of curves
            // the source is asked to provide data for.
            CreateCurveParam(monitoring, out lineWidth, out lineStyleList, out colorList, out dotStyles, out label, out dotWidth);
            int total = lineWidth.Count();
            // With no curves nothing else happens: no chart is created and IsUpToDate is left
            // untouched.
            if (total <= 0)
            {
                return;
            }

            //Get variable
            _convergenceData = new List<Melviren.ComponentSystem.IListCpp>(total);
            _convergenceStep = new List<Melviren.ComponentSystem.IListCpp>(total);
            // Init is called before the GetData loop; each GetData result carries the step list in
            // First and the value list in Second for curve idx.
            monitoring.Init();
            for (int idx = 0; idx < total; idx++)
            {
                var I = monitoring.GetData(context, idx);
                _convergenceData.Add(I.Second);
                _convergenceStep.Add(I.First);
            }
            String baseName = GetDataIdentifier().BaseName;
            String chartName = baseName + "_Chart";
            String xAxisText = monitoring.GetAxisLabel(Melmedex.DesignXplorer.Commands.ChartAxes.XAxis);
            String yAxisText = monitoring.GetAxisLabel(Melmedex.DesignXplorer.Commands.ChartAxes.YAxis);

            // Create a chart associated with the SDPs
            Chart = Melmedex.Graphics.Commands.CreateXYChart.InvokeAndWait(context, chartName, _title, xAxisText, yAxisText, null);

            // Both axes are fetched from the new chart under a write lock on its container,
            // because their AutoScale property is changed here.
            using (context.ContainerWriteLock(Chart.Container))
            {
                // Create axes of the chart
                XAxis = context.Project.GetProperty(Chart, "XAxis") as Melmedex.Core.DataModel.DataReference;
                // This is to avoid having the graph re-scale at chart initialization
                context.Project.SetProperty(XAxis, "AutoScale", false);

                YLeftAxis = context.Project.GetProperty(Chart, "YAxis") as Melmedex.Core.DataModel.DataReference;
                context.Project.SetProperty(YLeftAxis, "AutoScale", false);

            }

            // index counts regular curves across all groups. It is the shared position into the
            // style lists, the caches, Units, Quantities and CurveVariables, so this alignment
            // relies on CurveVariables being empty before this loop.
            int index = 0;
            for (int idxGroup = 0; idxGroup < monitoring.GetNbGroup(); idxGroup++)
            {
                int curveNumber = monitoring.GetNbCurvesInCurrentGroup(idxGroup);
                // Every group must report at least one curve, because CurvesTemp[0] below becomes
                // the group's key.
                List<Melmedex.Core.DataModel.DataReference> CurvesTemp = new List<Melmedex.Core.DataModel.DataReference>(curveNumber);
                for (int idxCurv = 0; idxCurv < curveNumber; idxCurv++)
                {
                    #region * Create variables for convergence ordinates *
                    // Constant curves use the iterator-based list variable type, both for the
                    // steps column here and for the values column in CreateCurve; all other curves
                    // use ListCppVariable.
                    bool isConstant = monitoring.IsConstantCurve(index);

                    IListCppVariable ColumnVariableData;
                    if (isConstant)
                    {
                        ColumnVariableData = new ListCppVariableBase<int, DXDataCppIterator>("steps")
                        { XData = _convergenceStep[index], YData = _convergenceStep[index] };
                    }
                    else
                    {
                        ColumnVariableData = new ListCppVariable<int>("steps")
                        { XData = _convergenceStep[index], YData = _convergenceStep[index] };
                    }

                    Melmedex.Core.DataModel.DataReference MLSDataVarReference;
                    // The steps variable is added to DataVariables just before CreateCurve adds
                    // the values variable. Curve k therefore owns DataVariables[2k] (steps) and
                    // [2k+1] (values), a pairing that PostLoad depends on.
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        var dataVar = new DXVariableInfoDataObject("steps", Container) { Variable = ColumnVariableData };
                        MLSDataVarReference = dataVar.GetDataReference();
                        DataVariables.Add(MLSDataVarReference);
                    }
                    #endregion * Create variables for convergence ordinates *

                    #region * Create variables for convergence abscissa *
                    // Units and Quantities are appended here so that Units[index] and
                    // Quantities[index] exist for the CreateCurve call below.
                    Units.Add(monitoring.GetUnit(context, index));
                    Quantities.Add(monitoring.GetQuantity(context, index));
                    // Regular curves use a fixed symbol size of 5 rather than their dotWidth
                    // entry. relativeOrder is the group number, so all curves of one group share a
                    // drawing order.
                    Melmedex.Core.DataModel.DataReference CurveReference = CreateCurve(context, "values",
                        true, Units[index], Quantities[index], string.Empty, isConstant, _convergenceStep[index], _convergenceData[index],
                        colorList[index], MLSDataVarReference, 5, lineWidth[index], lineStyleList[index],
                        dotStyles[index], Melmedex.Graphics.Data.RenderStyle.FillStyles.None,
                        false, idxGroup,
                        XAxis, YLeftAxis);
                    CurveVariables.Add(CurveReference);

                    // The lock is taken on the first curve's container, and CurveVariables[index]
                    // is the curve just added, which gets its legend label here.
                    using (context.ContainerWriteLock(CurveVariables[0].Container))
                    {
                        context.Project.SetProperty(CurveVariables[index], "Label", label[index]);
                    }
                    CurvesTemp.Add(CurveReference);
                    index++;
                    #endregion * Create variables for convergence abscissa *
                }
                // The key is the index of the group's first curve: with groups of 3 and 2 curves,
                // index ends at 3 and then 5, giving keys 0 and 3.
                PropertiesDisplayed.Add(index - curveNumber, monitoring.GetGroupLabel(idxGroup));
                VariableQualifier varQualifier = new VariableQualifier(CurvesTemp[0], " ", monitoring.GetGroupLabel(idxGroup));
                varQualifier.PropertyGroup = _strCriteria;
                _variableQualifiers.Add(varQualifier);
                // The first curve stands for the whole group: it keys GroupCurve and is the
                // reference passed to SetVariableEnabled, which then enables every curve in the
                // list.
                GroupCurve.Add(CurvesTemp[0], CurvesTemp);
                SetVariableEnabled(context, CurvesTemp[0], true);
            }
            // A null feasibility list is treated as empty.
            var IdxFeasibility = monitoring.GetIdxFeasibility();
            int nFeasibilityCurves = (IdxFeasibility == null) ? 0 : IdxFeasibility.Count;
            IdxFeasibilityCurves = new List<int>(nFeasibilityCurves);
            for (int idxUnfeas = 0; idxUnfeas < nFeasibilityCurves; idxUnfeas++)
            {
                var value = IdxFeasibility[idxUnfeas];
                IdxFeasibilityCurves.Add((int)value);
            }
            List<Melmedex.Core.DataModel.DataReference> unfeasibleGroupKeys = new List<Melmedex.Core.DataModel.DataReference>(nFeasibilityCurves);
            for (int idxUnfeas = 0; idxUnfeas < nFeasibilityCurves; idxUnfeas++)
            {

                // Overlays always use the non-constant variable types, whatever the curve they
                // belong to.
                bool isConstant = false;
                #region * Create variables for convergence ordinates *
                IListCppVariable ColumnVariableData = new ListCppVariable<int>("steps")
                { XData = _convergenceStep[index], YData = _convergenceStep[index] };
                Melmedex.Core.DataModel.DataReference MLSDataVarReference;
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    var dataVar = new DXVariableInfoDataObject("steps", Container) { Variable = ColumnVariableData };
                    MLSDataVarReference = dataVar.GetDataReference();
                    DataVariables.Add(MLSDataVarReference);
                }
                #endregion * Create variables for convergence ordinates *

                #region * Create variables for convergence abscissa *
                // idVar is the regular curve this overlay marks, and only its unit and quantity
                // are reused. Steps, values and styles come from the overlay's own position,
                // index, which continues past the regular curves.
                int idVar = IdxFeasibilityCurves[idxUnfeas];
                // The symbol size is the overlay's dotWidth entry (8), and relativeOrder is its
                // position among the overlays.
                Melmedex.Core.DataModel.DataReference CurveReference = CreateCurve(context, "values",
                    true, Units[idVar], Quantities[idVar], string.Empty, isConstant, _convergenceStep[index], _convergenceData[index],
                    colorList[index], MLSDataVarReference,
                    dotWidth[index], lineWidth[index], lineStyleList[index],
                    dotStyles[index], Melmedex.Graphics.Data.RenderStyle.FillStyles.None,
                    false, idxUnfeas,
                    XAxis, YLeftAxis);
                CurveVariables.Add(CurveReference);
                using (context.ContainerWriteLock(CurveVariables[0].Container))
                {
                    context.Project.SetProperty(CurveVariables[index], "Label", label[index]);
                }
                index++;
                // Walks the groups, summing their curve counts, until idVar falls inside one;
                // offset ends at that group's first curve, which is its GroupCurve key. With
                // groups of 3 and 2 and idVar 4: 4 < 3 fails, offset becomes 3, then 4 < 5 holds,
                // so the key is CurveVariables[3]. idVar must be below the total of regular curves
                // for the loop to end.
                int iGroup = 0;
                int offset = 0;
                while (true)
                {
                    if (idVar < (monitoring.GetNbCurvesInCurrentGroup(iGroup) + offset))
                    {
                        break;
                    }
                    offset += monitoring.GetNbCurvesInCurrentGroup(iGroup);
                    iGroup++;
                }
                GroupCurve[CurveVariables[offset]].Add(CurveReference);
                unfeasibleGroupKeys.Add(CurveVariables[offset]);
                #endregion * Create variables for convergence abscissa *
            }

            // Enabling the owning groups again after every overlay exists also enables the
            // overlays. Because IdxFeasibilityCurves is now filled, it runs the legend pass in
            // SetVariableEnabled; a group that owns several overlays is enabled once per overlay.
            foreach (Melmedex.Core.DataModel.DataReference groupKey in unfeasibleGroupKeys)
            {
                SetVariableEnabled(context, groupKey, true);
            }

            // Resolved (all variables are created and can be accessed from the data model)
            IsUpToDate = true;
        }

		/// <summary>
		/// Fills six parallel style lists, one entry per curve, in the order Create consumes them.
		/// Each group takes one colour from a fresh ColorWheel and all its curves share it. Curves
		/// that are not CONSTANT_TARGET get solid width-3 lines without dots; CONSTANT_TARGET
		/// curves get width-2 lines with simple dots and a line style cycled by their position in
		/// the group. Every regular curve gets dot width 4 and the label the source gives it.
		/// </summary>
		private void CreateCurveParam(IMonitoringChartData obj, out List<uint> lineWidth, out List<Melmedex.Graphics.Data.RenderStyle.LineStyles> lineStyleList, out List<Melmedex.Utilities.Color> colorList, out List<Melmedex.Graphics.Data.RenderStyle.DotStyles> dotStyles, out List<string> label, out List<uint> dotWidth)
        {
            int nGroups = obj.GetNbGroup();
            int nFeasibilityCurves = 0;
            if (obj.GetIdxFeasibility() != null)
            {
                nFeasibilityCurves = obj.GetIdxFeasibility().Count;
            }

            colorList = new List<Melmedex.Utilities.Color>();
            lineStyleList = new List<Melmedex.Graphics.Data.RenderStyle.LineStyles>();
            lineWidth = new List<uint>();
            label = new List<string>();
            dotStyles = new List<Melmedex.Graphics.Data.RenderStyle.DotStyles>();
            dotWidth = new List<uint>();

            Melmedex.Utilities.ColorWheel _colorWheel = new Melmedex.Utilities.ColorWheel();
            Melmedex.Utilities.Color[] reservedColors = new Melmedex.Utilities.Color[0];// Colors reserved for other pieces in the WB_RomDesignerAddinCpp
            int index = 0;

            for (int idxGroup = 0; idxGroup < nGroups; idxGroup++)
            {
                int numberOfCurves = obj.GetNbCurvesInCurrentGroup(idxGroup);
                // An extra colour is drawn and discarded before group 1, so group 0 takes the
                // first colour, group 1 the third and group 2 the fourth.
                if (idxGroup == 1)
                {
                    ChartColors.NextColorFiltered(_colorWheel, reservedColors);
                }
                Melmedex.Utilities.Color color = ChartColors.NextColorFiltered(_colorWheel, reservedColors);
                for (int idxCurv = 0; idxCurv < numberOfCurves; idxCurv++)
                {                    
                    colorList.Add(color);
                    if (obj.GetCurveType(index) != API.Optimization.enumCurveType.CONSTANT_TARGET)
                    {
                        lineStyleList.Add(Melmedex.Graphics.Data.RenderStyle.LineStyles.Solid);
                        dotStyles.Add(Melmedex.Graphics.Data.RenderStyle.DotStyles.None);
                        lineWidth.Add(3);
                    }
                    else
                    {
                        lineWidth.Add(2);
                        lineStyleList.Add(GetLineStyles(idxCurv));
                        dotStyles.Add(Melmedex.Graphics.Data.RenderStyle.DotStyles.Simple);
                    }
                    dotWidth.Add(4);
                    label.Add(obj.GetLabel(index));
                    index++;
                }
            }
            // Feasibility overlays come after the regular curves: gray, no line, width 0, diamond
            // markers of size 8, and the same localized label for each.
            for (int idxCurv = 0; idxCurv < nFeasibilityCurves; idxCurv++)
            {
                colorList.Add(Melmedex.Utilities.Palette.Gray);
                lineStyleList.Add(Melmedex.Graphics.Data.RenderStyle.LineStyles.None);
                dotStyles.Add(Melmedex.Graphics.Data.RenderStyle.DotStyles.Diamond);
                lineWidth.Add(0);
                dotWidth.Add(8);
                label.Add(_strUnfeasiblePoints);
                index++;
            }
        }

        /// <summary>
        /// Cycles through seven line styles by position: idx 0 gives Solid, and idx 8 gives 8 % 7 =
        /// 1, DashDot. The default branch is reached only for a negative idx, whose remainder is
        /// negative.
        /// </summary>
        private static Melmedex.Graphics.Data.RenderStyle.LineStyles GetLineStyles(int idx)
        {
            int indexColor = idx % 7;
            switch (indexColor)
            {
                case 0: return Melmedex.Graphics.Data.RenderStyle.LineStyles.Solid;
                case 1: return Melmedex.Graphics.Data.RenderStyle.LineStyles.DashDot;
                case 2: return Melmedex.Graphics.Data.RenderStyle.LineStyles.Dot;
                case 3: return Melmedex.Graphics.Data.RenderStyle.LineStyles.Dash;
                case 4: return Melmedex.Graphics.Data.RenderStyle.LineStyles.LongDash;
                case 5: return Melmedex.Graphics.Data.RenderStyle.LineStyles.LongDashDot;
                case 6: return Melmedex.Graphics.Data.RenderStyle.LineStyles.LongDashDotDot;
                default: return Melmedex.Graphics.Data.RenderStyle.LineStyles.Solid;
            }
        }

        /// <summary>
        /// Creates the values data variable for one curve and adds it to DataVariables. It then
        /// adds an XY chart variable pairing xDataVariable (the curve's steps variable) with it,
        /// styles it, links it to the given axes and sets its RelativeOrder and Enabled properties.
        /// Returns the chart variable, which callers store in CurveVariables.
        /// </summary>
        private Melmedex.Core.DataModel.DataReference CreateCurve(Melmedex.Core.Commands.IFullContext context, String name,
    bool enabled, String unit, String quantity, String label,
    bool isConstant, Melviren.ComponentSystem.IListCpp xData, Melviren.ComponentSystem.IListCpp yData,
    Melmedex.Utilities.Color col,
    Melmedex.Core.DataModel.DataReference xDataVariable,
    uint symbolSize, uint lineWidth, Melmedex.Graphics.Data.RenderStyle.LineStyles lineStyle,
    Melmedex.Graphics.Data.RenderStyle.DotStyles dotStyle, Melmedex.Graphics.Data.RenderStyle.FillStyles fillStyle,
    bool showLinearInterpolationOfLines, int relativeOrder,
    Melmedex.Core.DataModel.DataReference x, Melmedex.Core.DataModel.DataReference y)
        {
            #region * Create variables for convergence abscissa *
            IListCppVariable yVariableData = null;
            // When both lists are null the data object is still created, with a null Variable, so
            // the curve still adds one values entry to DataVariables.
            if ((xData != null) || (yData != null))
            {
                if (isConstant)
                {
                    yVariableData = new ListCppVariableBase<double, DXDataCppIterator>(name, quantity, unit);
                }
                else
                {
                    yVariableData = new ListCppVariable<double>(name, quantity, unit);
                }
                yVariableData.XData = xData;
                yVariableData.YData = yData;
            }

            Melmedex.Core.DataModel.DataReference yDataVariable;
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                var dataVar = new DXVariableInfoDataObject(name, Container) { Variable = yVariableData };
                yDataVariable = dataVar.GetDataReference();
                DataVariables.Add(yDataVariable);
            }
            #endregion * Create variables for convergence abscissa *
            // label is passed through unchanged; Create sends an empty string and sets the visible
            // label afterwards.
            Melmedex.Core.DataModel.DataReference varChart = Melmedex.Graphics.Commands.AddVariableXYToChart.InvokeAndWait(context, Chart, xDataVariable, yDataVariable, label);
            Melmedex.Graphics.Commands.SetRenderStyle setRenderStyle = Melmedex.Graphics.Commands.SetRenderStyle.Create(varChart)
                .SetLineColors(new Melmedex.Utilities.Color[] { col })
                .SetLineStyle(lineStyle)
                .SetLineWidth(lineWidth)
                .SetFillStyle(fillStyle);
            // Line colour and fill colour are both col. The style command runs only once, after
            // every setting, including ShowLinearInterpolationOfLines, has been applied.
            Melmedex.Graphics.Commands.SetRenderStyle pResultVariableStyle = setRenderStyle.SetFillColors(new Melmedex.Utilities.Color[] { col })
                .SetDotStyle(dotStyle)
                .SetSymbolSize(symbolSize);
            pResultVariableStyle.ShowLinearInterpolationOfLines = showLinearInterpolationOfLines;
            pResultVariableStyle.InvokeAndWait(context);
            Melmedex.Graphics.Commands.LinkVariableToChartXYAxes.InvokeAndWait(context, Chart, x, y, varChart);

            using (context.ContainerWriteLock(varChart.Container))
            {
                context.Project.SetProperty(varChart, "RelativeOrder", relativeOrder);
                context.Project.SetProperty(varChart, "Enabled", enabled);
            }
            return varChart;
        }

        /// <summary>
        /// Replaces the list variable inside an existing values data object instead of creating a
        /// new one, with the same constant or non-constant type choice as CreateCurve. PostLoad
        /// uses it to point reloaded curves at fresh step and value lists.
        /// </summary>
        private static void ResetVariable(Melmedex.Core.Commands.IFullContext context, string name, bool isConstant,
            string unit, string quantity,
            Melviren.ComponentSystem.IListCpp xData, Melviren.ComponentSystem.IListCpp yData,
            Melmedex.Core.DataModel.DataReference dataVariable)
        {
            IListCppVariable yVariableData;
            if (isConstant)
            {
                yVariableData = new ListCppVariableBase<double, DXDataCppIterator>(name, quantity, unit);
            }
            else
            {
                yVariableData = new ListCppVariable<double>(name, quantity, unit);
            }
            yVariableData.XData = xData;
            yVariableData.YData = yData;
            DXVariableInfoDataObject variable = context.Project.Bind<DXVariableInfoDataObject>(dataVariable);
            variable.Variable = yVariableData;
        }

        /// <summary>
        /// Copies the properties of the specified data object.
        /// </summary>
        /// <param name="context"> Execution context </param>
        /// <param name="sourceChart"> Source data object </param>
        public override void DuplicateProperties(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference sourceChart)
        {
            base.DuplicateProperties(context, sourceChart);

            // Besides the base properties, axis settings are copied for the two axes Create sets
            // up, X and left Y.
            DuplicateGraphicsAxesProperties(context, sourceChart, "XAxis", "YLeftAxis");
        }

        /// <summary>
        /// Deletes the bound data object.
        /// </summary>
        /// <param name="context"> Execution context </param>
        /// <returns> Components to be deleted </returns>
        public override IEnumerable<Melmedex.Core.DataModel.DataObjects.DataObject> Delete(Melmedex.Core.Commands.IFullContext context)
        {
            // clean qualifiers
            _variableQualifiers.Clear();

            // The base deletions come first, and the data variables are appended to the same list,
            // so the caller receives every object to remove.
            List<Melmedex.Core.DataModel.DataObjects.DataObject> dataObjects = 
                new List<Melmedex.Core.DataModel.DataObjects.DataObject>(base.Delete(context));

            // Delete all data variables
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                // References that bind to null are skipped. DataVariables is then set to null, so
                // a second Delete adds nothing from it.
                if (DataVariables != null)
                {
                    dataObjects.AddRange(DataVariables.Select(dataRef => context.Project.Bind<DXVariableInfoDataObject>(dataRef)).Where(dataVar => dataVar != null));
                    DataVariables = null;
                }
            }

            _convergenceData = null;
            _convergenceStep = null;

            return dataObjects;
        }

        /// <summary>
        /// Gets criterion qualifiers.
        /// </summary>
        /// <returns> Criterion qualifiers </returns>
        public override IEnumerable<VariableQualifier> GetVariableQualifiers()
        {
            // Returns the live list, so the caller sees later additions and the clear done in
            // Delete.
            return _variableQualifiers;
        }

        /// <summary>
        /// Set the enabled state of the specified variable.
        /// </summary>
        /// <param name="context"> Execution context </param>
        /// <param name="variable"> Variable whose state to set </param>
        /// <param name="isEnabled"> Desired state </param>
        public override bool SetVariableEnabled(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference variable, bool isEnabled)
        {
            List<Melmedex.Core.DataModel.DataReference> CurvesList;
            // Only group keys, meaning the first curve of each group, are handled; any other
            // reference returns false and changes nothing.
            if (GroupCurve.TryGetValue(variable, out CurvesList))
            {
                foreach (Melmedex.Core.DataModel.DataReference CurveRef in CurvesList)
                {
                    // The Enabled property is written only for curves where the base call returns
                    // true.
                    if (base.SetVariableEnabled(context, CurveRef, isEnabled))
                    {
                        using (context.ContainerWriteLock(CurveRef.Container))
                        {
                            context.Project.SetProperty(CurveRef, "Enabled", isEnabled);
                        }
                    }
                }
                // Without feasibility indices the legend pass is skipped and the call still
                // reports success.
                if (IdxFeasibilityCurves == null)
                {
                    return true;
                }
                // nUnfeasibility holds the index of the first overlay, since the overlays fill the
                // tail of CurveVariables.
                int nUnfeasibility = CurveVariables.Count - IdxFeasibilityCurves.Count;
                bool isDisplayed = false;
                using (context.ContainerWriteLock(Chart.Container))
                {
                    for (int idxUnfeas = 0; idxUnfeas < IdxFeasibilityCurves.Count; idxUnfeas++)
                    {
                        // Only the first enabled overlay stays in the legend, so the shared label
                        // appears once. With overlays at 4, 5 and 6 and only 5 and 6 enabled, 5 is
                        // included while 4 and 6 are excluded.
                        if ((VariableIsEnabled[CurveVariables[nUnfeasibility + idxUnfeas]]) && (!isDisplayed))
                        {
                            context.Project.SetProperty(CurveVariables[nUnfeasibility + idxUnfeas], "IsIncludedInLegend", true);
                            isDisplayed = true;
                        }
                        else 
                        {
                            context.Project.SetProperty(CurveVariables[nUnfeasibility + idxUnfeas], "IsIncludedInLegend", false);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Export the data-set to a CSV-formated source
        /// </summary>
        /// <param name="context"> Query context giving access to the data-set </param>
        public override IEnumerable<Melmedex.Utilities.FormatWriter.LineFields> ExportData(Melmedex.Core.Commands.IQueryContext context)
        {
            // The output order is a commented title line, then, for each regular curve, a
            // commented curve-name line, an axis-name line, one data line per step and a closing
            // null entry. Overlays get no block of their own; they only tag rows of the curve they
            // mark.
            List<Melmedex.Utilities.FormatWriter.LineFields> listLines = new List<Melmedex.Utilities.FormatWriter.LineFields>();

            //Add comment for convergence info
            Melmedex.Utilities.FormatWriter.CommentedLineFields header = new Melmedex.Utilities.FormatWriter.CommentedLineFields(1);
            using (context.ContainerReadLock(XAxis.Container))
                header.Add(context.Project.GetProperty(Chart, "Title") as string);
            listLines.Add(header); 

            // Get the chart variable and check that it is of the right type (not a scalar)
            DXVariableInfoDataObject dataVarDataObject = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[0]);
            // These two checks sit outside the try, so they throw to the caller. The unit of this
            // first data variable is used in the Y header of every curve.
            if (dataVarDataObject.Variable == null) throw new DXNoDataException("Variable is null");
            IListCppVariable listCppVar = dataVarDataObject.Variable as IListCppVariable;
            if (listCppVar == null) throw new DXNoDataException("Variable is not of type IListCppVariable");

            // IdxFeasibilityCurves must be non-null here. index is the regular-curve count, which
            // is also the cache position of the first overlay.
            int index = CurveVariables.Count - IdxFeasibilityCurves.Count;// Variable which must be exported
            try
            {
                for (int i = 0; i < index; i++)
                {
                    //Add the name of different curves (convergence historical of different parameters and
                    //and convergence historical of unfeasible points) in the chart
                    Melmedex.Utilities.FormatWriter.CommentedLineFields curveName = new Melmedex.Utilities.FormatWriter.CommentedLineFields(1);
                    //Add the title on x axis and y axis for convergence data of different factors
                    Melmedex.Utilities.FormatWriter.LineFields axesName = new Melmedex.Utilities.FormatWriter.LineFields(2);
                    using (context.ContainerReadLock(CurveVariables[i].Container))
                    {
                        string valueName = context.Project.GetProperty(CurveVariables[i], "DisplayText") as string;
                        string xName = context.Project.GetProperty(XAxis, "DisplayText") as string;
                        string yName = context.Project.GetProperty(YLeftAxis, "DisplayText") as string;                        
                        axesName.Add(xName);
                        if (string.IsNullOrEmpty(listCppVar.Unit))
                        {
                            axesName.Add(yName);
                        }
                        else
                        {
                            axesName.Add(yName+" ("+listCppVar.Unit+")");
                        }
                        curveName.Add(valueName);
                    }
                    listLines.Add(curveName);
                    listLines.Add(axesName);
                    // Get the index value of the currently processed variable. -1 if not found
                    int idUnfeas = IdxFeasibilityCurves.FindIndex(delegate(int t) { return t == i; });
                    // Constantness is judged from the cached data: a single value with more than
                    // one step. Such a curve is written as one two-field line per step, each
                    // repeating that single value.
                    bool isConstant = _convergenceData[i].Count == 1 && _convergenceStep[i].Count > 1;
                    if (isConstant)
                    {
                        //Add data
                        double convergenceDataI = (double)_convergenceData[i][0];
                        for (int j = 0; j < _convergenceStep[i].Count; j++)
                        {
                            Melmedex.Utilities.FormatWriter.LineFields lineData = new Melmedex.Utilities.FormatWriter.LineFields(2);
                            lineData.AddObject(_convergenceStep[i][j]);
                            lineData.Add(convergenceDataI);
                            listLines.Add(lineData);
                        }                        
                    }
                    else
                    {
                        //Add data
                        for (int j = 0; j < _convergenceStep[i].Count; j++)
                        {
                            Melmedex.Utilities.FormatWriter.LineFields lineData = new Melmedex.Utilities.FormatWriter.LineFields(3);
                            lineData.AddObject(_convergenceStep[i][j]);
                            lineData.AddObject(_convergenceData[i][j]);
                            // Two cases : 
                            if (idUnfeas >= 0) // The currently processed variable is an unfeasible point.
                            {
                                // A row gets a third field, Unfeasible, when its step also appears
                                // in the overlay's step list.
                                int temp = _convergenceStep[index + idUnfeas].IndexOf(_convergenceStep[i][j]);
                                if (temp >= 0)
                                {
                                    lineData.Add("Unfeasible");
                                }                                
                            }
                            listLines.Add(lineData);
                        }
                        
                    }
                    // A null entry closes each curve's block.
                    listLines.Add(null);
                }
            }
            catch (DXNoDataException)
            {
                // A DXNoDataException raised inside the loop ends the export, returning the lines
                // gathered so far.
                return listLines; // Found a variable without values. Return what has been added.
            }
            return listLines;

        }

        /// <summary>
        /// Releases the allocated resources.
        /// </summary>
        public override void Dispose()
        {
            // Once _isdisposed is set, the base Dispose is not called again.
            if (_isdisposed) return;
            base.Dispose();
        }

        /// <summary>
        /// Post load function
        /// </summary>
        /// <param name="context"> Component system's command execution context </param>
        /// <param name="monitoring"> Source of the points displayed in the chart </param>
        public void PostLoad(Melmedex.Core.Commands.IFullContext context, IMonitoringChartData monitoring)
        {
            // Rebuilds the caches after loading by asking the source for each saved curve's data
            // again. Curves whose step or value list comes back null are removed, together with
            // their two data variables, chart variable, unit, quantity and group entries. The
            // remaining curves get new steps and values variables bound to the reloaded lists, and
            // finally the group qualifiers are recreated from PropertiesDisplayed.
            int nVariables = CurveVariables.Count;
            _convergenceData = new List<Melviren.ComponentSystem.IListCpp>(nVariables);
            _convergenceStep = new List<Melviren.ComponentSystem.IListCpp>(nVariables);
            int nFeasibilityCurves = (IdxFeasibilityCurves != null) ? IdxFeasibilityCurves.Count : 0;
            // Walking from the last curve down means RemoveAt never shifts a curve still to be
            // visited, and Insert(0, ...) leaves the caches in ascending order. It also lets the
            // overlays, which sit at the end, read Units before any regular-curve entry is
            // removed.
            for (int iRecover = nVariables - 1; iRecover >= 0; iRecover--)
            {
                var I = monitoring.GetData(context, iRecover);
                if ((I.First == null) || (I.Second == null))
                {
                    using (Container.LockForWrites(context))
                    {
                        // Curve k owns DataVariables[2k] and [2k+1]. The values entry is removed
                        // first, so that 2k still points at the steps entry.
                        Melmedex.Core.DataModel.DataObjects.DataObject toRemove = Container.GetDataObject(DataVariables[2 * iRecover + 1]);
                        Container.DeleteDataObject(toRemove);
                        DataVariables.RemoveAt(2 * iRecover + 1);
                        toRemove = Container.GetDataObject(DataVariables[2 * iRecover]);
                        Container.DeleteDataObject(toRemove);
                        DataVariables.RemoveAt(2 * iRecover);
                    }
                    Melmedex.Core.DataModel.DataReference curve = CurveVariables[iRecover];
                    Melmedex.Graphics.Commands.RemoveVariableFromChart.InvokeAndWait(context, curve);
                    CurveVariables.RemoveAt(iRecover);
                    // Units and Quantities exist only for regular curves, so overlays skip this
                    // removal.
                    if ((iRecover < (nVariables - nFeasibilityCurves)) && 
                        (this.Units.Count > iRecover) && (Quantities.Count > iRecover))
                    {
                        this.Units.RemoveAt(iRecover);
                        Quantities.RemoveAt(iRecover);
                    }
                    List<Melmedex.Core.DataModel.DataReference> GroupCurveDatabase;
                    // If the removed curve is a group key, its group entry and its
                    // PropertiesDisplayed key, which is the same index, are dropped. Otherwise the
                    // curve is removed from every group list.
                    if (GroupCurve.TryGetValue(curve, out GroupCurveDatabase))
                    {
                        GroupCurveDatabase.Remove(curve);
                        GroupCurve.Remove(curve);
                        PropertiesDisplayed.Remove(iRecover);
                    }
                    else
                    {
                        foreach (List<Melmedex.Core.DataModel.DataReference> GroupCurveListDatabase in GroupCurve.Values)
                        {
                            GroupCurveListDatabase.Remove(curve);
                        }
                    }
                    // Keys above the removed index shift down by one so they keep matching
                    // CurveVariables positions: keys {0, 3} become {0, 2} after curve 1 is
                    // removed.
                    PropertiesDisplayed = PropertiesDisplayed.ToDictionary(p => p.Key > iRecover ? p.Key - 1 : p.Key, p => p.Value);
                }
                else
                {
                    // Inserting at the front rebuilds the caches in CurveVariables order, since
                    // removed curves never reach this branch.
                    _convergenceData.Insert(0, I.Second);
                    _convergenceStep.Insert(0, I.First);
                    bool isConstant = monitoring.IsConstantCurve(iRecover);
                    IListCppVariable columnVariableData;
                    if (isConstant)
                    {
                        columnVariableData = new ListCppVariableBase<int, DXDataCppIterator> ("steps")
                        { XData = I.First, YData = I.First };
                    }
                    else
                    {
                        columnVariableData = new ListCppVariable<int>("steps")
                        { XData = I.First, YData = I.First };
                    }


                    // The saved steps data object at 2k gets a fresh variable built on the
                    // reloaded steps.
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        DXVariableInfoDataObject dataVariable = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[2 * iRecover]);
                        dataVariable.Variable = columnVariableData;
                    }

                    String unit = String.Empty;
                    String quantity = String.Empty;

                    // This limit uses the count before any curves were removed, and
                    // it splits regular curves from unfeasible ones for unit lookup.
                    int nLimit = (nVariables - nFeasibilityCurves);

                    // Overlays take the unit and quantity of the regular curve they mark, and any
                    // out-of-range lookup falls back to an empty string. With 5 saved curves and 1
                    // overlay, nLimit is 4, so curve 4 reads IdxFeasibilityCurves[0].
                    if (iRecover < nLimit)
                    {
                        unit = (this.Units.Count) > iRecover ? this.Units[iRecover] : unit;
                        quantity = (Quantities.Count) > iRecover ? Quantities[iRecover] : quantity;
                    }
                    else if ((IdxFeasibilityCurves != null) && (IdxFeasibilityCurves.Count) > (iRecover - nLimit))
                    {
                        int idUnfeas = IdxFeasibilityCurves[iRecover - nLimit];
                        unit = (this.Units.Count) > idUnfeas ? this.Units[idUnfeas] : unit;
                        quantity = (Quantities.Count) > idUnfeas ? Quantities[idUnfeas] : quantity;
                    }

                    // Replaces the variable in the saved values data object at 2k+1.
                    ResetVariable(context, "values", isConstant, unit, quantity, I.First,
                        I.Second, DataVariables[2 * iRecover + 1]);
                }
            }            
            //recover the Properties Displayed
            foreach (KeyValuePair<int, string> group in PropertiesDisplayed)
            {
                // After the shifts above, each key is the CurveVariables index of a group's first
                // curve. The new qualifiers are appended to _variableQualifiers.
                VariableQualifier varQualifier = new VariableQualifier(CurveVariables[group.Key], " ", group.Value);
                varQualifier.PropertyGroup = _strCriteria;
                _variableQualifiers.Add(varQualifier);
            }            
        }
    }
}
