using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Melmedex.Tests.P090
{
    /// <summary>
    /// The ROM viewer started by the launcher (076) on a ROM folder, as 018's "Open in ROM Viewer" starts it: its
    /// shipped extension (ROMViewer.xml, in the tests' output), the ROM folder's mesh read by the host tools' stand-in
    /// (stubs/ACTWB1) and the field drawn on it by 086 over the graphics library stand-in. The launcher's test script
    /// plays the user on the viewer's page (what the page sends when a value is typed or an entry picked).
    /// </summary>
    public class LauncherTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p090l-" + Guid.NewGuid().ToString("N"));

        /// <summary>The user's acts on the page and what the scene shows, as the example's script (examples/076_AppLauncher/
        /// romviewer.py) plays them: its helpers, then a wait for the viewer's panel.</summary>
        private static readonly string Script = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(LauncherTests).Assembly.Location),
            "../../../examples/076_AppLauncher/romviewer.py")).Split(new[] { "applications = " }, 2, StringSplitOptions.None)[0] + @"applications = ApplicationRepository.GetApplication('AppLauncher').ApplicationContext.ApplicationsManager
for i in range(300):
    viewer = applications.CurrentApplication.Controller if applications.CurrentApplication is not None else None
    panel = viewer.MainPanelController if viewer is not None else None
    if panel is not None and panel.MainToolbarController is not None and panel.MainToolbarController.HistoryList is not None:
        break
    Thread.Sleep(100)
try:
";

        public LauncherTests()
        {
            // A ROM of two inputs (length 0-1 m, load 0-100 N; the displayed units, so no conversion) whose field is
            // the temperature of the one cell of its mesh, at the four corners of the inputs' range.
            string rom = Path.Combine(_folder, "rom");
            Directory.CreateDirectory(rom);
            File.WriteAllText(Path.Combine(rom, "parameters.txt"), "p:length\tLength\tLength\tm\t0\t1\np:load\tLoad\tForce\tN\t0\t100\n");
            File.WriteAllText(Path.Combine(rom, "fields.txt"), "f:temp\tTemperature\tTemperature\tC\t1\ttemp.txt\tTemperature\n");
            File.WriteAllText(Path.Combine(rom, "temp.txt"), "0 0 10\n1 0 20\n0 100 30\n1 100 40\n");
            // A unit cube, one hexahedron (cell 1) and its six faces, in the ASCII form of a case file.
            File.WriteAllText(Path.Combine(rom, "cube.cas"),
                "(2 3)\n(10 (1 1 8 1 3)(\n0 0 0\n1 0 0\n1 1 0\n0 1 0\n0 0 1\n1 0 1\n1 1 1\n0 1 1\n))\n(12 (2 1 1 1 4))\n" +
                "(13 (3 1 6 3 4)(\n1 4 3 2 1 0\n5 6 7 8 1 0\n1 2 6 5 1 0\n2 3 7 6 1 0\n3 4 8 7 1 0\n4 1 5 8 1 0\n))\n");
            // The scene window's graphics folders of an installation (AWP_ROOT).
            Directory.CreateDirectory(Path.Combine(_folder, "awp", "Graphics", "Fonts"));
            Directory.CreateDirectory(Path.Combine(_folder, "awp", "Graphics", "Textures"));
            Directory.CreateDirectory(Path.Combine(_folder, "awp", "Graphics", "DebugControl"));
            File.WriteAllText(Path.Combine(_folder, "awp", "Graphics", "DebugControl", "Graphics.ini"), "");
            Directory.CreateDirectory(Path.Combine(_folder, "userdata", "ACT"));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>Runs the viewer on the ROM folder with the user's acts (indented under the script's try), then
        /// closes it; returns what the launcher printed.</summary>
        private string RunViewer(string acts)
        {
            string script = Path.Combine(_folder, "user.py");
            File.WriteAllText(script, Script + acts + "finally:\n    applications.CurrentApplication.Exit()\n");
            string output = Path.GetDirectoryName(typeof(LauncherTests).Assembly.Location);
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(output, "Melmedex.ACT.AppLauncher.exe") + "\" -application ROMViewer -romfolder \"" +
                                             Path.Combine(_folder, "rom") + "\" -script_test \"" + script + "\" -stop_after_script")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["ACT_Default_Extension"] = Path.Combine(output, "extensions", "ROMViewer.xml");
            start.EnvironmentVariables["MELMEDEX_USERDATA"] = Path.Combine(_folder, "userdata");
            start.EnvironmentVariables["AWP_ROOT"] = Path.Combine(_folder, "awp");
            start.EnvironmentVariables["TMPDIR"] = _folder;
            using (Process process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var printed = process.StandardOutput.ReadToEndAsync();
                bool ended = process.WaitForExit(60000);
                if (!ended)
                    process.Kill();
                Assert.True(ended, "the launcher did not end: " + printed.Result);
                return printed.Result + error.Result;
            }
        }

        [Fact]
        public void TwoInputsSetAndEvaluatedGiveTheRomValuesShownOnTheMesh()
        {
            string output = RunViewer("    enter('length', '0.5')\n    enter('load', '50')\n    enter('FieldList', 'temp')\n    shown()\n");

            // Midway between the four snapshots: their mean, on the cell, drawn on each of its six faces.
            Assert.Contains("shown Result_1 (Temperature: 0.5: 50): ROM values 25; on the mesh faces 25 25 25 25 25 25", output);
        }

        [Fact]
        public void ASecondEvaluationEntersTheHistoryAndTheFirstIsShownAgainFromIt()
        {
            string output = RunViewer("    enter('length', '1')\n    enter('load', '0')\n    enter('FieldList', 'temp')\n" +
                                      "    enter('length', '0')\n    enter('load', '100')\n    enter('FieldList', 'temp')\n    shown()\n" +
                                      "    history = panel.MainToolbarController.HistoryList\n    Console.WriteLine('history: ' + '; '.join(history.Items))\n" +
                                      "    call(history.Selected, 0)\n    shown()\n");

            Assert.Contains("shown Result_2 (Temperature: 0: 100): ROM values 30; on the mesh faces 30 30 30 30 30 30", output);
            Assert.Contains("history: Result_1 (Temperature: 1: 0); Result_2 (Temperature: 0: 100)", output);
            Assert.Contains("shown Result_1 (Temperature: 1: 0): ROM values 20; on the mesh faces 20 20 20 20 20 20", output);
        }

        [Fact]
        public void TheEntryShownPickedAgainFromTheHistoryIsShownInItsNewViewAlone()
        {
            // The entry is drawn anew when picked: its new view is shown and the one it had is hidden.
            string output = RunViewer("    enter('length', '1')\n    enter('load', '0')\n    enter('FieldList', 'temp')\n" +
                                      "    before = panel.SceneGraphController.DisplayedResult.View\n" +
                                      "    call(panel.MainToolbarController.HistoryList.Selected, 0)\n    shown()\n" +
                                      "    Console.WriteLine('views: new %s, before %s' % (panel.SceneGraphController.DisplayedResult.View.Visible, before.Visible))\n");

            Assert.Contains("shown Result_1 (Temperature: 1: 0): ROM values 20; on the mesh faces 20 20 20 20 20 20", output);
            Assert.Contains("views: new True, before False", output);
        }
    }
}
