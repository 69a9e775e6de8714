/*
 * Runs editor commands through the host without a licence and checks which commands succeed.
 * Commands that need the licence are expected to fail, with their reasons written to the output:
 * saving the database, writing the solver input, and starting with RequireLicense=true. Commands
 * that work without it are expected to pass: exporting geometry, editing, updating the CAD units,
 * and previewing. Most tests end by exiting or closing the editor, and the failure count returned
 * by the runner is compared with the expected number.
 */
using System.IO;
using System.Linq;
using Melmedex.Host;
using Melmedex.Simulation.Core.DataModel;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class EditorTests
    {
        [Fact]
        public void TheEditorStartsUnlicensedAndRefusesToSave()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // RequireLicense=false lets the editor start with no licence, so the later commands
            // reach an open editor.
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=false RequireLicense=false StartReadOnly=false",
                "Mechanical.SendCommand Container=$model Command=\"ExtAPI.Log.WriteMessage('model')\" Language=Python",
                "Mechanical.Save Model=$model",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            // The command's script does not run, and the command says so; the save fails: the editor has no licence to
            // write the database with.
            Assert.True(failed == 2, output.ToString());
            Assert.Contains("Saving the database needs a Mechanical licence", output.ToString());
        }

        [Fact]
        public void TheAttachedGeometryIsExportedWhileTheSolverInputAndTheDatabaseAreNotWithoutTheLicence()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The path lies in a randomly named subfolder of the temp directory. The .dat and
            // .mechdat names are built from it, and the whole subfolder is deleted at the end of
            // the test.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "bracket.geo");
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.ExportGeometry Model=$model FilePath=\"" + file + "\"",
                "Mechanical.AddSimulationBranches Container=$setup",
                "Mechanical.ExportSetupData Setup=$setup SetupDataType=InputFile Path=\"" + file + ".dat\"",
                "Mechanical.Export Model=$model FilePath=\"" + file + ".mechdat\"",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }), output);
            // The input file's export fails; the database's export writes its failure out.
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("Writing the solver input file needs a Mechanical licence", output.ToString());
            Assert.Contains("Unable to save database as", output.ToString());
            // The exported geometry file contains the attached body's name, which shows that the
            // export ran.
            Assert.Contains("body Upright solid", File.ReadAllText(file));
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void TheSolutionAndTheResultsAreEditedInTheOpenEditor()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.AddSimulationBranches Container=$setup",
                "Mechanical.EditSolution Container=$solution",
                "Mechanical.EditResult Container=$results",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }), output);
            // The editor's failures (an analysis it does not hold) are written out, not thrown.
            Assert.True(failed == 0 && !output.ToString().Contains("ID_MechanicalError"), output.ToString());
        }

        [Fact]
        public void TheGeometrysPreviewInTheOpenEditorAttachesTheGeometrySoTheSetupsBranchesAreCreated()
        {
            // With no editor open, the preview opens the database in batch mode with the licence required: refused.
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // Only the first eight GeometryAttached commands run, so the geometry is left for
            // PreviewGeometry to attach before the branches are added.
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached().Take(8)).Concat(new[]
            {
                "Mechanical.PreviewGeometry Container=$model",
                "Mechanical.AddSimulationBranches Container=$setup",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            // Without the geometry the branches are refused ("Geometry must be attached before branches can be created").
            Assert.True(failed == 0, output.ToString());
        }

        [Fact]
        public void UpdatingTheCadUnitsTakesTheAttachedGeometrysUnitSystemFromTheOpenEditorToTheModel()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                // As the GUI add-in's (hidden) Update CAD Units runs it.
                "Mechanical.UpdateCADUnitSystem Container=$model",
                "GetCADUnitsSystem Model=$model",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            Assert.True(failed == 0, output.ToString());
            // GetCADUnitsSystem writes the model's units as a UnitsSystem line, here mm.
            Assert.Contains("UnitsSystem = mm", output.ToString());
        }

        [Fact]
        public void AStartThatRequiresTheLicenceIsRefused()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // Only the start command is added, so the one failure must be that start.
            Assert.Equal(1, runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=true RequireLicense=true StartReadOnly=false",
            })));
            Assert.Contains("does not have a valid license", output.ToString());
        }

        [Fact]
        public void ReleasingTheLicenceSavesFirstAndIsRefusedSoTheEditorIsClosedWithoutSaving()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=false RequireLicense=false StartReadOnly=false",
                "Mechanical.ReleaseLicense Model=$model",
                "Mechanical.CloseSimulationEditor Container=$model",
            }));
            // ReleaseLicense tries to save first and fails on the licence, which is the one
            // failure. CloseSimulationEditor then closes the editor without saving.
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("Unable to save the Mechanical database for Model", output.ToString());
            var connection = (SimulationConnection)runner.Session.Project.GetDataObject(runner.Session.Project.GetDataReferencesByType(SimulationHost.Cell(runner, "SimulationModelCellTemplate"), "SimulationConnection").Single());
            // After the close, the model's SimulationConnection is no longer running.
            Assert.False(connection.IsRunning());
        }

        [Fact]
        public void ClosingAnEditorOpenedByEditJournalsItsExit()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[] { "Mechanical.EditModel Container=$model", "Mechanical.CloseSimulationEditor Container=$model" }));
            Assert.True(failed == 0, output.ToString());
            // The exit is recorded in the session journal under the command's full type name.
            Assert.Contains("Melmedex.Simulation.Core.Commands.ExitSimulationEditor", runner.Session.Journal);
        }
    }
}
