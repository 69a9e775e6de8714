/*
 * Renames Reference Temperature to Zero-Thermal-Strain Reference Temperature in the Coefficient of
 * Thermal Expansion data of a material. It rewrites the TypeName of each data entry and of each
 * variable in that entry.
 */
namespace Melmedex.EngineeringData.DataProvider.Migration
{
    using System.Collections.Generic;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.DataProvider.Attributes;
    using Melmedex.EngineeringData.DataProvider.Interfaces;
    using Melmedex.EngineeringData.Material;

    /// <summary>
    /// Marks this class as the IMigrate step for version 17.0.0.71.
    /// </summary>
    [ImportMigrater("17.0.0.71")]
    public class Migrater17_0_0_50 : IMigrate
    {
        #region Private Constants
        private const string PROPERTY_NAME_OLD = "Reference Temperature";
        private const string PROPERTY_NAME_NEW = "Zero-Thermal-Strain Reference Temperature";
        private const string COEFFICIENT_OF_THERMAL_EXPANSION = "Coefficient of Thermal Expansion";
        #endregion

        #region IMigrate Members
        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            if (material == null)
                return;

            List<string> materialsPropNames = new List<string>();
            // The list holds a single property type, Coefficient of Thermal Expansion.
            materialsPropNames.Add(COEFFICIENT_OF_THERMAL_EXPANSION);

            foreach (string str in materialsPropNames)
            {
                var mp = material.GetPropertyByType(str);

                if (mp == null)
                    continue;

                foreach (IMaterialPropertyData matPropData in mp.MaterialPropertyDatas)
                {
                    if (matPropData == null)
                        continue;

                    // Replace rewrites each occurrence of the old text anywhere in TypeName.
                    // Example: Reference Temperature becomes Zero-Thermal-Strain Reference
                    // Temperature.
                    matPropData.TypeName = matPropData.TypeName.Replace(PROPERTY_NAME_OLD, PROPERTY_NAME_NEW);

                    foreach (IDataVariable dataVariable in matPropData.Variables)
                    {
                        // Variable names follow the same substring rule as their entry.
                        dataVariable.TypeName = dataVariable.TypeName.Replace(PROPERTY_NAME_OLD, PROPERTY_NAME_NEW);
                    }
                }
            }
        }
        #endregion
    }
}
