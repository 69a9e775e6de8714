/*
 * Adds a ConvergenceChartEntity to a Fluent solution cell under the container's write lock, after
 * checking that the container holds SolutionData. It picks a default name when none is given and
 * sets the chart's Y axis to a base-10 log or linear scale. For a residual chart, it points the
 * solution at the cell's Solution.trn transcript, adds one variable per residual column read from
 * it, and refreshes the chart. Other chart types are created with no variables.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;
using Melviren.SceneGraph.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Adds a convergence chart to a solution cell. A residual chart plots every residual of the transcript's history on a logarithmic axis; a user-defined chart starts empty, its variables added one by one.</summary>
    [Command("CreateMonitorChart", Namespace = "Fluent")]
    public class CreateMonitorChart : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public LogBase LogBase;

        [Parameter(IsOptional = true)]
        public string Name;

        [Parameter(IsOptional = true)]
        public MonitorChartType ChartType;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> CreatedChart;

        public void Execute(IFullContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            if (solution == null) throw new ArgumentException("Not a Fluent solution cell: " + Container, "Container");
            ConvergenceChartEntity chart;
            using (context.ContainerWriteLock(Container))
            {
                DataObjectContainer objects = solution.Container;
                // count is one more than the charts already in the container, so a default name
                // numbers the new chart.
                int count = objects.GetDataObjectsByType<ConvergenceChartEntity>().Count() + 1;
                // Example: with no Name, two existing charts and a non-residual type, the name is
                // "Monitor 3". A residual chart is always named "Residuals", whatever the count.
                string name = string.IsNullOrEmpty(Name) ? (ChartType == MonitorChartType.Residual ? "Residuals" : "Monitor " + count) : Name;
                chart = new ConvergenceChartEntity(objects, name, ChartType);
                AxisContinuousEntity y = (AxisContinuousEntity)objects.GetDataObject(new TypeNamePair(AxisContinuousEntity.EntityName, chart.AxisY.Name));
                // Only LogBase.TEN gives Scale.CommonLog; every other LogBase value gives a linear
                // axis.
                y.Scale = LogBase == LogBase.TEN ? Scale.CommonLog : Scale.Linear;
                if (ChartType == MonitorChartType.Residual)
                {
                    // The solution's TranscriptPath is overwritten with Solution.trn in the cell's
                    // Fluent directory, and that file is then read for its residual columns.
                    solution.TranscriptPath = Path.Combine(Utilities.GetFluentDirectory(context, Container), "Solution.trn");
                    foreach (string residual in ResidualHistory.Read(solution.TranscriptPath).Columns)
                    {
                        chart.Variables.Add(new ChartVariableEntity(objects, chart, residual, residual).GetDataReference());
                    }
                    solution.UpdateChart(context, chart.Name);
                }
            }
            Output.SetIfNotNull(CreatedChart, chart.GetDataReference());
        }

        /// <summary>
        /// Returns the pending result without waiting, unlike the InvokeAndWait helpers of the
        /// other commands.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IFullContext context, DataContainerReference Container, LogBase LogBase, string Name, MonitorChartType ChartType)
        {
            return context.InvokeAsync(new CreateMonitorChart { Container = Container, LogBase = LogBase, Name = Name, ChartType = ChartType });
        }
    }
}
