#region directives

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

#endregion

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// class to validate the Prony Model
    /// </summary>
    public class MelmedexPronyModelValidation : IVariableTableValidation
    {
        /// <summary>
        /// This method is used to check validator against material properties.
        /// </summary>
        /// <param name="materialPropertyData">The variable table corresponding to the property set instance.</param>
        /// <param name="hostMaterial">The host material of the validator</param>
        /// <returns>Return boolean flag determined whether property has viscoelastic behavior</returns>
        public bool CanValidate(Melmedex.EngineeringData.Core.IVariableTable materialPropertyData, object hostMaterial)
        {
            Melmedex.EngineeringData.Material.IMaterialProperty property = null;

            // Applies only to the Prony table of a material that holds a Prony property; throws
            // if the host is not a material.
            property = (hostMaterial as Melmedex.EngineeringData.Material.IMaterial).GetPropertyByType("Prony") as Melmedex.EngineeringData.Material.IMaterialProperty;
            if (property == null || materialPropertyData.TypeName != "Prony")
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
            validationResult = new ValidationResult(true, string.Empty);
            string propertyFullName = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(materialPropertyData.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.DefinitionAffix, materialPropertyData.Behavior,"prefix",false);
            // An empty table is reported before the term count is read, so an empty table never
            // reaches int.Parse.
            if (materialPropertyData.RowsCount == 0)
            {
                validationResult.Message = Locale.HasNoData(propertyFullName);
                validationResult.IsValid = false;
                return;
            }

            // Without a "Number of Terms" qualifier, no term or size limit is applied and the
            // table counts as valid.
            Melviren.TabularData.IQualifier numberOfTerms = materialPropertyData.QualifierColl.GetByName("Number of Terms");
            if (numberOfTerms == null)
                return;
            // int.Parse throws on a qualification that is not an integer.
            int numOfTerms = int.Parse(numberOfTerms.Qualification);
            // Accepted term counts are 1 through 100 inclusive.
            if (numOfTerms < 1 || numOfTerms > 100)
            {
                validationResult.Message = Locale.NumberofTermsOutofRange(propertyFullName);
                validationResult.IsValid = false;
                return;
            }

            // tabulated model have two additional rows for each unique temperature.
            System.Collections.Generic.List<double> uniqueTemperatures = new System.Collections.Generic.List<double>();
            // Throws if the table has no "Temperature" independent, because GetByType returns
            // null.
            int independentCount = materialPropertyData.Independents.GetByType("Temperature").DatumColl.Count;
            for (int i = 0; i < independentCount; ++i)
            {
                IDatum temp = materialPropertyData.Independents.GetByType("Temperature").DatumColl.Get(i);
                // Unique temperature
                if (!uniqueTemperatures.Contains(temp.Value))
                {
                    // Exact double equality is used, so temperatures that differ only by rounding
                    // count as distinct.
                    uniqueTemperatures.Add( temp.Value);
                }
            }
            int numOfUnique = uniqueTemperatures.Count;
            // Two rows per term per temperature must stay under 1000. E.g. 5 temperatures with 100
            // terms give 1000, which is rejected; 4 temperatures give 800, which passes.
            if (numOfUnique * 2 * numOfTerms >= 1000)
            {
                validationResult.Message = Locale.TooManyTemperaturesWithNumberofTerms(propertyFullName);
                validationResult.IsValid = false;
                return;
            }
        }
    }
}
