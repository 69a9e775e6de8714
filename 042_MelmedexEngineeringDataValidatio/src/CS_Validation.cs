/*
 * Checks the rows of material property tables and reports which rows are invalid. Two validators
 * share one pattern: `CanValidate` decides from the property's type name, definition method and
 * behavior whether the validator applies, and `Validate` fills one overall result plus a per-row
 * result map. The material validator walks the rows in sorted order and checks each one with
 * `ValidateByIndex`. That method runs the category-specific rules and then two shared checks, both
 * of which write into the same result object. The anisotropic validator rebuilds a symmetric 6x6
 * stiffness matrix from the table and tests it for positive definiteness by elimination. It then
 * copies that single outcome onto every datum of the variable.
 */
namespace Melmedex.EngineeringData.Validation
{
    using System;
    using System.Text;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Utilities;
    using Melviren.ComponentSystem;


    /// <summary>
    /// Per-row validator for several material categories: hardening curves, B-H curves, orthotropic
    /// permeability, hyperelastic models, strain-life parameters, orthotropic tables and fracture
    /// criteria. It compares category, method and variable names as exact strings.
    /// </summary>
    public class MelmedexMaterialVariableValidation : IVariableValidation
    {
        #region Validation
        /// <summary>
        /// Check if the current variableable can be validated with this class.
        /// </summary>
        /// <param name="materialVariable">Validated variable</param>
        /// <param name="hostPropertyData">Host property data associated to this variableable</param>
        /// <param name="hostPropertyDataSorted">Sorted host property data associated to this variableable</param>
        /// <param name="hostMaterial">Host material associated to this variableable</param>
        /// <returns>True if this validation can be used.</returns> 
        public bool CanValidate(IDataVariable materialVariable, IVariableTable hostPropertyData, ISortedVariableTable hostPropertyDataSorted, object hostMaterial)
        {
            // The branches are tested in order and the first match decides. For example, an
            // orthotropic "Relative Permeability" table is settled by its own branch and never
            // reaches the general orthotropic branch below.
            bool result = false;

            string propertyCategory = hostPropertyData.TypeName;
            string variableCategory = materialVariable.TypeName;

            string propertyCategoryDisplayName = LocaleHelper.GetFullDisplayNameForMaterialProperty(hostPropertyData.TypeName, hostPropertyData.DefinitionMethod, hostPropertyData.DefinitionAffix, hostPropertyData.Behavior);

            if (propertyCategory == "Demagnetization B-H Curve")
            {
                result = true;
            }
            else if ((propertyCategory == "Kinematic Hardening" || propertyCategory == "Isotropic Hardening")
                     && (hostPropertyData.DefinitionMethod == "Multilinear" || hostPropertyData.DefinitionMethod == "Bilinear"))
            {
                // Bilinear hardening is only validated for its "Tangent Modulus" variable. Its
                // other variables return false.
                if (hostPropertyData.DefinitionMethod == "Multilinear")
                {
                    result = true;
                }
                else if (hostPropertyData.DefinitionMethod == "Bilinear")
                {
                    if (variableCategory == "Tangent Modulus")
                    {
                        result = true;
                    }
                }
            }
            else if (propertyCategory == "B-H Curve")
            {
                result = true;
            }
            else if (propertyCategory == "Relative Permeability" && hostPropertyData.Behavior == "Orthotropic")
            {
                // The cast assumes hostMaterial is an IMaterial. Without a B-H Curve property only
                // the X direction is validated, matching the X-only positivity rule in
                // ValidateByIndex.
                IMaterialProperty currentProp = ((IMaterial)hostMaterial).GetPropertyByType("B-H Curve");
                if (currentProp == null)
                {
                    if (variableCategory != "Relative Permeability X direction")
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    result = true;
                }
            }
            else if (propertyCategory == "Mooney-Rivlin" || propertyCategory == "Neo-Hookean" ||
                      propertyCategory == "Polynomial" || propertyCategory == "Yeoh" || propertyCategory == "Ogden" ||
                      propertyCategory == "Ogden Foam" || propertyCategory == "Extended Tube" || propertyCategory == "Mullins Effect")
            {
                result = true;
            }
            else if (propertyCategory == "Strain-Life Parameters")
            {
                result = true;
            }
            else if (hostPropertyData.Behavior == "Orthotropic")
            {
                // Orthotropic tables not matched above apply only when they carry a "Temperature"
                // variable.
                IDataVariable temp = hostPropertyData.GetVariableByType("Temperature");
                if (temp != null)
                {
                    result = true;
                }
            }
            else if (propertyCategory == "Linear Fracture Criterion" ||
                      propertyCategory == "Bilinear Fracture Criterion" || propertyCategory == "B-K Fracture Criterion" ||
                     propertyCategory == "Modified B-K Fracture Criterion" || propertyCategory == "Power Law Fracture Criterion")
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Validate a variableable, including the dependent variableables
        /// </summary>
        public void Validate(IDataVariable materialVariable, IVariableTable hostPropertyData, ISortedVariableTable hostPropertyDataSorted, object hostMaterial, out ValidationResult validationResult, out DataValidationResult dataValidationResult)
        {
            // Independent case
            validationResult = new ValidationResult(true, string.Empty, null);
            dataValidationResult = null;
            // The loop length is the variable's datum count, or the sorted table's count when a
            // sorted view is supplied.
            UInt32 dataSize = (UInt32)materialVariable.DatumColl.Count;
            if (hostPropertyDataSorted != null)
                dataSize = (UInt32)hostPropertyDataSorted.Count;

            dataValidationResult = new DataValidationResult();
            // Rows are visited in sorted order, but each result is stored under the row's original
            // index. For example, if sorted row 0 maps to original row 3, its result goes to
            // DataValidation[3].
            for (UInt32 i = 0; i < dataSize; i++)
            {
                UInt32 originalIndex = i;
                if (hostPropertyDataSorted != null)
                {
                    originalIndex = (UInt32)hostPropertyDataSorted.GetOriginalIndex((int)i);
                }

                ValidationResult dataResult = null;
                // ValidateByIndex takes the sorted index and resolves the original index itself,
                // because some rules compare a row with its sorted predecessor.
                ValidateByIndex(materialVariable, hostPropertyData, hostPropertyDataSorted, hostMaterial, i, out dataResult);

                // Only the first failing row replaces the overall result, so its message is the
                // one reported for the whole variable.
                if (validationResult.IsValid && !dataResult.IsValid)
                    validationResult = dataResult;

                dataValidationResult.DataValidation[originalIndex] = new ValidationResult(dataResult);
            }
        }
        #endregion

        /// <summary>
        /// Create a message for the validation summary view.
        /// </summary>
        void ValidateByIndex(IDataVariable materialVariable, IVariableTable hostPropertyData, ISortedVariableTable hostPropertyDataSorted, object hostMaterial, UInt32 sortedIndex, out ValidationResult validationResult)
        {
            // Data is read at originalIndex, while ordering decisions such as "first row" or
            // "previous row" use sortedIndex.
            UInt32 originalIndex = sortedIndex;
            if (hostPropertyDataSorted != null)
                originalIndex = (UInt32)hostPropertyDataSorted.GetOriginalIndex((int)sortedIndex);

            // Independent case
            validationResult = new ValidationResult(true, string.Empty, null);

            string propertyCategory = hostPropertyData.TypeName;
            string variableCategory = materialVariable.TypeName;
            if (propertyCategory == "Demagnetization B-H Curve")
            {
                // A demagnetization curve needs at least two rows. Otherwise every row reports the
                // same missing-data message.
                if (hostPropertyData.RowsCount < 2)
                {
                    string fullDisplayName = LocaleHelper.GetFullDisplayNameForMaterialProperty(hostPropertyData.TypeName, hostPropertyData.DefinitionMethod, hostPropertyData.DefinitionAffix, hostPropertyData.Behavior);
                    validationResult.Message = Locale.RequiresAdditionalData(fullDisplayName, 2);
                    validationResult.IsValid = false;
                    return;
                }

                // Only the first sorted row is checked. Its field intensity must be strictly
                // negative; for example, -900 passes while 0 or 50 fail.
                if (variableCategory == "Magnetic Field Intensity" && sortedIndex == 0)
                {
                    if (materialVariable.GetConvertedDatum(originalIndex, string.Empty, true).Value < 0)
                        return;

                    validationResult.Message = Locale.VariableNegative(variableCategory);
                    validationResult.IsValid = false;
                    return;
                }
                else if (variableCategory == "Magnetic Flux Density" && sortedIndex == 0)
                {
                    // The first flux density must equal zero within the tolerance used by
                    // DBL_Equal.
                    if (Util.DBL_Equal(materialVariable.GetConvertedDatum(originalIndex, string.Empty, true).Value, 0))
                        return;

                    validationResult.Message = Locale.FirstDatumMustBeZero(variableCategory);
                    validationResult.IsValid = false;
                    return;
                }
            }
            else if ((hostPropertyData.TypeName == "Kinematic Hardening" || hostPropertyData.TypeName == "Isotropic Hardening")
                          && hostPropertyData.DefinitionMethod == "Multilinear")
            {
                string fullDisplayName = LocaleHelper.GetFullDisplayNameForMaterialProperty(hostPropertyData.TypeName, hostPropertyData.DefinitionMethod, hostPropertyData.DefinitionAffix, hostPropertyData.Behavior);
                if (hostPropertyData.RowsCount < 2)
                {
                    validationResult.Message = Locale.RequiresAdditionalData(fullDisplayName, 2);
                    validationResult.IsValid = false;
                    return;
                }

                // Kinematic hardening groups the rows by temperature. Any single temperature curve
                // holding more than numberOfKinematicModels (100) points fails every row of the
                // table.
                if (hostPropertyData.TypeName == "Kinematic Hardening")
                {
                    ISortedVariableTable tempSortedCurves = hostPropertyData.GetSortedRowSet("Temperature");
                    int numberOfKinematicModels = 100;
                    foreach (ISortedVariableTable curve in tempSortedCurves.UniqueSet)
                    {
                        if (curve.Count > numberOfKinematicModels)
                        {
                            validationResult.Message = Locale.TooManyPointsForNumberOfKinematicModels(fullDisplayName, numberOfKinematicModels);
                            validationResult.IsValid = false;
                            return;
                        }
                    }
                }

                // Temperature values carry no curve rule of their own here, so they skip straight
                // to the end without the shared checks.
                if (variableCategory == "Temperature")
                    return;

                // The first sorted row starts the first curve, so its plastic strain (any variable
                // other than Stress) must be zero.
                if (sortedIndex == 0)
                {
                    if (variableCategory != "Stress")
                    {
                        if (Util.DBL_Equal(materialVariable.GetConvertedDatum(originalIndex, string.Empty, true).Value, 0))
                            return;

                        validationResult.Message = Locale.FirstDatumMustBeZero(variableCategory);
                        validationResult.IsValid = false;
                        return;
                    }
                }
                else if (sortedIndex > 0)
                {
                    IDataVariable currentTemp = hostPropertyData.GetVariableByType("Temperature");
                    if (currentTemp == null)
                    {
                        validationResult.Message = Locale.NoVariableExist(hostPropertyData, "Temperature");
                        validationResult.IsValid = false;
                        return;
                    }

                    IDatum tempDatum = currentTemp.GetConvertedDatum(originalIndex, string.Empty, true);
                    double temperature = tempDatum.Value;
                    // The previous row is the one just before this one in sorted order, mapped
                    // back to its original index. Without a sorted view it is simply the previous
                    // index.
                    int sortedIndexPrevious = hostPropertyDataSorted != null ? hostPropertyDataSorted.GetOriginalIndex((int)sortedIndex - 1) : (int)sortedIndex - 1;
                    // The previous temperature is converted into the current datum's unit, so the
                    // equality test compares like units.
                    double temperaturePrevious = currentTemp.GetConvertedDatum((UInt32)sortedIndexPrevious, tempDatum.Unit, true).Value;
                    // A temperature change marks the start of a new curve. For example, in sorted
                    // rows (20, strain 0), (20, 0.01), (100, ?), the third row begins a new curve,
                    // so its strain must be 0.
                    if (!Util.DBL_Equal(temperature, temperaturePrevious))
                    {
                        if (variableCategory != "Stress")
                        {
                            if (Util.DBL_Equal(materialVariable.GetConvertedDatum(originalIndex, string.Empty, true).Value, 0))
                                return;

                            validationResult.Message = Locale.FirstDatumMustBeZero(variableCategory);
                            validationResult.IsValid = false;
                            return;
                        }
                    }
                    else if (variableCategory == "Stress")
                    {
                        ValidationResult currentPlasticStrainResult = new ValidationResult(true, string.Empty, null);
                        IDataVariable currentPlasticStrain = hostPropertyData.GetVariableByType("Plastic Strain");
                        // At the same temperature, the Stress column takes over the result of
                        // validating Plastic Strain at this row. A slope error therefore shows on
                        // both columns. The shared checks at the end of this method still run
                        // afterwards.
                        ValidateByIndex(currentPlasticStrain, hostPropertyData, hostPropertyDataSorted, hostMaterial, sortedIndex, out currentPlasticStrainResult);
                        validationResult.IsValid = currentPlasticStrainResult.IsValid;
                        validationResult.Message = currentPlasticStrainResult.Message;
                    }
                    else
                    {
                        IDataVariable currentStress = hostPropertyData.GetVariableByType("Stress");
                        if (currentStress == null)
                        {
                            validationResult.Message = Locale.NoVariableExist(hostPropertyData, "Stress");
                            validationResult.IsValid = false;
                            return;
                        }

                        IDatum stressDatum = currentStress.GetConvertedDatum(originalIndex, string.Empty, true);
                        double stress = stressDatum.Value;
                        double stressPrevious = currentStress.GetConvertedDatum((UInt32)sortedIndexPrevious, stressDatum.Unit, true).Value;
                        // Within one temperature curve, stress must not decrease. For example, a
                        // previous stress of 300 followed by 280 fails, while 300 followed by 300
                        // passes.
                        if (stress < stressPrevious)
                        {
                            validationResult.Message = Locale.PositiveSlope(variableCategory);
                            validationResult.IsValid = false;
                        }
                        return;
                    }
                }
            }
            else if ((hostPropertyData.TypeName == "Kinematic Hardening" || hostPropertyData.TypeName == "Isotropic Hardening")
                     && hostPropertyData.DefinitionMethod == "Bilinear")
            {
                if (variableCategory == "Tangent Modulus" && sortedIndex == 0)
                {
                    // With no host material there is nothing to compare against, so the row fails
                    // without a message.
                    if (hostMaterial == null)
                    {
                        validationResult.IsValid = false;
                        return;
                    }
                    // Get Young's modulus
                    IDatum aT = new DatumClass(0.0, "C");
                    try
                    {
                        IMaterialProperty prop = ((IMaterial)hostMaterial).GetPropertyByType("Elasticity");
                        IDatum youngDatum = null;
                        IMaterialPropertyData defaultPropertyData = null;
                        if (prop != null)
                        {
                            // Isotropic elasticity data is preferred. Orthotropic data is used
                            // when the isotropic data is absent or suppressed.
                            defaultPropertyData = prop.GetMaterialPropertyDataByType(prop.TypeName, prop.DefinitionMethod, "Isotropic");
                            if (defaultPropertyData == null || defaultPropertyData.Suppressed)
                            {
                                defaultPropertyData = prop.GetMaterialPropertyDataByType(prop.TypeName, prop.DefinitionMethod, "Orthotropic");
                            }

                            if (defaultPropertyData != null)
                            {
                                if (defaultPropertyData.Behavior == "Isotropic")
                                {
                                    youngDatum = ((IMaterial)hostMaterial).GetIsotropicLinearElasticDatum("Young's Modulus", "Pa", aT);
                                }
                                else
                                {
                                    // For orthotropic elasticity, the X-direction modulus
                                    // interpolated at the reference temperature serves as the
                                    // bound.
                                    youngDatum = defaultPropertyData.GetInterpolatedDatum(
                                    aT.Value, aT.Unit, "Young's Modulus X direction", "Pa");
                                }
                            }
                        }
                        if (youngDatum == null || defaultPropertyData.Suppressed)
                        {
                            // When the active filter's solver types contain the key tested here, a
                            // missing elasticity is accepted and the row stays valid.
                            if (FilterInformation.GetSolverTypes(FilterInformation.ActiveStateFilter).ContainsKey("AUTODYN"))
                                return;

                            // The message lists both acceptable elasticity forms, each wrapped in
                            // quotes and separated by a comma.
                            StringBuilder names = new StringBuilder();
                            names.Append("\"");
                            names.Append(LocaleHelper.GetFullDisplayNameForMaterialProperty("Elasticity", null, null, "Isotropic"));
                            names.Append("\"");
                            names.Append(", \"");
                            names.Append(LocaleHelper.GetFullDisplayNameForMaterialProperty("Elasticity", null, null, "Orthotropic"));
                            names.Append("\"");

                            validationResult.Message = Locale.PropertysDoNotExist(hostPropertyData, names.ToString());
                            validationResult.IsValid = false;
                            return;
                        }
                        double young = youngDatum.Value;

                        // A non-positive modulus skips the comparison entirely.
                        if (young > 0)
                        {
                            // The tangent is converted to Pa to match the modulus. For example, E
                            // = 200e9 with a tangent of 2e9 passes, while a tangent of 250e9 fails
                            // because it must be strictly below E.
                            double tangent = materialVariable.GetConvertedDatum(originalIndex, "Pa", false).Value;
                            if (young <= tangent)
                            {
                                validationResult.Message = Locale.VariableGreaterThanDependency(variableCategory, (defaultPropertyData.Behavior == "Isotropic") ? "Young's Modulus" : "Young's Modulus X direction");
                                validationResult.IsValid = false;
                                return;
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        // Any exception thrown during the lookup or the comparison is reported as
                        // a missing Young's Modulus.
                        validationResult.Message = Locale.NoVariableExist(hostPropertyData, "Young's Modulus");
                        validationResult.IsValid = false;
                        return;
                    }
                }
            }
            else if (propertyCategory == "B-H Curve")
            {
                // B-H curves also need two rows. After that, the rule ties zero values together:
                // wherever one side of a row is zero, the other side must be zero too.
                if (hostPropertyData.RowsCount < 2)
                {
                    string fullDisplayName = LocaleHelper.GetFullDisplayNameForMaterialProperty(hostPropertyData.TypeName, hostPropertyData.DefinitionMethod, hostPropertyData.DefinitionAffix, hostPropertyData.Behavior);
                    validationResult.Message = Locale.RequiresAdditionalData(fullDisplayName, 2);
                    validationResult.IsValid = false;
                    return;
                }

                if (materialVariable.Dependent)
                {
                    // For a dependent variable, the check applies only on rows whose primary
                    // independent value is zero. For example, H = 0 with B = 0.1 fails on B.
                    if (Util.DBL_Equal(hostPropertyData.PrimaryIndependent.GetConvertedDatum(originalIndex, string.Empty, true).Value, 0) == false)
                        return;

                    if (Util.DBL_Equal(materialVariable.GetConvertedDatum(originalIndex, string.Empty, true).Value, 0))
                        return;

                    validationResult.Message = Locale.ValueMustBeZero(hostPropertyData.PrimaryIndependent.Name, materialVariable.Name);
                    validationResult.IsValid = false;
                }
                else
                {
                    // For an independent variable, the first dependent decides: where it is zero,
                    // this value must also be zero.
                    if (Util.DBL_Equal(hostPropertyData.Dependents.Get(0).GetConvertedDatum(originalIndex, string.Empty, true).Value, 0) == true)
                    {
                        if (Util.DBL_Equal(materialVariable.GetConvertedDatum(originalIndex, string.Empty, true).Value, 0))
                            return;

                        validationResult.Message = Locale.ValueMustBeZero(hostPropertyData.Dependents.Get(0).Name, materialVariable.Name);
                        validationResult.IsValid = false;
                    }
                }
                // Returning here skips the shared orthotropic and fracture checks for B-H curves.
                return;
            }
            else if (propertyCategory == "Relative Permeability" && hostPropertyData.Behavior == "Orthotropic")
            {
                IMaterialProperty orthotropicBHCurve = ((IMaterial)hostMaterial).GetPropertyByType("B-H Curve");
                // The value is read before the branch but is used only when no B-H Curve property
                // exists.
                double val = materialVariable.GetConvertedDatum(originalIndex, string.Empty, true).Value;
                if (orthotropicBHCurve == null)
                {
                    // Without a B-H Curve, only the X direction is checked, and it must be
                    // strictly positive.
                    if (materialVariable.TypeName != "Relative Permeability X direction")
                        return;

                    if (val > 0)
                        return;

                    validationResult.Message = Locale.VariablePositive(materialVariable.TypeName);
                    validationResult.IsValid = false;
                    return;
                }
                else
                {
                    // With a B-H Curve present, the three direction variables are looked up and
                    // read without null checks.
                    IDataVariable BHPermeabilityXDirection = hostPropertyData.GetVariableByType("Relative Permeability X direction");
                    IDataVariable BHPermeabilityYDirection = hostPropertyData.GetVariableByType("Relative Permeability Y direction");
                    IDataVariable BHPermeabilityZDirection = hostPropertyData.GetVariableByType("Relative Permeability Z direction");
                    double valX = BHPermeabilityXDirection.GetConvertedDatum(originalIndex, string.Empty, true).Value;
                    double valY = BHPermeabilityYDirection.GetConvertedDatum(originalIndex, string.Empty, true).Value;
                    double valZ = BHPermeabilityZDirection.GetConvertedDatum(originalIndex, string.Empty, true).Value;

                    // When all three directions are non-zero, the table conflicts with the B-H
                    // Curve. For example, X = 0, Y = 1000, Z = 1000 passes this test, while 1,
                    // 1000, 1000 fails.
                    if (!Util.DBL_Equal(valX, 0) && !Util.DBL_Equal(valY, 0) && !Util.DBL_Equal(valZ, 0))
                    {
                        validationResult.Message = Locale.RelativePermWithBH();
                        validationResult.IsValid = false;
                        return;
                    }

                    // Any value that gets past the conflict test must still be zero or positive.
                    if (Util.DBL_GreaterOrEqual(materialVariable.GetConvertedDatum(originalIndex, string.Empty, true).Value, 0))
                        return;

                    validationResult.Message = Locale.VariablePositiveOrZero(materialVariable.TypeName);
                    validationResult.IsValid = false;
                    return;
                }
            }
            else if (propertyCategory == "Mooney-Rivlin" || propertyCategory == "Neo-Hookean" ||
             propertyCategory == "Polynomial" || propertyCategory == "Yeoh" || propertyCategory == "Ogden" ||
              propertyCategory == "Ogden Foam" || propertyCategory == "Extended Tube")
            {
                // Only each variable's first datum is inspected, whatever row is being validated.
                // Every row of a hyperelastic table therefore gets the same outcome.
                bool allPropertiesZero = true;
                foreach (IDataVariable variable in hostPropertyData.Variables)
                {
                    // A coefficient counts as set only when it exists, is non-zero and is not the
                    // undefined marker. A single set coefficient makes the table valid.
                    if (variable.DatumColl.Count > 0 && !Util.DBL_Equal(variable.GetDatum(0).Value, 0)
                        && !Util.IsUndefinedValue(variable.GetDatum(0).Value))
                    {
                        allPropertiesZero = false;
                        break;
                    }
                }
                if (allPropertiesZero == false)
                    return;


                string propertyCategoryDisplayName = LocaleHelper.GetFullDisplayNameForMaterialProperty(hostPropertyData.TypeName, hostPropertyData.DefinitionMethod, hostPropertyData.DefinitionAffix, hostPropertyData.Behavior);
                validationResult.Message = Locale.HyperInvalid(propertyCategoryDisplayName);
                validationResult.IsValid = false;
                return;
            }
            else if (propertyCategory == "Strain-Life Parameters")
            {
                // A strain-life value equal to zero fails. This reads the raw datum, not a
                // unit-converted one.
                if (Util.DBL_Equal(materialVariable.GetDatum(originalIndex).Value, 0))
                {
                    string fullDisplayName = LocaleHelper.GetFullDisplayNameForMaterialProperty(hostPropertyData.TypeName, hostPropertyData.DefinitionMethod, hostPropertyData.DefinitionAffix, hostPropertyData.Behavior);
                    validationResult.Message = Locale.VariableNotZero(fullDisplayName);
                    validationResult.IsValid = false;
                    return;
                }
            }

            // Check for variable table defined in Orthotropic (B-H Table is handled here too)
            ValidateBasicOrthotropicVariable(hostPropertyData, originalIndex, validationResult);

            // Fracture criteria variables
            ValidateFractureCriteriaVariables(hostPropertyData, originalIndex, validationResult);
        }

        /// <summary>
        /// Applies to any orthotropic table whose type name plus " X direction", " Y direction" and
        /// " Z direction" each resolve to a variable. If any of the three is missing, the check is
        /// skipped. It writes into the caller's result object, so it can replace an earlier
        /// message.
        /// </summary>
        private static void ValidateBasicOrthotropicVariable(IVariableTable hostPropertyData, uint index, ValidationResult validationResult)
        {
            // Orthotropic data cannot have 0 as the three values.
            if (hostPropertyData.Behavior == "Orthotropic")
            {
                IDataVariable xdir = hostPropertyData.GetVariableByType(hostPropertyData.TypeName + " X direction");
                if (xdir == null)
                    return;
                IDataVariable ydir = hostPropertyData.GetVariableByType(hostPropertyData.TypeName + " Y direction");
                if (ydir == null)
                    return;
                IDataVariable zdir = hostPropertyData.GetVariableByType(hostPropertyData.TypeName + " Z direction");
                if (zdir == null)
                    return;

                double x = xdir.GetConvertedDatum(index, string.Empty, true).Value;
                double y = ydir.GetConvertedDatum(index, string.Empty, true).Value;
                double z = zdir.GetConvertedDatum(index, string.Empty, true).Value;

                // The row fails only when all three converted values are zero. For example, 0, 0,
                // 5 passes, while 0, 0, 0 fails.
                if (Util.DBL_Equal(x, 0) && Util.DBL_Equal(y, 0) && Util.DBL_Equal(z, 0))
                {
                    string propertyCategoryDisplayName = LocaleHelper.GetFullDisplayNameForMaterialProperty(hostPropertyData.TypeName, hostPropertyData.DefinitionMethod, hostPropertyData.DefinitionAffix, hostPropertyData.Behavior);
                    validationResult.Message = Locale.VariablePositiveNonZero(propertyCategoryDisplayName);
                    validationResult.IsValid = false;
                }
            }
        }

        /// <summary>
        /// Like the orthotropic check, this mutates the caller's result and depends only on the
        /// table, not on the row index.
        /// </summary>
        private static void ValidateFractureCriteriaVariables(IVariableTable hostPropertyData, uint index, ValidationResult validationResult)
        {
            string propertyCategory = hostPropertyData.TypeName;
            if (propertyCategory == "Linear Fracture Criterion" ||
                      propertyCategory == "Bilinear Fracture Criterion" || propertyCategory == "B-K Fracture Criterion" ||
                     propertyCategory == "Modified B-K Fracture Criterion" || propertyCategory == "Power Law Fracture Criterion")
            {
                bool allCriticalEnergyRateZero = true;
                foreach (IDataVariable var in hostPropertyData.Variables)
                {
                    // Variables are matched by Name rather than by TypeName. Only their first
                    // datum is considered, using the same "set" test as the hyperelastic branch.
                    if (var.Name == "Critical Mode I Energy-Release Rate" || var.Name == "Critical Mode II Energy-Release Rate" || var.Name == "Critical Mode III Energy-Release Rate")
                    {
                        if (var.DatumColl.Count > 0 && !Util.DBL_Equal(var.GetDatum(0).Value, 0)
                            && !Util.IsUndefinedValue(var.GetDatum(0).Value))
                        {
                            allCriticalEnergyRateZero = false;
                            break;
                        }
                    }
                }
                // Fails only when none of the three critical energy-release rates has a non-zero,
                // defined first value.
                if (allCriticalEnergyRateZero)
                {
                    string propertyCategoryDisplayName = LocaleHelper.GetFullDisplayNameForMaterialProperty(hostPropertyData.TypeName, hostPropertyData.DefinitionMethod, hostPropertyData.DefinitionAffix, hostPropertyData.Behavior);
                    validationResult.Message = Locale.VariableCriticalEnergyRateNonZeroPositive(propertyCategoryDisplayName);
                    validationResult.IsValid = false;
                }
            }
        }
    }

    public partial class MelmedexAnisotropicElasticityVariableValidation : IVariableValidation
    {
        /// <summary>
        /// Returns true when no diagonal entry of the matrix is negative and all
        /// entries above the diagonal are zero.
        /// </summary>
        private bool chkMatrixDeterminateSums(ref double[,] fullMatrix, int matrixSquareSize)
        {
            // The sum collects the absolute values of the upper-triangle entries. A negative
            // diagonal entry forces it to 1, so the result becomes false.
            double totalSum = 0.0000;
            for (int i = 0; i < matrixSquareSize; i++)
            {
                if (fullMatrix[i, i] < 0)
                {
                    totalSum = 1;
                    break;
                }

                for (int k = i + 1; k < matrixSquareSize; k++)
                    totalSum += System.Math.Abs(fullMatrix[i, k]);

            }
            // An exact comparison is used here, so even a tiny non-zero off-diagonal entry gives
            // false.
            if (totalSum == 0)
                return true;

            return false;
        }

        /// <summary>
        /// Triangularizes the matrix row by row, normalizing each row by its diagonal entry.
        /// Returns false with the position and value of the first diagonal entry that is
        /// zero or negative.
        /// </summary>
        private bool chkMatrixDeterminateTriangularization(ref double[,] fullMatrix, int matrixSquareSize, out int detLocation, out double detValue)
        {
            // On success, detLocation is left at size + 1 and detValue at 0.
            detLocation = matrixSquareSize + 1;
            detValue = 0.00000;

            for (int i = 0; i < matrixSquareSize; i++)
            {
                double fullMatrix_ii = fullMatrix[i, i];
                // The diagonal entry at step i equals the ratio of consecutive leading principal
                // minors. A symmetric matrix is positive definite exactly when every one of these
                // pivots is positive. The location is reported 1-based.
                if (Util.DBL_LesserOrEqual(fullMatrix_ii, 0.00000))
                {
                    detLocation = i + 1;
                    detValue = fullMatrix_ii;

                    return false;
                }

                // Only columns from i onward are scaled, which turns the pivot row into [1,
                // a(i,i+1)/p, ...].
                for (int k = i; k < matrixSquareSize; k++)
                    fullMatrix[i, k] = fullMatrix[i, k] * (1.0 / fullMatrix_ii);

                // Elimination updates only columns beyond i. Column i of the rows below is never
                // read again, so it is left untouched. For example, [[1,2],[2,1]] gives A[1,1] = 1
                // - 2*2 = -3, which fails at location 2 with value -3, while [[4,2],[2,3]] gives 3
                // - 0.5*2 = 2 and passes.
                int sweeper = i + 1;

                for (int j = sweeper; j < matrixSquareSize; j++)
                {
                    // Every row below the pivot is eliminated on each pass.
                    double temp = -1.0 * fullMatrix[j, i];
                    for (int k = sweeper; k < matrixSquareSize; k++)
                        fullMatrix[j, k] += fullMatrix[i, k] * temp;
                    // Round-off near zero is snapped to exactly zero, so a nearly singular matrix
                    // fails on the next pivot instead of passing with a tiny positive value.
                    if (Util.DBL_LesserOrEqual(System.Math.Abs(fullMatrix[j, j]), 0.00000))
                        fullMatrix[j, j] = 0.00000;
                }

            }

            return true;
        }

        /// <summary>
        /// Builds the symmetric 6x6 stiffness matrix from the lower-triangle columns D[*,1]..D[*,6]
        /// (column c holds rows c..6) and checks that it is positive definite. Missing from the
        /// first commit: written from its call and the helpers beside it.
        /// </summary>
        private void IsMatrixPositiveDefinite(IVariableTable hostTable, object host, out ValidationResult validationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            const int size = 6;
            // Unfilled entries stay 0. A column with fewer data than its rows leaves the missing
            // lower entries as zero.
            double[,] fullMatrix = new double[size, size];
            for (int column = 0; column < size; column++)
            {
                // Columns are looked up as "D[*,1]" through "D[*,6]". If any column is absent, the
                // method returns while the result is still valid.
                IDataVariable variable = hostTable.GetVariableByType("D[*," + (column + 1) + "]");
                if (variable == null)
                    return;
                // Column c supplies its entries from datum index c onward, and each value is
                // mirrored across the diagonal to make the matrix symmetric.
                for (int row = column; row < size && row < variable.DatumColl.Count; row++)
                {
                    double value = variable.GetDatum((uint)row).Value;
                    fullMatrix[row, column] = value;
                    fullMatrix[column, row] = value;
                }
            }

            int detLocation;
            double detValue;
            // The matrix is passed by ref and is modified by the elimination. It is used only for
            // this test.
            if (!chkMatrixDeterminateTriangularization(ref fullMatrix, size, out detLocation, out detValue))
            {
                string displayName = LocaleHelper.GetFullDisplayNameForMaterialProperty(hostTable.TypeName, hostTable.DefinitionMethod, hostTable.DefinitionAffix, hostTable.Behavior);
                validationResult.IsValid = false;
                validationResult.Message = Locale.AnisotropicNonPositivePivotTerm(displayName, detLocation, detValue);
            }
        }

        #region IVariableValidation Members

        /// <summary>
        /// Check if the current variableable can be validated with this class.
        /// </summary>
        /// <param name="variable">Validated variableable</param>
        /// <param name="hostTable">Host property data associated to this variableable</param>
        /// <param name="hostTableSorted">Sorted host property data associated to this variableable</param>
        /// <param name="host">Host material associated to this variableable</param>
        /// <returns>True if this validation can be used.</returns>        
        public bool CanValidate(IDataVariable variable, IVariableTable hostTable, ISortedVariableTable hostTableSorted, object host)
        {
            // Applies only to anisotropic elasticity tables, whatever the variable.
            return hostTable.TypeName == "Elasticity" && hostTable.Behavior == "Anisotropic";
        }

        /// <summary>
        /// Validate a variableable, including the dependent variableables
        /// </summary>
        /// <param name="variable">Variableable to validate</param>
        /// <param name="hostTable">Source data table where this variableable is comming from</param>
        /// <param name="hostTableSorted">Sorted source data table where this variableable is comming from</param>
        /// <param name="host">Host material associated to this variableable</param>
        public void Validate(IDataVariable variable, IVariableTable hostTable, ISortedVariableTable hostTableSorted, object host, out ValidationResult validationResult, out DataValidationResult dataValidationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            dataValidationResult = new DataValidationResult();

            ValidationResult localValidation = new ValidationResult(true, string.Empty, null);

            //
            // Validate Whole table
            //
            IsMatrixPositiveDefinite(hostTable, host, out localValidation);
            // The whole-table result becomes the overall result, including its message.
            validationResult.Message = localValidation.Message;
            // The overall flag follows the whole-matrix check, so an empty column stays valid.
            validationResult.IsValid = localValidation.IsValid;

            // Each datum gets an entry. A datum for which IsDatumValid returns false gets a valid
            // entry, so the matrix message appears only on valid datums and only when the matrix
            // failed.
            for (UInt32 i = 0; i < variable.DatumColl.Count; ++i)
            {
                if (localValidation.IsValid || variable.IsDatumValid(i) == false)
                {
                    dataValidationResult.DataValidation[i] = new ValidationResult(true, string.Empty, null);
                }
                else
                {
                    dataValidationResult.DataValidation[i] = new ValidationResult(false, localValidation.Message, null);
                }
            }
        }
        #endregion
    }
}
