using System;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataProvider.Migration
{
    /// <summary>
    /// Class used to migrate version 18.2 RC 1 to version 18.2.0.34.
    /// </summary>
    [ImportMigrater("18.2.0.34")]
    internal class Migrater18_2_0_34 : IMigrate
    {
        /// <summary>
        ///   <para>
        ///   This method migrates a material being imported. For every Specific Heat property data found set
        ///   the Definition's Qualification to "Constant Pressure", unless it is "Constant Volume".
        ///   A missing Definition qualifier is added.
        ///   </para>
        /// </summary>
        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            // A null material is tolerated and leaves nothing changed; masterMaterial is not used
            // by this migration.
            if (material == null)
            {
                // Nothing to do
                return;
            }

            // Process Specific Heat properties...
            foreach (IMaterialProperty srcProp in material.MaterialProperties)
            {
                // Only properties whose type name matches exactly are touched; every other
                // property passes through unchanged.
                if (srcProp.TypeName != "Specific Heat")
                {
                    continue;
                }

                foreach (IMaterialPropertyData srcPropData in srcProp.MaterialPropertyDatas)
                {
                    var srcPropDataDefinitionQ = srcPropData.GetQualifierByName("Definition");
                    if ( srcPropDataDefinitionQ == null)
                    {
                        // A data without a Definition qualifier gets a fresh one, which the lines
                        // below name and fill in.
                        srcPropDataDefinitionQ = srcPropData.QualifierColl.AddNew();
                    }    

                    var q = srcPropDataDefinitionQ as QualifierClass;
                    // Constant Volume is the one value kept as it is; any other value, including a
                    // blank one, becomes Constant Pressure.
                    if (q.Qualification.Equals("Constant Volume")) continue;
                    q.Name = "Definition";
                    q.Qualification = "Constant Pressure";
                }
            }
        }
    }
}
