/*
 * Links a setup to a System Coupling setup with a transfer connection, then updates both and
 * queries the participants. The setup's update fails without a licence, the coupling setup reports
 * an empty participant list, and the setup's transfer provider still holds one connection.
 */
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class DataConnectionTests
    {
        [Fact]
        public void ACouplingSetupLinkedToTheSetupsCouplingDataHoldsAConnectionAndTheSetupsUpdateThatMakesTheParticipantIsRefused()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // Editor errors are written into output, where the licence message is found.
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(new[]
            {
                "Schematic.GetComponent System=$sys Name=Setup -> setupCell",
                "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
                "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> scsetup",
                "Schematic.GetComponent System=$sc Name=CouplingSetupCellTemplate -> scsetupCell",
                "Schematic.CreateTransferConnection Source=$setupCell TransferName=SystemCouplingSetupData Target=$scsetupCell",
                // The setup's update makes the participant it hands on, in an editor that needs the licence.
                "Schematic.UpdateComponent Component=$setupCell",
                "MultiphysicsCoupling.UpdateSetup Container=$scsetup",
                "MultiphysicsCoupling.GetParticipantsQuery Container=$scsetup",
            }), output);
            // Exactly one command fails. The coupling setup's update and the participants query
            // still run, and the query reports an empty list.
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("The Mechanical editor does not have a valid license", output.ToString());
            Assert.Contains("Participants = []", output.ToString());
            // The coupling setup took a connection to the setup's coupling data (the setup's update makes data only for
            // a provider that has one).
            var setup = SimulationHost.Cell(runner, "SimulationSetupCellTemplate");
            // The provider is the single SystemCouplingSetupDataTransferProvider in the setup
            // cell's connection container.
            var provider = ((DataObjectContainer)runner.Session.Project.GetContainerObject(setup, "connection"))
                .GetDataObjectsByType<SystemCouplingSetupDataTransferProvider>().Single();
            // Single requires exactly one connection, the one made by the transfer connection
            // above.
            Assert.Single(provider.DataConnections);
        }
    }
}
