/*
 * Drives the AUTODYN add-in through journal lines run by a host session, then checks the project
 * state, files and program link that each command leaves behind. The constructor gives each test a
 * fresh temporary input folder and a started JournalRunner, and Dispose exits the runner and
 * deletes the folder. Import runs the legacy-import journal, which also binds $setup and $analysis
 * to the system's solution and results containers, so later journal lines in the same test can
 * name them. Setup, Link, WorkingDirectory and RegisteredFiles re-read the project on every
 * access, so they follow the latest solution cell rather than a cached one.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.AUTODYN.Commands;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Host;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Tests.Host;
using Xunit;
using Addin = Melmedex.AUTODYN.Commands.Addin;
using CommandUtilities = Melmedex.AUTODYN.Commands.Utilities;

namespace Melmedex.Tests.P008
{
    /// <summary>The jobs that import a model and run it in the AUTODYN program (its stand-in, started by the add-in).</summary>
    public class AutodynProgramJobTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format (32 hex digits, no hyphens) makes the folder name unique per
        /// instance, and xUnit builds a new instance for each test, so tests never share input
        /// files.
        /// </summary>
        private readonly string input = Path.Combine(Path.GetTempPath(), "autodyn-input-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Collects everything the journal prints. Run uses it as the failure message, and some
        /// tests search it for values the commands printed.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public AutodynProgramJobTests()
        {
            Directory.CreateDirectory(input);
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            runner.Exit();
            // The recursive flag (true) also removes subfolders that tests create, such as
            // blast_frames or build.
            Directory.Delete(input, true);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(input, name);
            // Creating the parent first lets names with a subfolder, such as
            // "blast_frames/frame1.txt", be written. The returned full path goes straight into
            // FilePath= arguments.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        private void Run(params string[] lines)
        {
            // runner.Run returns how many lines failed. Tests that expect a failure call
            // runner.Run themselves and skip this assertion.
            int failed = runner.Run(lines);
            Assert.True(failed == 0, output.ToString());
        }

        private Project Project { get { return runner.Session.Project; } }

        private DataContainerReference Cell(string type)
        {
            // The full type name is the add-in prefix plus the cell type. Last() picks the most
            // recently added container, so after a system copy, Setup and WorkingDirectory refer
            // to the copy's cell. Last() throws if no such container exists.
            return Project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:" + type).Last();
        }

        private AUTODYNSolutionDataObject Setup { get { return CommandUtilities.GetSolutionDataObjectFromContainerRef(Project, Cell("AUTODYN_Solution")); } }

        /// <summary>
        /// The tests compare this object by identity to see whether an edit reuses the open link or
        /// gets a new one.
        /// </summary>
        private AUTODYNIPC Link { get { return Addin.GetIPCForReference(runner.Session.CommandManager.RootContext, Setup.GetDataReference()); } }

        /// <summary>
        /// Backslashes are turned into '/' before the directory is taken, so a stored Windows-style
        /// path still yields the model file's folder on any platform.
        /// </summary>
        private string WorkingDirectory { get { return Path.GetDirectoryName(Setup.FileName.Replace('\\', '/')); } }

        private string[] RegisteredFiles
        {
            // Each current file reference is resolved to its data object. The tests match bare
            // names such as blast_2.ad against these entries.
            get { return Project.FileManager.CurrentFiles.Select(f => ((FileReference)Project.GetDataObject(f)).FileName).ToArray(); }
        }

        /// <summary>
        /// {0} takes the model path. The "-&gt; setup" and "-&gt; analysis" suffixes bind journal
        /// variables that later lines use as $setup and $analysis.
        /// </summary>
        private const string ImportLines = "Autodyn.ImportLegacyDatabase FilePath={0}\n"
            + "Schematic.GetContainer System=AUTODYN ComponentName=AUTODYN_Solution -> setup\n"
            + "Schematic.GetContainer System=AUTODYN ComponentName=AUTODYN_Results -> analysis";

        private void Import(string file)
        {
            // Splitting on '\n' turns the template into three separate journal lines run in one
            // batch.
            Run(string.Format(ImportLines, file).Split('\n'));
        }

        [Fact]
        public void ImportingALegacyModelMakesASystemWithTheModelAndTheFilesOfItsRun()
        {
            // The model blast_2.ad has the run name blast, so blast_1.ad, blast_1.prt and the
            // blast_frames folder match it. blastwave_1.ad has the run name blastwave and must
            // stay behind.
            string model = Write("blast_2.ad", "cycles=20");
            Write("blast_1.ad", "cycles=10");
            Write("blast_1.prt", "print");
            Write("blastwave_1.ad", "another model");
            Write("blast_frames/frame1.txt", "frame");

            Import(model);

            // Single() also asserts that the import made exactly one system.
            SystemEntity system = Schematic.StaticContainer(Project).GetDataObjectsByType<SystemEntity>().Single();
            Assert.Equal("AUTODYN", system.DisplayText);
            Assert.Contains("NameDictionary = {Setup: AUTODYN, Analysis: AUTODYN}", output.ToString());
            Assert.Equal("blast_2.ad", Path.GetFileName(Setup.FileName.Replace('\\', '/')));
            // The copied model keeps the content the test wrote, unchanged.
            Assert.Equal("cycles=20", File.ReadAllText(Setup.FileName));
            Assert.Contains("blast_2.ad", RegisteredFiles);
            Assert.Equal(State.NotYetSolved, Setup._solutionState.State);
            // The files of the same run (name up to the last '_') and its folders come along, others do not.
            Assert.True(File.Exists(Path.Combine(WorkingDirectory, "blast_1.ad")));
            Assert.True(File.Exists(Path.Combine(WorkingDirectory, "blast_1.prt")));
            Assert.True(File.Exists(Path.Combine(WorkingDirectory, "blast_frames", "frame1.txt")));
            Assert.False(File.Exists(Path.Combine(WorkingDirectory, "blastwave_1.ad")));
        }

        [Fact]
        public void ALegacyImportOfAFileThatIsNoModelMakesNoSystem()
        {
            // Run still asserts that no line failed, so a non-model file is passed over quietly
            // rather than rejected as an error.
            Run("Autodyn.ImportLegacyDatabase FilePath=" + Write("blast_1.txt", "cycles=20"));

            Assert.Empty(Schematic.StaticContainer(Project).GetDataObjectsByType<SystemEntity>());
        }

        [Fact]
        public void ImportTakesSetupFilesAndNumberedFilesButNoOtherKind()
        {
            Import(Write("plate.ad", "cycles=0"));
            string setupFile = Write("plate.fedb", "setup");
            string numbered = Write("plate.012", "numbered");

            // A .fedb setup file replaces the imported model and marks the setup's file as
            // changed.
            Run("Autodyn.Import MeshDataContainer=$setup FilePath=" + setupFile);
            Assert.Equal("plate.fedb", Path.GetFileName(Setup.FileName.Replace('\\', '/')));
            Assert.True(Setup.bFileChanged);
            // The model it replaces leaves the project.
            Assert.DoesNotContain("plate.ad", RegisteredFiles);

            // A numbered extension such as .012 is accepted as well.
            Run("Autodyn.Import MeshDataContainer=$setup FilePath=" + numbered);
            Assert.Equal("plate.012", Path.GetFileName(Setup.FileName.Replace('\\', '/')));

            // A .txt import counts as exactly one failed line, and the assertion below checks that
            // the setup keeps the .012 file.
            Assert.Equal(1, runner.Run(new[] { "Autodyn.Import MeshDataContainer=$setup FilePath=" + Write("plate.txt", "text") }));
            Assert.Equal("plate.012", Path.GetFileName(Setup.FileName.Replace('\\', '/')));
        }

        [Fact]
        public void ImportingTheSetupsOwnModelAgainKeepsTheModel()
        {
            Import(Write("dome_1.ad", "cycles=4"));

            // The path given is the setup's own copy in the working directory, so the import reads
            // and replaces the same file. The assertions check that its content and its
            // registration both survive.
            Run("Autodyn.Import MeshDataContainer=$setup FilePath=" + Setup.FileName);

            Assert.Equal("cycles=4", File.ReadAllText(Setup.FileName));
            Assert.Contains("dome_1.ad", RegisteredFiles);
        }

        [Fact]
        public void EditOpensTheModelInTheProgramSaveWritesItAndExitClosesIt()
        {
            // The first line is text the program should not keep. After the save, the file is
            // expected to hold only a header, name= with the file's stem, and the cycles line.
            Import(Write("plate_1.ad", "written by the test\ncycles=7"));

            Run("Autodyn.Edit Container=$setup");
            // The link is kept in a local so it can be compared with the one Link returns after
            // Exit.
            AUTODYNIPC link = Link;
            Assert.True(link.IsIPCOpen());
            // When started normally, the program gets the model path on its command line as -f
            // followed by the quoted path.
            Assert.Contains("-f \"" + Setup.FileName + "\"", link.AUTODYNProcess.StartInfo.Arguments);
            Assert.Equal(State.Ready, Setup._solutionState.State);

            Run("Autodyn.SaveSetup Container=$setup");
            Assert.Equal(new[] { "AUTODYN stand-in model", "name=plate_1", "cycles=7" }, File.ReadAllLines(Setup.FileName));
            // What appears in the working directory while the program runs joins the project.
            File.WriteAllText(Path.Combine(WorkingDirectory, "plate_1.adc"), "command log");
            // Registration does not happen at the moment of the write, so the test polls up to 100
            // times at 50 ms (about 5 s) and stops as soon as the name shows up.
            for (int wait = 0; wait < 100 && !RegisteredFiles.Contains("plate_1.adc"); wait++) System.Threading.Thread.Sleep(50);
            Assert.Contains("plate_1.adc", RegisteredFiles);

            Run("Autodyn.Exit SolutionDataContainer=$setup");
            // WaitForExit returns false if the process is still running after 10000 ms, which
            // fails the assertion.
            Assert.True(link.AUTODYNProcess.WaitForExit(10000));
            // The next edit gets a link of its own.
            Assert.NotSame(link, Link);
        }

        [Fact]
        public void ANewModelIsNamedAfterTheSystemAndRegisteredWhenTheProgramSavesIt()
        {
            // No import happens here, so the edit starts without a model file. The save then
            // creates model_0.ad in the working directory.
            Run("Schematic.CreateSystemFromTemplate Template=AUTODYN",
                "Schematic.GetContainer System=Autodyn ComponentName=AUTODYN_Solution -> setup",
                "Autodyn.Edit Container=$setup",
                "Autodyn.SaveSetup Container=$setup");

            Assert.Equal("model_0.ad", Path.GetFileName(Setup.FileName.Replace('\\', '/')));
            Assert.True(File.Exists(Setup.FileName));
            Assert.Contains("model_0.ad", RegisteredFiles);
            Run("Autodyn.Exit SolutionDataContainer=$setup");
        }

        [Fact]
        public void TheProjectSavedWhileTheModelIsEditedHoldsTheModel()
        {
            // The project is saved while the editor is still open. Overwrite=true lets the save
            // replace an earlier p.wbpj.
            Run("Schematic.CreateSystemFromTemplate Template=AUTODYN",
                "Schematic.GetContainer System=Autodyn ComponentName=AUTODYN_Solution -> setup",
                "Autodyn.Edit Container=$setup",
                "Project.Save FilePath=" + Path.Combine(input, "p.wbpj") + " Overwrite=true");

            // The save told the add-ins first (ProjectAboutToSave): the program saved its model, which the project holds.
            Assert.Contains("model_0.ad", RegisteredFiles);
            // The project's files go to a p_files folder beside p.wbpj. The search covers all its
            // subfolders and expects exactly one copy of the model.
            Assert.Single(Directory.GetFiles(Path.Combine(input, "p_files"), "model_0.ad", SearchOption.AllDirectories));
            Run("Autodyn.Exit SolutionDataContainer=$setup");
        }

        [Fact]
        public void ADeletedSystemsModelLeavesTheProjectsFiles()
        {
            Run("Schematic.CreateSystemFromTemplate Template=AUTODYN -> sys",
                "Schematic.GetContainer System=$sys ComponentName=AUTODYN_Solution -> setup",
                "Autodyn.Edit Container=$setup", "Autodyn.SaveSetup Container=$setup", "Autodyn.Exit SolutionDataContainer=$setup");
            Assert.Contains("model_0.ad", RegisteredFiles);

            // The deletion tells the add-ins first (SystemAboutToDelete): the setup unregisters its model.
            SystemEntity system = Schematic.StaticContainer(Project).GetDataObjectsByType<SystemEntity>().Single();
            // The deletion is invoked as a command directly, not through a journal line, and the
            // call waits until it completes.
            Melmedex.ProjectSchematic.Commands.DeleteSystemCommand.InvokeAndWait(runner.Session.CommandManager.RootContext, system.GetDataReference());
            Assert.DoesNotContain("model_0.ad", RegisteredFiles);
        }

        [Fact]
        public void ADuplicatedSystemsCopyEditsAModelOfItsOwn()
        {
            Run("Schematic.CreateSystemFromTemplate Template=AUTODYN -> sys",
                "Schematic.GetContainer System=$sys ComponentName=AUTODYN_Solution -> setup",
                "Autodyn.Edit Container=$setup", "Autodyn.SaveSetup Container=$setup", "Autodyn.Exit SolutionDataContainer=$setup");
            // The original folder is captured now, because after the copy, WorkingDirectory
            // follows the newest solution cell, which is the copy's.
            string original = WorkingDirectory;

            // The copy (SystemFullyCreated from the copy) is given a copy of the model in its own folder, which its editor saves.
            Run("Schematic.CopySystem System=$sys -> copy", "Schematic.GetContainer System=$copy ComponentName=AUTODYN_Solution -> copysetup",
                "Autodyn.Edit Container=$copysetup", "Autodyn.SaveSetup Container=$copysetup", "Autodyn.Exit SolutionDataContainer=$copysetup");

            Assert.NotEqual(original, WorkingDirectory);
            // Setup now refers to the copy. Its model keeps the file name model_0.ad but sits in a
            // different folder.
            Assert.Equal("model_0.ad", Path.GetFileName(Setup.FileName.Replace('\\', '/')));
            Assert.True(File.Exists(Setup.FileName));
        }

        [Fact]
        public void ASystemCopiedAfterAnotherIsDeletedCopiesTheModelIntoAFolderOfItsOwn()
        {
            // The quotes let a name with a space pass as one argument. This batch makes the
            // original and two copies of it.
            Run("Schematic.CreateSystemFromTemplate Template=AUTODYN Name=\"Pier 7\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=AUTODYN_Solution -> setup",
                "Autodyn.Edit Container=$setup", "Autodyn.SaveSetup Container=$setup", "Autodyn.Exit SolutionDataContainer=$setup",
                "Schematic.CopySystem System=$sys -> first", "Schematic.CopySystem System=$sys");
            // ElementAt(1) takes the second system in the schematic container's order, so one of
            // the three is deleted before a further copy is made.
            Melmedex.ProjectSchematic.Commands.DeleteSystemCommand.InvokeAndWait(runner.Session.CommandManager.RootContext,
                Schematic.StaticContainer(Project).GetDataObjectsByType<SystemEntity>().ElementAt(1).GetDataReference());
            Run("Schematic.CopySystem System=$sys");

            // The original and its two copies left: each model in its own folder.
            string[] models = Project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution").Select(c => CommandUtilities.GetSolutionDataObjectFromContainerRef(Project, c).FileName).ToArray();
            // Three solution cells remain, and Distinct on their file names requires each to point
            // at a different file.
            Assert.Equal(3, models.Distinct().Count());
        }

        [Fact]
        public void AfterACopyTheOriginalsNameFindsTheOriginalAndTheCopysNewNameTheCopy()
        {
            Run("Schematic.CreateSystemFromTemplate Template=AUTODYN Name=\"Pier 7\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=AUTODYN_Solution -> setup",
                "Schematic.CopySystem System=$sys -> copy",
                "Schematic.GetContainer System=$copy ComponentName=AUTODYN_Solution -> copysetup",
                "Schematic.GetContainer System=\"Pier 7\" ComponentName=AUTODYN_Solution -> named",
                "Schematic.RenameSystem System=$copy NewName=\"Pier 8\"",
                "Schematic.GetContainer System=\"Pier 8\" ComponentName=AUTODYN_Solution -> renamed");
            string text = output.ToString();
            // kept pulls out the value printed after "-> name" and a line starting "  Container =
            // ", capturing everything up to the next whitespace. This lets the test compare which
            // container each variable was bound to.
            System.Func<string, string> kept = name => System.Text.RegularExpressions.Regex.Match(text, "-> " + name + "\n  Container = (\\S+)").Groups[1].Value;
            // Looking up by the original name "Pier 7" after the copy still returns the original's
            // cell.
            Assert.Equal(kept("setup"), kept("named"));
            Assert.Equal(kept("copysetup"), kept("renamed"));
        }

        [Fact]
        public void UpdateOpensTheModelTheAnalysisSolvesItAndCleanRemovesTheResults()
        {
            Import(Write("slab_1.ad", "cycles=0"));

            // UpdateSolution opens the model in the program, and UpdateAnalysis runs it. The run
            // leaves slab_1.prt in the working directory and registers slab_1.sum.
            Run("Autodyn.UpdateSolution Container=$setup", "Autodyn.UpdateAnalysis Container=$analysis");

            Assert.True(File.Exists(Path.Combine(WorkingDirectory, "slab_1.prt")));
            Assert.Contains("slab_1.sum", RegisteredFiles);
            Assert.Equal(State.UpToDate, CommandUtilities.GetResultsDataObjectFromContainerRef(Project, Cell("AUTODYN_Results"))._resultsState.State);
            Assert.Equal(State.UpToDate, Setup._solutionState.State);
            Assert.False(Setup.bIsRunning);

            // The program is closed before the clean. The clean removes the .prt, leaves the .sum
            // under the project root's backup folder, keeps the model and sets the results state
            // to eMissing.
            Run("Autodyn.Exit SolutionDataContainer=$setup", "Autodyn.CleanAnalysis Container=$analysis");

            Assert.False(File.Exists(Path.Combine(WorkingDirectory, "slab_1.prt")));
            Assert.True(File.Exists(Path.Combine(Project.FileManager.RootDirectory, "backup", "slab_1.sum")));
            Assert.True(File.Exists(Setup.FileName));
            Assert.Equal(State.eMissing, CommandUtilities.GetResultsDataObjectFromContainerRef(Project, Cell("AUTODYN_Results"))._resultsState.State);
        }

        [Fact]
        public void ARunAfterAFailedRunIsUpToDate()
        {
            Import(Write("post_1.ad", "cycles=0"));
            Run("Autodyn.UpdateSolution Container=$setup");
            // As a run the program refused (its licence in use) leaves the link.
            Link._bRunFailed = true;

            Run("Autodyn.UpdateAnalysis Container=$analysis", "Autodyn.Exit SolutionDataContainer=$setup");

            Assert.Equal(State.UpToDate, CommandUtilities.GetResultsDataObjectFromContainerRef(Project, Cell("AUTODYN_Results"))._resultsState.State);
        }

        [Fact]
        public void AnUpdateWhoseProgramCannotStartFails()
        {
            Import(Write("beam_1.ad", "cycles=0"));

            // Setting a path that does not exist succeeds; the failure only shows when the program
            // has to start.
            Run("Autodyn.SetUserExecutable Container=$setup ExecutablePath=" + Path.Combine(input, "missing", "autodyn.exe"));

            // The update counts as exactly one failed line because the program cannot be started.
            Assert.Equal(1, runner.Run(new[] { "Autodyn.UpdateSolution Container=$setup" }));
        }

        [Fact]
        public void AUserExecutableIsStartedInsteadOfTheInstalledProgram()
        {
            // The installed program's location comes from the AUTODYN_DEBUG_LOCATION environment
            // variable. Its folder's autodyn.exe and IPC library are copied together into build,
            // so the copy can start on its own.
            string installed = Environment.GetEnvironmentVariable("AUTODYN_DEBUG_LOCATION");
            string user = Path.Combine(input, "build", "autodyn.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(user));
            foreach (string file in new[] { "autodyn.exe", "Melviren.IPCBase.dll" })
                File.Copy(Path.Combine(Path.GetDirectoryName(installed), file), Path.Combine(Path.GetDirectoryName(user), file));
            Import(Write("tube_1.ad", "cycles=3"));

            Run("Autodyn.SetUserExecutable Container=$setup ExecutablePath=" + user, "Autodyn.Edit Container=$setup");

            // The started process is the user's path, not the installed program.
            Assert.Equal(user, Link.AUTODYNProcess.StartInfo.FileName);
            // A user executable gets the file over the link, not on its command line.
            Assert.DoesNotContain("-f", Link.AUTODYNProcess.StartInfo.Arguments);
            Run("Autodyn.SaveSetup Container=$setup", "Autodyn.Exit SolutionDataContainer=$setup");
            // The last line of the saved file still reads cycles=3, so the model reached the
            // program over the link.
            Assert.Equal("cycles=3", File.ReadAllLines(Setup.FileName).Last());
        }

        [Fact]
        public void AnEditorAlreadyOpenIsToldOfAChangedModelInsteadOfStartingAgain()
        {
            Import(Write("ring_1.ad", "cycles=1"));
            string other = Write("ring_2.ad", "cycles=2");
            Run("Autodyn.Edit Container=$setup");
            // The process id is recorded so the test can later check that the same process is
            // still serving the setup.
            int process = Link.AUTODYNProcess.Id;

            // Importing while the editor is open, then editing, hands the new file to the running
            // program. bFileChanged is then expected to be cleared.
            Run("Autodyn.Import MeshDataContainer=$setup FilePath=" + other, "Autodyn.Edit Container=$setup", "Autodyn.SaveSetup Container=$setup");

            Assert.Equal(process, Link.AUTODYNProcess.Id);
            Assert.False(Setup.bFileChanged);
            Assert.Equal(new[] { "AUTODYN stand-in model", "name=ring_2", "cycles=2" }, File.ReadAllLines(Setup.FileName));
            Run("Autodyn.Exit SolutionDataContainer=$setup");
        }

        [Fact]
        public void UnlinkingTheSourcesAndRefreshingLeaveTheSetupOnItsOwnModel()
        {
            Import(Write("bar_1.ad", "cycles=0"));
            // Both flags are set directly, as if a linked source had forced an update, so the test
            // can check that the commands below clear them.
            Setup.bLinked = true;
            Setup.bForceUpdate = true;

            // SourceContainers={} passes an empty source dictionary, which unlinks the setup from
            // every source.
            Run("Autodyn.SetSetupSourcesChanged Container=$setup SourceContainers={}",
                "Autodyn.RefreshSetup Container=$setup",
                "Autodyn.RefreshAnalysis Container=$analysis");

            Assert.False(Setup.bLinked);
            Assert.False(Setup.bForceUpdate);
            Assert.Null(Setup.CAERepReference);
            Assert.Equal(State.UpToDate, Setup._solutionState.State);
            // The project is expected to see the solution cell as modified after the unlink and
            // refresh.
            Assert.True(Project.IsModified(Cell("AUTODYN_Solution")));
            Assert.Equal("bar_1.ad", Path.GetFileName(Setup.FileName.Replace('\\', '/')));
        }
    }
}
