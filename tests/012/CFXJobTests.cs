using System;
using System.IO;
using System.Linq;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P012
{
    /// <summary>The CFX cells' jobs through the start, with the CFX programs' stand-ins under AWP_ROOT/CFX/bin.</summary>
    public class CFXJobTests : IDisposable
    {
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "cfx-" + Guid.NewGuid().ToString("N"));

        public CFXJobTests()
        {
            Directory.CreateDirectory(folder);
            runner = HostRun.Start(output);
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=CFX -> sys",
                "Schematic.GetContainer System=$sys ComponentName=CFXPhysicsTemplate -> setup",
                "Schematic.GetContainer System=$sys ComponentName=CFXResultsTemplate -> solution",
            }) == 0, output.ToString());
        }

        public void Dispose()
        {
            runner.Exit();
            Directory.Delete(folder, true);
        }

        private CFXSolutionSource Solution()
        {
            Project project = runner.Session.Project;
            DataContainerReference container = project.GetContainers().Single(c => c.Name.StartsWith("CFXResultsTemplate"));
            return (CFXSolutionSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFXSolutionProperties").Single());
        }

        /// <summary>
        /// Gives the setup the solver input file that the pre-processor writes under its licence (it holds none here):
        /// the setup is up to date with that file registered as its solver input.
        /// </summary>
        private string GiveTheSetupASolverInputFile()
        {
            string def = Path.Combine(folder, "duct.def");
            File.WriteAllText(def, "CFX solver input (stand-in)\nFLOW: Flow Analysis 1\n  SOLVER CONTROL:\n    Maximum Number of Iterations = 100\n  END\nEND\n");
            Project project = runner.Session.Project;
            DataContainerReference container = project.GetContainers().Single(c => c.Name.StartsWith("CFXPhysicsTemplate"));
            var setup = (CFXSetupSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFXSetupProperties").Single());
            var context = runner.Session.CommandManager.RootContext;
            setup.SolverInputFile = RegisterFileCommand.InvokeAndWait(context, def, null, GetFileTypeQuery.InvokeAndWait(context, "CFXSolverInput"));
            setup.DEFFileTimeStamp = project.GetOutputsLastGeneratedTime(container);
            project.SetProperty(setup.GetDataReference(), "State", Melmedex.ProjectSchematic.State.Up2Date);
            return def;
        }

        private string ResultsFile(string name)
        {
            string path = Path.Combine(folder, name);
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
        public void EditingTheSetupStartsThePreProcessorWhichRefusesLicensedChanges()
        {
            // The add-in's talk with the pre-processor is written to the console.
            Environment.SetEnvironmentVariable("WB_CFX_DEBUG_COMMS", "1");
            TextWriter console = Console.Out;
            StringWriter comms = new StringWriter();
            Console.SetOut(comms);
            try
            {
                Assert.True(runner.Run(new[] { "CFX.EditSetup Container=$setup Interactive=false" }) == 0, output.ToString());
                Assert.Equal(1, runner.Run(new[] { "CFX.SuppressPhysicsErrors Container=$setup" }));
            }
            finally
            {
                Console.SetOut(console);
                Environment.SetEnvironmentVariable("WB_CFX_DEBUG_COMMS", null);
            }
            // The pre-processor connected back and was given a new case, without a licence.
            Assert.Contains("socket received REDY", comms.ToString());
            Assert.Contains("Parse CCL no ACLE,>load mode=new", comms.ToString());
            Assert.Contains("no licence (ACLE) is available to CFX-Pre", output.ToString());
        }

        [Fact]
        public void ImportingACaseOpensItInThePreProcessorAndKeepsItAsTheCellsCase()
        {
            string source = Path.Combine(folder, "duct.cfx");
            File.WriteAllText(source, "CFX case (stand-in)\nFLOW: Flow Analysis 1\nEND\n");
            Assert.True(runner.Run(new[] { "CFX.ImportSetup Container=$setup FilePath=\"" + source + "\"" }) == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference container = project.GetContainers().Single(c => c.Name.StartsWith("CFXPhysicsTemplate"));
            var setup = (CFXSetupSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFXSetupProperties").Single());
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
            Assert.True(runner.Run(new[] { "CFX.ImportSolution Container=$solution FilePath=\"" + results + "\"" }) == 0, output.ToString());
            CFXSolutionSource solution = Solution();
            Assert.NotNull(solution.ResultsFile);
            Assert.Equal(CFXSolverRun.RunStatusEnum.Normal, solution.CurrentResults.RunStatus);
        }

        [Fact]
        public void AMissingResultsFileIsNotImported()
        {
            Assert.Equal(1, runner.Run(new[] { "CFX.ImportSolution Container=$solution FilePath=\"" + Path.Combine(folder, "none.res") + "\"" }));
            Assert.Null(Solution().ResultsFile);
        }

        [Fact]
        public void UpdatingTheSolutionRunsTheSolverOnTheSetupsInputFileWhichRefusesWithoutALicence()
        {
            GiveTheSetupASolverInputFile();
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
            string run = Path.Combine(solution.GetCellDirectory(runner.Session.CommandManager.RootContext), "duct_001.out");
            string text = File.ReadAllText(run);
            Assert.Contains("Maximum Number of Iterations = 100", text);
            Assert.Contains("EXECUTION CONTROL:", text);
            Assert.Contains("no licence is available to the CFX solver", text);
        }
    }
}
