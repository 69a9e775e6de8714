/*
 * Runs a scripted host session that publishes LENGTH and WIDTH from a temporary input file, builds
 * a response surface over them, switches its fit to NonRegressive, adds a goodness of fit and a
 * response point, and updates the cell again. Host messages and console writes both go into one
 * StringWriter. The finally block undoes the process-wide state the session leaves behind: the
 * console, the selected model, the managers, the unmanaged parameters and the preference defaults.
 * The test passes when no journal line fails and no evaluation error is logged.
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
    /// <summary>A NonRegressive response surface's goodness of fit and response point updated with the cell.</summary>
    public class AdvancedGoodnessOfFitTests
    {
        [Fact]
        public void AResponseSurfaceUpdateEvaluatesItsGoodnessOfFitTablesAndResponsePoint()
        {
            // Copy of the shared static preference defaults. The session changes them, so the
            // finally block clears them and refills them from this copy, and the next test starts
            // from the same values.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            // A GUID file name keeps each run's input file apart from any other in the temp
            // folder.
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            // AREA = 10*2 = 20 is computed from the two inputs, which is why it is published below
            // as a direct output rather than an input.
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // The buffer is also handed to the host, so session messages and plain console writes
            // end up interleaved in one text.
            Console.SetOut(output);
            int failed;
            try
            {
                // Run returns the number of journal lines that failed. Lines bind results to
                // $names that later lines read, so the order matters: the DOE is updated before
                // the response surface, and the fitting type is set before the final update.
                failed = HostRun.Start(output).Run(new[]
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
                    "Parameters.GetModel Container=$rscc -> rsm",
                    "SetEntityProperty Entity=$rsm PropertyName=FittingType Value=NonRegressive",
                    "Parameters.CreateGoodnessOfFit Model=$rsm DisplayText=\"Goodness Of Fit\" -> gof",
                    "Parameters.CreateResponsePoint Model=$rsm -> rp",
                    "Schematic.UpdateComponent Component=$rsc",
                });
            }
            finally
            {
                // The console is restored first, so it is back even if a later cleanup step
                // throws.
                Console.SetOut(console);
                File.Delete(input);
                Melmedex.DesignXplorer.GUI.UIExtensions.SetDXSelectedModel(Workspace.Default, null);
                // ClearManagers is static and non-public, so it is reached by reflection with a
                // null target and no arguments.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
            string text = output.ToString();

            // The update asks the goodness of fit's three tables (double_t, the goodness of fit in and its table out) and the
            // out-of-date response point (MainEval) of the engine, and runs to its end (it stopped at their return type).
            Assert.True(failed == 0, text);
            Assert.DoesNotContain("Failed to evaluate", text);
        }
    }
}
