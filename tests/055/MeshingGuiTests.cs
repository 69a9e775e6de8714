/*
 * Runs the Meshing GUI add-in's menu operations on one Mesh cell through a journal runner, so each
 * test sees the host as its menus do. The constructor gives each instance a unique temporary
 * directory and sets the project and install directories through environment variables. It then
 * clears the beta-options preference, starts the host and binds the new system and its meshing
 * cell to the journal variables $sys and $mesh. Tests drive journal lines through Run, which fails
 * on any failed line, or call runner.Run directly to check the failure count when a refusal is
 * expected. Dispose closes the editor without saving, stops the host and deletes the directory,
 * and xUnit builds a new instance for every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Units;
using Melmedex.Host;
using Melmedex.Meshing.GUI;
using Melmedex.Tests.Host;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Xunit;

namespace Melmedex.Tests.P055
{
    /// <summary>The Meshing GUI add-in's menu operations on a Mesh cell, run from the start as the host's menus run them, with the Meshing editor's stand-in.</summary>
    public class MeshingGuiTests : IDisposable
    {
        /// <summary>
        /// Unique per instance: a GUID in the N format adds 32 hex digits with no hyphens, so no
        /// two tests share a project or mesh files; Dispose deletes it with everything inside.
        /// </summary>
        private readonly string input = Path.Combine(Path.GetTempPath(), "mesh-055-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Collects all host output for the whole test; assertions search the accumulated text, so
        /// a message printed by an earlier journal line still matches, and Run reports all of it
        /// when a line fails.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public MeshingGuiTests()
        {
            Directory.CreateDirectory(input);
            // Set before the host starts; the folder test expects the system folder under
            // input/project, so the host's project directory comes from this variable.
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", Path.Combine(input, "project"));
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(MeshingGuiTests).Assembly.CodeBase).LocalPath);
            // GetFullPath collapses the three '..' steps into an absolute path to a bin/Debug
            // folder reached from the test assembly's folder; like the project directory, it is
            // set before HostRun.Start.
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "MeshingStandIn", "bin", "Debug")));
            // Cleared so beta-only menu entries start hidden; the beta tests first check that
            // their entry is refused, then set it to true.
            Environment.SetEnvironmentVariable("MELMEDEX_PREF_ShowBetaOptions", null);
            runner = HostRun.Start(output);
            // Binds the system from the Mesh template to $sys and its meshing cell container to
            // $mesh; later journal lines and Dispose refer to these variables.
            Run("Schematic.CreateSystemFromTemplate Template=\"Mesh\" -> sys", "Schematic.GetContainer System=$sys ComponentName=SimulationMeshingModelCellTemplate -> mesh");
        }

        public void Dispose()
        {
            // Environment variables are process-wide and the beta tests leave this one set, so it
            // is cleared here as well as in the constructor.
            Environment.SetEnvironmentVariable("MELMEDEX_PREF_ShowBetaOptions", null);
            // Called on runner directly rather than through Run, so a failed exit line is not
            // asserted on during cleanup; the editor closes without saving before the host exits.
            runner.Run(new[] { "Meshing.ExitMeshingEditor Container=$mesh SaveDatabase=false" });
            runner.Exit();
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", null);
            Directory.Delete(input, true);
        }

        private void Run(params string[] lines)
        {
            // Run returns how many lines failed; the assertion message is the whole captured
            // output, so a failing test shows the host's own error text.
            int failed = runner.Run(lines);
            Assert.True(failed == 0, output.ToString());
        }

        private Project Project { get { return runner.Session.Project; } }

        /// <summary>
        /// Single throws unless exactly one SimulationModel container exists, which is why the
        /// preview test captures this before creating a second system.
        /// </summary>
        private DataContainerReference Mesh { get { return Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel").Single(); } }

        private DataReference SystemType { get { return Project.GetDataReferencesByType(Mesh, "MechanicalSystemType").Single(); } }

        private string MeshFile(string extension)
        {
            string file = Path.Combine(input, "plate" + extension);
            // Every call writes the same fixed lines, so files differ only in extension; a second
            // call with the same extension overwrites the file.
            File.WriteAllLines(file, new[] { "(2 2)", "(10 (0 1 3 1 2)(", "0 0", "1 0", "0 1", "))", "(12 (0 1 1 1 1))" });
            return file;
        }

        /// <summary>
        /// Reads ImportedMeshFileType from the cell's single MeshingMesh data reference; Single
        /// also shows that repeated imports leave one such reference.
        /// </summary>
        private object ImportedType { get { return Project.GetProperty(Project.GetDataReferencesByType(Mesh, "MeshingMesh").Single(), "ImportedMeshFileType"); } }

        [Fact]
        public void EditOpensTheCellInTheMeshingEditor()
        {
            Run("gui \"Edit...\" select=$mesh", "IsMeshingRunning Container=$mesh");
            Assert.Contains("IsRunning = True", output.ToString());
        }

        [Fact]
        public void ImportMeshFileTakesTheTypeFromTheExtensionOnAGeneralCell()
        {
            string mesh = MeshFile(".msh");
            Run("gui \"Import Mesh File...\" select=$mesh file=" + mesh);

            Assert.Equal(Melmedex.Meshing.Core.Commands.MeshFileType.FLUENT, ImportedType);
            // The recent-files list records the path with the general MeshFile type, unlike the
            // solver-specific types in the test below.
            Assert.Contains(RecentlyUsedFilesManager.GetFileList(), f => f.Name == mesh && f.Type == "MeshFile");
            // The cell holds an imported mesh now: no more editing it in the editor.
            Assert.Equal(1, runner.Run(new[] { "gui \"Edit...\" select=$mesh" }));
        }

        private void SetSolver(string solver)
        {
            // Written in this order on each call, so the same cell can be switched between solvers
            // within one test.
            Project.SetProperty(SystemType, "PhysicsType", "Fluids");
            Project.SetProperty(SystemType, "AnalysisType", "Any");
            Project.SetProperty(SystemType, "SolverType", solver);
        }

        [Fact]
        public void EachSolversCellTakesItsOwnMeshTypeAndRecentListAndAGeneralCellRefusesAFileOfNoKnownKind()
        {
            string unknown = MeshFile(".dat");
            // With no solver set, a .dat file matches no known type: the one line fails and the
            // host prints Unknown MeshType.
            Assert.Equal(1, runner.Run(new[] { "gui \"Import Mesh File...\" select=$mesh file=" + unknown }));
            Assert.Contains("Unknown MeshType", output.ToString());

            SetSolver("FLUENT");
            // The same .dat file now succeeds because a FLUENT cell takes its mesh type from the
            // solver, not the extension, and records it as FluentMeshFile.
            Run("gui \"Import Mesh File...\" select=$mesh file=" + unknown);
            Assert.Equal(Melmedex.Meshing.Core.Commands.MeshFileType.FLUENT, ImportedType);
            Assert.Contains(RecentlyUsedFilesManager.GetFileList(), f => f.Name == unknown && f.Type == "FluentMeshFile");

            // A POLYFLOW cell takes any file as a POLYFLOW mesh; a CFX cell goes by the file's extension.
            SetSolver("POLYFLOW");
            Run("gui \"Import Mesh File...\" select=$mesh file=" + unknown);
            Assert.Equal(Melmedex.Meshing.Core.Commands.MeshFileType.POLYFLOW, ImportedType);
            Assert.Contains(RecentlyUsedFilesManager.GetFileList(), f => f.Name == unknown && f.Type == "PolyflowMeshFile");

            // CFX goes by extension, so a .gtm file is used here rather than the unknown .dat.
            string cfx = MeshFile(".gtm");
            SetSolver("CFX");
            Run("gui \"Import Mesh File...\" select=$mesh file=" + cfx);
            Assert.Equal(Melmedex.Meshing.Core.Commands.MeshFileType.CFX, ImportedType);
            Assert.Contains(RecentlyUsedFilesManager.GetFileList(), f => f.Name == cfx && f.Type == "CfxMeshFile");
        }

        [Fact]
        public void SetValuesWritesTheDialogsMeshSettingsToTheCell()
        {
            // Presses OK without edits, so the cell receives the dialog's default values.
            Run("gui DisplayICEngineMeshDialogOperation select=$mesh answer=OK");

            // Defaults are stored as semicolon-separated name=value pairs in this order, with a
            // reference mesh size of 0 mm.
            Assert.Equal("Mesh Type=Medium;Inflation=No;Num_Inflation_Lyr=4", Project.GetProperty(SystemType, "ICEngineMeshPanelValues"));
            Assert.Equal(0, ((Quantity)Project.GetProperty(SystemType, "RefMeshSize")).GetConvertedValue("mm"));
            // The registry ties the ICEngineMeshSettings property of MechanicalSystemType to this
            // operation, so editing that property opens the dialog.
            Assert.Equal(typeof(DisplayICEngineMeshDialogOperation), PropertyEditActionRegistry.GetAction("MechanicalSystemType", "ICEngineMeshSettings"));
        }

        [Fact]
        public void SetValuesTicksAutomaticallySetupOnEditNamedByTheLabelBesideIt()
        {
            // The answer ticks the checkbox found by its label text and then presses OK, which
            // stores ICEngineAutoSetup as true.
            Run("gui DisplayICEngineMeshDialogOperation select=$mesh answer=\"Automatically Setup On Edit=true; OK\"");

            Assert.Equal(true, Project.GetProperty(SystemType, "ICEngineAutoSetup"));
        }

        private static T Input<T>(Control control, string name) where T : Control
        {
            // Depth-first: returns the control itself when its Tag equals name, else the first
            // match among its children in order, or null when none; a match of another control
            // type throws InvalidCastException. object.Equals copes with a null Tag.
            return (T)(Equals(control.Tag, name) ? control : control.Controls.Select(c => Input<T>(c, name)).FirstOrDefault(c => c != null));
        }

        [Fact]
        public void TheDialogShowsTheStoredValuesKeepsOtherPairsAndTakesANonNumberAsZero()
        {
            // Includes a Topology Option pair that the dialog has no input for; it must survive
            // the save below.
            Project.SetProperty(SystemType, "ICEngineMeshPanelValues", "Mesh Type=Fine;Topology Option=Full;Inflation=Yes;Num_Inflation_Lyr=6");
            Project.SetProperty(SystemType, "RefMeshSize", new Quantity(2.5, "mm"));
            // The dialog reads the cell from the view's selection, so the Mesh cell is selected
            // before the context is built.
            UIManager.Instance.View.Selected.Clear();
            UIManager.Instance.View.Selected.Add(Mesh);
            var context = new GuiOperationContext(UIManager.Instance.View, runner.Session.CommandManager.RootContext);

            var dialog = new ICEngineMeshDialog(context);
            Control layout = dialog.Content;
            Assert.Equal("Fine", Input<ComboBox>(layout, "Mesh Type").Text);
            Assert.Equal("Yes", Input<ComboBox>(layout, "Inflation").Text);
            Assert.Equal("6", Input<TextBox>(layout, "Num_Inflation_Lyr").Text);
            // Index 2 selects Coarse, as the stored string after OK shows.
            Input<ComboBox>(layout, "Mesh Type").SelectedIndex = 2;
            Input<TextBox>(layout, "Mesh Size").Text = "x";
            DialogAnswers.Clear();
            DialogAnswers.Add("Cancel");
            // Cancel writes nothing: the stored size stays 2.5 mm despite the edited controls.
            Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
            Assert.Equal(2.5, ((Quantity)Project.GetProperty(SystemType, "RefMeshSize")).GetConvertedValue("mm"));

            // The same dialog is shown again with its edits kept; OK changes only Mesh Type, keeps
            // Topology Option in place, and stores the size x as 0 mm.
            DialogAnswers.Add("OK");
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            Assert.Equal("Mesh Type=Coarse;Topology Option=Full;Inflation=Yes;Num_Inflation_Lyr=6", Project.GetProperty(SystemType, "ICEngineMeshPanelValues"));
            Assert.Equal(0, ((Quantity)Project.GetProperty(SystemType, "RefMeshSize")).GetConvertedValue("mm"));
        }

        [Fact]
        public void PreviewAssembledGeometryOfAMeshAssembledFromAnUpstreamMesh()
        {
            // Without an upstream source the entry is refused for the plain cell, failing the one
            // line.
            Assert.Equal(1, runner.Run(new[] { "gui \"Preview Assembled Geometry\" select=$mesh" }));
            // Captured before the second system exists, since Mesh calls Single and would then
            // throw.
            DataContainerReference upstream = Mesh;
            Run("Schematic.CreateSystemFromTemplate Template=\"Mesh\" -> sys2", "Schematic.GetContainer System=$sys2 ComponentName=SimulationMeshingModelCellTemplate -> mesh2");
            DataContainerReference assembly = Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel").Last();
            var sources = new Melmedex.ProjectSchematic.SourceContainerDictionary { { "MeshingGeneratedMeshOutputProvider", new List<DataContainerReference> { upstream } } };
            // Invoked directly on the root command context and waited on, so the assembly lists
            // the first cell as its source before the entry is tried on $mesh2.
            runner.Session.CommandManager.RootContext.InvokeAsync(new Melmedex.Meshing.Core.Commands.ModelSourcesChanged { Container = assembly, SourceContainers = sources }).Wait();

            // Offered now; the preview starts the editor, which has no licence, and stops there.
            Assert.Equal(1, runner.Run(new[] { "gui \"Preview Assembled Geometry\" select=$mesh2" }));
            // This time the failure is the licence message from starting the editor, not the entry
            // being refused.
            Assert.Contains("The Meshing editor does not have a valid license", output.ToString());
            Run("IsMeshingRunning Container=$mesh2");
            Assert.Contains("IsRunning = False", output.ToString());
        }

        [Fact]
        public void CloseAllHiddenEditorsIsABetaEntryOfASelectedSystemAndLeavesTheShownEditorRunning()
        {
            Run("gui \"Edit...\" select=$mesh");
            // The entry looks for a system entity of base name SYS; the start's systems are named after their template.
            var system = new DataReference(Mesh, "SYS", "System", "SYS");
            UIManager.Instance.View.Selected.Clear();
            UIManager.Instance.View.Selected.Add(system);
            // With the preference cleared the entry cannot be invoked, even with a system
            // selected.
            Assert.False(UIManager.Instance.CanInvoke(typeof(CloseAllHiddenMeshingEditors)));

            // Set after the host started and still effective, so the preference is read when the
            // entry is checked.
            Environment.SetEnvironmentVariable("MELMEDEX_PREF_ShowBetaOptions", "true");
            Assert.True(UIManager.Instance.CanInvoke(typeof(CloseAllHiddenMeshingEditors)));
            UIManager.Instance.InvokeOperation(typeof(CloseAllHiddenMeshingEditors));
            // Only hidden editors are closed; the one opened through Edit... is still running.
            Run("IsMeshingRunning Container=$mesh");
            Assert.Contains("IsRunning = True", output.ToString());
        }

        [Fact]
        public void OpenContainingFolderShowsTheSystemFolderOnlyWithBetaOptions()
        {
            Assert.Equal(1, runner.Run(new[] { "gui OpenContainingFolder select=$sys" }));

            Environment.SetEnvironmentVariable("MELMEDEX_PREF_ShowBetaOptions", "true");
            Run("gui OpenContainingFolder select=$sys");
            string folder = FileSystem.OpenedFolders.Last();
            // The system folder under the project directory that the constructor's environment
            // variable named.
            Assert.Equal(Path.Combine(input, "project", "dp0", "SYS"), folder);
            Assert.True(Directory.Exists(folder));
        }
    }
}
