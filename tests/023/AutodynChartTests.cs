/*
 * Charts material model constants through the chart helpers of the graph generation tests and
 * checks chosen points of the resulting series against the model formulas worked by hand. Each
 * test builds a new material holding a single-row table of constants. Some tests also add the
 * modulus or density tables that sit beside it. Each then loads the table, charts it and reads a
 * series as (x, y) pairs by index.
 */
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
        /// <summary>
        /// Builds a one-row table on a new material, pairing column names with values by position,
        /// sets the optional qualifier and returns the chart. The generator registry from charting
        /// is not used.
        /// </summary>
        private static ChartXY Chart(string type, string definition, string[] columns, double[] values, string qualifier = null, string option = null)
        {
            IMaterial material = new MaterialClass();
            IVariableTable table = Charts.AddTable(material, type, definition, "", columns, 0, new[] { values });
            // With no qualifier name the table gets no qualifier at all, and option is ignored.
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
            // Point 10 lies at 10 * 120 = 1200 m/s, where the speed is 4569 + 1.49 * 1200 = 6357
            // m/s. S2 is 0, so no quadratic term adds to it.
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
            // 0.05^0.36 is about 0.3401, so the expected stress is about 350e6 + 93.5e6 = 443.5e6
            // Pa, compared to three decimals.
            Assert.Equal(350e6 + 275e6 * System.Math.Pow(0.05, 0.36), points[50][1], 3);
        }

        [Fact]
        public void JohnsonCookCurvesReachTheEndOfTheStrainRange()
        {
            ChartXY chart = Chart("Johnson Cook Strength", "", new[] { "Initial Yield Stress[Pa]", "Hardening Constant[Pa]", "Hardening Exponent",
                "Strain Rate Constant", "Melting Temperature[K]", "Reference Strain Rate (/sec)[s^-1]", "Thermal Softening Exponent" },
                new[] { 350e6, 275e6, 0.36, 0.022, 1793, 1, 1 }, "Strain Rate Correction", "First-Order");

            // The default strain range is 0 to 0.1: its last point is 0.1.
            Assert.Equal(0.1, Charts.Points(chart, 0).Last()[0], 9);
        }

        [Fact]
        public void SegmentedJohnsonHolmquistFractureStrengthGrowsWithPressureByEFMAX()
        {
            IMaterial material = new MaterialClass();
            // The bulk and shear modulus tables sit on the same material as the strength table,
            // but only the strength table is passed to the loader.
            Charts.AddTable(material, "Bulk Modulus", "", "", new[] { "Bulk Modulus[Pa]" }, 0, new[] { new[] { 2.2e11 } });
            Charts.AddTable(material, "Shear Modulus", "", "", new[] { "Shear Modulus[Pa]" }, 0, new[] { new[] { 1.5e11 } });
            IVariableTable jh = Charts.AddTable(material, "Johnson-Holmquist Strength", "Segmented", "", new[] { "Hugoniot Elastic Limit HEL[Pa]",
                "Intact Strength Constant S1[Pa]", "Intact Strength Constant P1[Pa]", "Intact Strength Constant S2[Pa]", "Intact Stregnth Constant P2[Pa]",
                "Strain Rate Constant C", "Maximum Fracture Strength Ratio SFMAX", "Failed Strength Constant \u03B1", "Damage Constant EFMAX D1",
                "Damage Constant P3 D2", "Hydrodynamic Tensile Limit T[Pa]", "Bulking Constant \u03B2" },
                0, new[] { new[] { 5.9e9, 1e9, 1e9, 2e9, 2e9, 0.007, 0.2, 0.4, 0.5, 1, 1e8, 1 } });
            GraphGeneratorRegistry registry;
            ChartXY chart = Charts.Chart(Charts.Load(material, jh), out registry);

            // Fracture strength is EFMAX p, at least 0 and at most SFMAX HEL: 0.5 * 400 at the last pressure, 400.
            var fracture = Charts.Points(chart, 0);
            // 0.5 * 400 = 200 stays below the cap, so the last point still lies on the rising
            // line.
            Assert.Equal(new[] { 400.0, 200 }, fracture.Last());
        }

        [Fact]
        public void SteinbergGuinanMeltCurvesAreAtAQuarterHalfAndThreeQuartersOfTheMeltingTemperature()
        {
            IMaterial material = new MaterialClass();
            // The expected values use G'T / G = -2.4e7 / 8e10 = -3e-4 per kelvin, so this table
            // must hold 8e10.
            Charts.AddTable(material, "Shear Modulus", "", "", new[] { "Shear Modulus[Pa]" }, 0, new[] { new[] { 8e10 } });
            IVariableTable sg = Charts.AddTable(material, "Steinberg Guinan Strength", "", "", new[] { "Initial Yield Stress Y[Pa]",
                "Maximum Yield Stress Ymax[Pa]", "Hardening Constant B", "Hardening Exponent n", "Derivative dG/dP G'P",
                "Derivative dG/dT G'T[Pa K^-1]", "Derivative dY/dP Y'P", "Melting Temperature Tmelt[K]" },
                0, new[] { new[] { 4e8, 6.4e8, 36, 0.45, 1.8, -2.4e7, 0, 1800 } });
            GraphGeneratorRegistry registry;
            ChartXY chart = Charts.Chart(Charts.Load(material, sg), out registry);

            // At zero strain Y = Y0 (1 + G'T / G (T - 300)), T = 0.25, 0.5, 0.75 Tmelt = 450, 900, 1350 K.
            Assert.Equal(4e8 * (1 - 3e-4 * 150), Charts.Points(chart, 1)[0][1], 0);
            Assert.Equal(4e8 * (1 - 3e-4 * 600), Charts.Points(chart, 2)[0][1], 0);
            Assert.Equal(4e8 * (1 - 3e-4 * 1050), Charts.Points(chart, 3)[0][1], 0);
        }

        [Fact]
        public void JWLPressureTermsAndTheirTotalFollowTheRelativeVolume()
        {
            IMaterial material = new MaterialClass();
            // The density 1630 is the reference density in P3, and it turns the chart's x into a
            // relative volume.
            Charts.AddTable(material, "Density", "", "", new[] { "Density[kg m^-3]" }, 0, new[] { new[] { 1630.0 } });
            IVariableTable jwl = Charts.AddTable(material, "Explosive JWL", "", "", new[] { "Parameter A[Pa]", "Parameter B[Pa]", "Parameter R1",
                "Parameter R2", "Parameter W", "C-J Energy / unit mass[J kg^-1]" }, 0, new[] { new[] { 3.7377e11, 3.7471e9, 4.15, 0.9, 0.35, 3.681e6 } });
            GraphGeneratorRegistry registry;
            ChartXY chart = Charts.Chart(Charts.Load(material, jwl), out registry);

            // At twice the unreacted specific volume (V = 2): P1 = A (1 - W / 2 R1) e^(-2 R1), P3 = W rho0 e / 2.
            var p1 = Charts.Points(chart, 0);
            // x times 1630 is taken as the relative volume. The first row within 0.05 of 2 is
            // picked, and the formulas below use that row's own V rather than exactly 2.
            var row = p1.Select((p, i) => i).First(i => System.Math.Abs(p1[i][0] * 1630 - 2) < 0.05);
            double V = p1[row][0] * 1630;
            // At V = 2 this is about 3.7377e11 * 0.958 * e^-8.3, near 8.9e7 Pa. P3 there is 0.35 *
            // 1630 * 3.681e6 / 2 = 1.05e9 Pa.
            Assert.Equal(3.7377e11 * (1 - 0.35 / (4.15 * V)) * System.Math.Exp(-4.15 * V), p1[row][1], 0);
            Assert.Equal(0.35 * 1630 * 3.681e6 / V, Charts.Points(chart, 2)[row][1], 0);
            // Series 3 must equal the sum of series 0 to 2 at the same row, so all four series
            // must share their x values row by row.
            Assert.Equal(p1[row][1] + Charts.Points(chart, 1)[row][1] + Charts.Points(chart, 2)[row][1], Charts.Points(chart, 3)[row][1], 0);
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
