/*
 * Runs the Fluent GUI add-in's menu operations on a Fluent system built from the FLUENT template
 * through "gui" journal lines, then checks the setup, solution and mesher data objects, their
 * files, the solver transcript and the workspace. The constructor writes small case, data and
 * scheme files into a new temp folder, starts the host through FluentJobTests.Start, creates the
 * system and binds $fsetup and $fsolution. Setup(), Solution() and Cell() look the cells up again
 * on each call, taking the last container of a type. Where a menu needs a licence, tests set the
 * state directly or write residual history with FluentStandIn.Program.Iterate and then test the
 * menus that follow.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Common;
using Melmedex.Fluent.Data;
using Melmedex.Host;
using Melmedex.Tests.P047;
using Xunit;

namespace Melmedex.Tests.P048
{
    /// <summary>The Fluent GUI add-in's menu operations on a Fluent system, run as the host's menus run them.</summary>
    public class FluentGuiTests
    {
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each test instance works in its
        /// own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "p048-" + Guid.NewGuid().ToString("N"));

        public FluentGuiTests()
        {
            Directory.CreateDirectory(folder);
            // Each file holds a distinct line, so reading a copy back shows which source it came
            // from, for example "iterations 25\n" for pipe.dat.
            File.WriteAllText(Path.Combine(folder, "pipe.cas"), "case pipe\n");
            File.WriteAllText(Path.Combine(folder, "pipe.dat"), "iterations 25\n");
            File.WriteAllText(Path.Combine(folder, "pipe-2.dat"), "iterations 50\n");
            File.WriteAllText(Path.Combine(folder, "startup.scm"), "(display \"pipe\")\n");
            runner = FluentJobTests.Start(output);
            // ComponentName picks the setup and results cells of the new system.
            Assert.Equal(0, runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=FLUENT -> fluent",
                "Schematic.GetContainer System=$fluent ComponentName=FluentSetupCellTemplate -> fsetup",
                "Schematic.GetContainer System=$fluent ComponentName=FluentResultsCellTemplate -> fsolution",
            }));
        }

        /// <summary>
        /// The trailing underscore keeps the name apart from System.IO.File.
        /// </summary>
        private string File_(string name) { return Path.Combine(folder, name); }

        private DataContainerReference Cell(string type)
        {
            // Last() takes the final container of that type in the project's list.
            return runner.Session.Project.GetContainersByType(type).Last();
        }

        private SetupData Setup() { return Melmedex.Fluent.Commands.Utilities.GetFluentSetupObject(Cell(Melmedex.Fluent.Addin.SetupContainerType), runner.Session.CommandManager.RootContext); }

        private SolutionData Solution() { return Melmedex.Fluent.Commands.Utilities.GetFluentSolutionObject(Cell(Melmedex.Fluent.Addin.SolutionContainerType), runner.Session.CommandManager.RootContext); }

        [Fact]
        public void ImportsACaseWithItsDataAndTheSolutionsDataFromTheMenus()
        {
            // The container state is printed before the import and after the stop; the import of
            // case and data also brings pipe.dat, the file beside pipe.cas, into the setup.
            int failed = runner.Run(new[]
            {
                "Fluent.GetContainerState Container=$fsetup",
                "gui \"Import Fluent Case And Data\" select=$fsetup file=\"" + File_("pipe.cas") + "\"",
                "Fluent.GetExecutionStatus Container=$fsetup",
                "Fluent.Stop Container=$fsetup",
                "Fluent.GetContainerState Container=$fsetup",
                "gui \"Import Initial Data...\" select=$fsolution file=\"" + File_("pipe.dat") + "\"",
                "Fluent.SolutionHasInitialData Container=$fsolution",
            });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("ContainerState = Unfulfilled", output.ToString());
            Assert.Contains("ContainerState = UpToDate", output.ToString());
            // The menu opens the solver on the imported case once it is in.
            Assert.Contains("EditorOpen: True", output.ToString());
            Assert.Contains("HasInitialData = True", output.ToString());
            // The case and the data beside it were copied into the system's Fluent folder; the data is the solution's final data.
            Assert.EndsWith(Path.Combine("Fluent", "pipe.cas"), Setup().CaseFile);
            // The content proves that pipe.dat, not pipe-2.dat, became the final data.
            Assert.Equal("iterations 25\n", File.ReadAllText(Solution().FinalDataFile));
            // Initial data given, the solution is to be solved again.
            Assert.Equal(SolutionStatus.UpdateRequired, Solution().solutionStatus);
            // The initial data is copied into the same folder as the case.
            Assert.Equal(Path.GetDirectoryName(Setup().CaseFile), Path.GetDirectoryName(Solution().InitialDataFile));
        }

        [Fact]
        public void EditStartsTheSolverWithTheRegisteredSchemeFileAndCase()
        {
            // Import, scheme registration, edit, busy and status queries, stop and unregistration
            // run in this order, so the solver starts with both the case and the scheme.
            int failed = runner.Run(new[]
            {
                "gui \"Import Fluent Case\" select=$fsetup file=\"" + File_("pipe.cas") + "\"",
                "gui \"Register Startup Scheme File...\" select=$fsetup file=\"" + File_("startup.scm") + "\"",
                "gui \"Edit...\" select=$fsetup",
                "Fluent.CheckFluentBusy Container=$fsetup",
                "Fluent.GetExecutionStatus Container=$fsetup",
                "Fluent.Stop Container=$fsetup",
                "gui \"Unregister Startup Scheme File...\" select=$fsetup",
            });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("EditorOpen: True", output.ToString());
            // Unregistering leaves an empty string rather than null.
            Assert.Equal(string.Empty, Setup().SchemeFile);
            // The transcript beside the case shows both the scheme load and the case read;
            // Contains does not check their order.
            string transcript = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Setup().CaseFile), "Solution.trn"));
            Assert.Contains("(load \"", transcript);
            Assert.Contains("(read-case \"", transcript);
        }

        [Fact]
        public void ARunningSolverTakesItsSystemsIdAsTitleWhenTheSchematicIsDrawnAnew()
        {
            // The solver is left running; setup is read before a second system exists, so it
            // refers to the first system, which $fsetup still names.
            Assert.Equal(0, runner.Run(new[] { "gui \"Import Fluent Case\" select=$fsetup file=\"" + File_("pipe.cas") + "\"", "gui \"Edit...\" select=$fsetup" }));
            SetupData setup = Setup();
            // A system made: the schematic is drawn anew, its first system is A.
            int failed = runner.Run(new[] { "Schematic.CreateSystemFromTemplate Template=FLUENT", "Fluent.Stop Container=$fsetup" });
            Assert.True(failed == 0, output.ToString());
            string transcript = File.ReadAllText(Path.Combine(Path.GetDirectoryName(setup.CaseFile), "Solution.trn"));
            Assert.Contains("(cx-set-app-title \"A\")", transcript);
        }

        [Fact]
        public void RegistersAndUnregistersTheMeshersUpdateJournal()
        {
            File.WriteAllText(File_("mesh.jou"), "/mesh/auto-mesh\n");
            int failed = runner.Run(new[]
            {
                "Fluent.CreateTGrid Name=Mesh -> tgrid",
                "gui \"Register Update Journal File...\" select=$tgrid file=\"" + File_("mesh.jou") + "\"",
            });
            Assert.True(failed == 0, output.ToString());
            TGridData tgrid = Melmedex.Fluent.Commands.Utilities.GetFluentTGridObject(Cell(Melmedex.Fluent.Addin.TGridContainerType), runner.Session.CommandManager.RootContext);
            Assert.Equal("/mesh/auto-mesh\n", File.ReadAllText(tgrid.UpdateJournalFile));
            // Registered once, the entry is not offered again; unregistering empties it.
            Assert.Equal(1, runner.Run(new[] { "gui \"Register Update Journal File...\" select=$tgrid file=\"" + File_("mesh.jou") + "\"" }));
            Assert.Equal(0, runner.Run(new[] { "gui \"Unregister Update Journal File...\" select=$tgrid" }));
            Assert.Equal(string.Empty, tgrid.UpdateJournalFile);
        }

        [Fact]
        public void ContinueCalculationIsRefusedWithoutALicenceAndFinalDataIsKeptAndCleared()
        {
            int failed = runner.Run(new[]
            {
                "gui \"Import Fluent Case\" select=$fsetup file=\"" + File_("pipe.cas") + "\"",
                "gui \"Import Final Data...\" select=$fsolution file=\"" + File_("pipe.dat") + "\"",
                "gui \"Continue Calculation\" select=$fsolution",
            });
            // Only Continue Calculation fails, which makes the count 1.
            Assert.Equal(1, failed);
            Assert.Contains("Fluent could not iterate", output.ToString());
            Assert.EndsWith("pipe.dat", Solution().FinalDataFile);
            // The result is ignored; the stop only ends the solver before the next run.
            runner.Run(new[] { "Fluent.Stop Container=$fsetup" });

            // Behind the licence check (the menu offers final data only to a solution without any): solved data
            // imported again keeps the earlier as old data, which the menu clears.
            failed = runner.Run(new[]
            {
                "Fluent.ImportFinalData Container=$fsolution FilePath=\"" + File_("pipe-2.dat") + "\"",
                "gui ClearOldSolutin select=$fsolution answer=OK",
                "gui \"Copy Launcher Settings To Solution\" select=$fsetup",
                "Fluent.GetContainerState Container=$fsolution",
            });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("ContainerState = UpToDate", output.ToString());
            // Clearing empties the old-data list and deletes pipe.dat from the final data's
            // folder.
            Assert.Empty(Solution().OldSolutionFiles);
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(Solution().FinalDataFile), "pipe.dat")));
        }

        [Fact]
        public void AnInterruptedSolutionIsAcceptedAsUpToDateFromTheMenu()
        {
            Assert.Equal(0, runner.Run(new[] { "Fluent.ImportCase Container=$fsetup FilePath=\"" + File_("pipe.cas") + "\"" }));
            // Behind the licence check: the solver stops mid-iteration, leaving the solution interrupted.
            DataContainerReference cell = Cell(Melmedex.Fluent.Addin.SolutionContainerType);
            // The container write lock is held only while the status is set, and the using block
            // releases it before the journal runs.
            using (runner.Session.CommandManager.RootContext.ContainerWriteLock(cell))
            {
                Solution().solutionStatus = SolutionStatus.Interrupted;
            }
            int failed = runner.Run(new[]
            {
                "Fluent.GetContainerState Container=$fsolution",
                // Named by its class: the CFX add-in has an entry of the same title.
                "gui MakeSolutionUpToDate select=$fsolution",
                "Fluent.GetContainerState Container=$fsolution",
            });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("ContainerState = Interrupted", output.ToString());
            Assert.True(SolutionStatus.UpToDate == Solution().solutionStatus, output.ToString());
            Assert.Contains("ContainerState = UpToDate", output.ToString());
        }

        [Fact]
        public void ResidualChartsPlotTheHistoryTheSolverWroteToItsTranscript()
        {
            // Behind the licence check: the solver stand-in's iterations write the residual history.
            string directory = Melmedex.Fluent.Commands.Utilities.GetFluentDirectory(runner.Session.CommandManager.RootContext, Cell(Melmedex.Fluent.Addin.SolutionContainerType));
            // Iterate(path, 0, 4) writes four iterations, which gives the X values 1, 2, 3 and 4.
            FluentStandIn.Program.Iterate(Path.Combine(directory, "Solution.trn"), 0, 4);
            // A log-ten residual chart and a user-defined chart with an energy variable are made;
            // polling reads the transcript, and the menu then shows the monitors.
            int failed = runner.Run(new[]
            {
                "Fluent.CreateMonitorChart Container=$fsolution LogBase=TEN ChartType=Residual -> chart",
                "Fluent.CreateMonitorChart Container=$fsolution ChartType=UserDefined -> monitor",
                "Fluent.CreateChartVariable Chart=$monitor Name=energy -> energy",
                "Fluent.StartPolling Container=$fsolution",
                "gui \"Show Solution Monitoring\" select=$fsolution",
            });
            Assert.True(failed == 0, output.ToString());
            // Charts are indexed in the order they were created: residual first, user-defined
            // second.
            ConvergenceChartEntity[] charts = Solution().Container.GetDataObjectsByType<ConvergenceChartEntity>().ToArray();
            ChartVariableEntity[] residuals = charts[0].GetVariables().ToArray();
            Assert.Equal(FluentStandIn.Program.Residuals, residuals.Select(v => v.Variable));
            Assert.Equal(new double[] { 1, 2, 3, 4 }, residuals[0].XValues);
            Assert.Equal(0.9, residuals[0].YValues[0], 6);
            ChartVariableEntity energy = charts[1].GetVariables().Single();
            // For example 5 × 0.9^4 = 3.2805, compared to 6 decimal places.
            Assert.Equal(5 * System.Math.Pow(0.9, 4), energy.YValues.Last(), 6);
            Assert.Equal(5, ((Melviren.SceneGraph.Nodes.ChartXY)charts[0].SceneGraphChart).Variables.Count());
            // The menu shows the monitors in the Fluent workpage: its transcript and result views, the residual chart titled.
            Assert.Equal("FluentWorkpage", Melmedex.UI.Workspaces.Workspace.Default.Layout);
            Assert.NotNull(Melmedex.UI.Workspaces.Workspace.Default.GetView("Solution Information1", true));
            Assert.EndsWith(": Residuals", charts[0].SceneGraphChart.Label);
        }

        [Fact]
        public void TheOutlinesMenuMakesAResidualAndAUserDefinedChart()
        {
            string directory = Melmedex.Fluent.Commands.Utilities.GetFluentDirectory(runner.Session.CommandManager.RootContext, Cell(Melmedex.Fluent.Addin.SolutionContainerType));
            FluentStandIn.Program.Iterate(Path.Combine(directory, "Solution.trn"), 0, 4);
            // Show Solution Monitoring adds a default residual chart, and the outline menu on
            // "Solution Monitors" then adds one residual chart and one user-defined chart.
            int failed = runner.Run(new[]
            {
                "gui \"Show Solution Monitoring\" select=$fsolution",
                "gui \"Create Residual Monitor Chart\" view=Data select=\"Solution Monitors\"",
                "gui \"Create User Defined Monitor Chart\" view=Data select=\"Solution Monitors\"",
            });
            Assert.True(failed == 0, output.ToString());
            // The menu's residual chart beside the default one, filled from the transcript; the user-defined chart.
            ConvergenceChartEntity[] charts = Solution().Container.GetDataObjectsByType<ConvergenceChartEntity>().ToArray();
            Assert.Equal(new[] { "Residual", "Residual", "UserDefined" }, charts.Select(c => c.ChartType.ToString()));
            // charts[1] is the menu's residual chart, filled from the transcript.
            Assert.Equal(new double[] { 1, 2, 3, 4 }, charts[1].GetVariables().First().XValues);
        }

        [Fact]
        public void UpdateConvergenceChartReadsTheTranscriptIntoTheShownChart()
        {
            string transcript = Path.Combine(Melmedex.Fluent.Commands.Utilities.GetFluentDirectory(runner.Session.CommandManager.RootContext, Cell(Melmedex.Fluent.Addin.SolutionContainerType)), "Solution.trn");
            // The first two iterations exist when the monitoring opens, so the chart starts with X
            // values 1 and 2.
            FluentStandIn.Program.Iterate(transcript, 0, 2);
            Assert.Equal(0, runner.Run(new[] { "gui \"Show Solution Monitoring\" select=$fsolution" }));
            // Starting at 2, two more iterations add X values 3 and 4.
            FluentStandIn.Program.Iterate(transcript, 2, 2);
            // The operation as the host runs it, in the workpage's outline.
            var update = (Melmedex.UI.Interfaces.IGuiOperation)Activator.CreateInstance(typeof(Melmedex.Fluent.Gui.UpdateMonitorChart), true);
            update.Invoke(new Melmedex.UI.GuiOperationContext(Melmedex.UI.Workspaces.Workspace.Default.GetView("Data"), runner.Session.CommandManager.RootContext));
            ConvergenceChartEntity residuals = Solution().Container.GetDataObjectsByType<ConvergenceChartEntity>().Single();
            // The values 1 to 4 show that the update read the whole transcript again.
            Assert.Equal(new double[] { 1, 2, 3, 4 }, residuals.GetVariables().First().XValues);
        }

        [Fact]
        public void FilesAreTypedByTheirExtensionsAndTheDialogsFilterThem()
        {
            FileTypeManager types = FileTypeManager.Instance;
            // Typing goes by extension alone; startup.txt is never written.
            Assert.Equal(FileType.CaseFile, types.GetFileType(null, File_("pipe.cas")));
            Assert.Equal(FileType.FluentDataSet, types.GetFileType(null, File_("pipe-2.dat")));
            Assert.Equal(FileType.AllFiles, types.GetFileType(null, File_("startup.txt")));
            // .cas becomes .dat and the .gz ending is kept: pipe.cas.gz gives pipe.dat.gz.
            Assert.Equal(File_("pipe.dat.gz"), FileTypeManager.GetDataFileOfCase(File_("pipe.cas.gz")));
            // The first requested type gives the data-file filter and default(FileType) gives the
            // All Files part, joined by '|'.
            Assert.Equal("Fluent Data Files (*.dat;*.dat.gz;*.dat.h5)|*.dat;*.dat.gz;*.dat.h5|All Files (*.*)|*.*",
                types.GetStringForImportFileDialog(null, new[] { FileType.FluentDataSet, default(FileType) }));
        }
    }
}
