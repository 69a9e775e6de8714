using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.Queries;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class SolveTests
    {
        [Fact]
        public void TheSolveIsRefusedWithoutTheLicenceAndAbandoningASolutionCancelsItsRemoteJob()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=false RequireLicense=false StartReadOnly=false",
                "Mechanical.InterruptProcessing Container=$model",
                "Mechanical.StopProcessing Container=$model",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
                "Mechanical.UpdateSolution Container=$solution",
                "Mechanical.GetMechanicalSystemType Container=$solution -> solutionType",
            }));
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("The Mechanical editor does not have a valid license", output.ToString());

            // A solve sent to the remote solve manager leaves its job's task on the solution; the refused solve left
            // none, so the test gives it one, as the solve would.
            Project project = runner.Session.Project;
            DataContainerReference solution = SimulationHost.Cell(runner, "SimulationSolutionCellTemplate");
            new SolutionRSMTask("Solve", (DataObjectContainer)project.GetContainerObject(solution, "task")) { JobId = "job-63" };
            Assert.Equal(0, runner.Run(new[] { "Mechanical.AbandonSolution Entity=$solutionType" }));
            Assert.Empty(project.GetDataReferencesByType(solution, "SolutionRSMTask"));
            Assert.Contains("job-63", Melmedex.JobManager.JobManager.Instance.CancelledJobs);
        }

        [Fact]
        public void StoppingASolvesTaskReconnectsTheSolutionAndTakesTheTask()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // A solve that went pending on the remote solve manager had started the editor (which makes the model's
            // entity) and left its task; the schematic stops the task by its Stop method. No task information is kept
            // under the key (the refused solve left none), so the reconnect finishes the solution.
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=false RequireLicense=false StartReadOnly=false",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference solution = SimulationHost.Cell(runner, "SimulationSolutionCellTemplate");
            var task = new SolutionRSMTask("Solve", (DataObjectContainer)project.GetContainerObject(solution, "task")) { JobId = "job-64" };
            runner.Session.CommandManager.RootContext.InvokeMethodAndWait(task.GetDataReference(), "Stop", new ArgumentDictionary
                { { "InterruptType", CommandCancellationStatus.Cancelling }, { "AllToStop", new List<string> { "solve" } } });
            Assert.Empty(project.GetDataReferencesByType(solution, "SolutionRSMTask"));
        }

        [Fact]
        public void ASolvesTaskStatusIsLookedUpUnderTheKeyOnlyAPendingSolveLeaves()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            Assert.True(runner.Run(SimulationHost.System) == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference solution = SimulationHost.Cell(runner, "SimulationSolutionCellTemplate");
            var task = new SolutionRSMTask("Solve", (DataObjectContainer)project.GetContainerObject(solution, "task")) { JobId = "job-65" };
            // The schematic asks a pending solve's task for its status by the key it gave the update; the refused solve left none.
            Exception failure = Assert.ThrowsAny<Exception>(() => runner.Session.CommandManager.RootContext.InvokeMethodAndWait(task.GetDataReference(), "GetStatus",
                new ArgumentDictionary { { "AddinTaskInfoKey", "solve" } }));
            Assert.Contains("No add-in task information is kept under the key solve", failure.ToString());
        }

        [Fact]
        public void ARemoteUpdateOfARigidDynamicsSolutionIsRefusedWithItsReason()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            Assert.True(runner.Run(SimulationHost.System) == 0, output.ToString());
            DataContainerReference solution = SimulationHost.Cell(runner, "SimulationSolutionCellTemplate");
            // The start offers no Rigid Dynamics template: the system gets the properties that template gives.
            var properties = Melmedex.ProjectSchematic.Schematic.SystemOf(runner.Session.Project, solution).Properties;
            properties["AnalysisType"] = new List<string> { "Transient" };
            properties["SolverType"] = new List<string> { "RBD" };
            var infoMessage = new Output<string>();
            Assert.False(RemoteSolvePermissionsQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, solution, true, false, infoMessage));
            Assert.Contains("not supported for the RBD solver", infoMessage.Get());
        }
    }
}
