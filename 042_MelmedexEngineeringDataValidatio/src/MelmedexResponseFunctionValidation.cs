using System.Collections.Generic;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Validation of Response Function Data Set
    /// </summary>
    public class MelmedexResponseFunctionValidation : IVariableTableValidation
    {
        /// <summary>
        /// Specifies whether validation will be performed on a given property.
        /// </summary>
        public bool CanValidate(IVariableTable materialPropertyData, object hostMaterial)
        {
            IMaterialProperty mp = null;
            // The host must be an IMaterial, or this line throws.
            mp = (hostMaterial as IMaterial).GetPropertyByType("Response Function");
            if (mp == null || materialPropertyData.TypeName != "Response Function")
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

            List<double> temps = new List<double>();

            // Temperature must be an independent and Incompressibility Parameter Di a dependent;
            // if either is missing, a null reference exception is thrown.
            int temperatureCount = materialPropertyData.Independents.GetByType("Temperature").DatumColl.Count;
            //gather a unique set of Temperatures to determine the amount of Incompressibility Parameter Di needed in the data table
            for (int i = 0; i < temperatureCount; i++)
            {
                IDatum tempDatum = materialPropertyData.Independents.GetByType("Temperature").DatumColl.Get(i);
                // List.Contains compares doubles exactly, so values that differ only slightly
                // count as separate temperatures.
                if(!temps.Contains(tempDatum.Value))
                {
                    temps.Add(tempDatum.Value);
                }
            }

            int numberOfUniqueTemps = temps.Count;
            int incompressibilityDCount = materialPropertyData.Dependents.GetByType("Incompressibility Parameter Di").DatumColl.Count;
            // The limit is 1000: for example, 10 Di values and 400 unique temperatures give 10 +
            // 800 = 810, which passes.
            if ((incompressibilityDCount + (numberOfUniqueTemps * 2)) > 1000)
            {
                validationResult.Message = Locale.TooManyIncompressabilityParametersForResponseFunction(dataDisplayedName);
                validationResult.IsValid = false;
            }
        }
    }
}
