/*
 * Runs Icepak system jobs end to end through journal lines and checks the program connection, cell
 * states and project files they leave. xUnit builds a fresh instance per test, so each test gets
 * its own input folder and host runner from the constructor. Dispose calls IceLauncher.Close
 * before exiting the runner and deleting that folder. The tests import a two-block board, open it
 * with Edit, drive setup and solution updates, and finish with ExitProgram so the program has quit
 * and its connection is gone before Dispose runs.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.IceUtils;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P051
{
    /// <summary>The Icepak jobs from the start, with the Icepak program (its stand-in, installed under AWP_ROOT/Icepak).</summary>
    public class IcepakJobTests : IDisposable
    {
        private readonly string input = Path.Combine(Path.GetTempPath(), "icepak-051-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// This field is not readonly because the later-start test exits this runner and starts
        /// another, which Dispose then exits.
        /// </summary>
        private JournalRunner runner;

        public IcepakJobTests()
        {
            Directory.CreateDirectory(input);
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            // Close runs before the runner exits; ExitProgram has already waited for the exit
            // thread, so Close does not race it.
            IceLauncher.Close();
            runner.Exit();
            Directory.Delete(input, true);
        }

        // The program's exit thread drops its connection; the test waits for it, so that the next Close does not
        // read the connections while that thread changes them.
        private void ExitProgram()
        {
            // The GUID and connector are taken before Exit, while the setup still maps to a live
            // connection.
            Guid connection = ConnectionGuid;
            IceConnector connector = IceLauncher.GetConnection(connection);
            Run("Exit Container=$setup");
            // Waiting on the process also raises its exit event where no thread has raised it yet.
            Assert.True(connector.RunningProcess.WaitForExit(30000));
            // This polls up to 600 times at 50 ms, about 30 seconds, for the exit thread to remove
            // the connection.
            for (int wait = 0; wait < 600 && IceLauncher.GetConnection(connection) != null; wait++) System.Threading.Thread.Sleep(50);
            Assert.Null(IceLauncher.GetConnection(connection));
        }

        private void Run(params string[] lines)
        {
            // failed counts the journal lines that did not run, and the output so far becomes the
            // assertion message.
            int failed = runner.Run(lines);
            Assert.True(failed == 0, output.ToString());
        }

        /// <summary>A new Icepak system with an Icepak project (a folder with a model of two blocks) imported into its setup.</summary>
        private void ImportBoard(string model = "chip 4\nregulator 2.5\n")
        {
            // The board folder is the imported Icepak project, and its model file holds one block
            // per line as a name and a value.
            string board = Path.Combine(input, "board");
            Directory.CreateDirectory(board);
            File.WriteAllText(Path.Combine(board, "model"), model);
            // $sys is set, but the containers are looked up by the system name Icepak.
            Run("Schematic.CreateSystemFromTemplate Template=Icepak -> sys",
                "Schematic.GetContainer System=Icepak ComponentName=IcePakSetupCellTemplate -> setup",
                "Schematic.GetContainer System=Icepak ComponentName=IcePakSolutionCellTemplate -> solution",
                "Import Container=$setup FilePath=" + board);
        }

        private Project Project { get { return runner.Session.Project; } }

        /// <summary>
        /// Last picks the newest setup container, so after a reopen the properties follow the
        /// project that is currently loaded.
        /// </summary>
        private DataContainerReference Setup { get { return Project.GetContainersByType("Melmedex.IcePak.Core.Addin:SetupContainer").Last(); } }

        private Guid ConnectionGuid
        {
            get { return (Guid)Project.GetProperty(Project.GetDataReferencesByType(Setup, "IcePakSetup").First(), "ConnectionGuid"); }
        }

        /// <summary>The Icepak project of the setup, as the program has it.</summary>
        private string ProjectDirectory
        {
            // The Icepak project sits in an IcepakProj folder under the system's Icepak working
            // directory.
            get { return Path.Combine(Melmedex.IceUtils.Utilities.GetSystemWorkingDirectory(runner.Session.CommandManager.RootContext, Setup, "Icepak"), "IcepakProj"); }
        }

        [Fact]
        public void EditOpensTheImportedProjectInTheProgramAndExitClosesIt()
        {
            ImportBoard();

            Run("Edit Container=$setup", "IsIcepakBusy Container=$setup");

            IceConnector connector = IceLauncher.GetConnection(ConnectionGuid);
            Assert.True(IceLauncher.IsIcepakRunning(ConnectionGuid));
            // The program was started with the copied project's folder on its command line, and
            // the copy holds the model's lines unchanged.
            Assert.Contains(ProjectDirectory, connector.RunningProcess.StartInfo.Arguments);
            Assert.Equal(new[] { "chip 4", "regulator 2.5" }, File.ReadAllLines(Path.Combine(ProjectDirectory, "model")));
            Assert.Contains("IcepakBusy = False", output.ToString());

            ExitProgram();
            Assert.False(IceLauncher.IsIcepakRunning(ConnectionGuid));
        }

        [Fact]
        public void UpdatingTheSetupSolvesInTheProgramAndTheSolutionRunsTheSolverJob()
        {
            ImportBoard();
            Run("Edit Container=$setup", "GetIcePakCellState Container=$setup");
            // Cancelled is the solution-cell state this test expects right after Edit, before any
            // update.
            Assert.Contains("State = Cancelled", output.ToString());

            Run("UpdateSetupContainer Container=$setup", "IsIcepakBusy Container=$setup");
            Assert.Contains("UpdateState = Updating", output.ToString());
            // The program solved and wrote the job the solution runs in batch.
            Assert.Contains("chip 2", File.ReadAllText(Path.Combine(ProjectDirectory, "IcepakProj.cfd.dat")));
            Assert.True(File.Exists(Path.Combine(ProjectDirectory, "launcher.txt")));

            // Deleting the setup's result file proves that the solution update writes it again.
            File.Delete(Path.Combine(ProjectDirectory, "IcepakProj.cfd.dat"));
            Run("UpdateSolutionContainer Container=$solution", "GetIcePakCellState Container=$solution");
            Assert.Contains("UpdateState = Succeeded", output.ToString());
            Assert.Contains("State = UpToDate", output.ToString());
            // Each block's value is halved in the results: 4 becomes 2 and 2.5 becomes 1.25.
            Assert.Equal(new[] { "chip 2", "regulator 1.25" }, File.ReadAllLines(Path.Combine(ProjectDirectory, "IcepakProj.cfd.dat")));
            ExitProgram();
        }
    
        [Fact]
        public void TheSetupCellsUpdateWaitsForTheProgramSoTheSolutionUpdatesStraightAfter()
        {
            ImportBoard();
            // Updating the component rather than the setup container must wait for the program, so
            // the solution update that follows in the same run succeeds.
            Run("Schematic.GetComponent System=$sys Name=IcePakSetupCellTemplate -> setupcell", "Edit Container=$setup",
                "Schematic.UpdateComponent Component=$setupcell", "UpdateSolutionContainer Container=$solution", "GetIcePakCellState Container=$solution");

            Assert.Contains("UpdateState = Succeeded", output.ToString());
            Assert.Contains("State = UpToDate", output.ToString());
            Assert.Equal(new[] { "chip 2", "regulator 1.25" }, File.ReadAllLines(Path.Combine(ProjectDirectory, "IcepakProj.cfd.dat")));
            ExitProgram();
        }

        [Fact]
        public void ASecondSolveKeepsTheResultsItWrites()
        {
            ImportBoard();
            // The solution is updated twice in a row, so the second solve replaces the first one's
            // results.
            Run("Schematic.GetComponent System=$sys Name=IcePakSetupCellTemplate -> setupcell", "Edit Container=$setup",
                "Schematic.UpdateComponent Component=$setupcell", "UpdateSolutionContainer Container=$solution",
                "UpdateSolutionContainer Container=$solution");

            // The second solve's results replace the first's in the project (unregistered, not deleted) and stay on disk.
            Assert.True(File.Exists(Path.Combine(ProjectDirectory, "IcepakProj.cfd.dat")));
            Assert.False(Project.FileManager.HasFilesToRepair());
            ExitProgram();
        }

        [Fact]
        public void ALaterStartSolvesTheOpenedProjectInItsFilesFolder()
        {
            string project = Path.Combine(input, "board.wbpj");
            ImportBoard();
            Run("Schematic.GetComponent System=$sys Name=IcePakSetupCellTemplate -> setupcell", "Edit Container=$setup",
                "Schematic.UpdateComponent Component=$setupcell");
            ExitProgram();
            // The program has exited before the save, and the project goes to input/board.wbpj.
            Run("Project.Save FilePath=\"" + project + "\" Overwrite=true");
            string first = ProjectDirectory;
            runner.Exit();
            // The first start's folder is gone (a cleaned temporary folder); a later start opens the project and solves it.
            Directory.Delete(first, true);
            // The new runner writes to the same output writer, so the failure messages hold both
            // runs.
            runner = HostRun.Start(output);
            Run("Project.Open FilePath=\"" + project + "\"", "Schematic.GetContainer System=Icepak ComponentName=IcePakSolutionCellTemplate -> solution");
            // Opening input/board.wbpj puts the working directory under the board_files folder
            // beside it.
            Assert.StartsWith(Path.Combine(input, "board_files"), ProjectDirectory);
            File.Delete(Path.Combine(ProjectDirectory, "IcepakProj.cfd.dat"));
            Run("UpdateSolutionContainer Container=$solution");

            Assert.Equal(new[] { "chip 2", "regulator 1.25" }, File.ReadAllLines(Path.Combine(ProjectDirectory, "IcepakProj.cfd.dat")));
        }

        [Fact]
        public void ASolveTheProgramCannotDoLeavesTheCellsToBeUpdatedAndWritesNoResults()
        {
            // An empty model gives the program no blocks to solve.
            ImportBoard("");
            Run("Edit Container=$setup", "UpdateSetupContainer Container=$setup", "IsIcepakBusy Container=$setup");

            IceState state = IceLauncher.GetState(ConnectionGuid);
            // The connection's state records the error command, and both cells stay
            // UpdateRequired.
            Assert.Equal("SOLUTION_ERROR", state.Command);
            Assert.Equal(Melmedex.ProjectSchematic.State.UpdateRequired, state.SetupState);
            Assert.Equal(Melmedex.ProjectSchematic.State.UpdateRequired, state.SolutionState);
            Assert.False(File.Exists(Path.Combine(ProjectDirectory, "IcepakProj.cfd.dat")));
            ExitProgram();
        }
    }
}
