/*
 * These tests drive the ICE add-in's context-menu and dialog operations through the journal's
 * "gui" command, then read the results back through GetEntityProperty, which prints "Value = ..."
 * lines. In the gui command, select= picks the cell, and file=, answer= and view= supply what the
 * operation would ask a user for. Some tests point MELMEDEX_INSTALL_DIR or SystemRoot at a stubs
 * build so that an outside program answers or records the call. Each such test restores the
 * environment, and any static state it changes, in a finally block. Temp files carry GUIDs so that
 * repeated runs never read an earlier run's files.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P050
{
    public class GuiTests
    {
        [Fact]
        public void ReplaceLiftCurveFromTheCellsMenuTakesTheChosenFile()
        {
            // Two lift-curve files with different contents and unique names: the first is added,
            // and the second is the one the menu must take.
            string first = Path.Combine(Path.GetTempPath(), "lift-a-" + Guid.NewGuid().ToString("N") + ".txt");
            string second = Path.Combine(Path.GetTempPath(), "lift-b-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(first, new[] { "0 0", "90 5" });
            File.WriteAllLines(second, new[] { "0 0", "120 7" });
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // Run gives the number of failed journal lines; it is checked before the value so that
            // a failed step shows its output.
            int failed = runner.Run(new[]
            {
                "ICEngine.CreateICEComponent Name=\"ICE\" -> ice",
                "GetICEComponentProperties Container=$ice -> data",
                "ICEngine.AddLiftCurve LiftCurvePath=\"" + first + "\"",
                "gui \"Replace Lift Curve\" select=$ice file=" + second,
                "GetEntityProperty Entity=$data PropertyName=LiftCurvePath",
            });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("Value = ICE-1/ICE/" + Path.GetFileName(second), output.ToString());
        }

        [Fact]
        public void ReplaceLiftCurveCancelledKeepsTheCurve()
        {
            string first = Path.Combine(Path.GetTempPath(), "lift-a-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(first, new[] { "0 0", "90 5" });
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // file=Cancel answers the file dialog with a cancel, so the replace operation must
            // leave the property as AddLiftCurve set it.
            int failed = runner.Run(new[]
            {
                "ICEngine.CreateICEComponent Name=\"ICE\" -> ice",
                "GetICEComponentProperties Container=$ice -> data",
                "ICEngine.AddLiftCurve LiftCurvePath=\"" + first + "\"",
                "gui \"Replace Lift Curve\" select=$ice file=Cancel",
                "GetEntityProperty Entity=$data PropertyName=LiftCurvePath",
            });
            Assert.True(failed == 0, output.ToString());
            // The expected value uses the first file's name, which shows that the cancelled
            // replacement changed nothing.
            Assert.Contains("Value = ICE-1/ICE/" + Path.GetFileName(first), output.ToString());
        }

        [Fact]
        public void ReplaceGeometryCustomizationFileFromTheIceCellsMenuTakesTheChosenFile()
        {
            string first = Path.Combine(Path.GetTempPath(), "geom-a-" + Guid.NewGuid().ToString("N") + ".js");
            string second = Path.Combine(Path.GetTempPath(), "geom-b-" + Guid.NewGuid().ToString("N") + ".js");
            File.WriteAllText(first, "// a");
            File.WriteAllText(second, "// b");
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            int failed = runner.Run(new[]
            {
                "ICEngine.CreateICEComponent Name=\"ICE\" -> ice",
                "GetICEComponentProperties Container=$ice -> data",
                "ICEngine.AddGeometryCustomizationFile GeometryCustomizationFilePath=\"" + first + "\"",
                "gui \"Replace Geometry Customization File\" select=$ice file=" + second,
                "GetEntityProperty Entity=$data PropertyName=GeometryJScriptFilePath",
            });
            Assert.True(failed == 0, output.ToString());
            // Unlike the lift curve, GeometryJScriptFilePath keeps the chosen file's full path, so
            // the whole second path is expected.
            Assert.Contains("Value = " + second, output.ToString());
        }

        [Fact]
        public void ReplaceMeshCustomizationFileFromTheIceCellsMenuTakesTheChosenFile()
        {
            string first = Path.Combine(Path.GetTempPath(), "mesh-a-" + Guid.NewGuid().ToString("N") + ".js");
            string second = Path.Combine(Path.GetTempPath(), "mesh-b-" + Guid.NewGuid().ToString("N") + ".js");
            File.WriteAllText(first, "// a");
            File.WriteAllText(second, "// b");
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            int failed = runner.Run(new[]
            {
                "ICEngine.CreateICEComponent Name=\"ICE\" -> ice",
                "GetICEComponentProperties Container=$ice -> data",
                "ICEngine.AddMeshCustomizationFile MeshCustomizationFilePath=\"" + first + "\"",
                "gui \"Replace Mesh Customization File\" select=$ice file=" + second,
                "GetEntityProperty Entity=$data PropertyName=MeshJScriptFilePath",
            });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("Value = " + second, output.ToString());
            // The old path must not appear on any "Value = " line, which rules out the property
            // holding both paths or the first one.
            Assert.DoesNotContain("Value = " + first, output.ToString());
        }

        [Fact]
        public void TheCrankAngleDialogWhoseUpdateRunsTheKeyGridUpdaterIsRefusedAtTheMeshingEditorsLicence()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(GuiTests).Assembly.CodeBase).LocalPath);
            // Points the host at the stubs Meshing build, whose editor reports that it has no
            // valid licence.
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "MeshingStandIn", "bin", "Debug")));
            try
            {
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                // SettingsTests.SolverSettingsFile supplies the settings file that ICECopyFile
                // copies into the setup before the dialog is opened.
                int failed = runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplate\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                    "ICEngine.ICECopyFile contRef=$setup iFilePath=\"" + SettingsTests.SolverSettingsFile() + "\"",
                    "gui \"Set Values\" select=$setup",
                });

                // The dialog asks the mesher for the key grid's mesh details as it opens.
                string text = output.ToString();
                // Exactly one line fails, and it is the fourth, the "Set Values" gui line; the
                // first three must succeed for the licence error to come from the dialog.
                Assert.True(failed == 1 && text.Contains("error at line 4") && text.Contains("The Meshing editor does not have a valid license"), text);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }
        }
        [Fact]
        public void OpenFileOnTheIceCellsLiftCurveRowOpensTheFileInTheTextViewer()
        {
            string curve = Path.Combine(Path.GetTempPath(), "lift-" + Guid.NewGuid().ToString("N") + ".txt");
            // Three lines, which is the count the viewer's log must report for the opened file.
            File.WriteAllLines(curve, new[] { "0 0", "90 5", "180 0" });
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(GuiTests).Assembly.CodeBase).LocalPath);
            string viewer = Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "TextViewerStandIn", "bin", "Debug"));
            // The text viewer is looked up through SystemRoot, so pointing it at the viewer build
            // makes the host run that program; the program records each file it opens in
            // system32/notepad.log below this directory.
            Environment.SetEnvironmentVariable("SystemRoot", viewer);
            try
            {
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                int failed = runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplate\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=\"ICE\" -> ice",
                    "ICEngine.AddLiftCurve LiftCurvePath=\"" + curve + "\"",
                });
                Assert.True(failed == 0, output.ToString());

                // The Properties view shows the ICE cell's rows; the click on the lift curve's value selects that cell.
                var project = runner.Session.Project;
                // Reads the LiftCurvePath the Properties view shows for the first ICEData entity;
                // this relative value is what the row selection below matches.
                string shown = (string)project.GetProperty(project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICEData")).First(), "LiftCurvePath");
                // Selects the ICE cell, switches to the Property view and selects the row whose
                // value is the shown path, then runs "Open File..." on it; $ice is still bound
                // from the earlier Run on the same runner.
                Assert.True(runner.Run(new[] { "gui \"Open File...\" select=$ice view=Property select=\"" + shown + "\"" }) == 0, output.ToString());

                // The shown value is relative, so the file opened is that path resolved against
                // the active design point's directory.
                string opened = Path.Combine(runner.Session.Project.FileManager.GetActiveDesignPointDirectoryPath(), shown);
                string log = Path.Combine(viewer, "system32", "notepad.log");
                // The viewer runs in another process and writes its log later, so this polls up to
                // 200 times with a 50 ms sleep, about 10 seconds, for the full path, a tab and "3
                // lines".
                for (int i = 0; i < 200 && !(File.Exists(log) && File.ReadAllText(log).Contains(Path.GetFullPath(opened) + "\t3 lines")); i++)
                    System.Threading.Thread.Sleep(50);
                Assert.True(File.Exists(log) && File.ReadAllText(log).Contains(Path.GetFullPath(opened) + "\t3 lines"), "The text viewer did not record " + opened);
            }
            finally
            {
                // Deletes SystemRoot from this process's environment once the test ends.
                Environment.SetEnvironmentVariable("SystemRoot", null);
                // The menu keeps the file of its last check in a static field: no later session's menu opens it.
                typeof(Melmedex.ICEngine.GUI.OpenMyFileGuiOperation).GetField("_filePath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, "");
            }
        }
        [Fact]
        public void SolverSetupGoesOnOnlyWithItsMeshUpToDateAndIsThenRefusedAtTheMeshingEditorsLicence()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(GuiTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "MeshingStandIn", "bin", "Debug")));
            try
            {
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                // The first Run only builds the system and opens "Solver Setup..." while the Mesh
                // cell is still out of date.
                int failed = runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                    "gui \"Solver Setup...\" select=$setup",
                });
                // The Mesh cell is not up to date (its update is refused at the Meshing editor's licence): the menu does nothing.
                Assert.True(failed == 0 && !output.ToString().Contains("license"), output.ToString());

                // Behind that check, with the Mesh cell made up to date as the key-grid updater makes it after restoring a
                // generated key grid, it asks the mesher for the mesh's state.
                failed = runner.Run(new[]
                {
                    "Schematic.GetContainer System=$sys ComponentName=\"Mesh\" -> mesh",
                    "ICEngine.ICEUpdateComponentCell contRef=$mesh command=UpToDate",
                    "gui \"Solver Setup...\" select=$setup",
                });
                Assert.True(failed == 1 && output.ToString().Contains("error at line 3") && output.ToString().Contains("The Meshing editor does not have a valid license"), output.ToString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }
        }

        [Fact]
        public void TheSolverSettingsDialogSetsAFullEngineCombustion()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // answer= is a semicolon-separated list of field=value settings for the dialog,
            // followed by the button to press, here OK.
            int failed = runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE\" -> ice",
                "gui \"Set ICE Solver\" select=$ice answer=\"Simulation Type=Combustion;Combustion Solution Type=Full engine;OK\"",
                "GetICEComponentProperties Container=$ice -> data",
                "GetEntityProperty Entity=$data PropertyName=ICCombustionSimulationType",
            });
            Assert.True(failed == 0, output.ToString());
            // The combustion settings chosen in the dialog are stored as the enum value
            // eICFullEngineFullCycle, which is printed by name.
            Assert.Contains("Value = eICFullEngineFullCycle", output.ToString());
        }

        [Fact]
        public void TheSolverSettingsDialogKeepsTheUnitOfTheConnectingRodLength()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // The rod length is set in metres before the dialog opens; pressing only OK must write
            // it back with its unit unchanged.
            int failed = runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE\" -> ice",
                "GetICEComponentProperties Container=$ice -> data",
                "SetEntityProperty Entity=$data PropertyName=CRLength Value=\"0.2 [m]\"",
                "gui \"Set ICE Solver\" select=$ice answer=\"OK\"",
                "GetEntityProperty Entity=$data PropertyName=CRLength",
            });
            Assert.True(failed == 0, output.ToString());
            // The value must still read "0.2 [m]" with both the number and the unit.
            Assert.Contains("Value = 0.2 [m]", output.ToString());
        }
    }
}
