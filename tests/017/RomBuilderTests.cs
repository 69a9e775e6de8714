/*
 * Exercises the ROM builder three ways: creating its system, setting and removing its snapshot
 * attributes on other systems, and running the builder executable directly on hand-written
 * snapshot files. The tests enable features through the MELMEDEX_FEATURES environment variable,
 * saving its value first and putting it back in finally. The tests that start the host also copy
 * the preference defaults, which Restore resets together with the add-in managers and the
 * unmanaged parameter state. The executable test bypasses the journal: it writes snapshots and a
 * snapshot list, builds a configuration with RomBuilderUtilities, writes it as JSON, runs the
 * binary, and reads the ROM folder it produces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    /// <summary>The ROM Builder: its system, its properties on the other systems, RomBuilder.exe.</summary>
    public class RomBuilderTests
    {
        /// <summary>
        /// Clears the managers and the parameter helper, rebuilds the defaults from the copy, then
        /// puts the feature variable back. Passing null removes the variable when it was unset
        /// before the test.
        /// </summary>
        private static void Restore(Dictionary<string, object> defaults, string features)
        {
            typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            UnmanagedParameterHelper.Clear();
            GetPreferenceValueQuery.TypedDefaults.Clear();
            foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", features);
        }

        /// <summary>
        /// Creates a Rom Builder system and checks that its builder container exists.
        /// </summary>
        [Fact]
        public void ARomBuilderSystemMakesItsDesignOfExperimentsAndItsBuilderCell()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string features = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES");
            // The feature variable is set before HostRun.Start is called, so it is already in
            // place when the host starts.
            Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", "DesignXplorer.RomBuilder");
            try
            {
                StringWriter output = new StringWriter();
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Rom Builder\" -> rb",
                    "Schematic.GetContainer System=$rb ComponentName=\"ROM Builder\" -> builder",
                });

                // The DOE cell is made by CreateDOECellForRomBuilder (its model, design points table and selectable
                // field context); the builder cell's CreateCell tells its kind by the name "ROM Builder".
                Assert.True(failed == 0, output.ToString());
                // The printed container name is "ROM Builder" followed by '#' and a suffix.
                // Matching only the prefix keeps the assert independent of the suffix.
                Assert.Contains("Container = ROM Builder#", output.ToString());
            }
            finally
            {
                Restore(defaults, features);
            }
        }

        /// <summary>
        /// This test sets no feature, yet it still saves and restores the variable through Restore.
        /// </summary>
        [Fact]
        public void TheRomBuilderPropertiesAreSetOnTheNonParametricSystemsAndRemoved()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string features = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES");
            try
            {
                StringWriter output = new StringWriter();
                var runner = HostRun.Start(output);
                // Creates one Geometry and one Response Surface system, then sets the ROM builder
                // properties from the Response Surface's DOE container.
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=Geometry -> geo",
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                    "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                    "Parameters.SetRomBuilderProperties ContainerRef=$doec",
                });
                Assert.True(failed == 0, output.ToString());
                // The systems are listed from the schematic. The two Single calls also assert that
                // there is exactly one non-parametric system and one parametric system.
                var systems = Schematic.StaticContainer(runner.Session.Project).GetDataObjectsByType<SystemEntity>().ToList();
                SystemEntity geometry = systems.Single(s => !s.IsParametric), responseSurface = systems.Single(s => s.IsParametric);

                // Only the non-parametric system gets them: the snapshots' action, folder (the DOE's system folder
                // under the DX folder) and extension.
                Assert.Equal("SaveSnapshot", geometry.Attributes["VOLATILE:DX_ROM_BUILDER:ACTION"]);
                // The snapshot directory attribute holds a path that must already exist on disk.
                Assert.True(Directory.Exists(geometry.Attributes["VOLATILE:DX_ROM_BUILDER:SNAPSHOT_DIR"]));
                Assert.Equal(".bin", geometry.Attributes["VOLATILE:DX_ROM_BUILDER:SNAPSHOT_EXTENSION"]);
                // The parametric system gets no attribute with the ROM builder prefix.
                Assert.DoesNotContain(responseSurface.Attributes.Keys, k => k.StartsWith("VOLATILE:DX_ROM_BUILDER:"));

                // The remove command takes no arguments and runs on the same runner.
                failed = runner.Run(new[] { "Parameters.RemoveRomBuilderProperties" });
                Assert.True(failed == 0, output.ToString());
                // The geometry system is fetched from the schematic again, rather than reusing the
                // earlier object, before its attributes are checked.
                geometry = Schematic.StaticContainer(runner.Session.Project).GetDataObjectsByType<SystemEntity>().Single(s => !s.IsParametric);
                Assert.DoesNotContain(geometry.Attributes.Keys, k => k.StartsWith("VOLATILE:DX_ROM_BUILDER:"));
            }
            finally
            {
                Restore(defaults, features);
            }
        }

        /// <summary>
        /// Runs the builder's "reduce" on two snapshots and checks the files it writes.
        /// </summary>
        [Fact]
        public void RomBuilderExeReducesTheSnapshotsItIsGivenToARomFolder()
        {
            string features = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES");
            // The RomApi feature is enabled for this test only and restored in finally.
            Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", "DesignXplorer.RomApi");
            // A random folder under the temp path holds the snapshots, the list, the configuration
            // and the ROM output.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                // As the start sets the installation (AWP_ROOT: the tests' folder, linx64).
                HostRun.Start(new StringWriter());
                // Two design points' snapshots in the snapshot API's form, and the snapshot list that 017 writes from the
                // DOE (WriteDOEToCache: each snapshot's name and its input point).
                File.WriteAllText(Path.Combine(dir, "DP0.snp"), "component\tTemperature\tnodes\t3\n1\t20\n2\t21\n3\t22\n");
                // Each snapshot has a header naming the component, the field and a node count of
                // 3, then one node id and value per line. DP1's values are DP0's plus 10.
                File.WriteAllText(Path.Combine(dir, "DP1.snp"), "component\tTemperature\tnodes\t3\n1\t30\n2\t31\n3\t32\n");
                string list = Path.Combine(dir, RomBuilderUtilities.GetSnapshotListFileName());
                // The list has one tab-separated entry per snapshot, named relative to the folder.
                File.WriteAllText(list, "entry\tDP0.snp\nentry\tDP1.snp\n");
                // The configuration is given full paths, while the list holds bare file names.
                var snapshots = new List<string> { Path.Combine(dir, "DP0.snp"), Path.Combine(dir, "DP1.snp") };

                // The configuration of a fixed number of modes, as RunRomBuilder writes it for the field, and the run.
                var conf = new RomBuilderUtilities.ConfFixNbMode();
                // No parameters are passed, only the two snapshot paths, the field name, the
                // working folder, the list and the field's normalization group.
                RomBuilderUtilities.SetConf(conf, new List<RomBuilderUtilities.ConfParam>(), snapshots, "Temperature", dir, list,
                    RomBuilderUtilities.GetConfNormalizationGroup("Temperature"), false);
                // Two modes, one for each of the two snapshots.
                RomBuilderUtilities.SetConfFixNbMode(conf, 2);
                // The configuration file is named after the field, with the extension
                // RomBuilderUtilities gives.
                string confPath = Path.Combine(dir, "Temperature." + RomBuilderUtilities.GetConfFileExtension());
                RomBuilderUtilities.WriteJsonFileFixMode(conf, confPath);
                StringWriter log = new StringWriter();
                // Runs the binary from GetBinPath with the "reduce" verb and the configuration, in
                // the folder. Its log is captured for the failure message.
                int exitCode = RomBuilderUtilities.LocalExecution(RomBuilderUtilities.GetBinPath(), "reduce", confPath, dir, null, log);

                Assert.True(exitCode == 0, log.ToString());
                string rom = Path.Combine(dir, "Temperature_" + RomBuilderUtilities.GetRomFileName());
                // fields.txt holds a single line describing the Temperature field with its 3 nodes
                // and its snapshots file.
                Assert.Equal("Temperature\tTemperature\t\t\t3\tTemperature.snapshots\tTemperature", File.ReadAllLines(Path.Combine(rom, "fields.txt")).Single());
                // The snapshots file has one line per snapshot in the order given, with the node
                // values space-separated and unchanged: 20 21 22 from DP0, then 30 31 32 from DP1.
                Assert.Equal(new[] { "20 21 22", "30 31 32" }, File.ReadAllLines(Path.Combine(rom, "Temperature.snapshots")));

            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", features);
                // The recursive delete removes the inputs and the ROM folder together.
                Directory.Delete(dir, true);
            }
        }
    }
}
