using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Simulation.Core.Commands;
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
    }
}
