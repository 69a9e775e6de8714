/*
 * Checks how the add-in handles parameters that the Mechanical editor publishes. Where the
 * unlicensed editor refuses to publish, the tests drive the add-in's parameter events and commands
 * directly. Each test opens a Static Structural system with attached geometry, looks up the model
 * entity through DataSourceHelper and reads its ModelId, which becomes the folder id of every
 * parameter it creates. Parameter state is read back from the project as ParameterAdapter data
 * references and their properties. Most tests close the editor at the end with SaveDatabase=false.
 * The last test builds its own system from an ACT extension copied into a temporary user-data
 * folder, which is cleaned up in a finally block.
 */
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
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Melmedex.ParameterManager.Commands;
using Melviren.Simulation.RemoteItf;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class ParameterTests
    {
        [Fact]
        public void AParameterTheEditorPublishesBehindItsLicenceIsCreatedOnceSetAsAnOutputAndRemoved()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The output is the assertion message, so a failed setup shows the journal's log.
            Assert.True(runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached())) == 0, output.ToString());
            IFullContext context = runner.Session.CommandManager.RootContext;
            var sources = new DataSourceHelper(context);
            DataReference model = sources.GetEntity(SimulationHost.Cell(runner, "SimulationModelCellTemplate"), "MechanicalModel");
            // The id is passed as folderDSId, or as the folder id argument of the commands, which
            // ties each new parameter to this model.
            int modelId = (int)context.Project.GetProperty(model, "ModelId");

            // The editor publishes a parameter on an edit (a script here), which needs its licence: refused.
            string script = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ParameterTests).Assembly.CodeBase).LocalPath), "..", "..", "..", "examples", "simulation", "script.py"));
            // One failed line is expected, because the script run stops at the licence check.
            Assert.Equal(1, runner.Run(new[] { "Mechanical.RunScript FilePath=\"" + script + "\" IsMeshing=false" }));
            Assert.Contains("Running a script needs a Mechanical licence", output.ToString());

            // Behind the check: the editor's parameter events, raised on the add-in's handlers as a licensed editor raises them.
            SimulationEventHandlers events = Addin.GetSimulationEventHandlers(model.Container);
            // The same args object is sent with every later event, so its id p1 is what identifies
            // the parameter when it is changed and removed.
            var published = new CreateParameterArgs { Name = "Length", id = "p1", folderDSId = modelId, access = SimulationParameterAccess.eSimulationParameterOutput,
                type = SimulationParameterType.eSimulationParameterDouble, Value = 1.5, Unit = "m", QuantityName = "Length" };
            events.OnCreateParameter(null, published);
            // Exactly one adapter must exist in the model's container after the create event.
            DataReference created = Assert.Single(context.Project.GetDataReferencesByType(model.Container, "ParameterAdapter"));
            DataReference connection = sources.GetEntity(model.Container, "SimulationConnection");
            // A second creation of p1, through the command the creation uses, is expected to throw
            // because the parameter already exists.
            Assert.ThrowsAny<Exception>(() => CreateParameterInvoker.InvokeAndWait(context, "Length", "p1", modelId, ParameterAccess.eSimulationParameterOutput,
                ParameterType.eSimulationParameterDouble, 1.5, "m", new Output<DataReference>(), connection, "Length", "", null, null));

            published.Value = 2.5;
            // Only Value changed, in the same unit, so the adapter's Quantity reads 2.5.
            events.OnOutputParameterChanged(null, published);
            Assert.Equal(2.5, ((Quantity)context.Project.GetProperty(created, "Value")).Value);
            // The same number in another unit is a new value, kept in the parameter's unit.
            published.Unit = "mm";
            events.OnOutputParameterChanged(null, published);
            // Worked value: 2.5 mm is 0.0025 m, and the comparison allows 12 decimal places
            // because the conversion is floating-point.
            Assert.Equal(0.0025, ((Quantity)context.Project.GetProperty(created, "Value")).Value, 12);

            // Removal is matched through the same args, and no adapter is left afterwards.
            events.OnRemoveParameter(null, published);
            Assert.Empty(context.Project.GetDataReferencesByType(model.Container, "ParameterAdapter"));
            // Closes the editor that GeometryAttached opened, without saving.
            Assert.Equal(0, runner.Run(new[] { "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false" }));
        }

        [Fact]
        public void ANewValueOfAPublishedInputIsHeardAndTheModelsRefreshAsksTheEditorWhichPublishedNone()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            Assert.True(runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached())) == 0, output.ToString());
            IFullContext context = runner.Session.CommandManager.RootContext;
            var sources = new DataSourceHelper(context);
            DataReference model = sources.GetEntity(SimulationHost.Cell(runner, "SimulationModelCellTemplate"), "MechanicalModel");
            int modelId = (int)context.Project.GetProperty(model, "ModelId");

            // An input published as a licensed editor would (the unlicensed one publishes none), then given a value on the project.
            Addin.GetSimulationEventHandlers(model.Container).OnCreateParameter(null, new CreateParameterArgs { Name = "Count", id = "c1", folderDSId = modelId,
                access = SimulationParameterAccess.eSimulationParameterInput, type = SimulationParameterType.eSimulationParameterInteger, Value = 2 });
            DataReference adapter = Assert.Single(context.Project.GetDataReferencesByType(model.Container, "ParameterAdapter"));
            // The value goes in as the string "3" against the framework parameter the adapter
            // refers to. The adapter's Value is then expected to equal the integer 3, the type
            // declared at creation.
            SetParameterCommand.InvokeAndWait(context, (DataReference)context.Project.GetProperty(adapter, "FrameworkParameterReference"), "3");
            Assert.Equal(3, context.Project.GetProperty(adapter, "Value"));
            // The one change is expected to set the modified flags of both the adapter and the
            // model.
            Assert.True((bool)context.Project.GetProperty(adapter, "IsParameterValueModified"));
            Assert.True((bool)context.Project.GetProperty(model, "ParameterValueModified"));

            // The model's refresh pushes the value to the open editor, which has published no such parameter.
            Assert.Equal(1, SimulationHost.RunWithEditorErrors(runner, new[] { "Mechanical.RefreshModel Container=$model" }, output));
            Assert.Contains("The model has published no parameter c1", output.ToString());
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
            // input receives the created reference, which is read back after the CAD change; the
            // integer parameter takes empty unit and quantity names.
            CreateParameterInvoker.InvokeAndWait(context, "Count", "c1", modelId, ParameterAccess.eSimulationParameterInput,
                ParameterType.eSimulationParameterInteger, 2, "", input, connection, "", "", null, null);
            // An output parameter m1 on the same connection, whose reference is not kept.
            CreateParameterInvoker.InvokeAndWait(context, "Mass", "m1", modelId, ParameterAccess.eSimulationParameterOutput,
                ParameterType.eSimulationParameterInteger, 1, "", new Output<DataReference>(), connection, "", "", null, null);
            // The CAD change names the parameter by id and sets the value 3 on the input c1.
            SetCADParameterInvoker.InvokeAndWait(context, "c1", 3, connection);
            Assert.Equal(3, context.Project.GetProperty(input.Get(), "Value"));
            // The same change made against the output m1 is expected to throw.
            Assert.ThrowsAny<Exception>(() => SetCADParameterInvoker.InvokeAndWait(context, "m1", 3, connection));
            Assert.Equal(0, runner.Run(new[] { "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false" }));
        }

        [Fact]
        public void TheCadParametersOfAGeometryCellInAMechanicalSystemAreAskedForBehindTheLicenceCheck()
        {
            // A system of a Geometry cell and the Simulation cells: an ACT workflow of external tasks (examples/simulation/ACT).
            string folder = Path.Combine(Path.GetTempPath(), "p063-" + Guid.NewGuid().ToString("N"));
            // The example files sit three folders above the test assembly's directory.
            string example = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ParameterTests).Assembly.CodeBase).LocalPath), "..", "..", "..", "examples");
            // Creating the extension's folder and copying Structural.xml next to it lays out the
            // user folder that the add-in reads.
            Directory.CreateDirectory(Path.Combine(folder, "ACT", "extensions", "Structural"));
            File.Copy(Path.Combine(example, "simulation", "ACT", "extensions", "Structural.xml"), Path.Combine(folder, "ACT", "extensions", "Structural.xml"));
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The variable is set after Start but before the runner's first Run, so it is already
            // in place when the journal opens the project.
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
            try
            {
                // Opening the project sets the ACT add-in up for it: it reads the extensions of the user folder.
                Assert.True(runner.Run(new[]
                {
                    "Project.Save FilePath=\"" + Path.Combine(folder, "p.wbpj") + "\" Overwrite=true",
                    "Project.Open FilePath=\"" + Path.Combine(folder, "p.wbpj") + "\"",
                    "Extensions.LoadExtension Id=\"Structural\"",
                    "Schematic.CreateSystemFromTemplate Template=\"StructuralWithGeometryTemplate\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=Geometry -> geometry",
                    "Schematic.GetContainer System=$sys ComponentName=Model -> model",
                    "DesignModeler.SetCADFile GeometryContainer=$geometry FilePath=\"" + Path.Combine(example, "designmodeler", "bracket.x_t") + "\"",
                    // The editor's start makes the model's entity, which the CAD parameters' refresh reads.
                    "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=false RequireLicense=false StartReadOnly=false",
                    "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
                }) == 0, output.ToString());

                // The modeler's Update CAD asks the Mechanical system's model for the CAD parameters: it refreshes the
                // model in an editor started in batch mode with the licence required, refused.
                Assert.Equal(1, runner.Run(new[] { "DesignModeler.UpdateCAD Container=$geometry" }));
                Assert.Contains("The Mechanical editor does not have a valid license", output.ToString());
            }
            finally
            {
                // The ACT add-in's applications outlive the session: the next session loads the workflow again.
                runner.Run(new[] { "Extensions.UnloadExtension Id=\"Structural\"" });
                // Passing null removes the variable from the process, so later tests do not see
                // the deleted folder.
                Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", null);
                // The recursive delete removes the saved project and the copied extension along
                // with the folder.
                Directory.Delete(folder, true);
            }
        }
    }
}
