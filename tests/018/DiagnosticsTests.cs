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
    /// <summary>The workpage's reports and diagnostics on a response surface.</summary>
    public class DiagnosticsTests
    {
        /// <summary>Runs a Response Surface system over an input file's LENGTH and WIDTH (AREA an output), its DOE and
        /// response surface updated (its fit the default, genetic aggregation), then the lines; the session's messages and dialogs are written to the console.</summary>
        /// <summary>The session of the test (a new instance a test).</summary>
        private Melmedex.Host.JournalRunner last;
        private string Run(string[] lines, out int failed)
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                last = HostRun.Start(output);
                failed = last.Run(new[]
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
                }.Concat(lines).ToArray());
                return output.ToString();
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
        }

        [Fact]
        public void AResponseSurfaceUpdateLeavesNoResponseChartWithoutAResponsePoint()
        {
            int failed;
            string text = Run(new[] { "Parameters.GetCellState Container=$rscc" }, out failed);
            var project = last.Session.Project;

            // Its charts are made on a response point (none is asked for the model itself), so no response chart is
            // left half made in its container (one without a response point failed the update), and the update ends.
            Assert.True(failed == 0, text);
            Assert.Empty(project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ResponseChart")));
            Assert.Contains("State = UpToDate", text);
        }

        [Fact]
        public void TheLogViewShowsTheLogOfTheGeneticAggregationFit()
        {
            int failed;
            string text = Run(new[]
            {
                "gui \"Display Log File Generated during the Optimization\" select=$rscc",
                "GetEntityProperty Entity=$rsm PropertyName=LogFile",
            }, out failed);

            Assert.True(failed == 0, text);
            // The response surface (genetic aggregation, the default) names its log, which the engine wrote; the view
            // shows it under the system's name.
            Assert.Contains("Value = Response Surface#", text);
            Assert.Contains("dialog: Response Surface: Genetic Aggregation: Log File", text);
        }

        [Fact]
        public void ANonRegressiveResponseSurfaceOffersTheAdvancedGoodnessOfFitReport()
        {
            int failed;
            string text = Run(new[]
            {
                "SetEntityProperty Entity=$rsm PropertyName=FittingType Value=NonRegressive",
                "Schematic.UpdateComponent Component=$rsc",
                "Parameters.CreateGoodnessOfFit Model=$rsm DisplayText=\"Goodness Of Fit\" -> gof",
                "GetEntityProperty Entity=$gof PropertyName=AdvancedGoodnessOfFitAvailable",
            }, out failed);

            // The fitting type set from the journal reaches the response surface's goodness of fit, which offers the
            // report (018's "Generate Advanced Goodness of Fit Report" reads it; its table shows no measures yet, see README).
            Assert.True(failed == 0, text);
            Assert.Contains("Value = True", text);
        }
    }
}
