/*
 * These tests exercise the mesher side of crank-angle meshing in an IC Engine (Forte) system run
 * against a stubs Meshing build. Most journals reach a meshing-editor call and must fail with its
 * licence message. One test drives the editor object directly through RunLicensedScript to check
 * the reply files the add-in reads back. Start sets the install directory and builds the Forte
 * system that binds $sys and $setup. Temp gives each file its own new folder, so two files with
 * the same name never collide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.ICEngine;
using Melmedex.MeshingStandIn;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P050
{
    /// <summary>The mesher side of crank-angle meshing in an IC Engine (Forte) system, whose Mesh cell is 054's.</summary>
    public class MeshScriptTests
    {
        /// <summary>
        /// Shared by every test through Start: the template creates the system, and the second line
        /// binds its "ICE Solver Setup" container as $setup.
        /// </summary>
        private static readonly string[] ForteSystem =
        {
            "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
            "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
        };

        /// <summary>
        /// Every test here runs with the Meshing build as the install directory; the assertion
        /// stops a test at once if the system cannot be built.
        /// </summary>
        private static JournalRunner Start(StringWriter output)
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(MeshScriptTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "MeshingStandIn", "bin", "Debug")));
            JournalRunner runner = HostRun.Start(output);
            Assert.True(runner.Run(ForteSystem) == 0, output.ToString());
            return runner;
        }

        /// <summary>
        /// A new folder per call: asking twice for "icetempMeshDetails.txt" gives two different
        /// paths, so a file the refused script should not have written can be checked apart from
        /// the one written later.
        /// </summary>
        private static string Temp(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "ice-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        [Fact]
        public void AMeshFileCopiedForACrankAngleIsKeptAsThatAnglesKeyGrid()
        {
            string mesh = Temp("engine.msh");
            File.WriteAllLines(mesh, new[] { "(2 3)", "(12 (0 1 4 0))" });
            var output = new StringWriter();
            JournalRunner runner = Start(output);

            // Copies the mesh file into the setup as the key grid for crank angle 30.
            Assert.True(runner.Run(new[] { "ICEngine.ICECopyMSHFile contRef=$setup iFilePath=\"" + mesh + "\" iCrankAngle=30" }) == 0, output.ToString());

            Project project = runner.Session.Project;
            DataReference setup = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICESetupData")).First();
            // CAMeshFile is a dictionary keyed by crank angle; key 30 maps to the file name
            // "CA-30-keygrid.msh", not to a full path, and the cast throws if the property holds
            // another type.
            Assert.Equal("CA-30-keygrid.msh", ((Dictionary<double, string>)project.GetProperty(setup, "CAMeshFile"))[30]);
            // The key grids sit in a KeyGrids folder under the add-in directory of the design
            // point's work directory, for "SYS" and "ICE".
            string keyGrids = Path.Combine(project.FileManager.GetAddinDirectoryPath(project.FileManager.DesignPointWorkDirectoryName, "SYS", "ICE", true), "KeyGrids");
            // The copy must match the source text exactly.
            Assert.Equal(File.ReadAllText(mesh), File.ReadAllText(Path.Combine(keyGrids, "CA-30-keygrid.msh")));
            // Besides the mesh, the copy also leaves a keygrid.txt file in the same folder.
            Assert.True(File.Exists(Path.Combine(keyGrids, "keygrid.txt")));
        }

        [Fact]
        public void TheMeshingEditorRefusesTheAddinsScriptsWithoutALicenceAndBehindTheCheckWritesTheRepliesTheAddinReads()
        {
            var output = new StringWriter();
            JournalRunner runner = Start(output);
            string state = Temp("icetempMeshDetails.txt");
            // The add-in's mesh command prefix followed by a getMeshState call that names the
            // reply file.
            string script = ICUtility.lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.getMeshState(\"" + state + "\");";

            Project project = runner.Session.Project;
            DataContainerReference setup = project.GetContainers().First(c => project.GetDataReferencesByType(c, "ICESetupData").Any());
            // ThrowsAny accepts any exception type, including one raised through Wait, and the
            // licence refusal must surface as one.
            Exception refusal = Assert.ThrowsAny<Exception>(() => runner.Session.CommandManager.RootContext.InvokeAsync("ICEngine.ICESendCommandToMesh",
                new ArgumentDictionary { { "contRef", setup }, { "command", script } }).Wait());
            Assert.Contains("does not have a valid license", refusal.Message);
            // The refused script never ran, so the state file was not created.
            Assert.False(File.Exists(state));

            // Behind the licence check: the editor, on a model with a mesh, answers the scripts the add-in sends.
            string mesh = Temp("engine.msh");
            File.WriteAllLines(mesh, new[] { "(2 3)", "(12 (0 1 a 0))", "(12 (7 1 a 1 7))" });
            string database = Temp("SYS.mshdb");
            // An editor database of key=value lines: the mesh path, a skewness value, and two
            // named selections, one of type volume and one of type surface.
            File.WriteAllLines(database, new[] { "mesh=" + mesh, "skewness=0.61", "selection.fluid=volume", "selection.piston=surface" });
            var editor = new MeshingEditor(true);
            editor.OpenDSDB(database);
            string details = Temp("icetempMeshDetails.txt"), names = Temp("icetempNS.txt"), keyGrid = Temp("CA-30-keygrid.msh");
            // Four calls run as a single script, each ending in ';', and each writes its own reply
            // file.
            editor.RunLicensedScript(script
                + "ICEDS.Script.wbAddinScriptObject.getMeshDetails(\"" + details + "\");"
                + "ICEDS.Script.wbAddinScriptObject.getNSList(\"ns_volume\",\"" + names + "\");"
                + "ICEDS.Script.wbAddinScriptObject.ExportMSHFile(\"" + keyGrid + "\");");

            // The state reply is a tag line followed by the status.
            Assert.Equal(new[] { "MeshStatus", "Updated" }, File.ReadAllLines(state));
            // A tag line, the skewness taken from the database, then a second value from the
            // editor.
            Assert.Equal(new[] { "MeshData", "0.61", "10" }, File.ReadAllLines(details));
            // Of the two selections only "fluid" has type volume, so the ns_volume list has a
            // count of 1 and that one name.
            Assert.Equal(new[] { "1", "fluid" }, File.ReadAllLines(names));
            // ExportMSHFile writes out the mesh named in the database unchanged.
            Assert.Equal(File.ReadAllText(mesh), File.ReadAllText(keyGrid));
        }

        [Fact]
        public void SavingTheKeyGridMeshOfASetupWithKeyGridsAsksTheMeshingEditorForItsStateAndIsRefusedAtItsLicence()
        {
            var output = new StringWriter();
            JournalRunner runner = Start(output);
            Project project = runner.Session.Project;
            DataReference setup = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICESetupData")).First();
            // Turns key grids on by setting the property directly in the data model, so that
            // saving the mesh goes to the mesher.
            project.SetProperty(setup, "ICKeyGridOption", Melmedex.ICEngine.Data.enumYN.eICYes);

            int failed = runner.Run(new[] { "ICEngine.ICESaveMSHFile contRef=$setup" });

            // One failed line whose output carries the meshing editor's licence message.
            Assert.True(failed == 1 && output.ToString().Contains("The Meshing editor does not have a valid license"), output.ToString());
        }

        [Fact]
        public void TheKeyGridUpdateOfADuplicatedIceSystemStopsAtTheMeshingEditorsLicence()
        {
            var output = new StringWriter();
            JournalRunner runner = Start(output);
            // A second system from the non-Forte template is duplicated and bound as $keygrid; its
            // setup copy gets the solver settings and is then updated.
            int failed = runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplate\" -> fluent",
                "CreateDuplicateICESysCommand SystemIn=$fluent -> keygrid",
                "Schematic.GetContainer System=$keygrid ComponentName=\"ICE Solver Setup\" -> copy",
                "ICEngine.ICECopyFile contRef=$copy iFilePath=\"" + SettingsTests.SolverSettingsFile() + "\"",
                "ICEngine.UpdateICESetupComponent Container=$copy",
            });

            // The copy's defaults ask the mesher for the model's named selections before its key grids are updated.
            Assert.Equal(1, failed);
            // The failure is the fifth line, UpdateICESetupComponent; the duplication and copy
            // before it succeed.
            Assert.Contains("error at line 5", output.ToString());
            Assert.Contains("The Meshing editor does not have a valid license", output.ToString());
        }

        [Fact]
        public void AMeshUpdateAtACrankAngleSentForTheSelectedSetupIsRefusedAtTheMeshingEditorsLicence()
        {
            // The key-grid updater sends it for the setup the host has selected (without one the command finds no setup).
            var output = new StringWriter();
            JournalRunner runner = Start(output);
            // Declared outside the try so that the result can be checked after the finally has
            // cleared the selection.
            int failed;
            try
            {
                failed = runner.Run(new[]
                {
                    "select select=$setup",
                    "ICEngine.ICESendUpdateCommnadToMesh contRef=$setup crankAngle=30 resetOption=0 meshSettings=\"Mesh Size=2\"",
                });
            }
            finally
            {
                // Clears the host's static selection even when Run throws, so later tests do not
                // see this setup selected.
                Melmedex.UI.UIManager.Instance.View.Selected.Clear();
            }

            string text = output.ToString();
            // Only the second line, the mesh update, fails; the select line before it succeeds.
            Assert.True(failed == 1 && text.Contains("error at line 2") && text.Contains("The Meshing editor does not have a valid license"), text);
        }
    }
}
