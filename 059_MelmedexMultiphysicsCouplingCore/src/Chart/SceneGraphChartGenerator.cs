/*
 * Builds and edits XY charts in a scene graph. A lazily created singleton owns one NodeFactory,
 * and its instance methods use it to create charts with continuous bottom and left axes, legends,
 * legend entries and XY variables. Static methods take nodes typed as the base Node, downcast
 * them, and change titles, labels, styles, axis ranges and curve data. A typical order is
 * CreateChart, then AddVariableToChart, which attaches an empty variable whose color slot avoids
 * those already in use, then UpdateCurve to push data. On logarithmic axes, range values are
 * exchanged in exponent form, and GetChartState reports data that cannot sit on a log scale.
 */
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Nodes;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Melviren.SceneGraph;
namespace Melmedex.MultiphysicsCoupling.Core.Chart
{
    /// <summary>
    /// Generates scene graph charts, axes, variables and legends.
    /// </summary>
    public class SceneGraphChartGenerator
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        SceneGraphChartGenerator() { nodefactory = new NodeFactory(); }

        #endregion

        #region Public Properties

        /// <summary>
        /// Singleton instance of SceneGraphGenerator object.
        /// </summary>
        public static SceneGraphChartGenerator Instance { get { return instance ??= new SceneGraphChartGenerator(); } }


        #endregion

        #region Static Methods

        /// <summary>
        /// Delete a chart.
        /// </summary>
        /// <param name="chart">Chart to clear.</param>
        public static void DeleteChart(Node chart)
        {
            // A null chart is ignored. Otherwise the node is cleared first and then touched, so
            // Touch runs on the already emptied node.
            if (chart != null)
            {
                chart.Clear();
                chart.Touch();
            }
        }

        /// <summary>
        /// Remove variable from chart.
        /// </summary>
        /// <param name="chartVariable">Chart variable to delete.</param>
        public static void RemoveVariableFromChart(Node chartVariable)
        {
            // A null node returns at once, before the downcast to VariableXY.
            if (chartVariable == null) { return; }

            var chartVar = chartVariable as VariableXY;
            // Only the X and Y data nodes are detached from the variable. Nothing in this method
            // removes the variable itself from its chart.
            chartVar.Detach(chartVar.XData);
            chartVar.Detach(chartVar.YData);
        }

        /// <summary>
        /// Update curve data
        /// </summary>
        /// <param name="variable">Chart variable.</param>
        /// <param name="dataX">Data for x axis.</param>
        /// <param name="dataY">Data for y axis.</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void UpdateCurve(Node variable, IList<double> dataX, IList<double> dataY)
        {
            // The method is marked Synchronized, so on this static method calls from different
            // threads run one at a time. A null variable returns without taking any further step.
            if (variable == null) { return; }

            VariableXY var = variable as VariableXY;
            // Both data assignments sit inside one TransactionBoundary, so the X and Y series are
            // set as one grouped change instead of two separate edits.
            using (new TransactionBoundary())
            {
                var.XData.Data = dataX;
                var.YData.Data = dataY;
            }
        }

        /// <summary>
        /// Update x axis label of the chart.
        /// </summary>
        /// <param name="chart">The Chart.</param>
        /// <param name="label">x axis label of the chart.</param>
        public static void UpdateXLabel(Node chart, string label)
        {
            var xyChart = chart as ChartXY;

            // Only the bottom axis label is set here; nothing sets the left axis label in this
            // method.
            xyChart.AxisBottom.Label = label;
        }

        /// <summary>
        /// Update the chart title.
        /// </summary>
        /// <param name="chart">The Chart.</param>
        /// <param name="title">title of the chart.</param>
        public static void UpdateChartTitle(Node chart, string title)
        {
            ChartXY xyChart = chart as ChartXY;

            // The chart title is stored in the chart node's Label.
            xyChart.Label = title;
        }

        /// <summary>
        /// Update variable properties.
        /// </summary>
        /// <param name="chartVariable">Variable to update.</param>
        /// <param name="propertyname">PropertyName to update.</param>
        /// <param name="value">Value to set.</param>
        public static void UpdateVariableProperties(Node chartVariable, string propertyname, object value)
        {
            var chartVar = chartVariable as VariableXY;
            // Three property names map to the label. The color is wrapped in a one-element list
            // that replaces the whole color map. Unknown names return without changing anything.
            // Unboxing needs the exact type: LineWidth needs a boxed float and SymbolSize a boxed
            // uint, and a boxed double or int would throw InvalidCastException.
            switch (propertyname)
            {
                case "DisplayText":
                case "Title":
                case "Label":
                    chartVar.Label = (string)value;
                    break;
                case "Color":
                    var color = value as Melmedex.Utilities.Color;
                    chartVar.Style.ColorMap.Colors = new List<Melmedex.Utilities.Color>() { color };
                    break;
                case "LineWidth":
                    chartVar.Style.Line.Width = (float)value;
                    break;
                case "SymbolSize":
                    chartVar.Style.Symbol.Size = (uint)value;
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Update axis properties.
        /// </summary>
        /// <param name="axis">Axis to update.</param>
        /// <param name="propertyname">Property to update.</param>
        /// <param name="value">Value to set.</param>
        public static void UpdateAxisProperties(Node axis, string propertyname, object value)
        {
            var chartAxis = axis as AxisContinuous;
            // The property names here match those used by GetAxisPropertyValue, so range values
            // set here can be read back in the same form.
            switch (propertyname)
            {
                case "Logrithmic":
                    // The value must be a boxed LogBase; that setting also decides how
                    // RangeMinimum and RangeMaximum are read below.
                    chartAxis.Logrithmic = (LogBase)value;
                    break;
                case "Title":
                case "Label":
                case "DisplayText":
                    chartAxis.Label = (string)value;
                    break;
                case "AutomaticRange":
                    var isAutomatic = (bool)value;
                    // True resets the axis range. False falls through with no change, so turning
                    // automatic ranging off keeps the current range.
                    if (isAutomatic)
                    {
                        chartAxis.RangeReset();
                    }
                    break;
                case "RangeMinimum":
                    var minValue = (double)value;
                    // On a log axis the incoming value is an exponent. For example, on a Log10
                    // axis a value of 2 becomes 100, and on an Ln axis a value of 1 becomes e,
                    // about 2.718. On a linear axis the value is used as given.
                    if (chartAxis.Logrithmic == LogBase.Log10)
                        minValue = Math.Pow(10.0, minValue);
                    else if (chartAxis.Logrithmic == LogBase.Ln)
                        minValue = Math.Exp(minValue);
                    var currentRange = chartAxis.Range;
                    // A new range is built only when the minimum really changes. It keeps the
                    // current maximum and is assigned as a new Quantity in place of editing the
                    // old one.
                    if (currentRange.Value.Min != minValue)
                    {
                        var newRange = new Melviren.SceneGraph.Properties.MinMax<double>(minValue, chartAxis.Range.Value.Max);
                        chartAxis.Range = new Melviren.SceneGraph.Properties.Quantity<Melviren.SceneGraph.Properties.MinMax<double>>(newRange, string.Empty);
                    }
                    break;
                case "RangeMaximum":
                    var maxValue = (double)value;
                    // This mirrors RangeMinimum: an exponent on a log axis is turned into a data
                    // value before it is compared.
                    if (chartAxis.Logrithmic == LogBase.Log10)
                        maxValue = Math.Pow(10.0, maxValue);
                    else if (chartAxis.Logrithmic == LogBase.Ln)
                        maxValue = Math.Exp(maxValue);
                    currentRange = chartAxis.Range;
                    // The current minimum is kept, and only the maximum is replaced.
                    if (currentRange.Value.Max != maxValue)
                    {
                        var newRange = new Melviren.SceneGraph.Properties.MinMax<double>(chartAxis.Range.Value.Min, maxValue);
                        chartAxis.Range = new Melviren.SceneGraph.Properties.Quantity<Melviren.SceneGraph.Properties.MinMax<double>>(newRange, string.Empty);
                    }
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Get the axis property value.
        /// </summary>
        /// <param name="axis">Chart axis.</param>
        /// <param name="propertyname">Property Name.</param>
        /// <returns>Object that has property name.</returns>
        public static object GetAxisPropertyValue(Node axis, string propertyname)
        {
            object returnVal = null;
            // This is a direct cast, so a node that is not an AxisContinuous throws
            // InvalidCastException rather than giving null.
            var chartAxis = (AxisContinuous)axis;
            switch (propertyname)
            {
                case "RangeMinimum":
                    returnVal = chartAxis.Range.Value.Min;
                    break;
                case "RangeMaximum":
                    returnVal = chartAxis.Range.Value.Max;
                    break;
                default:
                    break;
            }
            // Names other than the two range properties return null, and they skip the log
            // conversion.
            if (returnVal != null)
            {
                // This is the inverse of UpdateAxisProperties, so the value comes back in exponent
                // form. For example, a Log10 axis with minimum 100 returns 2, and an Ln axis with
                // minimum e returns 1.
                if (chartAxis.Logrithmic == LogBase.Log10)
                {
                    returnVal = Math.Log10((double)returnVal);
                }
                else if (chartAxis.Logrithmic == LogBase.Ln)
                {
                    returnVal = Math.Log((double)returnVal);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Get the axis range based on chart data.
        /// </summary>
        /// <param name="chart">Chart to calculate range from.</param>
        /// <param name="axisName">Axis Name to calculate the range for.</param>
        /// <param name="rangePropertyName">Range property name to calculate.</param>
        /// <returns>Object that has calculated axis range.</returns>
        public static object GetCalculatedAxisRange(Melviren.SceneGraph.Nodes.Node chart, string axisName, string rangePropertyName)
        {
            object axisRange = null;
            var chrt = chart as ChartXY;
            // With no variables, the result is 0.0 for RangeMinimum, 1.0 for RangeMaximum, and 0.0
            // for any other name.
            if (chrt.Variables.Count() == 0) // no data to scale from, use defaults
            {
                axisRange = 0.0;
                switch (rangePropertyName)
                {
                    case "RangeMinimum":
                        axisRange = 0.0;
                        break;
                    case "RangeMaximum":
                        axisRange = 1.0;
                        break;
                    default:
                        break;
                }
                return axisRange;
            }

            // These defaults are used only when every variable's data on the chosen axis is empty.
            // In that case the range is computed from 0 to 1.
            double minVal = 0.0, maxVal = 1.0;
            // calculate the range based on axis data limits of data collected for this axis so far
            AxisContinuous axisToScale = null;
            // axisName is expected to be "AxisBottom" or "AxisLeft", because axisToScale is read
            // after this switch to choose the scale type.
            switch (axisName)
            {
                case "AxisBottom":
                    axisToScale = chrt.AxisBottom as AxisContinuous;
                    bool minMaxFound = false;
                    foreach (var v in chrt.Variables)
                    {
                        var dataToScan = new List<double>(v.XData.Data);
                        if (dataToScan.Count > 0)
                        {
                            // minMaxFound makes the first non-empty series set the limits rather
                            // than compare against the 0 and 1 defaults. For example, X data [2,
                            // 5] and [-1, 3] give min -1 and max 5, not min -1 and max 5 mixed
                            // with the default 1. Empty series are skipped, because Min and Max
                            // throw on empty sequences.
                            minVal = minMaxFound ? (dataToScan.Min() < minVal ? dataToScan.Min() : minVal) : dataToScan.Min();
                            maxVal = minMaxFound ? (dataToScan.Max() > maxVal ? dataToScan.Max() : maxVal) : dataToScan.Max();
                            minMaxFound = true;
                        }
                    }
                    break;
                case "AxisLeft":
                    axisToScale = chrt.AxisLeft as AxisContinuous;
                    minMaxFound = false;
                    foreach (var v in chrt.Variables)
                    {
                        // This is the same scan as for the bottom axis, using the Y series for the
                        // left axis.
                        var dataToScan = new List<double>(v.YData.Data);
                        if (dataToScan.Count > 0)
                        {
                            minVal = minMaxFound ? (dataToScan.Min() < minVal ? dataToScan.Min() : minVal) : dataToScan.Min();
                            maxVal = minMaxFound ? (dataToScan.Max() > maxVal ? dataToScan.Max() : maxVal) : dataToScan.Max();
                            minMaxFound = true;
                        }
                    }
                    break;
                default:
                    break;
            }
            // The axis LogBase is mapped to the Scale enum that ChartUtilities expects. Any other
            // LogBase leaves the scale linear.
            var scaleType = Scale.Linear;
            if (axisToScale.Logrithmic == LogBase.Log10)
                scaleType = Scale.CommonLog;
            else if (axisToScale.Logrithmic == LogBase.Ln)
                scaleType = Scale.NaturalLog;

            // calculate nice limits
            ChartUtilities.CalculateAxisRange(scaleType, minVal, maxVal, false, out var min, out var max);

            // The min and max from CalculateAxisRange are returned as they are. Unlike
            // GetAxisPropertyValue, no log is taken here.
            switch (rangePropertyName)
            {
                case "RangeMinimum":
                    axisRange = min;
                    break;
                case "RangeMaximum":
                    axisRange = max;
                    break;
                default:
                    break;
            }
            return axisRange;
        }

        /// <summary>
        /// Returns UpToDate unless the chart has no variables; in that case it returns Unfulfilled
        /// with one error and runs no further checks. On logarithmic axes, each variable with any
        /// value at or below zero is named in a warning, but the state stays UpToDate.
        /// </summary>
        public static Melmedex.ProjectSchematic.State GetChartState(Melviren.SceneGraph.Nodes.Node chart, out Dictionary<string, string> warnings, out Dictionary<string, string> errors)
        {
            Melmedex.ProjectSchematic.State state = Melmedex.ProjectSchematic.State.UpToDate;
            warnings = new Dictionary<string, string>();
            errors = new Dictionary<string, string>();

            var chrt = chart as ChartXY;

            if (!chrt.Variables.Any())
            {
                state = Melmedex.ProjectSchematic.State.Unfulfilled;
                errors.Add(Melmedex.Core.Locale.Message.Format("Chart Variables"), Melmedex.Core.Locale.Message.Format("No chart variables defined."));
                return state;
            }

            // check X and Y axis scales
            var axisTop = chrt.AxisBottom as AxisContinuous;

            if ((axisTop != null) && (axisTop.Logrithmic != LogBase.None))
            {
                var variables = new List<string>();
                foreach (var v in chrt.Variables)
                {
                    // Any is checked before Min because Enumerable.Min throws
                    // InvalidOperationException on an empty sequence. Variables with no data yet
                    // are therefore skipped rather than flagged.
                    if ((v.XData.Data.Any<double>()) && (v.XData.Data.Min<double>() <= 0.0))
                    {
                        variables.Add(v.Label);
                    }
                }

                // One offending variable gets a message in the singular form. Several get the
                // plural form with all their labels listed.
                if (variables.Count == 1)
                {
                    warnings.Add(Melmedex.Core.Locale.Message.Format("Chart Axis Scale"),
                                        Melmedex.Core.Locale.Message.Format("Axis X Scale is defined as log scale. ") + variables[0] + Melmedex.Core.Locale.Message.Format(" has zero or negative values.")
                                        + "\n" + Melmedex.Core.Locale.Message.Format("Note that zero or negative values have been adjusted for display purposes."));
                }
                else if (variables.Count > 1)
                {
                    // The labels are joined with ", ", so ["a", "b", "c"] becomes "a, b, c". The
                    // separator is added only once the accumulated text is non-empty.
                    string output = variables.Aggregate(
                                               string.Empty,
                                               (current, variable) => current + (string.IsNullOrEmpty(current) ? variable : ", " + variable));
                    warnings.Add(Melmedex.Core.Locale.Message.Format("Chart Axis Scale"),
                                    Melmedex.Core.Locale.Message.Format("Axis X Scale is defined as log scale. ") + output + Melmedex.Core.Locale.Message.Format(" variables have zero or negative values.")
                                    + "\n" + Melmedex.Core.Locale.Message.Format("Note that zero or negative values have been adjusted for display purposes."));
                }
            }

            // The same check is repeated for the Y series against the left axis scale.
            var axisLeft = chrt.AxisLeft as AxisContinuous;

            if ((axisLeft != null) && (axisLeft.Logrithmic != LogBase.None))
            {
                var variables = new List<string>();
                foreach (var v in chrt.Variables)
                {
                    if ((v.YData.Data.Any<double>()) && (v.YData.Data.Min<double>() <= 0.0))
                    {
                        variables.Add(v.Label);
                    }
                }

                if (variables.Count == 1)
                {
                    warnings.Add(Melmedex.Core.Locale.Message.Format("Chart Axis Scale"),
                                        Melmedex.Core.Locale.Message.Format("Axis Y Scale is defined as log scale. ") + variables[0] + Melmedex.Core.Locale.Message.Format(" variable has zero or negative values.")
                                        + "\n" + Melmedex.Core.Locale.Message.Format("Note that zero or negative values have been adjusted for display purposes."));
                }
                else if (variables.Count > 1)
                {
                    string output = variables.Aggregate(
                                               string.Empty,
                                               (current, variable) => current + (string.IsNullOrEmpty(current) ? variable : ", " + variable));
                    warnings.Add(Melmedex.Core.Locale.Message.Format("Chart Axis Scale"),
                                    Melmedex.Core.Locale.Message.Format("Axis Y Scale is defined as log scale. ") + output + Melmedex.Core.Locale.Message.Format(" variables have zero or negative values.")
                                    + "\n" + Melmedex.Core.Locale.Message.Format("Note that zero or negative values have been adjusted for display purposes."));
                }
            }

            return state;

        }

        #endregion

        #region public Methods

        /// <summary>
        ///  Create a chart.
        /// </summary>
        /// <param name="name">The node name.</param>
        /// <param name="title">Title of the chart.</param>
        /// <param name="xAxisLabel">X Axis Label.</param>
        public CreateChartsResult CreateChart(string name, string title, string xAxisLabel)
        {
            // The chart is created with crosshairs turned off. Both axes get the same grid color,
            // but only the X axis gets a label here.
            var chart = nodefactory.Create<ChartXY>();
            chart.Name = name;
            chart.Label = title;
            chart.Crosshairs.Style = LinePattern.None;

            var xAxis = nodefactory.Create<AxisContinuous>();
            xAxis.Label = xAxisLabel;
            xAxis.Grid.Color = new Melmedex.Utilities.Color(190, 190, 190);
            chart.AxisBottom = xAxis;

            var yAxis = nodefactory.Create<AxisContinuous>();
            yAxis.Grid.Color = new Melmedex.Utilities.Color(190, 190, 190);
            chart.AxisLeft = yAxis;

            // The axes are returned as well as the chart so the caller can pass them to
            // UpdateAxisProperties without reading them back from the chart.
            return new CreateChartsResult()
            {
                Chart = chart,
                XAxis = xAxis,
                YAxis = yAxis,
            };
        }

        /// <summary>
        /// Create a chart legend.
        /// </summary>
        /// <param name="name">The legend name.</param>
        public Node CreateChartLegend(string name)
        {
            // The legend is created with a vertical orientation and returned unattached. This
            // method does not link it to any chart.
            var legend = nodefactory.Create<Melviren.SceneGraph.Nodes.Legend>();
            legend.Name = name;
            legend.Orientation = Melviren.SceneGraph.Components.Orientation.Vertical;

            return legend;
        }

        /// <summary>
        /// Add the chart variable to a chart
        /// </summary>
        /// <param name="chart">Chart to add the variable to.</param>
        /// <param name="existingChartVars">Existing chart variables.</param>
        /// <param name="variableName">Variable to be added.</param>
        /// <param name="variableDisplayText">DisplayText for the variable.</param>
        /// <param name="variableNameX">variable name on the X axis.</param>
        /// <param name="lineIndex">Corresponding line index for the variable.</param>
        public AddVariableResults AddVariableToChart(Node chart, IEnumerable<Melviren.SceneGraph.Nodes.Node> existingChartVars, string variableName, string variableDisplayText, string variableNameX,
            out int lineIndex)
        {
            // lineIndex is set to 0 before the early returns, so a null or disabled chart still
            // leaves a defined out value and gives an empty result.
            lineIndex = 0;
            if (chart == null)
                return new AddVariableResults();
            if (chart.Enabled == false)
                return new AddVariableResults();

            // what are the color indices, relative orders, and line styles for existing lines on this plot?
            var indexes = new List<int>();
            var maxIndex = 0;
            var maxRelativeOrder = 0u;
            // Every element of existingChartVars must be a VariableXY, because a direct cast is
            // used. Each variable's first color is looked up, and -1, meaning no match, is left
            // out of the used-index list.
            foreach (var chartVar in existingChartVars)
            {
                var chartVarTemp = (VariableXY)chartVar;
                var chartVarStyle = chartVarTemp.Style;
                var colorList = chartVarStyle.ColorMap.Colors;
                var colorEnum = colorList.GetEnumerator();
                colorEnum.Reset();
                colorEnum.MoveNext();
                var curveColor = colorEnum.Current;
                var index = ChartUtilities.GetMatchingColorIndex(curveColor);
                if (index != -1)
                {
                    if (index > maxIndex) maxIndex = index;
                    indexes.Add(index);
                }
                // The new variable is drawn above all existing ones. For example, relative orders
                // 0 and 2 give maxRelativeOrder 3, and with no existing variables it stays 0.
                if (chartVarTemp.RelativeOrder >= maxRelativeOrder) maxRelativeOrder = chartVarTemp.RelativeOrder + 1u;
            }
            // The used indexes and the largest of them go to FirstValueNotInList. Its result is
            // used both as the color slot and as the out lineIndex.
            var indexToUse = ChartUtilities.FirstValueNotInList(indexes, maxIndex);

            // The new variable starts with empty X and Y series, which are filled later, for
            // example by UpdateCurve.
            var vdataX = new List<double>();
            var vdataY = new List<double>();

            lineIndex = indexToUse;
            // variableNameX labels the X data and variableName labels the Y data, while the
            // display text becomes the curve title.
            return AddVariableXYToChart(chart, variableDisplayText, variableNameX, variableName, vdataX, vdataY, indexToUse, maxRelativeOrder);
        }

        /// <summary>
        /// Add a legend entry corresponding to the created variable
        /// </summary>
        /// <param name="legend">Legend to add to.</param>
        /// <param name="variableName">variable name to be added.</param>
        /// <param name="variableDisplayText">Display text for the variable.</param>
        /// <param name="colors">Colors for the variable.</param>
        /// <param name="linePattern">Line Pattern for the variable.</param>
        /// <returns>New chart legend entry</returns>
        public ChartReturnVars AddChartLegendEntry(Node legend, string variableName, string variableDisplayText, IEnumerable<Melmedex.Utilities.Color> colors, Melviren.SceneGraph.Components.LinePattern linePattern)
        {
            ChartLegendEntry newLegendEntry = null;

            // A node that is not a Legend yields an empty ChartReturnVars whose members are null.
            var chartLegend = legend as Melviren.SceneGraph.Nodes.Legend;
            if (chartLegend != null)
            {
                newLegendEntry = nodefactory.Create<ChartLegendEntry>();
                newLegendEntry.Label = variableDisplayText;
                newLegendEntry.Name = variableName;

                // The legend entry gets its own style node with width 1 and the given colors and
                // pattern. Because of that, later changes to the curve style do not reach it
                // unless UpdateLegendEntryProperties is also called.
                var lineStyle = nodefactory.Create<Melviren.SceneGraph.Nodes.VariableRenderStyle>();
                lineStyle.Style = Melviren.SceneGraph.Components.VariableStyle.Line;
                lineStyle.ColorMap.Colors = colors;
                lineStyle.Line.Style = linePattern;
                lineStyle.Line.Width = 1.0f;
                newLegendEntry.Style = lineStyle;

                // The entry is attached to the legend before it is returned, and the same entry
                // node can later be passed to RemoveChartLegendEntry.
                chartLegend.Entries.Attach(newLegendEntry);
                
                return new ChartReturnVars()
                {
                    LegendEntry = newLegendEntry,
                    Style = lineStyle
                };
            }
            return new ChartReturnVars();
        }

        /// <summary>
        /// Remove Legend Entry from the chart legend
        /// </summary>
        /// <param name="legend">Legend to remove entry from.</param>
        /// <param name="legendEntry">Legend Entry to remove.</param>
        public void RemoveChartLegendEntry(Node legend, Node legendEntry)
        {
            // The method does nothing unless the legend is a Legend and the entry is a
            // ChartLegendEntry.
            var chartLegend = legend as Melviren.SceneGraph.Nodes.Legend;
            if (chartLegend != null)
            {
                var newLegendEntry = legendEntry as ChartLegendEntry;
                if (newLegendEntry != null)
                {
                    chartLegend.Entries.Detach(newLegendEntry);
                }
            }
        }


        /// <summary>
        /// Add variable data to Chart.
        /// </summary>
        /// <param name="chartVariable">Chart Variable to add to.</param>
        /// <param name="xVarName">Variable name.</param>
        /// <param name="yVarName">Corresponding variable name from which data to be plotted from.</param>
        public void AddVariableDataDouble(Node chartVariable, string xVarName, string yVarName)
        {
            // Null or disabled variable nodes are left untouched.
            if (chartVariable == null)
                return;
            if (chartVariable.Enabled == false)
                return;

            var plotVariable = chartVariable as VariableXY;

            // Two new, empty data nodes are created and assigned as the X and Y data. They take
            // the place of whatever the variable held before, and any earlier points are no longer
            // reachable through it.
            var vax = nodefactory.Create<VariableData>();
            var vay = nodefactory.Create<VariableData>();
            vax.Data = new List<double>();
            vay.Data = new List<double>();
            vax.Label = xVarName;
            vay.Label = yVarName;

            plotVariable.XData = vax;
            plotVariable.YData = vay;

        }

        /// <summary>
        /// Update Legend Entry Properties.
        /// </summary>
        /// <param name="legendEntry">Legend Entry to Update.</param>
        /// <param name="propertyname">Property name to Update.</param>
        /// <param name="value">Value to set.</param>
        public void UpdateLegendEntryProperties(Node legendEntry, string propertyname, object value)
        {
            // This mirrors UpdateVariableProperties on the legend entry's own style, so a curve
            // and its legend entry stay in step only if both are updated. The same exact-type
            // unboxing rules apply to LineWidth and SymbolSize.
            var chartLegendEntry = legendEntry as ChartLegendEntry;
            switch (propertyname)
            {
                case "DisplayText":
                case "Title":
                case "Label":
                    chartLegendEntry.Label = (string)value;
                    break;
                case "Color":
                    var color = value as Melmedex.Utilities.Color;
                    chartLegendEntry.Style.ColorMap.Colors = new List<Melmedex.Utilities.Color>() { color };
                    break;
                case "LineWidth":
                    chartLegendEntry.Style.Line.Width = (float)value;
                    break;
                case "SymbolSize":
                    chartLegendEntry.Style.Symbol.Size = (uint)value;
                    break;
                default:
                    return;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Add variables to Chart.
        /// </summary>
        /// <param name="chart">Chart to add variables to.</param>
        /// <param name="curveTitle">Title of the chart variable.</param>
        /// <param name="varNameX">Variable name on X Axis.</param>
        /// <param name="varNameY">Variable name on Y Axis.</param>
        /// <param name="variableDataX">Value of the variable on X Axis.</param>
        /// <param name="variableDataY">Value of the variable on Y Axis.</param>
        /// <param name="lineIndex">The index number of the line to be added.</param>
        /// <param name="relativeOrder">Layers chart variables, The higher the index the higher chart line is drawn on other chart lines.</param>
        private AddVariableResults AddVariableXYToChart(Node chart, string curveTitle, string varNameX, string varNameY, IEnumerable<double> variableDataX, IEnumerable<double> variableDataY, 
            int lineIndex, uint relativeOrder)
        {
            // The downcast result is used only at the final Attach, after the variable and its
            // style and data nodes have been built.
            var chrt = chart as ChartXY;

            VariableXY variable;
            VariableRenderStyle lineStyle = null;
            VariableData vax, vay;
            // All nodes are created and wired inside one TransactionBoundary, and the variable is
            // attached to the chart as the last step within it.
            using (var tb = new Melviren.SceneGraph.TransactionBoundary())
            {
                variable = nodefactory.Create<VariableXY>();
                variable.Label = curveTitle;
                // The variable is bound to the TopLeft axis pair, and its relative order sets its
                // drawing layer among the other curves.
                variable.Axes = Melviren.SceneGraph.Components.AxisPair.TopLeft;
                variable.RelativeOrder = relativeOrder;

                lineStyle = nodefactory.Create<VariableRenderStyle>();
                lineStyle.Style = Melviren.SceneGraph.Components.VariableStyle.Line;
                // The curve color is derived from lineIndex through UniqueColor and GetColor, so
                // the slot chosen in AddVariableToChart decides the color.
                lineStyle.ColorMap.Colors = ChartUtilities.GetColor(ChartUtilities.UniqueColor(lineIndex));
                lineStyle.Line.Style = Melviren.SceneGraph.Components.LinePattern.Plain;
                lineStyle.Line.Width = 1.0f;
                lineStyle.Line.AntiAlias = true;
                lineStyle.Fill.Style = Melviren.SceneGraph.Components.FillPattern.Solid;
                lineStyle.Symbol.Style = Melviren.SceneGraph.Components.PointPattern.SolidCircle;
                // The style is a plain, anti-aliased line of width 1 with solid fill, and the
                // symbols are solid circles of size 4.
                lineStyle.Symbol.Size = 4u;
                variable.Style = lineStyle;

                vax = nodefactory.Create<VariableData>();
                vay = nodefactory.Create<VariableData>();
                vax.Label = varNameX;
                vay.Label = varNameY;
                // The passed data sequences are assigned straight to the data nodes.
                vax.Data = variableDataX;
                vay.Data = variableDataY;
                variable.XData = vax;
                variable.YData = vay;

                chrt.Variables.Attach(variable);
            }
            // The variable and its style are both returned, so the caller can keep the style for
            // later edits such as legend updates.
            return new AddVariableResults()
            {
                Result = variable,
                Style = lineStyle
            };
        }


        #endregion

        #region Members

        /// <summary>
        /// This is the backing field for Instance; the object is created on first access to the
        /// Instance property.
        /// </summary>
        static SceneGraphChartGenerator instance;
        /// <summary>
        /// This factory is created once in the constructor and is used by every instance method to
        /// create nodes. The static methods only edit nodes they are given and do not use it.
        /// </summary>
        NodeFactory nodefactory;

        #endregion
    }
}
