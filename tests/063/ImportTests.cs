/*
 * Runs journals through a host made by SimulationHost.Start and checks how external-load imports,
 * a legacy database import and a workflow migration turn out. Each test builds the Static
 * Structural system from SimulationHost.System, some with the geometry attached and the editor
 * open, and reads Run's result as the count of failed lines. Host messages go to a StringWriter,
 * which is searched for refusal messages and also serves as the assertion message. The imported
 * loads are read from the setup cell's container object, fetched under
 * SimulationStringConstants.szMagicKey.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Host;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class ImportTests
    {
        [Fact]
        public void AnExternalLoadsFileIsRegisteredWithTheSetupOnceHoweverOftenItIsImported()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(ImportTests).Assembly.CodeBase).LocalPath);
            // GetFullPath removes the ".." steps, so the path written into the journal is the same
            // string that is later compared with load.FilePath.
            string file = Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "examples", "extload", "loads.csv"));
            // Both lines import the same file, and the assertions below expect one load, not two.
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.ImportExternalLoad Setup=$setup FilePath=\"" + file + "\"",
                "Mechanical.ImportExternalLoad Setup=$setup FilePath=\"" + file + "\"",
            }));
            Assert.True(failed == 0, output.ToString());
            // Cell returns the last cell made from the setup template, or else the last container
            // whose name starts with it.
            var setup = (DataObjectContainer)runner.Session.Project.GetContainerObject(SimulationHost.Cell(runner, "SimulationSetupCellTemplate"), SimulationStringConstants.szMagicKey);
            // Both Single calls fail unless there is exactly one setup object and it holds exactly
            // one load.
            ExternalLoadData load = Assert.Single(setup.GetDataObjectsByType<DynamicSetupObject>().Single().ListExternalLoads);
            Assert.Equal(file, load.FilePath);
            Assert.NotNull(load.FileRef);
        }

        [Fact]
        public void AnExternalLoadImportedWhileTheEditorIsOpenIsTakenByItsAnalysis()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(ImportTests).Assembly.CodeBase).LocalPath);
            string file = Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "examples", "extload", "loads.csv"));
            // GeometryAttached opens the editor, so the import runs while the editor is open and
            // the exit comes after it.
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.ImportExternalLoad Setup=$setup FilePath=\"" + file + "\"",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            Assert.True(failed == 0, output.ToString());
            var setup = (DataObjectContainer)runner.Session.Project.GetContainerObject(SimulationHost.Cell(runner, "SimulationSetupCellTemplate"), SimulationStringConstants.szMagicKey);
            // The editor's analysis took the load: it has the editor's id.
            Assert.NotEqual(-1, Assert.Single(setup.GetDataObjectsByType<DynamicSetupObject>().Single().ListExternalLoads).Id);
        }

        [Fact]
        public void ALegacyDatabasesImportIsRefusedAtTheEditorsLicenceCheck()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // Run gets only the import line, with no system built, and one failed line is
            // expected.
            Assert.Equal(1, runner.Run(new[] { "Mechanical.ImportLegacyDatabase FilePath=\"" + Path.Combine(Path.GetTempPath(), "legacy.mechdb") + "\"" }));
            Assert.Contains("The Mechanical editor does not have a valid license", output.ToString());
        }

        [Fact]
        public void TheAcpWorkflowsMigrationIsRefusedAtTheLicenceCheckWhenItExportsTheModel()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // RunWithEditorErrors points Console.Error at output for the run and restores it
            // afterwards, so the message checked at the end only reaches output through that
            // redirection.
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
                "ACP.MigrateWorkflow Container=$setup",
            }), output);
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("failed to open the database: The Mechanical editor does not have a valid license", output.ToString());
        }
    }
}
