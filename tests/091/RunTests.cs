/*
 * Drives the Forte cell through the host's journal and commands against the Forte programs found
 * through the AWP_ROOT182 or REACTION_DIR environment variable, and checks the run folder's marker
 * files (COMPLETE, RUNNING, STOPPED), the saved project, and the session process found from the
 * setup's ProcessId or reached on its Portid. Most tests first place a saved project in the cell's
 * folder with SavedProject. Tests that point at these programs set the variables inside try and
 * clear them in finally, since environment variables belong to the whole process and other tests
 * would otherwise see them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ForteAddin.RPC;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P091
{
    public class RunTests
    {
        /// <summary>A Forte system whose cell's folder holds the project a first launch saved (behind the Meshing
        /// editor's licence check, which the first launch's save of the ICE Solver Setup's settings meets).</summary>
        private static string SavedProject(JournalRunner runner, StringWriter output)
        {
            // Creates the Forte system and binds $forte, which later journal lines run on the same
            // runner refer to.
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"Forte\" -> forte",
            }) == 0, output.ToString());
            Project project = runner.Session.Project;
            // The Forte cell's folder under the design point work directory; it is created since
            // the project file is written straight into it.
            string folder = project.FileManager.GetAddinDirectoryPath(project.FileManager.DesignPointWorkDirectoryName, "SYS", "Forte", false);
            Directory.CreateDirectory(folder);
            // A one-line project; a session that saves it adds further lines, such as the
            // prepare_run line checked after an update.
            File.WriteAllLines(Path.Combine(folder, "ForteProject.ftsim"), new[] { "set_engine_speed" });
            // Returns the folder so tests can find the run folder and the project file in it.
            return folder;
        }

        [Fact]
        public void AnUpdateOfTheForteCellWithASavedProjectRunsTheSimulationToCompletionThenSavesAndClosesTheSession()
        {
            // CodeBase is a URI, so LocalPath turns it into a file path before its folder is
            // taken.
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(RunTests).Assembly.CodeBase).LocalPath);
            // Three levels up from the test output is the folder that holds the stubs.
            Environment.SetEnvironmentVariable("AWP_ROOT182", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "ForteStandIn", "bin", "Debug")));
            try
            {
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                string folder = SavedProject(runner, output);
                Project project = runner.Session.Project;

                // Runs on the same runner, so $forte still names the Forte container bound by
                // SavedProject.
                Assert.True(runner.Run(new[] { "UpdateForteSetupComponent Container=$forte" }) == 0, output.ToString());

                // The run folder inside the saved project's analysis folder, where the marker
                // files are written.
                string run = Path.Combine(folder, "ForteProject.analysis", "Nominal");
                // COMPLETE present and RUNNING absent: the run finished rather than being left
                // partway.
                Assert.True(File.Exists(Path.Combine(run, "COMPLETE")), output.ToString());
                Assert.False(File.Exists(Path.Combine(run, "RUNNING")));
                // The Forte cell's setup data holds the session's ProcessId and Portid properties
                // that these tests read.
                DataContainerReference cell = project.GetContainers().Single(c => project.GetContainerType(c) == "Melmedex.ForteAddin.Addin:ForteSetupContainer");
                DataReference setup = project.GetDataReferencesByType(cell, "ForteSetupData")[0];
                // Looked up among all processes rather than by id, so a session that has already
                // exited gives null instead of an exception, and null passes the check below.
                Process session = Process.GetProcesses().FirstOrDefault(p => p.Id == (int)project.GetProperty(setup, "ProcessId"));
                // A session still running gets 20 seconds to exit after the update.
                Assert.True(session == null || session.WaitForExit(20000), "the session did not exit");
                // The session saved its project with the run it was given.
                Assert.Contains(File.ReadAllLines(Path.Combine(folder, "ForteProject.ftsim")), l => l.StartsWith("prepare_run", StringComparison.Ordinal));
            }
            finally
            {
                Environment.SetEnvironmentVariable("AWP_ROOT182", null);
            }
        }

        [Fact]
        public void EditOnTheForteCellOpensASessionOnItsSavedProjectThatClosesWithTheWorkspace()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(RunTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("AWP_ROOT182", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "ForteStandIn", "bin", "Debug")));
            try
            {
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                string folder = SavedProject(runner, output);
                Project project = runner.Session.Project;
                DataContainerReference cell = project.GetContainers().Single(c => project.GetContainerType(c) == "Melmedex.ForteAddin.Addin:ForteSetupContainer");
                DataReference setup = project.GetDataReferencesByType(cell, "ForteSetupData")[0];

                // Runs the cell's Edit... entry with $forte selected, as a user would from the
                // host's interface.
                Assert.True(runner.Run(new[] { "gui \"Edit...\" select=$forte" }) == 0, output.ToString());

                // The session stays open for the user, on the cell's project, until the workspace closes.
                using (Process session = Process.GetProcessById((int)project.GetProperty(setup, "ProcessId")))
                {
                    try
                    {
                        // Connects to the session on the port stored in the setup's Portid and
                        // asks it for its project's path.
                        var about = new RemoteConnection { _portid = (int)project.GetProperty(setup, "Portid") }.invokeMethod("about path=\"/project\"");
                        Assert.Contains(about.Output.Nodes, n => n.Attributes.Any(a => a.Value == Path.Combine(folder, "ForteProject.ftsim")));
                        // Closing the workspace ends the session; the test then allows it 20
                        // seconds to exit.
                        Melmedex.ForteAddin.Addin.exitForte(runner.Session.CommandManager.RootContext);
                        Assert.True(session.WaitForExit(20000), "the session did not exit");
                    }
                    finally
                    {
                        // Kills a session that outlived a failed check, so no process is left
                        // behind.
                        if (!session.HasExited) session.Kill();
                    }
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("AWP_ROOT182", null);
            }
        }

        [Fact]
        public void APreSavedProjectOpensInTheLauncherOfItsForteVersionUntilTheSessionCloses()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(RunTests).Assembly.CodeBase).LocalPath);
            // This launch finds its programs under REACTION_DIR instead of AWP_ROOT182.
            Environment.SetEnvironmentVariable("REACTION_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "ForteStandIn", "bin", "Debug", "reaction")));
            try
            {
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                string folder = SavedProject(runner, output);
                Project project = runner.Session.Project;
                DataContainerReference forte = project.GetContainers().Single(c => project.GetContainerType(c) == "Melmedex.ForteAddin.Addin:ForteSetupContainer");
                DataReference setup = project.GetDataReferencesByType(forte, "ForteSetupData")[0];

                // The command waits for the session it started ($REACTION_DIR/forte40141_win64/bin/run_forte.bat) to close.
                Task launch = Task.Run(() => runner.Session.CommandManager.RootContext.InvokeAsync("LaunchForteSessionPreSaved", new ArgumentDictionary { { "Container", forte } }).Wait());
                Response about = null;
                // Polls up to 600 times, 100 ms apart, about a minute, and stops early once the
                // launch ends; each attempt that throws, as before the session listens on its
                // port, waits and tries again.
                for (int i = 0; i < 600 && about == null && !launch.IsCompleted; i++)
                    try { about = new RemoteConnection { _portid = (int)project.GetProperty(setup, "Portid") }.invokeMethod("about path=\"/project\""); }
                    catch (Exception) { Thread.Sleep(100); }
                // On failure the message carries the journal output and any exception the launch
                // ended with.
                Assert.True(about != null, output + "" + launch.Exception);
                // Asking the session to exit is what lets the waiting command return.
                new RemoteConnection { _portid = (int)project.GetProperty(setup, "Portid") }.invokeMethod("exit path=\"/project\"");
                Assert.True(launch.Wait(20000), "the command did not end with the session");
                // Checked after the session is gone, on the answer kept from the poll.
                Assert.Contains(about.Output.Nodes, n => n.Attributes.Any(a => a.Value == Path.Combine(folder, "ForteProject.ftsim")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("REACTION_DIR", null);
            }
        }

        [Fact]
        public void AResetOfTheForteCellEmptiesItsFolderAndForgetsItsSavedProject()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            string folder = SavedProject(runner, output);
            // A run folder is added so the reset has more than the project file to remove.
            Directory.CreateDirectory(Path.Combine(folder, "ForteProject.analysis", "Nominal"));
            Project project = runner.Session.Project;
            DataContainerReference cell = project.GetContainers().Single(c => project.GetContainerType(c) == "Melmedex.ForteAddin.Addin:ForteSetupContainer");
            DataReference setup = project.GetDataReferencesByType(cell, "ForteSetupData")[0];
            // Set so that the check below shows the reset clearing it.
            project.SetProperty(setup, "IsSavedProject", true);

            Assert.True(runner.Run(new[] { "ResetForteSetupComponentCommand Container=$forte" }) == 0, output.ToString());

            // The folder itself stays, since GetFileSystemEntries needs it; only its contents are
            // gone.
            Assert.Empty(Directory.GetFileSystemEntries(folder));
            Assert.False((bool)project.GetProperty(setup, "IsSavedProject"));
        }

        [Fact]
        public void StopRunningSolutionStopsTheRunTheLaunchWaitsOn()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(RunTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("AWP_ROOT182", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "ForteStandIn", "bin", "Debug")));
            try
            {
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                string folder = SavedProject(runner, output);
                string run = Path.Combine(folder, "ForteProject.analysis", "Nominal");
                IFullContext context = runner.Session.CommandManager.RootContext;
                Project project = runner.Session.Project;
                DataContainerReference forte = project.GetContainers().Single(c => project.GetContainerType(c) == "Melmedex.ForteAddin.Addin:ForteSetupContainer");

                // The launch waits on its run; the stop comes from another thread while it waits, as from the host's menu.
                var launch = new Thread(() => context.InvokeAsync("LaunchForteSessionFresh", new ArgumentDictionary { { "Container", forte }, { "Component", 11 } }).Wait());
                launch.Start();
                // Waits up to 60 seconds for the run's RUNNING marker before stopping it, so the
                // stop arrives while the run is going.
                var clock = Stopwatch.StartNew();
                while (!File.Exists(Path.Combine(run, "RUNNING")) && clock.Elapsed < TimeSpan.FromSeconds(60)) Thread.Sleep(50);
                // The solution status is read while the run is going, and checked only after the
                // launch has ended.
                var status = new Melmedex.ForteAddin.Queries.GetSolutionStatus { Container = forte, Status = new Output<int>() };
                context.InvokeAsync(status).Wait();
                Assert.True(runner.Run(new[] { "StopRunningSolution Container=$forte" }) == 0, output.ToString());
                // Join waits for the launch to return after the stop before the marker files are
                // checked.
                launch.Join();

                Assert.Equal(1, status.Status.Get());
                Assert.True(File.Exists(Path.Combine(run, "STOPPED")), output.ToString());
                Assert.False(File.Exists(Path.Combine(run, "COMPLETE")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("AWP_ROOT182", null);
            }
        }

        [Fact]
        public void AFreshLaunchWhoseIceSolverSetupHasNoSolverSettingsReportsWhyNoSessionStarted()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(RunTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("AWP_ROOT182", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "ForteStandIn", "bin", "Debug")));
            try
            {
                var output = new StringWriter();
                // Summaries of every standard message the framework publishes while the journal
                // runs.
                var messages = new System.Collections.Generic.List<string>();
                JournalRunner runner = HostRun.Start(output);
                // Subscribed after the host starts and before the journal runs, so the launch's
                // messages are caught.
                Melmedex.Core.Events.EventManager.FrameworkInstance.Published += (sender, e) =>
                {
                    var message = e.Event as Melmedex.Core.Events.StandardMessageEvent;
                    if (message != null) messages.Add(message.Summary);
                };
                // No command fails: the launch reports the missing settings file as a message
                // instead.
                Assert.True(runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=\"Forte\" -> forte",
                    "LaunchForteSessionFresh Container=$forte Component=11",
                }) == 0, output.ToString());

                // The Forte input is saved from the ICE Solver Setup's icSolverSettings.txt, which no one gave it.
                Assert.Contains(messages, m => m.StartsWith("Forte: Could not find file", StringComparison.Ordinal) && m.Contains("icSolverSettings.txt"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("AWP_ROOT182", null);
            }
        }

        [Fact]
        public void AFreshLaunchSavesTheIceSolverSetupsForteInputAndRunsTheProjectTheSessionBuildsFromIt()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(RunTests).Assembly.CodeBase).LocalPath);
            string stubs = Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs"));
            Environment.SetEnvironmentVariable("AWP_ROOT182", Path.Combine(stubs, "ForteStandIn", "bin", "Debug"));
            // The ICE Solver Setup's update asks the geometry editor for the engine's data.
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.Combine(stubs, "DesignModelerStandIn", "bin", "Debug"));
            try
            {
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                // Copies the solver settings file from Melmedex.Tests.P050.SettingsTests into the
                // ICE Solver Setup, updates it, has it save the Forte input, then launches a fresh
                // Forte session on that input.
                Assert.True(runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                    "Schematic.GetContainer System=$sys ComponentName=\"Forte\" -> forte",
                    "ICEngine.ICECopyFile contRef=$setup iFilePath=\"" + Melmedex.Tests.P050.SettingsTests.SolverSettingsFile() + "\"",
                    "ICEngine.UpdateICESetupComponent Container=$setup",
                    "SendSaveCommandToICE Container=$forte",
                    "LaunchForteSessionFresh Container=$forte Component=11",
                }) == 0, output.ToString());

                Project project = runner.Session.Project;
                // The same cell folder SavedProject writes into; the fresh launch builds its
                // project there.
                string folder = project.FileManager.GetAddinDirectoryPath(project.FileManager.DesignPointWorkDirectoryName, "SYS", "Forte", false);
                Assert.True(File.Exists(Path.Combine(folder, "ForteProject.analysis", "Nominal", "COMPLETE")), output.ToString());
                DataContainerReference cell = project.GetContainers().Single(c => project.GetContainerType(c) == "Melmedex.ForteAddin.Addin:ForteSetupContainer");
                DataReference setup = project.GetDataReferencesByType(cell, "ForteSetupData")[0];
                // As in the update test, a session that has already exited passes; a live one gets
                // 30 seconds to exit.
                Process session = Process.GetProcesses().FirstOrDefault(p => p.Id == (int)project.GetProperty(setup, "ProcessId"));
                Assert.True(session == null || session.WaitForExit(30000), "the session did not exit");
            }
            finally
            {
                Environment.SetEnvironmentVariable("AWP_ROOT182", null);
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }
        }
    }
}
