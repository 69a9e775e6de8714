using System.IO;
using System.Linq;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Common.Interop.DSObjects;
using Xunit;

namespace Melmedex.Tests.P096
{
    public class RestartTests
    {
        /// <summary>A restart of the model's analysis: an analysis whose initial conditions are it, as the editor links them.</summary>
        private static SimSolver Restart(LSDynaModel model, int id, string type, out Analysis restart)
        {
            string folder = Path.Combine(model.WorkingDir, "restart" + id) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            restart = new Analysis
            {
                Name = "Restart", Id = id, SolverName = "RestartLSDYNA", WorkingDir = folder, MeshData = model.Mesh, GeoData = model.Geometry,
                InternalObject = new DSEnvironment { InitialConditionAnalysisId = model.Analysis.Id },
            };
            model.DataModel.AnalysisList.Add(restart);
            var solver = model.Application.AddSolver(model.Extension, "RestartLSDYNA", restart);
            solver.Properties.GetByName("Restart Type").Value = type;
            ((ISimPropertyGroup)solver.Properties.GetByName("Step Controls")).Properties.GetByName("Endtime").Value = 0.002;
            return solver;
        }

        /// <summary>The states of the d3plot to the time given: the output controls' 20 a run (every 5e-5 s here).</summary>
        private static double[] States(double endTime)
        {
            return Enumerable.Range(0, (int)System.Math.Round(endTime / 5e-5) + 1).Select(i => System.Math.Round(i * 5e-5, 6)).ToArray();
        }

        private static double[] Steps(Analysis analysis)
        {
            return File.ReadAllLines(Path.Combine(analysis.WorkingDir, "file.actres")).Skip(5)
                .Select(l => System.Math.Round(double.Parse(l, System.Globalization.CultureInfo.InvariantCulture), 6)).ToArray();
        }

        [Fact]
        public void ASmallRestartOfASolvedAnalysisGoesOnFromItsDumpToTheNewEndTime()
        {
            using (var model = new LSDynaModel())
            {
                Analysis restart;
                var solver = Restart(model, 2, "Small Restart", out restart);

                SolverJobsTests.WithSolverPrograms(() =>
                {
                    Assert.True(model.Application.Solve(model.Solver, model.Analysis));
                    Assert.True(model.Application.Solve(solver, restart));
                });

                // The restart deck, with the new end time; the run went on from the first run's dump (its states, then the new one).
                string[] deck = File.ReadAllLines(Path.Combine(restart.WorkingDir, "restart_input.k"));
                int termination = System.Array.IndexOf(deck, "*CONTROL_TERMINATION");
                Assert.StartsWith("     0.002", deck[termination + 2]);
                Assert.Equal(States(0.002), Steps(restart));
            }
        }

        [Fact]
        public void AFullRestartRunsOnItsWholeDeckAndASimpleRestartOnTheDumpAloneEachFollowedInItsNumberedMessageFile()
        {
            using (var model = new LSDynaModel())
            {
                Analysis full, simple;
                var fullSolver = Restart(model, 2, "Full Restart", out full);
                var simpleSolver = Restart(model, 3, "Simple Restart", out simple);

                SolverJobsTests.WithSolverPrograms(() =>
                {
                    Assert.True(model.Application.Solve(model.Solver, model.Analysis));
                    Assert.True(model.Application.Solve(fullSolver, full));
                    Assert.True(model.Application.Solve(simpleSolver, simple));
                });

                // The full restart's deck holds the stress initialization and the model again, and goes to the new end time.
                string[] deck = File.ReadAllLines(Path.Combine(full.WorkingDir, "restart_input.k"));
                Assert.Contains("*STRESS_INITIALIZATION", deck);
                Assert.Contains("*NODE", deck);
                Assert.Equal(States(0.002), Steps(full));
                // The restart's message file (messag01) followed into solve.out, with the arguments each restart type gives.
                string fullOut = File.ReadAllText(Path.Combine(full.WorkingDir, "solve.out"));
                Assert.Contains("R=d3dump01 I=restart_input.k", fullOut);
                Assert.Contains("N o r m a l    t e r m i n a t i o n", fullOut);
                // The simple restart goes on from the dump alone, to the first run's end time.
                string simpleOut = File.ReadAllText(Path.Combine(simple.WorkingDir, "solve.out"));
                Assert.Contains("R=d3dump01", simpleOut);
                Assert.DoesNotContain("I=", simpleOut);
                Assert.Equal(States(0.001), Steps(simple));
            }
        }
    }
}
