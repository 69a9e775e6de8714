using System.Text.RegularExpressions;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Validation to ensure only 9 field variables per project.
    /// Also validates that constant field variable tables have no more than one data set.
    /// </summary>
    public class MelmedexFieldVariableValidation : IVariableTableValidation
    {
        /// <summary>
        /// Specifies whether validation will be performed on a given property.
        /// </summary>
        public bool CanValidate(IVariableTable materialPropertyData, object hostMaterial)
        {
            MaterialPropertyDataClass materialData = materialPropertyData as MaterialPropertyDataClass;
            // The pattern matches any qualifier whose name contains "Field Variable", with or
            // without a suffix.
            return materialData != null && materialData.GetQualifierByRegex(new Regex("Field Variable.*")).Count > 0;
        }

        /// <summary>
        /// Validates the given property
        /// </summary>
        /// <param name="materialPropertyData">Material Property Data to validate</param>
        /// <param name="validationResult">Validation Results</param>
        public void Validate(IVariableTable materialPropertyData, object hostMaterial, out ValidationResult validationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            string dataDisplayedName;

            // bug 1029538
            // error out for constant field variables tables with more than one data set
            if (materialPropertyData.PrimaryIndependent == null && materialPropertyData.RowsCount > 1)
            {
                dataDisplayedName = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(materialPropertyData.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.DefinitionAffix, materialPropertyData.Behavior, "prefix", false);
                validationResult.Message = Locale.NonUniqueConstantValue(dataDisplayedName);
                validationResult.IsValid = false; 
            }
            
            // The count comes from the whole add-in rather than this table, so every eligible
            // table reports the same total.
            int fieldVarCount = EngineeringData.DataModel.Addin.FieldVariableCount();
            // Up to nine field variables pass; if the row check already failed, its message stays.
            if (fieldVarCount <= 9)
                return;

            validationResult.Message = Locale.TooManyFieldVariables(fieldVarCount);
            validationResult.IsValid = false;
        }
    }
}
