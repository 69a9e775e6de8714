/*
 * Requires the temperature-dependent strength properties of a material (stress limits, Tsai-Wu,
 * LaRc03/04 and Puck constants) to use the same temperatures. CanValidate admits a table of one of
 * these types only when it has more than one temperature value and no field variables. Validate
 * compares the table's distinct temperatures, in sorted order, with those of each other such
 * property in the material that passes the same filters. It fails on the first mismatch in count
 * or value.
 */
using System.Collections.Generic;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Validation of strength limit properties:
    /// - Stress Limits
    /// - Tsai-Wu Constants
    /// - LaRc03/04 Constants
    /// - Puck Constants
    /// For them temperature values should be the same
    /// </summary>
    public class MelmedexStrengthLimitProperties : IVariableTableValidation
    {
        /// <summary>
        /// Property type names covered by the check; Validate also walks this list to find the
        /// sibling properties to compare against.
        /// </summary>
        List<string> _strengthPropertes = new List<string>() { "Stress Limits", "Tsai-Wu Constants",
                                                               "LaRc03/04 Constants", "Puck Constants"};
       
        /// <summary>
        /// This validation is valid for the above properties, 
        /// but should be triggered only if temperature dependency is not zero
        /// </summary>
        public bool CanValidate(IVariableTable variableTable, object host)
        {          
            return _strengthPropertes.Contains(variableTable.TypeName) && ValidInds(variableTable);
        }

        /// <summary>
        /// Checks if strength properties has temperature variation and no field variation
        /// </summary> 
        private bool ValidInds(IVariableTable varTable)
        {
            bool bReturn = false;
            foreach (IDataVariable dvar in varTable.Variables)
            {
                // More than one temperature datum counts as temperature dependency. The continue
                // skips the field-variable test for the Temperature variable itself.
                if (dvar.TypeName == "Temperature" && dvar.DatumColl.Count > 1)
                {
                    bReturn = true;
                    continue;
                }

                // Any variable marked as a field variable excludes the table, even after
                // temperature dependency has been found.
                if (dvar.GetQualifierByName("Field Variable") != null)
                {
                    return false;
                }
            }
            
            return bReturn;
        }

        public void Validate(IVariableTable variableTable, object host, out ValidationResult validationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            IMaterial material = host as IMaterial;
            if (material == null)
                return;

            // Tables not supported by the active container filter are not checked at all.
            if (!FilterInformation.IsSupportedMaterialProperty(FilterInformation.ActiveContainerFilter, material, variableTable.TypeName, variableTable.QualifierColl))
            {
                return;
            }

            // Rows are sorted and grouped by Temperature, so each unique set holds the rows of one
            // temperature value.
            ISortedVariableTable tableBase = variableTable.GetSortedRowSet("Temperature");
            foreach (string str in _strengthPropertes)
            {
                IMaterialProperty materialProperty = material.GetPropertyByType(str);
                if (materialProperty == null)
                    continue;
                IMaterialPropertyData materialPropertyData = materialProperty.GetMaterialPropertyDataByType(materialProperty.TypeName, materialProperty.DefinitionMethod, materialProperty.Behavior);
                if (materialPropertyData == null)
                    continue;

                // The same filter and CanValidate rule are applied to the sibling, so a constant
                // or field-dependent property is left out of the comparison.
                if (!FilterInformation.IsSupportedMaterialProperty(FilterInformation.ActiveContainerFilter, material, materialPropertyData.TypeName, materialPropertyData.QualifierColl) ||
                    !CanValidate(materialPropertyData, host))
                    continue;

                ISortedVariableTable table = materialPropertyData.GetSortedRowSet("Temperature");
                // Example: temperatures 20, 100 and 200 against 20 and 100 give three unique sets
                // against two, so the check fails here.
                if (table.UniqueSet.Count != tableBase.UniqueSet.Count)
                {
                    validationResult = new ValidationResult(false, Locale.StrengthProperties(variableTable.TypeName) , null);
                    return;
                }

                // Sets are compared by index, relying on both tables being in the same sorted
                // order. For example, 20 and 100 against 20 and 150 fail at index 1.
                for (int i = 0; i < tableBase.UniqueSet.Count; i++)
                {
                    // The first row of each set stands for that set's temperature, since all rows
                    // in the set share it.
                    if (!tableBase.UniqueSet.Get(i).GetDatum(0, "Temperature",string.Empty).EqualsTo(table.UniqueSet.Get(i).GetDatum(0,"Temperature",string.Empty )))
                    {
                        validationResult = new ValidationResult(false, Locale.StrengthProperties(variableTable.TypeName), null);
                        return;
                    }
                }
            }
        }
    }
}
