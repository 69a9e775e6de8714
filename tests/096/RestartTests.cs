using System.IO;
using System.Linq;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.DSGUIState;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSWBApplet;
using Melmedex.Common.Interop.WBGUIDriver;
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
                InternalObject = new DSEnvironment { InitialConditionAnalysisId = model.Analysis.Id, SolutionUpdateInterval = 1 },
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

        [Fact]
        public void APrestressFromAStaticAnalysisWhoseResultFileIsMissingIsReported()
        {
            using (var model = new LSDynaModel())
            {
                // The static analysis (the editor's own solver) whose results prestress the explicit one: not solved.
                string folder = Path.Combine(model.WorkingDir, "static") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(folder);
                model.DataModel.AnalysisList.Add(new Analysis { Name = "Static Structural", Id = 7, SolverName = "MELMEDEX", WorkingDir = folder, MeshData = model.Mesh, GeoData = model.Geometry });
                ((DSEnvironment)model.Analysis.InternalObject).InitialConditionAnalysisId = 7;

                model.Solver.OnBeforeSolve();

                var application = (MechanicalApplication)((MechanicalExtensionAPI)model.Extension.ExtensionAPI).Application;
                Assert.Contains(application.Messages, m => m.Key == "Error" && m.Value == "Cannot Found Melmedex Result File");
                Assert.False(File.Exists(Path.Combine(model.WorkingDir, "input.sif")));
            }
        }

        [Fact]
        public void ASmallRestartHidesTheLoadsOfItsAnalysisFromTheEditorsMenusAndAFullRestartOnlyTheStrainsAndShowsThemElsewhere()
        {
            using (var model = new LSDynaModel())
            {
                // The editor's GUI driver, whose menu listener 097's filters join, and its tree with the restart active.
                var driver = new WBGUIDriver();
                ((DSApplication)model.DataModel.InternalObject["ds"]).GUIState = new DSGUIState { GUIDriver = driver };
                var tree = new DSTreeRoot();
                model.DataModel.InternalObject["tree"] = tree;
                Analysis restart;
                var type = (SimProperty)Restart(model, 2, "Simple Restart", out restart).Properties.GetByName("Restart Type");
                restart.InternalObject.ID = 12;
                tree.FirstActiveBranch = new DSBranch { Environment = restart.InternalObject };
                WBMenuListener menus = driver.MenuListener;
                var application = (MechanicalApplicationWithFilter)((MechanicalExtensionAPI)model.Extension.ExtensionAPI).Application;
                string force = "/toolbarList/toolbar[@stringid='ID_Loads']/button[@stringid='ID_EnvironmentInsertStructuralLoadForce']";
                string strain = "/toolbarList/toolbar[@stringid='ID_Strain']/button[@stringid='ID_Strain']";
                // 097's filter states are made once for the editor's process (by the solvers' oninit, here without a
                // GUI driver): this editor makes its own, and the ones found are put back.
                var states = new[] { "UiFiltering", "restartUiFiltering" }.Select(n => typeof(MechanicalTools.MechanicalApplicationExtension)
                    .GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)).ToArray();
                object[] found = states.Select(f => f.GetValue(null)).ToArray();
                try
                {
                    foreach (var state in states)
                        state.SetValue(null, null);
                    type.Value = "Small Restart";
                    type.Validate();
                    Assert.False(menus.IsVisible(force));
                    Assert.False(application.IsFilterEnabled("MainFilter", restart));
                    tree.FirstActiveBranch = new DSBranch { Environment = new DSEnvironment { ID = 11 } };
                    Assert.True(menus.IsVisible(force));

                    tree.FirstActiveBranch = new DSBranch { Environment = restart.InternalObject };
                    type.Value = "Full Restart";
                    type.Validate();
                    Assert.True(menus.IsVisible(force));
                    Assert.False(menus.IsVisible(strain));
                    Assert.True(application.IsFilterEnabled("MainFilter", restart));
                }
                finally
                {
                    for (int i = 0; i < states.Length; i++)
                        states[i].SetValue(null, found[i]);
                }
            }
        }
    }
}
