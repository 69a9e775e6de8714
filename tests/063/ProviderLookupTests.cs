/*
 * Checks that refreshing a model whose engineering data is linked on to a second system's model
 * fills the transfer provider on the upstream model cell with the material file. The journal adds
 * an Engineering Data system with one material and links it to the model. It then links the model
 * on to a downstream model, refreshes, and closes the editor. Afterwards the test reads the
 * provider object and its transfer file from the project.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Melmedex.Simulation.Core.DataModel;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class ProviderLookupTests
    {
        [Fact]
        public void TheModelsRefreshHandsItsMaterialsToTheEngineeringDataProviderADownstreamModelIsConnectedTo()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The model takes an Engineering Data cell's materials and hands its engineering data on to a second system's
            // model; its refresh finds that provider among the cell's transfer providers (063's state helper looks them
            // up as DataTransferProviderType) and gives it the material file.
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=EngineeringData -> materials",
                "Schematic.GetContainer System=$materials ComponentName=EngDataCellTemplate -> materialsContainer",
                "Schematic.GetComponent System=$materials Name=EngDataCellTemplate -> materialsCell",
                "CreateMaterial Container=$materialsContainer Name=\"Structural Steel\"",
                "Schematic.CreateTransferConnection Source=$materialsCell TransferName=EngineeringData Target=$modelCell",
                "Schematic.CreateSystemFromTemplate Template=\"Static Structural\" -> downstream",
                "Schematic.GetComponent System=$downstream Name=Model -> downstreamModelCell",
                "Schematic.CreateTransferConnection Source=$modelCell TransferName=SimulationEngineeringData Target=$downstreamModelCell",
                "Mechanical.RefreshModel Container=$model",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            // Any failed line fails the test here, with the host's log as the message.
            Assert.True(failed == 0, output.ToString());
            var project = runner.Session.Project;
            // The first cell is taken here, where SimulationHost.Cell would take the last; the
            // downstream system's model cell is made later in the journal.
            DataContainerReference model = TemplateCells.Of(project, "SimulationModelCellTemplate").First();
            var provider = (SimulationEngineeringDataObject)project.GetDataObject(project.GetDataReferencesByType(model, "SimulationEngineeringData").Single());
            // The provider must have one connection, to the downstream model, and be up to date
            // after the refresh.
            Assert.Single(provider.DataConnections);
            Assert.True(provider.UptoDate);
            var file = (FileReference)project.GetDataObject(provider.TransferFiles.Single());
            // The file must name the material that was created in the journal.
            Assert.Contains("<Name>Structural Steel</Name>", File.ReadAllText(file.Location));
        }
    }
}
