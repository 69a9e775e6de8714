/*
 * Tests turn flat string arrays into datum lists keyed by name, where each value is a number with
 * an optional unit in brackets. The first test reads the parameter table as name, unit and value
 * triples beside a flat column table. It checks that the keys lose their spaces, apostrophes and
 * braces. The second test parses point decimals under a German culture and then restores the
 * caller's culture. The third test has an "Alternating Stress" definition add a zero "MeanStress"
 * datum for each "Cycles" datum.
 */
using System.Collections.Generic;
using System.Globalization;
using Melmedex.EngineeringData.Core;
using Xunit;

namespace Melmedex.Tests.P032
{
    /// <summary>The HDF5 reader's turning of parameter and variable tables into datums.</summary>
    public class Hdf5ExpressionTests
    {
        [Fact]
        public void ConstantsAndTableColumnsBecomeDatumLists()
        {
            // parameter_table rows: name, unit, value; an empty value marks a column of table_0.
            string[] parameters =
            {
                "Young's Modulus", "Pa", "2e11 [Pa]",
                "{Temperature}", "C", "",
                "Poisson's Ratio", "", ""
            };
            // table_0 is read row by row, with Temperature then Poisson's Ratio in each row, so
            // two rows give 20 and 100 for the first column and 0.3 and 0.31 for the second.
            string[] table = { "20 [C]", "0.3", "100 [C]", "0.31" };

            Dictionary<string, List<DatumClass>> result =
                Hdf5Helper.GetHdf5PropertyParameterExpression(new Dictionary<string, List<DatumClass>>(), parameters, table);

            // A constant parameter becomes a one-element list whose value and unit come from its
            // "2e11 [Pa]" text.
            DatumClass modulus = result["YoungsModulus"][0];
            Assert.Equal(2e11, modulus.Value);
            Assert.Equal("Pa", modulus.Unit);
            Assert.Equal(new[] { 20.0, 100.0 }, result["Temperature"].ConvertAll(d => d.Value));
            Assert.Equal("C", result["Temperature"][1].Unit);
            Assert.Equal(new[] { 0.3, 0.31 }, result["PoissonsRatio"].ConvertAll(d => d.Value));
        }

        [Fact]
        public void PointDecimalIsReadTheSameOnACommaDecimalLocale()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // de-DE writes decimals with a comma, so these asserts pass only if parsing
                // ignores the current culture.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(7.85, Hdf5Helper.ParseValueExpression("7.85 [g cm^-3]").Value);
                Assert.Equal(0.3, Hdf5Helper.ParseValueExpression("0.3").Value);
            }
            finally
            {
                // Restoring in finally keeps a failed assert from leaving the thread's culture
                // changed for later tests.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AlternatingStressGainsZeroMeanStressForEachCycle()
        {
            var variables = new Dictionary<string, List<DatumClass>>
            {
                { "Cycles", new List<DatumClass> { new DatumClass(10, ""), new DatumClass(1000, "") } }
            };
            Assert.Equal("Mean Stress", Hdf5Helper.ResolveDefinition("Alternating Stress", "Other"));
            Dictionary<string, List<DatumClass>> result = Hdf5Helper.ResolveVariables(variables, "Alternating Stress");
            // Two cycle datums give two mean-stress datums, and the second one is 0.
            Assert.Equal(2, result["MeanStress"].Count);
            Assert.Equal(0, result["MeanStress"][1].Value);
        }
    }
}
