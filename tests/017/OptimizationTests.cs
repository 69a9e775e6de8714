/*
 * Runs two goal-driven optimizations on a host model with LENGTH and WIDTH as inputs and AREA =
 * LENGTH*WIDTH as an output, and checks that the candidates come back with the least predicted
 * area first. Each test writes the input file, publishes its parameters through journal lines run
 * by a HostRun runner, and gives AREA its expression on the host's parameter entity. It then
 * updates the Design of Experiments, Response Surface and Optimization components in that order,
 * because the surface is fitted on the DOE's points and the optimization screens the surface. The
 * first test also verifies the best candidate against a solved design point, and the second reruns
 * the optimization with another method. Both undo their changes to shared static state in their
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    /// <summary>
    /// Each test builds its own project, and its finally block resets the static managers and
    /// preference defaults, so the tests share no state.
    /// </summary>
    public class OptimizationTests
    {
        [Fact]
        public void AGoalDrivenOptimizationRanksItsSamplesOnItsObjectiveAndACandidateIsVerifiedThroughTheHostsDesignPoints()
        {
            // Copies the shared preference defaults before the run so the finally block can put
            // back exactly these entries.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            // A new GUID gives each run its own input file, so runs never overwrite one another's
            // file.
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            // LENGTH = 10 and WIDTH = 2 give AREA = 20 at the starting point, and the journal
            // lines below publish these three names.
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                StringWriter output = new StringWriter();
                var runner = HostRun.Start(output);
                // Returns the count of failed lines, which is added to the second batch's count
                // and asserted to be zero with the full output as the message.
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                    "Schematic.CreateSystemFromTemplate Template=\"Goal-Driven Optimization\" -> gdo",
                    "Schematic.GetContainer System=$gdo ComponentName=Optimization -> oc",
                    "Parameters.GetModel Container=$oc -> om",
                });
                var project = runner.Session.Project;
                // Gives the host's AREA parameter the expression LENGTH*WIDTH, so a solved design
                // point has AREA equal to the product of its inputs. Single throws unless exactly
                // one entity has the description AREA.
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // Finds the optimization model through the single GDO cell. The same reference is
                // used for the candidate query and to bind the engine model.
                DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXOptimizationCellTemplate_GDO").Single(), "OptimizationModel").Single();
                // Picks the criterion whose parameter is an output. AREA is the only published
                // output, so Single finds exactly one criterion.
                DataReference criterion = project.GetDataReferencesByType(modelReference.Container, "OptimizationCriterion")
                    .Single(c => project.Bind<OptimizationCriterionDataObject>(c).AdaptedObject.Parameter.Access == Melmedex.DesignXplorer.ParameterManager.ParameterAccess.eOutput);
                // The objective on AREA, set on the criterion 017 made for it (no journal line sets an entity's property).
                project.SetProperty(criterion, "ObjectiveType", enumGoalType.Minimize);
                // Updates the three components in dependency order and then verifies candidate 0,
                // the best one, through a design point of the host.
                failed += runner.Run(new[]
                {
                    "Schematic.GetComponent System=$gdo Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$gdo Name=\"Response Surface\" -> rs",
                    "Schematic.UpdateComponent Component=$rs",
                    "Schematic.GetComponent System=$gdo Name=Optimization -> o",
                    "Schematic.UpdateComponent Component=$o",
                    "Parameters.VerifyCandidate Model=$om Index=0",
                });

                // The optimization screens the inputs' ranges on the response surface (which holds LENGTH*WIDTH) and
                // ranks the samples on the objective: its 3 candidates, the least areas first; the first is verified
                // through a design point of the host, whose AREA is the product of the candidate's inputs.
                Assert.True(failed == 0, output.ToString());
                // Returns the candidates in the order the engine ranked them, and the checks below
                // rely on that order.
                DataReferenceSet candidates = GetCandidatePointsQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, modelReference);
                Assert.Equal(3, candidates.Count);
                Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel model = project.Bind<ModelDataObject>(modelReference).AdaptedObject;
                // ParameterSet is indexed by position, so the list is built from Enumerable.Range
                // over its Count.
                var parameters = Enumerable.Range(0, model.ParameterSet.Count).Select(i => model.ParameterSet[i]).ToList();
                // Design sets store values by the engine's parameter ID, so the output's ID is
                // looked up here rather than its name.
                string area = parameters.Single(p => p.Access == Melmedex.DesignXplorer.ParameterManager.ParameterAccess.eOutput).ID;
                List<string> inputs = parameters.Where(p => p.Access == Melmedex.DesignXplorer.ParameterManager.ParameterAccess.eInput).Select(p => p.ID).ToList();
                List<double> areas = new List<double>();
                foreach (DataReference candidate in candidates)
                {
                    DesignSetWrapper predicted;
                    // Reads each candidate's values as predicted by the response surface.
                    // TryGetDesignSet returning false fails the test.
                    Assert.True(project.Bind<PointDataObject>(candidate).TryGetDesignSet(OutputSource.ResponseSurface, out predicted));
                    areas.Add(Convert.ToDouble(predicted.DesignSet.GetParameterValue(area)));
                }
                // Equal only if the list is already ascending, which means the least predicted
                // area comes first.
                Assert.Equal(areas.OrderBy(a => a), areas);
                // The least possible area is 9 * 1.8 = 16.2, at both inputs' lower bounds. The
                // upper limit of 9.5 * 1.9 = 18.05 leaves room for a best candidate that stops
                // short of that corner.
                Assert.InRange(areas[0], 9 * 1.8, 9.5 * 1.9);
                DesignSetWrapper verified;
                // Only candidate 0 was verified, so it is the one expected to carry a design set
                // from simulation.
                Assert.True(project.Bind<PointDataObject>(candidates[0]).TryGetDesignSet(OutputSource.Simulation, out verified));
                Assert.True(verified.DesignSet.IsSolved);
                // Multiplies the verified inputs together, so two inputs of 9 and 1.8 give 16.2.
                // The result must match the solved AREA to 9 decimal places. Aggregate needs at
                // least one input.
                Assert.Equal(inputs.Select(i => Convert.ToDouble(verified.DesignSet.GetParameterValue(i))).Aggregate((a, b) => a * b),
                    Convert.ToDouble(verified.DesignSet.GetParameterValue(area)), 9);
                // A product of two inputs is a quadratic, so the surface's prediction is expected
                // to agree with the simulated area to 6 decimal places.
                Assert.Equal(areas[0], Convert.ToDouble(verified.DesignSet.GetParameterValue(area)), 6);
            }
            finally
            {
                File.Delete(input);
                // ClearManagers is private and static, so it is reached through reflection and
                // invoked with no instance and no arguments.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                // Refills the cleared dictionary from the copy, so anything the run added or
                // changed in the defaults is undone.
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        /// <summary>
        /// Unlike the first test, the objective here is set by journal lines. The optimization is
        /// then updated a second time after its method changes, which checks that the ranking holds
        /// on the rebuilt candidates.
        /// </summary>
        [Fact]
        public void AfterASecondUpdateTheCandidatesStillComeBestFirst()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                StringWriter output = new StringWriter();
                var runner = HostRun.Start(output);
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                    "Schematic.CreateSystemFromTemplate Template=\"Goal-Driven Optimization\" -> gdo",
                });
                var project = runner.Session.Project;
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // Creates the criterion on P3 from the journal and minimises it. After a first
                // update, switching MethodName to MELMEDEX_MOGA and updating again makes the
                // engine produce its candidates anew.
                failed += runner.Run(new[]
                {
                    "Schematic.GetComponent System=$gdo Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$gdo Name=\"Response Surface\" -> rs",
                    "Schematic.UpdateComponent Component=$rs",
                    "Schematic.GetContainer System=$gdo ComponentName=Optimization -> oc",
                    "Parameters.GetModel Container=$oc -> om",
                    "Parameters.GetDXParameter Model=$om Name=P3 -> area",
                    "Parameters.CreateOptimizationCriterion Parameter=$area -> objective",
                    "SetEntityProperty Entity=$objective PropertyName=ObjectiveType Value=Minimize",
                    "Schematic.GetComponent System=$gdo Name=Optimization -> o",
                    "Schematic.UpdateComponent Component=$o",
                    "SetEntityProperty Entity=$om PropertyName=MethodName Value=MELMEDEX_MOGA",
                    "Schematic.UpdateComponent Component=$o",
                });

                // The second update (another method) makes its candidates again; they come back the least area first, as
                // the engine ranks them.
                Assert.True(failed == 0, output.ToString());
                DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXOptimizationCellTemplate_GDO").Single(), "OptimizationModel").Single();
                // The journal named the criterion after its parameter, P3, and binding it gives
                // the engine ID under which AREA is stored in design sets.
                string area = project.Bind<OptimizationCriterionDataObject>(project.GetDataReferencesByType(modelReference.Container, "OptimizationCriterion")
                    .Single(c => c.Name == "P3")).AdaptedObject.Parameter.ID;
                List<double> areas = new List<double>();
                foreach (DataReference candidate in GetCandidatePointsQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, modelReference))
                {
                    DesignSetWrapper predicted;
                    Assert.True(project.Bind<PointDataObject>(candidate).TryGetDesignSet(OutputSource.ResponseSurface, out predicted));
                    areas.Add(Convert.ToDouble(predicted.DesignSet.GetParameterValue(area)));
                }
                // Three candidates are expected after the second update as after the first, and
                // they must still come least area first.
                Assert.Equal(3, areas.Count);
                Assert.Equal(areas.OrderBy(a => a), areas);
            }
            finally
            {
                File.Delete(input);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
