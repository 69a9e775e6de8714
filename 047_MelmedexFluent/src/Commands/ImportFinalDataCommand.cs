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
    /// <summary>Gives a solution cell (or the one that solves a setup cell) a solved data file as its final data: the solution is up to date with it; the data it held before is kept as old solution data.</summary>
    [Command("ImportFinalData", Namespace = "Fluent")]
    public class ImportFinalDataCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            // A setup's data (imported with its case) is the final data of the solution that solves it.
            DataContainerReference target = Utilities.IsFluentSetupContainer(Container, context) ? Utilities.GetSolutionContainer(context, Container) : Container;
            SolutionData solution = Utilities.GetFluentSolutionObject(target, context);
            if (solution == null) throw new ArgumentException("Not a Fluent solution cell, nor a setup one solves: " + Container, "Container");
            string copy = Utilities.CopyIntoCell(context, target, FilePath);
            using (context.ContainerWriteLock(target))
            {
                if (!string.IsNullOrEmpty(solution.FinalDataFile) && solution.FinalDataFile != copy) solution.OldSolutionFiles.Add(solution.FinalDataFile);
                solution.FinalDataFile = copy;
                solution.solutionStatus = SolutionStatus.UpToDate;
            }
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, string FilePath)
        {
            context.InvokeAsync(new ImportFinalDataCommand { Container = Container, FilePath = FilePath }).Wait();
        }
    }
}
