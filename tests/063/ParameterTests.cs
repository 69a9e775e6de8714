using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Host;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.Commands.Parameters;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class ParameterTests
    {
        [Fact]
        public void AParameterTheEditorPublishesIsCreatedOnceSetAsAnOutputAndRemoved()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            Assert.True(runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached())) == 0, output.ToString());
            IFullContext context = runner.Session.CommandManager.RootContext;
            var sources = new DataSourceHelper(context);
            DataReference model = sources.GetEntity(SimulationHost.Cell(runner, "SimulationModelCellTemplate"), "MechanicalModel");
            DataReference connection = sources.GetEntity(model.Container, "SimulationConnection");
            int modelId = (int)context.Project.GetProperty(model, "ModelId");

            // The commands the editor's parameter events run (the unlicensed editor publishes none: its edits are refused).
            var created = new Output<DataReference>();
            CreateParameterInvoker.InvokeAndWait(context, "Length", "p1", modelId, ParameterAccess.eSimulationParameterOutput,
                ParameterType.eSimulationParameterDouble, 1.5, "m", created, connection, "Length", "", null, null);
            Assert.Single(context.Project.GetDataReferencesByType(model.Container, "ParameterAdapter"));
            Assert.ThrowsAny<Exception>(() => CreateParameterInvoker.InvokeAndWait(context, "Length", "p1", modelId, ParameterAccess.eSimulationParameterOutput,
                ParameterType.eSimulationParameterDouble, 1.5, "m", new Output<DataReference>(), connection, "Length", "", null, null));

            SetOutputParameter.InvokeAndWait(context, "p1", 2.5, "m", modelId, connection);
            Assert.Equal(2.5, ((Quantity)context.Project.GetProperty(created.Get(), "Value")).Value);

            RemoveParameter.InvokeAndWait(context, "p1", connection);
            Assert.Empty(context.Project.GetDataReferencesByType(model.Container, "ParameterAdapter"));
            Assert.Equal(0, runner.Run(new[] { "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false" }));
        }

        [Fact]
        public void ACadParameterTheEditorChangedIsSetOnTheProjectsInputParameterAndAnOutputIsRefused()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            Assert.True(runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached())) == 0, output.ToString());
            IFullContext context = runner.Session.CommandManager.RootContext;
            var sources = new DataSourceHelper(context);
            DataReference model = sources.GetEntity(SimulationHost.Cell(runner, "SimulationModelCellTemplate"), "MechanicalModel");
            DataReference connection = sources.GetEntity(model.Container, "SimulationConnection");
            int modelId = (int)context.Project.GetProperty(model, "ModelId");

            // The command the editor's CAD parameter event runs, on a published input and a published output.
            var input = new Output<DataReference>();
            CreateParameterInvoker.InvokeAndWait(context, "Count", "c1", modelId, ParameterAccess.eSimulationParameterInput,
                ParameterType.eSimulationParameterInteger, 2, "", input, connection, "", "", null, null);
            CreateParameterInvoker.InvokeAndWait(context, "Mass", "m1", modelId, ParameterAccess.eSimulationParameterOutput,
                ParameterType.eSimulationParameterInteger, 1, "", new Output<DataReference>(), connection, "", "", null, null);
            SetCADParameterInvoker.InvokeAndWait(context, "c1", 3, connection);
            Assert.Equal(3, context.Project.GetProperty(input.Get(), "Value"));
            Assert.ThrowsAny<Exception>(() => SetCADParameterInvoker.InvokeAndWait(context, "m1", 3, connection));
            Assert.Equal(0, runner.Run(new[] { "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false" }));
        }
    }
}
