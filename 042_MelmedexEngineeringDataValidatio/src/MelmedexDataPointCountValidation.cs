#region directives

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

#endregion

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Class to validate that the number of rows for each temperature is the same for a given property for all behaviors.
    /// </summary>
    public class MelmedexDataPointCountValidation : IVariableTableValidation
    {
        /// <summary>
        /// Account for list of $properties
        /// </summary>
        private System.Collections.Generic.List<string> _sameDataPointsProperties = new System.Collections.Generic.List<string>() { "Prony"};

        /// <summary>
        /// Determines if this validator applies to the given variable table and material.
        /// </summary>
        /// <param name="variableTable">The variable table associated with the property set.</param>
        /// <param name="host">The material that contains the variable table.</param>
        /// <returns>True if the validator supports the given variable table and material, otherwise false.</returns>
        public bool CanValidate(Melmedex.EngineeringData.Core.IVariableTable variableTable, object host)
        {
            // always validate for Prony
            if (_sameDataPointsProperties.Contains(variableTable.TypeName))
                return true;

            // Only tables whose type name is in the list are checked; every other table is passed
            // over regardless of host.
            return false;
        }

        /// <summary>
        /// This method is used to validate variable table data.
        /// </summary>
        /// <param name="variableTable">The variable table associated with the property set.</param>
        /// <param name="host">The material that contains the variable table.</param>
        /// <param name="validationResult">Result gets set to validation status and a message explaining any validation error.</param>
        public void Validate(Melmedex.EngineeringData.Core.IVariableTable variableTable, object host, out ValidationResult validationResult)
        {
            // Starts as valid so that every early return below reports success.
            validationResult = new ValidationResult(true, string.Empty);

            // A host that is not a material is not an error here; the table is simply accepted.
            Melmedex.EngineeringData.Material.IMaterial material = host as Melmedex.EngineeringData.Material.IMaterial;
            if (material == null)
                return;

            // Properties not supported by the active container filter are skipped, so their
            // mismatched row counts never surface.
            if (!Utilities.FilterInformation.IsSupportedMaterialProperty(Utilities.FilterInformation.ActiveContainerFilter, material, variableTable.TypeName, variableTable.QualifierColl))
                return;

            IVariableColl independents = variableTable.Independents;
            System.Collections.Generic.List<string> independentNames = new System.Collections.Generic.List<string>();
            // Joined with "::" between names, e.g. two independents "Temperature" and "Frequency"
            // give "Temperature::Frequency"; the first name gets no separator.
            string independentTypes = string.Empty;
            foreach (Melmedex.EngineeringData.Core.IDataVariable independent in independents)
            {
                if (independentNames.Count > 0)
                    independentTypes += "::";

                independentTypes += independent.TypeName;
                independentNames.Add(independent.TypeName);
            }

            // The sort key is the joined independent type names; the cast yields null if the
            // result is not a sorted table, and the loop below would then throw.
            ISortedVariableTable sortedProperty = variableTable.GetSortedRowSet(independentTypes) as ISortedVariableTable;
            // -1 marks that no group has been seen yet, so the first group only sets the reference
            // count.
            int count = -1;
            foreach (ISortedVariableTable sortedSet in sortedProperty.UniqueSet)
            {
                // The count > 0 test means a leading empty group sets no reference, so the next
                // group becomes the reference instead. E.g. group sizes 3, 3, 4 fail on the third
                // group.
                if (count > 0 && (count != sortedSet.Count))
                {
                    validationResult.Message = Locale.DataPointCountMismatch(variableTable.TypeName) ;
                    validationResult.IsValid = false;
                    // Only the first mismatch is reported; later groups are not examined.
                    break;
                }

                count = sortedSet.Count;
            }
        }
    }

}
