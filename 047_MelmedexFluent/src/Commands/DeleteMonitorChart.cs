/*
 * Removes a convergence chart from its container together with its chart variables and its two
 * continuous axes, all under one write lock on the chart's container. InvokeAndWait queues the
 * command and blocks until it has finished.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Deletes a convergence chart with its axes and variables.</summary>
    [Command("DeleteMonitorChart", Namespace = "Fluent")]
    public class DeleteMonitorChart : ICommand
    {
        [Parameter]
        public DataReference Chart;

        public void Execute(IFullContext context)
        {
            // The lock is taken before the chart is fetched, so the lookup and every removal
            // happen under it.
            using (context.ContainerWriteLock(Chart.Container))
            {
                ConvergenceChartEntity chart = (ConvergenceChartEntity)context.Project.GetDataObject(Chart);
                DataObjectContainer objects = chart.Container;
                foreach (ChartVariableEntity variable in chart.GetVariables()) objects.Remove(variable);
                // Each axis is found by its type and the name the chart holds, so the chart's
                // AxisX and AxisY names must match stored axis entities.
                objects.Remove(objects.GetDataObject(new TypeNamePair(AxisContinuousEntity.EntityName, chart.AxisX.Name)));
                objects.Remove(objects.GetDataObject(new TypeNamePair(AxisContinuousEntity.EntityName, chart.AxisY.Name)));
                // The chart itself goes last, after the objects it refers to.
                objects.Remove(chart);
            }
        }

        public static void InvokeAndWait(IFullContext context, DataReference Chart)
        {
            context.InvokeAsync(new DeleteMonitorChart { Chart = Chart }).Wait();
        }
    }
}
