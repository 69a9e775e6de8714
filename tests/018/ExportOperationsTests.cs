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
    /// <summary>The workpage's exports of a response surface and of a chart, and the outline's use or ignore of an output for
    /// refinement and filtering.</summary>
    public class ExportOperationsTests
    {
        /// <summary>A Response Surface system over an input file's LENGTH and WIDTH (AREA an output), its fitting set to
        /// Kriging (a type the export offers formats for), its DOE and response surface updated, a response point made,
        /// and its workpage open on the response surface cell (the parameters' setup in an APDL system where inSystem).</summary>
        private static string Run(string[] lines, out int failed, bool inSystem = false)
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string features = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES");
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", "DesignXplorer.ExportResponseSurface");
            // The session's messages are written to the console.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The input file's setup alone, or the setup cell of an APDL system (the outline shows the parameters
                // under their system).
                string[] setup = inSystem
                    ? new[] { "Schematic.CreateSystemFromTemplate Template=APDL -> apdl", "Schematic.GetContainer System=$apdl ComponentName=Setup -> setup" }
                    : new[] { "MAPDL.CreateSetupContainer Name=Beam -> setup" };
                failed = HostRun.Start(output).Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                }.Concat(setup).Concat(new[]
                {
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                    "Parameters.GetModel Container=$rscc -> rsm",
                    "SetEntityProperty Entity=$rsm PropertyName=FittingType Value=Kriging",
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                    "Parameters.CreateResponsePoint Model=$rsm -> rp",
                    "gui EditModelContainer select=$rscc",
                    "select select=$rscc",
                }).Concat(lines).ToArray());
                return output.ToString();
            }
            finally
            {
                Console.SetOut(console);
                File.Delete(input);
                Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", features);
                Melmedex.DesignXplorer.GUI.UIExtensions.SetDXSelectedModel(Workspace.Default, null);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        [Fact]
        public void ExportResponseSurfaceWritesTheFittedSurfaceInTheFormatOfTheChosenFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                int failed;
                // The schematic's menu on the response surface cell; the save dialog's file picks the DXROM filter.
                string text = Run(new[] { "gui \"Export Response Surface\" select=$rscc file=\"" + Path.Combine(folder, "surface.dxrom") + "\"" }, out failed);

                Assert.True(failed == 0, text);
                // The engine's file: its inputs (LENGTH, WIDTH) and the fit of its output (AREA).
                string[] rom = File.ReadAllLines(Path.Combine(folder, "surface.dxrom"));
                Assert.Equal("DXROM 1", rom[0]);
                Assert.Equal("inputs 2", rom[1]);
                Assert.StartsWith("P3\t", rom[5]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExportChartDataWritesTheResponsePointAndTheChartOfTheSelectedSpider()
        {
            string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                int failed;
                string text = Run(new[]
                {
                    "Parameters.CreateChart Model=$rsm ChartType=eChartSpider ResponsePoint=$rp -> spider",
                    "Parameters.UpdateChart Chart=$spider",
                    // A click on the chart's node in the outline shows it in the Charts view, whose menu exports it.
                    "GetEntityProperty Entity=$spider PropertyName=DisplayText -> spidertext",
                    "select view=Data select=$spidertext",
                    "gui \"Export Chart Data as CSV\" view=Charts file=\"" + csv + "\"",
                }, out failed);

                Assert.True(failed == 0, text);
                // The response point's block (its inputs' values), an empty line, then the chart's.
                string[] lines = File.ReadAllLines(csv);
                Assert.Contains("Name,P1,P2,P3", lines);
                Assert.Contains(lines, l => l.StartsWith("ResponsePoint") && l.Contains(",10,2,"));
                Assert.Contains(string.Empty, lines);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void UseAndIgnoreForRefinementAndFilteringSetTheSelectedOutputsFlags()
        {
            int failed;
            string text = Run(new[]
            {
                // The Kriging response surface's output AREA (P3) in the outline: used for refinement, then ignored.
                "Parameters.GetDXParameter Model=$rsm Name=P3 -> area",
                "gui \"Use for Refinement\" view=Data select=\"P3 - AREA\"",
                "GetEntityProperty Entity=$area PropertyName=EnableAutoRefinement",
                "gui \"Ignore for Refinement\" view=Data select=\"P3 - AREA\"",
                "GetEntityProperty Entity=$area PropertyName=EnableAutoRefinement",
                // A correlation's AREA: ignored for filtering, then used again.
                "Schematic.CreateSystemFromTemplate Template=\"Correlation Matrix\" -> corr",
                "Schematic.GetContainer System=$corr ComponentName=DXCorrelationCellTemplate -> corrc",
                "Parameters.GetModel Container=$corrc -> corrm",
                "Parameters.GetDXParameter Model=$corrm Name=P3 -> carea",
                "gui EditModelContainer select=$corrc",
                "select select=$corrc",
                "gui \"Ignore for Filtering\" view=Data select=\"P3 - AREA\"",
                "GetEntityProperty Entity=$carea PropertyName=IgnoreForFiltering",
                "gui \"Use for Filtering\" view=Data select=\"P3 - AREA\"",
                "GetEntityProperty Entity=$carea PropertyName=IgnoreForFiltering",
            }, out failed, true);

            Assert.True(failed == 0, text);
            Assert.Equal(new[] { "True", "False", "True", "False" },
                text.Split('\n').Where(l => l.StartsWith("  Value = ")).Select(l => l.Substring(10).Trim()).ToArray());
        }
    }
}
