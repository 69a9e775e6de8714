using System.IO;
using System.Linq;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Common.Interop.DSObjects;
using Xunit;

namespace Melmedex.Tests.P096
{
    public class RestartTests
    {
        [Fact]
        public void ASmallRestartOfASolvedAnalysisGoesOnFromItsDumpToTheNewEndTime()
        {
            using (var model = new LSDynaModel())
            {
                // The restart: an analysis whose initial conditions are the solved one, as the editor links them.
                string folder = Path.Combine(model.WorkingDir, "restart") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(folder);
                var restart = new Analysis
                {
                    Name = "Restart", Id = 2, SolverName = "RestartLSDYNA", WorkingDir = folder, MeshData = model.Mesh, GeoData = model.Geometry,
                    InternalObject = new DSEnvironment { InitialConditionAnalysisId = model.Analysis.Id },
                };
                model.DataModel.AnalysisList.Add(restart);
                var solver = model.Application.AddSolver(model.Extension, "RestartLSDYNA", restart);
                solver.Properties.GetByName("Restart Type").Value = "Small Restart";
                ((ISimPropertyGroup)solver.Properties.GetByName("Step Controls")).Properties.GetByName("Endtime").Value = 0.002;

                SolverJobsTests.WithSolverPrograms(() =>
                {
                    Assert.True(model.Application.Solve(model.Solver, model.Analysis));
                    Assert.True(model.Application.Solve(solver, restart));
                });

                // The restart deck, with the new end time; the run went on from the first run's dump (its states, then the new one).
                string[] deck = File.ReadAllLines(Path.Combine(folder, "restart_input.k"));
                int termination = System.Array.IndexOf(deck, "*CONTROL_TERMINATION");
                Assert.StartsWith("     0.002", deck[termination + 2]);
                string[] actres = File.ReadAllLines(Path.Combine(folder, "file.actres"));
                Assert.Equal(new[] { "0", "0.001", "0.002" }, actres.Skip(5).Select(l => double.Parse(l, System.Globalization.CultureInfo.InvariantCulture).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)));
            }
        }
    }
}
