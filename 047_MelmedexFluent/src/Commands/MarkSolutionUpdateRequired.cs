/*
 * Sets a solution cell's status to UpdateRequired under the cell's write lock. ImportInitialData
 * does the same after new starting data, and UpdateSolution or ImportFinalData set the status back
 * to UpToDate.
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
    /// <summary>Marks a solution cell's solution as needing an update (its data no longer fits its case).</summary>
    [Command("MarkSolutionUpdateRequired", Namespace = "Fluent")]
    public class MarkSolutionUpdateRequired : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            // Only the status changes; the final data file and the old solution files stay
            // recorded.
            using (context.ContainerWriteLock(Container))
            {
                solution.solutionStatus = SolutionStatus.UpdateRequired;
            }
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new MarkSolutionUpdateRequired { Container = Container }).Wait();
        }
    }
}
