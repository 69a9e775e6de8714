/*
 * Keeps a lazily filled cache of DX preference values, refreshes it when preference entities
 * change, and pushes the values out to the session, to parametric contexts and to evaluation
 * results. The first read through GetDXPreference or GetDXPreferences, or the first change event,
 * queries every known key into one settings object; later reads use that cache, and change events
 * update single keys. Save writes five of these values into a "Preferences" sub-object. Resume
 * reads them back as strings into _savedPreferenceValues, and ApplySavedPreferences then reapplies
 * only the keys whose current value differs from the saved one. ClearSavedPreferences has to run
 * before Resume is called again, because Resume adds keys without checking for ones already
 * present. An apply with a non-empty key list ends by publishing a DXPreferencesAppliedEvent.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Persistence;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Singleton helper class for DesignXplorer preferences.
    /// </summary>
    public sealed class PreferencesHelper : Singleton<PreferencesHelper>, IEventObserver 
    {
        #region Private constructor...
        private PreferencesHelper()
        {
            // Subscribing this observer to "Preferences" data makes Receive the entry point for
            // preference change events for as long as the instance lives.
            EventManager.FrameworkInstance.SubscribeData(this, null, "Preferences", null);
        }
        #endregion

        #region Private fields...
        /// <summary>
        /// Cache of all DX preference values. It is null until the first CollectDXPreferences call;
        /// after that only single keys are updated, through CollectDXPreference. It is assigned
        /// before any query runs, so a load that fails partway leaves it partly filled, and the
        /// load is not tried again.
        /// </summary>
        private IDXSettings _dxPreferences = null;
        /// <summary>
        /// Values read by Resume from a project file, kept as strings: the bools as "True"/"False",
        /// the double and the int in invariant culture, and the colour as RgbColorSpec wrote it.
        /// ApplyPreferences compares against them when asked to. The capacity of 5 matches the five
        /// keys Save writes.
        /// </summary>
        private readonly Dictionary<string, string> _savedPreferenceValues = new Dictionary<string, string>(5);
        #endregion

        #region Public methods...
        /// <summary>
        /// Returns the Design Explorer preference of the given preference type.
        /// </summary>
        /// <param name="preferenceType"> DesignXplorer preference name. </param>
        /// <returns>Returns the value of the preference of the given preference type.</returns>
        public object GetDXPreference(string preferenceType)
        {
            // Loads the cache on first use with the ambient query context. The lookup returns
            // whatever put_Setting stored, so the caller must cast to that type: a bool for
            // DX_DisplayParameterFullName, or a single string for a key whose query returned a
            // string array.
            CollectDXPreferences(CurrentContext.AsQueryContext);
            if (_dxPreferences != null)
                return _dxPreferences.get_Setting(preferenceType);
            // Reached only when the cache object itself could not be created.
            return null;
        }

        /// <summary>
        /// Returns the Design Explorer preferences.
        /// </summary>
        /// <returns>DesignXplorer preferences (IDXSettings object).</returns>
        public IDXSettings GetDXPreferences()
        {
            CollectDXPreferences(CurrentContext.AsQueryContext);
            IDXSettings returnValue = null;
            // The field is null here only when creating the cache failed.
            if (_dxPreferences != null)
            {
                try
                {
                    // The caller gets a new DXSettings filled by CopyTo, not the cached instance.
                    // ApplyPreferences hands this object to the session and to each parametric
                    // context.
                    returnValue = new DXSettings();
                    _dxPreferences.CopyTo(returnValue);
                }
                catch (Exception ex)
                {
                    TraceWriter.WriteLine("*+*+*+*+*+* Exception in GetDXPreferences : " + ex.ToString());
                    // After a copy failure the caller sees null, and ApplyPreferences then skips
                    // pushing settings anywhere.
                    returnValue = null;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Applies preferences specified in the Parameters Settings dialog.
        /// </summary>
        /// <param name="context">Context in which the command was executed.</param>
        public void ApplySavedPreferences(IFullContext context)
        {
            // Uses only the keys Resume managed to read, at most five, and turns on the comparison
            // with saved values so that unchanged keys cause no refresh. If Resume read nothing,
            // the list is empty and ApplyPreferences returns before publishing any event.
            ApplyPreferences(context, _savedPreferenceValues.Keys.ToList<string>(), true);
        }

        /// <summary>
        /// Applies preferences.
        /// </summary>
        /// <param name="context">Context in which the command was executed.</param>
        /// <param name="preferencesToApply">List of preference type to apply.</param>
        public void ApplyPreferences(IFullContext context, List<string> preferencesToApply)
        {
            // Public callers get every listed key applied, with no comparison against saved
            // values.
            ApplyPreferences(context, preferencesToApply, false);
        }

        /// <summary>
        /// Saves the preferences of this instance to the DesignXplorer project file. 
        /// </summary>
        /// <param name="storage">IStorage object to write the preferences to.</param>
        public void Save(IStorageObjectWriter storage, PersistenceContext context)
        {
            // The five keys and their write types must match what Resume reads. A key written with
            // a different type would fail its TryRead and be skipped on load.
            IStorageObjectWriter preferencesStorage = storage.CreateSubObject("Preferences");
            // The casts assume the cache holds these exact types. A missing (null) value would
            // throw here, so Save depends on CollectDXPreferences having stored these keys.
            preferencesStorage.WriteBoolean("DX_DisplayParameterFullName", (bool) GetDXPreference("DX_DisplayParameterFullName"));
            preferencesStorage.WriteDouble("DX_Sensitivity_SignificanceLevel", (double)GetDXPreference("DX_Sensitivity_SignificanceLevel"));
            preferencesStorage.WriteBoolean("ShowBetaOptions", (bool)GetDXPreference("ShowBetaOptions"));
            preferencesStorage.WriteInt32("NumberOfSignificantDigits", (int)GetDXPreference("NumberOfSignificantDigits"));
            RgbColorSpec colorSpec = new RgbColorSpec();
            // The colour is stored as text produced by RgbColorSpec with the command context.
            // ApplyPreferences turns it back into a Color with ConvertToImplementationType for its
            // comparison.
            string colorString = colorSpec.ConvertToString(GetDXPreference("DX_ColorResponseSurfaceOutputValues"), context.CommandContext);
            preferencesStorage.WriteString("DX_ColorResponseSurfaceOutputValues", colorString);
        }

        /// <summary>
        /// Resume this instance from the DesignXplorer project file saved. 
        /// </summary>
        /// <param name="storage">IStorage object to read the preferences from.</param>
        public void Resume(IStorageObjectReader storage)
        {
            // A project without a "Preferences" sub-object leaves the saved values as they are, so
            // ApplySavedPreferences then has nothing to do.
            MethodResult<IStorageObjectReader> preferencesStorage = storage.TryReadSubObject("Preferences");
            if (preferencesStorage.Success)
            {
                // Each key is read on its own, and a missing or mistyped entry is skipped. Add
                // throws if the key is already present, so ClearSavedPreferences has to run
                // between two Resume calls.
                MethodResult<bool> displayParameterFullNameValue = preferencesStorage.ResultObject.TryReadBoolean("DX_DisplayParameterFullName");
                if (displayParameterFullNameValue.Success)
                    _savedPreferenceValues.Add("DX_DisplayParameterFullName", displayParameterFullNameValue.ResultObject.ToString());

                MethodResult<bool> showBetaOptionsValue = preferencesStorage.ResultObject.TryReadBoolean("ShowBetaOptions");
                if (showBetaOptionsValue.Success)
                    _savedPreferenceValues.Add("ShowBetaOptions", showBetaOptionsValue.ResultObject.ToString());

                // Written back as text in invariant culture so that double.Parse with invariant
                // culture in ApplyPreferences reads it. For example, 0.025 is kept as "0.025"
                // whatever the current culture's decimal separator is.
                MethodResult<double> sensitivitySignificanceLevelValue = preferencesStorage.ResultObject.TryReadDouble("DX_Sensitivity_SignificanceLevel");
                if (sensitivitySignificanceLevelValue.Success)
                    _savedPreferenceValues.Add("DX_Sensitivity_SignificanceLevel", sensitivitySignificanceLevelValue.ResultObject.ToString(System.Globalization.CultureInfo.InvariantCulture));

                MethodResult<int> numberOfSignificantDigitsValue = preferencesStorage.ResultObject.TryReadInt32("NumberOfSignificantDigits");
                if (numberOfSignificantDigitsValue.Success)
                    _savedPreferenceValues.Add("NumberOfSignificantDigits", numberOfSignificantDigitsValue.ResultObject.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // The colour stays as the stored string and is converted to a Color only when
                // ApplyPreferences compares it.
                MethodResult<string> colorResponseSurfaceOutputValues = preferencesStorage.ResultObject.TryReadString("DX_ColorResponseSurfaceOutputValues");
                if (colorResponseSurfaceOutputValues.Success)
                    _savedPreferenceValues.Add("DX_ColorResponseSurfaceOutputValues", colorResponseSurfaceOutputValues.ResultObject);
            }
        }

        /// <summary>
        /// Clear the saved preferences collected while resuming the project.
        /// </summary>
        public void ClearSavedPreferences()
        {
            // After this ApplySavedPreferences has no keys and returns at once.
            _savedPreferenceValues.Clear();
        }
        #endregion

        #region Event and its handler...
        /// <summary>
        /// Receive any preference stand entity modified event send
        /// </summary>
        /// <param name="eventInfo"> Event data containing the preference to be updated</param>
        public void Receive(IEvent eventInfo)
        {
            // Events that are not StandardDataEvent, or not named "EntityModified", are ignored.
            StandardDataEvent component = eventInfo as StandardDataEvent;
            if (component != null && component.Name == "EntityModified")
            {
                // Context attached to the event by its publisher. If it is null, the cache is
                // still updated below but nothing is applied.
                IFullContext callbackContext = component.GetData("CommandContext") as IFullContext;
                List<string> preferenceTypeList = new List<string>();
                foreach (DataReference dataRef in component.GetDataEntities())
                {
                    // Only preference entities with DX_ names are relevant, plus ShowBetaOptions
                    // and NumberOfSignificantDigits. Each one is queried again into the cache
                    // before applying, so GetDXPreferences in ApplyPreferences sees the new value.
                    // Example: modified entities DX_MetaModelType and a preference whose name
                    // lacks the prefix give a list holding only DX_MetaModelType.
                    if (dataRef.Type.StartsWith("Preference") && (dataRef.Name.StartsWith("DX_") || dataRef.Name == "ShowBetaOptions" || dataRef.Name == "NumberOfSignificantDigits"))
                    {
                        CollectDXPreference(callbackContext, dataRef.Name);
                        preferenceTypeList.Add(dataRef.Name);
                    }
                }
                // The whole batch is applied once, in a callback context made from the event's
                // context. It goes through the public overload, so no comparison with saved values
                // is made.
                if (preferenceTypeList.Count > 0 && callbackContext != null)
                    ApplyPreferences(callbackContext.CreateCallbackContext(), preferenceTypeList);
            }
        }
        #endregion

        #region Private methods...
        /// <summary>
        /// Fills the cache on the first call only; later calls return at once, so later changes
        /// arrive only through CollectDXPreference. Keys whose query returns a string array keep
        /// only element 0, and all others are stored exactly as the query returned them.
        /// CollectDXPreference's switch has to keep the same split. The first query or cast that
        /// fails stops the load and is logged, and the keys not yet read stay absent from the
        /// cache.
        /// </summary>
        private void CollectDXPreferences(IQueryContext context)
        {
            if (_dxPreferences == null)
            {
                try
                {
                    // Assigned before the queries so that the null check above makes this a
                    // one-time load even if a query throws.
                    _dxPreferences = new DXSettings();

                    //ShowBetaOptions
                    object returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
                    _dxPreferences.put_Setting("ShowBetaOptions", returnValue);
                    //NumberOfSignificantDigits
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "NumberOfSignificantDigits");
                    _dxPreferences.put_Setting("NumberOfSignificantDigits", returnValue);
                    //PreserveDPs
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_PreserveDPs");
                    _dxPreferences.put_Setting("DX_PreserveDPs", returnValue);
                    //RetainDPs
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_RetainDPs");
                    _dxPreferences.put_Setting("DX_RetainDPs", returnValue);
                    //Graph_NumberOfGridlines
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_Graph_NumberOfGridlines");
                    _dxPreferences.put_Setting("DX_Graph_NumberOfGridlines", returnValue);
                    //Sensitivity_SignificanceLevel
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_Sensitivity_SignificanceLevel");
                    _dxPreferences.put_Setting("DX_Sensitivity_SignificanceLevel", returnValue);
                    //Sensitivity_CorrelationCoefficientCalculationType
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_Sensitivity_CorrelationCoefficientCalculationType");
                    // Only element 0 of the returned array is stored, so an empty array would
                    // throw here and end the load.
                    _dxPreferences.put_Setting("DX_Sensitivity_CorrelationCoefficientCalculationType", ((string[])returnValue)[0]);
                    //ParameterNamingConvention
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_ParameterNamingConvention");
                    _dxPreferences.put_Setting("DX_ParameterNamingConvention", ((string[])returnValue)[0]);
                    //DesignOfExperimentsType
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_DesignOfExperimentsType");
                    _dxPreferences.put_Setting("DX_DesignOfExperimentsType", ((string[])returnValue)[0]);
                    //CCD_DesignType
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_CCD_DesignType");
                    _dxPreferences.put_Setting("DX_CCD_DesignType", ((string[])returnValue)[0]);
                    //CCD_EnhancedTemplate
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_CCD_EnhancedTemplate");
                    _dxPreferences.put_Setting("DX_CCD_EnhancedTemplate", returnValue);
                    //OSFD_DesignType
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_OSFD_DesignType");
                    _dxPreferences.put_Setting("DX_OSFD_DesignType", ((string[])returnValue)[0]);
                    //OSFD_MaxNumberOfCycles
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_OSFD_MaxNumberOfCycles");
                    _dxPreferences.put_Setting("DX_OSFD_MaxNumberOfCycles", returnValue);
                    //OSFD_SampleType
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_OSFD_SampleType");
                    _dxPreferences.put_Setting("DX_OSFD_SampleType", ((string[])returnValue)[0]);
                    //OSFD_NumberOfSamples
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_OSFD_NumberOfSamples");
                    _dxPreferences.put_Setting("DX_OSFD_NumberOfSamples", returnValue);
                    //MetaModelType
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_MetaModelType");
                    _dxPreferences.put_Setting("DX_MetaModelType", ((string[])returnValue)[0]);
                    //Kriging_KernelType
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_Kriging_KernelType");
                    _dxPreferences.put_Setting("DX_Kriging_KernelType", ((string[])returnValue)[0]);
                    //NN_NumberOfCells
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_NN_NumberOfCells");
                    _dxPreferences.put_Setting("DX_NN_NumberOfCells", returnValue);
                    //RNG_Repeatability
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_RNG_Repeatability");
                    _dxPreferences.put_Setting("DX_RNG_Repeatability", returnValue);
                    //WLHS_SamplingMagnification
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_WLHS_SamplingMagnification");
                    _dxPreferences.put_Setting("DX_WLHS_SamplingMagnification", returnValue);
                    //GDSConstraintHandling
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_GDS_ConstraintHandling");
                    _dxPreferences.put_Setting("DX_GDS_ConstraintHandling", ((string[])returnValue)[0]);
                    //DisplayParameterFullName
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_DisplayParameterFullName");
                    _dxPreferences.put_Setting("DX_DisplayParameterFullName", returnValue);
                    //ShowAdvancedOptions
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_ShowAdvancedOptions");
                    _dxPreferences.put_Setting("DX_ShowAdvancedOptions", returnValue);
                    //RetryFailedDesignPoints
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_RetryAllFailedDesignPoints");
                    _dxPreferences.put_Setting("DX_RetryAllFailedDesignPoints", returnValue);
                    //FailedDesignPoints_NumberOfRetries
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_FailedDesignPointsNumberOfRetries");
                    _dxPreferences.put_Setting("DX_FailedDesignPointsNumberOfRetries", returnValue);
                    //FailedDesignPoints_RetryDelay
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_FailedDesignPointsRetryDelay");
                    _dxPreferences.put_Setting("DX_FailedDesignPointsRetryDelay", returnValue);
                    //ColorResponseSurfaceOutputValues
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_ColorResponseSurfaceOutputValues");
                    // Stored as returned. Save converts it with RgbColorSpec, and ApplyPreferences
                    // casts it to Color.
                    _dxPreferences.put_Setting("DX_ColorResponseSurfaceOutputValues", returnValue);
                    //ConfirmIfLongMinMaxSearch
                    returnValue = GetPreferenceValueQuery.InvokeAndWait(context, "DX_ConfirmIfLongMinMaxSearch");
                    _dxPreferences.put_Setting("DX_ConfirmIfLongMinMaxSearch", returnValue);
                }
                catch (Exception ex)
                {
                    TraceWriter.WriteLine("*+*+*+*+*+* Exception when collecting the DX preferences : " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Refreshes one key in the cache. CollectDXPreferences runs first so that the cache
        /// exists; on the very first call it loads everything, and this key is then queried a
        /// second time. A key the switch does not name is queried, but its value is discarded.
        /// </summary>
        private void CollectDXPreference(IQueryContext context, string preferenceType)
        {
            CollectDXPreferences(context);
            try
            {
                // A query or cast failure is logged, and the cached value for this key stays as it
                // was.
                object returnValue = GetPreferenceValueQuery.InvokeAndWait(context, preferenceType);
                switch (preferenceType)
                {
                    //preferences stored as returned
                    case "ShowBetaOptions":
                    case "NumberOfSignificantDigits":
                    case "DX_Graph_NumberOfGridlines":
                    case "DX_CCD_EnhancedTemplate":
                    case "DX_OSFD_MaxNumberOfCycles":
                    case "DX_OSFD_NumberOfSamples":
                    case "DX_NN_NumberOfCells":
                    case "DX_RNG_Repeatability":
                    case "DX_WLHS_SamplingMagnification":
                    case "DX_PreserveDPs":
                    case "DX_RetainDPs":
                    case "DX_Sensitivity_SignificanceLevel":
                    case "DX_DisplayParameterFullName":
                    case "DX_ShowAdvancedOptions":
                    case "DX_RetryAllFailedDesignPoints":
                    case "DX_FailedDesignPointsNumberOfRetries":
                    case "DX_FailedDesignPointsRetryDelay":
                    case "DX_ColorResponseSurfaceOutputValues":
                    case "DX_ConfirmIfLongMinMaxSearch":
                        // These keys keep the query result unchanged, as the bulk load does.
                        _dxPreferences.put_Setting(preferenceType, returnValue);
                        break;
                    case "DX_Sensitivity_CorrelationCoefficientCalculationType":
                    case "DX_ParameterNamingConvention":
                    case "DX_DesignOfExperimentsType":
                    case "DX_CCD_DesignType":
                    case "DX_OSFD_DesignType":
                    case "DX_OSFD_SampleType":
                    case "DX_MetaModelType":
                    case "DX_Kriging_KernelType":
                    case "DX_GDS_ConstraintHandling":
                        // For keys whose query returns a string array, only the first string is
                        // kept, again matching the bulk load.
                        _dxPreferences.put_Setting(preferenceType, ((string[])returnValue)[0]);
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceWriter.WriteLine("*+*+*+*+*+* Exception when collecting the DX preference : " + ex.ToString());
            }
        }

        /// <summary>
        /// Applies preferences.
        /// </summary>
        /// <param name="context">Context in which the command was executed.</param>
        /// <param name="preferencesToApply">List of preference type to apply.</param>
        private void ApplyPreferences(IFullContext context, List<string> preferencesToApply, bool checkAgainstSavedValue)
        {
            // Works in three stages. First it pushes a copy of the current settings to the session
            // and to every parametric context. Then it maps each key to the result types that need
            // a refresh. Last it refreshes those results in every evaluation container. With
            // checkAgainstSavedValue set, a key whose current value equals its saved value adds no
            // result type. A null or empty list returns here without publishing the event.
            if (preferencesToApply == null || preferencesToApply.Count == 0)
            {
                return;
            }

            try
            {
                // Pushing settings is skipped when Addin reports no non-imported context, but the
                // result refresh below still runs.
                if (Addin.HasNonImportedContext)
                {
                    IDXSettings currentDXPreferences = GetDXPreferences();
                    if (currentDXPreferences != null)
                    {
                        // The session and every parametric context below are given this same
                        // copied object.
                        Addin.SessionManager.Preferences = currentDXPreferences;
                        
                        // update all containers
                        foreach (DataContainerReference dataContainerRef in context.Project.GetContainers())
                        {
                            if (dataContainerRef.IsParametricDXModelContainer(context))
                            {
                                // The write lock is held while each ParametricContext in the
                                // container gets the new settings. References that Bind turns into
                                // null are skipped.
                                using (context.ContainerWriteLock(dataContainerRef))
                                {
                                    // get everything in model object with type name
                                    foreach (DataReference dataRef in context.Project.GetDataReferencesByType(dataContainerRef, "ParametricContext"))
                                    {
                                        ParametricContextDataObject parametricContext = context.Project.Bind<ParametricContextDataObject>(dataRef);
                                        if (parametricContext != null)
                                        {
                                            parametricContext.AdaptedObject.Preferences = currentDXPreferences;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Result types to refresh. "ALL_BUT_CHARTS" is a marker, not a result type: it
                // means parameter names changed and each evaluation needs a full refresh.
                List<string> pageNeedsToBeUpdated = new List<string>();
                foreach (string preferenceTypeToApply in preferencesToApply)
                {
                    if (preferenceTypeToApply == "DX_ParameterNamingConvention")
                    {
                        // This only refreshes the type labels and queues no result type, so on its
                        // own it causes no evaluation refresh.
                        InputParameterDataObject.RefreshTypeLabels();
                    }
                    else if (preferenceTypeToApply == "DX_DisplayParameterFullName")
                    {
                        bool canBeApplied = true;
                        // check to see that there might be changes to be updated!
                        if (checkAgainstSavedValue && _savedPreferenceValues != null)
                        {
                            string savedValueString;
                            if (_savedPreferenceValues.TryGetValue("DX_DisplayParameterFullName", out savedValueString))
                            {
                                // The saved text came from bool.ToString in Resume, so bool.Parse
                                // accepts it. Example: saved "True" with current true means
                                // nothing changed, and the name update is skipped. Saved "False"
                                // with current true applies the names and queues the full refresh.
                                bool oldValue = bool.Parse(savedValueString);
                                if ((bool)GetDXPreference("DX_DisplayParameterFullName") == oldValue)
                                {
                                    canBeApplied = false;
                                }
                            }
                        }
                        if (canBeApplied)
                        {
                            // The name update runs inside the loop; the evaluation refresh happens
                            // only after every key has been handled.
                            UnmanagedParameterSynchronizer.ApplyParameterNamePreference(context);
                            pageNeedsToBeUpdated.Add("ALL_BUT_CHARTS");
                        }
                    }
                    else if (preferenceTypeToApply == "ShowBetaOptions")
                    {
                        bool canBeApplied = true;
                        // check to see that there might be changes to be updated!
                        if (checkAgainstSavedValue && _savedPreferenceValues != null)
                        {
                            string savedValueString;
                            if (_savedPreferenceValues.TryGetValue("ShowBetaOptions", out savedValueString))
                            {
                                bool oldValue = bool.Parse(savedValueString);
                                if ((bool)GetDXPreference("ShowBetaOptions") == oldValue)
                                {
                                    canBeApplied = false;
                                }
                            }
                        }
                        if (canBeApplied)
                        {
                            pageNeedsToBeUpdated.Add("StatisticsChart");
                        }
                    }
                    else if (preferenceTypeToApply == "DX_Sensitivity_SignificanceLevel")
                    {
                        bool canBeApplied = true;
                        // check to see that there might be changes to be updated!
                        if (checkAgainstSavedValue && _savedPreferenceValues != null)
                        {
                            string savedValueString;
                            if (_savedPreferenceValues.TryGetValue("DX_Sensitivity_SignificanceLevel", out savedValueString))
                            {
                                // Parsed with invariant culture to match how Resume wrote the
                                // value. It is compared with exact equality, so any difference in
                                // the double counts as a change.
                                double oldValue = double.Parse(savedValueString, CultureInfo.InvariantCulture);
                                if ((double)GetDXPreference("DX_Sensitivity_SignificanceLevel") == oldValue)
                                {
                                    canBeApplied = false;
                                }
                            }
                        }
                        if (canBeApplied)
                        {
                            pageNeedsToBeUpdated.Add("SensitivitiesChart");
                        }
                    }
                    else if (preferenceTypeToApply == "DX_ColorResponseSurfaceOutputValues")
                    {
                        bool canBeApplied = true;
                        // check to see that there might be changes to be updated!
                        if (checkAgainstSavedValue && _savedPreferenceValues != null)
                        {
                            string savedValueString;
                            if (_savedPreferenceValues.TryGetValue("DX_ColorResponseSurfaceOutputValues", out savedValueString))
                            {
                                RgbColorSpec colorSpec = new RgbColorSpec();
                                // The saved string is turned back into a Color with the same spec
                                // Save used, and the cast on the current value assumes the cache
                                // holds a Color.
                                Color oldValue = (Color)colorSpec.ConvertToImplementationType(savedValueString, context);
                                Color currentValue = (Color)GetDXPreference("DX_ColorResponseSurfaceOutputValues");
                                if (currentValue.Equals(oldValue))
                                {
                                    canBeApplied = false;
                                }
                            }
                        }
                        if (canBeApplied)
                        {
                            // A colour change queues three chart result types.
                            pageNeedsToBeUpdated.Add("CandidatesChart");
                            pageNeedsToBeUpdated.Add("SamplesChart");
                            pageNeedsToBeUpdated.Add("HistoryChart");
                        }
                    }
                    else if (preferenceTypeToApply == "NumberOfSignificantDigits")
                    {
                        bool canBeApplied = true;
                        // check to see that there might be changes to be updated!
                        if (checkAgainstSavedValue && _savedPreferenceValues != null)
                        {
                            string savedValueString;
                            if (_savedPreferenceValues.TryGetValue("NumberOfSignificantDigits", out savedValueString))
                            {
                                // Resume wrote this with invariant culture. If the values are
                                // equal, no CorrelationScatterChart refresh is queued.
                                int oldValue = int.Parse(savedValueString);
                                if ((int)GetDXPreference("NumberOfSignificantDigits") == oldValue)
                                {
                                    canBeApplied = false;
                                }
                            }
                        }
                        if (canBeApplied)
                        {
                            pageNeedsToBeUpdated.Add("CorrelationScatterChart");
                        }
                    }
                    else
                    {
                        // Keys with no branch here, such as DX_MetaModelType, are only logged.
                        // Their new value has still reached the session and parametric contexts
                        // above, when that step ran.
                        TraceWriter.WriteLine("Preference " + preferenceTypeToApply + " is not handled in " + this.ToString() + ".");
                    }
                }

                // Evaluation containers are visited only when at least one result type was queued.
                if (pageNeedsToBeUpdated.Count > 0)
                {
                    // get all evaluations and update their results.
                    foreach (DataContainerReference evaluationContainerReference in context.Project.GetContainersByType("Melmedex.DesignXplorer.Commands.Addin:Evaluate"))
                    {
                        EvaluationContainer evalContainer = null;
                        // The read lock covers only fetching the container object; Setup and the
                        // updates below run after it is released.
                        using (context.ContainerReadLock(evaluationContainerReference))
                        {
                            evalContainer = context.Project.GetContainerObject(evaluationContainerReference, "DesignXplorer_MagicKey") as EvaluationContainer;
                        }
                        if (evalContainer != null)
                        {
                            // Setup runs with the container's own model, once per container,
                            // before any of its results are updated.
                            evalContainer.Setup(context, evalContainer.Model);
                            if (pageNeedsToBeUpdated.Contains("ALL_BUT_CHARTS"))
                            {
                                // Full refresh for a parameter name change. Any other queued types
                                // are still refreshed one by one afterwards.
                                evalContainer.ForceUpdateAllResults(context, null, false);
                                // The marker stays in the list so that every evaluation container
                                // gets the full refresh. It is skipped as a result type below.
                            }
                            // If a key appears twice in the input, its result types are queued
                            // twice, and each entry triggers its own update.
                            foreach (string resultTypeToUpdate in pageNeedsToBeUpdated)
                            {
                                if (resultTypeToUpdate == "ALL_BUT_CHARTS")
                                    continue;
                                // update always for new colors.
                                evalContainer.UpdateResultsByType(context, resultTypeToUpdate, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in pushing or refreshing is logged, and any containers not yet reached
                // are not processed. The event below is still published, with the full requested
                // list, including keys skipped as unchanged or unhandled.
                TraceWriter.WriteLine("*+*+*+*+*+* Exception in ApplyPreferencesCommand : " + ex.ToString());
            }

            // send an event : Preferences applied...
            context.EventManager.PublishAndWait(new DXPreferencesAppliedEvent(preferencesToApply, "ApplyPreferences"));
        }
        #endregion
    }
}
