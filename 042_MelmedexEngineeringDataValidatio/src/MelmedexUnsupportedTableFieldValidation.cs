/*
 * Flags Density, Specific Heat, Speed of Sound, Viscosity or Thermal Conductivity tables that have
 * a Frequency field variable but exactly two temperature values. CanValidate selects these tables
 * when they have no option variables. Validate indexes the table's variables by type name and
 * checks the datum count of the Temperature column.
 */
using System;
using System.Collections.Generic;
using Melviren.TabularData;
using Melviren.TabularData.Commands;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Checks if field tables varying with frequency have enough temperature variation.
    /// </summary>
    public class MelmedexUnsupportedTableFieldValidation : IVariableTableValidation
    {
        /// <summary>
        /// Nothing to set up; the class keeps no state between calls.
        /// </summary>
        public MelmedexUnsupportedTableFieldValidation()
        {
        }

        #region IVariableTableValidation Members
        /// <summary>
        /// Specifies whether validation will be performed on a given property.
        /// </summary>
        public bool CanValidate(IVariableTable materialPropertyData, Object hostMaterial)
        {
            MaterialPropertyDataClass materialData = materialPropertyData as MaterialPropertyDataClass;
            // Property types this check applies to; the list is rebuilt on each call.
            List<string> _allowVariations = new List<string>() {"Density", "Specific Heat", "Speed of Sound", "Viscosity", "Thermal Conductivity"};

            // The type name is tested before the cast result is used, so any table type outside
            // the list is rejected by name first.
            if (!_allowVariations.Contains(materialPropertyData.TypeName))
                return false;
            // Tables that carry option variables are excluded.
            if (materialData == null || materialData.OptionsVariables.Count > 0)
                return false;
            foreach (IDataVariable var in materialData.Variables)
            {
                IQualifier field = var.GetQualifierByName("Field Variable");
                // Only a field variable qualified as Frequency makes the table eligible; other
                // field variables do not.
                if (field != null && field.Qualification == "Frequency")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Validates the given property
        /// </summary>
        /// <param name="materialPropertyData">Material Property Data to validate</param>
        /// <param name="validationResult">Validation Results</param>
        public void Validate(IVariableTable materialPropertyData, Object hostMaterial, out ValidationResult validationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);

            // Each variable type name must be unique in the table, since Dictionary.Add throws on
            // a repeated key.
            Dictionary<string, IDataVariable> variableForColumnName = new Dictionary<string, IDataVariable>();
            foreach (IDataVariable var in materialPropertyData.Variables)
            {
                variableForColumnName.Add(var.TypeName, var);
            }

            // Both a Temperature column and a Frequency column are needed; otherwise the table
            // passes.
            if (variableForColumnName.ContainsKey("Temperature") && variableForColumnName.ContainsKey("Frequency"))
            {
                IDataVariable temperatureData = variableForColumnName["Temperature"];
                // Only a count of exactly two fails. For example, temperatures 20 and 100 fail,
                // while one value or three values pass. The message names the Temperature column.
                if (temperatureData.DatumColl.Count == 2)
                {
                    validationResult.IsValid = false;
                    string temperatureName = temperatureData.TypeName;
                    validationResult.Message = Locale.NeedFieldVariableVariationForLinearMultivariateInterpolation(temperatureName);
                }
            }
        }
        #endregion
    }
}
