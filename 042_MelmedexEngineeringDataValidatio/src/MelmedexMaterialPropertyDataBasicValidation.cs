using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Basic Validation for Material Property Data.
    /// </summary>
    public class MelmedexMaterialPropertyDataBasicValidation : IVariableTableValidation
    {
        /// <summary>
        /// Specifies whether validation will be performed on a given property.
        /// </summary>
        public bool CanValidate(IVariableTable hostPropertyData, object hostMaterial)
        {
            return true;
        }

        /// <summary>
        /// Validates the given property
        /// </summary>
        /// <param name="hostPropertyData">Material Property Data from VSAT Host.</param>
        /// <param name="validationResult">Validation Results</param>
        public void Validate(IVariableTable hostPropertyData, object hostMaterial, out ValidationResult validationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            string dataDisplayedName = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(hostPropertyData.TypeName, hostPropertyData.DefinitionMethod, hostPropertyData.DefinitionAffix, hostPropertyData.Behavior, "prefix", false);

            // A table with no variables has nothing to compare and passes.
            if (hostPropertyData.Variables == null ||
                hostPropertyData.Variables.Count == 0)
            {
                return;
            }

            DataReference parent = null;
            IMaterialProperty hostProperty = null;
           
            if (hostPropertyData.TypeName == "Zero-Thermal-Strain Reference Temperature")
            {
                DataReference propDataReference = Addin.GetPropertyDataDataReference(hostPropertyData.ID);
                parent = Addin.GetParentRelation(propDataReference);
                hostProperty = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<IMaterialProperty>(parent);
                // When the reference temperature is hidden for its property, the table is not
                // checked.
                if (!UtilHelper.IsZeroThermalStrainRefTVisible(hostProperty, hostPropertyData.QualifierColl))
                {
                    return;
                }
            }
            
            if (hostPropertyData.RowsCount == 0)
            {
                // NOTE: Had to filter out for Damage so that one bad Damage property data set wouldn't hold up validation of everything
                //       in this material. This situation (Damage validation) shouldn't be a validation. In fact, if there is a solution for 
                //       the Damage validation this filter line will be removed.
                if (hostPropertyData.Name == "Damage Initiation Criteria")
                    return;

                // An empty table fails, except for the damage criteria table returned above.
                validationResult.Message = Locale.HasNoData(dataDisplayedName);
                validationResult.IsValid = false;
                return;
            }
            else if(hostPropertyData.RowsCount == 1)
                { return; }

            // NOTE: Couldn't find an easy way to determine if n data sets exist on the property
            // This validation is only valid if one data set exists
            parent = parent ?? Addin.GetParentRelation(Addin.GetPropertyDataDataReference(hostPropertyData.ID));
            // The parent is resolved here only if the reference-temperature branch did not already
            // do it; hostProperty is dereferenced without a null check.
            hostProperty = hostProperty ?? Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<IMaterialProperty>(parent);
            // Test data and viscoelastic tables are allowed to repeat independent values.
            if (hostProperty.TypeName == "Uniaxial Plastic Strain Test Data" ||
                hostProperty.TypeName == "Shear Data - Viscoelastic" ||
                hostProperty.TypeName == "Bulk Data - Viscoelastic")
                return;

            IVariableColl variables = hostPropertyData.Independents;
            List<string> indeps = new List<string>();

            // We need to handle fields
            if (hostPropertyData.PrimaryIndependent != null)
            {
                indeps.Add(hostPropertyData.PrimaryIndependent.TypeName);
            }

            // For each column
            foreach (IDataVariable var in variables)
            {
                indeps.Add(var.TypeName);
            }

            if (indeps.Count > 0)
            {
                // Rows are grouped by the first independent; each unique subset is then sorted on
                // the rest.
                ISortedVariableTable sortedVarTable = hostPropertyData.GetSortedRowSet(indeps[0]);

                // Could be more than one unique set
                foreach (ISortedVariableTable uniqueSubSet in sortedVarTable.UniqueSet)
                {
                    if (indeps.Count > 1)
                    {
                        // Resort on the other independents...basically doing a 2nd sort by variable type name
                        string orderBy = string.Empty;
                        // Names are joined with "::", so ["T","A","B"] gives the sort key "A::B".
                        for (int i = 1; i < indeps.Count; ++i)
                        {
                            orderBy += indeps[i];
                            if (indeps.Count > 2 && i < indeps.Count - 1)
                            {
                                orderBy += "::";
                            }
                        }

                        uniqueSubSet.OrderBy = orderBy;
                    }
                    // Now search for adjacent rows with the same value
                    for (int i = 0; i < uniqueSubSet.Count - 1; ++i)
                    {
                        bool areEquivalent = true;
                        foreach (string varName in indeps)
                        {
                            double vala = uniqueSubSet.GetDatum(i, varName, string.Empty).Value;
                            double valb = uniqueSubSet.GetDatum(i + 1, varName, string.Empty).Value;

                            if (!Util.DBL_Equal(vala, valb))
                            {
                                areEquivalent = false;
                                break;
                            }
                        }

                        // The first duplicate row pair ends validation.
                        if (areEquivalent)
                        {
                            validationResult.Message = Locale.DuplicateIndependentValues;
                            validationResult.IsValid = false;
                            return;
                        }
                    }
                }
            }
        }
    }
}
