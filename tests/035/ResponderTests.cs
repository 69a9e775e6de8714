/*
 * Tests build a Prony table on a material, register it with an Engineering Data session, and
 * change its "Number of Terms" qualifier through the command and controller path the add-in uses.
 * The table must grow or shrink to the new count. New rows repeat the temperature, continue the
 * index and leave the moduli undefined, while a count of 101 leaves the table unchanged. The
 * shared xUnit collection keeps these tests from running in parallel with other tests that use the
 * session.
 */
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Framework;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataResponder;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData.Commands;
using Xunit;
using Setup = Melmedex.Tests.P042.ValidationTests;

namespace Melmedex.Tests.P035
{
    /// <summary>
    /// Responders of 035, loaded by 028 from beside its assembly, reshaping a table when one of its
    /// qualifiers is set, as the GUI add-in hands each SetTabularDataQualifier on to the controller.
    /// </summary>
    [Collection("EngineeringData session")]
    public class ResponderTests
    {
        /// <summary>
        /// The table gets as many rows as there are terms, each with temperature 20 C, a one-based
        /// index and modulus 0.1. The data reference is returned for the commands.
        /// </summary>
        private static IVariableTable Prony(int terms, out DataReference reference)
        {
            IMaterial material = new MaterialClass();
            material.DisplayName = "Rubber";
            IVariableTable table = Setup.AddTable(material, "Prony");
            Setup.AddQualifier(table.QualifierColl, "Number of Terms", terms.ToString());
            IDataVariable temperature = table.Variables.AddNew("Temperature", false, "Temperature");
            temperature.Unit = "C";
            IDataVariable index = table.Variables.AddNew("Index i", false);
            index.Unit = "";
            IDataVariable moduli = table.Variables.AddNew("Relative Moduli", true);
            moduli.Unit = "";
            // Index i is the primary independent, and the first test checks that its MinEntries
            // follows the term count.
            table.SetPrimaryIndependent("Index i");
            table.AddRows((uint)terms);
            for (uint row = 0; row < terms; row++)
            {
                temperature.SetDatum(row, 20, "C");
                // row + 1 makes the index one-based, so row 0 holds 1.
                index.SetDatum(row, row + 1, "");
                moduli.SetDatum(row, 0.1, "");
            }
            // The material is wrapped in a data object for the started session before a data
            // reference is asked for its table.
            new MaterialDataObject(material, Setup.StartEngineeringData());
            reference = Addin.GetPropertyDataDataReference(table);
            return table;
        }

        private static void SetQualifier(DataReference table, string name, string value)
        {
            IFullContext context = Session.Current.CommandManager.RootContext;
            // The command sets the qualifier value, and the controller call after it hands the
            // change on for the table to be reshaped, as the add-in does.
            SetTabularDataQualifier.InvokeAndWait(context, table, null, null, null, null, name, value);
            DataResponseController.ExecutePropertyData(context, table, false);
        }

        [Fact]
        public void PronyTableGrowsToTheNumberOfTerms()
        {
            DataReference reference;
            IVariableTable table = Prony(2, out reference);
            SetQualifier(reference, "Number of Terms", "3");

            Assert.Equal(3, table.RowsCount);
            Assert.Equal(20, table.GetVariableByType("Temperature").GetDatum(2).Value);
            // Row 2 is the new third row, so the index continues to 3.
            Assert.Equal(3, table.GetVariableByType("Index i").GetDatum(2).Value);
            // The dependent column gets no value in an added row.
            Assert.True(Util.IsUndefinedValue(table.GetVariableByType("Relative Moduli").GetDatum(2).Value));
            Assert.Equal(3, table.PrimaryIndependent.MinEntries);
        }

        [Fact]
        public void PronyTableShrinksToTheNumberOfTermsAndIgnoresACountOutOfRange()
        {
            DataReference reference;
            IVariableTable table = Prony(4, out reference);
            SetQualifier(reference, "Number of Terms", "2");
            Assert.Equal(2, table.RowsCount);
            Assert.Equal(2, table.GetVariableByType("Index i").GetDatum(1).Value);

            // 101 is out of range, so the row count stays at the 2 left by the previous shrink.
            SetQualifier(reference, "Number of Terms", "101");
            Assert.Equal(2, table.RowsCount);
        }
    }
}
