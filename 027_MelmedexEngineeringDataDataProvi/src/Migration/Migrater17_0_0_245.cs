/*
 * Upgrades the data of the Strain Limits, Stress Limits, Puck Constants and Elasticity properties
 * that is not anisotropic, in two steps per entry. SetFieldVariableQualifiers strips the
 * AlgorithmType, Normalized, Quantized and Cached qualifiers from the entry. CreateFieldVariables
 * then turns each variable that carries the field-variable qualifier into a FieldVariableClass. It
 * gives that variable five qualifiers: default data, field units, resolution, upper limit and
 * lower limit. The default and units depend on the field-variable qualifier's value, and
 * resolution and both limits are set to Program Controlled.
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
    /// Marks this class as the IMigrate step for version 17.0.0.245.
    /// </summary>
    [ImportMigrater("17.0.0.245")]
    public class Migrater17_0_0_245 : IMigrate
    {
        public const string FIELD_VARIABLE_COMPATIBLE = "Field Variable Compatible";
        public const string FIELD_VARIABLE_DEFAULT_VALUES = "Field Variable Default Values";
        public const string SHEAR_ANGLE = "Shear Angle";
        public const string DEGRADATION_FACTOR = "Degradation Factor";
        public const string TEMPERATURE = "Temperature";
        public const string FIELD_VARIABLE_Temperature = "Field Variable Temperature";
        public const string FIELD_VARIABLE_Shear_Angle = "Field Variable _FVShearAngle";
        public const string FIELD_VARIABLE_Degradation_Factor = "Field Variable _FVDegradationFactor";
        public const string STRESS_LIMITS = "Stress Limits";
        public const string STRAIN_LIMITS = "Strain Limits";
        public const string PUCK_CONSTANTS = "Puck Constants";
        public const string ELASTICITY = "Elasticity";

        public void MigrateMaterial(IMaterial material, IMaterial masterMaterial)
        {
            if (material == null)
                return;

            List<string> materialsPropNames = new List<string>() { STRAIN_LIMITS, STRESS_LIMITS, PUCK_CONSTANTS, ELASTICITY };

            foreach (string str in materialsPropNames)
            {
                MaterialPropertyClass mp = material.GetPropertyByType(str) as MaterialPropertyClass;
                if (mp == null)
                    continue;

                foreach (MaterialPropertyDataClass matPropData in mp.MaterialPropertyDatas)
                {
                    if (matPropData == null)
                        continue;

                    // Skip if matPropData is Anisotropic
                    if (matPropData.Behavior == Constants.BehaviorType.Anisotropic)
                        continue;

                    // Qualifiers are removed before any variable is converted, and both calls act
                    // on the same entry.
                    SetFieldVariableQualifiers(matPropData);

                    CreateFieldVariables(matPropData);
                }
            }
        }

        /// <summary>
        /// Removes each of the four listed qualifiers that the entry has. Absent names are skipped,
        /// so a second run does nothing.
        /// </summary>
        private static void SetFieldVariableQualifiers(IMaterialPropertyData matPropData)
        {
            List<string> qNamesToRemove = new List<string>();
            qNamesToRemove.Add("AlgorithmType");
            qNamesToRemove.Add("Normalized");
            qNamesToRemove.Add("Quantized");
            qNamesToRemove.Add("Cached");

            foreach (string fieldVariableName in qNamesToRemove)
            {
                IQualifier q = matPropData.GetQualifierByName(fieldVariableName);

                if (q != null)
                    matPropData.QualifierColl.Remove(q);
            }
        }

        private static void CreateFieldVariables(IMaterialPropertyData matPropData)
        {
            // Variables is changed inside this loop by Remove and AddVariable, so the loop runs
            // over a copy.
            List<IDataVariable> dataVars = new List<IDataVariable>();
            // The copy is built by index from Count and Get, so it holds the variables as they
            // were before any conversion.
            for (int i = 0; i < matPropData.Variables.Count; i++)
                dataVars.Add(matPropData.Variables.Get(i));
            foreach (IDataVariable dataVar in dataVars)
            {
                // Only variables that carry the field-variable qualifier are converted. q keeps
                // that qualifier, whose value selects the defaults below.
                IQualifier q = dataVar.GetQualifierByName(Constants.FieldVariable);

                if (q != null)
                {
                    IDataVariable newVar = dataVar;
                    // A variable that is already a FieldVariableClass is kept in place, so a rerun
                    // does not wrap it again.
                    if (!(dataVar is FieldVariableClass))
                    {
                        newVar = new FieldVariableClass(dataVar);
                        // The old variable is removed before its replacement is added, so the
                        // entry never holds both.
                        matPropData.Variables.Remove(dataVar);
                        matPropData.AddVariable(newVar, false);
                    }

                    // Create new Default Data qualifier
                    IQualifier q1 = newVar.GetQualifierByName(Constants.DefaultData)
                        ?? newVar.QualifierColl.AddNew();
                    // Each of the five qualifiers is reused if it is found by name and otherwise
                    // appended blank. The names are assigned below, so new qualifiers get the
                    // right name and reused ones keep it.
                    QualifierClass defData = q1 as QualifierClass;

                    IQualifier q2 = newVar.GetQualifierByName(Constants.FieldUnits)
                        ?? newVar.QualifierColl.AddNew();
                    QualifierClass unitData = q2 as QualifierClass;

                    IQualifier q3 = newVar.GetQualifierByName(Constants.Resolution)
                        ?? newVar.QualifierColl.AddNew();
                    QualifierClass resData = q3 as QualifierClass;

                    IQualifier q4 = newVar.GetQualifierByName(Constants.UpperLimit)
                        ?? newVar.QualifierColl.AddNew();
                    QualifierClass upperLimitData = q4 as QualifierClass;

                    IQualifier q5 = newVar.GetQualifierByName(Constants.LowerLimit)
                        ?? newVar.QualifierColl.AddNew();
                    QualifierClass lowerLimitData = q5 as QualifierClass;
                    
                    defData.Name = Constants.DefaultData;
                    unitData.Name = Constants.FieldUnits;
                    resData.Name = Constants.Resolution;
                    upperLimitData.Name = Constants.UpperLimit;
                    lowerLimitData.Name = Constants.LowerLimit;

                    // q still refers to the qualifier read from the original variable, so its
                    // value is used even after that variable was replaced.
                    var old = q.Qualification;
                    switch (old)
                    {
                        // Example: a variable whose field-variable qualifier is Temperature gets
                        // default 22 and units C.
                        case TEMPERATURE:
                            defData.Qualification = "22";
                            unitData.Qualification = "C";
                            break;
                        // Shear angle defaults to 0 in degree units, and the degradation factor
                        // defaults to 1 with empty units.
                        case "_FVShearAngle":
                            defData.Qualification = "0";
                            unitData.Qualification = "degree";
                            break;
                        case "_FVDegradationFactor":
                            defData.Qualification = "1";
                            unitData.Qualification = "";
                            break;
                        // Any other field variable gets default 0 and the original variable's
                        // DefaultUnits.
                        default:
                            defData.Qualification = "0";
                            unitData.Qualification = dataVar.DefaultUnits;
                            break;
                    }

                    // The chained assignment gives resolution, upper limit and lower limit the
                    // same value, Program Controlled. This holds in every case of the switch, and
                    // existing values are overwritten.
                    resData.Qualification = upperLimitData.Qualification = lowerLimitData.Qualification = "Program Controlled";
                }
            }
        }        
    }
}
