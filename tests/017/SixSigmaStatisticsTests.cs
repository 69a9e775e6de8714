/*
 * Builds a project whose MAPDL input gives LENGTH and WIDTH as inputs and AREA as their product,
 * adds a Six Sigma Analysis system and updates its DOE, response surface and Six Sigma cells in
 * that order, then checks each parameter's statistics and the histogram and cumulative chart each
 * one carries. The journal runs in two batches around a direct edit of AREA's expression. The
 * finally block deletes the input file and resets the static managers, the parameter helper and
 * the preference defaults that the run touched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Host;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class SixSigmaStatisticsTests
    {
        [Fact]
        public void ASixSigmaUpdateFillsEveryParametersStatisticsAndItsHistogramAndCdfChart()
        {
            // A copy of the static preference defaults, taken before the host starts, so the
            // finally block can put them back as they were.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            // A Guid gives a fresh file name in the temp folder, so repeated runs do not share an
            // input file.
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                StringWriter output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                // Counts the journal lines that failed; the first batch publishes the three
                // parameters from the input file, with AREA as an output.
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                });
                var project = runner.Session.Project;
                // AREA is found by its Description and given the expression LENGTH*WIDTH between
                // the batches; Single throws unless exactly one parameter matches.
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // The second batch's failures add to the first's, and the three components are
                // updated in the order DOE, response surface, Six Sigma.
                failed += runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"Six Sigma Analysis\" -> ssa",
                    "Schematic.GetComponent System=$ssa Name=\"Design of Experiments (SSA)\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$ssa Name=\"Response Surface (SSA)\" -> rs",
                    "Schematic.UpdateComponent Component=$rs",
                    "Schematic.GetComponent System=$ssa Name=\"Six Sigma Analysis\" -> six",
                    "Schematic.UpdateComponent Component=$six",
                });
                // The host's output is the assertion message, so a failing line shows up with its
                // journal text.
                Assert.True(failed == 0, output.ToString());

                // Every parameter's statistics are filled (AREA = LENGTH*WIDTH of independent normal LENGTH 10 +- 1/3 and
                // WIDTH 2 +- 1/15: mean 20, deviation about sqrt(2)*2/3), and its chart: the histogram of its samples (Sturges'
                // 15 classes of 10000 samples, as densities) and their empirical cumulative distribution in percent.
                var statistics = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ParameterStatistics"))
                    .ToDictionary(s => project.GetProperty(s, "Parameter").ToString().Split('/').Last());
                // The statistics are keyed by the last segment of each one's Parameter path, so
                // ToDictionary throws on a duplicate; exactly the ids P1, P2 and P3 must be
                // present.
                Assert.Equal(new[] { "P1", "P2", "P3" }, statistics.Keys.OrderBy(k => k));
                Assert.Equal(2, (double)project.GetProperty(statistics["P2"], "Mean"), 2);
                Assert.Equal(20, (double)project.GetProperty(statistics["P3"], "Mean"), 1);
                // By the first-order spread of a product, AREA's variance is 2² × (1/3)² + 10² ×
                // (1/15)² = 4/9 + 4/9 = 8/9, so its deviation is √(8/9) = 2√2/3 ≈ 0.943, checked
                // to one decimal.
                Assert.Equal(System.Math.Sqrt(2) * 2 / 3, (double)project.GetProperty(statistics["P3"], "StandardDeviation"), 1);
                foreach (DataReference s in statistics.Values)
                {
                    DataReference chart = (DataReference)project.GetProperty(s, "StatisticsChart");
                    // Reads one axis of a chart series: the named property holds a list of data
                    // references, the axis index picks one, and its VariableData is converted to
                    // doubles.
                    Func<string, int, List<double>> data = (name, axis) => ((IList)project.GetProperty(
                        ((IList<DataReference>)project.GetProperty(chart, name))[axis], "VariableData")).Cast<double>().ToList();
                    List<double> bins = data("PDF_DataVariables", 0), densities = data("PDF_DataVariables", 1), percents = data("CDF_DataVariables", 1);
                    // Sturges' rule gives 1 + log2(10000) ≈ 14.3 classes, rounded up to 15.
                    Assert.Equal(15, bins.Count);
                    // The densities times the width of one class add up to 1 when every class has
                    // the spacing of the first two; this is checked to six decimals.
                    Assert.Equal(1, densities.Sum() * (bins[1] - bins[0]), 6);
                    // There is one cumulative point for each sample.
                    Assert.Equal(10000, percents.Count);
                    // With 10000 points the lowest percent is about 0.01 and the highest is 100;
                    // if the check fails, the message shows the first three.
                    Assert.True(percents[0] < 0.1 && percents.Last() > 99.9, string.Join(" ", percents.Take(3)));
                    // The cumulative chart's x values must already be in ascending order.
                    Assert.Equal(data("CDF_DataVariables", 0).OrderBy(x => x), data("CDF_DataVariables", 0));
                }
            }
            finally
            {
                File.Delete(input);
                // ClearManagers is private and static, so it is reached by reflection and invoked
                // with no instance and no arguments.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                // The defaults are cleared and then refilled from the copy, which drops any keys
                // the run added.
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
