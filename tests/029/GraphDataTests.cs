/*
 * Checks the curves that graph data classes compute from a material's property values. Each test
 * builds an unsaved MaterialClass and adds tables with GraphGenerationTests.AddTable. Load puts
 * the material in an Engineering Data container, Chart makes the chart of the table's first source
 * key, and Points reads a curve back. Expected values are worked out from each property's formula
 * and compared to a given number of decimal places.
 */
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.Graphics.Data;
using Xunit;
using static Melmedex.EngineeringData.Commands.Addin.Graphing;
using Charts = Melmedex.Tests.P030.GraphGenerationTests;

namespace Melmedex.Tests.P029
{
    /// <summary>Curves the graph data classes compute from a material's properties, charted through the chart plug-in.</summary>
    [Collection("EngineeringData session")]
    public class GraphDataTests
    {
        /// <summary>
        /// Elasticity at 20 C with E = 200e9 Pa and Poisson's ratio 0.3. Temperature is the primary
        /// independent. The hardening tests need E to place the yield strain.
        /// </summary>
        private static IMaterial Steel()
        {
            IMaterial material = new MaterialClass();
            material.DisplayName = "Steel";
            Charts.AddTable(material, "Elasticity", "", "Isotropic", new[] { "Temperature[C]", "Young's Modulus[Pa]", "Poisson's Ratio" }, 1,
                new[] { new[] { 20.0, 200e9, 0.3 } });
            return material;
        }

        [Fact]
        public void BilinearHardeningRisesWithTheTangentModulusFromTheYieldPointToFiveTimesItsStrain()
        {
            IMaterial material = Steel();
            IVariableTable hardening = Charts.AddTable(material, "Isotropic Hardening", "Bilinear", "", new[] { "Temperature[C]", "Yield Strength[Pa]", "Tangent Modulus[Pa]" }, 1,
                new[] { new[] { 20.0, 250e6, 2e9 } });

            GraphGeneratorRegistry registry;
            ChartXY chart = Charts.Chart(Charts.Load(material, hardening), out registry);

            // Yield at 250e6 / 200e9 = 1.25e-3; the curve ends at 5 x 1.25e-3 with 250e6 + 2e9 x 5e-3.
            var points = Charts.Points(chart, 0);
            // The bilinear curve has three points: the origin, the yield point and the end point.
            // The third argument of Assert.Equal rounds both values to that many decimal places.
            Assert.Equal(new[] { 0.0, 0.0 }, points[0]);
            Assert.Equal(1.25e-3, points[1][0], 12);
            Assert.Equal(250e6, points[1][1], 3);
            Assert.Equal(6.25e-3, points[2][0], 12);
            Assert.Equal(260e6, points[2][1], 3);
        }

        [Fact]
        public void BilinearHardeningEndsAtTheStrainTheUserSetsOnTheXAxis()
        {
            IMaterial material = Steel();
            IVariableTable hardening = Charts.AddTable(material, "Isotropic Hardening", "Bilinear", "", new[] { "Temperature[C]", "Yield Strength[Pa]", "Tangent Modulus[Pa]" }, 1,
                new[] { new[] { 20.0, 250e6, 2e9 } });
            DataReference reference = Charts.Load(material, hardening);
            GraphGeneratorRegistry registry;
            ChartXY chart = Charts.Chart(reference, out registry);
            var context = Melmedex.Core.Framework.Session.Current.CommandManager.RootContext;
            AxisContinuous x = context.Project.Bind<AxisContinuous>(chart.XAxis);
            // AutoScale is turned off so the chart keeps the range set here.
            x.AutoScale = false;
            x.RangeMin = 0;
            x.RangeMax = 2e-3;

            // The user range is recorded before the chart is made again from the source key, so
            // the rebuilt curve uses 0 to 2e-3.
            registry.CheckAndSetUserRanges(context, chart);
            CreateGraphCommand.DoCreateGraph(context, System.Linq.Enumerable.First(GraphingManager.Instance.GetSourceKeysForSourceData(context, reference, false)));

            // The curve stops at the user's 2e-3 instead of five times the yield strain: 250e6 + 2e9 x (2e-3 - 1.25e-3).
            var points = Charts.Points(chart, 0);
            Assert.Equal(2e-3, points[points.Count - 1][0], 12);
            // 2e-3 - 1.25e-3 = 0.75e-3, and 2e9 x 0.75e-3 = 1.5e6, so the stress is 250e6 + 1.5e6
            // = 251.5e6.
            Assert.Equal(251.5e6, points[points.Count - 1][1], 3);
        }

        [Fact]
        public void LinearSNCurveRunsFromOneCycleToTenToTheTenOnLogAxes()
        {
            IMaterial material = new MaterialClass();
            // A = 1e12 and m = 3 at 20 C.
            IVariableTable sn = Charts.AddTable(material, "S-N Curve", "Linear", "", new[] { "Temperature[C]", "Fatigue Strength Coefficient, A", "Fatigue Strength Exponent, m" }, 1,
                new[] { new[] { 20.0, 1e12, 3 } });

            GraphGeneratorRegistry registry;
            ChartXY chart = Charts.Chart(Charts.Load(material, sn), out registry);

            // N = A / S^m: S = A^(1/m) = 1e4 at one cycle, (1e12 / 1e10)^(1/3) at 1e10 cycles.
            var points = Charts.Points(chart, 0);
            Assert.Equal(1, points[0][0]);
            Assert.Equal(1e4, points[0][1], 6);
            Assert.Equal(1e10, points[1][0]);
            // 1e12 / 1e10 = 100, and its cube root is about 4.64. The cycle counts above are
            // compared exactly.
            Assert.Equal(System.Math.Pow(100, 1.0 / 3), points[1][1], 9);
            var project = Melmedex.Core.Framework.Session.Current.Project;
            Assert.True(project.Bind<AxisContinuous>(chart.XAxis).Logarithmic && project.Bind<AxisContinuous>(chart.YAxis).Logarithmic);
        }

        [Fact]
        public void BHCurveStartsAtTheOriginWhereItsDataDoesNot()
        {
            IMaterial material = new MaterialClass();
            // The data starts at H = 100 A/m, so the expected origin point comes from the chart,
            // not from the table.
            IVariableTable bh = Charts.AddTable(material, "B-H Curve", "", "", new[] { "Magnetic Field Intensity[A m^-1]", "Magnetic Flux Density[T]" }, 1,
                new[] { new[] { 100.0, 0.5 }, new[] { 200.0, 0.8 } });

            GraphGeneratorRegistry registry;
            ChartXY chart = Charts.Chart(Charts.Load(material, bh), out registry);

            Assert.Equal(new[] { new[] { 0.0, 0 }, new[] { 100.0, 0.5 }, new[] { 200.0, 0.8 } }, Charts.Points(chart, 0));
        }

        [Fact]
        public void MooneyRivlinCurvesAreTheNominalStressesOfItsStrainEnergyUnderUniaxialBiaxialAndPlanarStretch()
        {
            IMaterial material = new MaterialClass();
            IVariableTable mr = Charts.AddTable(material, "Mooney-Rivlin", "2 Parameter", "", new[] { "Temperature[C]", "Material Constant C10[Pa]",
                "Material Constant C01[Pa]", "Incompressibility Parameter D1[Pa^-1]" }, 1, new[] { new[] { 22.0, 1e6, 2e5, 0 } });
            // Register is skipped when a "MELMEDEX"/"hyper" curve fit is already present in the
            // shared manager.
            if (CurveFitManager.Instance.GetCurveFit("MELMEDEX", "hyper") == null)
                CurveFitManager.Instance.Register(new CurveFitRegistry("MELMEDEX", "hyper", new Melmedex.EngineeringData.WelreTor.MelvirenCurveFitImpl()));

            GraphGeneratorRegistry registry;
            ChartXY chart = Charts.Chart(Charts.Load(material, mr), out registry);

            // Stretch l = 1.01: uniaxial 2(l - l^-2)(C10 + C01/l), equibiaxial 2(l - l^-5)(C10 + l^2 C01), planar 2(l - l^-3)(C10 + C01).
            double l = 1.01, c10 = 1e6, c01 = 2e5;
            double[] expected = { 2 * (l - 1 / (l * l)) * (c10 + c01 / l), 2 * (l - System.Math.Pow(l, -5)) * (c10 + l * l * c01), 2 * (l - System.Math.Pow(l, -3)) * (c10 + c01) };
            for (int curve = 0; curve < 3; curve++)
            {
                // Curves 0, 1 and 2 are uniaxial, equibiaxial and planar, in the order of the
                // expected array. Point 1 sits at strain l - 1 = 0.01.
                double[] point = Charts.Points(chart, curve)[1];
                Assert.Equal(0.01, point[0], 12);
                Assert.Equal(expected[curve], point[1], 6);
            }
        }
    }
}
