/*
 * Solves a solution cell through its setup's solver. Where no solver is alive, one is started
 * hidden; it then gets the initial data, if any, iterates and writes case and data to FFF-1.cas in
 * the Fluent directory. The resulting data file becomes the final data under the cell's write
 * lock, and the charts are read again from the transcript. A global flag marks the update as in
 * progress during the iterate and write steps.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Common;
using Melmedex.Fluent.Data;

namespace Melmedex.Fluent.Commands
{
    /// <summary>
    /// Solves a solution cell: the setup's solver (started hidden where it does not run) reads the initial data,
    /// iterates and writes the case and data of the solution, which become the cell's final data. The solver
    /// needs a licence to iterate.
    /// </summary>
    [Command("UpdateSolution", Namespace = "Fluent")]
    public class UpdateSolutionCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            DataContainerReference setupContainer = Utilities.GetSetupContainer(context, Container);
            // Either lookup may yield null: for a cell that is not a solution cell, or for a
            // solution with no SetupContainer and no setup source in the schematic.
            if (solution == null || setupContainer == null) throw new ArgumentException("Not a Fluent solution cell with a setup: " + Container, "Container");
            SetupData setup = Utilities.GetFluentSetupObject(setupContainer, context);
            // EditCommand with Interactive false starts the solver in batch mode and loads the
            // setup's Scheme file and case before the solve goes on.
            if (setup.Communicator == null || !setup.Communicator.IsEditorAlive) EditCommand.InvokeAndWait(context, setupContainer, false);
            string directory = Utilities.GetFluentDirectory(context, Container);
            // The transcript path is set before iterating so the chart update below reads this
            // run's transcript.
            solution.TranscriptPath = Path.Combine(directory, "Solution.trn");
            if (!string.IsNullOrEmpty(solution.InitialDataFile))
            {
                setup.Communicator.SendMessage("(read-data \"" + solution.InitialDataFile.Replace("\\", "/") + "\")", "ReadData", "Fluent could not read the initial data.", true);
            }
            GlobalCommunicatorCache.isUpdateInProgress = true;
            try
            {
                // The iteration count is written straight into the message, for example a
                // NumberOfIterations of 100 sends (iterate 100).
                setup.Communicator.SendMessage("(iterate " + solution.NumberOfIterations + ")", "Iterate", "Fluent could not iterate.", true);
                string caseFile = Path.Combine(directory, "FFF-1.cas");
                setup.Communicator.SendMessage("(write-case-data \"" + caseFile.Replace("\\", "/") + "\")", "WriteCaseData", "Fluent could not write the case and data.", true);
                using (context.ContainerWriteLock(Container))
                {
                    // The previous final data, if any, is added to the old solution files before
                    // the new one replaces it.
                    if (!string.IsNullOrEmpty(solution.FinalDataFile)) solution.OldSolutionFiles.Add(solution.FinalDataFile);
                    // The data file's path is derived from the fixed case name by
                    // GetDataFileOfCase, the same mapping ImportCase uses to find a case's data
                    // file.
                    solution.FinalDataFile = FileTypeManager.GetDataFileOfCase(caseFile);
                    solution.solutionStatus = SolutionStatus.UpToDate;
                    solution.UpdateChart(context, null);
                }
            }
            finally
            {
                // The flag is cleared in finally, so a failed message does not leave it set.
                GlobalCommunicatorCache.isUpdateInProgress = false;
            }
        }
    }
}
