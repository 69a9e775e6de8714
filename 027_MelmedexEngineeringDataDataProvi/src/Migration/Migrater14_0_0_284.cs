/*
 * Migrates a material to version 14.0.0.284. It renames variables in the two Shift Function data
 * tables picked by their William-Landel-Ferry and Tool-Narayanaswamy qualifiers, then always runs
 * a second pass that sets the Stress quantity on listed variables of two properties. Every step
 * skips quietly when a property, table or variable is missing, so a material without these
 * properties is left unchanged.
 */
using System;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.DataProvider.Migration
{
    [ImportMigrater("14.0.0.284")]
    public class Migrater14_0_0_284 : IMigrate
    {

        #region IMigrate Members

        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            IMaterialProperty sfProp = material.GetPropertyByType("Shift Function");
            if (sfProp != null)
            {
                // Both tables share the Shift Function type and are told apart by the qualifier
                // collection built here from the model name and an empty second value.
                IMaterialPropertyData wlfData = sfProp.GetMaterialPropertyDataByQualifier("Shift Function",
                     QualifierCollHelper.CreateQualifierColl("William-Landel-Ferry", string.Empty));
                if (wlfData != null)
                {
                    IMaterialVariable wlfVar = wlfData.GetMaterialVariableByType("Relative Temperature");
                    if (wlfVar != null)
                    {
                        wlfVar.TypeName = "Reference Temperature";
                    }
                }
                IMaterialPropertyData tnData = sfProp.GetMaterialPropertyDataByQualifier("Shift Function",
                    QualifierCollHelper.CreateQualifierColl("Tool-Narayanaswamy", string.Empty));

                if (tnData != null)
                {
                    IMaterialVariable tnVarRel = tnData.GetMaterialVariableByType("Relative Temperature");
                    if (tnVarRel != null)
                    {
                        tnVarRel.TypeName = "Reference Temperature";
                    }
                    IMaterialVariable tnVarRaN = tnData.GetMaterialVariableByType("TN Constant");
                    if (tnVarRaN != null)
                    {
                        tnVarRaN.TypeName = "Scaled Activation Energy";
                    }
                }
            }
            // Called outside the Shift Function check, so it runs for every material.
            MigrateSAMCEFProperties(material, masterMaterial);
        }

        #endregion

        /// <summary>
        /// Maps each property type to the variable names that need a stress quantity; names are
        /// matched exactly and case-sensitively by List.Contains, which is why both "Creep
        /// Parameter K" and "Creep Parameter k" are listed.
        /// </summary>
        private void MigrateSAMCEFProperties(IMaterial material, IMaterial masterMaterial)
        {
            var migratePropItems = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
            migratePropItems.Add("Plakin Special Hardening Law", new System.Collections.Generic.List<string>() { "Coefficient Q", "Coefficient C", "Little K" });
            migratePropItems.Add("Kinematic Hardening", new System.Collections.Generic.List<string>() { "Creep Parameter K", "Creep Parameter k", "Isotropic Hardening Coefficient Q", "Kinematic Hardening Coefficient ca1" });
            foreach (var migratePropItem in migratePropItems)
            {
                IMaterialProperty matProp = material.GetPropertyByType(migratePropItem.Key);
                if (matProp != null)
                {
                    // Every data table of the property is scanned, so each qualifier variant is
                    // updated.
                    foreach (IVariableTable vt in matProp.MaterialPropertyDatas)
                    {
                        foreach (IDataVariable dataVariable in vt.Variables)
                        {
                            if (migratePropItem.Value.Contains(dataVariable.TypeName))
                            {
                                // Only variables with no quantity or a Dimensionless one are
                                // changed; a variable already carrying another quantity is left as
                                // it is.
                                if (string.IsNullOrEmpty(dataVariable.QuantityType) || dataVariable.QuantityType == "Dimensionless")
                                {
                                    (dataVariable as Core.Variable).QuantityType = "Stress";

                                    foreach (IDatum datum in dataVariable.DatumColl)
                                    {
                                        // Datums that already have a unit keep it; empty ones get
                                        // Pa with their value unchanged, e.g. a unitless 200
                                        // becomes 200 Pa.
                                        if (string.IsNullOrEmpty(datum.Unit))
                                        {
                                            datum.SetValue(datum.Value, "Pa");
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
