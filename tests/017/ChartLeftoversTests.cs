/*
 * Two tests run on the fitted response surface that ChartTests.OnAFittedResponseSurface builds,
 * and each gets back the journal runner and the captured journal output. The first test reads the
 * min and max design points tables that the surface's update fills. The second test duplicates a
 * spider chart and updates both charts. It then deletes the copy and checks that the copy's
 * graphics chart, render style and legend are gone from their containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Graphics.Data;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class ChartLeftoversTests
    {
        [Fact]
        public void AResponseSurfacesUpdateFillsItsMinAndMaxDesignPointsTablesWithItsMinMaxSearchsExtrema()
        {
            ChartTests.OnAFittedResponseSurface(new string[0], (runner, output) =>
            {
                // The response surface's update runs its min-max search (AREA = LENGTH*WIDTH, LENGTH 9..11, WIDTH 1.8..2.2)
                // and fills its min and max design points tables: a solved point per output at its least (greatest) value.
                var project = runner.Session.Project;
                // Gathers the ParametricTable references of every container and binds the one with
                // this name. Single throws if no table or more than one table has the name. The
                // bound table is used through its adapted IDXDataTable.
                Func<string, IDXDataTable> table = name => project.Bind<ParametricTableDataObject>(project.GetContainers()
                    .SelectMany(c => project.GetDataReferencesByType(c, "ParametricTable")).Single(t => t.Name == name)).AdaptedObject;
                IDXDataTable min = table("MinDesignPoints"), max = table("MaxDesignPoints");
                Assert.Equal(1, min.DimRow);
                Assert.Equal(1, max.DimRow);
                double[] least = Enumerable.Range(0, 3).Select(c => Convert.ToDouble(min.get_Value(0, c))).ToArray();
                double[] greatest = Enumerable.Range(0, 3).Select(c => Convert.ToDouble(max.get_Value(0, c))).ToArray();
                // The values are rounded to six places before the exact compare, so floating error
                // in the extrema cannot fail it. For example, the least AREA is 9 * 1.8 = 16.2.
                Assert.Equal(new[] { 9, 1.8, 16.2 }, least.Select(v => System.Math.Round(v, 6)));
                Assert.Equal(new[] { 11, 2.2, 24.2 }, greatest.Select(v => System.Math.Round(v, 6)));
            });
        }

        [Fact]
        public void ASpiderChartsDuplicateIsASecondSpiderChartThatCanBeDeleted()
        {
            ChartTests.OnAFittedResponseSurface(new[]
            {
                "Parameters.CreateChart Model=$rsm ChartType=eChartSpider ResponsePoint=$rp -> spider",
                "Parameters.UpdateChart Chart=$spider",
                "Parameters.DuplicateChart Model=$rsm Chart=$spider -> copy",
                "Parameters.UpdateChart Chart=$copy",
            }, (runner, output) =>
            {
                // The duplicate is a second spider chart with its own graphics chart; deleted, it goes with its chart's
                // render style and legend.
                var project = runner.Session.Project;
                List<DataReference> spiders = ChartTests.Charts(runner, "SpiderChart");
                Assert.Equal(2, spiders.Count);
                // The copy is the spider whose "CreatedChart = ref" line first appears after the
                // DuplicateChart command in the output. The original's CreatedChart line comes
                // before that command.
                SpiderChartDataObject copy = spiders.Select(s => project.Bind<SpiderChartDataObject>(s)).Single(s => output.Contains("CreatedChart = " + s.GetDataReference() + "\n") && output.IndexOf("CreatedChart = " + s.GetDataReference()) > output.IndexOf("DuplicateChart"));
                Assert.True(copy.IsUpToDate);
                MultiAxisChart graphics = project.Bind<MultiAxisChart>(copy.Chart);
                // The copy must have its own graphics chart, not a reference shared with the
                // original.
                Assert.NotEqual(project.Bind<SpiderChartDataObject>(spiders.Single(s => s != copy.GetDataReference())).Chart, copy.Chart);
                // These references are taken before the delete, so they can still be looked up
                // after it.
                DataReference[] parts = { copy.Chart, graphics.Style, graphics.Legend };
                Assert.Equal(0, runner.Run(new[] { "Parameters.DeleteChart Model=$rsm Charts=[$copy]" }));
                Assert.Single(ChartTests.Charts(runner, "SpiderChart"));
                // Each reference is checked against the data references of its own container.
                Assert.All(parts, r => Assert.DoesNotContain(r, project.GetAllDataReferences(r.Container)));
            });
        }
    }
}
