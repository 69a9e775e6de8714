/*
 * Tests check material rules on two steels. One is built in code with an isotropic Elasticity
 * table at 20 C, and the other is read from the P037 library text through the Disk provider.
 * Derived constants are compared with G = E/(2(1+ν)) and K = E/(3(1−2ν)), with a unit conversion
 * on request. A clone must compare equal until one of its values changes, and that change must not
 * reach the source. The last test checks the read-only rule for one debonding-mode variable.
 */
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Xunit;

namespace Melmedex.Tests.P036
{
    /// <summary>Rules of the material model: derived elastic constants, clone and compare.</summary>
    public class MaterialRuleTests
    {
        private static IMaterial ReadSteel()
        {
            // Each call writes the library to a new temp directory, so tests never share a file.
            string path = P037.MatMLLibraryTests.WriteTemp(P037.MatMLLibraryTests.Library, "Steel_Library.xml");
            return P037.MatMLLibraryTests.ReadThroughDiskProvider(path).GetByName("Test Steel");
        }

        private static IMaterial IsotropicSteel()
        {
            IMaterial steel = new MaterialClass();
            steel.DisplayName = "Steel";
            IMaterialProperty elasticity = steel.MaterialProperties.AddNew();
            elasticity.TypeName = "Elasticity";
            IVariableTable data = elasticity.MaterialPropertyDatas.AddNew();
            data.TypeName = "Elasticity";
            data.Behavior = "Isotropic";
            IDataVariable temperature = data.Variables.AddNew("Temperature", false, "Temperature");
            IDataVariable modulus = data.Variables.AddNew("Young's Modulus", true, "Stress");
            IDataVariable ratio = data.Variables.AddNew("Poisson's Ratio", true);
            // One row is enough because every lookup below is at 20 C.
            data.AddRows(1);
            temperature.SetDatum(0, 20, "C");
            modulus.SetDatum(0, 2e11, "Pa");
            ratio.SetDatum(0, 0.3, "");
            return steel;
        }

        [Fact]
        public void DerivesShearAndBulkModulusFromYoungsModulusAndPoissonsRatio()
        {
            IMaterial steel = IsotropicSteel();
            IDatum at20 = new DatumClass(20, "C");
            // With E = 2e11 Pa and ν = 0.3, G = 2e11/2.6 ≈ 7.69e10 Pa, and precision 0 compares
            // after rounding to whole units.
            Assert.Equal(2e11 / (2 * 1.3), steel.GetIsotropicLinearElasticDatum("Shear Modulus", "Pa", at20).Value, 0);
            // K = 2e11/(3·0.4) ≈ 1.67e11 Pa.
            Assert.Equal(2e11 / (3 * (1 - 2 * 0.3)), steel.GetIsotropicLinearElasticDatum("Bulk Modulus", "Pa", at20).Value, 0);
            // Asking for GPa converts 2e11 Pa to 200.
            Assert.Equal(200, steel.GetIsotropicLinearElasticDatum("Young's Modulus", "GPa", at20).Value, 6);
        }

        [Fact]
        public void CloneEqualsItsSourceUntilAValueChanges()
        {
            IMaterial steel = ReadSteel();
            IMaterial copy = new MaterialClass();
            copy.Clone(steel);
            Assert.True(copy.EqualsTo(steel));

            IVariableTable data = copy.GetPropertyByType("Elasticity").MaterialPropertyDatas.Get(0);
            data.GetVariableByType("Young's Modulus").SetDatum(0, 2.1e11, "Pa");
            Assert.False(copy.EqualsTo(steel));
            // The source still holds 2e11, so the edit made to the clone did not reach it.
            Assert.Equal(2e11, steel.GetPropertyByType("Elasticity").MaterialPropertyDatas.Get(0)
                .GetVariableByType("Young's Modulus").GetDatum(0).Value);
        }

        [Fact]
        public void TangentialSlipUnderNormalCompressionIsEditableInModeI()
        {
            Assert.False(Utility.IsCZMDebondingModeVariableRO("Tangential Slip Under Normal Compression", "Mode I"));
            // The same variable is read-only in Mode II.
            Assert.True(Utility.IsCZMDebondingModeVariableRO("Tangential Slip Under Normal Compression", "Mode II"));
        }
    }
}
