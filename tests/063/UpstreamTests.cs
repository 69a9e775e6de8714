/*
 * Xunit tests that drive a journal runner through scripted command lines and check how a
 * simulation system's cells react to their upstream links. Each test starts a host that writes
 * into a StringWriter. It then appends its own commands to the shared system-creation lines and
 * runs them. The returned failure count and the captured text are checked, and the text also
 * serves as the assertion message. Several tests then read the project's data references to
 * inspect the connection records and file references that refreshes left behind. Refusals for lack
 * of a licence are expected outcomes here and are matched by their message text.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Host;
using Melmedex.Simulation.Core.DataModel;
using Xunit;

namespace Melmedex.Tests.P063
{
    /// <summary>
    /// Each fact builds its own output writer and runner.
    /// </summary>
    public class UpstreamTests
    {
        [Fact]
        public void TheCellsTakeTheirSourcesAndRefreshWhileTheModelsRefreshAndTheSetupsAndResultsUpdatesAreRefusedWithoutTheLicence()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The sources captured by the first two lookups are passed back into the setup and
            // solution change notifications, while the model is told it has an empty set of
            // sources.
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Schematic.GetSourcesForContainer Container=$setup -> setupSources",
                "Schematic.GetSourcesForContainer Container=$solution -> solutionSources",
                "Mechanical.ModelSourcesChanged Container=$model SourceContainers={}",
                "Mechanical.SetupSourcesChanged Container=$setup SourceContainers=$setupSources",
                "Mechanical.SolutionSourcesChanged Container=$solution SourceContainers=$solutionSources",
                "Mechanical.RefreshSetup Container=$setup",
                "Mechanical.RefreshSolution Container=$solution",
                "Mechanical.RefreshResults Container=$results",
                "Mechanical.RefreshModel Container=$model",
                "Mechanical.UpdateSetup Container=$setup",
                "Mechanical.UpdateResults Container=$results",
            }));
            // The model's refresh and the setup's and results' updates open the database in the editor with the licence required.
            Assert.True(failed == 3, output.ToString());
            // Counting the exact refusal message ties all three failures to the licence check;
            // failed == 3 alone would also pass with a different mix of errors.
            Assert.Equal(3, Regex.Matches(output.ToString(), "failed to open the database: The Mechanical editor does not have a valid license").Count);
        }

        [Fact]
        public void TheModelsRefreshAttachesTheLinkedGeometrySoTheSetupsBranchesAreCreated()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The geometry lines are appended after the system lines, so the model has its
            // geometry before branches are requested; the editor is exited without saving the
            // database.
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.AddSimulationBranches Container=$setup",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            // Without the geometry the branches are refused ("Geometry must be attached before branches can be created").
            Assert.True(failed == 0, output.ToString());
        }

        [Fact]
        public void TheModelTakesTheMaterialsOfALinkedEngineeringDataCell()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // A material named Structural Steel is created in the Engineering Data container
            // before the transfer connection is made, so the model's refresh has a material to
            // take.
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=EngineeringData -> materials",
                "Schematic.GetContainer System=$materials ComponentName=EngDataCellTemplate -> materialsContainer",
                "Schematic.GetComponent System=$materials Name=EngDataCellTemplate -> materialsCell",
                "CreateMaterial Container=$materialsContainer Name=\"Structural Steel\"",
                "Schematic.CreateTransferConnection Source=$materialsCell TransferName=EngineeringData Target=$modelCell",
                "Mechanical.RefreshModel Container=$model",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            Assert.True(failed == 0, output.ToString());
            var project = runner.Session.Project;
            DataContainerReference model = SimulationHost.Cell(runner, "SimulationModelCellTemplate");
            // Exactly one ContainerConnections reference must sit on the model; Single throws on
            // none or several, which fails the test.
            var connections = (ContainerConnections)project.GetDataObject(project.GetDataReferencesByType(model, "ContainerConnections").Single());
            // The connection keyed by an Engineering Data container must hold exactly one value
            // map, and that map must have a "material" entry.
            Assert.Contains(connections.Connections, c => c.Key.Name.StartsWith("Engineering Data#") && c.Value.Values.Single().ContainsKey("material"));
            // The refresh copies the cell's material file for the model (and hands it to the editor).
            var materialFiles = project.GetContainers().SelectMany(c => project.GetAllDataReferences(c)).Select(project.GetDataObject)
                .OfType<FileReference>().Where(f => f.Containers.Contains(model) && f.Location.EndsWith(".engd")).ToList();
            // Scanning every container's references for FileReferences that belong to the model
            // and end in .engd must find exactly one, and its contents on disk must name the
            // created material.
            Assert.Contains("<Name>Structural Steel</Name>", File.ReadAllText(materialFiles.Single().Location));
        }

        [Fact]
        public void TheModelTakesAMeshCellsDataButAMeshWithoutGeometryGivesNoBranches()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The schematic's links from an Engineering Data cell (026) and a Mesh cell (054) to the model: both are its
            // sources, and the model acquires and records their data connections.
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Schematic.GetComponent System=$sys Name=Model -> modelCell",
                "Schematic.CreateSystemFromTemplate Template=EngineeringData -> materials",
                "Schematic.GetComponent System=$materials Name=EngDataCellTemplate -> materialsCell",
                "Schematic.CreateTransferConnection Source=$materialsCell TransferName=EngineeringData Target=$modelCell",
                "Schematic.CreateSystemFromTemplate Template=Mesh -> meshSystem",
                "Schematic.GetComponent System=$meshSystem Name=SimulationMeshingModelCellTemplate -> meshCell",
                "Schematic.CreateTransferConnection Source=$meshCell TransferName=MeshingMesh Target=$modelCell",
                "Schematic.GetSourcesForContainer Container=$model",
                "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=false RequireLicense=false StartReadOnly=false",
                "Mechanical.RefreshModel Container=$model",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            Assert.True(failed == 1, output.ToString());
            // The square brackets are escaped in the pattern; the Engineering Data entry may carry
            // any number after '#', while the Mesh entry is matched only up to its '#'.
            Assert.Matches("Sources = {EngineeringData: \\[Engineering Data#\\d+\\], MeshingMesh: \\[Mesh#", output.ToString());
            Assert.Contains("Geometry must be attached before branches can be created", output.ToString());
            var project = runner.Session.Project;
            DataContainerReference model = SimulationHost.Cell(runner, "SimulationModelCellTemplate");
            var connections = (ContainerConnections)project.GetDataObject(project.GetDataReferencesByType(model, "ContainerConnections").Single());
            // Splitting each key's name at '#' drops the numeric suffix, and sorting makes the
            // check independent of recording order; for example "Mesh#3" and "Engineering Data#2"
            // give the pair shown.
            Assert.Equal(new[] { "Engineering Data", "Mesh" }, connections.Connections.Keys.Select(c => c.Name.Split('#')[0]).OrderBy(n => n));
        }

        [Fact]
        public void TheMeshLinkedToTheModelIsGeneratedBehindTheMeshingEditorsLicenceCheckAndIsRefused()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // A Mesh cell (054) meshing the updated geometry hands its generated mesh to the model: the schematic updates
            // the Mesh cell first, which starts the Meshing editor with the licence required.
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryLinked().Take(6)).Concat(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=Mesh -> meshSystem",
                "Schematic.GetComponent System=$meshSystem Name=SimulationMeshingModelCellTemplate -> meshCell",
                "Schematic.CreateTransferConnection Source=$geometryCell TransferName=Geometry Target=$meshCell",
                "Schematic.CreateTransferConnection Source=$meshCell TransferName=MeshingMesh Target=$modelCell",
                "Schematic.UpdateComponent Component=$meshCell",
            }));
            // The single failure is the component update, and its refusal names the meshing
            // editor, not the simulation one.
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("The Meshing editor does not have a valid license", output.ToString());
        }

        [Fact]
        public void TheSetupsAndTheSolutionsUpdateOfASystemWhoseEditorNeverOpenedAreRefusedAtTheLicenceCheck()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // No editor command comes before the updates, so both are refused the same way, giving
            // two failures and two matching messages.
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.UpdateSetup Container=$setup",
                "Mechanical.UpdateSolution Container=$solution",
            }));
            Assert.True(failed == 2, output.ToString());
            Assert.Equal(2, Regex.Matches(output.ToString(), "failed to open the database: The Mechanical editor does not have a valid license").Count);
        }

        [Fact]
        public void TheSetupsDataForADownstreamSystemRegistersTheSolverInputWhileItsSimulationFileIsNotSavedWithoutTheLicence()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // RunWithEditorErrors is used, and zero failures are expected even though a save is
            // refused, so that refusal has to appear only as text in the output.
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.AddSimulationBranches Container=$setup",
                "Mechanical.WriteSetupData Setup=$setup SetupDataType=InputFile",
                "Mechanical.WriteSetupData Setup=$setup SetupDataType=SimulationFile",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }), output);
            // The input file is the one the setup's update writes; the simulation file's save is refused and written out.
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("Saving the database needs a Mechanical licence", output.ToString());
            var project = runner.Session.Project;
            // Of the setup cell's SimulationSetupFile references, only the one named InputFile is
            // taken; its TransferFile property is itself a data reference, and its Location is
            // checked below.
            DataReference setupFile = project.GetDataReferencesByType(SimulationHost.Cell(runner, "SimulationSetupCellTemplate"), "SimulationSetupFile").Single(f => f.Name == "InputFile");
            var input = (DataReference)project.GetProperty(setupFile, "TransferFile");
            // Path.Combine builds the expected suffix with the platform's directory separator.
            Assert.EndsWith(Path.Combine("SYS", "MECH", "ds.dat"), (string)project.GetProperty(input, "Location"));
        }
    }
}
