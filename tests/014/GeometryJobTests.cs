/*
 * Runs the Geometry cell's journal commands as the host runs them, each test starting its own
 * session and writer through GeometryHost.Start. Results are read back from the printed text with
 * GeometryHost.Printed, which returns the value of the last line printed for a name. Most tests
 * attach a new bracket file with the three WithFile lines, or keep only the first two to get a
 * cell with no file. They then query state, file paths and published parameters, or drive edit,
 * script, save, export and exit. Run returns the number of lines that failed, so 0 means every
 * line passed.
 */
using System.IO;
using System.Linq;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P014
{
    /// <summary>The Geometry cell's jobs, run as the start runs them, the modeler being the stand-in program.</summary>
    public class GeometryJobTests
    {
        [Fact]
        public void ACreatedCellNeedsAttentionAndTakesTheCadFile()
        {
            var output = new StringWriter();
            JournalRunner runner = GeometryHost.Start(output);
            string file = GeometryHost.Bracket();
            // Take(2) creates the system and binds $geom but drops the SetCADFile line, so the
            // status query sees a cell that has no file yet.
            Assert.Equal(0, runner.Run(GeometryHost.WithFile(file).Take(2).Concat(new[] { "DesignModeler.DesignModelerGeomDataStatusQuery Container=$geom" })));
            Assert.Equal("Attention", GeometryHost.Printed(output.ToString(), "State"));

            // Only the SetCADFile line runs here; $geom must still name the cell from the earlier
            // Run, which depends on the same runner keeping its journal variables.
            Assert.Equal(0, runner.Run(new[] { GeometryHost.WithFile(file)[2], "DesignModeler.GetGeometryFile Container=$geom" }));
            // The printed path is the attached file's own path.
            Assert.Equal(file, GeometryHost.Printed(output.ToString(), "GeometryFilePath"));
            runner.Exit();
        }

        [Fact]
        public void TheRefreshOfACellWithoutAFileLeavesItNeedingAttention()
        {
            var output = new StringWriter();
            JournalRunner runner = GeometryHost.Start(output);
            // WithFile(null) only builds strings, and Take(2) drops the SetCADFile line that would
            // carry the null path, so no file is ever attached.
            int failed = runner.Run(GeometryHost.WithFile(null).Take(2).Concat(new[]
            {
                "DesignModeler.RefreshGeometry Container=$geom",
                "DesignModeler.DesignModelerGeomDataStatusQuery Container=$geom",
            }));
            // Exit comes before the assertions so the session ends even when one of them throws;
            // the whole output becomes the failure message.
            runner.Exit();
            Assert.True(failed == 0, output.ToString());
            Assert.Equal("Attention", GeometryHost.Printed(output.ToString(), "State"));
        }

        [Fact]
        public void EditAttachesTheFileInTheModelerWhichPublishesTheFilteredParameters()
        {
            var output = new StringWriter();
            JournalRunner runner = GeometryHost.Start(output);
            int failed = runner.Run(GeometryHost.WithFile(GeometryHost.Bracket()).Concat(new[]
            {
                "DesignModeler.EditGeometry GeometryContainer=$geom Interactive=true",
                "DesignModeler.DesignModelerParameterQuery QueryContainer=$geom",
            }));
            runner.Exit();
            Assert.True(failed == 0, output.ToString());
            // The parameter query prints its result as one "Output" line; the checks below search
            // that text.
            string parameters = GeometryHost.Printed(output.ToString(), "Output");
            // The cell's filter ("MELVIREN;DS") lets through the DS_ parameters only.
            Assert.Contains("DS_Thickness", parameters);
            Assert.Contains("DS_Width", parameters);
            Assert.DoesNotContain("Hidden_Radius", parameters);
        }

        [Fact]
        public void ASetFileWithoutAPathReloadsAndKeepsTheCellsParameters()
        {
            var output = new StringWriter();
            JournalRunner runner = GeometryHost.Start(output);
            // After the edit loads the file in the modeler, a SetCADFile with an empty path must
            // neither fail nor drop the published parameters.
            int failed = runner.Run(GeometryHost.WithFile(GeometryHost.Bracket()).Concat(new[]
            {
                "DesignModeler.EditGeometry GeometryContainer=$geom Interactive=true",
                "DesignModeler.SetCADFile GeometryContainer=$geom FilePath=\"\"",
                "DesignModeler.DesignModelerParameterQuery QueryContainer=$geom",
            }));
            runner.Exit();
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("DS_Thickness", GeometryHost.Printed(output.ToString(), "Output"));
        }

        [Fact]
        public void TheEditedModelIsSavedIntoTheProjectAndExportedWithTheScriptsBody()
        {
            var output = new StringWriter();
            JournalRunner runner = GeometryHost.Start(output);
            string script = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".js");
            // The script adds a box whose height is the published DS_Thickness parameter and then
            // regenerates the model.
            File.WriteAllText(script, "DM.Box('Gusset', '10', '10', 'DS_Thickness'); DM.Generate();");
            string step = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".stp");
            int failed = runner.Run(GeometryHost.WithFile(GeometryHost.Bracket()).Concat(new[]
            {
                "DesignModeler.EditGeometry GeometryContainer=$geom Interactive=true",
                "DesignModeler.RunScript GeometryContainer=$geom ScriptFile=\"" + script + "\"",
                "DesignModeler.Save GeometryContainer=$geom",
                "DesignModeler.GetGeometryFile Container=$geom",
                "DesignModeler.Export GeometryContainer=$geom FilePath=\"" + step + "\"",
            }));
            runner.Exit();
            Assert.True(failed == 0, output.ToString());
            // The model file lands in the project's design point directory and keeps the attached file as its source.
            string model = GeometryHost.Printed(output.ToString(), "GeometryFilePath");
            Assert.EndsWith(".agdb", model);
            Assert.Contains(Path.Combine("dp0", "SYS", "DM"), model);
            // The saved model uses the bracket's plain line format, so the source line and the
            // script's box can be found as text.
            Assert.Contains(File.ReadAllLines(model), l => l.StartsWith("source "));
            Assert.Contains("box Gusset 10 10 DS_Thickness", File.ReadAllLines(model));
            // The STEP export holds every solid: the attached file's two and the script's.
            string[] solids = File.ReadAllLines(step).Where(l => l.Contains("MANIFOLD_SOLID_BREP")).ToArray();
            // Base and Upright from the bracket plus Gusset from the script make 3; the Rib sheet
            // adds no solid.
            Assert.Equal(3, solids.Length);
        }

        [Fact]
        public void ExitEndsTheModelerProgram()
        {
            var output = new StringWriter();
            JournalRunner runner = GeometryHost.Start(output);
            // The modeler programs this test starts (not those of other programs or tests on the machine).
            var running = System.Diagnostics.Process.GetProcesses().Where(IsModeler).Select(p => p.Id).ToList();
            Assert.Equal(0, runner.Run(GeometryHost.WithFile(GeometryHost.Bracket()).Concat(new[] { "DesignModeler.EditGeometry GeometryContainer=$geom Interactive=true" })));
            // Only modeler processes missing from the earlier snapshot count, which leaves the one
            // this test's EditGeometry started.
            var modelers = System.Diagnostics.Process.GetProcesses().Where(p => IsModeler(p) && !running.Contains(p.Id)).ToList();
            Assert.NotEmpty(modelers);
            Assert.Equal(0, runner.Run(new[] { "DesignModeler.Exit GeometryContainer=$geom" }));
            // WaitForExit returns false after 30 seconds, so each new modeler must end within that
            // time of the Exit command.
            Assert.All(modelers, p => Assert.True(p.WaitForExit(30000)));
            runner.Exit();
        }

        private static bool IsModeler(System.Diagnostics.Process process)
        {
            // A process counts as a modeler when it runs under mono and its /proc command line
            // holds -AGApplet. A process that has already exited, or whose /proc entry can't be
            // read, counts as not a modeler.
            try { return process.ProcessName.Contains("mono") && File.ReadAllText("/proc/" + process.Id + "/cmdline").Contains("-AGApplet"); }
            catch (System.Exception) { return false; }
        }

        [Fact]
        public void AnExportToATypeTheModelerDoesntWriteIsRefusedByItsName()
        {
            var output = new StringWriter();
            JournalRunner runner = GeometryHost.Start(output);
            // The .txt target is refused, which makes the Export line the one failure Run counts.
            int failed = runner.Run(GeometryHost.WithFile(GeometryHost.Bracket()).Concat(new[] { "DesignModeler.Export GeometryContainer=$geom FilePath=/tmp/bracket.txt" }));
            runner.Exit();
            Assert.Equal(1, failed);
            Assert.Contains("not a supported export type", output.ToString());
        }
    }
}
