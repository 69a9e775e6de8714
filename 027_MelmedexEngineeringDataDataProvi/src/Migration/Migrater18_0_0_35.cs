/*
 * Handles Elasticity, Stress Limits, Strain Limits and Puck Constants data that is not
 * anisotropic. For each such entry that has the field-variable-compatible qualifier, it sets the
 * qualifier to Temperature and adds Temperature to its options. The property type names, behavior
 * name and qualifier name all come from Constants. Entries without that qualifier are left as they
 * are.
 */
namespace Melmedex.EngineeringData.DataProvider.Migration
{
    using System.Collections.Generic;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.DataProvider.Attributes;
    using Melmedex.EngineeringData.DataProvider.Interfaces;
    using Melmedex.EngineeringData.Material;
    using Melviren.TabularData;

    /// <summary>
    /// Marks this class as the IMigrate step for version 18.0.0.35.
    /// </summary>
    [ImportMigrater("18.0.0.35")]
    class Migrater18_0_0_35 : IMigrate
    {
        #region IMigrate Members
        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            List<string> materialsPropNames = new List<string>() { Constants.MaterialPropertyTypes.Elasticity,
                                                                   Constants.MaterialPropertyTypes.StressLimits,
                                                                   Constants.MaterialPropertyTypes.StrainLimits,
                                                                   Constants.MaterialPropertyTypes.PuckConstants };
            foreach (string str in materialsPropNames)
            {
                MaterialPropertyClass mp = material.GetPropertyByType(str) as MaterialPropertyClass;

                // Skips property types the material does not have and moves on to the next one.
                if (mp == null)
                    continue;

                // Null entries are skipped, and anisotropic entries are filtered out next.
                foreach (IMaterialPropertyData matPropData in mp.MaterialPropertyDatas)
                {
                    if (matPropData == null)
                        continue;

                    // Skip if matPropData is Anisotropic
                    if (matPropData.Behavior == Constants.BehaviorType.Anisotropic)
                        continue;

                    // The qualifier is only updated and never created. The as cast also makes a
                    // qualifier of another class count as absent.
                    QualifierClass tempQ = matPropData.GetQualifierByName(Constants.FieldVariableCompatible) as QualifierClass;

                    if (tempQ != null)
                    {
                        // This sets the value first and then appends Temperature to whatever
                        // options the qualifier already holds.
                        tempQ.Qualification = Constants.Temperature;
                        tempQ.QualificationOptions.Add(Constants.Temperature);
                    }
                }
            }
        }
        #endregion
    }
}
