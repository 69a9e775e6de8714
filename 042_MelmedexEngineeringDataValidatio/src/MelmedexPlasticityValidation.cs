/*
 * Checks Coalescence tables so that, row by row, Failure Porosity is strictly greater than
 * Critical Porosity. Whichever of the two variables is validated, its partner is looked up in the
 * same table, so both checks compare the same pairs of values; any other variable gets a valid,
 * empty result.
 */
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Class to validate plasticity variables in a tabular data.
    /// </summary>
    public class MelmedexPlasticityValidation : IVariableValidation
    {
        public bool CanValidate(
            IDataVariable variable,
            IVariableTable hostTable,
            ISortedVariableTable hostTableSorted,
            object host)
        {
            return hostTable.TypeName == "Coalescence";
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

            IDataVariable failurePorosity = null;
            IDataVariable criticalPorosity = null;
            // The validated variable fills one role and its partner is found by type name; any
            // other variable returns here without a check.
            switch (variable.TypeName)
            {
                case "Failure Porosity":
                    failurePorosity = variable;
                    criticalPorosity = hostTable.GetVariableByType("Critical Porosity");
                    break;
                case "Critical Porosity":
                    failurePorosity = hostTable.GetVariableByType("Failure Porosity");
                    criticalPorosity = variable;
                    break;
                default:
                    return;
            }

            // If either column is missing from the table there is nothing to compare, and the
            // result stays valid.
            if (failurePorosity == null || criticalPorosity == null)
            {
                return;
            }

            // Rows are counted by the failure porosity's datums; a row where either value is
            // absent is skipped rather than flagged.
            for (uint i = 0; i < failurePorosity.DatumColl.Count; ++i)
            {
                IDatum failurePorosityVal = failurePorosity.GetDatum(i, false);
                if (failurePorosityVal == null)
                {
                    continue;
                }

                IDatum criticalPorosityVal = criticalPorosity.GetDatum(i, false);
                if (criticalPorosityVal == null)
                {
                    continue;
                }

                // Equal values fail: failure 0.1 against critical 0.1 is flagged, while failure
                // 0.15 against critical 0.1 passes.
                if (failurePorosityVal.Value <= criticalPorosityVal.Value)
                {
                    validationResult.Message = Locale.VariableGreaterThanDependency(criticalPorosity.TypeName, failurePorosity.TypeName);
                    validationResult.IsValid = false;
                    dataValidationResult.DataValidation[i] = validationResult;
                }
            }
        }
    }
}
