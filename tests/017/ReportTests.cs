/*
 * Runs the host's journal commands end to end and checks the reports made for a Response Surface
 * system whose output AREA is LENGTH*WIDTH. Each test makes its own temporary folder, passes its
 * command lines to Run, then asserts on the captured console text or on the HTML file written
 * under that folder, and deletes the folder in finally. Run first builds the shared setup: it
 * writes an input file, publishes its three parameters, creates the system bound to $rs, sets
 * AREA's expression and updates the DOE. Only then does it run the test's lines, which can
 * therefore use $rs and an updated DOE.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    /// <summary>Reports on a Response Surface system whose DOE is updated (AREA = LENGTH*WIDTH).</summary>
    public class ReportTests
    {
        /// <summary>
        /// Fits the response surface and prints the advanced goodness-of-fit report for P3 (AREA)
        /// as plain text. As a check of the expected terms, the corner z1 = z2 = 1 gives 20 + 2 + 2
        /// + 0.2 = 24.2 = 11 * 2.2.
        /// </summary>
        [Fact]
        public void TheAdvancedGoodnessOfFitReportGivesTheFitsTermsAndMeasures()
        {
            string folder = NewFolder();
            try
            {
                StringWriter output = new StringWriter();
                // failed counts the failed lines of both Run batches, the setup lines and this
                // test's lines. The captured output is the assertion message, so a failure shows
                // the journal.
                int failed = Run(output, folder,
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                    "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                    "Parameters.GetModel Container=$rscc -> rsm",
                    "Parameters.CreateGoodnessOfFit Model=$rsm -> gof",
                    "Parameters.GetDXParameter Model=$rsm Name=P3 -> area",
                    "Parameters.CreateAdvancedGoodnessofFitReport GoodnessOfFit=$gof Parameter=$area PlainTextFormat=true");

                // AREA = LENGTH*WIDTH on LENGTH 9..11 and WIDTH 1.8..2.2, the inputs scaled to -1..1: 20 + 2 z1 + 2 z2 +
                // 0.2 z1 z2, fitted exactly on the DOE's 9 points.
                Assert.True(failed == 0, output.ToString());
                string text = output.ToString();
                // The header line gives the fit's kind, the output and the number of learning
                // points, which is the DOE's 9.
                Assert.Contains("Report = Full second order polynomial of P3 on 9 points", text);
                // Each expected line is a tab-separated term and coefficient, with "1" as the
                // constant term. The report's line endings are normalised and each entry is
                // wrapped in newlines, so only a whole line matches: "P1\t2" is not satisfied by a
                // line such as "P1\t2.5".
                foreach (string line in new[] { "1\t20", "P1\t2", "P2\t2", "P1*P2\t0.2", "CoefficientOfDetermination\t1" })
                    Assert.Contains(Environment.NewLine + line + Environment.NewLine, text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine));
            }
            finally
            {
                // The recursive delete removes everything the test wrote under the folder: the
                // input file, the exported preference file and any report.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Run's failure count is not checked here. Only the icon files beside the report are
        /// asserted.
        /// </summary>
        [Fact]
        public void TheProjectReportRunsTheDesignOfExperimentsReportWhichCopiesTheStatusIcons()
        {
            string folder = NewFolder();
            try
            {
                // The report goes into a "report" subfolder of the test folder, and the images
                // folder is expected next to it as Report_images.
                string report = Path.Combine(folder, "report", "Report.html");
                StringWriter output = new StringWriter();
                Run(output, folder, "Reporting.GenerateReport FilePath=\"" + report + "\"");

                // The host's report hands itself to the DOE cell's report command, which copies the design point status
                // icons beside the report (its tables' cells name them).
                string images = Path.Combine(folder, "report", "Report_images");
                // Each of the three status icons must exist. The journal output is the failure
                // message.
                foreach (string icon in new[] { "updateFailed-UpdateRequired.png", "lightningYellow.png", "ApprovedStatusIcon.png" })
                    Assert.True(File.Exists(Path.Combine(images, icon)), output.ToString());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Saves and reopens the project before generating the report, so the report reads the
        /// state loaded from the file and not the live session's.
        /// </summary>
        [Fact]
        public void AnOpenedProjectsReportRunsTheDesignOfExperimentsReportOnItsDesignPointsTable()
        {
            string folder = NewFolder();
            try
            {
                StringWriter output = new StringWriter();
                string project = Path.Combine(folder, "dx.wbpj"), report = Path.Combine(folder, "report", "Report.html");
                // The response surface is updated before the save, so the saved file holds a
                // solved DOE and response surface. The Direct Optimization system is added after
                // that update and is never updated itself.
                int failed = Run(output, folder,
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                    "Schematic.CreateSystemFromTemplate Template=\"Direct Optimization\"",
                    "Project.Save FilePath=\"" + project + "\" Overwrite=true",
                    "Project.Open FilePath=\"" + project + "\"",
                    "Reporting.GenerateReport FilePath=\"" + report + "\"");

                // The opened DOE's design points table is the engine's saved one (resumed with its session), and the open
                // sets the cells' tables up again (their columns): the report writes its matrix of experiments with its
                // columns, the response surface's min-max tables, and runs to its end past a Direct Optimization never
                // updated (a model not solved is not reported).
                Assert.True(failed == 0, output.ToString());
                // The HTML is read whole, and the asserts look for section titles and a column
                // header in it.
                string written = File.ReadAllText(report);
                // The matrix title names the system it came from.
                Assert.Contains("Matrix of Experiments (Response Surface system)", written);
                // Column headers join the parameter ID and its name, here P1 and LENGTH.
                Assert.Contains("P1 - LENGTH", written);
                Assert.Contains("Output Parameter Minimums", written);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Builds a Goal-Driven Optimization system in the same project and checks how a
        /// lower-bound constraint is worded in the report.
        /// </summary>
        [Fact]
        public void TheOptimizationReportShowsALowerBoundConstraintAsGreaterThan()
        {
            string folder = NewFolder();
            try
            {
                string report = Path.Combine(folder, "report", "Report.html");
                StringWriter output = new StringWriter();
                // The optimization system's own DOE and response surface are updated first. Then a
                // criterion on P1 is created in the optimization model and given its type and
                // first value, and only after that is the optimization cell updated and the report
                // generated.
                int failed = Run(output, folder,
                    "Schematic.CreateSystemFromTemplate Template=\"Goal-Driven Optimization\" -> gdo",
                    "Schematic.GetComponent System=$gdo Name=\"Design of Experiments\" -> gdodoe",
                    "Schematic.UpdateComponent Component=$gdodoe",
                    "Schematic.GetComponent System=$gdo Name=\"Response Surface\" -> gdors",
                    "Schematic.UpdateComponent Component=$gdors",
                    "Schematic.GetContainer System=$gdo ComponentName=Optimization -> oc",
                    "Parameters.GetModel Container=$oc -> om",
                    "Parameters.GetDXParameter Model=$om Name=P1 -> length",
                    "Parameters.CreateOptimizationCriterion Parameter=$length -> constraint",
                    "SetEntityProperty Entity=$constraint PropertyName=ConstraintType Value=GreaterThan",
                    "SetEntityProperty Entity=$constraint PropertyName=ConstraintFirstValue Value=10.5",
                    "Schematic.GetComponent System=$gdo Name=Optimization -> o",
                    "Schematic.UpdateComponent Component=$o",
                    "Reporting.GenerateReport FilePath=\"" + report + "\"");

                // LENGTH kept at 10.5 or more (a lower bound): the optimization's criteria table says so.
                Assert.True(failed == 0, output.ToString());
                // GreaterThan with ConstraintFirstValue 10.5 must show as "Greater than 10.5".
                Assert.Contains("Greater than 10.5", File.ReadAllText(report));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Runs the lines after an updated DOE of a Response Surface system ($rs) on LENGTH and WIDTH, AREA =
        /// LENGTH*WIDTH, its files in the folder; gives the number of failed lines.</summary>
        private static int Run(StringWriter output, string folder, params string[] lines)
        {
            // A copy of the typed preference defaults is taken before anything runs, so finally
            // can put them back.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(folder, "beam.inp");
            // LENGTH 10 and WIDTH 2 give AREA 20, which is the fit's constant term checked by the
            // first test.
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                // The host writes its journal echo and results to output, which the tests read and
                // use as failure messages.
                var runner = HostRun.Start(output);
                var project = runner.Session.Project;
                // The first batch exports the preference file into the folder, adds the input file
                // to a setup container, publishes LENGTH and WIDTH, publishes AREA as a direct
                // output, and creates the Response Surface system as $rs.
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + folder + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                });
                // AREA's parameter entity is found by its description, and its expression is set
                // in the data model before the DOE update, so the DOE's points compute AREA from
                // it. Single throws unless exactly one parameter matches.
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // The second batch runs on the same runner, so $rs from the first batch still
                // resolves. The DOE update is placed before the caller's lines.
                return failed + runner.Run(new[]
                {
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                }.Concat(lines));
            }
            finally
            {
                // Reflection calls the add-in's non-public static ClearManagers with no arguments,
                // so the next test does not start with managers left over from this run.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                // Clearing and then refilling from the copy removes keys added during the run as
                // well as restoring changed values.
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        private static string NewFolder()
        {
            // A GUID in the folder name keeps each test's files apart from other runs.
            string folder = Path.Combine(Path.GetTempPath(), "dx-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
