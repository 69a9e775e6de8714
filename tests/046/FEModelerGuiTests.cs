/*
 * Exercises the FE Modeler GUI add-in's menu, drag and property-panel behaviour on a Model cell by
 * running journal lines through a JournalRunner, then checking the bound model, the recent-file
 * list, the workspace views and the captured output. Each test instance gets a fresh runner from
 * the constructor, which starts the host writing into one StringWriter and runs the
 * FEModelerHost.System journal; the journals below use $setup without defining it, so they depend
 * on that start-up run. The output text serves both as the failure message and as the record of
 * command results such as "Running = True". Model() re-reads the FEM model on every call so that
 * it reflects the latest journal, and MeshFile and TwoMeshesInTheOutline prepare files and outline
 * state that several tests share.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.Host;
using Melmedex.Tests.P045;
using Melmedex.UI;
using Melmedex.UI.Workspaces;
using Xunit;

namespace Melmedex.Tests.P046
{
    /// <summary>The FE Modeler GUI add-in's menu operations on a Model cell, run as the host's menus run them.</summary>
    public class FEModelerGuiTests
    {
        /// <summary>
        /// Nothing clears this writer, so a later Contains check also sees text from earlier runs
        /// in the same test, including the constructor's run.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// xUnit builds a new instance for each test, so no runner, journal variable or project
        /// state carries over from one test to the next.
        /// </summary>
        private readonly JournalRunner runner;

        public FEModelerGuiTests()
        {
            runner = FEModelerHost.Start(output);
            // Run returns the number of failed commands; a failure here stops every test of the
            // class before its own journal runs.
            Assert.Equal(0, runner.Run(FEModelerHost.System));
        }

        /// <summary>
        /// Resolves the setup container of the current project and binds its FEM model from the
        /// root context; callers use it after a run to see that run's effect.
        /// </summary>
        private ModelObject Model()
        {
            var context = runner.Session.CommandManager.RootContext;
            var setup = FEModelerHost.Setup(runner.Session.Project);
            return DataModelHelper.TryBind<ModelObject>(context, Melmedex.FEModeler.Core.Addin.GetFEMModel(context, setup));
        }

        /// <summary>
        /// Copies the plate mesh to a path that differs only in extension, so that reader choice
        /// can be tested on identical content: the target is PlateMesh() with the new extension,
        /// and the source is that target switched back to ".inp". Overwrite is true, so repeated
        /// calls replace the earlier copy.
        /// </summary>
        private static string MeshFile(string extension)
        {
            string file = Path.ChangeExtension(FEModelerHost.PlateMesh(), extension);
            File.Copy(Path.ChangeExtension(file, ".inp"), file, true);
            return file;
        }

        [Fact]
        public void AddsEditsExitsAndDeletesAMeshFromTheMenus()
        {
            string mesh = FEModelerHost.PlateMesh();
            // The three lines add the mesh through the menu, bind it to $mesh and open the
            // outline; failed is the count of failures across all three.
            int failed = runner.Run(new[]
            {
                "gui \"Add Input Mesh\" select=$setup file=\"" + mesh + "\"",
                "GetFEMInputMesh Container=$setup Name=UserInputMesh -> mesh",
                "gui \"Manage Input Meshes\" select=$setup",
            });
            Assert.True(failed == 0, output.ToString());
            // Manage Input Meshes makes "Data" the active view, which is the outline that the
            // later gui lines select meshes in.
            Assert.Equal("Data", Workspace.ActiveViewName);
            // A menu add also records the file among the recently used files, typed with the
            // Abaqus reader.
            Assert.Contains(RecentlyUsedFilesManager.GetFileList(), f => f.Name == mesh && f.Type == "FEModelerInputFileType:Abaqus");

            // The two EditorStatus lines bracket the FinishInteractions exit and produce the
            // "Running = True" and then "Running = False" checked below; Delete File selects $mesh
            // in the Data view and answers OK to the confirmation.
            failed = runner.Run(new[]
            {
                "gui \"Edit...\" select=$setup",
                "FEModeler.EditorStatus Container=$setup",
                "FEModeler.Exit Container=$setup Option=FinishInteractions",
                "FEModeler.EditorStatus Container=$setup",
                "gui \"Delete File\" select=$setup view=Data select=$mesh answer=OK",
            });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("Running = True", output.ToString());
            Assert.Contains("Running = False", output.ToString());
            // The only mesh was deleted, so the model's list is empty.
            Assert.Empty(Model().InputMeshes);
        }

        /// <summary>Two meshes in the outline (Manage Input Meshes), shown by their file names.</summary>
        private string[] TwoMeshesInTheOutline()
        {
            // The second file sits in the same folder with "strip-" put before the plate's file
            // name, for example plate.inp becomes strip-plate.inp, so the two meshes differ only
            // in name.
            string plate = FEModelerHost.PlateMesh(), strip = Path.Combine(Path.GetDirectoryName(plate), "strip-" + Path.GetFileName(plate));
            File.Copy(plate, strip);
            // The meshes are added by command rather than by menu, plate first and then strip, and
            // the outline is opened last; all three lines must succeed.
            Assert.Equal(0, runner.Run(new[]
            {
                "FEModeler.AddMeshFile Container=$setup FilePath=\"" + plate + "\" ModelType=Abaqus",
                "FEModeler.AddMeshFile Container=$setup FilePath=\"" + strip + "\" ModelType=Abaqus",
                "gui \"Manage Input Meshes\" select=$setup",
            }));
            // The names are returned without extension because the drag and select lines address
            // outline entries by these names.
            return new[] { Path.GetFileNameWithoutExtension(plate), Path.GetFileNameWithoutExtension(strip) };
        }

        [Fact]
        public void AMeshDroppedOnAnotherInTheOutlineComesBeforeItInTheEditor()
        {
            string[] meshes = TwoMeshesInTheOutline();
            // Strip (meshes[1]) is dropped onto plate (meshes[0]); the editor then opens, and the
            // model's AvailableGeometries property is printed, listing the meshes in the order the
            // editor read them, before the editor is closed without saving.
            int failed = runner.Run(new[]
            {
                "drag select=$setup view=Data select=\"" + meshes[1] + "\" onto=\"" + meshes[0] + "\"",
                "FEModeler.Edit Container=$setup Interactive=true",
                "FEModeler.GetFEMModel Container=$setup Name=Model -> model",
                "GetEntityProperty Entity=$model PropertyName=AvailableGeometries",
                "FEModeler.Exit Container=$setup Option=ExitWithoutSaving",
            });
            Assert.True(failed == 0, output.ToString());
            // The editor read the dropped mesh first.
            Assert.Contains("Value = [{Name: " + meshes[1] + ", Type: TriangleType}, {Name: " + meshes[0] + ",", output.ToString());
        }

        [Fact]
        public void AMeshDroppedOnItselfIsRefusedAndTheOrderStays()
        {
            string[] meshes = TwoMeshesInTheOutline();
            // ToList takes a copy of the order before the drag, so the later comparison is not
            // made against the same live collection.
            var before = Model().InputMeshes.ToList();
            // A result of 1 means the single drag line failed, because the source and the target
            // are the same entry.
            Assert.Equal(1, runner.Run(new[] { "drag select=$setup view=Data select=\"" + meshes[1] + "\" onto=\"" + meshes[1] + "\"" }));
            Assert.Contains("refuses the drop", output.ToString());
            // Assert.Equal compares the two sequences element by element, so any reordering would
            // fail here.
            Assert.Equal(before, Model().InputMeshes);
        }

        [Fact]
        public void ThePickedFilterDecidesTheReaderAndAFileOfNoFilterIsRefused()
        {
            // The .stl copy holds Abaqus text, yet it is recorded with the STL type below, so the
            // picked filter and not the content chooses the reader.
            string stl = MeshFile(".stl");
            Assert.Equal(0, runner.Run(new[] { "gui \"Add Input Mesh\" select=$setup file=\"" + stl + "\"" }));
            Assert.Contains(RecentlyUsedFilesManager.GetFileList(), f => f.Name == stl && f.Type == "FEModelerInputFileType:STL");
            Assert.Single(Model().InputMeshes);

            // The run still reports 0 failures: the refusal takes the form of a warning, not of a
            // failed command.
            Assert.Equal(0, runner.Run(new[] { "gui \"Add Input Mesh\" select=$setup file=\"" + MeshFile(".txt") + "\"" }));
            // The file matches no filter of the picker: the user is warned and nothing is added.
            Assert.Single(Model().InputMeshes);
        }

        [Fact]
        public void TheLastMeshStaysWhileTheEditorRuns()
        {
            // The editor is running on the only mesh when Delete File is invoked; the run does not
            // fail, yet the mesh is still there afterwards.
            int failed = runner.Run(new[]
            {
                "gui \"Add Input Mesh\" select=$setup file=\"" + FEModelerHost.PlateMesh() + "\"",
                "GetFEMInputMesh Container=$setup Name=UserInputMesh -> mesh",
                "FEModeler.Edit Container=$setup Interactive=true",
                "gui \"Delete File\" select=$setup view=Data select=$mesh",
                "FEModeler.Exit Container=$setup Option=ExitWithoutSaving",
            });
            Assert.True(failed == 0, output.ToString());
            Assert.Single(Model().InputMeshes);
            // Offered only on an input mesh selected in the outline.
            Assert.Equal(1, runner.Run(new[] { "gui \"Delete File\" select=$setup view=Data select=$setup" }));
        }

        [Fact]
        public void SelectingAMeshShowsItsFileNameInTheProperties()
        {
            string file = FEModelerHost.PlateMesh();
            Assert.Equal(0, runner.Run(new[] { "FEModeler.AddMeshFile Container=$setup FilePath=\"" + file + "\" ModelType=Abaqus -> mesh" }));
            var context = runner.Session.CommandManager.RootContext;
            var setup = FEModelerHost.Setup(runner.Session.Project);
            var mesh = Model().InputMeshes.Single();
            // The schematic selection is replaced by the setup and then announced with a Replace
            // UISelectionEvent, the same path a click takes, and the properties model follows that
            // event.
            var schematic = UIManager.Instance.View;
            schematic.Selected.Clear();
            schematic.Selected.Add(setup);
            UIManager.Instance.EventManager.Publish(new UISelectionEvent(schematic, UISelectionChange.Replace));
            // Selecting the mesh in the Data view and announcing that selection narrows the
            // properties to the mesh.
            var data = Workspace.Default.GetView("Data");
            data.Selected.Clear();
            data.Selected.Add(mesh);
            UIManager.Instance.EventManager.Publish(new UISelectionEvent(data, UISelectionChange.Replace));

            Assert.Contains(mesh, DataReferenceTableModel.Instance.ShownEntities);
            // The setup's translator turns the raw FileReference value into the displayed property
            // row that the assertions inspect.
            var translator = DataReferenceTableModel.GetPropertyTranslator(setup);
            object fileReference = runner.Session.Project.GetProperty(mesh, "FileReference");
            PropertyRecord record = translator.GetPropertyRecord(context, mesh, "FileReference", fileReference, 0);
            // The row shows the mesh file's name, read-only, under Mesh Source.
            Assert.Equal(new[] { Path.GetFileName(file) }, record.Values);
            Assert.Equal("Mesh Source", record.Spec.Group);
            // The unit-system row is not offered for an input mesh.
            Assert.False(translator.IsPropertyAvailable(context, mesh, "UsedUnitSystem", null));
        }

        [Fact]
        public void SelectingAnotherModelCellTakesTheFirstModelOutOfTheProperties()
        {
            // Running the system journal a second time adds a second Model cell, so setups has two
            // entries; the asserts take setups[0] as the first cell in list order.
            Assert.Equal(0, runner.Run(FEModelerHost.System));
            var context = runner.Session.CommandManager.RootContext;
            var setups = runner.Session.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup").ToList();
            var schematic = UIManager.Instance.View;
            // Each setup replaces the previous selection in turn, so only the last one stays
            // selected once the loop ends.
            foreach (var setup in setups)
            {
                schematic.Selected.Clear();
                schematic.Selected.Add(setup);
                UIManager.Instance.EventManager.Publish(new UISelectionEvent(schematic, UISelectionChange.Replace));
            }
            Assert.DoesNotContain(Melmedex.FEModeler.Core.Addin.GetFEMModel(context, setups[0]), DataReferenceTableModel.Instance.ShownEntities);
            Assert.Contains(Melmedex.FEModeler.Core.Addin.GetFEMModel(context, setups[1]), DataReferenceTableModel.Instance.ShownEntities);
        }

        [Fact]
        public void ExitingTheApplicationClosesTheRunningEditor()
        {
            // The add-in guards the exit only where a user sits at the window.
            UIManager.IsRunningInteractively = true;
            JournalRunner interactive;
            try
            {
                interactive = FEModelerHost.Start(output);
            }
            finally
            {
                UIManager.IsRunningInteractively = false;
            }
            // The system journal with the plate mesh runs on the interactive runner, and the
            // editor is then opened on it.
            Assert.Equal(0, interactive.Run(FEModelerHost.WithMesh(FEModelerHost.PlateMesh()).Concat(new[] { "FEModeler.Edit Container=$setup Interactive=true" })));
            var context = interactive.Session.CommandManager.RootContext;
            // Raises the about-to-exit UI event directly, as the host does when the application
            // closes.
            FrameworkEvents.Instance.UIEvents.OnApplicationAboutToExit(new FrameworkEventArgs(context, new StandardEvent()));

            Assert.Equal(0, interactive.Run(new[] { "FEModeler.EditorStatus Container=$setup" }));
            // EndsWith checks only the last status printed, the one after the exit event, so an
            // earlier "Running = False" in the output cannot satisfy it.
            Assert.EndsWith("Running = False" + Environment.NewLine + "  Busy = False" + Environment.NewLine, output.ToString());
        }
    }
}
