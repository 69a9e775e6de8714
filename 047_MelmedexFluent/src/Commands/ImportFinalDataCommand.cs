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
    /// <summary>Gives a solution cell a solved data file as its final data: the solution is up to date with it; the data it held before is kept as old solution data.</summary>
    [Command("ImportFinalData", Namespace = "Fluent")]
    public class ImportFinalDataCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            if (solution == null) throw new ArgumentException("Not a Fluent solution cell: " + Container, "Container");
            string copy = Utilities.CopyIntoCell(context, Container, FilePath);
            using (context.ContainerWriteLock(Container))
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
