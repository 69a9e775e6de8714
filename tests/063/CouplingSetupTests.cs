/*
 * Builds a system with attached geometry and adds its branches. It then asks the setup for
 * SystemCouplingSetupData while the editor is open, closes the editor without saving, and reads
 * the single participant stored in the setup cell's connection container.
 */
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class CouplingSetupTests
    {
        [Fact]
        public void TheSetupsDataForACouplingSystemIsItsParticipantMadeFromTheAnalysisInTheOpenEditor()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // Editor errors go to the same output as the journal, so they appear in the assertion
            // message as well.
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.AddSimulationBranches Container=$setup",
                // As the coupling setup asks a linked setup for its data (SetupDataCreator).
                "Mechanical.WriteSetupData Setup=$setup SetupDataType=SystemCouplingSetupData",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }), output);
            Assert.True(failed == 0, output.ToString());
            var setup = (DataObjectContainer)runner.Session.Project.GetContainerObject(SimulationHost.Cell(runner, "SimulationSetupCellTemplate"), "connection");
            SystemCouplingParticipant participant = setup.GetDataObjectsByType<SystemCouplingParticipant>().Single();
            // A static structural analysis without fluid solid interfaces: a steady participant with no regions,
            // its force and displacement variables.
            Assert.Contains("SetupData = SystemCouplingSteadyCoSimulationParticipant:", output.ToString());
            Assert.Equal("MAPDL", participant.SolverName);
            Assert.Empty(participant.Regions);
            // The names are sorted before the comparison, so the order in which the participant
            // lists its variables does not matter.
            Assert.Equal(new[] { "FORC", "INCD" }, participant.Variables.Select(v => v.InternalName).OrderBy(n => n));
        }
    }
}
