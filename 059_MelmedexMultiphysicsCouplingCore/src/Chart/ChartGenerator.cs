/*
 * Connects convergence chart and chart variable entities in the project data model to the scene
 * graph chart nodes built by SceneGraphChartGenerator. Each public method resolves a DataReference
 * to its entity with TryBind, then calls the generator with the scene graph node stored on that
 * entity. CreateChart or RegenerateCharts must therefore store SceneGraphChart, the legend and the
 * axis nodes before variables are added, updated or queried. RegenerateCharts rebuilds every chart
 * in a container from persisted entity settings and reapplies axis, color, line width and symbol
 * size values to new scene graph objects. Most methods return early when the reference is null or
 * no longer alive.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.Runtime.CompilerServices;

using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Nodes;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;

namespace Melmedex.MultiphysicsCoupling.Core.Chart
{
    /// <summary>
    /// Has no fields of its own; all state lives on the bound entities and in the generator.
    /// </summary>
    public static class ChartGenerator
    {
        /// <summary>
        /// Builds the scene graph chart and legend for an existing chart entity and creates its X
        /// and Y axis entities. xAxisLabel becomes both the chart's X label and the new X axis
        /// entity's title and display text.
        /// </summary>
        public static void CreateChart(IFullContext context, DataReference convergenceChart,
            string name, string title, string xAxisLabel)
        {
            if (convergenceChart == null || (!convergenceChart.IsAlive))
            {
                return;
            }

            // The bound entity is dereferenced directly below, so the reference is expected to
            // point at a ConvergenceChartEntity.
            var convergenceChartEntity = context.Project.TryBind<ConvergenceChartEntity>(convergenceChart);

            CreateChartsResult cresult = SceneGraphChartGenerator.Instance.CreateChart(name,
                    title, xAxisLabel);
            convergenceChartEntity.SceneGraphChart = cresult.Chart;
            convergenceChartEntity.SceneGraphChartLegend = SceneGraphChartGenerator.Instance.CreateChartLegend(name);
            // Axis entities are created after the chart because they wrap the XAxis and YAxis
            // nodes carried in cresult.
            CreateXYAxisEntities(context, convergenceChart, cresult, xAxisLabel);

            return;
        }

        /// <summary>
        /// Removes the scene graph chart and clears the entity's link to it. The legend node and
        /// axis entities stay on the entity.
        /// </summary>
        public static void DeleteChart(IProtectedContext context, DataReference convergenceChart)
        {
            if (convergenceChart == null || (!convergenceChart.IsAlive))
            {
                return;
            }

            var convergenceChartEntity = context.Project.TryBind<ConvergenceChartEntity>(convergenceChart);
            SceneGraphChartGenerator.DeleteChart(convergenceChartEntity.SceneGraphChart);
            convergenceChartEntity.SceneGraphChart = null;
        }

        /// <summary>
        /// Creates the scene graph curve for a chart variable entity. It passes the generator the
        /// nodes of the variables already listed on the containing chart. lineIndex comes back from
        /// the generator and stays 0 when the reference is null or dead.
        /// </summary>
        public static void AddVariableToChart(IFullContext context, DataReference convergenceChartVariable,
                                            string variableName, string variableDisplayText,
                                            string variableNameX, out int lineIndex)
        {
            // An out parameter must be assigned before the early return.
            lineIndex = 0;
            if (convergenceChartVariable == null || !convergenceChartVariable.IsAlive)
            {
                return;
            }

            var chartVariableEntity = context.Project.TryBind<ChartVariableEntity>(convergenceChartVariable);
            var chartEntity = context.Project.TryBind<ConvergenceChartEntity>(chartVariableEntity.ContainingChart);
            LinkedList<Node> containing = new LinkedList<Node>();
            ChartVariableEntity variable;
            // Collects the scene graph node of each variable listed on the chart, in list order,
            // and hands them to the generator with the new curve.
            foreach (DataReference dr in chartEntity.Variables)
            {
                variable = context.Project.TryBind<ChartVariableEntity>(dr);
                containing.AddLast(variable.SceneGraphVariable);
            }
            
            AddVariableResults vresults = SceneGraphChartGenerator.Instance.AddVariableToChart(
                chartEntity.SceneGraphChart, containing, variableName,
                variableDisplayText, variableNameX, out lineIndex);
            chartVariableEntity.SceneGraphVariable = vresults.Result;
            VariableXY newVariable = chartVariableEntity.SceneGraphVariable as VariableXY;
            // The legend entry and stored color are set only when the generator returned a
            // VariableXY node. Any other node gets a curve but no legend entry.
            if (newVariable != null)
            {
                // The legend color comes from ChartUtilities.UniqueColor(lineIndex), the same
                // lookup used for the stored Color below, so the legend and the persisted color
                // share one source.
                var v = SceneGraphChartGenerator.Instance.AddChartLegendEntry(chartEntity.SceneGraphChartLegend, variableName, variableDisplayText, ChartUtilities.GetColor(ChartUtilities.UniqueColor(lineIndex)), LinePattern.Solid);
                chartVariableEntity.SceneGraphLegendEntry = v.LegendEntry;
                // Only the first color of the returned sequence is kept on the entity, and
                // RegenerateCharts reapplies it to the curve and legend.
                var color = new List<Melmedex.Utilities.Color>(ChartUtilities.GetColor(ChartUtilities.UniqueColor(lineIndex)));
                chartVariableEntity.Color = color[0];
                
            }
        }

        /// <summary>
        /// Removes a variable's curve in three steps: the generator's removal call, detaching the
        /// node from the chart, and removing the legend entry. The entity's SceneGraph fields are
        /// not cleared.
        /// </summary>
        public static void RemoveVariableFromChart(IFullContext context, DataReference convergenceChartVariable)
        {
            if (convergenceChartVariable == null || !convergenceChartVariable.IsAlive)
            {
                return;
            }

            var chartVariableEntity = context.Project.TryBind<ChartVariableEntity>(convergenceChartVariable);
            SceneGraphChartGenerator.RemoveVariableFromChart(chartVariableEntity.SceneGraphVariable);
            var chartEntity = context.Project.TryBind<ConvergenceChartEntity>(chartVariableEntity.ContainingChart);
            chartEntity.SceneGraphChart.Detach(chartVariableEntity.SceneGraphVariable);
            SceneGraphChartGenerator.Instance.RemoveChartLegendEntry(chartEntity.SceneGraphChartLegend, chartVariableEntity.SceneGraphLegendEntry);
        }

        /// <summary>
        /// Synchronized on a static method locks on the ChartGenerator type, so concurrent curve
        /// updates from different threads run one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void UpdateCurve(IFullContext context, DataReference convergenceChartVariable,
            IList<double> dataX, IList<double> dataY)
        {
            if (convergenceChartVariable == null || !convergenceChartVariable.IsAlive)
            {
                return;
            }

            var chartVariableEntity = context.Project.TryBind<ChartVariableEntity>(convergenceChartVariable);
            SceneGraphChartGenerator.UpdateCurve(chartVariableEntity.SceneGraphVariable, dataX, dataY);            
        }

        public static void ResetCurve(IFullContext context, DataReference convergenceChartVariable)
        {
            if (convergenceChartVariable == null || !convergenceChartVariable.IsAlive)
            {
                return;
            }

            // Clears the curve by pushing two empty series through UpdateCurve, which takes the
            // same type lock and repeats the liveness check.
            UpdateCurve(context, convergenceChartVariable, new List<double>(), new List<double>());
        }

        public static void UpdateXLabel(IFullContext context, DataReference convergenceChart, string label)
        {
            if (convergenceChart == null || !convergenceChart.IsAlive)
            {
                return;
            }

            var chartEntity = context.Project.TryBind<ConvergenceChartEntity>(convergenceChart);
            // Only the scene graph label changes; the chart entity's XAxis value and its axis
            // entity are left as they are.
            SceneGraphChartGenerator.UpdateXLabel(chartEntity.SceneGraphChart, label);
        }

        public static void UpdateChartTitle(IFullContext context, DataReference convergenceChart, string title)
        {
            if (convergenceChart == null || !convergenceChart.IsAlive)
            {
                return;
            }

            var chartEntity = context.Project.TryBind<ConvergenceChartEntity>(convergenceChart);
            SceneGraphChartGenerator.UpdateChartTitle(chartEntity.SceneGraphChart, title);
        }

        /// <summary>
        /// Binds the variable's curve to an X data series named after the chart plus "_XData".
        /// RegenerateCharts uses the same name when rebuilding curves, so a chart named Chart1 uses
        /// Chart1_XData.
        /// </summary>
        public static void AddVariableDataDouble(IFullContext context, DataReference convergenceChartVariable)
        {
            if (convergenceChartVariable == null || !convergenceChartVariable.IsAlive)
            {
                return;
            }

            var chartVariableEntity = context.Project.TryBind<ChartVariableEntity>(convergenceChartVariable);
            var chartEntity = context.Project.TryBind<ConvergenceChartEntity>(chartVariableEntity.ContainingChart);
            SceneGraphChartGenerator.Instance.AddVariableDataDouble(chartVariableEntity.SceneGraphVariable, chartVariableEntity.DisplayText, chartEntity.Name + "_XData");
        }

        /// <summary>
        /// Recreates the scene graph chart, legend, axes and curves for every
        /// ConvergenceChartEntity in the container, using each entity's stored settings to
        /// configure the new nodes.
        /// </summary>
        public static void RegenerateCharts(IFullContext context, DataContainerReference containerReference)
        {
            // The direct cast throws if the container object is not a DataObjectContainer.
            DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(containerReference,
                SCConstants.MagicKey);

            ReadOnlyCollection<ConvergenceChartEntity> chartEntities = container.GetDataObjectsByType<ConvergenceChartEntity>();
            foreach (ConvergenceChartEntity chart in chartEntities)
            {
                // The default label is used only when the scene graph setting is on and there is
                // no live X axis entity. With the setting off, the entity's stored XAxis string is
                // used. With it on, a live X axis entity's QuantityName is used.
                string XTitle = "Coupling Iteration";
                if (!GrahpicsSettings.IsSceneGraphSettingOn(context, containerReference))
                {
                    XTitle = chart.XAxis;
                }
                else if (chart.AxisX != null &&
                    chart.AxisX.IsAlive)
                {
                    AxisContinuousEntity xAxis = context.Project.TryBind<AxisContinuousEntity>(chart.AxisX);
                    XTitle = xAxis.QuantityName;
                }
                CreateChartsResult cresult = SceneGraphChartGenerator.Instance.CreateChart(chart.Name,
                    chart.DisplayText, XTitle);
                chart.SceneGraphChart = cresult.Chart;
                chart.SceneGraphChartLegend = SceneGraphChartGenerator.Instance.CreateChartLegend(chart.Name);

                // Axis entities are reused only when both exist and are alive. They get the new
                // axis nodes, and their saved log scale, title and range mode are pushed again.
                // Explicit minimum and maximum are sent only when automatic range is off.
                if (chart.AxisX != null &&
                    chart.AxisX.IsAlive &&
                    chart.AxisY != null &&
                    chart.AxisY.IsAlive)
                {
                    var xAxisEntity = context.Project.TryBind<AxisContinuousEntity>(chart.AxisX);
                    // Writes the chosen title back; with the setting off, this copies the entity's
                    // XAxis string into QuantityName.
                    xAxisEntity.QuantityName = XTitle;
                    xAxisEntity.SceneGraphAxis = cresult.XAxis;
                    SceneGraphChartGenerator.UpdateAxisProperties(cresult.XAxis, "Logrithmic", xAxisEntity.Logrithmic);
                    SceneGraphChartGenerator.UpdateAxisProperties(cresult.XAxis, "Title", xAxisEntity.Title);
                    SceneGraphChartGenerator.UpdateAxisProperties(cresult.XAxis, "AutomaticRange", xAxisEntity.AutomaticRange);
                    if (!xAxisEntity.AutomaticRange)
                    {
                        SceneGraphChartGenerator.UpdateAxisProperties(cresult.XAxis, "RangeMinimum", xAxisEntity.RangeMinimum);
                        SceneGraphChartGenerator.UpdateAxisProperties(cresult.XAxis, "RangeMaximum", xAxisEntity.RangeMaximum);
                    }
                    
                    var yAxisEntity = context.Project.TryBind<AxisContinuousEntity>(chart.AxisY);
                    yAxisEntity.SceneGraphAxis = cresult.YAxis;
                    SceneGraphChartGenerator.UpdateAxisProperties(cresult.YAxis, "Logrithmic", yAxisEntity.Logrithmic);
                    SceneGraphChartGenerator.UpdateAxisProperties(cresult.YAxis, "Title", yAxisEntity.Title);
                    SceneGraphChartGenerator.UpdateAxisProperties(cresult.YAxis, "AutomaticRange", yAxisEntity.AutomaticRange);
                    if (!yAxisEntity.AutomaticRange)
                    {
                        SceneGraphChartGenerator.UpdateAxisProperties(cresult.YAxis, "RangeMinimum", yAxisEntity.RangeMinimum);
                        SceneGraphChartGenerator.UpdateAxisProperties(cresult.YAxis, "RangeMaximum", yAxisEntity.RangeMaximum);
                    }
                }
                else
                {
                    // If either axis is missing or dead, both are recreated. AxisX and AxisY on
                    // the chart are replaced with new entities titled XTitle and an empty Y title.
                    CreateXYAxisEntities(context, chart.GetDataReference(), cresult, XTitle);
                    var xAxisEntity = context.Project.TryBind<AxisContinuousEntity>(chart.AxisX);
                    xAxisEntity.QuantityName = XTitle;
                }

                // visuals grows as each curve is added, so each AddVariableToChart call sees the
                // nodes of the variables added before it, in Variables order.
                List<Node> visuals = new List<Node>();
                foreach (DataReference varRef in chart.Variables)
                {
                    var var = context.Project.TryBind<ChartVariableEntity>(varRef);
                    int lineIndex = 0;
                    AddVariableResults vresult = SceneGraphChartGenerator.Instance.AddVariableToChart(cresult.Chart, visuals,
                        var.Name, var.DisplayText, chart.Name + "_XData", out lineIndex);
                    var.SceneGraphVariable = vresult.Result;
                    visuals.Add(var.SceneGraphVariable);
                    VariableXY newVariable = var.SceneGraphVariable as VariableXY;
                    // The legend entry first copies the generator's color map and line style. The
                    // steps below then override color, line width and symbol size on both the
                    // curve style and the legend style.
                    ChartReturnVars entryResult = SceneGraphChartGenerator.Instance.AddChartLegendEntry
                        (chart.SceneGraphChartLegend, var.Name, var.DisplayText,
                        vresult.Style.ColorMap.Colors, vresult.Style.Line.Style);
                    var.SceneGraphLegendEntry = entryResult.LegendEntry;
                    // A saved Color overrides the generator's color on both curve and legend.
                    // Without one, the first generator color is stored so later regenerations keep
                    // it.
                    if (var.Color != null)
                    {
                        var color = new List<Melmedex.Utilities.Color>() { var.Color };
                        vresult.Style.ColorMap.Colors = color;
                        entryResult.Style.ColorMap.Colors = color;
                    }
                    else
                    {
                        var color = new List<Melmedex.Utilities.Color>(newVariable.Style.ColorMap.Colors);
                        var.Color = color[0];
                    }
                    vresult.Style.Line.Width = var.LineWidth;
                    entryResult.Style.Line.Width = var.LineWidth;
                    vresult.Style.Symbol.Size = var.SymbolSize;
                    entryResult.Style.Symbol.Size = var.SymbolSize;
                    // Reconnects the rebuilt curve to its chart's X data series.
                    AddVariableDataDouble(context, var.GetDataReference());
                    ChartVariableEntity.Update(context, var, false);
                }
            }
        }

        /// <summary>
        /// Sends one named property change to both the curve node and its legend entry, so the two
        /// stay in step.
        /// </summary>
        public static void UpdateVariableProperties(IFullContext context, DataReference convergenceChartVariable,
                                            string propertyname, object value)
        {
            if (convergenceChartVariable == null || !convergenceChartVariable.IsAlive)
            {
                return;
            }

            var chartVariableEntity = context.Project.TryBind<ChartVariableEntity>(convergenceChartVariable);
            SceneGraphChartGenerator.UpdateVariableProperties(chartVariableEntity.SceneGraphVariable, propertyname, value);
            SceneGraphChartGenerator.Instance.UpdateLegendEntryProperties(chartVariableEntity.SceneGraphLegendEntry, propertyname, value);
        }

        /// <summary>
        /// Applies a named property to the axis node stored on the axis entity, the same path
        /// RegenerateCharts uses with names such as "Logrithmic" and "RangeMinimum".
        /// </summary>
        public static void UpdateAxisProperties(IFullContext context, DataReference axisContinuous,
                                            string propertyname, object value)
        {
            if (axisContinuous == null || !axisContinuous.IsAlive)
            {
                return;
            }

            var axisEntity = context.Project.TryBind<AxisContinuousEntity>(axisContinuous);
            SceneGraphChartGenerator.UpdateAxisProperties(axisEntity.SceneGraphAxis, propertyname, value);            
        }

        /// <summary>
        /// Returns null for a null or dead reference. Otherwise the value is read from the scene
        /// graph axis node, not from the entity's stored fields.
        /// </summary>
        public static object GetAxisPropertyValue(IExecutionContext context, DataReference axisContinuous,
                                            string propertyname)
        {
            if (axisContinuous == null || !axisContinuous.IsAlive)
            {
                return null;
            }

            var axisEntity = context.Project.TryBind<AxisContinuousEntity>(axisContinuous);
            return SceneGraphChartGenerator.GetAxisPropertyValue(axisEntity.SceneGraphAxis, propertyname);            
        }

        /// <summary>
        /// Asks the generator for the named range property of the named axis on the stored scene
        /// graph chart; returns null when the chart reference is null or dead.
        /// </summary>
        public static object GetCalculatedAxisRange(IExecutionContext context, DataReference chart, string axisName, string rangePropertyName)
        {
            if (chart == null || !chart.IsAlive)
            {
                return null;
            }

            var chartEntity = context.Project.TryBind<ConvergenceChartEntity>(chart);
            return SceneGraphChartGenerator.GetCalculatedAxisRange(chartEntity.SceneGraphChart, axisName, rangePropertyName);
        }

        /// <summary>
        /// Both dictionaries are created first, so the early return still gives callers non-null
        /// out values. A null or dead chart reports UpToDate with no messages; otherwise the
        /// generator's dictionaries replace them.
        /// </summary>
        public static State GetChartState(IExecutionContext context, DataReference chart, out Dictionary<string, string> warnings,
            out Dictionary<string, string> errors)
        {
            warnings = new Dictionary<string, string>();
            errors = new Dictionary<string, string>();

            if (chart == null || !chart.IsAlive)
            {
                return State.UpToDate;
            }

            var chartEntity = context.Project.TryBind<ConvergenceChartEntity>(chart);
            return SceneGraphChartGenerator.GetChartState(chartEntity.SceneGraphChart, out warnings, out errors);
        }

        /// <summary>
        /// Creates new AxisX and AxisY entities in the chart's own container, links them to the
        /// chart and to the axis nodes in chartResults, and copies each node's Logrithmic flag into
        /// its entity. Any AxisX and AxisY references already on the chart are overwritten, and the
        /// Y axis starts with an empty title.
        /// </summary>
        static void CreateXYAxisEntities(IFullContext context, DataReference convergenceChart, CreateChartsResult chartResults, string xAxisLabel)
        {
            if (convergenceChart == null || (!convergenceChart.IsAlive))
            {
                return;
            }

            var convergenceChartEntity = context.Project.TryBind<ConvergenceChartEntity>(convergenceChart);
            DataObjectContainer parentContainer = (DataObjectContainer)context.Project.GetContainerObject(convergenceChart.Container,
                 SCConstants.MagicKey);
            AxisContinuousEntity xAxis = new AxisContinuousEntity("AxisX", parentContainer);
            xAxis.Title = xAxis.DisplayText = xAxisLabel;
            convergenceChartEntity.AxisX = xAxis.GetDataReference();
            xAxis.SceneGraphAxis = chartResults.XAxis;
            // The axis nodes are expected to be AxisContinuous, since Logrithmic is read straight
            // from the cast result.
            var axis = chartResults.XAxis as AxisContinuous;
            xAxis.Logrithmic = axis.Logrithmic;
               
            AxisContinuousEntity yAxis = new AxisContinuousEntity("AxisY", parentContainer);
            yAxis.Title = yAxis.DisplayText = string.Empty;
            convergenceChartEntity.AxisY = yAxis.GetDataReference();
            yAxis.SceneGraphAxis = chartResults.YAxis;   
            axis = chartResults.YAxis as AxisContinuous; 
            yAxis.Logrithmic = axis.Logrithmic;            
        }        
    }
}
