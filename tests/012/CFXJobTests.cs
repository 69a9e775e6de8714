/*
 * Drives the CFX setup and solution cells through the host's journal runner. xUnit builds a new
 * instance for each test, so each test starts a fresh session whose CFX system binds $sys, $setup
 * and $solution. Tests mix journal lines, gui menu lines and direct calls on the cells' data
 * objects, then check project properties, files in the cell folders and the text the add-in
 * exchanges with the external programs. RunTalking captures that exchange by redirecting
 * Console.Out while WB_CFX_DEBUG_COMMS is set, and ControlLog polls the log of programs that are
 * started but not waited for. runner.Run returns the count of failed lines, which many tests
 * assert as 1 or 2 to show a refusal. GiveTheSetupASolverInputFile puts the setup into a state
 * that the pre-processor cannot produce here without its licence.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Host;
using Melmedex.ParameterManager.Data;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P012
{
    /// <summary>The CFX cells' jobs through the start, with the CFX programs' stand-ins under AWP_ROOT/CFX/bin.</summary>
    public class CFXJobTests : IDisposable
    {
        /// <summary>
        /// Collects the runner's text for the whole test. Assertions search it for messages and
        /// pass it as the failure message when a line count is wrong.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;
        /// <summary>
        /// A new folder under the temp path holds every file a test writes outside the project;
        /// Dispose removes it with its contents.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "cfx-" + Guid.NewGuid().ToString("N"));

        public CFXJobTests()
        {
            Directory.CreateDirectory(folder);
            // The CFX programs' registry (013's application manager) is the process's: a session started before in this
            // process registered its programs there, and the add-in registers its own (then its file types) as it loads.
            typeof(Melmedex.CFX.Foundation.FoundationAddin).GetField("_appManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            runner = HostRun.Start(output);
            // The three lines name the system $sys and its setup and solution containers $setup
            // and $solution, which the tests' journal lines refer to.
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=CFX -> sys",
                "Schematic.GetContainer System=$sys ComponentName=CFXPhysicsTemplate -> setup",
                "Schematic.GetContainer System=$sys ComponentName=CFXResultsTemplate -> solution",
            }) == 0, output.ToString());
        }

        public void Dispose()
        {
            // The session is stopped before the folder is deleted recursively.
            runner.Exit();
            Directory.Delete(folder, true);
        }

        private CFXSolutionSource Solution()
        {
            Project project = runner.Session.Project;
            // Single throws once more than one results cell exists, so tests that make further CFX
            // systems read their cells through TemplateCells themselves.
            DataContainerReference container = TemplateCells.Of(project, "CFXResultsTemplate").Single();
            return (CFXSolutionSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFXSolutionProperties").Single());
        }

        /// <summary>
        /// Gives the setup the solver input file that the pre-processor writes under its licence (it holds none here):
        /// the setup is up to date with that file registered as its solver input.
        /// </summary>
        private string GiveTheSetupASolverInputFile()
        {
            // The input file's base name is duct, so runs made from it are named duct_001. Its
            // Maximum Number of Iterations = 100 line is what later tests look for in the solver's
            // output.
            string def = Path.Combine(folder, "duct.def");
            File.WriteAllText(def, "CFX solver input (stand-in)\nFLOW: Flow Analysis 1\n  SOLVER CONTROL:\n    Maximum Number of Iterations = 100\n  END\nEND\n");
            Project project = runner.Session.Project;
            DataContainerReference container = TemplateCells.Of(project, "CFXPhysicsTemplate").Single();
            var setup = (CFXSetupSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFXSetupProperties").Single());
            var context = runner.Session.CommandManager.RootContext;
            // The file is registered with the project under the CFXSolverInput file type, and the
            // returned reference becomes the setup's solver input.
            setup.SolverInputFile = RegisterFileCommand.InvokeAndWait(context, def, null, GetFileTypeQuery.InvokeAndWait(context, "CFXSolverInput"));
            setup.DEFFileTimeStamp = project.GetOutputsLastGeneratedTime(container);
            // With an input file registered and the state Up2Date, the solution's update works
            // from this file; the update test finds the file's iteration line in the run's output.
            project.SetProperty(setup.GetDataReference(), "State", Melmedex.ProjectSchematic.State.Up2Date);
            return def;
        }

        /// <summary>Waits for a line the CFX run control or command editor (started, not waited for) records in its log.</summary>
        private static string ControlLog(string folder, string expected)
        {
            string log = Path.Combine(folder, "cfx5control.log");
            // The program is started and not waited for, so the log is reread every 100 ms for up
            // to 200 tries, about 20 seconds. The loop stops as soon as the log exists and holds
            // the expected text.
            for (int i = 0; i < 200 && !(File.Exists(log) && File.ReadAllText(log).Contains(expected)); i++) System.Threading.Thread.Sleep(100);
            // An absent log yields an empty string, so a timeout surfaces as a failed Contains
            // assertion rather than as an exception.
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        /// <summary>Runs the lines with the add-in's talk to the CFX programs written to the returned text.</summary>
        private int RunTalking(string[] lines, out string comms)
        {
            // The variable is set just for this run, so the add-in writes its exchanges with the
            // programs to the console while these lines execute.
            Environment.SetEnvironmentVariable("WB_CFX_DEBUG_COMMS", "1");
            TextWriter console = Console.Out;
            StringWriter written = new StringWriter();
            // Console.Out is process-wide, so anything else that writes to the console during the
            // run also lands in the returned text.
            Console.SetOut(written);
            try
            {
                return runner.Run(lines);
            }
            finally
            {
                // The finally block restores the console and clears the variable even when Run
                // throws. runner.Run's result is already computed when finally runs, so comms
                // holds the whole run's text before the value is returned.
                Console.SetOut(console);
                Environment.SetEnvironmentVariable("WB_CFX_DEBUG_COMMS", null);
                comms = written.ToString();
            }
        }

        private string ResultsFile(string name)
        {
            string path = Path.Combine(folder, name);
            // The text ends with Reason for Exit = NORMAL, which the import tests expect to read
            // back as RunStatusEnum.Normal.
            File.WriteAllText(path, "CFX results (stand-in)\nFLOW: Flow Analysis 1\nEND\nRUN CONCLUSION INFORMATION:\n  Reason for Exit = NORMAL\nEND\n");
            return path;
        }

        [Fact]
        public void TheCellsGiveTheirPropertiesAndState()
        {
            Assert.True(runner.Run(new[]
            {
                "CFX.GetSetupProperties Container=$setup",
                "CFX.GetSolutionProperties Container=$solution",
                "CFXCoreAddin.GetSetupEntity Container=$setup",
                "CFX.GetCellState Container=$setup DefaultState={State: State.UpToDate}",
            }) == 0, output.ToString());
            Assert.Contains("PropertiesEntity = CFXSetupProperties:", output.ToString());
            Assert.Contains("ComponentSolveSettingsForAddin:", output.ToString());
            // A new setup has no case yet: its state is not the default one given.
            Assert.DoesNotContain("State = UpToDate", output.ToString());
        }

        [Fact]
        public void ACellStateWorseThanTheSetupsOwnIsTheOneGiven()
        {
            // The setup's own state (a new one needs verifying) is better than a failed update's: the failure is kept.
            Assert.True(runner.Run(new[] { "CFX.GetCellState Container=$setup DefaultState={State: State.ErrorFailure}" }) == 0, output.ToString());
            Assert.Contains("State = ErrorFailure", output.ToString());
        }

        [Fact]
        public void EditingTheSetupStartsThePreProcessorWhichRefusesLicensedChanges()
        {
            string comms;
            // Six lines run and exactly one of them is counted as failed. The assertions that
            // follow check what each step sent and got back.
            Assert.Equal(1, RunTalking(new[]
            {
                "CFX.EditSetup Container=$setup Interactive=false",
                "CFX.SuppressPhysicsErrors Container=$setup",
                "CFX.SendCommand Container=$setup Command=\"FLOW: Flow Analysis 1\"",
                // The CCL kept for the editor's next start is sent once it has started.
                "CFX.ExitExternalApp Container=$setup",
                "CFX.SetInitCCL Container=$setup Command=\"FLOW: Flow Analysis 2\"",
                "CFX.EditSetup Container=$setup Interactive=false",
            }, out comms));
            // The pre-processor connected back and was given a new case, without a licence.
            Assert.Contains("socket received REDY", comms);
            Assert.Contains("Parse CCL no ACLE,>load mode=new", comms);
            Assert.Contains("no licence (ACLE) is available to CFX-Pre", output.ToString());
            // The CCL sent under the licence is refused too, the refusal only reported.
            Assert.Contains("Parse CCL,FLOW: Flow Analysis 1", comms);
            Assert.Contains("Parse CCL,FLOW: Flow Analysis 2", comms);
            // Splitting on the refusal text gives one more part than there are matches. More than
            // three parts therefore means the pre-processor refused at least three times.
            Assert.True(comms.Split(new[] { "no licence (ACLE) is available to CFX-Pre" }, StringSplitOptions.None).Length > 3, comms);
        }

        [Fact]
        public void ImportingACaseOpensItInThePreProcessorAndKeepsItAsTheCellsCase()
        {
            string source = Path.Combine(folder, "duct.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n");
            Assert.True(runner.Run(new[] { "CFX.ImportSetup Container=$setup FilePath=\"" + source + "\"" }) == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference container = TemplateCells.Of(project, "CFXPhysicsTemplate").Single();
            var setup = (CFXSetupSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFXSetupProperties").Single());
            // CaseFile is a data reference; its Location property gives the path on disk.
            Assert.NotNull(setup.CaseFile);
            string saved = (string)project.GetProperty(setup.CaseFile, "Location");
            // The pre-processor saved the case in the cell's folder, with what it read.
            Assert.NotEqual(source, saved);
            Assert.Contains("FLOW: Flow Analysis 1", File.ReadAllText(saved));
        }

        [Fact]
        public void ImportingAResultsFileRegistersItAsTheCurrentRun()
        {
            string results = ResultsFile("duct_001.res");
            Assert.True(runner.Run(new[]
            {
                "CFX.ImportSolution Container=$solution FilePath=\"" + results + "\"",
                "CFX.RefreshSolution Container=$solution",
            }) == 0, output.ToString());
            CFXSolutionSource solution = Solution();
            Assert.NotNull(solution.ResultsFile);
            Assert.Equal(CFXSolverRun.RunStatusEnum.Normal, solution.CurrentResults.RunStatus);
        }

        [Fact]
        public void AMissingResultsFileIsNotImported()
        {
            // One failed line, with ResultsFile still null, shows that nothing was registered for
            // the missing file.
            Assert.Equal(1, runner.Run(new[] { "CFX.ImportSolution Container=$solution FilePath=\"" + Path.Combine(folder, "none.res") + "\"" }));
            Assert.Null(Solution().ResultsFile);
        }

        [Fact]
        public void AResultsFileNamedRelativeToTheCurrentFolderIsImportedWithItsRunsOutputFile()
        {
            // The folder is made relative to the process's current directory, and the journal
            // gives local + "/fan_001.res", so the import has to resolve a relative path. The
            // finally block removes the folder whatever the outcome.
            string local = "cfx-" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(local);
            try
            {
                File.WriteAllText(Path.Combine(local, "fan_001.res"), "CFX results (stand-in)\nFLOW: Fan Flow\nEND\n");
                // The .out file shares the run's base name fan_001; the assertions below expect it
                // to be copied along with fan_001.res.
                File.WriteAllText(Path.Combine(local, "fan_001.out"), "CFX solver run fan_001\n");
                Assert.True(runner.Run(new[]
                {
                    "CFX.ImportSolution Container=$solution FilePath=\"" + local + "/fan_001.res\"",
                    "CFXCoreAddin.GetSolutionInformationFile Setup=$setup",
                }) == 0, output.ToString());
                // Both files were copied into the solution cell's folder; the run's output file is the solution's information.
                string cell = Solution().GetCellDirectory(runner.Session.CommandManager.RootContext);
                // Comparing with Path.Combine(cell, ...) checks that the registered results point
                // into the solution cell's directory and not at the relative source.
                Assert.Equal(Path.Combine(cell, "fan_001.res"), (string)runner.Session.Project.GetProperty(Solution().ResultsFile, "Location"));
                Assert.Contains("File = " + Path.Combine(cell, "fan_001.out"), output.ToString());
            }
            finally
            {
                Directory.Delete(local, true);
            }
        }

        [Fact]
        public void UpdatingTheSolutionRunsTheSolverOnTheSetupsInputFileWhichRefusesWithoutALicence()
        {
            GiveTheSetupASolverInputFile();
            // Of the three lines only the update fails. The execution control is stored first, so
            // the run the update makes carries it.
            Assert.Equal(1, runner.Run(new[]
            {
                "CFX.SetExecutionControl Container=$solution CCL=\"&replace SIMULATION CONTROL:\n  EXECUTION CONTROL:\n  END\nEND\"",
                "Schematic.GetComponent System=$sys Name=CFXResultsTemplate -> cell",
                "Schematic.UpdateComponent Component=$cell",
            }));
            Assert.Contains("The solver ended with exit code 1.", output.ToString());
            // The run was made from the setup's input file and the execution control: its output file says why it did not start.
            CFXSolutionSource solution = Solution();
            Assert.Null(solution.ResultsFile);
            // The run takes its name from the input file: duct.def gives duct_001, so its output
            // is duct_001.out in the solution cell's directory.
            string run = Path.Combine(solution.GetCellDirectory(runner.Session.CommandManager.RootContext), "duct_001.out");
            string text = File.ReadAllText(run);
            Assert.Contains("Maximum Number of Iterations = 100", text);
            Assert.Contains("EXECUTION CONTROL:", text);
            Assert.Contains("no licence is available to the CFX solver", text);
        }

        [Fact]
        public void TheRunControlsActOnARunFolderAndTheCommandEditorOnASolverInputFile()
        {
            string def = GiveTheSetupASolverInputFile();
            // FullName gives the absolute path of the created run folder, which cfx5control is
            // expected to receive in its arguments.
            string run = Directory.CreateDirectory(Path.Combine(folder, "duct_001.dir")).FullName;
            // One program at a time writes the run folder's log.
            Assert.True(runner.Run(new[] { "CFX.BackupRun Container=$solution DirectoryPath=\"" + run + "\"" }) == 0, output.ToString());
            // ControlLog waits for the -backup line before the next lines start programs that
            // write to the same log.
            Assert.Contains("cfx5control " + run + " -backup", ControlLog(run, "-backup"));
            Assert.True(runner.Run(new[]
            {
                "CFX.EditRunInProgress Container=$solution PerformBackup=false DirectoryPath=\"" + run + "\"",
                "CFX.EditDefFileInCommandEditor Container=$solution FilePath=\"" + def + "\"",
                "Fluent.CfxStartPolling Container=$solution",
            }) == 0, output.ToString());
            // cfx5control logs in the run folder, while cfx5cmds logs in the test's folder, where
            // the input file lies.
            Assert.Contains("cfx5control " + run + " -edit-cmds -no-backup", ControlLog(run, "-edit-cmds"));
            Assert.Contains("cfx5cmds -def " + def + " -edit", ControlLog(folder, "cfx5cmds"));
            // A run folder that is not there is refused before any program starts.
            Assert.Equal(1, runner.Run(new[] { "CFX.BackupRun Container=$solution DirectoryPath=\"" + Path.Combine(folder, "none.dir") + "\"" }));
        }

        [Fact]
        public void OnlyAnInterruptedSolutionIsMarkedUpToDateAndOnlyARunningUpdateGoesToTheBackground()
        {
            // Both lines fail, giving 2: the new solution is not interrupted, and no update runs
            // in the foreground.
            Assert.Equal(2, runner.Run(new[]
            {
                "CFX.MarkUpToDate Container=$solution",
                "CFX.SwitchToBackgroundMode Container=$solution",
            }));
            Assert.Contains("Cannot clear Interrupted state", output.ToString());
            Assert.Contains("No update of this component is running in the foreground.", output.ToString());
            CFXSolutionSource solution = Solution();
            // Setting INTERRUPTED through the project meets the precondition MarkUpToDate checks.
            // After that the same command succeeds and moves the solution to UP_TO_DATE.
            runner.Session.Project.SetProperty(solution.GetDataReference(), "State", Melmedex.ProjectSchematic.State.INTERRUPTED);
            Assert.True(runner.Run(new[] { "CFX.MarkUpToDate Container=$solution" }) == 0, output.ToString());
            Assert.Equal(Melmedex.ProjectSchematic.State.UP_TO_DATE, solution.State);
        }

        [Fact]
        public void TheSolverManagerMonitorsTheResultsAndDefinesARunFromTheSetupsInputFile()
        {
            string results = ResultsFile("duct_001.res");
            string def = GiveTheSetupASolverInputFile();
            // IsRunningInteractively is a static flag, so the finally block resets it. Left true,
            // it would carry into later tests in the same process.
            Melmedex.UI.UIManager.IsRunningInteractively = true;
            string comms;
            try
            {
                Assert.True(RunTalking(new[]
                {
                    "CFX.ImportSolution Container=$solution FilePath=\"" + results + "\"",
                    "CFX.DisplayMonitors Solution=$solution",
                    "CFX.EditRunDefinition Container=$solution ExecutionControlOption=UseSetupExecutionControl",
                }, out comms) == 0, output.ToString());
            }
            finally
            {
                Melmedex.UI.UIManager.IsRunningInteractively = false;
            }
            // The monitor loads the results kept in the project.
            Assert.Matches("Load file,.*" + Path.DirectorySeparatorChar + "duct_001\\.res", comms);
            // The run definition must name the exact path that GiveTheSetupASolverInputFile
            // returned.
            Assert.True(comms.Contains("Define Solver Run," + def), comms);
        }

        [Fact]
        public void ACaseAndAResultsFileEachMakeANewSystem()
        {
            string source = Path.Combine(folder, "pipe.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n");
            Assert.True(runner.Run(new[]
            {
                "CFX.ImportSetupFileToNewSystem FilePath=\"" + source + "\"",
                "CFX.ImportSolutionFileToNewSystem FilePath=\"" + ResultsFile("pipe_001.res") + "\"",
            }) == 0, output.ToString());
            // The constructor's system plus one new system for each imported file gives 3 setup
            // cells and 3 results cells.
            Project project = runner.Session.Project;
            // Each file makes a CFX system of its own.
            Assert.Equal(3, TemplateCells.Of(project, "CFXPhysicsTemplate").Count());
            Assert.Equal(3, TemplateCells.Of(project, "CFXResultsTemplate").Count());
            // Exactly one results cell has ResultsFile set: the one from the system made from the
            // results file.
            Assert.Single(TemplateCells.Of(project, "CFXResultsTemplate")
                .SelectMany(c => project.GetDataReferencesByType(c, "CFXSolutionProperties"))
                .Where(r => project.GetProperty(r, "ResultsFile") != null));
        }

        [Fact]
        public void TheSetupJoinsOneCouplingSystemAndBuildsItsParticipant()
        {
            // The setup connects to the coupling setup cell, and the participant is built from the
            // inline XML. The last line invalidates a coupled update on the solution.
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
                "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> coupling",
                "CFX.AcquireSetupCouplingConnection Container=$setup CouplingServerContainer=$coupling",
                "CFX.BuildSystemCouplingParticipant Container=$setup Xml=\"<Participant Name='CFX' AnalysisType='Steady'><Variable Name='Force' QuantityType='Force'/><Region Name='wall' Topology='Surface' Output='Force'/></Participant>\" -> participant",
                "CFXCoreAddin.InvalidateCoupledUpdate Container=$solution",
            }) == 0, output.ToString());
            Assert.Contains("SystemCouplingParticipant = ", output.ToString());
            // A second coupling system is refused, and only a solution's coupled update is invalidated.
            Assert.True(runner.Run(new[]
            {
                "CFX.AcquireSetupCouplingConnection Container=$setup CouplingServerContainer=$coupling",
                "CFXCoreAddin.InvalidateCoupledUpdate Container=$setup",
            }) == 2, output.ToString());
            // The block above counted 2 failed lines: the second acquire to the same coupling
            // system, and the invalidation asked of the setup instead of the solution.
            Assert.Contains("may only be linked to one System Coupling system", output.ToString());
            // Released, the setup may join again.
            Assert.True(runner.Run(new[]
            {
                "CFX.ReleaseSetupCouplingConnection Container=$setup CouplingServerContainer=$coupling ShouldDeleteCouplingConnection=true",
                "CFX.AcquireSetupCouplingConnection Container=$setup CouplingServerContainer=$coupling",
            }) == 0, output.ToString());
        }

        [Fact]
        public void TheCoupledUpdateRunsTheSolverAsAParticipantOfTheCouplingServiceWhichRefusesWithoutALicence()
        {
            GiveTheSetupASolverInputFile();
            // The coupling service's stand-in is <install>/AFD/bin/afd, built beside the start.
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath));
            try
            {
                Assert.Equal(0, runner.Run(new[] { "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc" }));
                // A valid coupling setup: two participants the test plays, a data transfer each way (as tests/059 gives them).
                var fluid = P059.CouplingRunTests.AddParticipant(runner, "Fluid", "Force", "Incremental Displacement");
                var solid = P059.CouplingRunTests.AddParticipant(runner, "Solid", "Incremental Displacement", "Force");
                P059.CouplingRunTests.CreateTransfer(runner, "Force Transfer", fluid, solid);
                P059.CouplingRunTests.CreateTransfer(runner, "Displacement Transfer", solid, fluid);
                string project = runner.Session.Project.FileManager.RootDirectory;
                // The played solvers run on thread-pool tasks while the journal runs. Each gets
                // the project's root directory and its own function of the value it receives.
                Task<double> fluidSolver = Task.Run(() => P059.CouplingRunTests.PlaySolver(project, "Fluid", d => 1 + d / 2));
                Task<double> solidSolver = Task.Run(() => P059.CouplingRunTests.PlaySolver(project, "Solid", f => f / 2));
                // Of the six lines, one fails: the coupled update, whose CFX solver refuses
                // without a licence.
                Assert.Equal(1, runner.Run(new[]
                {
                    "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> coupling",
                    "Schematic.GetContainer System=$sc ComponentName=CouplingSolutionCellTemplate -> coupled",
                    "CFX.AcquireSetupCouplingConnection Container=$setup CouplingServerContainer=$coupled",
                    "MultiphysicsCoupling.UpdateSetup Container=$coupling",
                    "Schematic.GetComponent System=$sc Name=CouplingSolutionCellTemplate -> cell",
                    "Schematic.UpdateComponent Component=$cell",
                }));
                // Waiting after Run lets the played solvers end before the assertions. An
                // exception in either of them surfaces here, wrapped in an AggregateException.
                Task.WaitAll(fluidSolver, solidSolver);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }
            // The solver was told where the coupling service listens; its output file says why it did not start.
            string run = Path.Combine(Solution().GetCellDirectory(runner.Session.CommandManager.RootContext), "duct_001.out");
            string text = File.ReadAllText(run);
            Assert.Contains("Coupling service: 127.0.0.1:", text);
            Assert.Contains("no licence is available to the CFX solver", text);
            // Where the service ends first, the coupling update asks the solution to stop: here no solver runs any more.
            DataContainerReference container = Solution().Container.ContainerReference;
            runner.Session.CommandManager.RootContext.InvokeMethodAndWait(container, "StopWithCoupling", new ArgumentDictionary { { "Container", container } });
        }

        [Fact]
        public void TheCellsMenusImportACaseAndClearTheExecutionControlWhereTheyAreOffered()
        {
            string source = Path.Combine(folder, "duct.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n");
            // Clearing is offered only where the solution has execution control of its own, importing results only
            // into a solution that no setup feeds.
            Assert.Equal(2, runner.Run(new[]
            {
                "gui \"Clear Execution Control\" select=$solution",
                "gui \"Import Solution\" select=$solution file=\"" + ResultsFile("duct_001.res") + "\"",
            }));
            // Once SetExecutionControl gives the solution execution control of its own, Clear
            // Execution Control is offered, and the case import succeeds through the setup's menu.
            Assert.True(runner.Run(new[]
            {
                "gui \"Import Case\" select=$setup file=\"" + source + "\"",
                "CFX.SetExecutionControl Container=$solution CCL=\"SIMULATION CONTROL:\nEND\"",
                "gui \"Clear Execution Control\" select=$solution",
            }) == 0, output.ToString());
            // Clearing leaves an empty string in ExecutionControlCCL, which is what this compares
            // against.
            Assert.Equal("", runner.Session.Project.GetProperty(Solution().GetDataReference(), "ExecutionControlCCL"));
            Project project = runner.Session.Project;
            DataContainerReference container = TemplateCells.Of(project, "CFXPhysicsTemplate").Single();
            // The case imported through the setup's menu is kept as the setup's CaseFile.
            Assert.NotNull(((CFXSetupSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFXSetupProperties").Single())).CaseFile);
        }

        [Fact]
        public void AnItemTheSolutionsMenuDoesNotShowIsRefused()
        {
            // "Copy Backup to new Solution" shows only on a solved solution with a backup results file.
            Assert.Equal(1, runner.Run(new[] { "gui \"Copy Backup to new Solution\" select=$solution" }));
            // The refusal names the item with its quotes, as written on the journal line.
            Assert.Contains("'\"Copy Backup to new Solution\"' is not available for this selection", output.ToString());
        }

        [Fact]
        public void TheSolutionsUpdateAsksThePreProcessorToWriteTheSolverInputFileWhichItRefuses()
        {
            string source = Path.Combine(folder, "duct.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n");
            Assert.True(runner.Run(new[] { "CFX.ImportSetup Container=$setup FilePath=\"" + source + "\"" }) == 0, output.ToString());
            // The setup as the pre-processor's physics check leaves a valid case.
            Project project = runner.Session.Project;
            DataContainerReference container = TemplateCells.Of(project, "CFXPhysicsTemplate").Single();
            // Setting the setup's state to Up2Date directly lets the solution's update go on to
            // ask the pre-processor for the solver input file.
            project.SetProperty(project.GetDataReferencesByType(container, "CFXSetupProperties").Single(), "State", Melmedex.ProjectSchematic.State.Up2Date);
            Assert.Equal(1, runner.Run(new[]
            {
                "Schematic.GetComponent System=$sys Name=CFXResultsTemplate -> cell",
                "Schematic.UpdateComponent Component=$cell",
            }));
            // The update counts as failed because that request is refused without the licence.
            Assert.Contains("no licence (ACLE) is available to CFX-Pre", output.ToString());
        }

        [Fact]
        public void TheCasesParametersArePublishedByThePreProcessorAndDeletedWithTheCellsReset()
        {
            string source = Path.Combine(folder, "duct.cfx");
            // The case carries one INPUT FIELD and one RESPONSE FIELD parameter, so two parameter
            // entities are expected.
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n" +
                "PARAMETER: Inlet Velocity\n  Type = INPUT FIELD\n  Value = 2 [m s^-1]\n  Quantity = Velocity\nEND\n" +
                "PARAMETER: Pressure Drop\n  Type = RESPONSE FIELD\n  Value = 0 [Pa]\n  Quantity = Pressure\nEND\n");
            string comms;
            Assert.True(RunTalking(new[] { "CFX.ImportSetup Container=$setup FilePath=\"" + source + "\"" }, out comms) == 0, output.ToString());
            // The parameter manager takes the published parameters as operations of their own.
            Project project = runner.Session.Project;
            DataContainerReference setup = TemplateCells.Of(project, "CFXPhysicsTemplate").Single();
            // The query is rerun on each call. It keeps parameters whose entity lies in the
            // setup's container and orders them by description, so index 0 is Inlet Velocity and
            // index 1 is Pressure Drop.
            Func<ParameterEntity[]> parameters = () => ParameterEntity.Parameters(project).GetDataObjectsByType<ParameterEntity>()
                .Where(p => p.Entity != null && p.Entity.Container.Name == setup.Name).OrderBy(p => p.Description).ToArray();
            // The parameters appear after the import has returned. The test therefore polls up to
            // 100 times at 100 ms, about 10 seconds, until both are there.
            for (int i = 0; i < 100 && parameters().Length < 2; i++) System.Threading.Thread.Sleep(100);
            ParameterEntity[] published = parameters();
            Assert.Equal(new[] { "Inlet Velocity", "Pressure Drop" }, published.Select(p => p.Description));
            Assert.False(published[0].IsOutput);
            Assert.True(published[1].IsOutput);
            Assert.Equal("2 [m s^-1]", project.GetProperty(published[0].Entity, "Value").ToString());
            // Setting the input's value in the pre-processor needs its licence: it is refused.
            Assert.Contains("Parse CCL,>setWBParameter Inlet Velocity = 2 [m s^-1]", comms);
            Assert.Contains("no licence (ACLE) is available to CFX-Pre", comms);
            Assert.True(runner.Run(new[] { "CFX.ResetContainer Container=$setup" }) == 0, output.ToString());
            // Resetting the setup container deletes its published parameters, so the same query
            // finds none.
            Assert.Empty(parameters());
        }

        [Fact]
        public void TheSolutionHoldsAConnectionToItsSetupsDataUntilItIsDeleted()
        {
            string def = GiveTheSetupASolverInputFile();
            Project project = runner.Session.Project;
            var context = runner.Session.CommandManager.RootContext;
            DataContainerReference container = TemplateCells.Of(project, "CFXPhysicsTemplate").Single();
            DataReference provider = project.GetDataReferencesByType(container, "CFXSetup").Single();
            // DataConnections maps each connection key to a string. The lambda reads it afresh, so
            // the check after the delete sees the new state.
            Func<System.Collections.Generic.Dictionary<Guid, string>> connections =
                () => (System.Collections.Generic.Dictionary<Guid, string>)project.GetProperty(provider, "DataConnections");
            // The system's solution acquired its connection to the setup's data when the system was made.
            Guid key = connections().Keys.Single();
            var data = new Output<DataReference>();
            // RetrieveData fills the Output with a reference whose CFXSolverInputFile property
            // leads to the file the helper registered.
            context.InvokeMethodAndWait(provider, "RetrieveData", new ArgumentDictionary { { "ConnectionKey", key }, { "Data", data } });
            Assert.Equal(def, (string)project.GetProperty((DataReference)project.GetProperty(data.Get(), "CFXSolverInputFile"), "Location"));
            // Deleting the solution releases it; the key is then unknown to the setup.
            Assert.True(runner.Run(new[] { "CFX.DeleteContainer Container=$solution" }) == 0, output.ToString());
            Assert.Empty(connections());
            // Once the key is unknown, both ReleaseDataConnection and RetrieveData throw.
            // ThrowsAny accepts whatever exception type the call surfaces.
            Assert.ThrowsAny<Exception>(() => context.InvokeMethodAndWait(provider, "ReleaseDataConnection", new ArgumentDictionary { { "ConnectionKey", key } }));
            Assert.ThrowsAny<Exception>(() => context.InvokeMethodAndWait(provider, "RetrieveData", new ArgumentDictionary { { "ConnectionKey", key }, { "Data", data } }));
        }

        /// <summary>Runs a command as the start runs a journal line, with arguments the test makes.</summary>
        private void Invoke(string name, ArgumentDictionary arguments)
        {
            // InvokeAsync returns a task. Wait blocks until the command ends and rethrows a
            // failure wrapped in an AggregateException, which is why callers assert with
            // ThrowsAny<Exception>.
            runner.Session.CommandManager.RootContext.InvokeAsync(name, arguments).Wait();
        }

        /// <summary>A file downloaded from a repository, as the repository's download records it in the project.</summary>
        private DataReference RepositoryFile(string path)
        {
            // The entity records a repository location under /My Data/ with the file's name. The
            // current time is its download time, and path is the local copy the import reads.
            return Melmedex.Core.FileManagement.Commands.CreateRepositoryFileEntityCommand.InvokeAndWait(runner.Session.CommandManager.RootContext,
                new Melmedex.Core.FileManagement.RepositoryFileInfo("http://127.0.0.1:8080/ekm", "Default", "/My Data/" + Path.GetFileName(path)), DateTime.Now, path);
        }

        [Fact]
        public void ACaseAndAResultsFileFromARepositoryAreImportedIntoTheCells()
        {
            string source = Path.Combine(folder, "duct.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n");
            Project project = runner.Session.Project;
            DataContainerReference setupContainer = TemplateCells.Of(project, "CFXPhysicsTemplate").Single();
            DataContainerReference solutionContainer = TemplateCells.Of(project, "CFXResultsTemplate").Single();
            Invoke("CFX.ImportRepositorySetup", new ArgumentDictionary { { "Container", setupContainer }, { "File", RepositoryFile(source) } });
            var setup = (CFXSetupSource)project.GetDataObject(project.GetDataReferencesByType(setupContainer, "CFXSetupProperties").Single());
            Assert.NotNull(setup.CaseFile);
            Assert.Contains("FLOW: Flow Analysis 1", File.ReadAllText((string)project.GetProperty(setup.CaseFile, "Location")));

            DataReference results = RepositoryFile(ResultsFile("duct_001.res"));
            Invoke("CFX.ImportRepositorySolution", new ArgumentDictionary { { "Container", solutionContainer }, { "File", results } });
            CFXSolutionSource solution = Solution();
            Assert.NotNull(solution.ResultsFile);
            // Imported is set on the current results taken from the repository file.
            Assert.True(solution.CurrentResults.Imported);

            // A repository file whose local copy has a comma in its path is refused before the pre-processor reads it.
            string comma = Path.Combine(folder, "duct,2.cfx");
            File.Copy(source, comma);
            // Because the command is invoked directly, the refusal comes back as an exception
            // rather than as a failed journal line.
            Assert.ThrowsAny<Exception>(() => Invoke("CFX.ImportRepositorySetup", new ArgumentDictionary { { "Container", setupContainer }, { "File", RepositoryFile(comma) } }));
        }

        [Fact]
        public void TheSetupsMenusEditItReportItsStatusAndReinitializeItWithItsInitialCCL()
        {
            string source = Path.Combine(folder, "duct.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n");
            string comms;
            Assert.True(RunTalking(new[]
            {
                "gui \"Import Case\" select=$setup file=\"" + source + "\"",
                "gui \"Edit...\" select=$setup",
                "gui \"Status Report\" select=$setup",
            }, out comms) == 0, output.ToString());
            // The pre-processor opened the cell's case; the report gives the setup's state.
            Assert.Matches("Parse CCL no ACLE,>load filename=.*" + Path.DirectorySeparatorChar + "duct\\.cfx, mode=cfx", comms);
            Assert.Contains("SourceDataObject status for Setup Source", comms);
            // Reinitializing is offered only where the setup has initial CCL; it resets the setup to be refreshed with it.
            Assert.Equal(1, runner.Run(new[] { "gui \"Reinitialize\" select=$setup" }));
            Assert.True(runner.Run(new[]
            {
                "CFX.SetInitCCL Container=$setup Command=\"FLOW: Flow Analysis 1\"",
                "gui \"Reinitialize\" select=$setup",
            }) == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference container = TemplateCells.Of(project, "CFXPhysicsTemplate").Single();
            var setup = (CFXSetupSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFXSetupProperties").Single());
            // UseInitCCL is set and InitCCL is kept, showing that the reset left the setup to be
            // refreshed with that CCL.
            Assert.True(setup.UseInitCCL);
            Assert.Equal("FLOW: Flow Analysis 1", setup.InitCCL);
        }

        [Fact]
        public void TheSolutionsMenusDefineARunAndClearTheCachedResults()
        {
            string def = GiveTheSetupASolverInputFile();
            string results = ResultsFile("duct_001.res");
            // The flag is set for the Edit menu line and reset in finally, as in the monitor test.
            Melmedex.UI.UIManager.IsRunningInteractively = true;
            string comms;
            try
            {
                Assert.True(RunTalking(new[]
                {
                    "CFX.ImportSolution Container=$solution FilePath=\"" + results + "\"",
                    "gui \"Edit...\" select=$solution",
                }, out comms) == 0, output.ToString());
            }
            finally
            {
                Melmedex.UI.UIManager.IsRunningInteractively = false;
            }
            // The results a run leaves cached for the current design point (the solver's run needs its licence).
            var context = runner.Session.CommandManager.RootContext;
            // The cache is the container's managed misc directory for CFX under the active design
            // point. The results file is copied there by hand because the solver's run is refused.
            string cache = Melmedex.Core.FileManagement.Queries.GetContainerManagedDirectoryQuery.InvokeAndWait(context, "misc", Solution().Container.ContainerReference, "CFX",
                Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context), true);
            Directory.CreateDirectory(cache);
            File.Copy(results, Path.Combine(cache, "duct_001.res"));
            // answer=OK confirms the dialog the menu item raises before it clears the cached
            // results.
            Assert.True(runner.Run(new[]
            {
                "gui \"Current Design Point Only\" select=$solution answer=OK",
            }) == 0, output.ToString());
            // The solver manager defines a run from the setup's input file.
            Assert.True(comms.Contains("Define Solver Run," + def), comms);
            // Clearing the design point's cache removed the copied file.
            Assert.False(File.Exists(Path.Combine(cache, "duct_001.res")));
        }

        [Fact]
        public void AfterARunTheSolutionTakesItsResultsFileBackAndCachesIt()
        {
            GiveTheSetupASolverInputFile();
            // The update fails on the licence check. The test then writes the results file into
            // the cell directory, where a finished run would leave it.
            Assert.Equal(1, runner.Run(new[]
            {
                "Schematic.GetComponent System=$sys Name=CFXResultsTemplate -> cell",
                "Schematic.UpdateComponent Component=$cell",
            }));
            // Behind the solver's licence check: the run wrote its results file in the run's working directory.
            CFXSolutionSource solution = Solution();
            var context = runner.Session.CommandManager.RootContext;
            string cell = solution.GetCellDirectory(context);
            File.WriteAllText(Path.Combine(cell, "duct_001.res"), "CFX results (stand-in)\nFLOW: Flow Analysis 1\nEND\nRUN CONCLUSION INFORMATION:\n  Reason for Exit = NORMAL\nEND\n");
            // The task is built by hand with WorkingDirectory set to the cell directory, where the
            // reconnect looks for the results file just written.
            var task = new Melmedex.Addins.Infrastructure.Solving.Data.SolverMultimodeForegroundTask("SolverForegroundTask", solution, solution, true) { WorkingDirectory = cell };
            // The cell's "Cache Solution Data" property is set.
            runner.Session.Project.SetProperty(solution.GetDataReference(), "CacheSolutionData", true);
            // The order matters: OnTaskReconnect takes the results file back, OnSuccessfulUpdate
            // then finishes the update, and only afterwards is the task removed from its
            // container.
            Assert.True(solution.OnTaskReconnect(task, CommandCancellationStatus.NotCancelled).Succeeded);
            solution.OnSuccessfulUpdate(task, CommandCancellationStatus.NotCancelled);
            task.Container.Remove(task);
            Assert.Equal(Path.Combine(cell, "duct_001.res"), (string)runner.Session.Project.GetProperty(solution.ResultsFile, "Location"));
            Assert.Equal(CFXSolverRun.RunStatusEnum.Normal, solution.CurrentResults.RunStatus);
            Assert.Equal(Melmedex.ProjectSchematic.State.UP_TO_DATE, solution.State);
            // The results are cached for the design point (what the solution's menu clears).
            string cache = Melmedex.Core.FileManagement.Queries.GetContainerManagedDirectoryQuery.InvokeAndWait(context, "misc", solution.Container.ContainerReference, "CFX",
                Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context), false);
            Assert.True(File.Exists(Path.Combine(cache, "duct_001.res")));

            // A run that left no results file fails, and the solution keeps the results it had.
            File.Delete(Path.Combine(cell, "duct_001.res"));
            // With the results file deleted, the second reconnect throws, and ResultsFile still
            // points at the location registered before.
            var again = new Melmedex.Addins.Infrastructure.Solving.Data.SolverMultimodeForegroundTask("SolverForegroundTask", solution, solution, true) { WorkingDirectory = cell };
            Exception refused = Assert.ThrowsAny<Exception>(() => solution.OnTaskReconnect(again, CommandCancellationStatus.NotCancelled));
            Assert.Contains("did not produce a results file", refused.Message);
            Assert.Equal(Path.Combine(cell, "duct_001.res"), (string)runner.Session.Project.GetProperty(solution.ResultsFile, "Location"));
        }

        [Fact]
        public void ARunWhoseRunInformationIsCutShortStillGivesTheSolutionItsResultsFile()
        {
            GiveTheSetupASolverInputFile();
            Assert.Equal(1, runner.Run(new[]
            {
                "Schematic.GetComponent System=$sys Name=CFXResultsTemplate -> cell",
                "Schematic.UpdateComponent Component=$cell",
            }));
            CFXSolutionSource solution = Solution();
            string cell = solution.GetCellDirectory(runner.Session.CommandManager.RootContext);
            // The run stopped while writing its conclusion: the file tool's run information does not close it.
            File.WriteAllText(Path.Combine(cell, "duct_001.res"), "CFX results (stand-in)\nFLOW: Flow Analysis 1\nEND\nRUN CONCLUSION INFORMATION:\n  Reason for Exit = ERROR\n");
            var task = new Melmedex.Addins.Infrastructure.Solving.Data.SolverMultimodeForegroundTask("SolverForegroundTask", solution, solution, true) { WorkingDirectory = cell };
            Assert.True(solution.OnTaskReconnect(task, CommandCancellationStatus.NotCancelled).Succeeded);
            task.Container.Remove(task);
            Assert.Equal(Path.Combine(cell, "duct_001.res"), (string)runner.Session.Project.GetProperty(solution.ResultsFile, "Location"));
        }

        [Fact]
        public void TheSolutionsMenuClearsTheRunsItsCurrentResultsDoNotUse()
        {
            // With a single imported run, All Old Data is not offered and counts as one failed
            // line. After the second import, Data Not Referenced by Current Solution removes the
            // other run.
            string first = ResultsFile("duct_001.res");
            string second = ResultsFile("duct_002.res");
            // Offered only where the solution has more than one run.
            Assert.Equal(1, runner.Run(new[]
            {
                "CFX.ImportSolution Container=$solution FilePath=\"" + first + "\"",
                "gui \"All Old Data\" select=$solution answer=OK",
            }));
            // After the second import there are two runs. The item removes duct_001, which the
            // current results do not use.
            Assert.True(runner.Run(new[]
            {
                "CFX.ImportSolution Container=$solution FilePath=\"" + second + "\"",
                "gui \"Data Not Referenced by Current Solution\" select=$solution answer=OK",
            }) == 0, output.ToString());
            CFXSolutionSource solution = Solution();
            // Single proves that exactly one CFXSolverRun remains, and that its base name is
            // duct_002.
            Assert.Equal("duct_002", solution.Container.GetDataObjectsByType<CFXSolverRun>().Single().BaseName);
            Assert.Equal("duct_002.res", Path.GetFileName((string)runner.Session.Project.GetProperty(solution.ResultsFile, "Location")));
        }

        [Fact]
        public void TheSolutionsMenuAcceptsAnInterruptedSolutionAndSendsOnlyARunningUpdateToTheBackground()
        {
            // Both lines fail, giving 2: no update is running, and the solution is not
            // interrupted.
            Assert.Equal(2, runner.Run(new[]
            {
                "gui \"Switch Active Solution to Background\" select=$solution",
                "gui \"Accept Interrupted Solution as Up-to-Date\" select=$solution",
            }));
            Assert.Contains("No update of this component is running in the foreground.", output.ToString());
            CFXSolutionSource solution = Solution();
            runner.Session.Project.SetProperty(solution.GetDataReference(), "State", Melmedex.ProjectSchematic.State.INTERRUPTED);
            Assert.True(runner.Run(new[] { "gui \"Accept Interrupted Solution as Up-to-Date\" select=$solution" }) == 0, output.ToString());
            Assert.Equal(Melmedex.ProjectSchematic.State.UP_TO_DATE, solution.State);
        }

        [Fact]
        public void DuplicatingTheCellsCopiesTheSetupsCaseAndTheSolutionsExecutionControl()
        {
            string source = Path.Combine(folder, "duct.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n");
            // What the schematic's duplicate hands each cell's command: the new system's properties and the cells copied before.
            Assert.True(runner.Run(new[]
            {
                "CFX.ImportSetup Container=$setup FilePath=\"" + source + "\"",
                "CFX.SetExecutionControl Container=$solution CCL=\"# the solution's own\"",
                "Schematic.GetSystemPropertiesForContainer Container=$setup -> properties",
                "CFX.DuplicateCFXCoreContainer Name=\"Setup copy\" Container=$setup UpstreamContainerMap={} AllSystemProperties=$properties -> setupcopy",
                "CFX.DuplicateCFXCoreContainer Name=\"Solution copy\" Container=$solution UpstreamContainerMap={} AllSystemProperties=$properties",
                // The copy's case is its own: it stays when the original is reset.
                "CFX.ExitExternalApp Container=$setup",
                "CFX.ResetContainer Container=$setup",
                "CFX.SendCommand Container=$setupcopy Command=\"FLOW: Flow Analysis 1\"",
            }) == 0, output.ToString());
            Project project = runner.Session.Project;
            // Copies are found by the start of their name, because the project also holds the
            // original containers.
            DataContainerReference copy = project.GetContainers().Single(c => c.Name.StartsWith("Setup copy"));
            var setup = (CFXSetupSource)project.GetDataObject(project.GetDataReferencesByType(copy, "CFXSetupProperties").Single());
            Assert.Contains("FLOW: Flow Analysis 1", File.ReadAllText((string)project.GetProperty(setup.CaseFile, "Location")));
            DataContainerReference solutionCopy = project.GetContainers().Single(c => c.Name.StartsWith("Solution copy"));
            var solution = (CFXSolutionSource)project.GetDataObject(project.GetDataReferencesByType(solutionCopy, "CFXSolutionProperties").Single());
            Assert.Equal("# the solution's own", solution.ExecutionControlCCL);
        }

        [Fact]
        public void ASetupIsResetOnlyWhereItsOpenPreProcessorAnswers()
        {
            string comms;
            // The editor is opened first so that CanResetContainer has a running pre-processor to
            // ask.
            Assert.True(RunTalking(new[] { "CFX.EditSetup Container=$setup Interactive=false" }, out comms) == 0, output.ToString());
            Assert.True(RunTalking(new[] { "CFX.CanResetContainer Container=$setup" }, out comms) == 0, output.ToString());
            // The pre-processor is asked for a command block: it answers, so it is not busy.
            Assert.Contains("Command SBLK completed!", comms);
            Assert.True(runner.Run(new[] { "CFX.ExitExternalApp Container=$setup" }) == 0, output.ToString());
        }

        [Fact]
        public void RefreshingAndUpdatingTheSetupLoadItsCaseInThePreProcessorWhichWritesNoSolverInputFileWithoutALicence()
        {
            string source = Path.Combine(folder, "duct.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n");
            Assert.True(runner.Run(new[] { "CFX.ImportSetup Container=$setup FilePath=\"" + source + "\"" }) == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference container = TemplateCells.Of(project, "CFXPhysicsTemplate").Single();
            var setup = (CFXSetupSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFXSetupProperties").Single());
            string saved = (string)project.GetProperty(setup.CaseFile, "Location");
            string comms;
            // The count of failed lines is not asserted. Splitting the exchange on the saved
            // case's load line must give 3 parts, that is, two loads: one from the refresh and one
            // from the update.
            RunTalking(new[] { "CFX.RefreshSetup Container=$setup", "CFX.UpdateSetup Container=$setup" }, out comms);
            // Each started the pre-processor on the cell's case.
            Assert.Equal(3, comms.Split(new[] { ">load filename=" + saved }, StringSplitOptions.None).Length);
            // The solver input file stays null because the pre-processor writes none without its
            // licence.
            Assert.Null(setup.SolverInputFile);
        }

        [Fact]
        public void RefreshingASetupWithInitialCCLEditsItWithThatCCLThenClosesThePreProcessor()
        {
            string source = Path.Combine(folder, "fan.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Fan Flow\nEND\n");
            Assert.True(runner.Run(new[] { "CFX.ImportSetup Container=$setup FilePath=\"" + source + "\"" }) == 0, output.ToString());
            string comms;
            Assert.True(RunTalking(new[]
            {
                "CFX.SetInitCCL Container=$setup Command=\"FLOW: Fan Flow\"",
                "CFX.RefreshSetup Container=$setup",
            }, out comms) == 0, output.ToString());
            // The initial CCL was sent (refused without the licence), and the pre-processor was closed on the setup.
            Assert.Contains("Parse CCL,FLOW: Fan Flow", comms);
            Project project = runner.Session.Project;
            DataContainerReference container = TemplateCells.Of(project, "CFXPhysicsTemplate").Single();
            // EditorOpen is false after the refresh, so the pre-processor it started was closed
            // again.
            Assert.False(((CFXSetupSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFXSetupProperties").Single())).EditorOpen());
        }

        [Fact]
        public void TheFilesViewImportsACaseOntoTheSchematicAndOffersTheImportOnlyForCFXFiles()
        {
            string source = Path.Combine(folder, "pipe.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n");
            string other = Path.Combine(folder, "notes.txt");
            File.WriteAllText(other, "notes");
            // The case is registered with the CFXPreCase file type, while notes.txt is registered
            // with no file type. The menu item is then offered for the first file and refused for
            // the second.
            Assert.True(runner.Run(new[]
            {
                "Files.GetFileType Name=CFXPreCase -> type",
                "Files.RegisterFile FilePath=\"" + source + "\" FileType=$type -> case",
                "gui \"Import onto Schematic\" view=Files select=$case",
                "Files.RegisterFile FilePath=\"" + other + "\" -> other",
            }) == 0, output.ToString());
            Project project = runner.Session.Project;
            // The case made a CFX system of its own, its setup holding the case.
            DataContainerReference container = TemplateCells.Of(project, "CFXPhysicsTemplate").Last();
            Assert.Equal(2, TemplateCells.Of(project, "CFXPhysicsTemplate").Count());
            Assert.NotNull(project.GetProperty(project.GetDataReferencesByType(container, "CFXSetupProperties").Single(), "CaseFile"));
            // One failed line: the item is not offered for the text file.
            Assert.Equal(1, runner.Run(new[] { "gui \"Import onto Schematic\" view=Files select=$other" }));
            Assert.Contains("is not available for this selection", output.ToString());
        }

        [Fact]
        public void TheFilesViewImportsAResultsFileOntoTheSchematicAsANewSystem()
        {
            Assert.True(runner.Run(new[]
            {
                "Files.GetFileType Name=CFXSolverResults -> type",
                "Files.RegisterFile FilePath=\"" + ResultsFile("pipe_001.res") + "\" FileType=$type -> results",
                "gui \"Import onto Schematic\" view=Files select=$results",
            }) == 0, output.ToString());
            Project project = runner.Session.Project;
            // Last is the results cell of the system that the import added after the constructor's
            // system.
            DataContainerReference container = TemplateCells.Of(project, "CFXResultsTemplate").Last();
            Assert.NotNull(project.GetProperty(project.GetDataReferencesByType(container, "CFXSolutionProperties").Single(), "ResultsFile"));
        }

        [Fact]
        public void AnalyzeResultsOnASolutionWithResultsInsertsAResultsCellAfterItAndEditsIt()
        {
            string directory = Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath);
            // The post-processor's path is set just around the two lines and cleared in finally.
            Environment.SetEnvironmentVariable("WB_CFX_CFDPOST_PATH", Path.Combine(directory, "cfx5post.exe"));
            try
            {
                Assert.True(runner.Run(new[]
                {
                    "CFX.ImportSolution Container=$solution FilePath=\"" + ResultsFile("duct_001.res") + "\"",
                    "gui \"Analyze Results\" select=$solution",
                }) == 0, output.ToString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("WB_CFX_CFDPOST_PATH", null);
            }
            Project project = runner.Session.Project;
            DataContainerReference post = TemplateCells.Of(project, "CFDPostTemplate").Single();
            // Analyze Results inserted a CFDPostTemplate cell, and the post-processor's editor on
            // it is open.
            Assert.True(((Melmedex.CFX.CFDPost.Data.CFDResultsSource)project.GetDataObject(project.GetDataReferencesByType(post, "CFDResults").Single())).EditorOpen());
        }

        [Fact]
        public void AnExecutionControlConflictOffersTheRunDefinitionsChoicesInPlaceOfEdit()
        {
            GiveTheSetupASolverInputFile();
            CFXSolutionSource solution = Solution();
            // Setting HaveExecutionControlConflict directly takes Edit... off the solution's menu,
            // giving the one failed line, and offers the run definition's choices in its place.
            runner.Session.Project.SetProperty(solution.GetDataReference(), "HaveExecutionControlConflict", true);
            Assert.Equal(1, runner.Run(new[] { "gui \"Edit...\" select=$solution" }));
            Assert.True(runner.Run(new[] { "gui \"Using execution control from Solution cell always...\" select=$solution" }) == 0, output.ToString());
            // The choice is kept for the solution's later runs (written after the run is defined).
            for (int i = 0; i < 100 && solution.ExecutionControlOption != CFXSolutionSource.ExecutionControlSourceEnum.UseExecutionControlFromSolution; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(CFXSolutionSource.ExecutionControlSourceEnum.UseExecutionControlFromSolution, solution.ExecutionControlOption);
        }
    }
}
