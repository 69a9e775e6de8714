/*
 * Adds the same three field-variable qualifiers to Stress Limits, Strain Limits and Puck Constants
 * data. MigrateMaterial looks up each of the three property types in turn, filters their data
 * entries, and passes each kept entry to SetFieldVariableQualifiers. Stress Limits and Strain
 * Limits entries must have Orthotropic behavior, while Puck Constants entries are taken whatever
 * their behavior. SetFieldVariableQualifiers adds only the qualifiers an entry lacks, each with
 * the options No and Yes, and sets Temperature to Yes.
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
    /// Marks this class as the IMigrate step for version 16.0.0.311.
    /// </summary>
    [ImportMigrater("16.0.0.311")]
    public class Migrater16_0_0_311 : IMigrate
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

            List<string> materialsPropNames = new List<string>();
            materialsPropNames.Add("Stress Limits");
            materialsPropNames.Add("Strain Limits");
            // Each name is handled on its own: a missing property is skipped and later names in the
            // list are still processed.
            materialsPropNames.Add("Puck Constants");


            foreach (string str in materialsPropNames)
            {
                // The as cast turns both a missing property and a property of another class into
                // null.
                MaterialPropertyClass mp = material.GetPropertyByType(str) as MaterialPropertyClass;

                // Continues rather than returns, so a material without Stress Limits still gets
                // Strain Limits and Puck Constants changes.
                if (mp == null)
                    continue;

                foreach (IMaterialPropertyData matPropData in mp.MaterialPropertyDatas)
                {
                    // Null entries in MaterialPropertyDatas are skipped rather than dereferenced.
                    if (matPropData == null)
                        continue;

                    // For Puck Constants, we don't need be orthotropic.
                    if (str != "Puck Constants" && matPropData.Behavior != "Orthotropic")
                        continue;

                    // Example: a Strain Limits entry with Behavior Isotropic never reaches this
                    // call, while a Puck Constants entry with Behavior Isotropic does.
                    SetFieldVariableQualifiers(matPropData);
                }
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
                // The lookup is by name on the entry, so a name that is already present keeps its
                // current Qualification and options.
                IQualifier q = matPropData.GetQualifierByName(fieldVariableName);
                if (q == null)
                {
                    // AddNew appends a blank qualifier, which the next lines name and fill.
                    QualifierClass currQualifier = matPropData.QualifierColl.AddNew() as QualifierClass;
                    currQualifier.Name = fieldVariableName;
                    currQualifier.QualificationOptions.Add("No");
                    currQualifier.QualificationOptions.Add("Yes");

                    // For an entry that had none of the three, the result is Temperature = Yes,
                    // _FVShearAngle = No and _FVDegradationFactor = No.
                    currQualifier.Qualification = (fieldVariableName == FIELD_VARIABLE_Temperature) ? "Yes" : "No";
                }
            }
        }
        #endregion
    }
}
