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
            GraphingManager.Instance.RegisterChartPlugin(new Melmedex.EngineeringData.GraphDataGenerator.MelmedexChartPlugin());
            GraphingManager.Instance.RegisterChartPlugin(new Melmedex.EngineeringData.AUTODYNGraphGenerator.AutoDynChartPlugin());
            GraphingManager.Instance.RegisterChartPlugin(new DefaultGenerator());
        }

        /// <summary>A table of the material's property: columns "Name[unit]" (the first the primary independent, those
        /// marked dependent after it), filled row by row.</summary>
        internal static IVariableTable AddTable(IMaterial material, string type, string definition, string behavior, string[] columns, int firstDependent, double[][] rows)
        {
            IVariableTable table = Setup.AddTable(material, type, behavior);
            table.DefinitionMethod = definition;
            if (definition != "") Setup.AddQualifier(table.QualifierColl, "Definition", definition);
            string[] names = columns.Select(c => c.Split('[')[0]).ToArray(), units = columns.Select(c => c.Contains("[") ? c.Split('[')[1].TrimEnd(']') : "").ToArray();
            for (int c = 0; c < columns.Length; c++)
                table.Variables.AddNew(names[c], c >= firstDependent).Unit = units[c];
            if (firstDependent > 0) table.SetPrimaryIndependent(names[0]);
            table.AddRows((uint)rows.Length);
            for (uint r = 0; r < rows.Length; r++)
                for (int c = 0; c < columns.Length; c++)
                    table.GetVariableByType(names[c]).SetDatum(r, rows[r][c], units[c]);
            return table;
        }

        /// <summary>Puts the material into a new session's Engineering Data container, with the chart plug-ins registered.</summary>
        internal static DataReference Load(IMaterial material, IVariableTable charted)
        {
            new MaterialDataObject(material, Setup.StartEngineeringData());
            RegisterChartPlugins();
            return Addin.GetPropertyDataDataReference(charted);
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
            IMaterial material = new MaterialClass();
            IVariableTable table = AddTable(material, "Density", "", "", new[] { "Temperature[C]", "Density[kg m^-3]" }, 1,
                new[] { new[] { 20.0, 7850 }, new[] { 100.0, 7800 } });
            Setup.AddQualifier(table.QualifierColl, "Interpolation", "Log-Log");
            DataReference reference = Load(material, table);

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
