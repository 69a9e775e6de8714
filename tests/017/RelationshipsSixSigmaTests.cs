/*
 * Checks three features on a model with LENGTH and WIDTH as inputs and AREA as an output. The
 * first is a parameter relationship that filters a direct optimization's samples, the second is
 * snapping a criterion's starting value to its grid, and the third is a project report that sums
 * up a DOE and a correlation matrix. Each test hands its own journal lines and a check to the
 * private Run. Run publishes the parameters first, runs the lines, fails on any failed line, and
 * undoes its changes to shared static state afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Host;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class RelationshipsSixSigmaTests
    {
        [Fact]
        public void ADirectOptimizationsSamplesKeepItsEnabledParameterRelationship()
        {
            // P1 <= P2*5 bounds LENGTH by five times WIDTH. Because 5 * WIDTH runs from 9 to 11,
            // the same span as LENGTH, the constraint cuts the input space roughly along its
            // diagonal.
            Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Direct Optimization\" -> dop",
                "Schematic.GetContainer System=$dop ComponentName=Optimization -> oc",
                "Parameters.GetModel Container=$oc -> om",
                "Parameters.CreateParameterRelationship Model=$om LeftExpression=P1 RightExpression=\"P2*5\" Type=LessThanOrEqualTo",
                "Parameters.GetDXParameter Model=$om Name=P3 -> area",
                "Parameters.CreateOptimizationCriterion Parameter=$area -> objective",
                "SetEntityProperty Entity=$objective PropertyName=ObjectiveType Value=Minimize",
                "Schematic.GetComponent System=$dop Name=Optimization -> o",
                "Schematic.UpdateComponent Component=$o",
            }, runner =>
            {
                // LENGTH (P1, 9 to 11) and WIDTH (P2, 1.8 to 2.2): the samples placed in the inputs' ranges are those where
                // LENGTH <= 5 * WIDTH, which the relationship's evaluator (017's) kept out of the screening's samples.
                var project = runner.Session.Project;
                // Finds the engine's model through the single direct optimization cell.
                DataReference model = project.GetDataReferencesByType(TemplateCells.Of(project, "DXDirectOptimizationCellTemplate").Single(), "OptimizationModel").Single();
                var engine = project.Bind<ModelDataObject>(model).AdaptedObject;
                // Maps each parameter's immutableID (P1, P2, P3) to its engine ID, because design
                // sets are read by engine ID while the relationship names P1 and P2. ToDictionary
                // throws if two parameters share an immutableID.
                var inputs = Enumerable.Range(0, engine.ParameterSet.Count).Select(i => engine.ParameterSet[i])
                    .ToDictionary(p => UnmanagedParameterHelper.GetStringAttributeByName(p, "immutableID", "immutableID"), p => p.ID);
                // The engine's ID_DesignPoints setting is a native list, so it is read by index
                // and cast to IDesignSet.
                var list = (Melviren.ComponentSystem.IListCpp)engine.get_Setting("ID_DesignPoints");
                var points = Enumerable.Range(0, list.Count).Select(i => (Melmedex.DesignXplorer.Utils.IDesignSet)list[i]).ToList();
                int asked = Convert.ToInt32(engine.get_Setting("ID_NumberOfSamplesScreening"));
                // At least one sample must be kept and at least one dropped compared with the
                // requested screening count, so the relationship both applied and left feasible
                // points.
                Assert.InRange(points.Count, 1, asked - 1);
                // For example, LENGTH 9.5 with WIDTH 2 passes because 9.5 <= 10, while LENGTH 10
                // with WIDTH 1.9 would fail because 10 > 9.5.
                Assert.All(points, p => Assert.True(Convert.ToDouble(p.GetParameterValue(inputs["P1"])) <= 5 * Convert.ToDouble(p.GetParameterValue(inputs["P2"]))));
            });
        }

        [Fact]
        public void AnOffGridStartingValueIsSnappedToTheCriterionsGrid()
        {
            // No update is run here. Setting the property alone stores the snapped value.
            Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Direct Optimization\" -> dop",
                "Schematic.GetContainer System=$dop ComponentName=Optimization -> oc",
                "Parameters.GetModel Container=$oc -> om",
                "Parameters.GetDXParameter Model=$om Name=P1 -> length",
                "Parameters.CreateOptimizationCriterion Parameter=$length -> c",
                "SetEntityProperty Entity=$c PropertyName=AllowedValues Value=SnapToGrid",
                "SetEntityProperty Entity=$c PropertyName=GridInterval Value=0.5",
                "SetEntityProperty Entity=$c PropertyName=StartingValue Value=10.3",
            }, runner =>
            {
                // LENGTH (P1, 9 to 11) on a grid of 0.5: the starting value 10.3 is stored snapped, as 10.5.
                var project = runner.Session.Project;
                // The criterion is named after its parameter, P1, which picks it out of the cell's
                // criteria.
                DataReference criterion = project.GetDataReferencesByType(TemplateCells.Of(project, "DXDirectOptimizationCellTemplate").Single(), "OptimizationCriterion").Single(c => c.Name == "P1");
                // With grid points at 9, 9.5, 10, 10.5 and 11, the value 10.3 lies 0.2 from 10.5
                // and 0.3 from 10, so it snaps to 10.5. The comparison allows 9 decimal places.
                Assert.Equal(10.5, Convert.ToDouble(project.GetProperty(criterion, "StartingValue")), 9);
            });
        }

        [Fact]
        public void TheProjectReportWritesTheDesignOfExperimentsAndCorrelationReports()
        {
            // A folder with a GUID in its name holds the report, so the recursive delete in
            // finally removes only this test's files.
            string folder = Path.Combine(Path.GetTempPath(), "dx-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            try
            {
                string report = Path.Combine(folder, "Report.html");
                // The DOE is updated before the report is generated so that its 9 points are
                // solved. The correlation component is updated for the same reason.
                Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.CreateSystemFromTemplate Template=\"Correlation Matrix\" -> corr",
                    "Schematic.GetComponent System=$corr Name=\"Parameters Correlation\" -> c",
                    "Schematic.UpdateComponent Component=$c",
                    "Reporting.GenerateReport FilePath=\"" + report + "\"",
                }, runner =>
                {
                    // The DOE's matrix of experiments (its 9 central composite points, solved) and the correlation's
                    // 100 samples are summed up and linked to their design points tables in the appendices, with the
                    // correlation matrix's.
                    string text = File.ReadAllText(report);
                    // Nine points is the central composite count for two inputs: one centre, four
                    // axial and four corner points.
                    Assert.Contains("All of the 9 points are up-to-date.", text);
                    Assert.Contains("The full Matrix of Experiments is provided in the Appendices.", text);
                    // The 100 refers to the correlation's samples, reported separately from the
                    // DOE's 9.
                    Assert.Contains("All of the 100 points are up-to-date.", text);
                    Assert.Contains("Design Points of Correlation", text);
                    Assert.Contains("Correlation Matrix", text);
                });
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Runs the lines after LENGTH and WIDTH of an input file are published as inputs and AREA as an output
        /// (AREA = LENGTH*WIDTH), then checks what they did; no line may fail.</summary>
        private static void Run(string[] lines, Action<JournalRunner> check)
        {
            // Copies the shared preference defaults so the finally block can restore them after
            // GenerateDXPreferenceFile and the test's lines have run.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                StringWriter output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                });
                // Sets AREA's expression on the host's parameter entity before the test's lines
                // run, so every later design point computes AREA from LENGTH and WIDTH.
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(runner.Session.Project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // Added to the setup's failure count, so a failure in either batch fails the
                // assertion below and shows the full output.
                failed += runner.Run(lines);
                Assert.True(failed == 0, output.ToString());
                // The check runs only after every line has succeeded, so it can assume the updates
                // took place.
                check(runner);
            }
            finally
            {
                File.Delete(input);
                // Resets the static managers through reflection, because ClearManagers is private,
                // even when a line or the check failed.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                // Puts back each entry copied before the run, after clearing whatever the run left
                // in the defaults.
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
