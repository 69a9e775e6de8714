/*
 * Drives the ICE solver setup commands of a Forte-template system through journal lines, then
 * checks what they leave in the setup's ICESetupData entity and in the files they write. Most
 * tests first copy a generated solver settings file into the setup with ICECopyFile, because the
 * settings, profile and time-step commands read engine and valve data from it. Each test then runs
 * the command under test and reads the properties back from the session's project. A helper starts
 * the host with MELMEDEX_INSTALL_DIR set for the commands that need the geometry editor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P050
{
    public class SettingsTests
    {
        /// <summary>The geometry's solver settings file (engine, valves) that the settings commands read, as ICECopyFile takes it.</summary>
        internal static string SolverSettingsFile()
        {
            // Each call creates a new folder named with a dashless GUID, so two calls never share
            // a folder. Tests that call this only for Path.GetDirectoryName use that folder as
            // scratch space for their own inputs.
            string folder = Path.Combine(Path.GetTempPath(), "ice-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "icSolverSettings.txt");
            // The trailing empty string writes a blank line after the last valve row. The
            // valve-list test strips that line so a setting line follows the list directly.
            File.WriteAllLines(file, new[]
            {
                "crank_radius 0.045", "connecting_rod_length 0.145", "piston_pin_offset 0", "min_valve_lift 0.0002",
                "cylinder_axis ( 0 0 1 )", "cylinder_axis_origin ( 0 0 0 )", "reference_mesh_size 0.0012", "setup_valve_list",
                "  1  1  invalve-1  lift  350  580  0  0  0  0  1", "  2  1  exvalve-1  lift  130  380  0  0  0  0  1", "",
            });
            // The returned path is the full file path; callers take its directory when they need
            // the folder.
            return file;
        }

        [Fact]
        public void SettingsReadFromAnXmlFileAreMergedIntoTheIceSolverSetupsSettings()
        {
            // This call and the one inside the ICECopyFile line each make their own folder, so the
            // XML sits beside a settings file other than the one copied.
            string xml = Path.Combine(Path.GetDirectoryName(SolverSettingsFile()), "settings.xml");
            File.WriteAllText(xml, "<root><basic_settings><property id=\"Number_of_Cycles\" value=\"2\" /></basic_settings>"
                + "<boundary_species><property id=\"o2\" value=\"0,0.233,0\" /></boundary_species>"
                + "<patches><patch><property id=\"zones\" value=\"fluid\" /></patch></patches></root>");
            // Output is gathered in memory so a failed run can show it as the assertion message.
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // Run returns the count of journal lines that failed, so zero means every command ran.
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                "ICEngine.ICECopyFile contRef=$setup iFilePath=\"" + SolverSettingsFile() + "\"",
                "ICEngine.ICEReadSetupSetting contRef=$setup filePath=\"" + xml + "\"",
                "ICEngine.ICEReadSetupSetting contRef=$setup filePath=\"" + xml + "\"",
            }) == 0, output.ToString());

            Project project = runner.Session.Project;
            // The first ICESetupData entity found in any container is the setup data these
            // assertions read.
            DataReference setup = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICESetupData")).First();
            // Underscores in the property id come back as spaces, so Number_of_Cycles is stored
            // under the key "Number of Cycles".
            Assert.Equal("2", ((Dictionary<string, string>)project.GetProperty(setup, "BasicSettings"))["Number of Cycles"]);
            // Read twice, the boundary species and the patches are held once.
            Assert.Equal("0,0.233,0", ((Dictionary<string, string>)project.GetProperty(setup, "SpciesData"))["o2"]);
            // The single patch is flattened to one "id=value;" string, so a duplicate after the
            // second read would appear as a second list entry.
            Assert.Equal(new[] { "zones=fluid;" }, (List<string>)project.GetProperty(setup, "PatchSettings"));
        }

        [Fact]
        public void AProfileFilesFieldsAreReadIntoTheIceSolverSetupAndAProfileOfANameItHoldsIsNotReadAgain()
        {
            string folder = Path.GetDirectoryName(SolverSettingsFile());
            string first = Path.Combine(folder, "valve.prof"), second = Path.Combine(folder, "valve-late.prof");
            // Both files carry the same profile name, valve, in their header and differ only in
            // their lift values, so the values held show which read was kept.
            File.WriteAllLines(first, new[] { "((valve transient 3 0)", "(angle", "0 10 20", ")", "(lift", "0.1 0.2 0.3", "))" });
            File.WriteAllLines(second, new[] { "((valve transient 3 0)", "(angle", "0 10 20", ")", "(lift", "0.5 0.6 0.7", "))" });
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                "ICEngine.ICEReadProfileFile contRef=$setup filepath=\"" + first + "\" option=0",
                "ICEngine.ICEReadProfileFile contRef=$setup filepath=\"" + second + "\" option=0",
            }) == 0, output.ToString());

            Project project = runner.Session.Project;
            DataReference setup = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICESetupData")).First();
            // Each entry joins the profile name and a field with a space, then adds the source
            // path after a semicolon; both entries point to the first file.
            Assert.Equal(new[] { "valve angle;" + first, "valve lift;" + first }, (List<string>)project.GetProperty(setup, "Profiles"));
            // 0.1, 0.2 and 0.3 are the first file's lifts; the second file's 0.5 to 0.7 were not
            // taken.
            Assert.Equal(new[] { 0.1, 0.2, 0.3 }, ((Dictionary<string, List<double>>)project.GetProperty(setup, "ProfileData"))["valve lift"]);
        }

        [Fact]
        public void RemovingOneOfTwoProfileFilesDeletesItsCopyAndLeavesOnlyTheOthersProfilesInTheWrittenSettings()
        {
            string folder = Path.GetDirectoryName(SolverSettingsFile());
            // The written XML lands in the scratch folder beside the inputs.
            string first = Path.Combine(folder, "valve.prof"), second = Path.Combine(folder, "cam.prof"), written = Path.Combine(folder, "settings.xml");
            File.WriteAllLines(first, new[] { "((valve transient 3 0)", "(angle", "0 10 20", ")", "(lift", "0.1 0.2 0.3", "))" });
            File.WriteAllLines(second, new[] { "((cam transient 3 0)", "(angle", "0 10 20", ")", "(lift", "0.5 0.6 0.7", "))" });
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // Only the valve file is copied into the setup; the cam file is read from its own
            // path, and removal names the valve profile by its bare file name.
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                "ICEngine.ICECopyFile contRef=$setup iFilePath=\"" + first + "\"",
                "ICEngine.ICEReadProfileFile contRef=$setup filepath=\"" + first + "\" option=0",
                "ICEngine.ICEReadProfileFile contRef=$setup filepath=\"" + second + "\" option=0",
                "ICEngine.ICERemoveProfileFile contRef=$setup filename=\"valve.prof\" option=0",
                "ICEngine.ICEWriteSetupSetting contRef=$setup filepath=\"" + written + "\"",
            }) == 0, output.ToString());

            Project project = runner.Session.Project;
            DataReference setup = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICESetupData")).First();
            Assert.Equal(new[] { "cam angle;" + second, "cam lift;" + second }, (List<string>)project.GetProperty(setup, "Profiles"));
            string settings = File.ReadAllText(written);
            // The written settings name each profile field as name-field, so <cam-lift> is the cam
            // profile and no valve- element may remain.
            Assert.Contains("<cam-lift>", settings);
            Assert.DoesNotContain("valve-", settings);
            // The copy made by ICECopyFile in the ICE add-in directory of the design point's work
            // folder is deleted, while the source file stays in the test folder.
            Assert.False(File.Exists(Path.Combine(project.FileManager.GetAddinDirectoryPath(project.FileManager.DesignPointWorkDirectoryName, "SYS", "ICE", true), "valve.prof")));
            Assert.True(File.Exists(first));
        }

        [Fact]
        public void RemovingATransientTableAndACsvFileLeavesOnlyTheOtherTablesProfilesInTheWrittenSettings()
        {
            string folder = Path.GetDirectoryName(SolverSettingsFile());
            string inlet = Path.Combine(folder, "inlet.tab"), outlet = Path.Combine(folder, "outlet.tab"), csv = Path.Combine(folder, "swirl.csv");
            string written = Path.Combine(folder, "settings.xml");
            // A table file gives the profile name on its first line, the column names on its
            // second and one row per angle after that, which is why the outlet profiles appear as
            // "outlet angle" and "outlet lift".
            File.WriteAllLines(inlet, new[] { "inlet", "angle lift", "0 0.1", "10 0.2" });
            File.WriteAllLines(outlet, new[] { "outlet", "angle lift", "0 0.5", "10 0.6" });
            File.WriteAllLines(csv, new[] { "angle,ratio", "0,1.5", "10,1.6" });
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // Option 1 reads the two tables and option 2 reads the CSV under the name swirl with
            // an empty column list; both removals pass option 1 and a bare file name.
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                "ICEngine.ICEReadProfileFile contRef=$setup filepath=\"" + inlet + "\" option=1",
                "ICEngine.ICEReadProfileFile contRef=$setup filepath=\"" + outlet + "\" option=1",
                "ICEngine.ICEReadProfileFile contRef=$setup filepath=\"" + csv + "\" option=2 ProfileName=\"swirl\" ColumnNames=[]",
                "ICEngine.ICERemoveProfileFile contRef=$setup filename=\"inlet.tab\" option=1",
                "ICEngine.ICERemoveProfileFile contRef=$setup filename=\"swirl.csv\" option=1",
                "ICEngine.ICEWriteSetupSetting contRef=$setup filepath=\"" + written + "\"",
            }) == 0, output.ToString());

            Project project = runner.Session.Project;
            DataReference setup = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICESetupData")).First();
            Assert.Equal(new[] { "outlet angle;" + outlet, "outlet lift;" + outlet }, (List<string>)project.GetProperty(setup, "Profiles"));
            string settings = File.ReadAllText(written);
            Assert.Contains("<outlet-lift>", settings);
            Assert.DoesNotContain("inlet-", settings);
            // Neither the removed table nor the removed CSV leaves any name-field element in the
            // written file.
            Assert.DoesNotContain("swirl-", settings);
        }

        [Fact]
        public void DefaultTimeStepsRefineTheValveEventsAndEachInjectionIntoTheTimeStepProfile()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                "ICEngine.ICECopyFile contRef=$setup iFilePath=\"" + SolverSettingsFile() + "\"",
                "ICEngine.ICESetDefaultTimeSteps contRef=$setup nameToInjectionDescpt={inj-1: \"Start CA=700;End CA=710;\"}",
            }) == 0, output.ToString());

            Project project = runner.Session.Project;
            DataReference setup = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICESetupData")).First();
            var events = (Dictionary<string, List<double>>)project.GetProperty(setup, "TimeStepEvents");
            // The injection event holds the start angle 700, the span 10 (End CA 710 minus Start
            // CA 700) and a step size of 0.05.
            Assert.Equal(new[] { 700, 10, 0.05 }, events["inj-1-unsteady-ca"]);
            var profile = (Dictionary<string, List<double>>)project.GetProperty(setup, "ProfileData");
            // The angle and size lists run in parallel, so the size is looked up at the index of
            // angle 700, where the injection starts.
            Assert.Equal(0.05, profile["TIMESTEP Size"][profile["TIMESTEP Angle"].IndexOf(700)]);
            // At 710, where the injection ends, the step size is 0.25.
            Assert.Equal(0.25, profile["TIMESTEP Size"][profile["TIMESTEP Angle"].IndexOf(710)]);
            // More than one event shows that the valve events from the copied settings file sit
            // beside the injection event.
            Assert.True(events.Count > 1, output.ToString());
        }

        /// <summary>The Forte settings ask the geometry editor for the injectors: it runs from the modeler stand-in's installation.</summary>
        private static JournalRunner StartWithModeler(StringWriter output, params string[] lines)
        {
            // CodeBase is a file URI; LocalPath turns it into a path, whose directory is the
            // folder the test assembly runs from.
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(SettingsTests).Assembly.CodeBase).LocalPath);
            // The path climbs three levels from that folder to
            // stubs/DesignModelerStandIn/bin/Debug, the installation the host reads through this
            // variable.
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "DesignModelerStandIn", "bin", "Debug")));
            try
            {
                JournalRunner runner = HostRun.Start(output);
                // The extra lines run after the system is made and the settings file copied, so
                // they can refer to $setup.
                Assert.True(runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                    "ICEngine.ICECopyFile contRef=$setup iFilePath=\"" + SolverSettingsFile() + "\"",
                }.Concat(lines)) == 0, output.ToString());
                return runner;
            }
            finally
            {
                // The variable is cleared even when the run fails, so later tests in the process
                // start without it; the returned runner is used after it is gone.
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }
        }

        [Fact]
        public void InitializedForteSettingsTakeTheEnginesDefaultsAndAMeshSizeFromTheSolverSettingsFile()
        {
            // ICEInitializeSettings is the only command added after the shared system and copy
            // lines.
            JournalRunner runner = StartWithModeler(new StringWriter(), "ICEngine.ICEInitializeSettings contRef=$setup");

            Project project = runner.Session.Project;
            DataReference setup = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICESetupData")).First();
            // BasicSettingsForte is a single string of name=value pairs. engine_speed checks an
            // engine default, and global_mesh_size checks the value that comes from the copied
            // file, whose only mesh entry is reference_mesh_size 0.0012.
            string settings = (string)project.GetProperty(setup, "BasicSettingsForte");
            Assert.Contains("engine_speed=1900", settings);
            Assert.Contains("global_mesh_size=4.8;", settings);
        }

        [Fact]
        public void SavingTheBcSettingsOfAForteSystemWritesTheForteJournalOfItsSurfaceMeshAndSettings()
        {
            // Saved under a decimal-comma culture, the journal's numbers still have decimal points.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // Under de-DE, 1.5 formats as 1,5. The previous culture is restored in the finally
            // block even when the journal fails.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // The runner is declared outside the try so the project can still be read after the
            // culture is restored.
            JournalRunner runner;
            try { runner = StartWithModeler(new StringWriter(), "ICEngine.ICEInitializeSettings contRef=$setup", "ICEngine.ICESaveBCSettingFile contRef=$setup"); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }

            Project project = runner.Session.Project;
            // The journal, the surface mesh and the settings text are all expected in this ICE
            // add-in folder of the design point's work directory.
            string ice = project.FileManager.GetAddinDirectoryPath(project.FileManager.DesignPointWorkDirectoryName, "SYS", "ICE", true);
            string[] journal = File.ReadAllLines(Path.Combine(ice, "ForteJournalICE.ftrpl"));
            // The first journal line loads the surface mesh by its full path in that folder.
            Assert.StartsWith("load_fluent file=\"" + Path.Combine(ice, "ice-surface-mesh.msh") + "\"", journal[0]);
            Assert.Contains(journal, l => l.Contains("parameter=\"cafin\"") && l.Contains("value=\"720\""));
            Assert.True(File.Exists(Path.Combine(ice, "ice-setup-settings.txt")));
            // Three decimals with points and a cm unit show the value was formatted independently
            // of the de-DE culture set above.
            Assert.Contains(journal, l => l.Contains("wall:piston\" ref=\"Global Origin\" value=\"0.000 cm,0.000 cm,1.000 cm\""));
        }

        [Fact]
        public void WrittenSetupSettingsHoldTheSettingsReadBefore()
        {
            // ChangeExtension turns settings.xml into settings.out.xml beside it, so the written
            // file does not overwrite the one that was read.
            string xml = Path.Combine(Path.GetDirectoryName(SolverSettingsFile()), "settings.xml"), written = Path.ChangeExtension(xml, ".out.xml");
            File.WriteAllText(xml, "<root><basic_settings><property id=\"Number_of_Cycles\" value=\"2\" /></basic_settings></root>");
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                "ICEngine.ICECopyFile contRef=$setup iFilePath=\"" + SolverSettingsFile() + "\"",
                "ICEngine.ICEReadSetupSetting contRef=$setup filePath=\"" + xml + "\"",
                "ICEngine.ICEWriteSetupSetting contRef=$setup filepath=\"" + written + "\"",
            }) == 0, output.ToString());

            // The property is written back under its original id, with the underscores kept.
            Assert.Contains("<property id=\"Number_of_Cycles\" value=\"2\"", File.ReadAllText(written));
        }

        [Fact]
        public void AValveListFollowedDirectlyByASettingLineGivesTheValveEvents()
        {
            string file = SolverSettingsFile();
            // Dropping the blank line and appending "start_crank_angle 570" leaves the last valve
            // row followed directly by a setting line.
            File.WriteAllLines(file, File.ReadAllLines(file).Where(l => l != "").Concat(new[] { "start_crank_angle 570" }));
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // An empty injection map leaves the valve events as the only source of time-step
            // events.
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                "ICEngine.ICECopyFile contRef=$setup iFilePath=\"" + file + "\"",
                "ICEngine.ICESetDefaultTimeSteps contRef=$setup nameToInjectionDescpt={}",
            }) == 0, output.ToString());

            Project project = runner.Session.Project;
            DataReference setup = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICESetupData")).First();
            // exvalve-1 is the name on the second valve row, so its open event proves that row was
            // read even though no blank line ends the list.
            Assert.Contains("exvalve-1-open", ((Dictionary<string, List<double>>)project.GetProperty(setup, "TimeStepEvents")).Keys);
        }
    }
}
