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
            Assert.True(runner.Run(SimulationHost.System) == 0, output.ToString());
            IFullContext context = runner.Session.CommandManager.RootContext;
            var solution = (DataObjectContainer)runner.Session.Project.GetContainerObject(SimulationHost.Cell(runner, "SimulationSolutionCellTemplate"), "connection");
            DataReference entity = solution.GetDataObjectsByType<DynamicSolutionData>().Single().GetDataReference();

            Guid key = AcquireSimulationSolutionConnectionInvoker.InvokeAndWait(context, entity, "MechanicalSolution", null);
            Assert.NotEqual(Guid.Empty, key);
            // Nothing is solved: the solution has no data to hand on yet.
            Assert.Null(RetrieveSimulationDataInvoker.InvokeAndWait(context, entity, key));
            ReleaseSimulationDataConnectionInvoker.InvokeAndWait(context, entity, key);
        }
    }
}
