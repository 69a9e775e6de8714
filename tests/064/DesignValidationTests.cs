/*
 * One test that builds a project from an extension workflow, links a structural solution into a
 * topology optimization, and runs the transfer-to-validation command on the optimization's
 * results. The run is kept apart in a fresh temporary folder that is set as the user data
 * location, and the extension definition is copied into it. A finally block unloads the extension,
 * clears the variable and deletes the folder, whatever the outcome. The assertions parse the
 * runner's echoed output: two distinct Geometry containers must appear, and the copy's geometry
 * must list the optimization's Results container as its only source.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.Host;
using Melmedex.Tests.P063;
using Xunit;

namespace Melmedex.Tests.P064
{
    public class DesignValidationTests
    {
        [Fact]
        public void TransferToADesignValidationSystemDuplicatesTheUpstreamSystemWhoseGeometryTakesTheOptimizationsResults()
        {
            // The upstream system has a Geometry cell: an ACT workflow of the project's own cells (examples/simulation/ACT).
            string folder = Path.Combine(Path.GetTempPath(), "p064-" + Guid.NewGuid().ToString("N"));
            // The examples folder is three levels above the test assembly's directory; CodeBase is
            // a URI, so it is turned into a local path first.
            string example = Path.Combine(Path.GetDirectoryName(new Uri(typeof(DesignValidationTests).Assembly.CodeBase).LocalPath), "..", "..", "..", "examples");
            Directory.CreateDirectory(Path.Combine(folder, "ACT", "extensions", "Structural"));
            File.Copy(Path.Combine(example, "simulation", "ACT", "extensions", "Structural.xml"), Path.Combine(folder, "ACT", "extensions", "Structural.xml"));
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The variable is set before any journal line runs.
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
            try
            {
                // The project is saved into the temporary folder and reopened from it before the
                // extension is loaded.
                int failed = runner.Run(new[]
                {
                    "Project.Save FilePath=\"" + Path.Combine(folder, "p.wbpj") + "\" Overwrite=true",
                    "Project.Open FilePath=\"" + Path.Combine(folder, "p.wbpj") + "\"",
                    "Extensions.LoadExtension Id=\"Structural\"",
                    "Schematic.CreateSystemFromTemplate Template=\"StructuralWithGeometryTemplate\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=Geometry -> geometry",
                    "Schematic.GetComponent System=$sys Name=Solution -> solutionCell",
                    "Schematic.CreateSystemFromTemplate Template=\"Topology Optimization\" -> to",
                    "Schematic.GetComponent System=$to Name=Setup -> toSetupCell",
                    "Schematic.CreateTransferConnection Source=$solutionCell TransferName=SimulationSolutionDataInternal Target=$toSetupCell",
                    "Schematic.GetContainer System=$to ComponentName=Results -> toResults",
                    "Schematic.GetComponent System=$to Name=Results -> toResultsCell",
                    "gui \"Transfer to Design Validation System...\" select=$toResults select=$toResultsCell",
                    // The last system of that name: the copy.
                    "Schematic.GetContainer System=\"Static Structural with Geometry\" ComponentName=Geometry -> validationGeometry",
                    "Schematic.GetSourcesForContainer Container=$validationGeometry",
                });
                string text = output.ToString();
                Assert.True(failed == 0, text);
                // Exactly two "Container = Geometry#n" entries must appear in the output, and they
                // must be different containers.
                string[] geometries = Regex.Matches(text, @"Container = (Geometry#\d+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                Assert.Equal(2, geometries.Length);
                Assert.NotEqual(geometries[0], geometries[1]);
                // The Results container id is read from the line after the echoed command; the
                // pattern expects a "\n" line ending and a two-space indent.
                string results = Regex.Match(text, @"> Schematic.GetContainer System=\$to ComponentName=Results -> toResults\n  Container = (Results#\d+)").Groups[1].Value;
                // The copy's geometry must have exactly that Results container as its source,
                // under the add-in's results transfer type.
                Assert.Contains("Sources = {Melmedex.Simulation.Core.Addin:SimulationResults: [" + results + "]}", text);
            }
            finally
            {
                // The ACT add-in's applications outlive the session: the next session loads the workflow again.
                runner.Run(new[] { "Extensions.UnloadExtension Id=\"Structural\"" });
                // Clearing the variable and deleting the folder recursively keeps later tests from
                // seeing this run's state.
                Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", null);
                Directory.Delete(folder, true);
            }
        }
    }
}
