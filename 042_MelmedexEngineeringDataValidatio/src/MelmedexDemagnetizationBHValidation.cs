using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Validation of Demagnetization B-H Curve and B-H Curve
    /// </summary>
    public class MelmedexDemagnetizationBHValidation : IVariableTableValidation
    {
        /// <summary>
        /// Specifies whether validation will be performed on a given property.
        /// </summary>
        public bool CanValidate(IVariableTable materialPropertyData, object hostMaterial)
        {
            // The hardening tables are covered only for the Multilinear method; other methods are
            // not checked here.
            if (materialPropertyData.TypeName == "Demagnetization B-H Curve"
                //bug#649662 - crash on validation of isotropic hardening invalid data sets
                || (materialPropertyData.TypeName == "Kinematic Hardening" &&
                    materialPropertyData.DefinitionMethod == "Multilinear")
                || (materialPropertyData.TypeName == "Isotropic Hardening" &&
                    materialPropertyData.DefinitionMethod == "Multilinear")
                || materialPropertyData.TypeName == "B-H Curve")
                return true;
            return false;
        }

        /// <summary>
        /// Validates the given property
        /// </summary>
        /// <param name="materialPropertyData">Material Property Data to validate</param>
        /// <param name="validationResult">Validation Results</param>
        public void Validate(IVariableTable materialPropertyData, object hostMaterial, out ValidationResult validationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            // Any row at all passes; only an empty table fails.
            if (materialPropertyData.RowsCount > 0)
                return;

            string dataDisplayedName = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(materialPropertyData.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.DefinitionAffix, materialPropertyData.Behavior, "prefix", false);

            validationResult.Message = Locale.HasNoData(dataDisplayedName);
            validationResult.IsValid = false;
        }
    }
}
