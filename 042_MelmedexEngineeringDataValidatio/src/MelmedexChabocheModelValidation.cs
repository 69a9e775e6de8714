using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Validation of Chaboche kinematic hardening Data Set
    /// </summary>
    public class MelmedexChabocheModelValidation : IVariableTableValidation
    {
        /// <summary>
        /// Specifies whether validation will be performed on a given property.
        /// </summary>
        public bool CanValidate(IVariableTable materialPropertyData, object hostMaterial)
        {
            IMaterialProperty hardeningProp = null;
            // The host must be an IMaterial; any other host object throws here because the cast
            // result is used directly.
            hardeningProp = (hostMaterial as IMaterial).GetPropertyByType("Kinematic Hardening");

            // Only the kinematic hardening table is checked, and only while the material's kinematic
            // hardening is defined by the Chaboche method.
            if (hardeningProp == null || hardeningProp.DefinitionMethod != "Chaboche" || materialPropertyData.TypeName != "Kinematic Hardening")
                return false;

            return true;
        }

        /// <summary>
        /// Validates the given property
        /// </summary>
        /// <param name="materialPropertyData">Material Property Data to validate</param>
        /// <param name="validationResult">Validation Results</param>
        public void Validate(IVariableTable materialPropertyData, object hostMaterial, out ValidationResult validationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            string dataDisplayedName = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(materialPropertyData.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.DefinitionAffix, materialPropertyData.Behavior, "prefix", false);
            
            // Must have at least one data set
            if (materialPropertyData.RowsCount == 0)
            {
                validationResult.Message = Locale.HasNoData(dataDisplayedName);
                validationResult.IsValid = false;
                return;
            }

            int numOfTemps = materialPropertyData.RowsCount;
            IDatumColl data = materialPropertyData.GetRow(0, false); //get the first data set
            // The first row sets the column count for the whole table; two columns are subtracted
            // for temperature and the kinematic data set.
            int numOfVariables = data.Count - 2; //need to know how many variables the data set contains, excluding Temp and Kin Data Set
            // The limit is 1000 values: for example, 100 temperatures with 9 variables give 100 *
            // (1 + 9) = 1000 and pass, while one more temperature fails.
            if (numOfTemps*(1 + numOfVariables) > 1000)
            {
                validationResult.Message = Locale.TooManyTemperaturesForNumberOfKinematicModels(dataDisplayedName);
                validationResult.IsValid = false;
            }
        }
    }
}
