/*
 * Holds one ordering rule between two named variables and checks it row by row: the first
 * variable's value must satisfy Compare against the second's, after the second is converted to the
 * first's unit. The rule fires only when the validated variable is the first; the second is looked
 * up in the host table by type name. Each failing row gets an entry in dataValidationResult, and
 * the overall result turns invalid with a message built from the two names.
 */
using System;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Validation
{
    internal class VariableCompareValidation
    {
        public string FirstName { get; set; }

        public string SecondName { get; set; }

        /// <summary>
        /// Called with the first value, then the second; false marks the row invalid.
        /// </summary>
        public Func<double, double, bool> Compare { get; set; }

        public Func<string, string, string> ErrorMessage { get; set; }

        public VariableCompareValidation(string firstName,
            string secondName,
            Func<double, double, bool> compare,
            Func<string, string, string> errorMessage)
        {
            this.FirstName = firstName;
            this.SecondName = secondName;
            this.Compare = compare;
            this.ErrorMessage = errorMessage;
        }

        public void Validate(
            Core.IDataVariable variable,
            Core.IVariableTable hostTable,
            Core.ISortedVariableTable hostTableSorted,
            object host,
            out ValidationResult validationResult,
            out DataValidationResult dataValidationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            dataValidationResult = new DataValidationResult();

            // A rule is checked only from its first variable, so validating the second variable
            // never reports a breach of this rule.
            if (variable.TypeName != this.FirstName)
            {
                return;
            }

            var first = variable;
            var second = hostTable.GetVariableByType(this.SecondName);
            if (second is null)
            {
                return;
            }

            // Rows run over the second variable's datum count, and a row where either datum is
            // absent is skipped.
            for (uint index = 0; index < second.DatumColl.Count; ++index)
            {
                var firstDatum = first.GetDatum(index, false);
                if (firstDatum is null)
                {
                    continue;
                }

                // The second value is converted into the first value's unit, so both are compared
                // in the same unit.
                var secondDatum = second.GetConvertedDatum(index, firstDatum.Unit, false);
                if (secondDatum is null)
                {
                    continue;
                }

                if (!this.Compare(firstDatum.Value, secondDatum.Value))
                {
                    validationResult.Message = this.ErrorMessage(this.FirstName, this.SecondName);
                    validationResult.IsValid = false;
                    dataValidationResult.DataValidation[(uint)index] = validationResult;
                }
            }
        }
    }
}
