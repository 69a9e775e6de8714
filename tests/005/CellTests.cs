/*
 * Checks the AQWA cells through journals run by a fresh host from AqwaHost.Start: a diffraction
 * system is built, then query, state, clone, edit and save commands are run against its cells.
 * Each journal's output text is the failure message, and some tests also search it for the printed
 * results. Other checks read properties of the cells' entities by container type. Three tests save
 * the project to a GUID-named file in the temp folder and call Exit on the runner at the end.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P005
{
    public class CellTests
    {
        [Fact]
        public void SystemCellsAreCreatedLinkedAndQueried()
        {
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // Concat appends the cell commands after the system lines, so $setup, $solution,
            // $results and $model are defined before they are used.
            int failed = runner.Run(AqwaHost.DiffractionSystem.Concat(new[]
            {
                "AQWA.GetSetupQuery Container=$setup",
                "AQWA.GetSolution Container=$solution",
                "AQWA.GetResultsQuery Container=$results",
                "AQWA.GetSetupState Container=$setup DefaultState={State: State.UpToDate}",
                "AQWA.GetAnalysisState Container=$solution DefaultState={State: State.UpToDate}",
                "AQWA.GetResultsState Container=$results DefaultState={State: State.UpToDate}",
                "GetModelProperties Container=$model",
            }));

            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            string text = output.ToString();
            // The journal prints each command's returned object, and these lines show the entity
            // types returned for the setup, solution and model.
            Assert.Contains("ScriptEntity = AqwaSetup:", text);
            Assert.Contains("ScriptEntity = AqwaSolution:", text);
            Assert.Contains("PropertiesEntity = AqwaModel:", text);
            // The setup cell reaches the model entity of its own system through its source.
            DataContainerReference setup = project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaSetup").First();
            // The expected ResultType is the template's name without its bracketed suffix.
            Assert.Equal("Hydrodynamic Diffraction", AqwaHost.Property(project, setup, "AqwaSetup", "ResultType"));
        }

        [Fact]
        public void TheSolutionsStateIsQueriedWithoutADefault()
        {
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // No DefaultState is passed, unlike the previous test, and the state must still print
            // as UpToDate.
            int failed = runner.Run(AqwaHost.DiffractionSystem.Concat(new[] { "AQWA.GetAnalysisState Container=$solution" }));

            Assert.True(failed == 0, output.ToString());
            Assert.Contains("State = UpToDate", output.ToString());
        }

        [Fact]
        public void TheSetupSolutionAndResultsCellsAreDuplicatedWithHashesOfTheirOwn()
        {
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // Each clone is given an empty upstream container map.
            int failed = runner.Run(AqwaHost.DiffractionSystem.Concat(new[]
            {
                "AQWA.CloneSetup Container=$setup Name=Setup UpstreamContainerMap={} -> setupcopy",
                "AQWA.CloneSolution Container=$solution Name=Solution UpstreamContainerMap={} -> solutioncopy",
                "AQWA.CloneResults Container=$results Name=Results UpstreamContainerMap={} -> resultscopy",
            }));

            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            // Each copy has a stable hash of its own and records its original's.
            foreach (string type in new[] { "AqwaSetup", "AqwaSolution", "AqwaResults" })
            {
                // The test treats cells[0] as the original and cells[1] as the copy, so the copy's
                // OldStableHash must equal the original's StableHash.
                DataContainerReference[] cells = project.GetContainersByType("Melmedex.AQWA.CoreAddin:" + type).ToArray();
                Assert.NotEqual(AqwaHost.Property(project, cells[0], type, "StableHash"), AqwaHost.Property(project, cells[1], type, "StableHash"));
                Assert.Equal(AqwaHost.Property(project, cells[0], type, "StableHash"), AqwaHost.Property(project, cells[1], type, "OldStableHash"));
            }
        }

        [Fact]
        public void ASystemNamedAsItIsMadeIsEditedAndTheProjectSaved()
        {
            // A GUID in the file name keeps separate runs from writing over each other's project
            // files.
            string file = Path.Combine(Path.GetTempPath(), "aqwa-named-" + System.Guid.NewGuid().ToString("N") + ".wbpj");
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // The name given shows in the schematic; the AQWA commands still find the system as one of theirs.
            int failed = runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Hydrodynamic Diffraction (AQWA)\" Name=\"Jetty\"",
                "Schematic.GetContainer System=\"Jetty\" ComponentName=AQWAModelCellTemplate -> model",
                "AQWA.EditModel Container=$model",
                "AQWA.ExitCommand Container=$model",
                "Project.Save FilePath=\"" + file + "\" Overwrite=true",
            });

            Assert.True(failed == 0, output.ToString());
            // Exit shuts the host down once the journal has run.
            runner.Exit();
        }

        [Fact]
        public void AWholeSystemIsDuplicatedItsCopyEditedAndTheProjectSaved()
        {
            string file = Path.Combine(Path.GetTempPath(), "aqwa-copy-" + System.Guid.NewGuid().ToString("N") + ".wbpj");
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // The copy's handler reads the system's geometry cell; the copy's commands find their system by its base name.
            int failed = runner.Run(AqwaHost.DiffractionSystem.Concat(new[]
            {
                "Schematic.CopySystem System=$sys -> copy",
                "Schematic.GetContainer System=$copy ComponentName=AQWAModelCellTemplate -> copymodel",
                "AQWA.EditModel Container=$copymodel",
                "AQWA.SendCommand Container=$copymodel Command=\"WBScript.Save();\"",
                "AQWA.ExitCommand Container=$copymodel",
                "Project.Save FilePath=\"" + file + "\" Overwrite=true",
            }));

            Assert.True(failed == 0, output.ToString());
            // Two model containers are expected: the original's and the copy's.
            Assert.Equal(2, runner.Session.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel").Count());
            Assert.True(File.Exists(file));
            runner.Exit();
        }

        [Fact]
        public void ASystemCopiedWithANameIsEditedAndTheProjectSaved()
        {
            string file = Path.Combine(Path.GetTempPath(), "aqwa-named-copy-" + System.Guid.NewGuid().ToString("N") + ".wbpj");
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // The name given shows in the schematic; the AQWA commands still find the copy as one of their systems.
            int failed = runner.Run(AqwaHost.DiffractionSystem.Concat(new[]
            {
                "Schematic.CopySystem System=$sys Name=\"Slipway East\" -> copy",
                "Schematic.GetContainer System=\"Slipway East\" ComponentName=AQWAModelCellTemplate -> copymodel",
                "AQWA.EditModel Container=$copymodel",
                "AQWA.SendCommand Container=$copymodel Command=\"WBScript.Save();\"",
                "AQWA.ExitCommand Container=$copymodel",
                "Project.Save FilePath=\"" + file + "\" Overwrite=true",
            }));

            Assert.True(failed == 0, output.ToString());
            Assert.True(File.Exists(file));
            runner.Exit();
        }
    }
}
