/*
 * Checks every row of an orthotropic Elasticity table. At each row's primary independent value it
 * interpolates the three Young's moduli and three Poisson's ratios, rejects a zero modulus, and
 * then requires the determinant expression below to be positive. The first failing row sets the
 * message and ends the check.
 */
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Validation of orthotropic elasticity: Young's moduli must be non-zero
    /// and the compliance matrix must be positive definite.
    /// </summary>
    public class MelmedexOrthotropicElasticityValidation : IVariableTableValidation
    {
        /// <summary>
        /// Specifies whether validation will be performed on a given property.
        /// </summary>
        public bool CanValidate(IVariableTable materialPropertyData, object hostMaterial)
        {
            return materialPropertyData.TypeName == "Elasticity" && materialPropertyData.Behavior == "Orthotropic";
        }

        /// <summary>
        /// Validates the given property
        /// </summary>
        /// <param name="materialPropertyData">Material Property Data to validate</param>
        /// <param name="validationResult">Validation Results</param>
        public void Validate(IVariableTable materialPropertyData, object hostMaterial, out ValidationResult validationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);

            IDataVariable primaryIndependent = materialPropertyData.PrimaryIndependent;
            // Without a primary independent there are no row values to interpolate at, so the
            // table passes.
            if (primaryIndependent == null)
                return;

            int rowCount = materialPropertyData.RowsCount;
            for (uint row = 0; row < rowCount; row++)
            {
                // The row's primary independent value is the point at which all six constants are
                // interpolated, so every constant is read at the same state.
                double independentValue = primaryIndependent.GetDatum(row, false).Value;

                double youngsX = materialPropertyData.GetInterpolatedDatum(independentValue, string.Empty, "Young's Modulus X direction", string.Empty).Value;
                double youngsY = materialPropertyData.GetInterpolatedDatum(independentValue, string.Empty, "Young's Modulus Y direction", string.Empty).Value;
                double youngsZ = materialPropertyData.GetInterpolatedDatum(independentValue, string.Empty, "Young's Modulus Z direction", string.Empty).Value;
                // This is an exact zero test. A zero modulus is reported before the determinant is
                // computed, since the determinant's ratios would otherwise divide by it.
                if (youngsX == 0 || youngsY == 0 || youngsZ == 0)
                {
                    validationResult.Message = Locale.VariableNotZero("Young's Modulus");
                    validationResult.IsValid = false;
                    return;
                }

                double poissonXY = materialPropertyData.GetInterpolatedDatum(independentValue, string.Empty, "Poisson's Ratio XY", string.Empty).Value;
                double poissonYZ = materialPropertyData.GetInterpolatedDatum(independentValue, string.Empty, "Poisson's Ratio YZ", string.Empty).Value;
                double poissonXZ = materialPropertyData.GetInterpolatedDatum(independentValue, string.Empty, "Poisson's Ratio XZ", string.Empty).Value;

                // Worked example: with all moduli equal and all three ratios 0.3, the value is 1 -
                // 3(0.09) - 2(0.027) = 0.676, which passes. With all three ratios 0.5 it is 1 -
                // 0.75 - 0.25 = 0, which fails.
                double determinant = 1 - poissonXY * poissonXY * youngsY / youngsX
                                       - poissonYZ * poissonYZ * youngsZ / youngsY
                                       - poissonXZ * poissonXZ * youngsZ / youngsX
                                       - 2 * poissonXY * poissonYZ * poissonXZ * youngsZ / youngsX;
                // Zero counts as a failure, so the bound is strict; the computed value is passed
                // into the message.
                if (determinant <= 0)
                {
                    string dataDisplayedName = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(materialPropertyData.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.DefinitionAffix, materialPropertyData.Behavior, "prefix", false);
                    validationResult.Message = Locale.PositiveDefinite(dataDisplayedName, determinant);
                    validationResult.IsValid = false;
                    return;
                }
            }
        }
    }
}
