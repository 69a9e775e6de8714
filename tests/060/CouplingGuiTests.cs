/*
 * Tests that drive the coupling GUI add-in through a host journal runner. Each test instance
 * starts a host session with captured output, creates a coupling system from its template, and
 * binds the system's setup and solution cells to the journal variables $setup and $solution. Tests
 * then issue "gui" journal lines as the menus would and check the project's data, the workspace
 * views and the files written under the project. Run requires a zero return code. Checks that an
 * operation is refused call runner.Run directly and expect 1. Coupled runs pair a solution update
 * with solver tasks that the test plays and then joins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Melmedex.Tests.P059;
using Melmedex.UI;
using Melmedex.UI.Workspaces;
using Xunit;

namespace Melmedex.Tests.P060
{
    /// <summary>The coupling GUI add-in's operations on a coupling system, run as the host's menus run them.</summary>
    public class CouplingGuiTests : IDisposable
    {
        /// <summary>
        /// Collects everything the host writes. Run uses it as the failure message, and the load
        /// test searches it.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public CouplingGuiTests()
        {
            // The host writes its log into output from the start on, so the add-in load message is
            // already there when a test runs.
            runner = HostRun.Start(output);
            // "-> name" binds a journal result to a variable: $sc is used by the two lookups, and
            // $setup and $solution are used by the tests' select= arguments.
            Run("Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
                "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> setup",
                "Schematic.GetContainer System=$sc ComponentName=CouplingSolutionCellTemplate -> solution");
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test, so every test gets its own session and coupling
            // system.
            runner.Exit();
        }

        private void Run(params string[] lines)
        {
            // Any nonzero return fails the test and shows the whole host log, so the failing
            // journal line's message is visible.
            Assert.True(runner.Run(lines) == 0, output.ToString());
        }

        [Fact]
        public void TheStartLoadsTheGuiAddinAndItsOperations()
        {
            Assert.Contains("loaded add-in Melmedex.MultiphysicsCoupling.GUI.Addin", output.ToString());
            // FindOperation maps a menu entry's text to the operation type that serves it.
            Assert.Equal(typeof(Melmedex.MultiphysicsCoupling.GUI.GUIOperations.ExportSCIFile), UIManager.Instance.FindOperation("Export SCI File"));
        }

        [Fact]
        public void EditOnTheSetupCellOpensTheCouplingWorkpageOnTheSetup()
        {
            Run("gui EditCouplingSetup select=$setup");

            // Single throws unless the project holds exactly one Setup container.
            DataContainerReference setup = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup").Single();
            Assert.True(Workspace.WorkpageExists("SystemCouplingWorkpage"), output.ToString());
            Assert.Equal("SystemCouplingWorkpage", Workspace.Default.Layout);
            // The tab shows the setup container itself, not the cell that was selected.
            Assert.Equal(setup, Workspace.Default.CurrentTab.Source);
        }

        [Fact]
        public void EditOnTheSolutionCellOpensTheWorkpageOnItsSetup()
        {
            Run("gui EditCouplingSolution select=$solution");

            // The solution cell opens the same workpage, and its tab's source is the Setup
            // container, not the Solution one.
            DataContainerReference setup = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup").Single();
            Assert.Equal("SystemCouplingWorkpage", Workspace.Default.Layout);
            Assert.Equal(setup, Workspace.Default.CurrentTab.Source);
        }

        [Fact]
        public void CreateChartOnChartMonitorsAddsAChartToTheSolutionAndDeleteOnItRemovesIt()
        {
            // The workpage must be open first: view=Data names its outline, and select= picks a
            // node by its display text.
            Run("gui EditCouplingSetup select=$setup", "gui \"Create Chart\" view=Data select=\"Chart Monitors\"");

            DataContainerReference solution = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Solution").Single();
            // The new chart is added to the Solution container under the name "Chart".
            Assert.Equal("Chart", runner.Session.Project.GetDataReferencesByType(solution, "ConvergenceChart").Single().Name);
            // Create Chart is offered on the Chart Monitors node only.
            Assert.Equal(1, runner.Run(new[] { "gui \"Create Chart\" view=Data select=Chart" }));

            // The chart is selected by the name checked above. After deletion the solution holds
            // no ConvergenceChart references.
            Run("gui DeleteConvergenceChart view=Data select=Chart");
            Assert.Empty(runner.Session.Project.GetDataReferencesByType(solution, "ConvergenceChart"));
        }

        /// <summary>A valid setup: two participants whose solvers the test plays, a data transfer each way, the setup
        /// updated; returns the solvers, which answer once the coupling service runs.</summary>
        private Task[] SetUpTwoPlayedParticipants()
        {
            // Both participants come from the helpers of the P059 tests. Each is given the same
            // two variable names in swapped order.
            SystemCouplingParticipant fluid = CouplingRunTests.AddParticipant(runner, "Fluid", "Force", "Incremental Displacement");
            SystemCouplingParticipant solid = CouplingRunTests.AddParticipant(runner, "Solid", "Incremental Displacement", "Force");
            // The setup records the system each participant came from: none here, the test plays them.
            foreach (SystemCouplingParticipant participant in new[] { fluid, solid })
                participant.Container.GetDataObjectsByType<Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.ParticipantConnectionsDataObject>()
                    .First().SystemRecords[participant.GetDataReference()] = null;
            // One transfer each way, so the coupled run has data flowing in both directions.
            CouplingRunTests.CreateTransfer(runner, "Force Transfer", fluid, solid);
            CouplingRunTests.CreateTransfer(runner, "Displacement Transfer", solid, fluid);
            // The setup is updated after the transfers exist, so the solution update that follows
            // sees them.
            Run("MultiphysicsCoupling.UpdateSetup Container=$setup");
            // The project root is read on the test thread. The solver tasks get only this path and
            // touch no session state.
            string project = runner.Session.Project.FileManager.RootDirectory;
            // Both tasks start at once and wait for the coupling service. Callers must run an
            // update and then WaitAll them, or they stay pending.
            return new Task[]
            {
                Task.Run(() => CouplingRunTests.PlaySolver(project, "Fluid", d => 1 + d / 2)),
                Task.Run(() => CouplingRunTests.PlaySolver(project, "Solid", f => f / 2)),
            };
        }

        [Fact]
        public void AChartsMenuOffersTheVariablesOfTheRunsResultFileToAddAndTheChartsVariablesToRemove()
        {
            // A coupled run of two participants (the test plays their solvers) writes the result file the charts read.
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath));
            // The install directory is the folder of the assembly holding JournalRunner. It is
            // cleared in finally so later tests in the same process do not see it.
            try
            {
                Task[] solvers = SetUpTwoPlayedParticipants();
                // This update runs the coupled solve that the two played solvers answer.
                Run("MultiphysicsCoupling.UpdateSolution Container=$solution");
                // WaitAll rethrows any solver's exception, wrapped in an AggregateException, and
                // so fails the test.
                Task.WaitAll(solvers);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }

            // The run charts its transfers' changes ("Chart"). The chart's menu, as it shows, offers the other variables of
            // the run's result file by participant and transfer: choosing one adds it to the chart.
            DataContainerReference solution = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Solution").Single();
            var chart = (Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.ConvergenceChartEntity)runner.Session.Project.GetDataObject(
                runner.Session.Project.GetDataReferencesByType(solution, "ConvergenceChart").Single());
            // ToList takes a snapshot, so the next lines can tell which variable the menu added.
            var charted = chart.Variables.ToList();
            // "Sum" is one of the variable entries the chart's menu builds from the result file.
            Run("gui EditCouplingSetup select=$setup", "gui Sum view=Data select=Chart");
            // Single requires that exactly one variable was added.
            DataReference added = chart.Variables.Single(r => !charted.Contains(r));
            var variable = (Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.ChartVariableEntity)runner.Session.Project.GetDataObject(added);
            // The qualified name reads participant, transfer and variable, separated by colons.
            Assert.Equal("Fluid:Displacement Transfer:Sum", variable.QualifiedName);

            // Then it offers to remove that variable, by its display text.
            Run("gui \"" + variable.DisplayText + "\" view=Data select=Chart");
            // Choosing the entry again, by its display text, removes it. The count returns to the
            // snapshot's.
            Assert.Equal(charted.Count, chart.Variables.Count());
            Assert.DoesNotContain(added, chart.Variables);
        }

        [Fact]
        public void CreateSolutionInformationOnTheLogNodeShowsTheChosenLogInItsView()
        {
            // A GUID name keeps runs from sharing the log file.
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".scl");
            // One iteration with one converged line. The monitor is later checked for that line's
            // text.
            File.WriteAllText(log, "COUPLING ITERATION 1\n  Force  Convergence  2.50E-03  Converged\n");
            // The entry is a beta option.
            Environment.SetEnvironmentVariable("MELMEDEX_PREF_ShowBetaOptions", "true");
            try
            {
                // file= supplies the log the entry asks for. The entry appears only while the beta
                // preference is set.
                Run("gui EditCouplingSetup select=$setup", "gui \"Create Solution Information\" view=Data select=\"Solution Information\" file=" + log);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_PREF_ShowBetaOptions", null);
            }

            DataContainerReference solution = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Solution").Single();
            Assert.Contains(runner.Session.Project.GetDataReferencesByType(solution, "SolutionInformation"), r => r.Name == "Solution Information");
            var monitor = (Melmedex.MultiphysicsCoupling.GUI.SCFileMonitor)Workspace.Default.GetView("Solution Information", true).Control;
            // SpinUntil polls for at most 10000 ms and returns false on timeout without throwing.
            // The assertion below reports a failure.
            System.Threading.SpinWait.SpinUntil(() => monitor.Text.Contains("Converged"), 10000);
            Assert.Contains("2.50E-03  Converged", monitor.Text);
            // The temporary log is deleted only when the assertions above pass.
            File.Delete(log);
        }

        [Fact]
        public void UpdateOnTheOutlinesSolutionNodeRunsTheCouplingServiceForTheSolution()
        {
            // The coupling service's stand-in is <install>/AFD/bin/afd, built beside the start.
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath));
            Task[] solvers = SetUpTwoPlayedParticipants();
            // Update on the outline's Solution node starts the coupling service. The played
            // solvers answer it.
            Run("gui EditCouplingSetup select=$setup", "gui Update view=Data select=Solution");
            Task.WaitAll(solvers);

            string project = runner.Session.Project.FileManager.RootDirectory;
            // Single requires exactly one scServer.scs anywhere under the project. Its trimmed
            // text must end with the loopback host.
            Assert.EndsWith("@127.0.0.1", File.ReadAllText(Directory.GetFiles(project, "scServer.scs", SearchOption.AllDirectories).Single()).Trim());
            // The wildcard matches the log whatever suffix follows its extension. Exactly one log
            // must exist.
            Assert.Contains("Shutdown: Normal", File.ReadAllText(Directory.GetFiles(project, "scLog.scl*", SearchOption.AllDirectories).Single()));
        }

        [Fact]
        public void ContinueCalculationOnASuspendedSolutionRunsItsCoupledUpdateAgain()
        {
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath));
            try
            {
                Task[] solvers = SetUpTwoPlayedParticipants();
                Run("gui EditCouplingSetup select=$setup");
                // Offered only for a suspended solution.
                Assert.Equal(1, runner.Run(new[] { "gui \"Continue Calculation\" view=Data select=Solution" }));

                // The state is set directly on the solution's single component to make the entry
                // available.
                DataContainerReference solution = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Solution").Single();
                // Suspended with an empty message is the one state for which Continue Calculation
                // is offered.
                Melmedex.ProjectSchematic.Schematic.ComponentsOf(runner.Session.Project, solution).Single().State =
                    new Melmedex.ProjectSchematic.Queries.ComponentState(Melmedex.ProjectSchematic.State.Suspended, "");
                Run("gui \"Continue Calculation\" view=Data select=Solution");
                // The continued update drives the coupled run, so the solvers finish only after
                // this line.
                Task.WaitAll(solvers);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }
            string project = runner.Session.Project.FileManager.RootDirectory;
            // A normal shutdown in the service log shows the continued run completed.
            Assert.Contains("Shutdown: Normal", File.ReadAllText(Directory.GetFiles(project, "scLog.scl*", SearchOption.AllDirectories).Single()));
        }

        [Fact]
        public void ExportSciFileFromTheFileMenuWritesTheInputFileOfAnUpToDateSetup()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sci");
            // Opening the workpage gives the file menu its entry, which is still refused while the
            // setup is not up to date.
            Run("gui EditCouplingSetup select=$setup");
            // Offered only while the setup is up to date.
            Assert.Equal(1, runner.Run(new[] { "gui \"Export SCI File\" file=" + file }));

            DataContainerReference setup = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup").Single();
            // Forcing the setup component to UpToDate lets the export run.
            Melmedex.ProjectSchematic.Schematic.ComponentsOf(runner.Session.Project, setup).Single().State =
                new Melmedex.ProjectSchematic.Queries.ComponentState(Melmedex.ProjectSchematic.State.UpToDate, "");
            Run("gui \"Export SCI File\" file=" + file);
            // The written file must hold a SystemCoupling element.
            Assert.Contains("<SystemCoupling", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void DataTransfersAreCreatedDuplicatedSuppressedAndDeletedFromTheOutline()
        {
            DataContainerReference setup = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup").Single();
            // The new transfer is named "Data Transfer" in the Setup container.
            Run("gui EditCouplingSetup select=$setup", "gui \"Create Data Transfer\" view=Data select=\"Data Transfers\"");
            DataReference transfer = runner.Session.Project.GetDataReferencesByType(setup, "DataTransfer").Single();
            Assert.Equal("Data Transfer", transfer.Name);

            // The duplicate is named "Data Transfer:2", so Suppress, selecting "Data Transfer",
            // acts on the original.
            Run("gui Duplicate view=Data select=\"Data Transfer\"", "gui Suppress view=Data select=\"Data Transfer\"");
            Assert.Equal(2, runner.Session.Project.GetDataReferencesByType(setup, "DataTransfer").Count);
            // GetProperty returns an object, so the flag is unboxed to bool.
            Assert.True((bool)runner.Session.Project.GetProperty(transfer, "IsSuppressed"));

            Run("gui DeleteDataTransfer view=Data select=\"Data Transfer\"");
            // Deleting the original leaves only the duplicate.
            Assert.Equal("Data Transfer:2", runner.Session.Project.GetDataReferencesByType(setup, "DataTransfer").Single().Name);
        }

        [Fact]
        public void TheWorkpagesViewMenuOffersTheSystemCouplingChart()
        {
            // Passes when the journal line returns zero, meaning the entry exists and runs.
            Run("gui EditCouplingSetup select=$setup", "gui \"System Coupling Chart\"");
        }

        [Fact]
        public void TheSystemCouplingChartHidesTheChartViewAndShowsItAgain()
        {
            // The add-in builds its chart view once a process, in the first window's workspace: this session's window is
            // made anew, as the start makes it, so that the add-in builds the view in it.
            typeof(Melmedex.MultiphysicsCoupling.GUI.Addin).GetField("rootsceneview", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // Publishing WorkspaceCreated for the default workspace, after the static field is
            // cleared, makes the add-in build its chart view there.
            UIManager.Instance.EventManager.Publish(new Melmedex.Core.Events.StandardEvent { Name = "WorkspaceCreated", Topic = "Workspace" }.SetData("Workspace", Workspace.Default));
            // The first toggle hides the chart view.
            Run("gui EditCouplingSetup select=$setup", "gui \"System Coupling Chart\"");
            var chart = Workspace.Default.GetView("SystemCoupling.Scene", true);
            Assert.False(chart.Visible);

            Run("gui \"System Coupling Chart\"");
            // The second toggle shows the same view again.
            Assert.True(chart.Visible);
        }

        [Fact]
        public void ReadRestartPointsIsOfferedOnCouplingInitializationInThePropertyView()
        {
            // answer=OK replies to the dialog the entry opens, so the run does not wait for input.
            Run("gui EditCouplingSetup select=$setup", "select view=Data select=\"Analysis Settings\"",
                "gui \"Read restart points\" view=Property select=\"Coupling Initialization\" answer=OK");
        }

        [Fact]
        public void ADataTransfersSettingIsEditedInItsCellOfTheDetailView()
        {
            DataContainerReference setup = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup").Single();
            Run("gui EditCouplingSetup select=$setup", "gui \"Create Data Transfer\" view=Data select=\"Data Transfers\"");
            // The transfer is selected in the outline (the host publishes the view's selection): the detail view shows it.
            var outline = (Melmedex.UI.Views.TableView)Workspace.Default.GetView("Data", false);
            // The adapter exposes the outline's tree model and the context its roots are read in.
            var tree = (Melmedex.UI.Views.TreeTableAdapter)outline.TableModel;
            // Clearing first leaves the transfer as the only selected node.
            outline.Selected.Clear();
            // Flattens a tree depth-first: each node comes before all of its descendants.
            IEnumerable<Melmedex.UI.Views.TreeNodeInfo> Nodes(Melmedex.UI.Views.TreeModel model, IEnumerable<Melmedex.UI.Views.TreeNodeInfo> nodes) =>
                nodes.SelectMany(n => new[] { n }.Concat(Nodes(model, model.GetChildren(n))));
            // Single fails unless exactly one node, at any depth, shows "Data Transfer".
            outline.Selected.Add(Nodes(tree.TreeModel, tree.TreeModel.GetRoots(tree.TreeContext)).Single(n => n.DisplayText == "Data Transfer").Tag);
            // The host publishes the outline's selection this way. Replace makes the transfer the
            // whole selection the detail view follows.
            UIManager.Instance.EventManager.Publish(new UISelectionEvent(outline, UISelectionChange.Replace));

            // Typing in the RMS Convergence Target cell (under Data Transfer Control, expanded) sets the transfer's settings.
            var detail = (Melmedex.UI.Views.TreeTableModel)((Melmedex.UI.Views.TableView)Workspace.Default.GetView("Property", false)).TableModel;
            // Column 0 takes the typed text. SetCellData returns true when the cell accepts it.
            Assert.True(detail.SetCellData(Nodes(detail, detail.GetRoots(null)).Single(n => n.DisplayText == "RMS Convergence Target"), 0, "0.005"));
            DataReference settings = runner.Session.Project.GetDataReferencesByType(setup, "DataTransferSettings").Single();
            // The typed 0.005 is stored as the double ConvergenceTarget of the setup's single
            // DataTransferSettings.
            Assert.Equal(0.005, (double)runner.Session.Project.GetProperty(settings, "ConvergenceTarget"));
        }
    }
}
