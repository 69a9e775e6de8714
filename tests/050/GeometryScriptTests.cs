/*
 * These tests run the ICE add-in's geometry commands in a host session whose install directory is
 * a stubs DesignModeler build, then check what the geometry editor wrote to disk. Each test finds
 * that build relative to the test assembly and resets the add-in's command context. It then starts
 * a host and runs journal lines, where "-> name" binds a result that later lines read as $name.
 * Results come back through files: a named-selection list written by a script, or the saved model
 * whose path the host prints after GetGeometryFile.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P050
{
    public class GeometryScriptTests
    {
        [Fact]
        public void AnIceSolverDataQuerySentToTheGeometryEditorWritesItsNamedSelectionsForTheAddinToReadBack()
        {
            // The assembly's CodeBase is a file URI, so it is turned into a local path before its
            // directory is taken; for a test directory of repo/tests/bin/Debug, the three ".."
            // steps below reach repo, and the install directory becomes
            // repo/stubs/DesignModelerStandIn/bin/Debug.
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(GeometryScriptTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "DesignModelerStandIn", "bin", "Debug")));
            // Sets the add-in's static command context to null before a new host session starts,
            // as each test in this class does.
            Melmedex.DesignModeler.Core.Addin.SetCommandContext(null);
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // Run gives 0 when every journal line succeeded; the collected journal output is the
            // failure message, so a failing step shows its error text.
            Assert.True(runner.Run(new[] { "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys" }) == 0, output.ToString());
            Project project = runner.Session.Project;
            // Picks the first container that holds an ICESetupData reference; First throws if the
            // template created none.
            DataContainerReference setup = project.GetContainers().First(c => project.GetDataReferencesByType(c, "ICESetupData").Any());
            // The "N" format gives 32 hex digits without hyphens, so every run writes to its own
            // file and never reads back an earlier one.
            string file = Path.Combine(Path.GetTempPath(), "ns-" + Guid.NewGuid().ToString("N") + ".txt");

            // The editor, started for the script, gets a cylinder body and is asked for the volume selections.
            IFullContext context = runner.Session.CommandManager.RootContext;
            // The output path is spliced into a double-quoted script string. Wait blocks until the
            // asynchronous command finishes, so the file is complete before it is read.
            context.InvokeAsync("ICEngine.ICESendCommandToGeom", new ArgumentDictionary { { "contRef", setup }, { "command", "DM.Box('cylinder', '1', '2', '3'); ag.m.ICGetSolverData(\"ns_volume\", \"" + file + "\");" } }).Wait();

            // Two lines in this order: the count "1", then "cylinder", the body the first
            // statement created.
            Assert.Equal(new[] { "1", "cylinder" }, File.ReadAllLines(file));
        }

        [Fact]
        public void ADecompositionAtACrankAngleSendsTheKeyGridStepsOfItsTopologyAndChamberSplitToTheGeometryEditor()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(GeometryScriptTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "DesignModelerStandIn", "bin", "Debug")));
            // The finally block removes the install directory from the process environment even
            // when an assertion fails.
            try
            {
                Melmedex.DesignModeler.Core.Addin.SetCommandContext(null);
                string part = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N") + ".x_t");
                // A one-line part file in the text form the editor reads, giving the model one
                // cylinder body.
                File.WriteAllLines(part, new[] { "box cylinder 1 2 3" });
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                // Order matters: the CAD file is set, the editor opened and the model saved before
                // ICEDecompGeom works on it at 30 degrees, and GetGeometryFile runs last so its
                // printed path names the model after the decomposition.
                Assert.True(runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                    "Schematic.GetContainer System=$sys ComponentName=\"Geometry\" -> geom",
                    "DesignModeler.SetCADFile GeometryContainer=$geom FilePath=\"" + part + "\"",
                    "DesignModeler.EditGeometry GeometryContainer=$geom Interactive=true",
                    "DesignModeler.Save GeometryContainer=$geom",
                    "ICEngine.ICEDecompGeom contRef=$setup crankAngle=30 topotype=\"Topology Option=Single;Chamber Decomposition=Program Controlled\"",
                    "DesignModeler.GetGeometryFile Container=$geom -> file",
                }) == 0, output.ToString());

                // The editor is closed between the steps; the model it saved holds them: start, one body, chamber split by the program, end.
                string model = output.ToString().Split('\n').Last(l => l.Contains("GeometryFilePath = ")).Split('=')[1].Trim();
                // The exact line must appear among the saved model's lines; a partial match within
                // a line does not count.
                Assert.Contains("keygrid 1 4 6 2", File.ReadAllLines(model));
            }
            finally
            {
                // Setting the variable to null deletes it for this process, so later tests start
                // without this install directory.
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }
        }

        [Fact]
        public void ACrankAngleUpdateWhoseGeometryIsNotUpToDateAfterwardsDecomposesItAgainAtThatAngle()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(GeometryScriptTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "DesignModelerStandIn", "bin", "Debug")));
            try
            {
                Melmedex.DesignModeler.Core.Addin.SetCommandContext(null);
                string part = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N") + ".x_t");
                File.WriteAllLines(part, new[] { "box cylinder 1 2 3" });
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                // "select select=$setup" puts the setup into the host's selection before the
                // crank-angle update command runs; decompOption=0 is the option the comment below
                // describes.
                Assert.True(runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                    "Schematic.GetContainer System=$sys ComponentName=\"Geometry\" -> geom",
                    "DesignModeler.SetCADFile GeometryContainer=$geom FilePath=\"" + part + "\"",
                    "DesignModeler.EditGeometry GeometryContainer=$geom Interactive=true",
                    "DesignModeler.Save GeometryContainer=$geom",
                    "select select=$setup",
                    "ICEngine.ICESendCAUpdateCommnadToGeom contRef=$setup CrankAngle=30 topoType=\"Topology Option=Single;Chamber Decomposition=Program Controlled\" decompOption=0",
                    "DesignModeler.GetGeometryFile Container=$geom -> file",
                }) == 0, output.ToString());

                // The geometry cell is not up to date after the update (option 0 tries it first): the command reports the
                // geometry reset and the saved model holds the decomposition's key-grid steps.
                Assert.Contains("lResetGeom = True", output.ToString());
                // Takes the last output line that carries "GeometryFilePath = ", keeps the text
                // after its first '=', and trims both the leading space and any trailing carriage
                // return left by splitting on '\n'.
                string model = output.ToString().Split('\n').Last(l => l.Contains("GeometryFilePath = ")).Split('=')[1].Trim();
                Assert.Contains("keygrid 1 4 6 2", File.ReadAllLines(model));
            }
            finally
            {
                // The host UI is a static singleton, so the selection is cleared here, or later
                // tests in the process would start with this setup selected.
                Melmedex.UI.UIManager.Instance.View.Selected.Clear();
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }
        }
    }
}
