/*
 * Caches validation results for materials, their property-data sheets, their variables and
 * individual datum indices. Each result is keyed by the object and then by the active state
 * filter, so it is computed once per filter and reused. On a miss, the GetValidation overloads run
 * the matching validator and then read the entry for FilterInformation.ActiveStateFilter, so that
 * entry must exist once the validator returns. A material's validation asks for each sheet's
 * result and a sheet's validation asks for each variable's, so one query can fill the cache from
 * the top down. All reads and writes share one lock, and the RemoveCachedValidationResult
 * overloads drop entries so the next query validates again.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Class that holds results of validation for objects that already been validated.
    /// </summary>
    public static class ResultCache
    {
        /// <summary>
        /// Gets whether the material is valid.
        /// </summary>
        /// <param name="rootObject">Material interface.</param>
        /// <param name="message">Associated message.</param>
        /// <param name="fixValidation">Associated fix object.</param>
        /// <returns>True if it is valid, false otherwise</returns>
        public static bool GetValidation(object rootObject, out string message, out IFixValidation fixValidation)
        {
            // The lock is held for the whole call, including the validation run on a miss. The C#
            // lock is re-entrant for the same thread, so the nested GetValidation and
            // LogValidation calls made by the validators take it again without blocking. Other
            // threads wait until the whole tree has been validated.
            lock (ClassLock)
            {
                // The out parameters are set before any branch, so every return path hands back an
                // empty message and a null fix unless a cached result replaces them.
                message = String.Empty;
                fixValidation = null;
                IMaterial material = rootObject as IMaterial;
                if (material != null)
                {
                    // A miss means the material was never validated, or was validated only under a
                    // different filter; ValidateMaterial.Validate then computes the result and
                    // logs it under the active filter.
                    if (!_materialValidationColl.ContainsKey(material) || !_materialValidationColl[material].ContainsKey(FilterInformation.ActiveStateFilter))
                        ValidateMaterial.Validate(rootObject as IMaterial);

                    // These indexers assume an entry for the active filter now exists; if the
                    // validation did not log one, the lookup throws KeyNotFoundException.
                    message = _materialValidationColl[material][FilterInformation.ActiveStateFilter].Message;
                    fixValidation = _materialValidationColl[material][FilterInformation.ActiveStateFilter].Fix;
                    return _materialValidationColl[material][FilterInformation.ActiveStateFilter].IsValid;
                }

                // Anything that is not an IMaterial reports invalid.
                return false;
            }
        }

        /// <summary>
        /// Gets whether the sheet is valid.
        /// </summary>
        /// <param name="sheet">Data sheet we're interested in validating.</param>
        /// <param name="rootObject">Material interface.</param>
        /// <param name="message">Associated message.</param>
        /// <param name="fixValidation">Associated fix object.</param>
        /// <returns>True if it is valid, false otherwise</returns>
        public static bool GetValidation(IVariableTable sheet, object rootObject, out string message, out IFixValidation fixValidation)
        {
            // This uses the same lookup-or-validate pattern as the material overload, but
            // suppression checks can answer before the cache is touched.
            lock (ClassLock)
            {
                message = String.Empty;
                fixValidation = null;

                if (rootObject is IMaterial)
                {
                    // A null sheet with a material root counts as invalid.
                    if (sheet == null)
                        return false;

                    // A suppressed sheet is reported valid and nothing is cached for it.
                    if (sheet.Suppressed)
                        return true;

                    if ((rootObject as IMaterial).MaterialProperties != null)
                    {
                        // The material property is found by the sheet's type name; if that
                        // property is suppressed, the sheet is valid whatever its data, again
                        // without caching.
                        IMaterialProperty prop = (rootObject as IMaterial).MaterialProperties.GetByType(sheet.TypeName);

                        if (prop != null && prop.Suppressed)
                            return true;
                    }

                    if (sheet != null)
                    {
                        // On a miss, ValidateMaterialPropertyData.Validate runs the plug-in
                        // validators and the per-variable checks for this sheet, then logs the
                        // combined result.
                        if (!_sheetValidations.ContainsKey(sheet) || !_sheetValidations[sheet].ContainsKey(FilterInformation.ActiveStateFilter))
                            ValidateMaterialPropertyData.Validate(rootObject as IMaterial, sheet);

                        message = _sheetValidations[sheet][FilterInformation.ActiveStateFilter].Message;
                        fixValidation = _sheetValidations[sheet][FilterInformation.ActiveStateFilter].Fix;
                        return _sheetValidations[sheet][FilterInformation.ActiveStateFilter].IsValid;
                    }
                }

                // A root that is not an IMaterial reports invalid.
                return false;
            }
        }

        /// <summary>
        /// Gets whether the variable is valid.
        /// </summary>
        /// <param name="variable">Data variable we're interested in validating.</param>
        /// <param name="hostSheet">Sheet containing the data variable.</param>
        /// <param name="rootObject">Material interface.</param>
        /// <param name="message">Associated message.</param>
        /// <param name="fixValidation">Associated fix object.</param>
        /// <returns>True if it is valid, false otherwise</returns>
        public static bool GetValidation(IDataVariable variable, IVariableTable hostSheet, object rootObject, out string message, out IFixValidation fixValidation)
        {
            // Results are keyed by the variable alone, so one variable reached through different
            // host sheets shares a single entry per filter.
            lock (ClassLock)
            {
                message = String.Empty;
                fixValidation = null;

                if (rootObject is IMaterial)
                {
                    // hostSheet is dereferenced before any null check, so callers must pass a
                    // sheet; a suppressed sheet makes all its variables valid without caching.
                    if (hostSheet.Suppressed)
                        return true;

                    if (variable != null)
                    {
                        // On a miss, ValidateMaterialVariable.Validate is given the variable, its
                        // sheet and the root; the lookup below needs an entry for the active
                        // filter after this call.
                        if (!_variableValidations.ContainsKey(variable) || !_variableValidations[variable].ContainsKey(FilterInformation.ActiveStateFilter))
                            ValidateMaterialVariable.Validate(variable, hostSheet, rootObject);

                        message = _variableValidations[variable][FilterInformation.ActiveStateFilter].Message;
                        fixValidation = _variableValidations[variable][FilterInformation.ActiveStateFilter].Fix;
                        return _variableValidations[variable][FilterInformation.ActiveStateFilter].IsValid;
                    }
                }
                // A null variable or a non-material root reports invalid.
                return false;
            }
        }
        /// <summary>
        /// Gets whether the variable is valid.
        /// </summary>
        /// <param name="datumIndex">Datum index we're interested in validating.</param>
        /// <param name="hostVariable">Data variable containing the datum.</param>
        /// <param name="hostSheet">Sheet containing the variable.</param>
        /// <param name="rootObject">Material interface.</param>
        /// <param name="message">Associated message.</param>
        /// <param name="fixValidation">Associated fix object.</param>
        /// <returns>True if it is valid, false otherwise</returns>
        public static bool GetValidation(uint datumIndex, IDataVariable hostVariable, IVariableTable hostSheet, object rootObject, out string message, out IFixValidation fixValidation)
        {
            // Per-datum results live in their own dictionary, keyed by the host variable; each
            // filter's DataValidationResult holds an entry per datum index.
            lock (ClassLock)
            {
                message = String.Empty;
                fixValidation = null;
                if (rootObject is IMaterial)
                {
                    if (hostSheet.Suppressed)
                        return true;
                    if (hostVariable != null)
                    {
                        // A miss runs the whole variable's validation, not a single datum's;
                        // afterwards the per-datum entry for the active filter must exist for the
                        // reads below.
                        if (!_variableDatumValidations.ContainsKey(hostVariable) || !_variableDatumValidations[hostVariable].ContainsKey(FilterInformation.ActiveStateFilter))
                            ValidateMaterialVariable.Validate(hostVariable, hostSheet, rootObject);

                        // The datum index is resolved inside DataValidationResult through
                        // getMessage, getFix and isValid.
                        message = _variableDatumValidations[hostVariable][FilterInformation.ActiveStateFilter].getMessage(datumIndex);
                        fixValidation = _variableDatumValidations[hostVariable][FilterInformation.ActiveStateFilter].getFix(datumIndex);
                        return _variableDatumValidations[hostVariable][FilterInformation.ActiveStateFilter].isValid(datumIndex);
                    }
                }

                // Unlike the other overloads, a null host variable or a non-material root falls
                // through to valid here.
                return true;
            }
        }

        #region logValidation

        /// <summary>
        /// Records a material result for the active filter, and an existing result is replaced only
        /// while it is valid, so the first failure sticks. Logging invalid "A" then valid keeps
        /// "A"; invalid "A" then invalid "B" also keeps "A"; valid then invalid stores the failure.
        /// A stored failure leaves only through RemoveCachedValidationResult.
        /// </summary>
        internal static void LogValidation(IMaterial material, ValidationResult materialValidation)
        {
            lock (ClassLock)
            {
                // A null result leaves the cache unchanged.
                if (materialValidation == null)
                    return;

                if (_materialValidationColl.ContainsKey(material) && _materialValidationColl[material].ContainsKey(FilterInformation.ActiveStateFilter))
                {
                    if (_materialValidationColl[material][FilterInformation.ActiveStateFilter].IsValid)
                        _materialValidationColl[material][FilterInformation.ActiveStateFilter] = materialValidation;
                }
                else
                {
                    // The inner per-filter dictionary is created on the first result logged for
                    // this material.
                    if (!_materialValidationColl.ContainsKey(material))
                        _materialValidationColl[material] = new Dictionary<FilterDataColl, ValidationResult>();

                    _materialValidationColl[material][FilterInformation.ActiveStateFilter] = materialValidation;
                }
            }
        }

        /// <summary>
        /// Sheet results follow the same first-failure-wins rule as the material overload.
        /// </summary>
        internal static void LogValidation(IVariableTable sheet, ValidationResult validationResult)
        {
            lock (ClassLock)
            {
                if (validationResult == null)
                    return;

                if (_sheetValidations.ContainsKey(sheet) && _sheetValidations[sheet].ContainsKey(FilterInformation.ActiveStateFilter))
                {
                    if (_sheetValidations[sheet][FilterInformation.ActiveStateFilter].IsValid)
                        _sheetValidations[sheet][FilterInformation.ActiveStateFilter] = validationResult;
                }
                else
                {
                    if (!_sheetValidations.ContainsKey(sheet))
                        _sheetValidations[sheet] = new Dictionary<FilterDataColl, ValidationResult>();

                    _sheetValidations[sheet][FilterInformation.ActiveStateFilter] = validationResult;
                }
            }
        }

        /// <summary>
        /// Whole-variable results follow the same first-failure-wins rule.
        /// </summary>
        internal static void LogValidation(IDataVariable variable, ValidationResult validationResult)
        {
            lock (ClassLock)
            {
                if (validationResult == null)
                    return;

                if (_variableValidations.ContainsKey(variable) && _variableValidations[variable].ContainsKey(FilterInformation.ActiveStateFilter))
                {
                    if (_variableValidations[variable][FilterInformation.ActiveStateFilter].IsValid)
                        _variableValidations[variable][FilterInformation.ActiveStateFilter] = validationResult;
                }
                else
                {
                    if (!_variableValidations.ContainsKey(variable))
                        _variableValidations[variable] = new Dictionary<FilterDataColl, ValidationResult>();

                    _variableValidations[variable][FilterInformation.ActiveStateFilter] = validationResult;
                }
            }
        }

        /// <summary>
        /// Merges per-datum results into the variable's DataValidationResult for the active filter
        /// one index at a time, instead of replacing the stored object.
        /// </summary>
        internal static void LogValidation(IDataVariable variable, DataValidationResult dataValidationResult)
        {
            lock (ClassLock)
            {
                if (dataValidationResult == null)
                    return;

                if (!_variableDatumValidations.ContainsKey(variable))
                    _variableDatumValidations[variable] = new Dictionary<FilterDataColl, DataValidationResult>();

                // An empty DataValidationResult is created so the merge below has a target.
                if (!_variableDatumValidations[variable].ContainsKey(FilterInformation.ActiveStateFilter))
                    _variableDatumValidations[variable][FilterInformation.ActiveStateFilter] = new DataValidationResult();

                foreach (KeyValuePair<UInt32, ValidationResult> pair in dataValidationResult.DataValidation)
                {
                    // Each index follows first-failure-wins: a new index is added, a valid stored
                    // index is overwritten and an invalid one is kept. For example, stored {0:
                    // valid, 1: invalid} merged with {1: valid, 2: invalid} gives {0: valid, 1:
                    // invalid, 2: invalid}.
                    if (!_variableDatumValidations[variable][FilterInformation.ActiveStateFilter].DataValidation.ContainsKey(pair.Key) || _variableDatumValidations[variable][FilterInformation.ActiveStateFilter].DataValidation[pair.Key].IsValid)
                        _variableDatumValidations[variable][FilterInformation.ActiveStateFilter].DataValidation[pair.Key] = pair.Value;
                }
            }
        }
        #endregion

        #region removeCachedValidationResult
        /// <summary>
        /// Remove cache validation based off passed-in parameters.
        /// </summary>
        /// <param name="objUnknown">Generic UnknownWrapper type.</param>
        public static void RemoveCachedValidationResult(object objUnknown)
        {
            // Removal clears every filter at once, because the whole inner dictionary for a key is
            // dropped. Type checks run in the order material, property data, variable, and the
            // first match returns.
            lock (ClassLock)
            {
                IMaterial material;
                IMaterialProperty materialProp;
                IVariableTable variableTable;
                IDataVariable dataVariable;
                IMaterialPropertyData materialPropData;
                IDataVariable materialVariable;

                material = objUnknown as IMaterial;
                if (material != null)
                {
                    // Removing a material also walks its properties' sheets and their variables,
                    // so everything beneath it is validated again on the next query.
                    _materialValidationColl.Remove(material);
                    if (material.MaterialProperties != null)
                    foreach (IMaterialProperty materialProperty in material.MaterialProperties)
                    {
                        materialProp = materialProperty;
                        foreach (IVariableTable variableTab in materialProp.MaterialPropertyDatas)
                        {
                            variableTable = variableTab;
                            _sheetValidations.Remove(variableTable);
                            foreach (IDataVariable variable in variableTable.Variables)
                            {
                                dataVariable = variable;
                                _variableValidations.Remove(dataVariable);
                                _variableDatumValidations.Remove(dataVariable);
                            }
                        }
                    }
                    return;
                }

                materialPropData = objUnknown as IMaterialPropertyData;
                if (materialPropData != null)
                {
                    // The cast requires the property data to be an IVariableTable; the sheet entry
                    // and all of its variables' entries are dropped.
                    _sheetValidations.Remove((IVariableTable)materialPropData);
                    foreach (IDataVariable variable in materialPropData.Variables)
                    {
                        _variableValidations.Remove(variable);
                        _variableDatumValidations.Remove(variable);
                    }
                    return;
                }

                // Any other object, including null, matches no branch and leaves the cache
                // unchanged.
                materialVariable = objUnknown as IDataVariable;
                if (materialVariable != null)
                {
                    // A bare variable loses both its whole-variable entry and its per-datum entry.
                    _variableValidations.Remove(materialVariable);
                    _variableDatumValidations.Remove(materialVariable);
                }
            }
        }

        /// <summary>
        /// Remove cache validation based off passed-in parameters.
        /// </summary>
        /// <param name="queryContext">IQueryContext type.</param>
        /// <param name="container">Container reference.</param>
        public static void RemoveCachedValidationResult(Melmedex.Core.Commands.IQueryContext queryContext, DataContainerReference container)
        {
            // Keys are collected into lists and removed afterwards, since removing from a
            // Dictionary while enumerating it throws InvalidOperationException. The four
            // dictionaries are scanned in turn.
            lock (ClassLock)
            {
                List<IMaterial> toRemove = new List<IMaterial>();

                foreach (KeyValuePair<IMaterial, Dictionary<FilterDataColl, ValidationResult>> pair in _materialValidationColl)
                {
                    var materialRef = DataModel.Addin.GetMaterialDataReference(pair.Key);
                    // A material qualifies only if its data reference is still alive and its
                    // container belongs to the query's project. A null container argument selects
                    // all such materials; otherwise only those in that container are selected.
                    if (materialRef != null && materialRef.IsAlive && queryContext.Project.HasContainer(materialRef.Container))
                    {
                        if (container == null || materialRef.Container == container)
                            toRemove.Add(pair.Key);
                    }
                }

                foreach (IMaterial material in toRemove)
                {
                    // Removing a material also drops its sheets and variables, so the later scans
                    // find fewer entries.
                    RemoveCachedValidationResult(material);
                }

                List<IVariableTable> toRemoveSheets = new List<IVariableTable>();
                foreach (KeyValuePair<IVariableTable, Dictionary<FilterDataColl, ValidationResult>> pair in _sheetValidations)
                {
                    // Sheets, and below them variables, are selected by liveness and project
                    // membership only; the container argument is not consulted for them.
                    var sheetRef = DataModel.Addin.GetPropertyDataDataReference(pair.Key);
                    if (sheetRef != null && sheetRef.IsAlive && queryContext.Project.HasContainer(sheetRef.Container))
                    {
                        toRemoveSheets.Add(pair.Key);
                    }
                }

                foreach (IVariableTable sheet in toRemoveSheets)
                {
                    // The sheet is passed as object, so the generic overload removes it only when
                    // it also implements IMaterialPropertyData.
                    RemoveCachedValidationResult(sheet);
                }

                List<IDataVariable> toRemoveVariables = new List<IDataVariable>();
                foreach (KeyValuePair<IDataVariable, Dictionary<FilterDataColl, ValidationResult>> pair in _variableValidations)
                {
                    var variableRef = DataModel.Addin.GetVariableDataReference(pair.Key);
                    if (variableRef != null && variableRef.IsAlive && queryContext.Project.HasContainer(variableRef.Container))
                    {
                        toRemoveVariables.Add(pair.Key);
                    }
                }

                foreach (IDataVariable variable in toRemoveVariables)
                {
                    RemoveCachedValidationResult(variable);
                }

                // Removing a variable above already cleared both of its dictionaries, so this pass
                // catches only variables that have per-datum entries without a whole-variable
                // entry.
                List<IDataVariable> toRemoveVariablesDV = new List<IDataVariable>();
                foreach (KeyValuePair<IDataVariable, Dictionary<FilterDataColl, DataValidationResult>> pair in _variableDatumValidations)
                {
                    var variableDatumRef = DataModel.Addin.GetVariableDataReference(pair.Key);
                    if (variableDatumRef != null && variableDatumRef.IsAlive && queryContext.Project.HasContainer(variableDatumRef.Container))
                    {
                        toRemoveVariablesDV.Add(pair.Key);
                    }
                }

                foreach (IDataVariable variable in toRemoveVariablesDV)
                {
                    RemoveCachedValidationResult(variable);
                }
            }
        }

        /// <summary>
        /// Remove cache validation based off passed-in parameters.
        /// </summary>
        /// <param name="typeUnknown">String type.</param>
        /// <param name="idUnknown">ID type.</param>
        public static void RemoveCachedValidationResult(String typeUnknown, UInt32 idUnknown)
        {
            // Finds an entry by type name and ID. Names other than "Material",
            // "MaterialPropertyData" and "MaterialVariable" change nothing, and the name
            // comparison is case-sensitive.
            lock (ClassLock)
            {
                if (typeUnknown == "Material")
                {
                    foreach (KeyValuePair<IMaterial, Dictionary<FilterDataColl, ValidationResult>> pair in _materialValidationColl)
                    {
                        if (pair.Key.ID == idUnknown)
                        {
                            // Only the first entry with a matching ID is removed. The break is
                            // required because the removal changes the dictionary being
                            // enumerated, and the next step of the loop would throw.
                            RemoveCachedValidationResult(pair.Key);
                            break;
                        }
                    }
                    return;
                }

                if (typeUnknown == "MaterialPropertyData")
                {
                    foreach (KeyValuePair<IVariableTable, Dictionary<FilterDataColl, ValidationResult>> pair in _sheetValidations)
                    {
                        if (pair.Key.ID == idUnknown)
                        {
                            RemoveCachedValidationResult(pair.Key);
                            break;
                        }
                    }
                    return;
                }

                if (typeUnknown == "MaterialVariable")
                {
                    foreach (KeyValuePair<IDataVariable, Dictionary<FilterDataColl, ValidationResult>> pair in _variableValidations)
                    {
                        if (pair.Key.ID == idUnknown)
                        {
                            RemoveCachedValidationResult(pair.Key);
                            break;
                        }
                    }
                    // A variable can have a per-datum entry without a whole-variable one, so the
                    // second dictionary is searched too; if the first loop already removed the
                    // variable, this loop finds nothing for it.
                    foreach (KeyValuePair<IDataVariable, Dictionary<FilterDataColl, DataValidationResult>> pair in _variableDatumValidations)
                    {
                        if (pair.Key.ID == idUnknown)
                        {
                            RemoveCachedValidationResult(pair.Key);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove cache validation based off passed-in parameters.
        /// </summary>
        /// <param name="queryContext">IQueryContext type.</param>
        /// <param name="objUnknown">ObjUnknown type.</param>
        public static void RemoveCachedValidationResult(Melmedex.Core.Commands.IQueryContext queryContext, object objUnknown)
        {
            // Runs the generic removal first; then, for property data only, clears matching sheets
            // under the same parent property.
            lock (ClassLock)
            {
                RemoveCachedValidationResult(objUnknown);

                if (queryContext == null)
                    return;

                IMaterialPropertyData materialPropertyDataToRemove = objUnknown as IMaterialPropertyData;
                if (materialPropertyDataToRemove != null && queryContext != null)
                {
                    // The extra clean-up applies only to a sheet that has a primary independent
                    // and no other independents or dependents.
                    if (materialPropertyDataToRemove.PrimaryIndependent != null && materialPropertyDataToRemove.Independents.Count == 0 && materialPropertyDataToRemove.Dependents.Count == 0)
                    {
                        // The parent property is found by turning the sheet's ID into its data
                        // reference, taking that reference's parent relation and binding it
                        // through the query's project; a null binding removes nothing more.
                        DataReference parentPropertyRef = DataModel.Addin.GetParentRelation(DataModel.Addin.GetPropertyDataDataReference(materialPropertyDataToRemove.ID));

                        IMaterialProperty parentProperty = queryContext.Project.TryBind<IMaterialProperty>(parentPropertyRef);
                        if (parentProperty != null)
                        {
                            foreach (IMaterialPropertyData materialPropertyData in parentProperty.MaterialPropertyDatas)
                            {
                                // Every sibling sheet of the same shape loses its cached sheet
                                // result, so it is validated again on the next query; its
                                // variables' entries stay in place.
                                if (materialPropertyData.PrimaryIndependent != null && materialPropertyData.Independents.Count == 0 && materialPropertyData.Dependents.Count == 0)
                                {
                                    _sheetValidations.Remove(materialPropertyData as IVariableTable);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Guards all four dictionaries; every public and internal member takes it before touching
        /// them.
        /// </summary>
        private static readonly object ClassLock = new object();
        /// <summary>
        /// Holds material results, keyed by material and then by the state filter that was active
        /// when the result was logged.
        /// </summary>
        private static Dictionary<IMaterial, Dictionary<FilterDataColl, ValidationResult>> _materialValidationColl = new Dictionary<IMaterial, Dictionary<FilterDataColl, ValidationResult>>();
        /// <summary>
        /// Holds sheet results, keyed the same way; removal by material or property data clears
        /// these alongside the owner.
        /// </summary>
        private static Dictionary<IVariableTable, Dictionary<FilterDataColl, ValidationResult>> _sheetValidations = new Dictionary<IVariableTable, Dictionary<FilterDataColl, ValidationResult>>();
        /// <summary>
        /// Holds whole-variable results, one per variable and filter.
        /// </summary>
        private static Dictionary<IDataVariable, Dictionary<FilterDataColl, ValidationResult>> _variableValidations = new Dictionary<IDataVariable, Dictionary<FilterDataColl, ValidationResult>>();
        /// <summary>
        /// Holds per-datum results per variable and filter; these are separate from the
        /// whole-variable results but cleared together with them.
        /// </summary>
        private static Dictionary<IDataVariable, Dictionary<FilterDataColl, DataValidationResult>> _variableDatumValidations = new Dictionary<IDataVariable, Dictionary<FilterDataColl, DataValidationResult>>();
    }
}
