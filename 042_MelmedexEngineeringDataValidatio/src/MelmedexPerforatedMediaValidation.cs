using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Class to validate complex impedance variables in a tabular data.
    /// </summary>
    public class MelmedexPerforatedMediaValidation : IVariableValidation
    {
        /// <summary>
        /// This function is used to determine whether there are validatable attributes in the passed-in material property.
        /// </summary>
        /// <param name="materialVariable">specific variable</param>
        /// <param name="hostPropertyData">specific material property data</param>
        public bool CanValidate(IDataVariable materialVariable, IVariableTable hostPropertyData, ISortedVariableTable hostTableSorted, object host)
        {
            // Only the resistance and reactance columns of this property are validated.
            return hostPropertyData.TypeName == "Complex Impedance and Propagating-Constant" &&
                   (materialVariable.TypeName == "Reactance" || materialVariable.TypeName == "Resistance");
        }

        public void Validate(IDataVariable variable, IVariableTable hostTable, ISortedVariableTable hostTableSorted, object host, out ValidationResult validationResult,
            out DataValidationResult dataValidationResult)
        {
            // A missing sorted table means the property is a single constant rather than a table.
            if (hostTableSorted == null)
            {
                // Constant validation.
                processConstant(variable, hostTable, hostTableSorted, host, out validationResult, out dataValidationResult);
                return;
            }

            processTable(variable, hostTable, hostTableSorted, host, out validationResult, out dataValidationResult);
        }

        /// <summary>
        /// This function is used to process constant validation.
        /// </summary>
        /// <param name="variable">variable in hostTable</param>
        /// <param name="hostTable">Variable table that contains the variable.</param>
        /// <param name="hostTableSorted">Sorted variable table of the variable table.</param>
        /// <param name="validationResult">For variable table.</param>
        /// <param name="dataValidationResult">For variable.</param>
        public void processConstant(IDataVariable variable, IVariableTable hostTable, ISortedVariableTable hostTableSorted, object host, out ValidationResult validationResult,
            out DataValidationResult dataValidationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            dataValidationResult = new DataValidationResult();

            // Reads only the first datum of each variable, as a constant holds one value.
            IDataVariable resistance = hostTable.GetVariableByType("Resistance");
            IDataVariable reactance = hostTable.GetVariableByType("Reactance");
            IDatum resistanceDatum = resistance.DatumColl.Get(0);
            IDatum reactanceDatum = reactance.DatumColl.Get(0);

            // Exact zero comparison: a tiny nonzero value in either one passes.
            if (resistanceDatum.Value == 0.0 && reactanceDatum.Value == 0.0)
            {
                validationResult.IsValid = false;
                string materialPropName = LocaleHelper.GetFullDisplayNameForMaterialProperty(
                    hostTable.TypeName, hostTable.DefinitionMethod, hostTable.DefinitionAffix, hostTable.Behavior, "prefix", false);
                validationResult.Message = Locale.PerforatedMedia(materialPropName);
            }
        }

        /// <summary>
        /// This function is used to process table validation.
        /// </summary>
        /// <param name="variable">variable in hostTable</param>
        /// <param name="hostTable">Variable table that contains the variable.</param>
        /// <param name="hostTableSorted">Sorted variable table of the variable table.</param>
        /// <param name="validationResult">For variable table.</param>
        /// <param name="dataValidationResult">For variable.</param>
        public void processTable(IDataVariable variable, IVariableTable hostTable, ISortedVariableTable hostTableSorted, object host, out ValidationResult validationResult,
            out DataValidationResult dataValidationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            dataValidationResult = new DataValidationResult();

            int index = 0;
            IVariableDataIter resistanceIter = hostTableSorted.GetIterator("Resistance");
            IVariableDataIter reactanceIter = hostTableSorted.GetIterator("Reactance");
            Quantity zero = new Quantity(0.0, "Pa s m^-1");
            // The two iterators advance together, so they are assumed to walk the rows in the same
            // sorted order; the loop stops at the shorter one.
            while (resistanceIter.MoveNext() && reactanceIter.MoveNext())
            {
                // Maps the sorted position back to the original row so the result lands on the
                // right row.
                int originalIndex = hostTableSorted.GetOriginalIndex(index++);
                Quantity resistanceVal = resistanceIter.Current as Quantity;
                Quantity reactanceVal = reactanceIter.Current as Quantity;
                bool valueValid = true;
                string message = string.Empty;
                // Zero is built in Pa s m^-1, so the comparison depends on how Quantity equality
                // treats units.
                if (resistanceVal == zero && reactanceVal == zero)
                {
                    // Fault condition
                    valueValid = false;
                    string materialPropName = LocaleHelper.GetFullDisplayNameForMaterialProperty(
                        hostTable.TypeName, hostTable.DefinitionMethod, hostTable.DefinitionAffix, hostTable.Behavior, "prefix", false);
                    message = Locale.PerforatedMedia(materialPropName);
                }

                // Every row gets an explicit result, valid or not, unlike the other validators
                // that record only failures.
                dataValidationResult.DataValidation[(uint)originalIndex] = new ValidationResult(valueValid, message, null);
                // The table-level message keeps the first failing row's text.
                if (!valueValid && validationResult.IsValid)
                {
                    validationResult.Message = message;
                    validationResult.IsValid = false;
                }
            }
        }
    }
}
