/*
 * Checks Superelasticity tables: each value of the validated variable must be above zero, and in
 * the same row Sigma FSA must not exceed Sigma SSA, nor Sigma SAS exceed Sigma FAS. Alpha is
 * exempt from both checks, and a variable with no partner gets only the positivity check. A
 * flagged row is recorded by its datum index and makes the overall result invalid.
 */
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Class to validate superelasticity variables in a tabular data.
    /// </summary>
    public class MelmedexSuperelasticityValidation : IVariableValidation
    {
        public bool CanValidate(
            IDataVariable variable,
            IVariableTable hostTable,
            ISortedVariableTable hostTableSorted,
            object host)
        {
            return hostTable.TypeName == "Superelasticity";
        }

        public void Validate(
            IDataVariable variable,
            IVariableTable hostTable,
            ISortedVariableTable hostTableSorted,
            object host,
            out ValidationResult validationResult,
            out DataValidationResult dataValidationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            dataValidationResult = new DataValidationResult();

            IDataVariable dependant = null;
            // Only the listed names get a partner, and the comparison runs one way, so validating
            // Sigma SSA itself checks only that its values are positive.
            switch (variable.TypeName)
            {
                case "Sigma FSA":
                    dependant = hostTable.GetVariableByType("Sigma SSA");
                    break;
                case "Sigma SAS":
                    dependant = hostTable.GetVariableByType("Sigma FAS");
                    break;
                case "Alpha":
                    return;
            }

            for (uint i = 0; i < variable.DatumColl.Count; ++i)
            {
                IDatum varVal = variable.GetDatum(i, false);
                if (varVal is null)
                {
                    continue;
                }

                // Zero is rejected along with negatives, so a value of 0.0 is flagged.
                if (varVal.Value <= 0.0)
                {
                    validationResult.Message = Locale.VariablePositiveNonZero(variable.TypeName);
                    validationResult.IsValid = false;
                    dataValidationResult.DataValidation[i] = validationResult;
                }

                if (dependant is object)
                {
                    IDatum depVal = dependant.GetDatum(i, false);
                    // Equal values pass: Sigma FSA 300 against Sigma SSA 250 is flagged, but 250
                    // against 250 is not. When a row fails both checks, its message is the
                    // ordering one, because that message is set last.
                    if (depVal is object && varVal.Value > depVal.Value)
                    {
                        validationResult.Message = Locale.VariableGreaterThanDependency(variable.TypeName, dependant.TypeName);
                        validationResult.IsValid = false;
                        dataValidationResult.DataValidation[i] = validationResult;
                    }
                }
            }
        }
    }
}
