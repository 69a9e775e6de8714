using Melviren.TabularData;
using Melviren.TabularData.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using System;

namespace Melmedex.EngineeringData.Validation
{
    // The host's Melmedex.Math namespace would hide System.Math here.
    using Math = System.Math;

    /// <summary>
    /// Checks if field variable table does not have variation in 2 or 3 field variables when linear multivariate interpolation type is set.
    /// </summary>
    public class MelmedexFieldVariableTableValidation : IVariableTableValidation, IFixValidation
    {
        // Data Reference for Temperature
        DataReference _drTemperatureVariable = null;

        #region IVariableTableValidation Members
        /// <summary>
        /// Specifies if validation will be performed on a given property.
        /// </summary>
        public bool CanValidate(IVariableTable materialPropertyData, Object hostMaterial)
        {
            MaterialPropertyDataClass materialData = materialPropertyData as MaterialPropertyDataClass;
            // Null options mean no interpolation setting exists, so there is nothing to check.
            if (materialData == null || materialData.OptionsVariables == null)
                return false;
            IDataVariable option = materialData.OptionsVariables.GetByType("Interpolation Options");
            if (option == null)
                return false;
            IQualifier qual = option.GetQualifierByName("AlgorithmType");
            // Only the linear multivariate algorithm needs variation in every field variable.
            if (qual == null || qual.Qualification != "Linear Multivariate")
                return false;
            foreach (IDataVariable var in materialData.Variables)
            {
                IQualifier vertexQual = var.GetQualifierByName("Field Variable");
                if (vertexQual != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks to see if a variable has at least two datum values that are different from each other
        /// Example: a variable with datum values (1.2, 1.2, 1.2, 1.2) will return false, where
        /// a variable with datum values (0, 0, 0, 1.2) will return true
        /// </summary>
        /// <param name="variable">variable to check for variation in datum values</param>
        /// <returns>true if variableis null or has variation in values, false otherwise</returns>
        private bool CheckIfVariableHasVariation(IDataVariable variable)
        {
            // A missing variable counts as varied so that it never fails validation.
            if (variable == null)
                return true;
            int count = variable.DatumColl.Count;
            // A single value, or none, also counts as varied; only two or more identical values
            // fail.
            if (count > 1)
            {
                double firstDatumValue = 0;
                for (int i = 0; i < count; i++)
                {
                    double value = variable.DatumColl.Get(i).Value;
                    if (i == 0)
                        firstDatumValue = value;
                    else if (Math.Abs(firstDatumValue - value) > double.Epsilon)
                        return true;
                }
            }
            else
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Validates the given property
        /// </summary>
        /// <param name="materialData">Material Property Data to validate</param>
        public void Validate(IVariableTable materialPropertyData, object hostMaterial, out ValidationResult validationResult)
        {
            // Reset the "Fix" state
            CanFix = false;
            validationResult = new ValidationResult(true, string.Empty, null);

            IDataVariable dvar = materialPropertyData.Variables.GetByType("Temperature");
            // Check if variable has some variation. It was included 0 in the list, because in older databases not all
            // tempratures have variations.
            if (dvar != null && !CheckIfVariableHasVariation(dvar))
            {
                _drTemperatureVariable = EngineeringData.DataModel.Addin.GetVariableDataReference(dvar);
                // CanFix stays false because Fix has no effect.
                CanFix = false;
                validationResult.IsValid = false;
                validationResult.Message = Locale.NeedTemperatureVariationForLinearMultivariateInterpolation();
            }

            // Temperature is reported above, so it is skipped here; when several field variables
            // fail, the last one's message wins.
            foreach (IDataVariable dVar in materialPropertyData.Variables)
            {
                if (dVar.TypeName != "Temperature")
                {
                    IQualifier vertexQual = dVar.GetQualifierByName("Field Variable");
                    if (vertexQual != null)
                    {
                        if (!CheckIfVariableHasVariation(dVar))
                        {
                            validationResult.IsValid = false;
                            validationResult.Message = Locale.NeedFieldVariableVariationForLinearMultivariateInterpolation(dVar.Name);
                        }
                    }
                }
            }
        }
        #endregion

        #region IFix Member
        /// <summary>
        /// Can this be fixed? True or False
        /// </summary>
        public bool CanFix { private set; get; }

        /// <summary>
        /// No automatic fix is available.
        /// </summary>
        public void Fix(IProtectedContext context)
        {
        }

        /// <summary>
        /// Message associated with Fix.
        /// </summary>
        public string Message
        {
            get
            {
                return Locale.NeedTemperatureVariationForLinearMultivariateInterpolation();
            }
        }
        #endregion
    }
}
