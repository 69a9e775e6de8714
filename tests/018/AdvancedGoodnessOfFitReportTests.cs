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
    /// <summary>The goodness of fit table's "Generate Advanced Goodness of Fit Report".</summary>
    public class AdvancedGoodnessOfFitReportTests
    {
        [Fact]
        public void TheGoodnessOfFitTableOffersTheAdvancedReportOfTheSelectedOutput()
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
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                    "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                    "Parameters.GetModel Container=$rscc -> rsm",
                    "SetEntityProperty Entity=$rsm PropertyName=FittingType Value=NonRegressive",
                    "Parameters.CreateGoodnessOfFit Model=$rsm DisplayText=\"Goodness Of Fit\" -> gof",
                    // The cell's update sets the goodness of fit's tables up (017 reads each goodness of fit table's
                    // DisplayText to refresh its DimRow/DimCol from the engine's measures).
                    "Parameters.CreateResponsePoint Model=$rsm -> rp",
                    "Schematic.UpdateComponent Component=$rsc",
                    "gui EditModelContainer select=$rscc",
                    "select select=$rscc",
                    "select view=Data select=\"Goodness Of Fit\"",
                    // The output's column header in the goodness of fit table.
                    "gui \"Generate Advanced Goodness of Fit Report\" view=TabularDataView select=\"P3 - AREA\"",
                });
            }
            finally
            {
                Console.SetOut(console);
                File.Delete(input);
                Melmedex.DesignXplorer.GUI.UIExtensions.SetDXSelectedModel(Workspace.Default, null);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
            string text = output.ToString();

            // The table shows the engine's measures, so AREA's header can be selected: the menu offers the report, which
            // shows in a dialog (before, the framework stand-in refreshed a table on its first read only: "No data").
            Assert.True(failed == 0, text);
            Assert.Contains("dialog: Advanced Goodness of Fit of P3 - AREA", text);
        }
    }
}
