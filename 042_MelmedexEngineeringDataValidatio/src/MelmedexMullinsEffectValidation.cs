#region directives

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

#endregion

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// class to validate the Mullins Effect
    /// </summary>
    public class MelmedexMullinsEffectValidation : IVariableTableValidation
    {
        /// <summary>
        /// List of supported hyperelastic models
        /// </summary>
        private System.Collections.Generic.List<string> _SupportedHyperelasticModels = new System.Collections.Generic.List<string>()
        { "Neo-Hookean", "Arruda-Boyce", "Gent", "Mooney-Rivlin", "Polynomial", "Yeoh", "Ogden","Response Function", "Extended Tube"};

        /// <summary>
        /// This method is used to check validator against material properties.
        /// </summary>
        /// <param name="materialPropertyData">The variable table corresponding to the property set instance.</param>
        /// <param name="hostMaterial">The host material of the validator</param>
        /// <returns>Return boolean flag </returns>
        public bool CanValidate(Melmedex.EngineeringData.Core.IVariableTable materialPropertyData, object hostMaterial)
        {
            Melmedex.EngineeringData.Material.IMaterialProperty property = null;

            // Throws if the host is not a material, because the as-cast gives null before the
            // call.
            property = (hostMaterial as Melmedex.EngineeringData.Material.IMaterial).GetPropertyByType("Mullins Effect") as Melmedex.EngineeringData.Material.IMaterialProperty;
            // Both conditions are needed: the material must carry a Mullins Effect property and
            // the table being checked must itself be that property's table.
            if (property == null || materialPropertyData.TypeName != "Mullins Effect")
                return false;

            return true;
        }

        /// <summary>
        /// This method is used to validate variable table data.
        /// </summary>
        /// <param name="materialPropertyData">The variable table corresponding to the property set instance.</param>
        /// <param name="hostMaterial">The host material of the validator</param>
        /// <param name="validationResult">Result gets set to validation status and a message explaining any validation error.</param>
        public void Validate(Melmedex.EngineeringData.Core.IVariableTable materialPropertyData, object hostMaterial, out ValidationResult validationResult)
        {
            // Starts as valid; only a missing base model turns it invalid.
            validationResult = new ValidationResult(true, string.Empty);
            // Display name used only to build the error message.
            string propertyFullName = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(materialPropertyData.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.DefinitionAffix, materialPropertyData.Behavior,"prefix",false);
            bool hyperelasticFound = false;
            // The first supported base model found is enough; the order of the list does not
            // matter for the result.
            foreach (string materialProperty in _SupportedHyperelasticModels)
            {
                Melmedex.EngineeringData.Material.IMaterialProperty mp = null;
                // The host was already cast in CanValidate, but a null host would throw here as
                // well.
                mp = (hostMaterial as Melmedex.EngineeringData.Material.IMaterial).GetPropertyByType(materialProperty) as Melmedex.EngineeringData.Material.IMaterialProperty;
                if (mp != null)
                {
                    hyperelasticFound = true;
                    break;
                }
            }
            // Without any of the listed hyperelastic models on the material, the damage model has
            // nothing to act on and is rejected.
            if (!hyperelasticFound)
            {
                validationResult.Message = Locale.MullinsEffectInvalid(propertyFullName);
                validationResult.IsValid = false;
            }
        }
    }
}
