/*
 * Builds charts of property tables the way the add-in does: source keys for the selected data,
 * then the chart of one key. The shared helpers follow that path. AddTable fills a table, Load
 * places the material in an Engineering Data container and returns the table's reference, Chart
 * makes the chart of its first source key, and Points reads a curve's x and y data back as pairs.
 * GraphDataTests uses the same helpers. The tests cover plug-in registration at start, logarithmic
 * axes and ranges, ordering along the primary independent, selection in the views, generator
 * choice, dependent properties and user-set X ranges.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Framework;
using Melmedex.EngineeringData.Commands;
using static Melmedex.EngineeringData.Commands.Addin.Graphing;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.DataModel;
using Addin = Melmedex.EngineeringData.DataModel.Addin;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Graphics.Data;
using Melmedex.Tests.Host;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;
using Xunit;
using Setup = Melmedex.Tests.P042.ValidationTests;

namespace Melmedex.Tests.P030
{
    /// <summary>Charts of property tables made as the add-in makes them: source keys of the selected data, then the chart of a key.</summary>
    [Collection("EngineeringData session")]
    public class GraphGenerationTests
    {
        /// <summary>A table of the material's property: columns "Name[unit]" (the first the primary independent, those
        /// marked dependent after it), filled row by row.</summary>
        internal static IVariableTable AddTable(IMaterial material, string type, string definition, string behavior, string[] columns, int firstDependent, double[][] rows)
        {
            IVariableTable table = Setup.AddTable(material, type, behavior);
            // The Definition qualifier is added only for a non-empty definition. The table's
            // DefinitionMethod is set either way.
            table.DefinitionMethod = definition;
            if (definition != "") Setup.AddQualifier(table.QualifierColl, "Definition", definition);
            // "Young's Modulus[Pa]" splits into name "Young's Modulus" and unit "Pa". "Density[kg
            // m^-3]" gives unit "kg m^-3". A column with no bracket, such as "Poisson's Ratio",
            // gets an empty unit.
            string[] names = columns.Select(c => c.Split('[')[0]).ToArray(), units = columns.Select(c => c.Contains("[") ? c.Split('[')[1].TrimEnd(']') : "").ToArray();
            for (int c = 0; c < columns.Length; c++)
                table.Variables.AddNew(names[c], c >= firstDependent).Unit = units[c];
            // A primary independent is set only when there is an independent column, and it is
            // always the first column.
            if (firstDependent > 0) table.SetPrimaryIndependent(names[0]);
            // Rows are added before any datum is set, because SetDatum addresses them by row
            // index.
            table.AddRows((uint)rows.Length);
            for (uint r = 0; r < rows.Length; r++)
                for (int c = 0; c < columns.Length; c++)
                    table.GetVariableByType(names[c]).SetDatum(r, rows[r][c], units[c]);
            return table;
        }

        /// <summary>Puts the material into a new session's Engineering Data container (its add-in registers the chart plug-ins).</summary>
        internal static DataReference Load(IMaterial material, IVariableTable charted)
        {
            new MaterialDataObject(material, Setup.StartEngineeringData());
            // Chart takes the reference of the charted table's data, not of the material.
            return Addin.GetPropertyDataDataReference(charted);
        }

        /// <summary>The chart of the first source key of the data, made again as the chart controller does.</summary>
        internal static ChartXY Chart(DataReference data, out GraphGeneratorRegistry registry)
        {
            IFullContext context = Session.Current.CommandManager.RootContext;
            // Only the first source key is charted. The chart is then bound from the reference
            // held by that key's registry.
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
            // The number of points is taken from the x variable, and y is read at the same
            // indices, so both are expected to have equal length.
            return Enumerable.Range(0, x.DatumColl.Count).Select(i => new[] { x.GetDatum((uint)i).Value, y.GetDatum((uint)i).Value }).ToList();
        }

        [Fact]
        public void TheStartRegistersTheChartPluginsThatChartAProperty()
        {
            // This test does not go through Load. It only starts the host and adds a plain
            // container, so the chart must come from plug-ins registered by the start itself.
            HostRun.Start(System.IO.TextWriter.Null);
            var container = new DataObjectContainer("EngineeringData");
            Session.Current.Project.AddContainer(container, "EngineeringData", "test");
            IMaterial material = new MaterialClass();
            IVariableTable table = AddTable(material, "Density", "", "", new[] { "Temperature[C]", "Density[kg m^-3]" }, 1, new[] { new[] { 20.0, 7850 } });
            new MaterialDataObject(material, container);

            GraphGeneratorRegistry registry;
            ChartXY chart = Chart(Addin.GetPropertyDataDataReference(table), out registry);

            Assert.Equal(new[] { new[] { 20.0, 7850 } }, Points(chart, 0));
        }

        [Fact]
        public void TableIsChartedAgainstItsPrimaryIndependentOnLogAxesAndScaledToItsData()
        {
            IMaterial material = new MaterialClass();
            IVariableTable table = AddTable(material, "Density", "", "", new[] { "Temperature[C]", "Density[kg m^-3]" }, 1,
                new[] { new[] { 20.0, 7850 }, new[] { 100.0, 7800 } });
            // The "Log-Log" interpolation qualifier is what the test expects to make both axes
            // logarithmic.
            Setup.AddQualifier(table.QualifierColl, "Interpolation", "Log-Log");
            DataReference reference = Load(material, table);

            GraphGeneratorRegistry registry;
            ChartXY chart = Chart(reference, out registry);
            // After the update, both axes must be fitted to the data: x from 20 to 100 and y from
            // 7800 to 7850.
            GraphingManager.Instance.UpdateChartRanges(Session.Current.CommandManager.RootContext, registry.Chart);

            Assert.Equal(new[] { new[] { 20.0, 7850 }, new[] { 100.0, 7800 } }, Points(chart, 0));
            var project = Session.Current.Project;
            AxisContinuous x = project.Bind<AxisContinuous>(chart.XAxis), y = project.Bind<AxisContinuous>(chart.YAxis);
            Assert.True(x.Logarithmic && y.Logarithmic);
            Assert.Equal(new[] { 20.0, 100, 7800, 7850 }, new[] { x.RangeMin, x.RangeMax, y.RangeMin, y.RangeMax });
        }

        [Fact]
        public void GroupedCurvesRunAlongTheirPrimaryIndependent()
        {
            IMaterial material = new MaterialClass();
            // Plastic strain is the primary independent and temperature a second independent
            // (firstDependent 2). The rows are stored out of order at strains 0.02, 0 and 0.01,
            // and the curve must come out sorted 0, 0.01, 0.02.
            IVariableTable table = AddTable(material, "Isotropic Hardening", "Multilinear", "", new[] { "Plastic Strain[m m^-1]", "Temperature[C]", "Stress[Pa]" }, 2,
                new[] { new[] { 0.02, 20, 300e6 }, new[] { 0.0, 20, 250e6 }, new[] { 0.01, 20, 280e6 } });

            GraphGeneratorRegistry registry;
            ChartXY chart = Chart(Load(material, table), out registry);

            Assert.Equal(new[] { new[] { 0.0, 250e6 }, new[] { 0.01, 280e6 }, new[] { 0.02, 300e6 } }, Points(chart, 0));
        }

        [Fact]
        public void SelectingATableRowShowsItsChartAndSelectingEmptySpaceClearsIt()
        {
            IMaterial material = new MaterialClass();
            IVariableTable table = AddTable(material, "Density", "", "", new[] { "Temperature[C]", "Density[kg m^-3]" }, 1, new[] { new[] { 20.0, 7850 } });
            DataReference reference = Load(material, table);
            GraphGeneratorRegistry registry;
            Chart(reference, out registry);
            SourceKey key = GraphingManager.Instance.GetSourceKeysForSourceData(Session.Current.CommandManager.RootContext, reference, false).First();

            Workspace workspace = new Workspace();
            ChartView charts = new ChartView { Workspace = workspace };
            PropertyView properties = new PropertyView { Workspace = workspace, TableModel = new TabularDataFilterTableModel() };
            GraphingController controller = new GraphingController(charts);
            // The selection tag names the table's parent relation, the table data and its source
            // key. The Replace event then hands that selection to the controller.
            properties.Selected.Add(new SelectionTag(Addin.GetParentRelation(reference), reference, SelectionTag.ESelectionType.MaterialPropertyData) { SourceKey = key });
            controller.InternalEvents(new UISelectionEvent(properties, UISelectionChange.Replace));

            // The chart view shows the registry's chart at scene (0, 0) and nothing at (0, 1), so
            // one selected table gives one chart.
            Assert.Equal(registry.Chart, charts.Model.Scene(Session.Current.CommandManager.RootContext, 0, 0));
            Assert.Null(charts.Model.Scene(Session.Current.CommandManager.RootContext, 0, 1));

            properties.Selected.Clear();
            // Clearing the selection and sending a Clear event must leave the chart view without a
            // model.
            controller.InternalEvents(new UISelectionEvent(properties, UISelectionChange.Clear));
            Assert.Null(charts.Model);
        }

        [Fact]
        public void GeneratorIsChosenByTheQualifierOptionItsPropertyHoldsAndOtherwiseByTheFirstOption()
        {
            // The factory looks for generators in the assembly that holds the AUTODYN chart
            // plug-in.
            GraphDataFactory factory = new GraphDataFactory(typeof(Melmedex.EngineeringData.AUTODYNGraphGenerator.AutoDynChartPlugin).Assembly);
            // This qualifier option string names None among the options First-Order and None. The
            // second key passes an empty string and must get the first-order generator.
            string none = "Strain Rate Correction::None::First-Order,,None";
            Assert.IsType<Melmedex.EngineeringData.AUTODYNGraphGenerator.JohnsonCookNoneGraphObject>(
                factory.CreateGraphData(new MaterialPropertyKey("Johnson Cook Strength", "", "", none)));
            Assert.IsType<Melmedex.EngineeringData.AUTODYNGraphGenerator.JohnsonCookFirstOrderGraphObject>(
                factory.CreateGraphData(new MaterialPropertyKey("Johnson Cook Strength", "", "", "")));
            // HasGenerator is false for a key that no generator in the assembly handles.
            Assert.False(factory.HasGenerator(new MaterialPropertyKey("Compaction EOS", "Tabulated", "", "")));
        }

        [Fact]
        public void PropertiesWhoseChartsAreComputedFromAChangedPropertyAreItsDependents()
        {
            Setup.StartEngineeringData();
            var dependents = GraphingManager.Instance.GetDependentProperties(new MaterialPropertyKey("Molecular Weight", "", "", ""));
            // Each key is compared as "TypeName:DefinitionMethod", so the only dependent must be
            // the Ideal Gas definition of Density.
            Assert.Equal(new[] { "Density:Ideal Gas" }, dependents.Select(k => k.TypeName + ":" + k.DefinitionMethod));
        }

        [Fact]
        public void CurvesAreRecomputedOverTheRangeTheUserSetsOnTheXAxis()
        {
            IMaterial material = new MaterialClass();
            // firstDependent 0 makes all three parameters dependent, and no primary independent is
            // set.
            IVariableTable shock = AddTable(material, "Shock EOS", "Linear", "", new[] { "Parameter C1[m s^-1]", "Parameter S1", "Parameter Quadratic S2[s m^-1]" }, 0,
                new[] { new[] { 4569.0, 1.49, 0 } });
            DataReference reference = Load(material, shock);
            GraphGeneratorRegistry registry;
            ChartXY chart = Chart(reference, out registry);
            AxisContinuous x = Session.Current.Project.Bind<AxisContinuous>(chart.XAxis);
            x.AutoScale = false;
            x.RangeMin = 1000;
            x.RangeMax = 2000;

            registry.CheckAndSetUserRanges(Session.Current.CommandManager.RootContext, chart);
            CreateGraphCommand.DoCreateGraph(Session.Current.CommandManager.RootContext, GraphingManager.Instance.GetSourceKeysForSourceData(Session.Current.CommandManager.RootContext, reference, false).First());

            var points = Points(chart, 0);
            Assert.Equal(1000, points[0][0], 9);
            // With the first point at 1000 and point 99 at 1990, evenly spaced points step by
            // (1990 - 1000) / 99 = 10 over the range the user set.
            Assert.Equal(1990, points[99][0], 9);
        }
    }
}
