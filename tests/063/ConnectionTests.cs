/*
 * Checks data and coupling connections between cells, through journal commands and through command
 * invokers. The first test takes the solution cell's DynamicSolutionData and walks through
 * acquire, retrieve and release using the key that the acquire returns. The other tests acquire
 * and release coupling connections and read the listed clients from the echoed output of
 * GetCoupledClientContainers. Each test counts failures through the runner and passes the output
 * as the assertion message.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Host;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class ConnectionTests
    {
        [Fact]
        public void ASolutionsDataConnectionIsAcquiredAndReleasedAndHoldsNoDataBeforeASolve()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The system must build without any failure before the invokers run against its data.
            Assert.True(runner.Run(SimulationHost.System) == 0, output.ToString());
            IFullContext context = runner.Session.CommandManager.RootContext;
            // The solution cell's container object is fetched under the "connection" key and cast
            // so that its data objects can be searched.
            var solution = (DataObjectContainer)runner.Session.Project.GetContainerObject(SimulationHost.Cell(runner, "SimulationSolutionCellTemplate"), "connection");
            // Single requires exactly one DynamicSolutionData in the solution container.
            DataReference entity = solution.GetDataObjectsByType<DynamicSolutionData>().Single().GetDataReference();

            // The returned key identifies this connection; the retrieve and the release below pass
            // the same key.
            Guid key = AcquireSimulationSolutionConnectionInvoker.InvokeAndWait(context, entity, "MechanicalSolution", null);
            Assert.NotEqual(Guid.Empty, key);
            // Nothing is solved: the solution has no data to hand on yet.
            Assert.Null(RetrieveSimulationDataInvoker.InvokeAndWait(context, entity, key));
            ReleaseSimulationDataConnectionInvoker.InvokeAndWait(context, entity, key);
        }

        [Fact]
        public void ACoupledSolutionUpdatesWithTheCouplingServiceBehindTheLicenceCheckAndIsStopped()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> coupling",
                "Schematic.GetContainer System=$coupling ComponentName=CouplingSolutionCellTemplate -> coupled",
                "Mechanical.AcquireSetupCouplingConnection Container=$setup CouplingServerContainer=$coupled",
                "Schematic.GetCoupledClientContainers Container=$coupled",
                // The coupled update's command and arguments as the coupling system's update runs them on each client.
                "Mechanical.UpdateWithCoupling Container=$solution CouplingServiceHost=localhost CouplingServicePort=50000",
                "Mechanical.StopWithCoupling Container=$solution",
                "Mechanical.ReleaseSetupCouplingConnection Container=$setup CouplingServerContainer=$coupled",
            }));
            // Exactly one command is expected to fail, with the licence message checked below.
            Assert.True(failed == 1, output.ToString());
            // Only the output after the echoed GetCoupledClientContainers command is searched, so
            // an earlier mention of "Solution#" cannot satisfy the check.
            Assert.Contains("Solution#", output.ToString().Substring(output.ToString().IndexOf("> Schematic.GetCoupledClientContainers")));
            Assert.Contains("failed to open the database: The Mechanical editor does not have a valid license", output.ToString());
        }

        [Fact]
        public void AModelIsCoupledToAClientAndReleasedFromIt()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Static Structural\" -> other",
                "Schematic.GetContainer System=$other ComponentName=Setup -> client",
                "Mechanical.AcquireModelCouplingConnection Container=$model CouplingClientContainer=$client",
                "Schematic.GetCoupledClientContainers Container=$model",
                "Mechanical.ReleaseModelCouplingConnection Container=$model CouplingClientContainer=$client ShouldDeleteCouplingConnection=true",
                "Schematic.GetCoupledClientContainers Container=$model",
            }));
            Assert.True(failed == 0, output.ToString());
            // Splitting on the echoed command gives three parts: the text before the first
            // listing, the first listing, and the second listing. listed[1] is cut at the next '>'
            // so that it covers only the first listing's output.
            string[] listed = output.ToString().Split(new[] { "> Schematic.GetCoupledClientContainers" }, StringSplitOptions.None);
            Assert.Contains("Setup#", listed[1].Split('>')[0]);
            // After a release with ShouldDeleteCouplingConnection=true, the second listing no
            // longer shows the client.
            Assert.DoesNotContain("Setup#", listed[2]);
        }

        [Fact]
        public void AModelCoupledToAClientRefusesASecondClient()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Static Structural\" -> other",
                "Schematic.GetContainer System=$other ComponentName=Setup -> client",
                "Schematic.CreateSystemFromTemplate Template=\"Static Structural\" -> third",
                "Schematic.GetContainer System=$third ComponentName=Setup -> secondClient",
                "Mechanical.AcquireModelCouplingConnection Container=$model CouplingClientContainer=$client",
                "Mechanical.AcquireModelCouplingConnection Container=$model CouplingClientContainer=$secondClient",
            }));
            // The first acquire succeeds and the second is the single failure.
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("may only be linked to one client", output.ToString());
        }
    }
}
