/*
 * Runs the Icepak GUI add-in's menu entries through gui journal lines on the one Icepak system
 * made in the constructor. Each test checks the project folder, the program connection, the
 * recent-file list, the cell properties or the solution's applicability specs. Every test gets its
 * own temporary input folder holding a two-block board, and its own project folder through
 * MELMEDEX_PROJECT_DIR, which is set before the host starts. A menu entry that is not offered
 * makes its journal line fail, so several tests assert a failed count of 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Host;
using Melmedex.IceUtils;
using Melmedex.JobManager.Data;
using Melmedex.Tests.Host;
using Melmedex.Utilities;
using Xunit;

namespace Melmedex.Tests.P052
{
    /// <summary>The Icepak GUI add-in's menu operations, run from the start as the host's menus run them, with the Icepak program's stand-in.</summary>
    public class IcepakGuiTests : IDisposable
    {
        private readonly string input = Path.Combine(Path.GetTempPath(), "icepak-052-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public IcepakGuiTests()
        {
            Directory.CreateDirectory(Path.Combine(input, "board"));
            File.WriteAllText(Path.Combine(input, "board", "model"), "chip 4\nregulator 2.5\n");
            // A project folder of its own: the import is offered only while the setup's project folder is empty.
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", Path.Combine(input, "project"));
            // The host starts after the variable is set, so its project folder is the one under
            // input.
            runner = HostRun.Start(output);
            Run("Schematic.CreateSystemFromTemplate Template=Icepak",
                "Schematic.GetContainer System=Icepak ComponentName=IcePakSetupCellTemplate -> setup",
                "Schematic.GetContainer System=Icepak ComponentName=IcePakSolutionCellTemplate -> solution");
        }

        public void Dispose()
        {
            IceLauncher.Close();
            runner.Exit();
            // The variable is cleared so hosts started by later tests in the process use their
            // default project folder.
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", null);
            Directory.Delete(input, true);
        }

        private void Run(params string[] lines)
        {
            int failed = runner.Run(lines);
            Assert.True(failed == 0, output.ToString());
        }

        // The program's exit thread drops its connection; the test waits for it, so that the next Close does not
        // read the connections while that thread changes them.
        private void ExitProgram()
        {
            Guid connection = ConnectionGuid;
            IceConnector connector = IceLauncher.GetConnection(connection);
            Run("Exit Container=$setup");
            // Waiting on the process also raises its exit event where no thread has raised it yet.
            Assert.True(connector.RunningProcess.WaitForExit(30000));
            for (int wait = 0; wait < 600 && IceLauncher.GetConnection(connection) != null; wait++) System.Threading.Thread.Sleep(50);
            Assert.Null(IceLauncher.GetConnection(connection));
        }

        private Project Project { get { return runner.Session.Project; } }

        /// <summary>
        /// Single works here because the constructor made exactly one Icepak system; a second setup
        /// container would make this lookup throw.
        /// </summary>
        private DataContainerReference Setup { get { return Project.GetContainersByType("Melmedex.IcePak.Core.Addin:SetupContainer").Single(); } }

        private DataContainerReference Solution { get { return Project.GetContainersByType("Melmedex.IcePak.Core.Addin:SolutionContainer").Single(); } }

        /// <summary>
        /// Returns the first entity of the given type in the container.
        /// </summary>
        private DataReference Entity(DataContainerReference container, string type) { return Project.GetDataReferencesByType(container, type).First(); }

        private Guid ConnectionGuid { get { return (Guid)Project.GetProperty(Entity(Setup, "IcePakSetup"), "ConnectionGuid"); } }

        private string ProjectDirectory
        {
            get { return Path.Combine(Melmedex.IceUtils.Utilities.GetSystemWorkingDirectory(runner.Session.CommandManager.RootContext, Setup, "Icepak"), "IcepakProj"); }
        }

        [Fact]
        public void ImportProjectCopiesThePickedFolderOpensItInTheProgramAndIsThenNoLongerOffered()
        {
            string board = Path.Combine(input, "board");
            // Each gui line names the menu entry, selects the cell and answers its file picker
            // with the board folder.
            Run("gui \"Import Icepak Project\" select=$setup file=" + board, "gui \"Edit...\" select=$setup", "IsIcepakBusy Container=$setup");

            Assert.Equal(new[] { "chip 4", "regulator 2.5" }, File.ReadAllLines(Path.Combine(ProjectDirectory, "model")));
            Assert.True(IceLauncher.IsIcepakRunning(ConnectionGuid));
            // The import is recorded among the recently used files under the folder path, with the
            // ImportedIcepakProject type.
            Assert.Contains(RecentlyUsedFilesManager.GetFileList(), f => f.Name == board && f.Type == "ImportedIcepakProject");
            // The setup holds a model now: an import would overwrite it, so the menu hides both imports.
            Assert.Equal(1, runner.Run(new[] { "gui \"Import Icepak Project\" select=$setup file=" + board }));
            Assert.Equal(1, runner.Run(new[] { "gui \"Import Icepak Project From .tzr\" select=$setup file=" + board }));
            ExitProgram();
        }

        [Fact]
        public void TheRunningProgramTakesItsSystemsIdWhenTheSchematicsCellsChange()
        {
            Run("Import Container=$setup FilePath=" + Path.Combine(input, "board"), "Edit Container=$setup");
            IceConnector connector = IceLauncher.GetConnection(ConnectionGuid);
            // Another system made: the schematic's coordinate map changes, and the program's title takes the id (A).
            Run("Schematic.CreateSystemFromTemplate Template=\"System Coupling\"");
            // SystemCoordinate is read from the connector fetched before the schematic change, so
            // the program's running connection took the new id.
            Assert.Equal("A", connector.SystemCoordinate);
            ExitProgram();
        }

        [Fact]
        public void ImportOfAProjectFolderThatIsGoneTellsTheUserWhy()
        {
            TextWriter console = Console.Out;
            StringWriter shown = new StringWriter();
            // Console output is captured only for this run and is restored in the finally block.
            Console.SetOut(shown);
            try
            {
                Run("gui \"Import Icepak Project\" select=$setup file=" + Path.Combine(input, "gone"));
            }
            finally
            {
                Console.SetOut(console);
            }
            // The error the add-in publishes is shown, as the host's message view shows it.
            Assert.Contains("The specified project does not exist", shown.ToString());
            // Nothing was copied into the project folder.
            Assert.False(File.Exists(Path.Combine(ProjectDirectory, "model")));
        }

        [Fact]
        public void ImportFromTzrUnpacksTheArchiveIntoTheProjectFolder()
        {
            string archive = Path.Combine(input, "board.tzr");
            // tar packs the board folder, with board/ as the path prefix, into a gzipped board.tzr
            // in the input folder.
            Process tar = Process.Start(new ProcessStartInfo("tar", "czf board.tzr board") { WorkingDirectory = input, UseShellExecute = false });
            tar.WaitForExit();
            Run("gui \"Import Icepak Project From .tzr\" select=$setup file=" + archive, "IsIcepakBusy Container=$setup");

            Assert.Equal(new[] { "chip 4", "regulator 2.5" }, File.ReadAllLines(Path.Combine(ProjectDirectory, "model")));
            // The archive's top folder is unpacked into the project folder itself, so no board
            // folder is left beside it.
            Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(ProjectDirectory), "board")));
            ExitProgram();
        }

        [Fact]
        public void SetCaseFileNeedsTheDataFileBesideTheCase()
        {
            string run = Path.Combine(input, "run");
            Directory.CreateDirectory(run);
            File.WriteAllText(Path.Combine(run, "board.cfd.cas"), "chip\n");
            // With only the .cas file present the import fails, and CaseFile stays unset.
            Assert.Equal(1, runner.Run(new[] { "gui \"Set Case File...\" select=$solution file=" + Path.Combine(run, "board.cfd.cas") }));
            Assert.Contains("Failed to Import the case and data files.", output.ToString());
            Assert.Null(Project.GetProperty(Entity(Solution, "IcePakResults"), "CaseFile"));

            File.WriteAllText(Path.Combine(run, "board.cfd.dat"), "chip 2\n");
            // file=Cancel answers the picker with a cancel, which leaves CaseFile null even though
            // both files are now present.
            Run("gui \"Set Case File...\" select=$solution file=Cancel");
            Assert.Null(Project.GetProperty(Entity(Solution, "IcePakResults"), "CaseFile"));
            Run("gui \"Set Case File...\" select=$solution file=" + Path.Combine(run, "board.cfd.cas"));
            DataReference caseFile = (DataReference)Project.GetProperty(Entity(Solution, "IcePakResults"), "CaseFile");
            DataReference dataFile = (DataReference)Project.GetProperty(Entity(Solution, "IcePakResults"), "DataFile");
            // Both files are registered, and each keeps its own file name.
            Assert.Equal("board.cfd.cas", Path.GetFileName((string)Project.GetProperty(caseFile, "Location")));
            Assert.Equal("board.cfd.dat", Path.GetFileName((string)Project.GetProperty(dataFile, "Location")));
        }

        [Fact]
        public void EnableUpdateIsOfferedOnlyWhileTheSetupStateIsUnknownAndMarksTheSetupModified()
        {
            // The new setup's state is not Unknown, so the entry is not offered and the line
            // fails.
            Assert.Equal(1, runner.Run(new[] { "gui \"Enable Update\" select=$setup" }));

            Project.SetProperty(Entity(Setup, "IcePakSetup"), "State", Melmedex.ProjectSchematic.State.Unknown);
            // Setting the state directly does not mark the setup modified; only running the menu
            // entry does.
            Assert.False(Project.IsModified(Setup));
            Run("gui \"Enable Update\" select=$setup");
            Assert.True(Project.IsModified(Setup));
        }

        [Fact]
        public void TheSolutionFilterOffersTheThreeRunModesAndHidesTheRsmDesignPointSettings()
        {
            // The factory builds the applicability evaluator registered for the solution container
            // type, and the result is cast to the filter evaluator.
            var evaluator = (Melmedex.Addins.Infrastructure.Applicability.ApplicabilityFilterEvaluator)Factory<IApplicabilityEvaluator>.Create("Melmedex.IcePak.Core.Addin:SolutionContainer");
            var specs = evaluator.Evaluate(runner.Session.CommandManager.RootContext, Solution);

            // The specs are indexed first by entity and then by property name.
            var updateOption = (EnumSpec<JobRunMode>)specs[Entity(Solution, "ComponentSolveSettingsForAddin")]["UpdateOption"];
            // The options are member names; the modes 051 compares against (InteractiveSolve, UpdateRemote) are the same members.
            Assert.True(new[] { JobRunMode.InteractiveSolve, JobRunMode.Concurrent, JobRunMode.UpdateRemote }
                .SequenceEqual(updateOption.Options.Select(o => (JobRunMode)Enum.Parse(typeof(JobRunMode), o))), string.Join(",", updateOption.Options));
            // The labels follow the same order as the three options.
            Assert.Equal(new[] { "Run in Foreground", "Run in Background", "Submit to Remote Solve Manager" }, updateOption.OptionLabels);
            // The RSM design-point update flag is present but hidden.
            Assert.Equal(ExposureLevel.Hidden, specs[Entity(Solution, "ComponentSettingsForRsmDpUpdate")]["UpdateViaRsm"].Exposure);
        }
    }
}
