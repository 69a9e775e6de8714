using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Xunit;

namespace Melmedex.Tests.P025
{
    /// <summary>Rules of the tabular data model the readers and writers rest on: units, interpolation, change events.</summary>
    public class DataModelRuleTests
    {
        [Fact]
        public void DatumConvertsToUnitSystemAndConvertsDifferencesWithoutOffset()
        {
            DatumClass celsius = new DatumClass(20, "C");
            IDatum kelvin = celsius.GetConvertedDatum("SI", "Temperature");
            Assert.Equal(293.15, kelvin.Value, 6);
            Assert.Equal("K", kelvin.Unit);
            Assert.Equal(20, celsius.Value);

            // A step of 10 degC is a step of 18 degF: the offset of the scales cancels.
            IDatum step = new DatumClass(10, "C").GetConvertedOffsetDatum("F", "Temperature");
            Assert.Equal(18, step.Value, 6);
            // An undefined unit is copied as it is.
            Assert.Equal(5, new DatumClass(5, "[undefval]").GetConvertedDatum("SI", "Temperature").Value);
        }

        [Fact]
        public void DatumThatCannotBeConvertedKeepsItsOwnUnit()
        {
            // A pressure is no temperature: the value stays as it is, and so does its unit.
            IDatum datum = new DatumClass(5, "Pa").GetConvertedDatum("K", null);
            Assert.Equal(5, datum.Value);
            Assert.Equal("Pa", datum.Unit);
        }

        [Fact]
        public void DatumInACompoundUnitOfANonSIUnitSystemConvertsToSI()
        {
            // A Steinberg Guinan dG/dT as DS_SOLV_NMM writes it, and a CTE as DS_SOLV_BIN does (per degree F: no offset).
            IDatum dGdT = new DatumClass(-9.976, "MPa C^-1").GetConvertedDatum("DS_SOLV_MKS", "Stress Per Temperature");
            Assert.Equal(-9.976e6, dGdT.Value, 3);
            Assert.Equal("Pa K^-1", dGdT.Unit);
            Assert.Equal(1.7e-5, new DatumClass(1.7e-5 / 1.8, "F^-1").GetConvertedDatum("DS_SOLV_MKS", "InvTemp1").Value, 12);
        }

        private static IVariableTable ModulusOverTemperature()
        {
            IMaterialProperty property = new MaterialPropertyClass();
            IVariableTable table = property.MaterialPropertyDatas.AddNew();
            table.TypeName = "Elasticity";
            IDataVariable temperature = table.Variables.AddNew("Temperature", false, "Temperature");
            IDataVariable modulus = table.Variables.AddNew("Young's Modulus", true, "Stress");
            table.AddRows(2);
            temperature.SetDatum(0, 20, "C");
            temperature.SetDatum(1, 120, "C");
            modulus.SetDatum(0, 200, "GPa");
            modulus.SetDatum(1, 180, "GPa");
            return table;
        }

        [Fact]
        public void TableInterpolatesDependentAtPrimaryValue()
        {
            IVariableTable table = ModulusOverTemperature();
            IDatum middle = table.GetInterpolatedDatum(70, "C", "Young's Modulus", "GPa");
            Assert.Equal(190, middle.Value, 6);
            // The primary value is converted first: 343.15 K is 70 C.
            Assert.Equal(190, table.GetInterpolatedDatum(343.15, "K", "Young's Modulus", "GPa").Value, 6);
        }

        [Fact]
        public void RemoveRowRemovesTheRowOfTheGivenPrimaryValue()
        {
            IVariableTable table = ModulusOverTemperature();
            IDatumColl at120 = new DatumCollClass();
            at120.AddNew().SetValue(120, "C");
            table.RemoveRow(at120);
            Assert.Equal(1, table.RowsCount);
            Assert.Equal(20, table.GetVariableByType("Temperature").GetDatum(0, false).Value);
        }

        [Fact]
        public void BatchUpdateRaisesOneChangeAtItsEnd()
        {
            IVariableTable table = ModulusOverTemperature();
            EDBaseClass observed = (EDBaseClass)table;
            observed.WatchChildren = true;
            int changes = 0;
            observed.DataModified += (sender, args) => changes++;

            observed.BeginBatchUpdate();
            table.GetVariableByType("Young's Modulus").SetDatum(0, 210, "GPa");
            table.GetVariableByType("Young's Modulus").SetDatum(1, 190, "GPa");
            Assert.Equal(0, changes);
            observed.EndBatchUpdate();
            Assert.Equal(1, changes);
        }
    }
}
