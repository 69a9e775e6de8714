/*
 * Tests run the Icepak add-in's launcher against the program found under AWP_ROOT. Each test
 * starts a fresh host session, adds a setup cell in a new container, creates a unique temporary
 * project folder, and launches the program for that cell. A successful launch writes the
 * connection's guid into the cell, and every later launcher query goes through
 * cell.ConnectionGuid. Dispose closes the launcher, exits the host and deletes the folder, in that
 * order. A second class checks installation detection, version lookup from the environment, and
 * backup file name collection, each in its own temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Host;
using Melmedex.IceUtils;
using Melmedex.ProjectSchematic;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P053
{
    /// <summary>A setup cell as the Icepak add-in keeps it: the connection's guid and the cell state.</summary>
    [DataEntity("IcePakSetup")]
    public class IceCell : DataObject
    {
        public IceCell(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>
        /// Holds Guid.Empty until a successful launch writes the connection's guid here, and the
        /// first test checks for exactly that change.
        /// </summary>
        [Spec] public Guid ConnectionGuid;
        [Spec] public State State;
    }

    /// <summary>Launching Icepak (its stand-in, installed under AWP_ROOT/Icepak) and talking to it over the helpers' line protocol.</summary>
    public class IceLauncherTests : IDisposable
    {
        private readonly JournalRunner runner;
        private readonly IFullContext context;
        private readonly IceCell cell;
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each test instance gets its own
        /// folder and model files never carry over between tests.
        /// </summary>
        private readonly string project = Path.Combine(Path.GetTempPath(), "icepak-053-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Connector events can arrive on another thread, so every add and read of this list is
        /// done under a lock on the list itself.
        /// </summary>
        private readonly List<string> messages = new List<string>();

        /// <summary>
        /// The container is added to the project before the cell is made inside it, so the cell's
        /// data reference can be resolved when the launcher is given it.
        /// </summary>
        public IceLauncherTests()
        {
            runner = HostRun.Start(new StringWriter());
            context = runner.Session.CommandManager.RootContext;
            DataObjectContainer container = new DataObjectContainer("IcePakSetupContainer");
            context.Project.AddContainer(container, "Setup", "test");
            cell = new IceCell("Setup", container);
            Directory.CreateDirectory(project);
        }

        public void Dispose()
        {
            // The launcher's connections are closed while the host session still exists, and only
            // then is the session exited.
            IceLauncher.Close();
            runner.Exit();
            // The delete is recursive because the program writes model, saved and result files
            // into the folder.
            Directory.Delete(project, true);
        }

        /// <summary>
        /// The folder is the program's only argument, and it is quoted so that a temporary path
        /// with spaces stays one argument.
        /// </summary>
        private ContainerInfo Icepak(string program)
        {
            ContainerInfo info = new ContainerInfo();
            info.ProcessStartInfo.FileName = program;
            info.ProcessStartInfo.Arguments = "\"" + project + "\"";
            return info;
        }

        private string InstalledIcepak
        {
            // If AWP_ROOT is unset, Path.Combine receives null and throws ArgumentNullException,
            // so these tests need the variable set.
            get { return Path.Combine(Environment.GetEnvironmentVariable("AWP_ROOT"), "Icepak", "bin", "icepak"); }
        }

        private IceConnector Launch(string geometryFile)
        {
            // A false return fails the test here, and cell.ConnectionGuid is read only after a
            // successful launch, because that is when it becomes available.
            Assert.True(IceLauncher.LaunchProduct(context, Icepak(InstalledIcepak), Guid.Empty, cell.GetDataReference(), null, "SYS", geometryFile, false, true, true));
            IceConnector connector = IceLauncher.GetConnection(cell.ConnectionGuid);
            // The handler is attached after the launch, so any message raised during the launch is
            // not recorded. The solve test only looks for one sent later.
            connector.MessageEvent += m => { lock (messages) messages.Add(m); };
            return connector;
        }

        [Fact]
        public void LaunchConnectsBackSendsTheGeometryAndCloseEndsTheProgram()
        {
            string geometry = Path.Combine(project, "board.txt");
            File.WriteAllText(geometry, "chip 4\nregulator 2\n");

            IceConnector connector = Launch(geometry);

            Assert.NotEqual(Guid.Empty, cell.ConnectionGuid);
            // The process actually started runs with connection arguments ahead of the folder, so
            // the launcher rewrites the arguments it was given.
            Assert.StartsWith("-wb 1 -wb_port ", connector.RunningProcess.StartInfo.Arguments);
            Assert.Contains("-wb_clientIP localhost", connector.RunningProcess.StartInfo.Arguments);
            Assert.True(IceLauncher.IsIcepakRunning(cell.ConnectionGuid));
            // The geometry went over the link when it opened, and the program took it into its model.
            Assert.True(IceLauncher.GetRefreshInputState(cell.ConnectionGuid));
            // The model file holds the geometry line for line, for example "chip 4" and then
            // "regulator 2".
            Assert.Equal(new[] { "chip 4", "regulator 2" }, File.ReadAllLines(Path.Combine(project, "model")));
            // This polls every 50 ms, up to 100 times, for about 5 seconds. It never fails on its
            // own, so a timeout shows up as the next assertion failing.
            for (int wait = 0; wait < 100 && connector.CurrentState.Command != "LOADING_DONE"; wait++) Thread.Sleep(50);
            Assert.Equal(State.UpdateRequired, IceLauncher.GetState(cell.ConnectionGuid).SetupState);

            IceLauncher.Exit(context, cell.GetDataReference());
            // The program has up to 10 seconds to end after Exit.
            Assert.True(connector.RunningProcess.WaitForExit(10000));
            Assert.False(IceLauncher.IsIcepakRunning(cell.ConnectionGuid));
            // The exit thread drops the connection (waited for, so that Close does not read the connections meanwhile).
            for (int wait = 0; wait < 200 && IceLauncher.GetConnection(cell.ConnectionGuid) != null; wait++) Thread.Sleep(50);
            Assert.Null(IceLauncher.GetConnection(cell.ConnectionGuid));
        }

        [Fact]
        public void SaveAndAnInteractiveSolveWaitForTheProgramsAnswer()
        {
            string geometry = Path.Combine(project, "board.txt");
            File.WriteAllText(geometry, "chip 4\n");
            Launch(geometry);

            IceLauncher.SendMessage(context, cell.GetDataReference(), "Save", "");
            // The save file is named after the project folder, for example
            // "icepak-053-<hex>/icepak-053-<hex>.ice.xml", and it already exists when SendMessage
            // returns.
            Assert.True(File.Exists(Path.Combine(project, Path.GetFileName(project) + ".ice.xml")));
            // After a save, the program is no longer reported busy.
            Assert.False(IceLauncher.IsIcepakBusy(cell.ConnectionGuid));

            // A solve with an argument waits for SOLUTION_DONE, which brings both cells up to date.
            IceLauncher.SendMessage(context, cell.GetDataReference(), "SOLVE", "1");
            // Because the call waits, the reply state can be read as soon as SendMessage returns.
            Assert.Equal("SOLUTION_DONE", IceLauncher.GetState(cell.ConnectionGuid).Command);
            Assert.Equal(State.UpToDate, IceLauncher.GetState(cell.ConnectionGuid).SolutionState);
            // The result file is named after the folder with ".cfd.dat", in the same way as the
            // saved project.
            Assert.Contains("chip 2", File.ReadAllText(Path.Combine(project, Path.GetFileName(project) + ".cfd.dat")));
            // The lock keeps a late event handler from changing the list while it is being
            // searched.
            lock (messages) Assert.Contains(messages, m => m.StartsWith("SOLUTION_DONE "));
        }

        [Fact]
        public void AProgramThatEndsWithoutConnectingIsNotLaunched()
        {
            // /bin/true exits at once without opening the link back, so LaunchProduct returns
            // false instead of hanging.
            Assert.False(IceLauncher.LaunchProduct(context, Icepak("/bin/true"), Guid.Empty, cell.GetDataReference(), null, "SYS", "", false, true, true));
            Assert.False(IceLauncher.IsIcepakRunning(cell.ConnectionGuid));
            // Messages to a cell whose program is not running are dropped.
            IceLauncher.SendMessage(context, cell.GetDataReference(), "Save", "");
        }
    }

    public class IceUtilitiesTests
    {
        [Fact]
        public void AnInstallationWithAnEmptyFolderIsIncompleteAndTheVersionThenComesFromTheEnvironment()
        {
            string root = Path.Combine(Path.GetTempPath(), "icepak-root-" + Guid.NewGuid().ToString("N"));
            // Only the bin folder exists at first. The empty file written next is enough to count
            // as installed, so the check looks at the file being present, not at its contents.
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            try
            {
                Assert.False(Melmedex.IceUtils.Utilities.IsIcepakInstalled(root));
                File.WriteAllText(Path.Combine(root, "bin", "icepak"), "");
                Assert.True(Melmedex.IceUtils.Utilities.IsIcepakInstalled(root));
                // A root that does not exist gives false rather than an exception.
                Assert.False(Melmedex.IceUtils.Utilities.IsIcepakInstalled(Path.Combine(root, "missing")));

                // Environment variables are shared by the whole process, and InstalledIcepak reads
                // AWP_ROOT, so the old value is kept and restored in finally.
                string awpRoot = Environment.GetEnvironmentVariable("AWP_ROOT");
                Environment.SetEnvironmentVariable("AWP_ROOT", root);
                Environment.SetEnvironmentVariable("IcePak_Version", null);
                try
                {
                    // With IcePak_Version removed, the version lookup fails with
                    // CommandFailedException.
                    Assert.Throws<CommandFailedException>(() => Melmedex.IceUtils.Utilities.GetIcePakVersion());
                    Environment.SetEnvironmentVariable("IcePak_Version", "17.2");
                    Assert.Equal("17.2", Melmedex.IceUtils.Utilities.GetIcePakVersion());
                }
                finally
                {
                    Environment.SetEnvironmentVariable("AWP_ROOT", awpRoot);
                    // IcePak_Version is removed rather than restored, so it is unset after the
                    // test whatever it was before.
                    Environment.SetEnvironmentVariable("IcePak_Version", null);
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void BackupNamesTakeExistingPlainFilesAndExpandPatterns()
        {
            string dir = Path.Combine(Path.GetTempPath(), "icepak-backup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Of the four files, the backup list takes the plain "model" file and both ".step"
                // files from a pattern, and leaves out "notes.txt".
                foreach (string name in new[] { "model", "a.step", "b.step", "notes.txt" }) File.WriteAllText(Path.Combine(dir, name), "");
                List<string> names = Melmedex.IceUtils.Utilities.GetBackupAddinFileNames(null, dir);
                // The returned order is not relied on. File names are compared, so the check
                // passes whether the entries are bare names or full paths.
                names.Sort();
                Assert.Equal(new[] { "a.step", "b.step", "model" }, names.ConvertAll(Path.GetFileName).ToArray());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
