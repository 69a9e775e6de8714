/*
 * Exports an updated response surface to a database file through the schematic's menu, imports
 * that file into a new Reduced Order Model system, and reads the ROM's first variable. An
 * environment variable turns the export command on for the session and is restored afterwards. The
 * same writer is given to the host and set as the console, so the GetEntityProperty printout and
 * any failure messages land in one buffer. The assertions read that buffer. Shared process state
 * is reset in the finally block so that later tests are not affected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI.Workspaces;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P018
{
    /// <summary>The schematic's "Export as ROM database" of a response surface and "Import a ROM database" of a Reduced
    /// Order Model system.</summary>
    public class RomDatabaseTests
    {
        [Fact]
        public void AnExportedResponseSurfaceIsImportedAsTheReducedOrderModelOfAnotherSystem()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            // May be null; SetEnvironmentVariable with null removes the variable, so the restore
            // in the finally block works whether it was set or not.
            string features = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES");
            // One folder per run holds both the input file and the database, so a single recursive
            // delete removes both.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string input = Path.Combine(folder, "beam.inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            string database = Path.Combine(folder, "surface.dxrs");
            // Replaces the whole value, so any other features listed in the variable are off for
            // this run.
            Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", "DesignXplorer.ExportRomDatabase");
            // The session's messages are written to the console.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The response surface must be updated before it is exported, and the export must
                // run before the import. DeleteROMComponent runs only after the variable's value
                // has been printed.
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                    "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                    // The schematic's menu on the updated response surface cell; the save dialog's file.
                    "gui \"Export as ROM database\" select=$rscc file=\"" + database + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Reduced Order Model\" -> rom",
                    "Schematic.GetContainer System=$rom ComponentName=DXROMComponentTemplate -> romc",
                    "gui \"Import a ROM database\" select=$romc file=\"" + database + "\"",
                    "Parameters.GetModel Container=$romc -> romm",
                    "Parameters.GetDXVariable Model=$romm Name=V1 -> v1",
                    "GetEntityProperty Entity=$v1 PropertyName=Value",
                    "Parameters.DeleteROMComponent Container=$romc",
                });

                Assert.True(failed == 0, output.ToString());
                // A failed count of zero alone does not show that the export wrote a file.
                Assert.True(File.Exists(database));
                // The ROM's first variable is the response surface's first input, LENGTH, at its value.
                Assert.Contains(output.ToString().Split('\n'), l => l.StartsWith("  Value = 10"));
            }
            finally
            {
                // Restoring the console first means the real console is back even if a later
                // cleanup step throws.
                Console.SetOut(console);
                Directory.Delete(folder, true);
                Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", features);
                // Workspace.Default is process-wide; clearing its selected model keeps this
                // session's model from carrying into the next test.
                Melmedex.DesignXplorer.GUI.UIExtensions.SetDXSelectedModel(Workspace.Default, null);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                // Cleared and then refilled from the snapshot taken at the start, so keys the
                // session added are dropped as well.
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
