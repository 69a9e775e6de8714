/*
 * Points a solution cell's SolutionData at the transcript Solution.trn in its Fluent directory and
 * reads that transcript into the convergence charts, both under the cell's write lock.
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
    /// <summary>Reads the solver's transcript of a solution cell again and updates its convergence charts from the residual history.</summary>
    [Command("StartPolling", Namespace = "Fluent")]
    public class StartPollingCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            using (context.ContainerWriteLock(Container))
            {
                // The directory is that of the setup's system, so this is the same transcript path
                // UpdateSolution sets.
                solution.TranscriptPath = Path.Combine(Utilities.GetFluentDirectory(context, Container), "Solution.trn");
                // A null chart name is also what UpdateMonitorChart passes when no chart is named.
                solution.UpdateChart(context, null);
            }
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new StartPollingCommand { Container = Container }).Wait();
        }

        /// <summary>
        /// Without a context, the command runs on CurrentContext.AsCommandContext.
        /// </summary>
        public static void InvokeAndWait(DataContainerReference Container)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, Container);
        }
    }
}
