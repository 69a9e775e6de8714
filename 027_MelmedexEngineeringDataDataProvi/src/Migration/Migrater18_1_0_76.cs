/*
 * Drops two qualifiers across every property of a material. It removes Quantized from the
 * Interpolation Options variable of each data entry and Resolution from any variable that has it.
 * This step walks all of the material's properties rather than a fixed list of property types.
 */
namespace Melmedex.EngineeringData.DataProvider.Migration
{
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.DataProvider.Attributes;
    using Melmedex.EngineeringData.DataProvider.Interfaces;
    using Melmedex.EngineeringData.Material;

    [ImportMigrater("18.1.0.76")]
    class Migrater18_1_0_76 : IMigrate
    {
        #region Private Constants
        private const string QUANTIZED_STR = "Quantized";
        private const string RESOLUTION_STR = "Resolution";
        private const string INTERPOLATION_OPTIONS_STR = "Interpolation Options";
        #endregion

        #region IMigrate Members
        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            if (material == null)
                return;

            foreach (IMaterialProperty matProp in material.MaterialProperties)
            {
                foreach (IMaterialPropertyData matPropData in matProp.MaterialPropertyDatas)
                {
                    // The as cast treats an Interpolation Options variable of another class as
                    // absent, so that variable keeps Quantized.
                    MaterialVariableClass var = matPropData.GetVariableByType(INTERPOLATION_OPTIONS_STR) as MaterialVariableClass;

                    if (var != null)
                    {
                        var.RemoveQualifier(QUANTIZED_STR);
                    }

                    // The foreach casts each variable to Variable. RemoveQualifier changes the
                    // variable's own qualifiers, not the Variables collection being looped over.
                    foreach (Variable mmatVar in matPropData.Variables)
                    {
                        // The lookup guards the removal, so variables without Resolution are
                        // skipped.
                        if (mmatVar.GetQualifierByName(RESOLUTION_STR) != null)
                        {
                            mmatVar.RemoveQualifier(RESOLUTION_STR);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
