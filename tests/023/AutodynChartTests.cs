using System.Linq;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.Graphics.Data;
using Xunit;
using Charts = Melmedex.Tests.P030.GraphGenerationTests;
using Setup = Melmedex.Tests.P042.ValidationTests;

namespace Melmedex.Tests.P023
{
    /// <summary>AUTODYN model curves, charted through the AUTODYN chart plug-in.</summary>
    [Collection("EngineeringData session")]
    public class AutodynChartTests
    {
        private static ChartXY Chart(string type, string definition, string[] columns, double[] values, string qualifier = null, string option = null)
        {
            IMaterial material = new MaterialClass();
            IVariableTable table = Charts.AddTable(material, type, definition, "", columns, 0, new[] { values });
            if (qualifier != null) Setup.AddQualifier(table.QualifierColl, qualifier, option);
            GraphGeneratorRegistry registry;
            return Charts.Chart(Charts.Load(material, table), out registry);
        }

        [Fact]
        public void LinearShockEOSGivesShockVelocityLinearInParticleVelocity()
        {
            ChartXY chart = Chart("Shock EOS", "Linear", new[] { "Parameter C1[m s^-1]", "Parameter S1", "Parameter Quadratic S2[s m^-1]" }, new[] { 4569.0, 1.49, 0 });

            // Us = C1 + S1 Up, over 100 points 120 m/s apart.
            var points = Charts.Points(chart, 0);
            Assert.Equal(100, points.Count);
            Assert.Equal(new[] { 0.0, 4569 }, points[0]);
            Assert.Equal(1200, points[10][0], 9);
            Assert.Equal(4569 + 1.49 * 1200, points[10][1], 9);
        }

        [Fact]
        public void JohnsonCookYieldStressHardensWithThePowerOfPlasticStrain()
        {
            ChartXY chart = Chart("Johnson Cook Strength", "", new[] { "Initial Yield Stress[Pa]", "Hardening Constant[Pa]", "Hardening Exponent",
                "Strain Rate Constant", "Melting Temperature[K]", "Reference Strain Rate (/sec)[s^-1]", "Thermal Softening Exponent" },
                new[] { 350e6, 275e6, 0.36, 0.022, 1793, 1, 1 }, "Strain Rate Correction", "First-Order");

            // At the reference strain rate (1/s) the rate term vanishes: A + B eps^n, eps = 0.05 at the 51st point.
            var points = Charts.Points(chart, 0);
            Assert.Equal(0.05, points[50][0], 12);
            Assert.Equal(350e6 + 275e6 * System.Math.Pow(0.05, 0.36), points[50][1], 3);
        }

        [Fact]
        public void StochasticFailureFractionIsOneAtHalfProbability()
        {
            ChartXY chart = Chart("Stochastic Failure", "", new[] { "Stochastic Variance \u03B3", "Minimum Failure Fraction" }, new[] { 16.0, 0 },
                "Distribution Type", "Fixed Seed");

            // Mott: x = ln(gamma / sigma ln(1 / (1 - P))) / gamma with sigma = ln2 gamma / e^gamma, so x(0.5) = 1.
            var half = Charts.Points(chart, 0).Single(p => System.Math.Abs(p[1] - 0.5) < 1e-9);
            Assert.Equal(1, half[0], 9);
        }
    }
}
