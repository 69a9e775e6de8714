/*
 * Checks the FE Modeler editor's life cycle through journal commands: opening it on the imported
 * mesh, reading its status, running a script in it, exiting and opening it again. Each test starts
 * its own host and chains FEModelerHost's setup lines with the commands under test. Several tests
 * exit the editor before asserting, so the editor is closed even when an assert fails.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.Events;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P045
{
    public class EditorTests
    {
        [Fact]
        public void EditImportsTheMeshInTheEditorWhichExits()
        {
            var output = new StringWriter();
            JournalRunner runner = FEModelerHost.Start(output);
            // The mesh setup lines and the editor commands run as one batch, and the single
            // failure count covers them all.
            int failed = runner.Run(FEModelerHost.WithMesh(FEModelerHost.PlateMesh()).Concat(new[]
            {
                "FEModeler.Edit Container=$setup Interactive=true",
                "FEModeler.EditorStatus Container=$setup",
                "FEModeler.HasGeometryQuery Container=$setup",
                "FEModeler.SetupCellStatus Container=$setup DefaultState=UpToDate",
            }));
            Assert.True(failed == 0, output.ToString());
            string text = output.ToString();
            // Searched in the output of the whole batch, so the order of the printed lines is not
            // checked.
            Assert.Contains("Running = True", text);
            // The editor has no licence to give: it runs read-only.
            Assert.Contains("ReadOnlyMode = True", text);
            // The imported mesh comes back from the editor as a faceted geometry.
            Assert.Contains("HasAGeometry = True", text);
            Assert.Contains("IsARealGeometry = False", text);
            Assert.Contains("State = UpToDate", text);

            // After ExitWithoutSaving, the status printed last must end with Running and Busy both
            // False; EndsWith reads only the tail of the output.
            Assert.Equal(0, runner.Run(new[] { "FEModeler.Exit Container=$setup Option=ExitWithoutSaving", "FEModeler.EditorStatus Container=$setup" }));
            Assert.EndsWith("Running = False" + System.Environment.NewLine + "  Busy = False" + System.Environment.NewLine, output.ToString());
        }

        [Fact]
        public void EditRunAgainOnACellWhoseEditorWasJustClosedOpensANewEditor()
        {
            var output = new StringWriter();
            JournalRunner runner = FEModelerHost.Start(output);
            int failed = runner.Run(FEModelerHost.WithMesh(FEModelerHost.PlateMesh()).Concat(new[]
            {
                "FEModeler.Edit Container=$setup Interactive=true",
                "FEModeler.Exit Container=$setup Option=ExitWithoutSaving",
            }));
            Assert.True(failed == 0, output.ToString());
            // The exit has let the editor's connection go: its data object is gone with it.
            Assert.Empty(runner.Session.Project.GetDataReferencesByType(FEModelerHost.Setup(runner.Session.Project), "FEMEditorConnection"));

            // A second Edit on the same cell starts a new editor, and the status shows it running.
            failed = runner.Run(new[] { "FEModeler.Edit Container=$setup Interactive=true", "FEModeler.EditorStatus Container=$setup" });
            // The editor is closed again before the asserts, and the result of the exit is not
            // checked.
            runner.Run(new[] { "FEModeler.Exit Container=$setup Option=ExitWithoutSaving" });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("Running = True", output.ToString());
        }

        [Fact]
        public void TheRunningEditorIsTitledWithItsSystemAndCellAfterTheSchematicChanges()
        {
            var output = new StringWriter();
            JournalRunner runner = FEModelerHost.Start(output);
            // A system made while the editor runs moves the schematic's ids: the GUI add-in gives the editor its title
            // and its cell's id (SetEditorTitle).
            int failed = runner.Run(FEModelerHost.WithMesh(FEModelerHost.PlateMesh()).Concat(new[]
            {
                "FEModeler.Edit Container=$setup Interactive=true",
                "Schematic.CreateSystemFromTemplate Template=Geometry",
            }));
            var project = runner.Session.Project;
            // The single connection object is fetched and cast so that CallEditorMember can reach
            // the running editor.
            var connection = (Melmedex.FEModeler.Core.DataModel.EditorConnection)project.GetDataObject(project.GetDataReferencesByType(FEModelerHost.Setup(project), "FEMEditorConnection").Single());
            // Both values are read while the editor still runs, before the exit below.
            string title = connection.CallEditorMember<string>("EditorTitle"), coordinate = connection.CallEditorMember<string>("CellCoordinate");
            runner.Run(new[] { "FEModeler.Exit Container=$setup Option=ExitWithoutSaving" });
            Assert.True(failed == 0, output.ToString());
            Assert.Equal("Finite Element Modeler", title);
            // The editor reports the cell coordinate A2 even after a second system has been
            // created.
            Assert.Equal("A2", coordinate);
        }

        [Fact]
        public void AScriptRunsInTheEditorOnTheImportedModel()
        {
            var output = new StringWriter();
            JournalRunner runner = FEModelerHost.Start(output);
            // The script path is unique per run; the script sends the editor's node and element
            // counts as a message.
            string script = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".js");
            File.WriteAllText(script, "FEModeler.Message('nodes ' + FEModeler.Nodes() + ', elements ' + FEModeler.Elements());");
            // Events can be published from another thread, so a concurrent queue collects them.
            var published = new System.Collections.Concurrent.ConcurrentQueue<string>();
            System.EventHandler<EventPublishedArgs> listen = (s, e) => published.Enqueue(e.Event.ToString());
            // The listener is added before the batch runs, so no event is missed, and it is
            // removed after the polling loop.
            EventManager.FrameworkInstance.Published += listen;
            int failed = runner.Run(FEModelerHost.WithMesh(FEModelerHost.PlateMesh()).Concat(new[]
            {
                "FEModeler.Edit Container=$setup Interactive=true",
                "FEModeler.RunScript FilePath=\"" + script + "\"",
            }));
            // The editor's message reaches the add-in as an event and is published from there.
            for (int i = 0; i < 100 && !published.Any(m => m.Contains("nodes 6, elements 2")); i++)
                System.Threading.Thread.Sleep(100);
            EventManager.FrameworkInstance.Published -= listen;
            runner.Run(new[] { "FEModeler.Exit Container=$setup Option=ExitWithoutSaving" });
            Assert.True(failed == 0, output.ToString());
            // The plate mesh has six nodes and two elements, so the message reads nodes 6,
            // elements 2.
            Assert.Contains(published, m => m.Contains("nodes 6, elements 2"));
        }

        [Fact]
        public void AMeshTheEditorCannotReadFailsTheImportAndEndsTheEditor()
        {
            var output = new StringWriter();
            JournalRunner runner = FEModelerHost.Start(output);
            // A .inp file holding only a comment line, so it has no nodes.
            string empty = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".inp");
            File.WriteAllText(empty, "** no nodes\n");
            // The result of the setup is not checked; the expected failure comes from Edit.
            runner.Run(FEModelerHost.WithMesh(empty));
            // Edit fails with one failed line when the import fails.
            Assert.Equal(1, runner.Run(new[] { "FEModeler.Edit Container=$setup Interactive=true" }));
            Assert.Contains("The Importation of the input meshes failed", output.ToString());
            // Both status queries still succeed after the failed import.
            Assert.Equal(0, runner.Run(new[] { "FEModeler.EditorStatus Container=$setup", "FEModeler.SetupCellStatus Container=$setup DefaultState=UpToDate" }));
            string text = output.ToString();
            Assert.Contains("Running = False", text);
            // The failed import leaves the mesh to import again.
            Assert.Contains("State = Unavailable", text);
        }

        [Fact]
        public void UpdateStopsAtTheMissingLicence()
        {
            var output = new StringWriter();
            JournalRunner runner = FEModelerHost.Start(output);
            // The result of the setup batch is not checked here.
            runner.Run(FEModelerHost.WithMesh(FEModelerHost.PlateMesh()).Concat(new[] { "FEModeler.SetupCellStatus Container=$setup DefaultState=UpToDate" }));
            // UpdateSetup fails with one failed line when no licence can be retrieved.
            Assert.Equal(1, runner.Run(new[] { "FEModeler.UpdateSetup Container=$setup" }));
            Assert.Contains("the appropriate license couldn't be retrieved", output.ToString());
            Assert.Equal(0, runner.Run(new[] { "FEModeler.EditorStatus Container=$setup" }));
            // The editor is not left running after the failed update.
            Assert.EndsWith("Running = False" + System.Environment.NewLine + "  Busy = False" + System.Environment.NewLine, output.ToString());
        }
    }
}
