/*
 * Renames the text ln(Volumetric Strain) to Volumetric Strain in Crushable Foam data.
 * MigrateMaterial looks up the Crushable Foam property, then rewrites the TypeName of each data
 * entry and the TypeName of each variable in that entry. Null entries and null variables are
 * skipped.
 */
namespace Melmedex.EngineeringData.DataProvider.Migration
{
    using System.Collections.Generic;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.DataProvider.Attributes;
    using Melmedex.EngineeringData.DataProvider.Interfaces;
    using Melmedex.EngineeringData.Material;

    [ImportMigrater("16.0.0.358")]
    public class Migrater16_0_0_358 : IMigrate
    {
        #region Private Constants
        private const string VOLUMETRIC_STRAIN_NEW = "Volumetric Strain";
        /// <summary>
        /// The old text contains the new text as a substring, so after one replacement no old text
        /// is left and a second run changes nothing.
        /// </summary>
        private const string VOLUMETRIC_STRAIN_OLD = "ln(Volumetric Strain)";
        #endregion

        #region IMigrate Members
        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            if (material == null)
                return;

            List<string> materialsPropNames = new List<string>();
            // The list holds a single property type, Crushable Foam.
            materialsPropNames.Add("Crushable Foam");

            foreach (string str in materialsPropNames)
            {
                MaterialPropertyClass mp = material.GetPropertyByType(str) as MaterialPropertyClass;

                if (mp == null)
                    continue;

                foreach (IMaterialPropertyData matPropData in mp.MaterialPropertyDatas)
                {
                    if (matPropData == null)
                        continue;

                    // Replace rewrites each occurrence of the old text anywhere in TypeName, and a
                    // name that lacks it is returned unchanged.
                    matPropData.TypeName = matPropData.TypeName.Replace(VOLUMETRIC_STRAIN_OLD, VOLUMETRIC_STRAIN_NEW);

                    foreach (IDataVariable dataVariable in matPropData.Variables)
                    {
                        if (dataVariable == null)
                            continue;

                        // Variables follow the same substring rule as their entry, so the names of
                        // the entry and its variables stay consistent.
                        dataVariable.TypeName = dataVariable.TypeName.Replace(VOLUMETRIC_STRAIN_OLD, VOLUMETRIC_STRAIN_NEW);
                    }
                }
            }
        }
        #endregion
    }
}
