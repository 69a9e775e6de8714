/*
 * Copies a data file into a solution cell's Fluent directory and records the copy as
 * InitialDataFile, which UpdateSolution reads before it iterates. InvokeAndWait blocks until the
 * command ends.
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
    /// <summary>Gives a solution cell the data file its solution starts from.</summary>
    [Command("ImportInitialData", Namespace = "Fluent")]
    public class ImportInitialDataCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            if (solution == null) throw new ArgumentException("Not a Fluent solution cell: " + Container, "Container");
            // The copy is made before the write lock is taken; where the path already is the
            // target, CopyIntoCell copies nothing.
            string copy = Utilities.CopyIntoCell(context, Container, FilePath);
            using (context.ContainerWriteLock(Container))
            {
                solution.InitialDataFile = copy;
                // New starting data makes the stored solution stale, so the status drops to
                // UpdateRequired until the cell is solved again.
                solution.solutionStatus = SolutionStatus.UpdateRequired;
            }
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, string FilePath)
        {
            context.InvokeAsync(new ImportInitialDataCommand { Container = Container, FilePath = FilePath }).Wait();
        }
    }
}
