/*
 * Each test builds the same updated Response Surface system through the shared Run helper and
 * appends its own journal lines. It then checks files written to or read from a fresh temporary
 * folder, or the DOE's design sets and parametric context in the project. NewFolder makes that
 * folder, and each test deletes it recursively in a finally block, which also removes the MAPDL
 * input that Run writes there. Run resets the static managers, parameter helper and preference
 * defaults before it returns, so every assertion reads the project after that cleanup. The test
 * that expects a user message redirects Console.Out around Run and restores it in its own finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
    /// <summary>Parametric tables, CSV export and import, response surface export: on a Response
    /// Surface system whose DOE and response surface are updated, AREA = LENGTH*WIDTH.</summary>
    public class TableAndExportTests
    {
        [Fact]
        public void AResponsePointsTableIsWrittenAsCsvAndReadBackAsAVerificationPoint()
        {
            // Each test gets its own folder, which is deleted with its contents in the finally
            // block.
            string folder = NewFolder();
            try
            {
                string csv = Path.Combine(folder, "points.csv");
                StringWriter output = new StringWriter();
                // The export writes the response points table $rpt from Run to CSV, the import
                // reads that file back into the same model as verification points, and the last
                // line echoes the verification table's row count into the output.
                int failed = Run(output, folder, out var project,
                    "Parameters.ExportData Data=$rpt FileName=\"" + csv + "\"",
                    "Parameters.ImportDataFromFile Model=$rsm FileName=\"" + csv + "\" PointType=VerificationPoint",
                    "Parameters.GetParametricTable Model=$rsm Name=VerificationPoints -> vpt",
                    "GetEntityProperty Entity=$vpt PropertyName=DimRow");

                // The response point's row is written under a header of the parameters' ids (the host names them P1,
                // P2, ... in the order they are made: LENGTH, WIDTH, AREA), inputs then outputs, AREA the fit's value
                // (20 at LENGTH 10, WIDTH 2); read back, it is the response surface's one verification point.
                Assert.True(failed == 0, output.ToString());
                // Lines starting with '#' are dropped, so the header is checked as the first
                // remaining line.
                string[] lines = File.ReadAllLines(csv).Where(l => !l.StartsWith("#")).ToArray();
                Assert.Equal("Name,P1,P2,P3", lines[0]);
                string[] values = lines[1].Split(',');
                // The Name column is skipped, and the values are parsed with the invariant culture
                // and rounded to nine decimals, so a fitted 19.9999999999 compares as 20.
                Assert.Equal(new[] { 10.0, 2.0, 20.0 }, values.Skip(1).Select(v => System.Math.Round(double.Parse(v, CultureInfo.InvariantCulture), 9)));
                // The echo is matched as the command, a new line and the indented value, so a
                // single verification point means DimRow is 1.
                Assert.Contains("GetEntityProperty Entity=$vpt PropertyName=DimRow" + Environment.NewLine + "  Value = 1", output.ToString());
            }
            finally
            {
                // Deletes the folder and everything in it, including the input file that Run
                // wrote.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AFittedResponseSurfaceIsExportedAsADxromFile()
        {
            string folder = NewFolder();
            try
            {
                StringWriter output = new StringWriter();
                // The fitted model $rsm from Run is exported in DXROM format into the test's
                // folder.
                int failed = Run(output, folder, out var project,
                    "Parameters.ExportResponseSurface Model=$rsm FilePath=\"" + Path.Combine(folder, "rs.dxrom") + "\" FileFormat=DXROM");

                // The DXROM file holds each output's polynomial: AREA's constant term is its value at the middle of the
                // inputs' ranges (10 x 2). (The FMU: FmuExportTests.)
                Assert.True(failed == 0, output.ToString());
                // AREA's row is the line whose first tab-separated field is P3; Single throws if
                // there is none or more than one.
                string area = File.ReadAllLines(Path.Combine(folder, "rs.dxrom")).Single(l => l.StartsWith("P3\t"));
                // The third field (index 2) is read as the constant term and must equal 10 × 2 =
                // 20 to nine decimals.
                Assert.Equal(20.0, double.Parse(area.Split('\t')[2], CultureInfo.InvariantCulture), 9);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ACsvFileIsReadIntoTheDesignOfExperimentsAsASolvedDesignPoint()
        {
            string folder = NewFolder();
            try
            {
                string csv = Path.Combine(folder, "points.csv");
                // The file has a comment line, the id header and one point whose output, 22.05, is
                // exactly 10.5 × 2.1.
                File.WriteAllText(csv, "# Design points\nName,P1,P2,P3\nDP,10.5,2.1,22.05\n");
                StringWriter output = new StringWriter();
                // The DOE container and its model are fetched by name, and the file is imported
                // into that model as design points.
                int failed = Run(output, folder, out var project,
                    "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                    "Parameters.GetModel Container=$doec -> doem",
                    "Parameters.ImportDataFromFile Model=$doem FileName=\"" + csv + "\" PointType=DesignPoint");

                // The line's inputs and output (by the parameters' ids) are one more design point of the DOE, solved
                // with the output the file gives.
                Assert.True(failed == 0, output.ToString());
                // Single requires exactly one DOE cell in the project and exactly one DOEModel on
                // it.
                Melmedex.Core.DataModel.DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXDOECellTemplate").Single(), "DOEModel").Single();
                var model = project.Bind<Melmedex.DesignXplorer.DataModel.DOEModelDataObject>(modelReference).AdaptedObject;
                // ParameterSet is indexed, so its entries are copied into a list by position.
                var parameters = Enumerable.Range(0, model.ParameterSet.Count).Select(i => model.ParameterSet[i]).ToList();
                // The design sets come from the design set manager of the model's context, and the
                // returned list is read by index.
                var sets = (Melviren.ComponentSystem.IListCpp)((Melmedex.DesignXplorer.SessionManager.IDXContext)model.Context).DesignSetManager.get_DesignSets(model, null, 0xFF);
                // The imported set is the one whose LENGTH value is 10.5, found through the
                // parameter whose caption ends with LENGTH.
                var imported = Enumerable.Range(0, sets.Count).Select(i => (Melmedex.DesignXplorer.Utils.IDesignSet)sets[i])
                    .Single(d => Convert.ToDouble(d.GetParameterValue(parameters.Single(p => p.Caption.EndsWith("LENGTH")).ID)) == 10.5);
                // The nine points from the DOE update plus the imported one make ten.
                Assert.Equal(10, sets.Count);
                // The imported point counts as solved, and the next check shows that AREA holds
                // the 22.05 taken from the file.
                Assert.True(imported.IsSolved);
                Assert.Equal(22.05, Convert.ToDouble(imported.GetParameterValue(parameters.Single(p => p.Caption.EndsWith("AREA")).ID)), 9);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ACsvLineWithoutAllItsInputsIsReportedAndNoPointIsRead()
        {
            string folder = NewFolder();
            try
            {
                string csv = Path.Combine(folder, "points.csv");
                // The data line stops after P1, so P2 and P3 have no value.
                File.WriteAllText(csv, "Name,P1,P2,P3\nDP,10.5\n");
                StringWriter output = new StringWriter(), messages = new StringWriter();
                // The import's line error is written to the console, so Console.Out is swapped for
                // a writer that the test can read.
                TextWriter console = Console.Out;
                Console.SetOut(messages);
                // These are declared outside the try so they stay assigned for the checks that
                // follow it.
                int failed;
                Melmedex.Core.DataModel.ProjectSystem.Project project;
                try
                {
                    failed = Run(output, folder, out project,
                        "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                        "Parameters.GetModel Container=$doec -> doem",
                        "Parameters.ImportDataFromFile Model=$doem FileName=\"" + csv + "\" PointType=DesignPoint");
                }
                finally
                {
                    // Console.Out is restored even when Run throws, so later tests write to the
                    // real console.
                    Console.SetOut(console);
                }

                // The line gives LENGTH (P1) but not WIDTH (P2): the file is refused with the line's error (a message
                // for the user), the DOE keeps its nine points.
                Assert.True(failed == 0, output.ToString());
                Assert.Contains("line 2: value is not specified for the parameter P2.", messages.ToString());
                Melmedex.Core.DataModel.DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXDOECellTemplate").Single(), "DOEModel").Single();
                var model = project.Bind<Melmedex.DesignXplorer.DataModel.DOEModelDataObject>(modelReference).AdaptedObject;
                var sets = (Melviren.ComponentSystem.IListCpp)((Melmedex.DesignXplorer.SessionManager.IDXContext)model.Context).DesignSetManager.get_DesignSets(model, null, 0xFF);
                // Nine sets remain: the refused file adds no point, not even one with only LENGTH.
                Assert.Equal(9, sets.Count);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AResponseChartIsWrittenAsCsvThroughItsModelAsItIsOnItsOwn()
        {
            string folder = NewFolder();
            try
            {
                // Two files: the chart's own export and the model's export that names the chart.
                string own = Path.Combine(folder, "chart.csv"), model = Path.Combine(folder, "model.csv");
                StringWriter output = new StringWriter();
                // The response chart is made for the response point $rp from Run and is updated
                // before either export writes it.
                int failed = Run(output, folder, out var project,
                    "Parameters.CreateChart Model=$rsm ChartType=eChartResponse ResponsePoint=$rp -> chart",
                    "Parameters.UpdateChart Chart=$chart",
                    "Parameters.ExportData Data=$chart FileName=\"" + own + "\"",
                    "Parameters.ExportModelData Model=$rsm Entities=[$chart] FileName=\"" + model + "\"");

                // The model's export of the chart holds the chart's rows, as the chart's own export does.
                Assert.True(failed == 0, output.ToString());
                // Comment lines are dropped from both files, and the chart's rows must not be
                // empty, so the equality below cannot pass on two empty files.
                string[] rows = File.ReadAllLines(own).Where(l => !l.StartsWith("#")).ToArray();
                Assert.NotEmpty(rows);
                Assert.Equal(rows, File.ReadAllLines(model).Where(l => !l.StartsWith("#")).ToArray());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ApprovingTheGeneratedDataStampsTheApprovalAndKeepsTheCellUpToDate()
        {
            string folder = NewFolder();
            try
            {
                StringWriter output = new StringWriter();
                // The approval is given on the DOE container after Run's update, and then the cell
                // state is echoed into the output.
                int failed = Run(output, folder, out var project,
                    "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                    "Parameters.ApproveGeneratedData Container=$doec",
                    "Parameters.GetCellState Container=$doec");

                // The parametric context takes the approval's time stamp (its design points made before it count as
                // approved); the updated cell stays up to date.
                Assert.True(failed == 0, output.ToString());
                // The DOE cell's single ParametricContext holds the approval's time stamp.
                var context = project.GetDataReferencesByType(TemplateCells.Of(project, "DXDOECellTemplate").Single(), "ParametricContext").Single();
                // The stamp is converted to a long and must be above zero.
                Assert.True(Convert.ToInt64(project.GetProperty(context, "ApprovedGeneratedDataTimeStamp")) > 0);
                // GetCellState's echo must show the state UpToDate.
                Assert.Contains("State = UpToDate", output.ToString());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Runs the lines after an updated Response Surface system ($rs, $rsm its model, $rp a response point, $rpt the
        /// response points table), its files in the folder; gives the number of failed lines and the project.</summary>
        internal static int Run(StringWriter output, string folder, out Melmedex.Core.DataModel.ProjectSystem.Project project, params string[] lines)
        {
            // The preference defaults are copied before the host starts, so the finally block can
            // restore them.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            // The input is written into the caller's folder, so deleting that folder also removes
            // it.
            string input = Path.Combine(folder, "beam.inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                var runner = HostRun.Start(output);
                // project is set right after the host starts and before any line runs, so the
                // caller receives it even when lines fail.
                project = runner.Session.Project;
                // The first batch publishes the three parameters and makes the Response Surface
                // system $rs.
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
                // AREA's expression is set to LENGTH*WIDTH after the system exists and before the
                // DOE is updated; Single throws unless exactly one parameter has the Description
                // AREA.
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // The second batch updates the DOE and the response surface and binds $rsm, $rp
                // and $rpt. It then runs the caller's lines in the same session so they can use
                // these names, and the failures of both batches are added together.
                return failed + runner.Run(new[]
                {
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                    "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                    "Parameters.GetModel Container=$rscc -> rsm",
                    "Parameters.CreateResponsePoint Model=$rsm -> rp",
                    "Parameters.GetParametricTable Model=$rsm Name=ResponsePoints -> rpt",
                }.Concat(lines));
            }
            finally
            {
                // This cleanup runs before the count is returned, so callers inspect the project
                // only after the managers, the parameter helper and the defaults have been reset.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        /// <summary>
        /// Makes a new folder in the temp directory, named "dx-" plus a Guid, so each test gets its
        /// own; callers delete it recursively.
        /// </summary>
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dx-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
