/*
 * Adds three field-variable qualifiers to isotropic and orthotropic Elasticity data of a material.
 * MigrateMaterial finds the Elasticity property, walks its data entries, and passes each matching
 * entry to SetFieldVariableQualifiers. That method adds each of the three named qualifiers the
 * entry lacks, gives it the options No and Yes, and turns on only Temperature.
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
    /// Marks this class as the IMigrate step for version 16.0.0.267.
    /// </summary>
    [ImportMigrater("16.0.0.267")]
    public class Migrater16_0_0_267 : IMigrate
    {
        #region Public Constants
        public const string FIELD_VARIABLE_Temperature = "Field Variable Temperature";
        public const string FIELD_VARIABLE_Shear_Angle = "Field Variable _FVShearAngle";
        public const string FIELD_VARIABLE_Degradation_Factor = "Field Variable _FVDegradationFactor";
        #endregion

        #region IMigrate Members
        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            if (material == null)
                return;

            // The as cast yields null both when the material has no Elasticity property and when
            // the property is not a MaterialPropertyClass, and in either case the method returns
            // below.
            MaterialPropertyClass elasticity = material.GetPropertyByType("Elasticity") as MaterialPropertyClass;

            if (elasticity == null)
                return;

            foreach (IMaterialPropertyData matPropData in elasticity.MaterialPropertyDatas)
            {
                if (matPropData == null)
                    continue;

                // Behavior is matched by exact string, so entries with any other behavior, such as
                // anisotropic data, are left unchanged.
                if (matPropData.Behavior == "Isotropic" || matPropData.Behavior == "Orthotropic")
                    SetFieldVariableQualifiers(matPropData);
            }
        }
        #endregion

        #region Private Static Functions
        private static void SetFieldVariableQualifiers(IMaterialPropertyData matPropData)
        {
            List<string> fieldVariableNames = new List<string>();
            fieldVariableNames.Add(FIELD_VARIABLE_Temperature);
            fieldVariableNames.Add(FIELD_VARIABLE_Shear_Angle);
            fieldVariableNames.Add(FIELD_VARIABLE_Degradation_Factor);

            foreach (string fieldVariableName in fieldVariableNames)
            {
                // A qualifier that already exists under this name is left untouched, so it keeps
                // its value and a second run adds nothing.
                IQualifier q = matPropData.GetQualifierByName(fieldVariableName);
                if (q == null)
                {
                    // AddNew appends a blank qualifier to the entry's collection, which is then
                    // named and given its options here.
                    QualifierClass currQualifier = matPropData.QualifierColl.AddNew() as QualifierClass;
                    currQualifier.Name = fieldVariableName;
                    currQualifier.QualificationOptions.Add("No");
                    currQualifier.QualificationOptions.Add("Yes");

                    // Only Temperature starts enabled: it gets Yes, while the shear-angle and
                    // degradation-factor qualifiers get No.
                    currQualifier.Qualification = (fieldVariableName == FIELD_VARIABLE_Temperature) ? "Yes" : "No";
                }
            }
        }
        #endregion
    }
}
