/*
 * Builds the same Vista TF system as the job tests in the constructor, writing the geometry to the
 * input folder without importing it. The cells' context menu entries are driven by journal lines
 * of the form gui "entry" select=$cell, where file= answers the entry's file picker. Each test
 * checks the result through the data objects, the solver's log or the solver output window. The
 * constructor, Dispose and Run keep the same per-test folder, project directory variable and
 * output handling as the job tests.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.VistaTF.DataModel.Data;
using Melmedex.VistaTF.Gui.Gui;
using Xunit;

namespace Melmedex.Tests.P074
{
    /// <summary>The Vista TF cells' context menu operations through the start, the file pickers answered by the test.</summary>
    public class VistaTFGuiTests : IDisposable
    {
        /// <summary>
        /// The same eight-QO compressor geometry as the job tests.
        /// </summary>
        private const string Geometry =
            "test compressor\nn_qo  scale\n8  0.001\nqo  r_hub  r_shroud  x_hub  x_shroud  n_blades  exit_angle  type  blockage  spare\n" +
            "1 10 40 0 0 0 0 0 0 0\n2 10 40 10 10 0 0 0 0 0\n3 18 42 30 24 14 45 3 0.02 0\n4 44 45 50 44 14 30 3 0.02 0\n" +
            "5 52 53 50 44 0 50 1 0 0\n6 62 63 50 44 14 40 1 0.03 0\n7 75 76 50 44 0 40 0 0 0\n8 80 81 50 44 0 40 0 0 0\n";

        private readonly string input = Path.Combine(Path.GetTempPath(), "vistatf-gui-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public VistaTFGuiTests()
        {
            Directory.CreateDirectory(input);
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", Path.Combine(input, "project"));
            runner = HostRun.Start(output);
            // Written before the system exists, and imported later by the tests through the menu.
            File.WriteAllText(Path.Combine(input, "impeller.geo"), Geometry);
            Run("Schematic.CreateSystemFromTemplate Template=\"Vista TF No Results\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=VistaTFSetupCellTemplate -> setup",
                "Schematic.GetContainer System=$sys ComponentName=VistaTFSolutionCellTemplate -> solution",
                "Schematic.GetSourcesForContainer Container=$solution -> sources",
                "Turbo.UpdateSolutionDataSources Container=$solution SourceContainers=$sources");
        }

        public void Dispose()
        {
            runner.Exit();
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", null);
            Directory.Delete(input, true);
        }

        private void Run(params string[] lines)
        {
            Assert.True(runner.Run(lines) == 0, output.ToString());
        }

        private T Data<T>(string type) where T : DataObject
        {
            Project project = runner.Session.Project;
            DataContainerReference container = project.GetContainersByType("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF " + type).Single();
            return ((DataObjectContainer)project.GetContainerObject(container, "test")).GetDataObjectsByType<T>().Single();
        }

        [Fact]
        public void TheGeometryPickedInTheImportDialogIsTheSetupsGeometry()
        {
            // file= gives the answer to the import dialog's file picker.
            Run("gui \"Import Geometry...\" select=$setup file=" + Path.Combine(input, "impeller.geo"));

            // ImportFilename is a file reference whose Location is the picked path.
            Assert.Equal(Path.Combine(input, "impeller.geo"), runner.Session.Project.GetProperty(Data<Setup>("Setup").ImportFilename, "Location"));
        }

        [Fact]
        public void ContinueCalculationIsOfferedOnceThereAreResultsAndRunsTheSolverAgain()
        {
            Run("gui \"Import Geometry...\" select=$setup file=" + Path.Combine(input, "impeller.geo"), "Turbo.UpdateThroughflowSetup Container=$setup");
            // Without results the entry is not offered, so the line fails with result 1.
            Assert.Equal(1, runner.Run(new[] { "gui \"Continue Calculation\" select=$solution" }));

            Run("Turbo.UpdateThroughflowSolution Container=$solution", "gui \"Continue Calculation\" select=$solution");

            // The solver log sits beside the results file, with .scn in place of the results
            // file's own extension.
            string log = Path.ChangeExtension((string)runner.Session.Project.GetProperty(Data<Solution>("Solution").ResultsFile, "Location"), ".scn");
            Assert.Contains("Restarting from", File.ReadAllText(log));
        }

        [Fact]
        public void TheSolverOutputOpensInAWindowThatClosesWithTheSolutionsOutputs()
        {
            Run("gui \"Import Geometry...\" select=$setup file=" + Path.Combine(input, "impeller.geo"),
                "Turbo.UpdateThroughflowSetup Container=$setup", "Turbo.UpdateThroughflowSolution Container=$solution");
            FrameWindow frame = (FrameWindow)UIManager.Instance.MainWindow;
            // The frame holds a HostWindow while the menu line runs, and is set back to null
            // before the using block disposes that window.
            using (frame.Window = new HostWindow())
            {
                Run("gui \"View Solver Output\" select=$solution");
                frame.Window = null;
            }
            // The collector keeps the window by its solution cell; a reset of the cell closes it.
            var open = (System.Collections.IDictionary)typeof(SolverOutputWindowCollector)
                .GetField("openWindows", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(SolverOutputWindowCollector.instance);
            // The two Single calls demand exactly one cell with exactly one open window.
            Window window = ((System.Collections.Generic.List<Window>)open.Values.Cast<object>().Single()).Single();
            Assert.True(window.IsShown);
            // The window's only content is a RichTextBox holding the solver's log text.
            Assert.Contains("Solution converged", ((RichTextBox)window.Contents.Single()).Text);

            Run("VistaTF.ResetContainer Container=$solution");
            Assert.False(window.IsShown);
        }
    }
}
