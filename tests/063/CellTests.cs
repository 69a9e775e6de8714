/*
 * Drives a started simulation host with journal commands and then checks the project. Each test
 * starts a fresh host that writes to a StringWriter, runs SimulationHost.System followed by its
 * own commands, and gets back the number of commands that failed. The output text is passed as the
 * assertion message, so a failure shows the whole journal output. Cells are found by template or
 * given name through SimulationHost.Cell, and the checks look at their container types and data
 * references. $model, $setup, $solution, $results and $sys come from the System commands, and "->
 * name" binds a command's result for later commands.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class CellTests
    {
        [Fact]
        public void AStaticStructuralSystemsCellsAreMadeByTheAddinAndResetAndCleaned()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // Run executes the commands in order and returns how many failed; zero is expected.
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.GetMechanicalSystemType Container=$setup",
                "Mechanical.AddSimulationBranches Container=$setup",
                "Mechanical.ResetSolution Container=$solution",
                "Mechanical.ResetModel Container=$model",
                "Mechanical.CleanSolution Container=$solution",
                "Mechanical.CleanContainer Container=$model",
                "Mechanical.DeletingContainer Container=$results",
            }));
            Assert.True(failed == 0, output.ToString());
            var project = runner.Session.Project;
            // The cells are looked up by template name and the add-in's container types are
            // compared as full strings.
            Assert.Equal("Melmedex.Simulation.Core.Addin:SimulationModel", project.GetContainerType(SimulationHost.Cell(runner, "SimulationModelCellTemplate")));
            Assert.Equal("Melmedex.Simulation.Core.Addin:SimulationResults", project.GetContainerType(SimulationHost.Cell(runner, "SimulationResultsCellTemplate")));
            // The model cell keeps the editor's connection; the solution its solve settings, made anew by the reset.
            Assert.Single(project.GetDataReferencesByType(SimulationHost.Cell(runner, "SimulationModelCellTemplate"), "SimulationConnection"));
            DataContainerReference solution = SimulationHost.Cell(runner, "SimulationSolutionCellTemplate");
            Assert.Single(project.GetDataReferencesByType(solution, "ExpertProperties"));
            Assert.Single(project.GetDataReferencesByType(solution, "ExtendedComponentSettingsForRsmDpUpdate"));
            // GetMechanicalSystemType writes its result to the output as a DataEntity line.
            Assert.Contains("DataEntity = MechanicalSystemType:", output.ToString());
        }

        [Fact]
        public void TheCellsAreDuplicatedAsTheSchematicsDuplicateRunsTheirCommands()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The schematic hands each cell's duplicate command the system's properties and the copies made upstream of it;
            // the model's duplicate tells the Meshing add-in its duplicate type, the setup's reads the system's attributes, and
            // the solution's and results' make their system type from the system's (SystemName, a template attribute).
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Schematic.GetSystemPropertiesForContainer Container=$model -> properties",
                "Mechanical.DuplicateModel Name=\"Model copy\" Container=$model UpstreamContainerMap={} CanDestroySourceData=false AllSystemProperties=$properties -> modelCopy",
                "Mechanical.DuplicateSetup Name=\"Setup copy\" Container=$setup UpstreamContainerMap={$model: $modelCopy} CanDestroySourceData=false AllSystemProperties=$properties -> setupCopy",
                "Mechanical.DuplicateSolution Name=\"Solution copy\" Container=$solution UpstreamContainerMap={$model: $modelCopy, $setup: $setupCopy} CanDestroySourceData=false AllSystemProperties=$properties -> solutionCopy",
                "Mechanical.DuplicateResults Name=\"Results copy\" Container=$results UpstreamContainerMap={$model: $modelCopy, $setup: $setupCopy, $solution: $solutionCopy} CanDestroySourceData=false AllSystemProperties=$properties",
            }));
            Assert.True(failed == 0, output.ToString());
            var project = runner.Session.Project;
            // The copies are found by the Name argument given in each duplicate command.
            DataContainerReference model = SimulationHost.Cell(runner, "Model copy"), setup = SimulationHost.Cell(runner, "Setup copy");
            Assert.Equal("Melmedex.Simulation.Core.Addin:SimulationModel", project.GetContainerType(model));
            Assert.Single(project.GetDataReferencesByType(model, "SimulationConnection"));
            Assert.Equal("Melmedex.Simulation.Core.Addin:SimulationSetup", project.GetContainerType(setup));
            Assert.Single(project.GetDataReferencesByType(setup, "MechanicalSystemType"));
            // Each of the two copies must hold exactly one MechanicalSystemType, and its Id must
            // be "Static Structural".
            foreach (string copy in new[] { "Solution copy", "Results copy" })
                Assert.Equal("Static Structural", project.GetProperty(project.GetDataReferencesByType(SimulationHost.Cell(runner, copy), "MechanicalSystemType").Single(), "Id"));
        }

        [Fact]
        public void TheCellIdsOfAModelFedBySolutionDataAreUpdatedWhenTheSchematicChanges()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // errors collects the editor's error text apart from output, so the listener check
            // below reads only that text.
            var errors = new StringWriter();
            // A setup fed by another system's solution data: each schematic change hands its model the cells' new ids
            // (UpdateCellId), and the coordinate map's later listeners run.
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(new[]
            {
                "Schematic.GetComponent System=$sys Name=Solution -> solutionCell",
                "Schematic.CreateSystemFromTemplate Template=\"Static Structural\" -> sys2",
                "Schematic.GetComponent System=$sys2 Name=Setup -> setupCell2",
                "Schematic.CreateTransferConnection Source=$solutionCell TransferName=SimulationSolutionDataInternal Target=$setupCell2",
                "Schematic.CreateSystemFromTemplate Template=\"Static Structural\" -> sys3",
            }), errors);
            Assert.True(failed == 0, output.ToString());
            // A failing listener shows up in errors and does not fail a command, so failed == 0
            // alone would not catch it.
            Assert.DoesNotContain("listener failed", errors.ToString());
        }

        [Fact]
        public void ASolutionResetOfAnotherCellIsRefused()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // Only one command is added, and it is given the setup container instead of a solution
            // container, so exactly one failure is expected.
            Assert.Equal(1, runner.Run(SimulationHost.System.Concat(new[] { "Mechanical.ResetSolution Container=$setup" })));
            Assert.Contains("The container type does not match the expected type", output.ToString());
        }
    }
}
