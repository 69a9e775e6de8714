/*
 * A shared setup helper and a chart lookup are used by both test classes, alongside tests on
 * response and spider charts. OnAFittedResponseSurface writes a temporary input file and runs a
 * journal that publishes its parameters and updates a Response Surface system. It then adds a
 * response point, runs the caller's lines last and passes the runner and output to the check. Its
 * finally block deletes the file and resets static state: the addin managers, the unmanaged
 * parameter helper and the preference defaults. This reset keeps one test's setup out of the next.
 * Charts collects chart references of one entity type from the evaluate containers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Graphics.Data;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class ChartTests
    {
        /// <summary>Runs the lines on a response surface fitted on its DOE (AREA = LENGTH*WIDTH, LENGTH 10 and WIDTH 2) with
        /// a response point at the parameters' values, then hands the runner to the check.</summary>
        internal static void OnAFittedResponseSurface(string[] lines, Action<JournalRunner, string> check)
        {
            // A snapshot of the static preference defaults is taken before any journal line runs.
            // The finally block uses it to put back exactly these entries.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            // A Guid file name keeps repeated or concurrent runs from sharing an input file.
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            // With these values the response point's AREA is 10 * 2 = 20.
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                StringWriter output = new StringWriter();
                var runner = HostRun.Start(output);
                // Run returns the number of failed lines, and the two runs' counts are summed. A
                // "-> name" suffix binds a line's result to $name for the lines after it.
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                });
                // AREA's expression is set on its parameter entity between the two runs, so it is
                // in place before the DOE updates. The entity is found by its description, and
                // Single throws unless exactly one parameter matches.
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(runner.Session.Project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // The DOE is updated before the Response Surface component, which is fitted on the
                // DOE's points. The caller's lines are appended last, so they can use $rsm and
                // $rp.
                failed += runner.Run(new[]
                {
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                    "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                    "Parameters.GetModel Container=$rscc -> rsm",
                    "Parameters.CreateResponsePoint Model=$rsm -> rp",
                }.Concat(lines));
                // The journal output is the failure message, so a failed setup shows the log.
                Assert.True(failed == 0, output.ToString());
                check(runner, output.ToString());
            }
            finally
            {
                File.Delete(input);
                // ClearManagers is a non-public static method, so it is reached through reflection
                // and invoked with a null target.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        /// <summary>The charts of that entity type in the DX evaluation containers.</summary>
        internal static List<DataReference> Charts(JournalRunner runner, string type)
        {
            var project = runner.Session.Project;
            // The string names the evaluate container type, and the chart references are flattened
            // across all such containers.
            return project.GetContainersByType("Melmedex.DesignXplorer.Commands.Addin:Evaluate").SelectMany(c => project.GetDataReferencesByType(c, type)).ToList();
        }

        [Fact]
        public void AResponseChartsUpdateFillsItWithTheFitOnAGridAndItsDuplicateIsASecondChartThatCanBeDeleted()
        {
            OnAFittedResponseSurface(new[]
            {
                "Parameters.CreateChart Model=$rsm ChartType=eChartResponse ResponsePoint=$rp -> chart",
                "Parameters.UpdateChart Chart=$chart",
                "Parameters.DuplicateChart Model=$rsm Chart=$chart -> copy",
                "Parameters.UpdateChart Chart=$copy",
            }, (runner, output) =>
            {
                var project = runner.Session.Project;
                // The duplicate is a second response chart; deleted, it is gone with its graphics charts and their axes.
                Func<string, DataReference> made = line => Charts(runner, "ResponseChart").Single(c => output.Split('\n')
                    .SkipWhile(l => !l.StartsWith(line)).Skip(1).First().Trim() == "CreatedChart = " + c);
                DataReference chartRef = made("> Parameters.CreateChart"), copyRef = made("> Parameters.DuplicateChart");
                Assert.NotEqual(chartRef, copyRef);
                ResponseChartDataObject copy = project.Bind<ResponseChartDataObject>(copyRef);
                DataReference[] copyGraphics = { copy.ChartXY, copy.ChartXYZ };
                // The X and Y axes of both graphics charts are gathered before the delete, while
                // the copy still binds.
                List<DataReference> copyAxes = copyGraphics.Select(g => project.Bind<ChartXY>(g)).SelectMany(g => new[] { g.XAxis, g.YAxis }).ToList();
                Assert.Equal(0, runner.Run(new[] { "Parameters.DeleteChart Model=$rsm Charts=[$copy]" }));
                Assert.DoesNotContain(copyRef, Charts(runner, "ResponseChart"));

                // The chart's curve is the fit (which holds AREA = LENGTH*WIDTH exactly) on a grid across its first input's
                // range, the other input at the response point's value.
                ResponseChartDataObject chart = project.Bind<ResponseChartDataObject>(chartRef);
                Assert.True(chart.IsUpToDate);
                string xName = chart.Axes[ChartAxes.XAxis].Name;
                // The code treats P1 as LENGTH and the other input as WIDTH. If the X axis is P1,
                // the curve runs over LENGTH with WIDTH held at 2, so other = 2 and at = 10.
                // Otherwise it runs over WIDTH with LENGTH at 10, so other = 10 and at = 2.
                double other = xName == "P1" ? 2 : 10, at = xName == "P1" ? 10 : 2;
                IList<double> x = project.Bind<VariableDataObjectDouble>(chart.ChartXY_DataVariables[0]).VariableData;
                IList<double> y = project.Bind<VariableDataObjectDouble>(chart.ChartXY_DataVariables[1]).VariableData;
                Assert.True(x.Count > 2);
                // The grid spans plus or minus 10% of the point's value. With at = 10 that gives 9
                // to 11, the same bounds as the min-max search.
                Assert.Equal(0.9 * at, x.Min(), 6);
                Assert.Equal(1.1 * at, x.Max(), 6);
                // Each Y value is X times the held input. For example, at x = 9.5 with other = 2,
                // y = 19.
                for (int i = 0; i < x.Count; i++) Assert.Equal(x[i] * other, y[i], 6);

                // Its graphics charts are still there, the duplicate's are gone with their axes.
                Assert.NotNull(project.TryBind<ChartXY>(chart.ChartXY));
                Assert.All(copyGraphics.Concat(copyAxes), r => Assert.DoesNotContain(r, project.GetAllDataReferences(r.Container)));
            });
        }

        [Fact]
        public void ASpiderChartHasAnAxisForEachOutputOnly()
        {
            OnAFittedResponseSurface(new[] { "Parameters.CreateChart Model=$rsm ChartType=eChartSpider ResponsePoint=$rp -> spider" }, (runner, output) =>
                Assert.Equal(new[] { "P3" }, runner.Session.Project.Bind<SpiderChartDataObject>(Charts(runner, "SpiderChart").Single()).DataVariables.Keys.Select(p => p.Name)));
        }

        [Fact]
        public void ASpiderChartsOutputDisabledLeavesItsAxes()
        {
            OnAFittedResponseSurface(new[]
            {
                "Parameters.CreateChart Model=$rsm ChartType=eChartSpider ResponsePoint=$rp -> spider",
                "Parameters.UpdateChart Chart=$spider",
                "Parameters.GetDXParameter Model=$rsm Name=P3 -> area",
                "Parameters.SetChartParameterEnabled Chart=$spider Parameter=$area IsEnabled=false",
            }, (runner, output) =>
            {
                var project = runner.Session.Project;
                SpiderChartDataObject spider = project.Bind<SpiderChartDataObject>(Charts(runner, "SpiderChart").Single());
                // AREA's reference is the key for both the Variables lookup and ParameterEnabled.
                DataReference area = spider.DataVariables.Keys.Single(p => p.Name == "P3");
                Assert.True(spider.IsUpToDate);

                // Disabled, AREA's axis is hidden; enabled again (the list form), it is shown.
                Assert.False((bool)project.GetProperty(spider.Variables[area], "Enabled"));
                Assert.False(spider.ParameterEnabled(area));
                // The plural command takes a bracketed list of parameters and re-enables AREA's
                // axis.
                Assert.Equal(0, runner.Run(new[] { "Parameters.SetChartParametersEnabled Chart=$spider Parameters=[$area] IsEnabled=true" }));
                Assert.True((bool)project.GetProperty(spider.Variables[area], "Enabled"));
            });
        }
    }
}
