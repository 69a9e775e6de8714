/*
 * Builds and edits the Details View rows for a selected convergence chart or chart variable.
 * GetChildren reads the references held in the EntityReferences list. When exactly one chart or
 * chart variable is held, it produces root-level tree nodes whose SCDetailTag pairs the entity
 * reference with a selection type, and CreateAppendixCells fills each node's value cell from the
 * project data. When a cell is edited, SetCellData reads the same tag back, binds the chart, its X
 * or Y axis, or the chart variable, and writes the new value through SetEntityPropertyCommand.
 * Edits that change whether an axis uses an automatic range notify the owning SCDetailModel with
 * an UPDATE event, since the range minimum and maximum rows exist only for axes with
 * AutomaticRange off.
 */
namespace Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.Chart
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melviren.SceneGraph.View;
    using Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
    using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.Models;
    using Melmedex.UI;
    using Melmedex.UI.Views;
    using Melmedex.Utilities;
    using Locale = Melmedex.Core.Locale.Message;

    /// <summary>
    /// This class handles manipulations of chart, chart variable, and X and Y Axes entities within the Details View
    /// </summary>
    public class SCDetailModelChartExtension
    {
        #region Fields

        /// <summary>
        /// The scoped down view model
        /// </summary>
        private SCDetailModel scDetailModel;

        /// <summary>
        /// All charts and chart variables currently selected in Details View
        /// </summary>
        private List<DataReference> entityRefs;

        /// <summary>
        /// Log options of each scale
        /// </summary>
        private readonly Dictionary<Scale, string> scaleOptions = new Dictionary<Scale, string>()
        {
                { Scale.Linear, Locale.Format("Linear") },
                { Scale.CommonLog, Locale.Format("Common Log") },
                { Scale.NaturalLog, Locale.Format("Natural Log") }
        };

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SCDetailModelChartExtension" /> class.
        /// </summary>
        /// <param name="scDetailModel">The important model to expand specific chart functionality</param>
        public SCDetailModelChartExtension(SCDetailModel scDetailModel)
        {
            // The owning model is kept so SetCellData can send it UPDATE notifications after edits
            // that add or remove rows.
            this.scDetailModel = scDetailModel;
            // Starts empty; callers fill it through EntityReferences, and GetChildren yields
            // nothing until it holds exactly one chart or chart variable reference.
            this.entityRefs = new List<DataReference>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the entity references.
        /// </summary>
        /// <value>List of chart and chart variable references</value>
        public List<DataReference> EntityReferences
        {
            get
            {
                // Returns the field itself, not a copy, so entries added by callers are what
                // GetChildren later reads; a null field is first replaced by a new empty list.
                return this.entityRefs ?? (this.entityRefs = new List<DataReference>());
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the children of a tree node
        /// </summary>
        /// <param name="parent">The parent node</param>
        /// <returns>List of tree nodes</returns>
        public List<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            // Stays empty when no held reference matches either type token.
            List<TreeNodeInfo> nodes = new List<TreeNodeInfo>();

            // Each matching reference replaces nodes instead of appending to it. Both helpers
            // return an empty list unless exactly one reference is held, so children appear only
            // for a single selection; for example, two selected charts give two empty results and
            // an empty list.
            foreach (DataReference entityRef in this.entityRefs)
            {
                // The type token picks the builder: convergence charts get axis rows, chart
                // variables get refinement and style rows, and any other type is skipped.
                switch (entityRef.Type)
                {
                    case ConvergenceChartEntity.MetaData.TypeToken:
                        nodes = this.GetChildrenForConvergenceCharts(parent, entityRef);
                        break;

                    case ChartVariableEntity.MetaData.TypeToken:
                        nodes = this.GetChildrenForChartVariables(parent, entityRef);
                        break;
                }
            }

            // Holds the children of the last matching reference, or the empty list.
            return nodes;
        }

        /// <summary>
        /// Sets data to chart by referencing cells in Details View
        /// </summary>
        /// <param name="cellInfo">Table cell containing data to set</param>
        /// <param name="value">New value to use in chart</param>
        /// <returns>True cell data has changed</returns>
        public bool SetCellData(TableCellInfo cellInfo, string value)
        {
            // Cells built by CreateAppendixCells carry an SCDetailTag naming the entity and the
            // property the cell edits; a cell with another kind of tag or none skips the switch
            // and returns true without writing anything.
            SCDetailTag tag = cellInfo.Tag as SCDetailTag;
            if (tag != null)
            {
                // Each case binds the needed entity from the current query context and writes
                // through SetEntityPropertyCommand.InvokeAndWait, so each write finishes before
                // the next step of the case runs. Only the four range cases can return false.
                switch (tag.SelectionType)
                {
                    case ESelectionType.eChartXAxis:
                        ConvergenceChartEntity chart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        // Writes only when the text differs from the current X quantity name, so
                        // re-choosing the shown option sends no command; the name goes to the
                        // chart's own XAxis property, not to the axis entity.
                        if (chart.GetXAxisQuantityName() != value)
                        {
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, "XAxis", value);
                        }
                        break;
                    case ESelectionType.eXAxisQuantityName:
                        ConvergenceChartEntity axisXChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        // An unchanged name sends no commands and no notification.
                        if (axisXChart.GetXAxisQuantityName() != value)
                        {
                            // The quantity is set on the X axis entity first, then both axes are
                            // switched to automatic range so neither keeps manual limits. The
                            // UPDATE notice afterwards lets the tree drop any Range Minimum and
                            // Range Maximum rows, which GetChildrenForConvergenceCharts builds
                            // only for axes with AutomaticRange off.
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, axisXChart.AxisX, "QuantityName", value);
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, axisXChart.AxisX, "AutomaticRange", true);
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, axisXChart.AxisY, "AutomaticRange", true);
                            this.scDetailModel.NotifyObservers(ViewModelEvent.UPDATE);
                        }
                        break;
                    case ESelectionType.eChartVariable:
                        ChartVariableEntity chartVariable = CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(tag.Reference);
                        // Picking the name already shown sends no command.
                        if (chartVariable.DisplayText != value)
                        {
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, "DisplayText", value);
                        }
                        break;
                    case ESelectionType.eRefinementLevel:
                        ChartVariableEntity charVariableEntity = CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(tag.Reference);
                        // The refinement level is handled as a string both when compared and when
                        // written.
                        if (charVariableEntity.RefinementLevel != value)
                        {
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, "RefinementLevel", value);
                        }
                        break;
                    case ESelectionType.eLineColor:
                        /// Clear scenegraph selection so it can recolor based on new color
                        SceneGraphView sceneGraphView = UIManager.Instance.GetActiveWorkspace().GetView(Addin.RootSceneViewName, true) as SceneGraphView;
                        // If the root scene view is not a SceneGraphView, the selection clear is
                        // skipped and only the color is written.
                        if (sceneGraphView != null)
                        {
                            sceneGraphView.ClearSelection<Melviren.SceneGraph.HitRecord>();
                        }

                        // The color arrives as the cell's text and is written unconditionally,
                        // unlike the name and level cases, which compare first.
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, "Color", value);
                        break;
                    case ESelectionType.eLineWidth:
                        // Parsed with the invariant culture, so a decimal point is expected
                        // whatever the user's locale. Zero or negative widths are replaced: "0" or
                        // "-2.5" become "1", while "2.5" is written as given. A null value parses
                        // as 0 and also becomes "1"; unparsable text makes Convert.ToSingle throw
                        // a FormatException.
                        if (Convert.ToSingle(value, CultureInfo.InvariantCulture) <= 0)
                        {
                            value = "1";
                        }

                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, "LineWidth", value);
                        break;
                    case ESelectionType.eSymbolSize:
                        // Symbol size text is written as given, with no range check here.
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.Reference, "SymbolSize", value);
                        break;
                    case ESelectionType.eYAxisScale:
                        // Scale edits bind the chart from the tag and act on its Y axis reference.
                        ConvergenceChartEntity yAxisChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        // The labels and their Scale keys are copied into two lists. Dictionary
                        // keeps Values and Keys in matching order, so a label's index in one list
                        // selects its key in the other; for example, the label at index 1 picks
                        // the key at index 1. A label absent from scaleOptions gives index -1,
                        // which the list indexer rejects with ArgumentOutOfRangeException.
                        List<string> logNames = new List<string>(this.scaleOptions.Values);
                        List<Scale> scales = new List<Scale>(this.scaleOptions.Keys);
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, yAxisChart.AxisY, "Scale", scales[logNames.IndexOf(value)]);

                        AxisContinuousEntity yAxis = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(yAxisChart.AxisY);
                        // Changing the scale also turns a manual Y range back to automatic. The
                        // notification is sent only in that case, because only then do the Range
                        // Minimum and Range Maximum rows disappear.
                        if (yAxis.AutomaticRange == false)
                        {
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, yAxisChart.AxisY, "AutomaticRange", true);
                            this.scDetailModel.NotifyObservers(ViewModelEvent.UPDATE);
                        }
                        break;
                    case ESelectionType.eYAxisTitle:
                        ConvergenceChartEntity yAxisTitleChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        // The title is written without comparing it to the current one.
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, yAxisTitleChart.AxisY, "Title", value);
                        break;
                    case ESelectionType.eYAxisAutomaticRange:
                        ConvergenceChartEntity automaticYChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        // The new setting arrives as text and is passed straight to the
                        // AutomaticRange property; the axis is bound after this write, so the
                        // check below reads the setting just stored.
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, automaticYChart.AxisY, "AutomaticRange", value);

                        AxisContinuousEntity Yrange = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(automaticYChart.AxisY);
                        // When automatic range has just been switched off, the values returned by
                        // GetRangePropertyValue are captured and written back as explicit
                        // RangeMinimum and RangeMaximum properties, so the manual range starts
                        // from those numbers.
                        if (Yrange.AutomaticRange == false)
                        {
                            double minimum;
                            double maximum;
                            // Both limits are read under one read lock on the axis container, and
                            // the using block releases the lock before the commands write.
                            using (CurrentContext.AsQueryContext.ContainerReadLock(((DataObject)Yrange).Container.ContainerReference))
                            {
                                minimum = (double)Yrange.GetRangePropertyValue("RangeMinimum");
                                maximum = (double)Yrange.GetRangePropertyValue("RangeMaximum");
                            }

                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, automaticYChart.AxisY, "RangeMinimum", minimum);
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, automaticYChart.AxisY, "RangeMaximum", maximum);
                        }

                        // Sent on every toggle, since the range rows appear or disappear either
                        // way.
                        this.scDetailModel.NotifyObservers(ViewModelEvent.UPDATE);
                        break;
                    case ESelectionType.eYAxisRangeMinimum:
                        // The axis is bound to read its stored maximum for the check below.
                        ConvergenceChartEntity minYChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        AxisContinuousEntity minAxisY = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(minYChart.AxisY);

                        // Parsed with the invariant culture; the new minimum must stay strictly
                        // below the stored maximum. With a maximum of 10, "10" or "12" return
                        // false and write nothing, while "9.5" is written. The original text, not
                        // the parsed double, is what gets written.
                        double valueMinY = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        if (valueMinY >= minAxisY.RangeMaximum)
                        {
                            return false;
                        }

                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, minYChart.AxisY, "RangeMinimum", value);
                        break;
                    case ESelectionType.eYAxisRangeMaximum:
                        ConvergenceChartEntity maxYChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        AxisContinuousEntity maxAxisY = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(maxYChart.AxisY);

                        double valueMaxY = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        // Mirrors the minimum check: the new maximum must be strictly above the
                        // stored minimum. With a minimum of 0, "0" is rejected and "5" is
                        // accepted.
                        if (valueMaxY <= maxAxisY.RangeMinimum)
                        {
                            return false;
                        }

                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, maxYChart.AxisY, "RangeMaximum", value);
                        break;
                    case ESelectionType.eXAxisScale:
                        ConvergenceChartEntity xAxisChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        // Uses the same label-to-key lookup by matching list position as the Y
                        // scale case, applied to the X axis.
                        List<string> logXNames = new List<string>(this.scaleOptions.Values);
                        List<Scale> scalesX = new List<Scale>(this.scaleOptions.Keys);
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, xAxisChart.AxisX, "Scale", scalesX[logXNames.IndexOf(value)]);

                        AxisContinuousEntity xAxis = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(xAxisChart.AxisX);
                        // As with Y, a new scale resets a manual X range to automatic and notifies
                        // only when that removes the range rows.
                        if (xAxis.AutomaticRange == false)
                        {
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, xAxisChart.AxisX, "AutomaticRange", true);
                            this.scDetailModel.NotifyObservers(ViewModelEvent.UPDATE);
                        }

                        break;
                    case ESelectionType.eXAxisAutomaticRange:
                        ConvergenceChartEntity automaticXChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        // Follows the same sequence as the Y automatic range case: write the flag,
                        // bind the axis, and, when the flag is now off, pin the reported limits as
                        // explicit values.
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, automaticXChart.AxisX, "AutomaticRange", value);
                        AxisContinuousEntity rangeX = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(automaticXChart.AxisX);

                        if (rangeX.AutomaticRange == false)
                        {
                            double minimum;
                            double maximum;
                            // Limits are read inside the lock and written only after it closes.
                            using (CurrentContext.AsQueryContext.ContainerReadLock(((DataObject)rangeX).Container.ContainerReference))
                            {
                                minimum = (double)rangeX.GetRangePropertyValue("RangeMinimum");
                                maximum = (double)rangeX.GetRangePropertyValue("RangeMaximum");
                            }

                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, automaticXChart.AxisX, "RangeMinimum", minimum);
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, automaticXChart.AxisX, "RangeMaximum", maximum);
                        }

                        this.scDetailModel.NotifyObservers(ViewModelEvent.UPDATE);
                        break;
                    case ESelectionType.eXAxisRangeMinimum:
                        ConvergenceChartEntity minXChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        AxisContinuousEntity minAxisX = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(minXChart.AxisX);
                        double valueMinX = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        // A minimum at or above the stored X maximum returns false with no write.
                        if (valueMinX >= minAxisX.RangeMaximum)
                        {
                            return false;
                        }

                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, minXChart.AxisX, "RangeMinimum", value);
                        break;
                    case ESelectionType.eXAxisRangeMaximum:
                        ConvergenceChartEntity maxXChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                        AxisContinuousEntity maxAxisX = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(maxXChart.AxisX);
                        double valueMaxX = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        // A maximum at or below the stored X minimum returns false with no write.
                        if (valueMaxX <= maxAxisX.RangeMinimum)
                        {
                            return false;
                        }

                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, maxXChart.AxisX, "RangeMaximum", value);
                        break;
                }
            }

            // Reached after every accepted edit, and also when the tag is missing or matches no
            // case.
            return true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates the cells to the right of a tree node
        /// </summary>
        /// <param name="node">Tree node to use as parent</param>
        /// <param name="context">The Melmedex context or database access</param>
        /// <param name="tag">The detail view tag containing specific chart and chart variable data</param>
        private void CreateAppendixCells(TreeNodeInfo node, IExecutionContext context, SCDetailTag tag)
        {
            // Without a tag, the node's existing Cells are left untouched rather than cleared.
            if (tag == null)
            {
                return;
            }

            // Each case adds at most one cell. A case that finds no choices leaves this list
            // empty, and the empty list still replaces node.Cells at the end.
            List<TableCellInfo> columns = new List<TableCellInfo>();

            switch (tag.SelectionType)
            {
                case ESelectionType.eChartXAxis:
                    // Cells bind through the context argument, while SetCellData uses the current
                    // query context; the builders here pass CurrentContext.AsQueryContext, so both
                    // read the same project.
                    ConvergenceChartEntity chart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    string[] choices = chart.GetAvailableAxisOptions();
                    if (choices != null)
                    {
                        // options receives an element-by-element copy of choices, so
                        // CreateBasicOptionSpec is given two arrays holding the same names in the
                        // same order.
                        int count = 0;
                        string[] options = new string[choices.Length];
                        foreach (string name in choices)
                        {
                            options[count++] = name;
                        }

                        string value = chart.GetXAxisQuantityName();
                        // The cell built next gets true as its third argument, and the read-only
                        // back color, only when there is exactly one option. For example, one
                        // quantity gives a read-only-colored cell and three give a read-write one;
                        // zero options give false and the read-write color.
                        OptionSpec spec = SCDetailModelUtils.CreateBasicOptionSpec(options, choices);

                        /// Only add cell if chart data contains more than one quantity
                        /// This prevents user from a bad chart state
                        TableCellInfo cell = new TableCellInfo(spec, value, options.Length == 1)
                        {
                            BackColor = options.Length > 1 ? TableView.ReadWriteCellColor : TableView.ReadOnlyCellColor,
                            Tag = tag,
                            CanEditDuringBusy = true
                        };

                        columns.Add(cell);
                    }

                    break;

                case ESelectionType.eXAxisQuantityName:
                    // Builds the same cell as the eChartXAxis case; this is the selection type the
                    // chart tree uses for its Quantity row.
                    ConvergenceChartEntity axisXChart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    string[] xAxisChoices = axisXChart.GetAvailableAxisOptions();
                    if (xAxisChoices != null)
                    {
                        int count = 0;
                        string[] options = new string[xAxisChoices.Length];
                        foreach (string name in xAxisChoices)
                        {
                            options[count++] = name;
                        }

                        // The current X quantity name becomes the selected value, which
                        // SetCellData compares against before writing.
                        string value = axisXChart.GetXAxisQuantityName();
                        OptionSpec spec = SCDetailModelUtils.CreateBasicOptionSpec(options, xAxisChoices);

                        /// Only add cell if chart data contains more than one quantity
                        /// This prevents user from a bad chart state
                        TableCellInfo cell = new TableCellInfo(spec, value, options.Length == 1)
                        {
                            BackColor = options.Length > 1 ? TableView.ReadWriteCellColor : TableView.ReadOnlyCellColor,
                            Tag = tag,
                            CanEditDuringBusy = true
                        };

                        columns.Add(cell);
                    }

                    break;

                case ESelectionType.eYAxisScale:
                    ConvergenceChartEntity scaledYChart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    AxisContinuousEntity getYScale = context.Project.TryBind<AxisContinuousEntity>(scaledYChart.AxisY);
                    // Lists every label in scaleOptions; these are the same strings SetCellData
                    // maps back to Scale keys by position, so any label picked here is found
                    // there.
                    List<string> logYOptions = new List<string>(this.scaleOptions.Select(logOption => logOption.Value));

                    OptionSpec yScaleChoices = SCDetailModelUtils.CreateBasicOptionSpec(logYOptions.ToArray(), logYOptions.ToArray());
                    // The current scale is shown by its label; a Scale value missing from
                    // scaleOptions would make the dictionary indexer throw KeyNotFoundException.
                    TableCellInfo yScaleCell = new TableCellInfo(yScaleChoices, this.scaleOptions[getYScale.Scale], false)
                    {
                        BackColor = TableView.ReadWriteCellColor,
                        Tag = tag,
                        CanEditDuringBusy = true
                    };

                    columns.Add(yScaleCell);
                    break;

                case ESelectionType.eYAxisTitle:
                    ConvergenceChartEntity yAxisTitleChart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    AxisContinuousEntity getYTitle = context.Project.TryBind<AxisContinuousEntity>(yAxisTitleChart.AxisY);
                    // The title cell is built from the plain string, with no option spec attached.
                    TableCellInfo yTitleCell = new TableCellInfo(getYTitle.Title, false)
                    {
                        BackColor = TableView.ReadWriteCellColor,
                        Tag = tag,
                        CanEditDuringBusy = true
                    };
                    columns.Add(yTitleCell);
                    break;

                case ESelectionType.eYAxisAutomaticRange:
                    ConvergenceChartEntity automaticYChart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    AxisContinuousEntity yAxisChoice = context.Project.TryBind<AxisContinuousEntity>(automaticYChart.AxisY);
                    // Built from the bool AutomaticRange; SetCellData receives the edited value
                    // back as text.
                    TableCellInfo yAutomaticCell = new TableCellInfo(yAxisChoice.AutomaticRange, false)
                    {
                        BackColor = TableView.ReadWriteCellColor,
                        Tag = tag,
                        CanEditDuringBusy = true
                    };
                    columns.Add(yAutomaticCell);
                    break;

                case ESelectionType.eYAxisRangeMaximum:
                    ConvergenceChartEntity maxYChart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    AxisContinuousEntity maxAxisY = context.Project.TryBind<AxisContinuousEntity>(maxYChart.AxisY);
                    double maxY;
                    // The limit is read through GetRangePropertyValue under a read lock on the
                    // axis container; these are the same values SetCellData copies when automatic
                    // range is switched off. The lock comes from CurrentContext, not from the
                    // context argument.
                    using (CurrentContext.AsQueryContext.ContainerReadLock(((DataObject)maxAxisY).Container.ContainerReference))
                    {
                        maxY = (double)maxAxisY.GetRangePropertyValue("RangeMaximum");
                    }

                    TableCellInfo yMaxRangeCell = new TableCellInfo(maxY, false)
                    {
                        BackColor = TableView.ReadWriteCellColor,
                        Tag = tag,
                        CanEditDuringBusy = true
                    };
                    columns.Add(yMaxRangeCell);
                    break;

                case ESelectionType.eYAxisRangeMinimum:
                    ConvergenceChartEntity minYChart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    AxisContinuousEntity minAxisY = context.Project.TryBind<AxisContinuousEntity>(minYChart.AxisY);
                    double minY;
                    // Uses the same locked read as the maximum row, for RangeMinimum.
                    using (CurrentContext.AsQueryContext.ContainerReadLock(((DataObject)minAxisY).Container.ContainerReference))
                    {
                        minY = (double)minAxisY.GetRangePropertyValue("RangeMinimum");
                    }

                    TableCellInfo yMinRangeCell = new TableCellInfo(minY, false)
                    {
                        BackColor = TableView.ReadWriteCellColor,
                        Tag = tag,
                        CanEditDuringBusy = true
                    };
                    columns.Add(yMinRangeCell);
                    break;

                case ESelectionType.eXAxisScale:
                    ConvergenceChartEntity scaledXChart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    AxisContinuousEntity getXScale = context.Project.TryBind<AxisContinuousEntity>(scaledXChart.AxisX);
                    // Uses the same label list and positional lookup as the Y scale row.
                    List<string> logXOptions = new List<string>(this.scaleOptions.Select(logOption => logOption.Value));

                    OptionSpec xScaleChoices = SCDetailModelUtils.CreateBasicOptionSpec(logXOptions.ToArray(), logXOptions.ToArray());
                    TableCellInfo xScaleCell = new TableCellInfo(xScaleChoices, this.scaleOptions[getXScale.Scale], false)
                    {
                        BackColor = TableView.ReadWriteCellColor,
                        Tag = tag,
                        CanEditDuringBusy = true
                    };

                    columns.Add(xScaleCell);

                    break;

                case ESelectionType.eXAxisAutomaticRange:
                    ConvergenceChartEntity automaticXChart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    AxisContinuousEntity xAxisChoice = context.Project.TryBind<AxisContinuousEntity>(automaticXChart.AxisX);
                    // Mirrors the Y automatic range cell for the X axis.
                    TableCellInfo yYutomaticCell = new TableCellInfo(xAxisChoice.AutomaticRange, false)
                    {
                        BackColor = TableView.ReadWriteCellColor,
                        Tag = tag,
                        CanEditDuringBusy = true
                    };
                    columns.Add(yYutomaticCell);
                    break;

                case ESelectionType.eXAxisRangeMaximum:
                    ConvergenceChartEntity maxXChart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    AxisContinuousEntity maxAxisX = context.Project.TryBind<AxisContinuousEntity>(maxXChart.AxisX);

                    double maxX;
                    // The X limits are read under the same lock as the Y limits.
                    using (CurrentContext.AsQueryContext.ContainerReadLock(((DataObject)maxAxisX).Container.ContainerReference))
                    {
                        maxX = (double)maxAxisX.GetRangePropertyValue("RangeMaximum");
                    }

                    TableCellInfo xMaxRangeCell = new TableCellInfo(maxX, false)
                    {
                        BackColor = TableView.ReadWriteCellColor,
                        Tag = tag,
                        CanEditDuringBusy = true
                    };
                    columns.Add(xMaxRangeCell);
                    break;

                case ESelectionType.eXAxisRangeMinimum:
                    ConvergenceChartEntity minXChart = context.Project.TryBind<ConvergenceChartEntity>(tag.Reference);
                    AxisContinuousEntity minAxisX = context.Project.TryBind<AxisContinuousEntity>(minXChart.AxisX);
                    double minX;
                    using (CurrentContext.AsQueryContext.ContainerReadLock(((DataObject)minAxisX).Container.ContainerReference))
                    {
                        minX = (double)minAxisX.GetRangePropertyValue("RangeMinimum");
                    }

                    TableCellInfo xMinRangeCell = new TableCellInfo(minX, false)
                    {
                        BackColor = TableView.ReadWriteCellColor,
                        Tag = tag,
                        CanEditDuringBusy = true
                    };
                    columns.Add(xMinRangeCell);
                    break;

                case ESelectionType.eChartVariable:
                    ChartVariableEntity getVariable = context.Project.TryBind<ChartVariableEntity>(tag.Reference);
                    ConvergenceChartEntity parentChart = getVariable.ContainingChartEntity;
                    // choices is the local declared in the eChartXAxis section; switch sections
                    // share one scope, so it is usable here and is assigned before use. The
                    // options are the variables the parent chart offers, and the selected value is
                    // the variable's DisplayText.
                    choices = parentChart.GetAvailableVariables();
                    if (choices != null)
                    {
                        int count = 0;
                        string[] options = new string[choices.Length];
                        foreach (string name in choices)
                        {
                            options[count++] = name;
                        }

                        string value = getVariable.DisplayText;
                        OptionSpec spec = SCDetailModelUtils.CreateBasicOptionSpec(options, choices);

                        TableCellInfo cell = new TableCellInfo(spec, value, options.Length == 1)
                        {
                            BackColor = options.Length > 1 ? TableView.ReadWriteCellColor : TableView.ReadOnlyCellColor,
                            Tag = tag,
                            CanEditDuringBusy = true
                        };
                        columns.Add(cell);
                    }

                    break;

                case ESelectionType.eRefinementLevel:
                    string refineValue;
                    // The level list and the current level are read inside one lock on the
                    // variable's container, so both come from the same state; the cell is built
                    // after the lock is released.
                    using (CurrentContext.AsQueryContext.ContainerReadLock(tag.Reference.Container))
                    {
                        ChartVariableEntity getRefinement = context.Project.TryBind<ChartVariableEntity>(tag.Reference);
                        choices = getRefinement.GetAvailableRefinementLevels();
                        refineValue = getRefinement.RefinementLevel;
                    }

                    if (choices != null)
                    {
                        int count = 0;
                        string[] options = new string[choices.Length];
                        foreach (string name in choices)
                        {
                            options[count++] = name;
                        }

                        OptionSpec spec = SCDetailModelUtils.CreateBasicOptionSpec(options, choices);
                        TableCellInfo cell = new TableCellInfo(spec, refineValue, options.Length == 1)
                        {
                            BackColor = options.Length > 1 ? TableView.ReadWriteCellColor : TableView.ReadOnlyCellColor,
                            Tag = tag,
                            CanEditDuringBusy = true
                        };
                        columns.Add(cell);
                    }

                    break;

                case ESelectionType.eLineColor:
                    // The color read under the lock replaces this initial value before the cell is
                    // built.
                    Color colorValue = new Color(255, (byte)0, (byte)0);
                    using (CurrentContext.AsQueryContext.ContainerReadLock(tag.Reference.Container))
                    {
                        ChartVariableEntity variable = context.Project.TryBind<ChartVariableEntity>(tag.Reference);
                        colorValue = variable.Color;
                    }

                    // The color, line width and symbol size cells set no BackColor, unlike the
                    // axis and option cells above.
                    var colorSpec = new RgbColorSpec();
                    // SetCellData receives an edit of this cell as a string for the Color
                    // property.
                    TableCellInfo colorCell = new TableCellInfo(colorSpec, colorValue, false)
                    {
                        Tag = tag,
                        CanEditDuringBusy = true
                    };
                    columns.Add(colorCell);
                    break;

                case ESelectionType.eLineWidth:
                    // Read under a lock on the variable's container; the width read there replaces
                    // this initial 1.
                    float lineValue = 1f;
                    using (CurrentContext.AsQueryContext.ContainerReadLock(tag.Reference.Container))
                    {
                        ChartVariableEntity variable = context.Project.TryBind<ChartVariableEntity>(tag.Reference);
                        lineValue = variable.LineWidth;
                    }

                    TableCellInfo lineCell = new TableCellInfo(lineValue, false)
                    {
                        Tag = tag,
                        CanEditDuringBusy = true
                    };
                    columns.Add(lineCell);
                    break;

                case ESelectionType.eSymbolSize:
                    // Symbol size is an unsigned value read under the same kind of lock.
                    uint symbolSize = 1;
                    using (CurrentContext.AsQueryContext.ContainerReadLock(tag.Reference.Container))
                    {
                        ChartVariableEntity variable = context.Project.TryBind<ChartVariableEntity>(tag.Reference);
                        symbolSize = variable.SymbolSize;
                    }

                    TableCellInfo symbolCell = new TableCellInfo(symbolSize, false)
                    {
                        Tag = tag,
                        CanEditDuringBusy = true
                    };
                    columns.Add(symbolCell);
                    break;
            }

            // Replaces any cells the node already had with this list, which may be empty.
            node.Cells = columns;
        }

        /// <summary>
        /// Gets all child nodes of a chart tree node
        /// </summary>
        /// <param name="parent">Tree node to use as parent</param>
        /// <param name="chart">The chart reference entity</param>
        /// <returns>List of child nodes</returns>
        private List<TreeNodeInfo> GetChildrenForConvergenceCharts(TreeNodeInfo parent, DataReference chart)
        {
            List<TreeNodeInfo> nodes = new List<TreeNodeInfo>();

            /// Allow only single convergence chart selections
            if (this.entityRefs.Count != 1)
            {
                return nodes;
            }

            // Only the root level gets rows: a non-null parent receives an empty list, so the rows
            // built here have no rows below them from this method.
            if (parent == null)
            {
                // Bound once and used below to read each axis's AutomaticRange setting.
                var convergencechart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(chart);

                // One hidden DataReferenceSpec is the shared group marker for every Axis X row;
                // each row's Spec points at this same instance.
                var groupSpec = new DataReferenceSpec { Group = Locale.Format("Axis X") };
                groupSpec.Access = SpecAccess.Hidden;

                // Each row follows one pattern: tag the chart with a selection type, create the
                // node with its label, attach the group spec, then let CreateAppendixCells fill
                // its value cell from the same tag, which SetCellData later reads back. Rows are
                // returned in the order added here.
                var tag = new SCDetailTag(chart, ESelectionType.eXAxisQuantityName);
                var xAxisQuantityNodeInfo = SCDetailModelUtils.AddNode(tag, Locale.Format("Quantity"), null, true);
                xAxisQuantityNodeInfo.Spec = groupSpec;
                this.CreateAppendixCells(xAxisQuantityNodeInfo, CurrentContext.AsQueryContext, tag);
                nodes.Add(xAxisQuantityNodeInfo);

                tag = new SCDetailTag(chart, ESelectionType.eXAxisScale);
                var xAxisScaleNodeInfo = SCDetailModelUtils.AddNode(tag, Locale.Format("Scale"), null, true);
                xAxisScaleNodeInfo.Spec = groupSpec;
                this.CreateAppendixCells(xAxisScaleNodeInfo, CurrentContext.AsQueryContext, tag);
                nodes.Add(xAxisScaleNodeInfo);

                tag = new SCDetailTag(chart, ESelectionType.eXAxisAutomaticRange);
                var xAxisAutomaticRangeNodeInfo = SCDetailModelUtils.AddNode(tag, Locale.Format("Automatic Range"), null, true);
                xAxisAutomaticRangeNodeInfo.Spec = groupSpec;
                this.CreateAppendixCells(xAxisAutomaticRangeNodeInfo, CurrentContext.AsQueryContext, tag);
                nodes.Add(xAxisAutomaticRangeNodeInfo);

                var getXAutomaticRange = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(convergencechart.AxisX);
                // Range Minimum and Range Maximum rows exist only while the X axis has
                // AutomaticRange off, which is why SetCellData sends UPDATE after edits that flip
                // that setting.
                if (getXAutomaticRange.AutomaticRange == false)
                {
                    tag = new SCDetailTag(chart, ESelectionType.eXAxisRangeMinimum);
                    var xAxisRangeMin = SCDetailModelUtils.AddNode(tag, Locale.Format("Range Minimum"), null, true);
                    xAxisRangeMin.Spec = groupSpec;
                    this.CreateAppendixCells(xAxisRangeMin, CurrentContext.AsQueryContext, tag);
                    nodes.Add(xAxisRangeMin);

                    tag = new SCDetailTag(chart, ESelectionType.eXAxisRangeMaximum);
                    var xAxisRangeMax = SCDetailModelUtils.AddNode(tag, Locale.Format("Range Maximum"), null, true);
                    xAxisRangeMax.Spec = groupSpec;
                    this.CreateAppendixCells(xAxisRangeMax, CurrentContext.AsQueryContext, tag);
                    nodes.Add(xAxisRangeMax);
                }

                // A new spec object is made for the Y group instead of changing the X one, because
                // the X rows still reference that instance and would otherwise move into the Y
                // group.
                groupSpec = new DataReferenceSpec { Group = Locale.Format("Axis Y") };
                groupSpec.Access = SpecAccess.Hidden;

                // The Y group starts with a Title row, which the X group lacks, and lists Scale
                // before Automatic Range.
                tag = new SCDetailTag(chart, ESelectionType.eYAxisTitle);
                var yAxisTitle = SCDetailModelUtils.AddNode(tag, Locale.Format("Title"), null, true);
                yAxisTitle.Spec = groupSpec;
                this.CreateAppendixCells(yAxisTitle, CurrentContext.AsQueryContext, tag);
                nodes.Add(yAxisTitle);

                tag = new SCDetailTag(chart, ESelectionType.eYAxisScale);
                var yAxisQuantityNodeInfo = SCDetailModelUtils.AddNode(tag, Locale.Format("Scale"), null, true);
                yAxisQuantityNodeInfo.Spec = groupSpec;
                this.CreateAppendixCells(yAxisQuantityNodeInfo, CurrentContext.AsQueryContext, tag);
                nodes.Add(yAxisQuantityNodeInfo);

                tag = new SCDetailTag(chart, ESelectionType.eYAxisAutomaticRange);
                var yAxisAutomaticRangeNodeInfo = SCDetailModelUtils.AddNode(tag, Locale.Format("Automatic Range"), null, true);
                yAxisAutomaticRangeNodeInfo.Spec = groupSpec;
                this.CreateAppendixCells(yAxisAutomaticRangeNodeInfo, CurrentContext.AsQueryContext, tag);
                nodes.Add(yAxisAutomaticRangeNodeInfo);

                var getYAutomaticRange = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(convergencechart.AxisY);
                // Uses the same rule as for X: a manual Y range adds its two limit rows.
                if (getYAutomaticRange.AutomaticRange == false)
                {
                    tag = new SCDetailTag(chart, ESelectionType.eYAxisRangeMinimum);
                    var yAxisRangeMin = SCDetailModelUtils.AddNode(tag, Locale.Format("Range Minimum"), null, true);
                    yAxisRangeMin.Spec = groupSpec;
                    this.CreateAppendixCells(yAxisRangeMin, CurrentContext.AsQueryContext, tag);
                    nodes.Add(yAxisRangeMin);

                    tag = new SCDetailTag(chart, ESelectionType.eYAxisRangeMaximum);
                    var yAxisRangeMax = SCDetailModelUtils.AddNode(tag, Locale.Format("Range Maximum"), null, true);
                    yAxisRangeMax.Spec = groupSpec;
                    this.CreateAppendixCells(yAxisRangeMax, CurrentContext.AsQueryContext, tag);
                    nodes.Add(yAxisRangeMax);
                }
            }

            return nodes;
        }

        /// <summary>
        /// Gets all child nodes of a chart variable tree node
        /// </summary>
        /// <param name="parent">Tree node to use as parent</param>
        /// <param name="entityRef">The chart variable reference entity</param>
        /// <returns>List of child nodes</returns>
        private List<TreeNodeInfo> GetChildrenForChartVariables(TreeNodeInfo parent, DataReference entityRef)
        {
            List<TreeNodeInfo> nodes = new List<TreeNodeInfo>();

            /// Allow only single chart variable selections
            if (this.entityRefs.Count != 1)
            {
                return nodes;
            }

            // Only the root level is populated; a non-null parent receives an empty list.
            if (parent == null)
            {
                // The refinement row gets no group spec, so it stays outside the Style group.
                var tag = new SCDetailTag(entityRef, ESelectionType.eRefinementLevel);
                var refinementLevelNodeInfo = SCDetailModelUtils.AddNode(tag, Locale.Format("Refinement Level"), null, true);
                this.CreateAppendixCells(refinementLevelNodeInfo, CurrentContext.AsQueryContext, tag);
                nodes.Add(refinementLevelNodeInfo);

                tag = new SCDetailTag(entityRef, ESelectionType.eLineColor);
                var lineColorNodeInfo = SCDetailModelUtils.AddNode(tag, Locale.Format("Color"), null, true);

                // One hidden spec groups the Color, Line Width and Symbol Size rows under Style.
                // It is created after the color node but attached before that node's cells are
                // built.
                var groupSpec = new DataReferenceSpec { Group = Locale.Format("Style") };
                groupSpec.Access = SpecAccess.Hidden;

                lineColorNodeInfo.Spec = groupSpec;
                this.CreateAppendixCells(lineColorNodeInfo, CurrentContext.AsQueryContext, tag);
                nodes.Add(lineColorNodeInfo);

                // The style rows use the same tag, node, spec and cells sequence as the chart
                // rows, each with its own selection type so SetCellData can route the edit.
                tag = new SCDetailTag(entityRef, ESelectionType.eLineWidth);
                var lineWidthNodeInfo = SCDetailModelUtils.AddNode(tag, Locale.Format("Line Width"), null, true);
                lineWidthNodeInfo.Spec = groupSpec;
                this.CreateAppendixCells(lineWidthNodeInfo, CurrentContext.AsQueryContext, tag);
                nodes.Add(lineWidthNodeInfo);

                tag = new SCDetailTag(entityRef, ESelectionType.eSymbolSize);
                var symbolSizeNodeInfo = SCDetailModelUtils.AddNode(tag, Locale.Format("Symbol Size"), null, true);
                symbolSizeNodeInfo.Spec = groupSpec;
                this.CreateAppendixCells(symbolSizeNodeInfo, CurrentContext.AsQueryContext, tag);
                nodes.Add(symbolSizeNodeInfo);
            }

            return nodes;
        }

        #endregion
    }
}
