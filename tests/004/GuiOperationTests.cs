/*
 * Runs the GUI add-in's operations against a live session, using the UI manager's shared view and
 * workspace. Start builds the common state: a session with the GUI add-in loaded and defined, an
 * APDL system whose single container is the setup, one input file, and the setup as the view's
 * only selection, which the operations read. Run calls an operation's Invoke directly with a
 * context built from a view and the session's command context, not through
 * UIManager.InvokeOperation. UIManager.Instance, its selection and Workspace.Default are shared
 * between tests, so each test sets the selection itself. One test instead drives the host through
 * journal lines.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.MELMEDEX.GUI;
using Melmedex.Tests.Host;
using Melmedex.Tests.P003;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Xunit;

namespace Melmedex.Tests.P004
{
    /// <summary>
    /// The GUI add-in's operations. The host's menus run an operation only after its licence
    /// requirement is met, which the stand-in's licence check refuses; the jobs' tests begin behind it.
    /// </summary>
    public class GuiOperationTests
    {
        private static MapdlSession Start(out DataContainerReference setup, out DataReference input)
        {
            var session = new MapdlSession();
            var gui = new Melmedex.MELMEDEX.GUI.Addin();
            // The add-in is registered with the add-in manager and then defines its GUI, so its
            // operations and views exist in UIManager before any test looks them up.
            AddinManager.LoadAddinObject(gui);
            ((IDefineGui)gui).Load(new GuiDefineContext(UIManager.Instance));
            // The setup cell of an APDL system, as the schematic makes it.
            DataReference system = session.Invoke<DataReference>("Schematic.CreateSystemFromTemplate", "System", "Template", "APDL");
            // Single requires that the system made from the template holds exactly one container,
            // taken as the setup.
            setup = session.Project.Bind<Melmedex.ProjectSchematic.Data.SystemEntity>(system).ContainsContainers.Single();
            input = session.Invoke<DataReference>("MAPDL.AddInputFile", "FileReference",
                "SetupContainer", setup, "FilePath", session.WriteFile("beam.inp", "LENGTH = 10\n"));
            // The shared selection is cleared first, so the setup ends up as the only selected
            // item.
            UIManager.Instance.View.Selected.Clear();
            UIManager.Instance.View.Selected.Add(setup);
            return session;
        }

        private static void Run(IGuiOperation operation, View view, MapdlSession session)
        {
            // Calling Invoke on the operation object skips UIManager.InvokeOperation, the path the
            // next test shows being refused.
            operation.Invoke(new GuiOperationContext(view, session.Context));
        }

        [Fact]
        public void HostMenusRefuseOperationsWithoutALicence()
        {
            DataContainerReference setup;
            DataReference input;
            using (Start(out setup, out input))
            {
                // The operation is looked up by its menu text. Going through InvokeOperation
                // applies its licence requirement, so this call throws.
                Type edit = UIManager.Instance.FindOperation("Edit...");
                Assert.Throws<UnauthorizedAccessException>(() => UIManager.Instance.InvokeOperation(edit));
            }
        }

        [Fact]
        public void EditShowsTheSetupFilesInTheOutline()
        {
            DataContainerReference setup;
            DataReference input;
            using (var session = Start(out setup, out input))
            {
                Run(new Edit(), UIManager.Instance.View, session);

                // Edit points the Data view's tree at the selected setup. The input file must
                // appear among the tree's root nodes, tagged with its reference.
                var dataView = (DataView)Workspace.Default.GetView("Data");
                var tree = (DataTreeModel)dataView.Model.TreeModel;
                Assert.Equal(setup, tree.Container);
                Assert.Contains(tree.GetRoots(null), node => input.Equals(node.Tag));
            }
        }

        [Fact]
        public void LoadAndEditSetupOpensTheSolverWithTheInputFiles()
        {
            DataContainerReference setup;
            DataReference input;
            using (var session = Start(out setup, out input))
            {
                Run(new LoadAndEditSetup(), UIManager.Instance.View, session);
                // LoadAndEditSetup leaves a solver session running for the selected setup.
                Assert.True(session.Invoke<bool>("MAPDL.IsMelmedexRunning", "IsRunning", "Container", setup));

                var track = new GuiInformationContext(UIManager.Instance.View, session.Context);
                // GuiItemCallBack sets the context's Visible flag, and Track Solution is shown
                // while this session runs.
                new TrackSolution().GuiItemCallBack(track);
                Assert.True(track.Visible);

                session.Invoke("MAPDL.Exit", "Container", setup);
                // The log holds the input file's line, so the operation loaded the input files
                // into the session.
                Assert.Contains("LENGTH = 10", File.ReadAllText(Path.Combine(session.WorkingDirectory(setup), "file.log")));
            }
        }

        [Fact]
        public void DeleteFileRemovesTheFileSelectedInTheOutline()
        {
            DataContainerReference setup;
            DataReference input;
            using (var session = Start(out setup, out input))
            {
                // DeleteFile takes its target from the Data view's selection, not the main view's,
                // so the input file is selected there.
                View dataView = Workspace.Default.GetView("Data");
                dataView.Selected.Clear();
                dataView.Selected.Add(input);

                Run(new DeleteFile(), dataView, session);
                // The selection is cleared again because Workspace.Default is shared with the
                // other tests.
                dataView.Selected.Clear();

                Assert.Empty(session.Setup(setup).InputFiles);
            }
        }

        [Fact]
        public void SwitchToBackgroundModeLetsTheUpdateReturnWhileTheSolverRunsAndAbortStopsIt()
        {
            DataContainerReference container;
            DataReference input;
            using (var session = Start(out container, out input))
            {
                // /WAIT,30 keeps the solver busy, so the update is still running when the switch
                // is made.
                session.Invoke("MAPDL.AddInputFile", "SetupContainer", container, "FilePath", session.WriteFile("slow.inp", "/WAIT,30\n"));
                // The update runs on a pool thread because Invoke does not return until the update
                // ends or is switched to the background.
                var update = System.Threading.Tasks.Task.Run(() =>
                    session.Invoke<Melmedex.ProjectSchematic.UpdateState>("MAPDL.UpdateSetup_", "UpdateState", "Container", container));
                // Polls up to 100 times at 100 ms, about ten seconds, for the solver session to
                // start before switching.
                for (int i = 0; i < 100 && !session.Invoke<bool>("MAPDL.IsMelmedexRunning", "IsRunning", "Container", container); i++)
                    System.Threading.Thread.Sleep(100);

                session.Invoke("MAPDL.SwitchToBackgroundMode", "Container", container);
                // update.Result waits for the task. The update has returned RunningInBackground
                // while the solver, as the next check shows, is still running.
                Assert.Equal(Melmedex.ProjectSchematic.UpdateState.StateCode.RunningInBackground, update.Result.State);
                Assert.True(session.Invoke<bool>("MAPDL.IsMelmedexRunning", "IsRunning", "Container", container));

                // The setup cell's "Abort Update", as the host's menu runs it.
                Melmedex.UI.UIManager.Instance.View.Selected.Clear();
                Melmedex.UI.UIManager.Instance.View.Selected.Add(container);
                // Unlike Edit..., this operation runs through InvokeOperation without being
                // refused, and it closes the background solver session.
                Melmedex.UI.UIManager.Instance.InvokeOperation(Melmedex.UI.UIManager.Instance.FindOperation("Abort Update"));
                Melmedex.UI.UIManager.Instance.View.Selected.Clear();

                Assert.False(session.Invoke<bool>("MAPDL.IsMelmedexRunning", "IsRunning", "Container", container));
            }
        }

        [Fact]
        public void AnInputFileDroppedOnAnotherInTheOutlineIsReadBeforeItByTheSolver()
        {
            // The solver folder is reached three levels up from the test assembly's folder. Its
            // full path goes into the environment variable before the host starts.
            string solver = Path.GetDirectoryName(new Uri(typeof(GuiOperationTests).Assembly.CodeBase).LocalPath) + "/../../../stubs/MelmedexSolver/bin/Debug";
            Environment.SetEnvironmentVariable("AWP_ROOT182", Path.GetFullPath(solver));
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // Both input files are written into the project's root directory, then added by
            // journal lines that keep their references as $first and $second.
            string folder = runner.Session.Project.FileManager.RootDirectory;
            File.WriteAllText(Path.Combine(folder, "first.inp"), "FIRST = 1\n");
            File.WriteAllText(Path.Combine(folder, "second.inp"), "SECOND = 2\n");
            // Run returns the number of failed journal lines, so 0 means every line succeeded.
            Assert.Equal(0, runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=APDL -> sys",
                "Schematic.GetContainer System=$sys ComponentName=MELMEDEXSetupCellTemplate -> setup",
                "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + Path.Combine(folder, "first.inp") + "\" -> first",
                "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + Path.Combine(folder, "second.inp") + "\" -> second",
            }));
            // Journal variables such as $setup are not visible from C#, so the setup is found
            // again by its container type. Single relies on the one system made above.
            var setup = runner.Session.Project.GetContainersByType("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup").Single();
            // "Edit..." shows the outline, behind its licence check.
            UIManager.Instance.View.Selected.Clear();
            UIManager.Instance.View.Selected.Add(setup);
            // Edit is invoked directly, outside the licence check, so the Data view shows the
            // setup's files for the drag line that follows.
            new Edit().Invoke(new GuiOperationContext(UIManager.Instance.View, runner.Session.CommandManager.RootContext));

            // Dropping $second onto $first in the Data view moves second ahead of first, and the
            // update then runs the solver on the new order.
            int failed = runner.Run(new[] { "drag select=$setup view=Data select=$second onto=$first", "MAPDL.UpdateSetup_ Container=$setup" });
            // The journal output is the assert message, so a failure shows which line went wrong.
            Assert.True(failed == 0, output.ToString());
            // The log sits in the system's MELMEDEX add-in folder, found from the system's unique
            // directory name.
            string log = File.ReadAllText(Path.Combine(runner.Session.Project.FileManager.GetActiveAddinDirectoryPath(
                Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, setup), "MELMEDEX"), "file.log"));
            // The first check makes sure SECOND appears at all; the second makes sure it comes
            // before FIRST in the log.
            Assert.True(log.IndexOf("SECOND = 2") >= 0 && log.IndexOf("SECOND = 2") < log.IndexOf("FIRST = 1"), log);
        }

        [Fact]
        public void AbortAndTrackSolutionShowOnlyWhileASolveRuns()
        {
            DataContainerReference setup;
            DataReference input;
            using (var session = Start(out setup, out input))
            {
                // Each item gets its own information context. Start only adds an input file, so no
                // solve is running.
                var abort = new GuiInformationContext(UIManager.Instance.View, session.Context);
                new AbortAnalysisGuiOperation().GuiItemCallBack(abort);
                var track = new GuiInformationContext(UIManager.Instance.View, session.Context);
                new TrackSolution().GuiItemCallBack(track);

                Assert.False(abort.Visible);
                Assert.False(track.Visible);
            }
        }
    }
}
