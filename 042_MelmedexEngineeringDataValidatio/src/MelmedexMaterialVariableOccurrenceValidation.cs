#region directives

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

#endregion

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// This class validates the occurrence of a specified material variable against its occurrence area defined in the corresponding material xml.
    /// </summary>
    public class MelmedexMaterialVariableOccurrenceValidation : IVariableValidation
    {
        /// <summary>
        /// This method is used to check validator against material variables.
        /// </summary>
        /// <param name="materialVariable">The material variable to validate.</param>
        /// <param name="hostPropertyData">The host property data of the property set.</param>
        /// <param name="hostPropertyDataSorted">The sorted host property data of the property set.</param>
        /// <param name="hostMaterial">The host material of the validator</param>
        /// <returns>Return boolean flag determined whether the validator supports the specified material variable.</returns>
        public bool CanValidate(Melmedex.EngineeringData.Core.IDataVariable materialVariable, Melmedex.EngineeringData.Core.IVariableTable hostPropertyData, Melmedex.EngineeringData.Core.ISortedVariableTable hostPropertyDataSorted, object hostMaterial)
        {
            // Accepts every variable; the branches in Validate decide what applies.
            return true;
        }

        /// <summary>
        /// This method is used to validate material variable data.
        /// </summary>
        /// <param name="materialVariable">The material variable to validate.</param>
        /// <param name="hostPropertyData">The host property data of the property set.</param>
        /// <param name="hostPropertyDataSorted">The sorted host property data of the property set.</param>
        /// <param name="hostMaterial">The host material of the validator</param>
        /// <param name="validationResult">Result gets set to validation status and a message explaining any validation error.</param>
        /// <param name="dataValidationResult">Data Validaion Result</param>
        public void Validate(Melmedex.EngineeringData.Core.IDataVariable materialVariable, Melmedex.EngineeringData.Core.IVariableTable hostPropertyData, 
            Melmedex.EngineeringData.Core.ISortedVariableTable hostPropertyDataSorted, object hostMaterial, out ValidationResult validationResult, out DataValidationResult dataValidationResult)
        {
            validationResult = new ValidationResult(true, string.Empty);
            dataValidationResult = new DataValidationResult();

            Melmedex.EngineeringData.Material.IMaterialProperty property = null;

            // When the host material has a Chaboche kinematic hardening property, only the
            // size-limit check below runs and the usual occurrence checks are skipped. Throws if
            // the host is not a material.
            property = (hostMaterial as Melmedex.EngineeringData.Material.IMaterial).GetPropertyByType("Kinematic Hardening") as Melmedex.EngineeringData.Material.IMaterialProperty;
            if (property != null && property.DefinitionMethod == "Chaboche")
            {
                int numRows = hostPropertyData.RowsCount;
                if (numRows > 0)
                {
                    IDatumColl row = hostPropertyData.GetRow(0, false);
                    // Subtracting 2 takes off the temperature column and one more column from the
                    // row width; numModels is taken from the first row only.
                    int numModels = row.Count - 2;  // temperature column

                    int rowsize = materialVariable.DatumColl.Count;
                    // Each row expands to 1 + numModels entries, and the total must not exceed
                    // 1000. E.g. 3 models allow 250 rows.
                    if (numRows * (1 + numModels) > 1000)
                    {
                        validationResult.Message = Locale.TooManyTemperaturesForNumberOfKinematicModels(materialVariable.Name);
                        validationResult.IsValid = false;
                    }
                    for (uint irow = 0; irow < rowsize; irow++)
                    {
                        // Marks rows from the first one whose cumulative total passes 1000.
                        if ((irow + 1) * (1 + numModels) <= 1000)
                        {
                            dataValidationResult.DataValidation[irow] = new ValidationResult(true, string.Empty);
                        }
                        else
                        {
                            dataValidationResult.DataValidation[irow] = new ValidationResult(false, validationResult.Message);
                        }
                    }
                }
                return;
            }

            // With no independents, occurrences are counted from the variable's own data.
            if (hostPropertyData.Independents.Count == 0)
            {
                int rowsize = materialVariable.DatumColl.Count;
                if (rowsize < materialVariable.MinEntries)
                {
                    // Bug 71539: Special case for Zero-Thermal-Strain Reference Temperature with Relative Secant type
                    // Relative Secant Coefficient always hides the Zero-Thermal-Strain Reference Temperature, checking
                    // just the type is not visible would throw a bunch of warnings saying the minimum occurrences is not met

                    if (hostPropertyData.TypeName == "Zero-Thermal-Strain Reference Temperature")
                    {
                        Melmedex.Core.DataModel.DataReference propertyDataRelation = DataModel.Addin.GetParentRelation(DataModel.Addin.GetPropertyDataDataReference(hostPropertyData.ID));
                        Melmedex.EngineeringData.Material.IMaterialProperty materialProperty = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<Melmedex.EngineeringData.Material.IMaterialProperty>(propertyDataRelation);
                        // When the reference temperature is hidden, a missing value is not
                        // reported.
                        if (!Melmedex.EngineeringData.Utilities.UtilHelper.IsZeroThermalStrainRefTVisible(materialProperty, hostPropertyData.QualifierColl))
                            return;
                    }

                    validationResult.Message = Locale.VariableMinOccurrences(materialVariable.Name, materialVariable.MinEntries);
                    validationResult.IsValid = false;
                    return;
                }
                else if (rowsize > materialVariable.MaxEntries)
                {
                    validationResult.Message = Locale.VariableMaxOccurrences(materialVariable.Name, materialVariable.MaxEntries);
                    validationResult.IsValid = false;
                    for (uint irow = 0; irow < rowsize; irow++)
                    {
                        // Only rows with index below MaxEntries are marked valid.
                        if ((long)irow < materialVariable.MaxEntries)
                        {
                            dataValidationResult.DataValidation[irow] = new ValidationResult(true, string.Empty);
                        }
                        else
                        {
                            dataValidationResult.DataValidation[irow] = new ValidationResult(false, validationResult.Message);
                        }
                    }
                    return;
                }
                else
                {
                    for (uint irow = 0; irow < rowsize; irow++)
                    {
                        dataValidationResult.DataValidation[irow] = new ValidationResult(true, string.Empty);
                    }                    
                }
            }
            else if (hostPropertyData.Independents.GetByType(materialVariable.TypeName) == null)
            {
                int rowsize = hostPropertyDataSorted.Count;
                if (rowsize < materialVariable.MinEntries)
                {
                    validationResult.Message = Locale.VariableMinOccurrences(materialVariable.Name, materialVariable.MinEntries);
                    validationResult.IsValid = false;
                    return;
                }
                else if (rowsize > materialVariable.MaxEntries)
                {
                    validationResult.Message = Locale.VariableMaxOccurrences(materialVariable.Name, materialVariable.MaxEntries);
                    validationResult.IsValid = false;

                    
                    for (uint irow = 0; irow < rowsize; irow++)
                    {
                        // Results are keyed by original row index, not sorted position.
                        uint index = (uint)hostPropertyDataSorted.GetOriginalIndex((int)irow);
                        if ((long)irow < materialVariable.MaxEntries)
                        {
                            dataValidationResult.DataValidation[index] = new ValidationResult(true, string.Empty);
                        }
                        else
                        {
                            dataValidationResult.DataValidation[index] = new ValidationResult(false, validationResult.Message);
                        }
                    }

                    return;
                }
                else
                {
                    for (uint irow = 0; irow < rowsize; irow++)
                    {
                        uint index = (uint)hostPropertyDataSorted.GetOriginalIndex((int)irow);
                        dataValidationResult.DataValidation[index] = new ValidationResult(true, string.Empty);
                    }                    
                }
            }
            else if (hostPropertyData.Independents.Count <= 1)
            {
                // n counts unique independent groups; every row in group n fails once n passes
                // MaxEntries.
                int n = 0;
                ISortedTableColl hostSortedUniqueSet = hostPropertyDataSorted.UniqueSet;
                foreach (ISortedVariableTable hostSorted in hostSortedUniqueSet)
                {
                    n++; // bump to 1 based
                    uint irow = ((uint)(n - 1));
                    int lastIdx = 0;
                    Melviren.TabularData.IVariableDataIter iter = hostSorted.GetIterator(materialVariable.TypeName);
                    string msg = Locale.VariableMaxOccurrences(materialVariable.Name, materialVariable.MaxEntries);
                    while (iter.MoveNext())
                    {                        
                        // irow from the line above is overwritten before use.
                        irow = (uint)hostSorted.GetOriginalIndex(lastIdx++);
                        if (n > materialVariable.MaxEntries)
                        {
                            dataValidationResult.DataValidation[irow] = new ValidationResult(false, msg);
                            if (validationResult.IsValid)
                            {
                                validationResult.Message = msg;
                                validationResult.IsValid = false;
                            }
                        }
                        else
                        {
                            dataValidationResult.DataValidation[irow] = new ValidationResult(true, string.Empty);
                        }
                    }
                }
                // When this variable is an independent and there are two or more independents, no
                // branch matches and the result stays valid.
                return;
            }
            
        }
    }
}
