/*
 * Sets a solution cell's status to UpToDate under the cell's write lock. Its data files and its
 * list of old solution files stay as they are.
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
    /// <summary>Accepts an interrupted solution as the cell's solution: it is up to date.</summary>
    [Command("MarkSolutionUpToDate", Namespace = "Fluent")]
    public class MarkSolutionUpToDateCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            // Only the status changes: no file is copied and FinalDataFile keeps whatever an
            // earlier run or import left there.
            using (context.ContainerWriteLock(Container))
            {
                solution.solutionStatus = SolutionStatus.UpToDate;
            }
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new MarkSolutionUpToDateCommand { Container = Container }).Wait();
        }
    }
}
