#region directives

using System;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using System.Collections.Generic;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities;

#endregion

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// This class validates the data of a specified material variable.
    /// </summary>
    public class MelmedexMaterialVariableDataRangeValidation : IVariableValidation
    {
        /// <summary>
        /// Defaults meaning unbounded; ValidateWithinRange recognises an unbounded side by
        /// comparing against these exact values.
        /// </summary>
        private static double m_dLowerBound = double.MinValue;
        private static double m_dUpperBound = double.MaxValue;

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
            // Bug 106941: Single Data Point can be specified for Incompressibility Parameter only.
            if ((hostPropertyData.TypeName == "Response Function") && (materialVariable.TypeName == "Incompressibility Parameter Di"))
            {
                // A Response Function table may hold a single data point for this parameter, so
                // the range checks are skipped for it.
                return false;
            }
            // ignore validation of CZM debonding mode variable.
            if (Melmedex.EngineeringData.Material.Utility.IsCZMDebondingModeVariableRO(materialVariable))
            {
                return false;
            }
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
            string message = string.Empty;
            validationResult = new ValidationResult(true, string.Empty);
            dataValidationResult = new DataValidationResult();
            // Option variables hold choices rather than numbers, so there is no range to check.
            if (materialVariable is OptionsVariableClass)
            {
                return;
            }
            if (materialVariable.DatumColl.Count == 0)
            {
                return;
            }

            // ignore single data point of the independent variable, unless it is a field variable with undefined value.
            if (hostPropertyData!=null && hostPropertyData.PrimaryIndependent == materialVariable && materialVariable.DatumColl.Count == 1)
            {
                // A single independent point is skipped unless it is a field variable whose value
                // is undefined; that case still goes through the checks so the undefined value is
                // reported.
                if (materialVariable.GetQualifierByName("Field Variable") == null || !Melmedex.EngineeringData.Core.Util.IsUndefinedValue(materialVariable.GetDatum(0, false).Value))
                {
                    return;
                }
            }

            string defaultUnits = materialVariable.DefaultUnits;
            double dLowerBound = m_dLowerBound;
            double dUpperBound = m_dUpperBound;

            //get lower and upper bound in terms of defaultunit.
            if (materialVariable.LowerBound != null)
            {
                // A bound with no unit, or the "[undefval]" unit, is taken as raw, with no
                // conversion.
                if (string.IsNullOrEmpty(materialVariable.LowerBound.Unit) || materialVariable.LowerBound.Unit == "[undefval]")
                {
                    dLowerBound = materialVariable.LowerBound.Value;
                }
                else
                {
                    // Bounds are converted to the default units so they compare like-for-like with
                    // the converted data values.
                    dLowerBound = materialVariable.LowerBound.GetConvertedDatum(defaultUnits, materialVariable.QuantityType).Value;
                }
            }

            if (materialVariable.UpperBound != null)
            {
                if (string.IsNullOrEmpty(materialVariable.UpperBound.Unit) || materialVariable.UpperBound.Unit == "[undefval]")
                {
                    dUpperBound = materialVariable.UpperBound.Value;
                }
                else
                {
                    dUpperBound = materialVariable.UpperBound.GetConvertedDatum(defaultUnits, materialVariable.QuantityType).Value;
                }
            }

            int indexWithUndefinedValue = 0;
            // Without a sorted view, the datum index is both the check position and the result
            // key.
            if (hostPropertyDataSorted == null)
            {
                for (int idx = 0; idx < materialVariable.DatumColl.Count; ++idx)
                {
                    //always ask for the default unit bounds for comparison.
                    double dValue = materialVariable.GetConvertedDatum((uint)idx, defaultUnits, true).Value;
                    bool undefinedValue = false;
                    bool result = ValidateWithinRange(materialVariable, idx, dValue, dLowerBound, dUpperBound, materialVariable.Name, out undefinedValue, out message);
                    if (undefinedValue)
                        indexWithUndefinedValue++;
                    dataValidationResult.DataValidation[(uint)idx] = new ValidationResult(result, message);
                    if (!result && validationResult.IsValid)
                    {
                        validationResult.Message = message;
                        validationResult.IsValid = false;
                    }
                }

                // Also reached when the sorted table is null, so ValidateUniqueIndependentColl
                // then falls back to raw indices.
                if ( (materialVariable == hostPropertyData.PrimaryIndependent) && !this.NonUniqueValuesAllowed(hostPropertyData))
                {
                    this.ValidateUniqueIndependentColl(materialVariable.DatumColl, hostPropertyDataSorted, validationResult, dataValidationResult);
                }
            }
            else
            {                
                // lastIdx counts sorted positions for the minimum-entries test.
                int lastIdx = 0;
                int originalIndex = 0;
                Melviren.TabularData.IVariableDataIter iter = hostPropertyDataSorted.GetIterator(materialVariable.TypeName);
                // Collects values in sorted order so the duplicate check sees the same order as
                // the sorted table indices.
                IDatumColl datumColl = new DatumCollClass();
                while (iter.MoveNext())
                {
                    double dValue;
                    string sUnit = string.Empty;
                    if (iter.Current is Quantity)
                    {
                        dValue = (iter.Current as Quantity).Value;
                        sUnit = (iter.Current as Quantity).Unit;
                    }
                    else
                    {
                        dValue = (double)iter.Current;
                    }
                    IDatum datum = datumColl.AddNew();
                    datum.SetValue(dValue, sUnit);
                    // Results are keyed by original row index so they line up with the unsorted
                    // table.
                    int index = hostPropertyDataSorted.GetOriginalIndex(originalIndex++);
                    bool undefinedValue = false;
                    bool result = ValidateWithinRange(materialVariable, lastIdx++, dValue, dLowerBound, dUpperBound, materialVariable.Name, out undefinedValue, out message);
                    if (undefinedValue)
                        indexWithUndefinedValue++;
                    dataValidationResult.DataValidation[(uint)index] = new ValidationResult(result, message);                   
                    if (!result && validationResult.IsValid)
                    {
                        validationResult.Message = message;
                        validationResult.IsValid = false;
                    }
                }

                if ((materialVariable == hostPropertyData.PrimaryIndependent) && !this.NonUniqueValuesAllowed(hostPropertyData))
                {
                    this.ValidateUniqueIndependentColl(datumColl, hostPropertyDataSorted, validationResult, dataValidationResult);
                }
            }

            // When no entries are required and every value is undefined, the variable is treated
            // as unset and the earlier errors are cleared.
            if (materialVariable.MinEntries == 0 && indexWithUndefinedValue == materialVariable.DatumColl.Count)
            {
                validationResult.IsValid = true;
                validationResult.Message = string.Empty;
            }
            else if(indexWithUndefinedValue > 0)
            {
                validationResult.IsValid = false;
                validationResult.Message = Locale.UndefinedValue(materialVariable.Name);
            }

            return;
        }

        /// <summary>
        /// Validate the variable with the specified range value.
        /// </summary>
        /// <param name="variable">The material variable to validate.</param>
        /// <param name="datumIdx">datum index</param>
        /// <param name="varValue">variable vable</param>
        /// <param name="dLowerBound">dLowerBound</param>
        /// <param name="dUpperBound">dUpperBound</param>
        /// <param name="varName">Name of the variable</param>
        /// <param name="undefinedValue">true if datum has undefined value.</param>
        /// <param name="message">outp[ut message</param>
        /// <returns></returns>
        bool ValidateWithinRange(Melmedex.EngineeringData.Core.IDataVariable variable, int datumIdx, double varValue, double dLowerBound, double dUpperBound, string varName, out bool undefinedValue, out string message)
        {
            message = string.Empty;
            undefinedValue = false;

            // if datumIdx(zero based) is greater than the min entries of the variable, then the undefined value error is not valid for this datum.
            int pos = datumIdx + 1;
            // pos is 1-based; undefined values are only an error once the position reaches
            // MinEntries. E.g. with MinEntries 2, index 0 may be undefined but index 1 may not.
            if (pos >= variable.MinEntries && Melmedex.EngineeringData.Core.Util.IsUndefinedValue(varValue))
            {
                message = Locale.UndefinedValue(varName);
                undefinedValue = true;
                return false;
            }

            // Don't check if it's undefined value, because undefined is allowed when variable has occurence set to zero or less
            // Also, don't have to check if it's undefined unit, because that is covered in qualifier check earlier
            if (varValue < dLowerBound || varValue > dUpperBound)
            {
                // Special case for positive or negative only.
                bool hasLowerBounds = !(dLowerBound == double.MinValue);
                // Exact comparison against the unbounded defaults tells a real bound from an
                // absent one.
                bool hasUpperBounds = !(dUpperBound == double.MaxValue);

                // The checks below pick a clearer message for common sign-only bounds; the general
                // range message follows when none applies.
                if (dLowerBound == 0.0)
                {
                    // Supports only Positive rules or nothing
                    if (hasUpperBounds)
                        message = Locale.VariableRange(varName, 0.0, dUpperBound);
                    else
                        message = Locale.VariablePositive(varName);
                }
                else if (dLowerBound == double.Epsilon)
                {
                    // With double.Epsilon as the lower bound and an upper bound present, message
                    // stays empty and the general range message is used.
                    if (!hasUpperBounds)
                        message = Locale.VariableGreaterThanZero(varName);
                }
                else if (dUpperBound == -double.Epsilon)
                {
                    if (!hasLowerBounds)
                        message = Locale.VariableNegative(varName);
                }
                else if (dUpperBound == 0.0)
                {
                    if (hasLowerBounds) // There's a LowerBound & 0 upper bound with value = -1e-300
                        message = Locale.VariableNegative(varName);
                    else                // Supports only Negative rules
                        message = Locale.VariableNegative(varName);
                }

                // Combination case like [-1, 1],[0,10],[0.5, 4.7],[-infinity, 10]...
                if (string.IsNullOrEmpty(message))
                    message = Locale.VariableRange(varName, dLowerBound, dUpperBound);

                // Out-of-range values fail whichever message was chosen.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method to check data validation if there are any duplicate independent values.
        /// </summary>
        /// <param name="datumColl">Datum collection</param>
        /// <param name="hostPropertyDataSorted">Sorted variable table</param>
        /// <param name="validationResult">Validation result of the variable table</param>
        /// <param name="dataValidationResult">Data Validation Result of the variable table</param>
        private void ValidateUniqueIndependentColl(IDatumColl datumColl, ISortedVariableTable hostPropertyDataSorted, ValidationResult validationResult, DataValidationResult dataValidationResult)
        {
            int index = 0;
            Dictionary<double, ValidationResult> dependentDictionary = new Dictionary<double, ValidationResult>();
            foreach (IDatum independent in datumColl)
            {
                // Maps the sorted position back to the original row so flags land on the right row
                // result.
                uint originalIndex = hostPropertyDataSorted != null ? (uint)hostPropertyDataSorted.GetOriginalIndex(index) : (uint)index;
                // Keys use exact double equality, so two values are duplicates only if
                // bit-identical.
                if (dependentDictionary.ContainsKey(independent.Value))
                {
                    // Only the first error on a row is kept; a row already invalid keeps its
                    // earlier message.
                    if (dataValidationResult.DataValidation.ContainsKey(originalIndex) && dataValidationResult.DataValidation[originalIndex].IsValid)
                    {
                        dataValidationResult.DataValidation[originalIndex].IsValid = false;
                        dataValidationResult.DataValidation[originalIndex].Message = Locale.DuplicateIndependentValues;
                    }
                    if (validationResult.IsValid)
                    {
                        validationResult.IsValid = false;
                        validationResult.Message = Locale.DuplicateIndependentValues;
                    }
                    // The first occurrence of the value is flagged as well, so both rows of a
                    // duplicate pair are marked.
                    if (dependentDictionary[independent.Value].IsValid)
                    {
                        dependentDictionary[independent.Value].IsValid = false;
                        dependentDictionary[independent.Value].Message = Locale.DuplicateIndependentValues;
                    }
                }
                else if (dataValidationResult.DataValidation.ContainsKey(originalIndex))
                {
                    dependentDictionary[independent.Value] = dataValidationResult.DataValidation[originalIndex];
                }
                index++;
            }
        }
        
        /// <summary>
        /// This method is used to validate data for the specified material Variable by rowIndex.
        /// </summary>
        /// <param name="materialVariable">The material variable to validate.</param>
        /// <param name="hostPropertyData">The host property data of the property set.</param>
        /// <param name="hostMaterial">The host material of the validator</param>
        /// <param name="index">The zero-based row index of desired row</param>
        /// <param name="isSupported">Determines whether the validation rule is supported or not.</param>
        /// <param name="message">The message explaining the validation error.</param>
        /// <returns>Determines whether the data is valid or not.</returns>
        public bool ValidateByIndex(Melmedex.EngineeringData.Core.IDataVariable materialVariable, Melmedex.EngineeringData.Core.IVariableTable hostPropertyData, object hostMaterial, uint index, out bool isSupported, out string message)
        {
            isSupported = true;
            message = string.Empty;

            // skip validation for independent variable table.
            if (hostPropertyData!=null && hostPropertyData.PrimaryIndependent == materialVariable && materialVariable.DatumColl.Count == 1)
            {
                // A single-row independent table is accepted without checks.
                return true;
            }

            // enough entries and new value is undefined ==> invalid
            uint position = index + 1; // 1 based
            double var = materialVariable.GetDatum(index, false).Value;
            bool undefinedValue = Melmedex.EngineeringData.Core.Util.IsUndefinedValue(var);

            // ignore single point with undefined value
            if (materialVariable.MinEntries == 0 && undefinedValue)
            {
                // With no required entries, undefined values are fine only if all of them are
                // undefined; a mix is rejected.
                int numOfUndefined = 0;
                foreach (IDatum datum in materialVariable.DatumColl)
                {
                    if (Melmedex.EngineeringData.Core.Util.IsUndefinedValue(datum.Value))
                        numOfUndefined++;
                }
                if (numOfUndefined != materialVariable.DatumColl.Count && numOfUndefined > 0)
                {
                    message = Locale.UndefinedValue(materialVariable.Name);
                    return false;
                }
            }
            else
            {
                // position is 1-based here, matching ValidateWithinRange.
                if (position >= materialVariable.MinEntries && undefinedValue)
                {
                    message = Locale.UndefinedValue(materialVariable.Name);
                    return false;
                }
            }

            // Independents can't have duplicate rows (not applicable to dependents)
            try
            {
                if (!materialVariable.Dependent)
                {
                    // Gathers each distinct independent column once, starting with this variable's
                    // own column; reference equality stops a repeat.
                    List<IDatumColl> lDatumCollIndependent = new List<IDatumColl>();
                    lDatumCollIndependent.Add(materialVariable.DatumColl);
                    if ((hostPropertyData.PrimaryIndependent != null) && (!lDatumCollIndependent.Contains(hostPropertyData.PrimaryIndependent.DatumColl)))
                        lDatumCollIndependent.Add(hostPropertyData.PrimaryIndependent.DatumColl);
                    foreach (Melmedex.EngineeringData.Core.IDataVariable independent in hostPropertyData.Independents)
                    {
                        if (!lDatumCollIndependent.Contains(independent.DatumColl))
                            lDatumCollIndependent.Add(independent.DatumColl);
                    }

                    List<IDatum> lIndependentIndex = new List<IDatum>();
                    foreach (IDatumColl datumColl in lDatumCollIndependent)
                    {
                        IDatum datum = datumColl.Get((int)index);
                        lIndependentIndex.Add(datum);
                    }

                    // A row is a duplicate only when every independent column matches within
                    // DBL_Equal tolerance.
                    for (int jrow = 0; jrow < hostPropertyData.RowsCount; ++jrow)
                    {
                        if (index != jrow)
                        {
                            bool bsame = true;

                            for (int i = 0; i < lDatumCollIndependent.Count; i++)
                            {
                                IDatum irowDatum = lIndependentIndex[i];

                                IDatum datum_ = lDatumCollIndependent[i].Get(jrow);
                                //Ignore units here, because variables are also validated for units which will catch this. And this is only informative.
                                if (!Melmedex.EngineeringData.Core.Util.DBL_Equal(datum_.Value, irowDatum.Value))
                                {
                                    bsame = false;
                                    break;
                                }
                            }
                            if (bsame)
                            {
                                message = Locale.DuplicateIndependentValues;
                                return false;
                            }
                        }
                    }
                }
            }
            catch
            {
                // dont have the second host or some way of determining duplicates
            }

          
            string defaultUnits = materialVariable.DefaultUnits;
            double dLowerBound = m_dLowerBound ;
            double dUpperBound =  m_dUpperBound ;

            //get lower and upper bound in terms of defaultunit.
            if (materialVariable.LowerBound != null)
            {
                if (string.IsNullOrEmpty(materialVariable.LowerBound.Unit) || materialVariable.LowerBound.Unit == "[undefval]")
                {
                    dLowerBound = materialVariable.LowerBound.Value;
                }
                else
                {
                    dLowerBound = materialVariable.LowerBound.GetConvertedDatum(defaultUnits, materialVariable.QuantityType).Value;
                }
            }

            if (materialVariable.UpperBound != null)
            {
                if (string.IsNullOrEmpty(materialVariable.UpperBound.Unit) || materialVariable.UpperBound.Unit == "[undefval]")
                {
                    dUpperBound = materialVariable.UpperBound.Value;
                }
                else
                {
                    dUpperBound = materialVariable.UpperBound.GetConvertedDatum(defaultUnits, materialVariable.QuantityType).Value;
                }
            }

            // Range Checking
            double dValue = materialVariable.GetConvertedDatum(index, defaultUnits, true).Value;
            if (dValue >= dLowerBound && dValue <= dUpperBound)
                return true;

            message = Locale.VariableRange(materialVariable.Name, dLowerBound, dUpperBound);
            return false;
        }

        #region PRIVATE METHODS

        /// <summary>
        /// Method to chck if the property data has non-unique values allowed for independent.
        /// </summary>
        /// <param name="hostPropertyData">Variable table that needs to be checked</param>
        /// <returns>TRUE if the independent coll can have duplicate values or FALSE is the independent coll has unique values</returns>
        private bool NonUniqueValuesAllowed(IVariableTable hostPropertyData)
        {
            // Looks up the owning property through the project context; throws if the bind yields
            // null.
            Melmedex.Core.DataModel.DataReference propertyDataRelation = DataModel.Addin.GetParentRelation(DataModel.Addin.GetPropertyDataDataReference(hostPropertyData.ID));

            Melmedex.EngineeringData.Material.IMaterialProperty materialProperty = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<Melmedex.EngineeringData.Material.IMaterialProperty>(propertyDataRelation);
            // These property types may repeat independent values legitimately.
            if (materialProperty.TypeName == "Uniaxial Plastic Strain Test Data" || materialProperty.TypeName == "Shear Data - Viscoelastic" || materialProperty.TypeName == "Bulk Data - Viscoelastic")
                return true;

            return false;
        }

        #endregion
    }
}
