using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Framework;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Addin.Graphing;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Material;
using Melmedex.Graphics.Data;
using Xunit;
using Setup = Melmedex.Tests.P042.ValidationTests;

namespace Melmedex.Tests.P030
{
    /// <summary>Charts of property tables made as the add-in makes them: source keys of the selected data, then the chart of a key.</summary>
    [Collection("EngineeringData session")]
    public class GraphGenerationTests
    {
        private static bool registered;

        /// <summary>The chart plug-ins in the order the add-in registers them: property-specific ones first, the default last.</summary>
        internal static void RegisterChartPlugins()
        {
            if (registered) return;
            registered = true;
            GraphingManager.Instance.RegisterChartPlugin(new DefaultGenerator());
        }

        /// <summary>A material holding one table of the property, its columns filled row by row, in a new session.</summary>
        internal static IVariableTable Table(string type, string definition, string[] columns, bool[] dependent, double[][] rows, out DataReference reference)
        {
            IMaterial material = new MaterialClass();
            material.DisplayName = "Test";
            IVariableTable table = Setup.AddTable(material, type);
            table.DefinitionMethod = definition;
            if (definition != "") Setup.AddQualifier(table.QualifierColl, "Definition", definition);
            for (int c = 0; c < columns.Length; c++)
                table.Variables.AddNew(columns[c], dependent[c], columns[c]).Unit = "";
            table.SetPrimaryIndependent(columns[0]);
            table.AddRows((uint)rows.Length);
            for (uint r = 0; r < rows.Length; r++)
                for (int c = 0; c < columns.Length; c++)
                    table.GetVariableByType(columns[c]).SetDatum(r, rows[r][c], "");
            new MaterialDataObject(material, Setup.StartEngineeringData());
            RegisterChartPlugins();
            reference = Addin.GetPropertyDataDataReference(table);
            return table;
        }

        /// <summary>The chart of the first source key of the data, made again as the chart controller does.</summary>
        internal static ChartXY Chart(DataReference data, out GraphGeneratorRegistry registry)
        {
            IFullContext context = Session.Current.CommandManager.RootContext;
            SourceKey key = GraphingManager.Instance.GetSourceKeysForSourceData(context, data, true).First();
            CreateGraphCommand.DoCreateGraph(context, key);
            registry = GraphingManager.Instance.GetRegistry(key);
            return context.Project.Bind<ChartXY>(registry.Chart);
        }

        /// <summary>The (x, y) points of a curve of the chart.</summary>
        internal static List<double[]> Points(ChartBase chart, int curve)
        {
            var project = Session.Current.Project;
            VariableXY xy = project.Bind<VariableXY>(chart.Variables[curve]);
            IDataVariable x = project.TryBind<IDataVariable>(xy.XVariable), y = project.TryBind<IDataVariable>(xy.YVariable);
            return Enumerable.Range(0, x.DatumColl.Count).Select(i => new[] { x.GetDatum((uint)i).Value, y.GetDatum((uint)i).Value }).ToList();
        }

        [Fact]
        public void TableIsChartedAgainstItsPrimaryIndependentOnLogAxesAndScaledToItsData()
        {
            DataReference reference;
            IVariableTable table = Table("Density", "", new[] { "Temperature", "Density" }, new[] { false, true },
                new[] { new[] { 20.0, 7850 }, new[] { 100.0, 7800 } }, out reference);
            Setup.AddQualifier(table.QualifierColl, "Interpolation", "Log-Log");

            GraphGeneratorRegistry registry;
            ChartXY chart = Chart(reference, out registry);
            GraphingManager.Instance.UpdateChartRanges(Session.Current.CommandManager.RootContext, registry.Chart);

            Assert.Equal(new[] { new[] { 20.0, 7850 }, new[] { 100.0, 7800 } }, Points(chart, 0));
            var project = Session.Current.Project;
            AxisContinuous x = project.Bind<AxisContinuous>(chart.XAxis), y = project.Bind<AxisContinuous>(chart.YAxis);
            Assert.True(x.Logarithmic && y.Logarithmic);
            Assert.Equal(new[] { 20.0, 100, 7800, 7850 }, new[] { x.RangeMin, x.RangeMax, y.RangeMin, y.RangeMax });
        }
    }
}
