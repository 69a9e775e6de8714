/*
 * Runs a Python script through the launcher in batch mode under mono, with user data and temporary
 * folders inside a per-test folder, and checks the lines it prints. The script implements IScene
 * with a dictionary keyed by NodeId, so it can count registered selectable entities. Through a
 * GraphicsCollection's factory it creates a box, whose shape file it reads from act_graphics in
 * the temporary folder, then a sphere. It also moves the box and hides the collection around a
 * suspend/resume batch.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Melmedex.Tests.P086
{
    /// <summary>
    /// The scene-graph renderer's graphics API as an extension's script uses it, run by the
    /// launcher (076) in its default scope, on a scene of the script's own.
    /// </summary>
    public class PrimitivesTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance, deleted by Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p086-" + Guid.NewGuid().ToString("N"));

        public PrimitivesTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "userdata"));
            Directory.CreateDirectory(Path.Combine(_folder, "temp"));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ScriptedPrimitivesAreDrawnFromTheirShapesTessellationAndPlaced()
        {
            string script = Path.Combine(_folder, "scene.py");
            File.WriteAllText(script,
                "import clr\n" +
                "clr.AddReference('Melmedex.ACT.SGRenderer')\n" +
                "clr.AddReference('Melviren.SceneGraph')\n" +
                "from Melmedex.ACT.SGRenderer import IScene\n" +
                "from Melmedex.ACT.SGRenderer.GraphicsAPI import GraphicsCollection\n" +
                "from Melviren.SceneGraph.Nodes import Group, SceneGraph\n" +
                "from System import Console\n" +
                "from System.IO import Directory, File, Path\n" +
                "class Scene(IScene):\n" +
                "    def __init__(self):\n" +
                "        self.entities = {}\n" +
                "    def RegisterSelectableEntity(self, entity):\n" +
                "        self.entities[entity.NodeId] = entity\n" +
                "    def GetSelectableEntityById(self, id):\n" +
                "        return self.entities.get(id)\n" +
                "scene = Scene()\n" +
                "collection = GraphicsCollection(scene, Group(), SceneGraph())\n" +
                "box = collection.Factory3D.CreateBox(1.0, 2.0, 3.0)\n" +
                "shape = Directory.GetFiles(Path.Combine(Path.GetTempPath(), 'act_graphics'), 'Box3D*.obj')[0]\n" +
                "lines = File.ReadAllLines(shape)\n" +
                "Console.WriteLine('box vertices %d triangles %d selectable %d' % (len([l for l in lines if l.startswith('v ')]), len([l for l in lines if l.startswith('f ')]), len(scene.entities)))\n" +
                "box.Transformation3D.Translate(1.0, 2.0, 3.0)\n" +
                "Console.WriteLine('placed at %g %g %g' % (box.Transformation3D[0, 3], box.Transformation3D[1, 3], box.Transformation3D[2, 3]))\n" +
                "collection.Factory3D.CreateSphere(2.0)\n" +
                "Console.WriteLine('entities %d' % collection.Entities.Count)\n" +
                "collection.Visible = False\n" +
                "collection.SuspendRefresh()\n" +
                "collection.ResumeRefresh()\n" +
                "Console.WriteLine('visible after a batch %s' % collection.Visible)\n");
            string launcher = Path.Combine(Path.GetDirectoryName(typeof(PrimitivesTests).Assembly.Location), "Melmedex.ACT.AppLauncher.exe");
            // -stop_after_script makes the launcher exit after the script, so WaitForExit can
            // return.
            var start = new ProcessStartInfo("mono", "\"" + launcher + "\" -batch -script_test \"" + script + "\" -stop_after_script")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["MELMEDEX_USERDATA"] = Path.Combine(_folder, "userdata");
            // The shapes' files go to the temporary folder: the test's own.
            start.EnvironmentVariables["TMPDIR"] = Path.Combine(_folder, "temp");
            string output;
            using (Process process = Process.Start(start))
            {
                // Standard error is read in the background while standard output is drained, so
                // neither pipe fills and blocks the launcher.
                var error = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd() + error.Result;
                // Checked after both streams have ended; 60 seconds bounds a launcher that hangs.
                Assert.True(process.WaitForExit(60000), "the launcher did not end");
            }

            // A box: six faces of two triangles, four corners a face.
            Assert.Contains("box vertices 24 triangles 12 selectable 1", output);
            // Translate(1, 2, 3) must leave the offsets in column 3 of the first three rows of the
            // transformation.
            Assert.Contains("placed at 1 2 3", output);
            // The box and the sphere.
            Assert.Contains("entities 2", output);
            // A hidden collection stays hidden through a batch update.
            Assert.Contains("visible after a batch False", output);
        }
    }
}
