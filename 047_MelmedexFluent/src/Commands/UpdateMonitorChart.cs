/*
 * Sets a solution cell's transcript path to Solution.trn in its Fluent directory and reads it
 * again into one named chart or into all charts, under the cell's write lock. This is the same
 * work StartPolling does, with a chart name added, and the command can also be queued without
 * waiting.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Reads a solution cell's transcript again into the named convergence chart (every chart where no name is given).</summary>
    [Command("UpdateMonitorChart", Namespace = "Fluent")]
    public class UpdateMonitorChart : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public string ChartName;

        public void Execute(IFullContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            using (context.ContainerWriteLock(Container))
            {
                // The path is set again on each call before UpdateChart reads it.
                solution.TranscriptPath = Path.Combine(Utilities.GetFluentDirectory(context, Container), "Solution.trn");
                solution.UpdateChart(context, ChartName);
            }
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, string ChartName)
        {
            context.InvokeAsync(new UpdateMonitorChart { Container = Container, ChartName = ChartName }).Wait();
        }

        /// <summary>
        /// Returns as soon as the command is queued; a caller that needs the charts updated waits
        /// on the returned result.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IFullContext context, DataContainerReference Container, string ChartName)
        {
            return context.InvokeAsync(new UpdateMonitorChart { Container = Container, ChartName = ChartName });
        }
    }
}
