using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI.Workspaces;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P018
{
    /// <summary>A second Response Surface system's goodness of fit (the designxplorer journal's goodness of fit block).</summary>
    public class SecondDesignOfExperimentsTests
    {
        [Fact]
        public void ASecondDesignOfExperimentsReadsTheBaseDesignPointAndItsSurfaceHasAGoodnessOfFit()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            int failed;
            try
            {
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
                    // The second DOE's centre point is at the base design point's inputs (whose values the first update read).
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs2",
                    "Schematic.GetComponent System=$rs2 Name=\"Design of Experiments\" -> doe2",
                    "Schematic.UpdateComponent Component=$doe2",
                    "Schematic.GetComponent System=$rs2 Name=\"Response Surface\" -> rsc2",
                    "Schematic.UpdateComponent Component=$rsc2",
                    "Schematic.GetContainer System=$rs2 ComponentName=\"Response Surface\" -> rscc2",
                    "Parameters.GetModel Container=$rscc2 -> rsm2",
                    "Parameters.CreateGoodnessOfFit Model=$rsm2 -> gof2",
                });
            }
            finally
            {
                Console.SetOut(console);
                File.Delete(input);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
            string text = output.ToString();

            // The base design point gives each of its parameters' state with its value (the framework stand-in gave none:
            // the DOE's points stayed unsolved, and the goodness of fit's chart found no fitted points).
            Assert.True(failed == 0, text);
            Assert.DoesNotContain("Failed to read the Design Point's parameter values", text);
        }
    }
}
