/*
 * Drives the host through journal commands to build a Goal-Driven Optimization on three parameters
 * published from a temporary input file, then reads the project's data objects back to check what
 * the commands made. Each test runs its command batches on one runner, so variables such as $gdo
 * or $om carry from batch to batch, and it checks the failure count that Run returns together with
 * the runner's output. The first test sets an objective and a constraint and checks the
 * optimization's candidates against them, for the default method and for five more. The second
 * makes a parameter relationship, copies it and deletes the copy. Both tests put the static
 * preference defaults and managers back in finally.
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
    public class CriteriaFromJournalTests
    {
        [Fact]
        public void AnObjectiveAndAConstraintSetFromTheJournalAreRespectedByTheOptimizationsCandidates()
        {
            // Snapshot of the shared static preference defaults, taken before any command can
            // change them; the finally block restores the defaults from it.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            // A fresh GUID name keeps runs from sharing a file; the three lines give LENGTH 10 and
            // WIDTH 2 as inputs and AREA as their product, 20.
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                StringWriter output = new StringWriter();
                var runner = HostRun.Start(output);
                // Run returns how many commands failed; this count is added to the second batch's
                // and checked only after both batches, with the runner's output as the failure
                // message.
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
                // Set between the batches because the AREA entity exists only after the publish
                // commands, and it must hold its expression before the DOE update calculates
                // points; Single fails if no parameter, or more than one, has that description.
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // Same runner, so $gdo from the first batch still resolves; the DOE is updated
                // first, then the response surface, then the optimization, whose candidates below
                // are read from the response surface's predictions.
                failed += runner.Run(new[]
                {
                    "Schematic.GetComponent System=$gdo Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$gdo Name=\"Response Surface\" -> rs",
                    "Schematic.UpdateComponent Component=$rs",
                    "Schematic.GetContainer System=$gdo ComponentName=Optimization -> oc",
                    "Parameters.GetModel Container=$oc -> om",
                    // AREA (P3) minimized, LENGTH (P1) at least 10.5 (its range is 9 to 11).
                    "Parameters.GetDXParameter Model=$om Name=P3 -> area",
                    "Parameters.CreateOptimizationCriterion Parameter=$area -> objective",
                    "SetEntityProperty Entity=$objective PropertyName=ObjectiveType Value=Minimize",
                    "Parameters.GetDXParameter Model=$om Name=P1 -> length",
                    "Parameters.CreateOptimizationCriterion Parameter=$length -> constraint",
                    "SetEntityProperty Entity=$constraint PropertyName=ConstraintType Value=GreaterThan",
                    "SetEntityProperty Entity=$constraint PropertyName=ConstraintFirstValue Value=10.5",
                    "Schematic.GetComponent System=$gdo Name=Optimization -> o",
                    "Schematic.UpdateComponent Component=$o",
                });

                // The criteria are the ones 017 made for the parameters (named after them); the screening's candidates all
                // keep LENGTH at 10.5 or more, the least areas first, the best near 10.5 * 1.8 (WIDTH's lower bound).
                Assert.True(failed == 0, output.ToString());
                // Single on both lookups fails the test unless the project holds exactly one GDO
                // optimization cell with exactly one OptimizationModel; the criteria are looked up
                // in that model's container.
                DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXOptimizationCellTemplate_GDO").Single(), "OptimizationModel").Single();
                DataReference criterion = project.GetDataReferencesByType(modelReference.Container, "OptimizationCriterion").Single(c => c.Name == "P3");
                Assert.Equal(enumGoalType.Minimize, project.Bind<OptimizationCriterionDataObject>(criterion).ObjectiveType);
                // The query is invoked and waited on synchronously; the default method yields
                // exactly three candidates here.
                DataReferenceSet candidates = GetCandidatePointsQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, modelReference);
                Assert.Equal(3, candidates.Count);
                Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel model = project.Bind<ModelDataObject>(modelReference).AdaptedObject;
                var parameters = Enumerable.Range(0, model.ParameterSet.Count).Select(i => model.ParameterSet[i]).ToList();
                // The model has a single output, so Single picks AREA's ID; LENGTH's ID is taken
                // instead from the P1 criterion's parameter, and that lookup fails if the
                // criterion is missing.
                string area = parameters.Single(p => p.Access == Melmedex.DesignXplorer.ParameterManager.ParameterAccess.eOutput).ID;
                string length = project.Bind<OptimizationCriterionDataObject>(project.GetDataReferencesByType(modelReference.Container, "OptimizationCriterion")
                    .Single(c => c.Name == "P1")).AdaptedObject.Parameter.ID;
                List<double> areas = new List<double>();
                foreach (DataReference candidate in candidates)
                {
                    DesignSetWrapper predicted;
                    // Each candidate's values are read from the response surface's prediction, and
                    // the assert requires that prediction to exist.
                    Assert.True(project.Bind<PointDataObject>(candidate).TryGetDesignSet(OutputSource.ResponseSurface, out predicted));
                    // 10.5 is the constraint's first value from the journal; a candidate at
                    // exactly 10.5 still passes.
                    Assert.True(Convert.ToDouble(predicted.DesignSet.GetParameterValue(length)) >= 10.5);
                    areas.Add(Convert.ToDouble(predicted.DesignSet.GetParameterValue(area)));
                }
                // The candidates must come back in ascending order of predicted area, so the best
                // point for a minimized objective comes first.
                Assert.Equal(areas.OrderBy(a => a), areas);
                // With LENGTH at 10.5 or more and WIDTH's lower bound 1.8, the least area is 10.5
                // * 1.8 = 18.9; the upper end, 10.7 * 1.85 = 19.795, allows a best point a little
                // off those bounds.
                Assert.InRange(areas[0], 10.5 * 1.8, 10.7 * 1.85);

                // The model's other methods, chosen by their name from the journal: the model takes that method's object
                // and its update runs (the engine stand-in screens the samples whatever the method), no licence refused.
                foreach (string method in new[] { "MOGA", "NLPQL", "MISQP", "ASO", "AMO" })
                {
                    // failed is reassigned rather than summed, so each method is judged only on
                    // its own two commands.
                    failed = runner.Run(new[]
                    {
                        "SetEntityProperty Entity=$om PropertyName=MethodName Value=MELMEDEX_" + method,
                        "Schematic.UpdateComponent Component=$o",
                    });
                    Assert.True(failed == 0, method + ": " + output);
                    // The model's method type, with "Optimization" removed and upper-cased, must
                    // equal the chosen name; a type named NlpqlOptimization, for instance, would
                    // give NLPQL.
                    Assert.Equal(method, project.Bind<OptimizationModelDataObject>(modelReference).Method.Type.Replace("Optimization", "").ToUpperInvariant());
                    // The query runs again after each method's update; no count is asserted here,
                    // so the check applies to every candidate that comes back.
                    foreach (DataReference candidate in GetCandidatePointsQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, modelReference))
                    {
                        DesignSetWrapper predicted;
                        Assert.True(project.Bind<PointDataObject>(candidate).TryGetDesignSet(OutputSource.ResponseSurface, out predicted));
                        Assert.True(Convert.ToDouble(predicted.DesignSet.GetParameterValue(length)) >= 10.5, method);
                    }
                }
            }
            finally
            {
                File.Delete(input);
                // ClearManagers is non-public, so it is found by reflection and invoked as a
                // static method with no arguments.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                // Clearing before copying back also removes keys that were added during the test,
                // not only values that were changed.
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        [Fact]
        public void AParameterRelationshipIsMadeDuplicatedAndDeletedFromTheJournal()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                StringWriter output = new StringWriter();
                var runner = HostRun.Start(output);
                // The relationship is created on the model and duplicated, and only the copy is
                // deleted; [$copy] is the list of relationships to remove.
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "Schematic.CreateSystemFromTemplate Template=\"Goal-Driven Optimization\" -> gdo",
                    "Schematic.GetContainer System=$gdo ComponentName=Optimization -> oc",
                    "Parameters.GetModel Container=$oc -> om",
                    "Parameters.CreateParameterRelationship Model=$om LeftExpression=P1 RightExpression=\"P2*5\" Type=LessThanOrEqualTo -> relationship",
                    "Parameters.DuplicateParameterRelationship ParameterRelationship=$relationship -> copy",
                    "Parameters.DeleteParameterRelationships Model=$om ParameterRelationships=[$copy]",
                });

                // The relationship stands in the optimization's container, enabled, with its expressions and type; its copy
                // was made beside it and is gone.
                Assert.True(failed == 0, output.ToString());
                var project = runner.Session.Project;
                DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXOptimizationCellTemplate_GDO").Single(), "OptimizationModel").Single();
                // Single on the container's ParameterRelationship references requires exactly one:
                // two would mean the copy remained, and none would mean the original was removed
                // as well.
                ParameterRelationshipDataObject relationship = project.Bind<ParameterRelationshipDataObject>(
                    project.GetDataReferencesByType(modelReference.Container, "ParameterRelationship").Single());
                Assert.Equal("P1", relationship.LeftExpression);
                Assert.Equal("P2*5", relationship.RightExpression);
                Assert.Equal(Melmedex.DesignXplorer.API.Common.enumParameterRelationshipType.LessThanOrEqualTo, relationship.RelationshipType);
                Assert.True(relationship.Enabled);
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
