/*
 * Publishes LENGTH, WIDTH and AREA from a temporary MAPDL input, then builds and updates a Six
 * Sigma Analysis system in a single journal batch. It then reads the statistics of LENGTH
 * (parameter P1): its moments, its least quantile and its eleven-row probability table. The
 * finally block deletes the input and resets the static managers, the parameter helper and the
 * preference defaults, so later tests start from the same state.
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
using Melmedex.Host;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class SixSigmaTests
    {
        [Fact]
        public void ASixSigmaAnalysisSamplesItsInputsDistributionsAndGivesTheirStatisticsAndProbabilityTable()
        {
            // The preference defaults are copied before the host starts, so the finally block can
            // restore them.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                StringWriter output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                // Every line runs as one batch, and the count of failed lines must stay at zero.
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                    "Schematic.CreateSystemFromTemplate Template=\"Six Sigma Analysis\" -> ssa",
                    "Schematic.GetComponent System=$ssa Name=\"Design of Experiments (SSA)\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$ssa Name=\"Response Surface (SSA)\" -> rs",
                    "Schematic.UpdateComponent Component=$rs",
                    "Schematic.GetComponent System=$ssa Name=\"Six Sigma Analysis\" -> six",
                    "Schematic.UpdateComponent Component=$six",
                    "Schematic.GetContainer System=$ssa ComponentName=\"Six Sigma Analysis\" -> sixc",
                });
                // The host's output is the assertion message, so a failing line shows up with its
                // journal text.
                Assert.True(failed == 0, output.ToString());

                // LENGTH (9 to 11) is normal with mean 10 and deviation 1/3 (placed on its range): its 10000 samples (a
                // Latin hypercube of its distribution) show them, symmetric and of no excess kurtosis.
                var project = runner.Session.Project;
                // Single finds P1's statistics by the end of their Parameter path and throws
                // unless there is exactly one.
                DataReference statistics = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ParameterStatistics"))
                    .Single(s => project.GetProperty(s, "Parameter").ToString().EndsWith("/P1"));
                Assert.Equal(10, (double)project.GetProperty(statistics, "Mean"), 2);
                // 1/3 ≈ 0.333, checked to two decimals.
                Assert.Equal(1.0 / 3, (double)project.GetProperty(statistics, "StandardDeviation"), 2);
                Assert.InRange((double)project.GetProperty(statistics, "Skewness"), -0.05, 0.05);
                Assert.InRange((double)project.GetProperty(statistics, "Kurtosis"), -0.1, 0.1);
                // The least quantile must lie between 9, the lower end of the range, and 8, which
                // is 10 − 6 × 1/3, or six deviations below the mean.
                Assert.InRange((double)project.GetProperty(statistics, "QuantileMinimum"), 8, 9);
                // Its probability table: the samples' cumulative probability and sigma level at 11 values from its least
                // to its greatest; half of them lie below the middle value (sigma level 0).
                var table = project.Bind<ParametricTableDataObject>((DataReference)project.GetProperty(statistics, "ProbabilityTable")).AdaptedObject;
                Assert.Equal(11, table.DimRow);
                // Row 5 is the middle of rows 0 to 10, and its column 1 holds a cumulative
                // probability of about 0.5, checked to one decimal.
                Assert.Equal(0.5, Convert.ToDouble(table.get_Value(5, 1)), 1);
                // Column 2 holds the sigma level: it must be below −3.5 in the first row and above
                // 3.5 in the last.
                Assert.True(Convert.ToDouble(table.get_Value(0, 2)) < -3.5 && Convert.ToDouble(table.get_Value(10, 2)) > 3.5);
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
