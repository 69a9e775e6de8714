using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.SimData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.Commands.Apip;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.DesignXplorer.DataModel
{
    [DataEntity(SamplingDataObject.EntityType, Exposure = ExposureLevel.Full,
        IsParameterizable = false,
	    ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:DOE")]
    public class SamplingDataObject : DynamicDataObject, ISamplingMethodFeature, IMethodStateServices
    {
        /// <summary>
        /// Set in Dispose's finally block, so Dispose removes the extension reference and the
        /// simulation method at most once.
        /// </summary>
        private bool _isdisposed;
        #region Data Model
        #region Constants
        /// <summary>
        /// The data entity name; the attribute above registers the class under it.
        /// </summary>
        public const string EntityType = "SamplingMethod";
        /// <summary>
        /// Serves both as a property name in the member lists and as the persisted key for the log
        /// file path.
        /// </summary>
        public const string LOGFILE = "LogFile";
        #endregion
        #region Dynamic properties not in data model
        /// <summary>
        /// Id of the external simulation entity. A value of zero or less means there is none, so
        /// property reads and writes stay in the base data object.
        /// </summary>
        public int SimEntityId { get; private set; }
        /// <summary>
        /// Name of the sampling method. On load it is compared with the DOE model's MethodName to
        /// decide whether this object is the model's active method.
        /// </summary>
        public string MethodType { get; private set; }

        /// <summary>
        /// Cached member names for the display filter. It stays null until computed, loaded from
        /// persisted data, or built by AugmentPersistedData.
        /// </summary>
        string[] _applicableMembers = null;
        /// <summary>
        /// Set to true after any property write is forwarded to the simulation entity, and after
        /// spec limits are refreshed, so the next display request rebuilds the list.
        /// </summary>
        private bool _refreshApplicableMembers = true;
        /// <summary>
        /// The advanced-options flag that the cached list was built with; a different preference
        /// value forces a rebuild.
        /// </summary>
        bool _advancedUser = false;
        #endregion
        #region Constructors
        /// <summary>
        /// Leaves SimEntityId at 0 and _simSampling null until ProcessAugmentedPersistedData or
        /// Refresh binds a simulation entity.
        /// </summary>
        public SamplingDataObject(DataEntitySpec typeSpec, string name, DataObjectContainer container) : base(typeSpec, name, container)
        {
        }

        /// <summary>
        /// Binds to an existing simulation entity, registers this object with its extension and
        /// pushes every current property value except DisplayText into the entity.
        /// </summary>
        public SamplingDataObject(DataEntitySpec typespec, string name, DOEModelDataObject modelObj, DataObjectContainer container, int simEntitytId, string methodName) : base(typespec, name, container)
        {
            SimEntityId = simEntitytId;
            MethodType = methodName;
            _modelObj = modelObj;
            try
            {
                // With no positive id there is no entity to bind, and the object behaves as a
                // plain data object.
                if (SimEntityId > 0)
                {
                    _simSampling = Addin.ExtensionMediator.GetSampling(SimEntityId);
                    AddExtensionReference();
                    foreach (KeyValuePair<string, object> kp in GetPropertyValues())
                    {
                        // DisplayText lives only on this data object; it is never forwarded to the
                        // simulation entity.
                        if (kp.Key != "DisplayText")
                            Addin.ExtensionMediator.ObjectManager.SetPropertyValue(SimEntityId, kp.Key, kp.Value);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is only traced, so the object can be left half bound, for example
                // with _simSampling set but some values not pushed.
                TraceWriter.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Reads come from the simulation entity when SimEntityId is positive. If that read throws,
        /// the exception is swallowed and the base stored value is returned instead.
        /// </summary>
        protected override object GetPropertyValue(string name)
        {
            try
            {
                if (SimEntityId > 0)
                    return Addin.ExtensionMediator.ObjectManager.GetPropertyValue(SimEntityId,name);
            }
            catch
            {
            }
            return base.GetPropertyValue(name);
        }

        #endregion
        #region DataObject
        /// <summary>
        /// Writes the entity id, the method type and the '|'-joined applicable-member list, then
        /// adds each of log file, caption, description, configuration and status only when it is
        /// non-empty.
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            dataPairs.Add("SimEntityId", SimEntityId);
            dataPairs.Add("MethodType", MethodType);
            string strmember = string.Empty;

            if (_simSampling != null)
            {
                // With a live sampling the full list, advanced members included, is rebuilt;
                // _advancedUser is set to true so the cache matches how it was built.
                _applicableMembers = GetApplicableMembers(true);
                _advancedUser = true;
            }
            if (_applicableMembers != null)
            {
                // Joins names with '|', for example ["Seed","Samples"] gives "Seed|Samples". An
                // empty or null list yields an empty string, and no key is written.
                foreach (string member in _applicableMembers)
                {
                    if(!string.IsNullOrEmpty(strmember))
                        strmember += "|";
                    strmember += member;
                }
            }
            if (!string.IsNullOrEmpty(strmember))
                dataPairs.Add("ApplicableMembers", strmember);
            // LogFile returns a value only when the user edited the log file setting, so an
            // unedited path is not persisted.
            string logfile = LogFile();
            if (!string.IsNullOrEmpty(logfile))
                dataPairs.Add(LOGFILE, logfile);
            // Each getter first refreshes its cached value from the live sampling, so the saved
            // text is current when the sampling exists.
            string caption = Caption();
            if (!string.IsNullOrEmpty(caption))
                dataPairs.Add("Caption", caption);
            string description = Description();
            if (!string.IsNullOrEmpty(description))
                dataPairs.Add("Description", description);
            string configuration = Configuration();
            if (!string.IsNullOrEmpty(configuration))
                dataPairs.Add("Configuration", configuration);
            string status = Status();
            if (!string.IsNullOrEmpty(status))
                dataPairs.Add("Status", status);
        }

        /// <summary>
        /// Restores the state written by AugmentPersistedData, reloads the simulation entity and,
        /// when this is the model's active method, hooks it into the model state.
        /// </summary>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            object value;
            if (dataPairs.TryGetValue("SimEntityId", out value))
            {
                // The unboxing cast requires the stored value to be a boxed int.
                SimEntityId = (int)value;
                // Reports the restored id to the application context through UpdateMaxId.
                Addin.ExtensionMediator.ApplicationContext.UpdateMaxId(SimEntityId);
            }
            if (dataPairs.TryGetValue("ApplicableMembers", out value))
            {
                string strmember = (string)value;
                // Reverses the '|' join. Clearing the refresh flag keeps the loaded list in use
                // while no live sampling exists.
                _applicableMembers = strmember.Split('|');
                _refreshApplicableMembers = false;
                _advancedUser = false;
            }

            // The result is null when the sampling cannot be loaded; the branches below depend on
            // that.
            _simSampling = Addin.ExtensionMediator.LoadSampling(SimEntityId);

            if (_simSampling != null)
            {
                // A live sampling makes the loaded list stale, so it is rebuilt on the next
                // display request.
                _refreshApplicableMembers = true;
            }
            else if (_applicableMembers != null)
            {
                //make the spec dependent settings invisible
                foreach (string member in _applicableMembers)
                {
                    // Members missing from the spec are skipped; found ones are hidden because no
                    // sampling is available to back them.
                    DataSpec spec = TypeSpec.GetMember(member);
                    if (spec != null)
                        spec.Access = SpecAccess.Hidden;
                }
            }
            // Each cached string is reset before reading, so a key that is absent leaves it empty
            // instead of keeping an old value.
            _logFile = string.Empty;
            if (dataPairs.TryGetValue(LOGFILE, out value))
                _logFile = (string)value;
            _caption = string.Empty;
            if (dataPairs.TryGetValue("Caption", out value))
                _caption = (string)value;
            _description = string.Empty;
            if (dataPairs.TryGetValue("Description", out value))
                _description = (string)value;
            _configuration = string.Empty;
            if (dataPairs.TryGetValue("Configuration", out value))
                _configuration = (string)value;
            _status = string.Empty;
            if (dataPairs.TryGetValue("Status", out value))
                _status = (string)value;

            //Check to see if this object is the one referenced by the DOEModel
            DataReference modelRef = context.GetSourceEntity(Container.ContainerReference, "DOEModel");
            // Without a DOEModel source reference this object stays detached from any model, and
            // HandlePropertyChanges later returns early.
            if (modelRef != null)
            {
                _modelObj = context.Project.Bind<DOEModelDataObject>(modelRef);
				// Older data may lack MethodType; in that case the model's method name is assumed,
				// which makes the comparison below succeed.
				if (dataPairs.TryGetValue("MethodType", out value))
					MethodType = (string)value;
				else
					MethodType = _modelObj.MethodName;
                // Only the active method registers with its extension and becomes the model's
                // MethodStateServices. InitUserSampling(false) skips the full reason sweep, and
                // only NoSampling is rechecked here.
                if (MethodType == _modelObj.MethodName)
                {
                    AddExtensionReference();
                    _modelObj.State.MethodStateServices = this;
                    InitUserSampling(false);
                    _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_NoSampling, null);
                }
            }
        }

        /// <summary>
        /// With a positive id each value is forwarded to the simulation entity, while DisplayText
        /// is assigned locally. The base call runs in finally, so local storage is updated even
        /// when forwarding throws; the exception still propagates.
        /// </summary>
        protected override void SetPropertiesFiltered(IDictionary<string, object> props, bool PersistentOnly)
        {
            try
            {
                if (SimEntityId > 0)
                {
                    foreach (KeyValuePair<string, object> kp in props)
                    {
                        if (kp.Key == "DisplayText")
                            DisplayText = (string)kp.Value;
                        else
                        {
                            Addin.ExtensionMediator.ObjectManager.SetPropertyValue(SimEntityId, kp.Key, kp.Value);
                            // Any forwarded write may change which members are visible, so the
                            // filter is flagged for rebuild.
                            _refreshApplicableMembers = true;
                        }
                    }
                }
            }
            finally
            {
                base.SetPropertiesFiltered(props, PersistentOnly);
            }
        }

        /// <summary>
        /// Rechecks InconsistentSettings on every change. The model is marked edited on the first
        /// changed member that is neither hidden nor output; the loop then stops. State change is
        /// always signalled.
        /// </summary>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            //Check to see if this object is the one referenced by the DOEModel
            if (_modelObj == null)
                return;

            // Runs before the edit marking, so the settings check sees the values that were just
            // written.
            _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_InconsistentSettings);
            //Call the model
            foreach (KeyValuePair<string, object> pair in propertyChanges)
            {
                DataSpec spec = TypeSpec.GetMember(pair.Key);
                if ((spec.Access != SpecAccess.Hidden) && (spec.Usage != SpecUsage.Output))
                {
                    _modelObj.Edited = true;
                    _modelObj.State.Set(ModelStateDetails.IsEdited);
                    _modelObj.UpdateStateWithRespectToDesignPointSettings();
                    break;
                }
            }
            _modelObj.SignalPropertyChangesForState_nolock();
        }

        /// <summary>
        /// Builds the filter from the current properties. DisplayText is never included and LogFile
        /// always is. Other keys are kept when the extension reports them visible, and advanced
        /// ones only when advancedUser is true. Example: visible members A (normal) and B
        /// (advanced) with advancedUser false give [A, LogFile] in property order.
        /// </summary>
        public string[] GetApplicableMembers(bool advancedUser)
        {
            var filteredMembers = new List<string>();
            foreach (KeyValuePair<string, object> prop in GetProperties())
            {
                if (prop.Key != "DisplayText")
                {
                    if (prop.Key == LOGFILE)
                        filteredMembers.Add(prop.Key);
                    else if(Addin.ExtensionMediator.IsVisibleProperty(SimEntityId, prop.Key))
                    {
                        //Remove the advanced properties unless the user asks for them
                        DataSpec dataspec = TypeSpec.GetMember(prop.Key);
                        if (dataspec.Exposure != ExposureLevel.Advanced || advancedUser)
                            filteredMembers.Add(prop.Key);
                    }
                }
            }
            return filteredMembers.ToArray();
        }

        /// <summary>
        /// Has no effect without a live sampling. Each registration is paired with
        /// RemoveExtensionReference in Refresh or Dispose.
        /// </summary>
        public void AddExtensionReference()
        {
            if(_simSampling != null)
                Addin.ExtensionMediator.AddExtensionReference(_simSampling.Extension, this);
        }

        public void RemoveExtensionReference()
        {
            if (_simSampling != null)
                Addin.ExtensionMediator.RemoveExtensionReference(_simSampling.Extension, this);
        }

        /// <summary>
        /// With no live sampling this returns the value restored from persisted data, or empty.
        /// </summary>
        public string Caption()
        {
            //update may change the caption.
            if (_simSampling != null)
                _caption = _simSampling.Caption;
            return _caption;
        }

        /// <summary>
        /// Falls back to the persisted description when the sampling is gone.
        /// </summary>
        public string Description()
        {
            //The sampling may update its description later so retrieve it every time.
            if (_simSampling != null)
                _description = _simSampling.Description();
            return _description;
        }

        /// <summary>
        /// Falls back to the persisted configuration when the sampling is gone.
        /// </summary>
        public string Configuration()
        {
            //Configuration is dynamic and needs to be update again.
            if (_simSampling != null)
                _configuration = _simSampling.Configuration();
            return _configuration;
        }

        /// <summary>
        /// Falls back to the persisted status when the sampling is gone.
        /// </summary>
        public string Status()
        {
            //Status is dynamic and needs to be update again.
            if (_simSampling != null)
                _status = _simSampling.Status();
            return _status;
        }

        #endregion
        #region IMethodFeature
        /// <summary>
        /// Intentionally empty; insertion needs no state refresh here.
        /// </summary>
        public void RefreshState_OnInsert()
        {
        }

        /// <summary>
        /// Reconciles _simSampling with the mediator. A live sampling whose id the mediator no
        /// longer returns is detached. A missing sampling is recreated from the model's method
        /// definition when one exists.
        /// </summary>
        public void Refresh(bool updateFromSpec)
        {
            if (_simSampling != null)
            {
                if (Addin.ExtensionMediator.GetSampling(_simSampling.Id) == null)
                {
                    // Only the active method holds an extension reference, so only it releases
                    // one.
                    if (_modelObj.Method == GetDataReference())
                        RemoveExtensionReference();
                    _simSampling = null;
                    //reset as user can't set input.
                    if (_applicableMembers != null)
                    {
                        foreach (string propname in _applicableMembers)
                        {
                            // Hidden members lose their defaults because nothing can supply valid
                            // values without the sampling.
                            DataSpec dataspec = TypeSpec.GetMember(propname);
                            if (dataspec != null)
                            {
                                dataspec.Default = null;
                                dataspec.Access = SpecAccess.Hidden;
                            }
                        }
                    }
                    // Keeps the now-hidden list as it is instead of rebuilding it from a sampling
                    // that no longer exists.
                    _refreshApplicableMembers = false;
                    if (_modelObj.Method == GetDataReference())
                    {
                        _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_NoSampling, null);
                        _modelObj.SignalPropertyChangesForState_nolock();
                    }
                }
            }
            else
            {
                //refresh the _simSampling when it is null.
                SimDataDefinition DXSamplingDef = Addin.ExtensionMediator.SamplingDefinition(_modelObj.MethodName);
                // No definition for the model's method name means the method stays detached and
                // nothing changes.
                if (DXSamplingDef == null)
                    return;
                //create the corresponded SimEntity.
                Pair<int, DataEntitySpec> entityInfo = Addin.ExtensionMediator.ObjectManager.CreateSamplingMethod(_modelObj.MethodName);
                SimEntityId = entityInfo.First;
                _simSampling = Addin.ExtensionMediator.GetSampling(SimEntityId);
                if (_modelObj.Method == GetDataReference())
                    AddExtensionReference();
                //migrate the properties from old one to new one
                foreach (KeyValuePair<string, object> kp in GetPropertyValues())
                {
                    // Carries old values into the new entity. Access and defaults are copied only
                    // for members the new spec does not hide, and only those values are pushed.
                    if (kp.Key != "DisplayText")
                    {
                        DataSpec spec1 = TypeSpec.GetMember(kp.Key);
                        if (spec1 != null)
                        {
                            DataSpec spec2 = entityInfo.Second.GetMember(kp.Key);
                            if (spec2.Access != SpecAccess.Hidden)
                            { 
                                spec1.Access = spec2.Access;
                                spec1.Default = spec2.Default;
                                Addin.ExtensionMediator.SetPropertyValue(SimEntityId, kp.Key, kp.Value);
                            }
                        }
                    }
                }

                // Only the active method runs the full cannot-run sweep after rebinding.
                if(_modelObj.Method == GetDataReference())
                    InitUserSampling(true);
                _refreshApplicableMembers = true;
            }
        }


        /// <summary>
        /// Reacts only to ParameterDataCache senders and rechecks every parameter-dependent reason
        /// against the model's own cache.
        /// </summary>
        public void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            ParameterDataCache parameterCache = sender as ParameterDataCache;
            if (parameterCache != null)
            {
                if (_modelObj != null)
                {
                    _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_DoesNotSupportContinuousValues, _modelObj.ParametricContext.ParameterDataCache);
                    _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_DoesNotSupportDiscreteValues, _modelObj.ParametricContext.ParameterDataCache);
                    _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_DoesNotSupportManufacturableValues, _modelObj.ParametricContext.ParameterDataCache);
                    _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_TooManyInputs, _modelObj.ParametricContext.ParameterDataCache);
                    _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_TooManyContinuousInputs, _modelObj.ParametricContext.ParameterDataCache);
                    _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_TooManyUsabilityInputs, _modelObj.ParametricContext.ParameterDataCache);
                    _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_TooManyDiscreteInputs, _modelObj.ParametricContext.ParameterDataCache);
                    _modelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_InconsistentSettings);
                }
            }
        }

		/// <summary>
		/// Pulls results from the model's ID_OutputProperties setting. Each output or hidden
		/// applicable member with a non-null value is written to the simulation entity and
		/// collected. A failure on one value is ignored. The collected values are then stored under
		/// a container write lock, and finally the sampling is released.
		/// </summary>
		public void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            IDXSettings outputSetting = null;
            if (_modelObj != null)
                outputSetting = (IDXSettings)_modelObj.AdaptedObject.get_Setting("ID_OutputProperties");

            var props = new Dictionary<string, object>();
            if (outputSetting != null)
            {
                // Restricts the output settings to the full applicable list, advanced members
                // included.
                IDictionary<string, object> undeterminedProps = outputSetting.get_Settings(GetApplicableMembers(true));
                foreach (string inputName in undeterminedProps.Keys)
                {
                    if (inputName != LOGFILE)
                    {
                        DataSpec dataspec = TypeSpec.GetMember(inputName);
                        if (dataspec.Usage == SpecUsage.Output || dataspec.Access == SpecAccess.Hidden)
                        {
                            try
                            {
                                var value = outputSetting.get_Setting(inputName);
                                if (value != null)
                                {
                                    Addin.ExtensionMediator.SetPropertyValue(SimEntityId, inputName, value);
                                    props.Add(inputName, value);
                                }
                            }
                            catch (Exception)
                            { }
                        }
                    }
                }
            }

            string logfile = LogFile();
            if (!string.IsNullOrEmpty(logfile))
                props.Add(LOGFILE, logfile);
            if (props.Count > 0)
            {
                IFullContext context = CurrentContext.AsWriteContext;
                using (Container.LockForWrites(context))
                {
                    // Stores the collected values under the write lock. With a positive id this
                    // also forwards them to the simulation entity again.
                    SetPropertiesFiltered(props, false);
                }
            }
            if (_simSampling != null)
                _simSampling.OnRelease();
        }

        /// <summary>
        /// Intentionally empty; a DOE has no read-only inputs to retrieve.
        /// </summary>
        public void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            //no read only input for DOE
        }

        /// <summary>
        /// Drops hidden members from the incoming values and writes the rest under the write lock
        /// of this object's container.
        /// </summary>
        public void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            IDictionary<string, object> filteredprops = new Dictionary<string, object>();
            //Do not set any read only properties.
            foreach (KeyValuePair<string, object> kv in properties)
            {
                DataSpec dataspec = TypeSpec.GetMember(kv.Key);
                if(dataspec.Access != SpecAccess.Hidden)
                    filteredprops.Add(kv); 
            }

            using (context.ContainerWriteLock(GetDataReference().Container))
            {
                SetPropertiesFiltered(filteredprops, false);
            }
        }

        /// <summary>
        /// Collects the hidden applicable members, which carry run outputs, and raises
        /// property-change notifications for them under a write lock; nothing is raised when there
        /// are none.
        /// </summary>
        public void FinalizeRun(IFullContext context)
        {
            var props = new List<string>();
            foreach (string prop in GetApplicableMembers(true))
            {
                DataSpec dataspec = TypeSpec.GetMember(prop);
                if (dataspec.Access == SpecAccess.Hidden)
                    props.Add(prop);
            }
            if (props.Count > 0)
            {
                using (Container.LockForWrites(context))
                {
                    SignalPropertyChanges(props.ToArray());
                }
            }
        }

        //Called by the MM to filter the properties.
        public IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            // Always uses the full list, including advanced members, independent of the display
            // preference.
            return GetApplicableMembers(true);
        }

        /// <summary>
        /// Splits the applicable members into user settings (visible) and output placeholders
        /// (hidden, sent as null). Writes them and the method id to the model's adapted object,
        /// then initialises the log file from the sampling. Both _modelObj and _simSampling must be
        /// non-null.
        /// </summary>
        public void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            string[] applicableProps = GetApplicableMembers(true);
            IDXSettings props = new DXSettings();
            IDXSettings outputSetting = new DXSettings();
            foreach (KeyValuePair<string, object> kp in GetProperties())
            {
                if (applicableProps.Contains(kp.Key))
                {
                    if (kp.Key == "DisplayText")
                        continue;
                    DataSpec dataspec = TypeSpec.GetMember(kp.Key);
                    if (dataspec.Access == SpecAccess.Hidden)
                        outputSetting.put_Setting(kp.Key, null);
                    else if (dataspec is OptionSpec)
                    {
                        // Option values are stored as string arrays; only the first element is
                        // sent as the selected option.
                        string str = ((string[])kp.Value)[0];
                        props.put_Setting(kp.Key, str);
                    }
                    else
                        props.put_Setting(kp.Key, kp.Value);
                }
            }

            _modelObj.AdaptedObject.put_Setting("ID_UserMethodSettings", props);
            _modelObj.AdaptedObject.put_Setting("ID_MethodID", SimEntityId);
            // The output setting is written only when at least one hidden member exists.
            if (outputSetting.Count > 0)
                _modelObj.AdaptedObject.put_Setting("ID_OutputProperties", outputSetting);

            _logFile = _modelObj.InitLogFile(context, _simSampling.LogFile);
        }

        /// <summary>
        /// Intentionally empty; this method adds no update data.
        /// </summary>
        public void AddUpdateData(IQueryContext context, DataAccumulator dataAccumulator)
        {
            //nothing happens.
        }

        /// <summary>
        /// Duplication needs both a live sampling and a method name the mediator lists among its
        /// sampling names.
        /// </summary>
        public bool CanDuplicate(string methodname)
        {
            return _simSampling != null && Addin.ExtensionMediator.SamplingNames.Contains(methodname);
        }
        #endregion IMethodFeature

        #region Helper methods

        /// <summary>
        /// Copies the model's enabled-parameter counts into the DXSampling application entity,
        /// notifies the sampling that inputs changed, then refreshes spec bounds. Returns early
        /// without a live sampling, a user entity, a model, or a DXSampling application entity.
        /// </summary>
        public void RefreshAfterParameterEdited()
        {
            if (_simSampling == null || _simSampling.UserEntity == null || _modelObj == null)
                return;
            DXSampling appEntity = _simSampling.ApplicationEntity as DXSampling;
            if (appEntity == null)
                return;
            var parameterCache = _modelObj.ParametricContext.ParameterDataCache;
            appEntity.NumberOfInputParametersDefined = parameterCache.EnabledInputCount;
            appEntity.NumberOfDoubleParametersDefined = parameterCache.EnabledContinuousCount;
            appEntity.NumberOfDoubleListParametersDefined = parameterCache.EnabledUsabilityCount;
            appEntity.NumberOfIntegerListParametersDefined = parameterCache.EnabledDiscreteCount;
            _simSampling.InputParametersEdited();
            //Update out filter
            RefreshSpec();
        }

        /// <summary>
        /// The full set of reasons, in the order InitUserSampling rechecks them.
        /// </summary>
        public IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            yield return CannotRunReasons.DOE_DoesNotSupportContinuousValues;
            yield return CannotRunReasons.DOE_DoesNotSupportDiscreteValues;
            yield return CannotRunReasons.DOE_DoesNotSupportManufacturableValues;
            yield return CannotRunReasons.DOE_TooManyInputs;
            yield return CannotRunReasons.DOE_TooManyContinuousInputs;
            yield return CannotRunReasons.DOE_TooManyUsabilityInputs;
            yield return CannotRunReasons.DOE_TooManyDiscreteInputs;
            yield return CannotRunReasons.DOE_NoSampling;
            yield return CannotRunReasons.DOE_InconsistentSettings;
        }

        /// <summary>
        /// Returns true when the reason is handled here and false for any other reason. For
        /// parameter reasons data[0] must be a ParameterDataCache. Without a sampling, the
        /// DoesNotSupport reasons follow only whether that kind of input is present, and each
        /// TooMany limit falls back to 1.
        /// </summary>
        public bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            cannotRun = false;
            switch (reason)
            {
                case CannotRunReasons.DOE_NoSampling:
                    cannotRun = _simSampling == null;
                    break;
                case CannotRunReasons.DOE_DoesNotSupportContinuousValues:
                    {
                        // Blocks only when continuous inputs exist and the sampling allows none of
                        // them.
                        cannotRun = ((ParameterDataCache)data[0]).HasContinuous;
                        if (_simSampling != null)
                            cannotRun = cannotRun && (_simSampling.MaximumNumberOfDoubleParameters == 0);
                    }
                    break;
                case CannotRunReasons.DOE_DoesNotSupportDiscreteValues:
                    {
                        cannotRun = ((ParameterDataCache)data[0]).HasDiscrete;
                        if (_simSampling != null)
                            cannotRun = cannotRun && (_simSampling.MaximumNumberOfIntegerListParameters == 0);
                    }
                    break;
                case CannotRunReasons.DOE_DoesNotSupportManufacturableValues:
                    {
                        cannotRun = ((ParameterDataCache)data[0]).HasContinuousWithManufacturableValues;
                        if (_simSampling != null)
                            cannotRun = cannotRun && (_simSampling.MaximumNumberOfDoubleListParameters == 0);
                    }
                    break;
                case CannotRunReasons.DOE_TooManyInputs:
                    {
                        ParameterDataCache cache = (ParameterDataCache)data[0];
                        if (_simSampling == null)
                            cannotRun = cache.EnabledInputCount > 1;
                        else
                            cannotRun = cache.EnabledInputCount > _simSampling.MaximumNumberOfInputParameters;
                    }
                    break;

                case CannotRunReasons.DOE_TooManyContinuousInputs:
                    {
                        ParameterDataCache cache = (ParameterDataCache)data[0];
                        if (_simSampling == null)
                            cannotRun = cache.EnabledContinuousCount > 1;
                        else
                            cannotRun = cache.EnabledContinuousCount > _simSampling.MaximumNumberOfDoubleParameters;
                    }
                    break;
                case CannotRunReasons.DOE_TooManyUsabilityInputs:
                    {
                        ParameterDataCache cache = (ParameterDataCache)data[0];
                        if (_simSampling == null)
                            cannotRun = cache.EnabledUsabilityCount > 1;
                        else
                            cannotRun = cache.EnabledUsabilityCount > _simSampling.MaximumNumberOfDoubleListParameters;
                    }
                    break;
                case CannotRunReasons.DOE_TooManyDiscreteInputs:
                    {
                        ParameterDataCache cache = (ParameterDataCache)data[0];
                        if (_simSampling == null)
                            cannotRun = cache.EnabledDiscreteCount > 1;
                        else
                            cannotRun = cache.EnabledDiscreteCount > _simSampling.MaximumNumberOfIntegerListParameters;
                    }
                    break;
                case CannotRunReasons.DOE_InconsistentSettings:
                    //by default, sampling can run
                    if(_simSampling == null)
                        return true;
                    cannotRun = !_simSampling.CanRun();
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the help id of the first reason that maps to one; unmapped reasons are skipped,
        /// and an empty string means none matched. InconsistentSettings prefers the sampling's own
        /// non-empty quick help.
        /// </summary>
        public string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            foreach (CannotRunReasons reason in reasons)
            {
                switch (reason)
                {
                    case CannotRunReasons.DOE_NoSampling:
                        return "wb2qh_DXSAMP_nodoe";
                    case CannotRunReasons.DOE_DoesNotSupportContinuousValues:
                        return "wb2qh_DXSAMP_nocont";
                    case CannotRunReasons.DOE_DoesNotSupportDiscreteValues:
                        return "wb2qh_DXSAMP_nodisc";
                    case CannotRunReasons.DOE_DoesNotSupportManufacturableValues:
                        return "wb2qh_DXSAMP_nomanuf";
                    case CannotRunReasons.DOE_TooManyInputs:
                        return "wb2qh_DXSAMP_tooinputs";
                    case CannotRunReasons.DOE_TooManyContinuousInputs:
                        return "wb2qh_DXSAMP_toocont";
                    case CannotRunReasons.DOE_TooManyUsabilityInputs:
                        return "wb2qh_DXSAMP_toomanuf";
                    case CannotRunReasons.DOE_TooManyDiscreteInputs:
                        return "wb2qh_DXSAMP_toodisc";
                    case CannotRunReasons.DOE_InconsistentSettings:
                        string help;
                        if (_simSampling != null)
                        {
                            help = _simSampling.QuickHelp();
                            if (!string.IsNullOrEmpty(help))
                                return help;
                        }
                        return "wb2qh_DXSAMP_incsettings";
                }
            }

            return string.Empty;
        }

        //Input:Output filter
        public string[] GetApplicableMembersToDisplay(IQueryContext context)
        {
            // The preference is read on every call, so toggling advanced options takes effect on
            // the next display.
            bool advancedUser = (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ShowAdvancedOptions");
            if (_simSampling != null)
            {
                // Rebuilds the list when it is flagged, missing, or built under a different
                // advanced flag. Without a sampling the loaded or last list, possibly null, is
                // returned unchanged.
                if (_refreshApplicableMembers || _applicableMembers == null || advancedUser != _advancedUser)
                {
                    _applicableMembers = GetApplicableMembers(advancedUser);
                    _refreshApplicableMembers = false;
                    _advancedUser = advancedUser;
                }
            }
            return _applicableMembers;
        }

        #region IDisposable
        /// <summary>
        /// Repeated calls do nothing. The flag is set in finally, so if removal throws it is not
        /// retried on a later call.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_isdisposed) return;
                if (SimEntityId > 0)
                {
                    RemoveExtensionReference();
                    Addin.ExtensionMediator.RemoveMethod(SimEntityId);
                }
            }
            finally
            {
                _isdisposed = true;
            }
        }

        #endregion

        //filter the constraints
        private void RefreshSpec()
        {
            // For each property with a matching sampling property, parses its "min" and "max"
            // attributes into the integer or real spec bounds, writing a bound only when it
            // differs. Example: "min" = "2" on an IntegerSpec sets Min to 2. A missing or
            // unparseable attribute leaves that bound unchanged.
            if (_simSampling == null)
                return;
            foreach (KeyValuePair<string, object> prop in GetProperties())
            {
                SimProperty simProp = _simSampling.AllProperties.Find(sp => sp.Name == prop.Key);
                if (simProp != null)
                {
                    DataSpec propContrainsts = TypeSpec.GetMember(prop.Key);
                    IntegerSpec<int> integerSpec = propContrainsts as IntegerSpec<int>;
                    if (integerSpec != null)
                    {
                        int min;
                        if (simProp.Attributes.Contains("min") && int.TryParse(simProp.Attributes["min"].ToString(), out min))
                        {
                            if (integerSpec.Min == null || (int)integerSpec.Min != min)
                                integerSpec.Min = min;
                        }
                        int max;
                        if (simProp.Attributes.Contains("max") && int.TryParse(simProp.Attributes["max"].ToString(), out max))
                        {
                            if (integerSpec.Max == null || (int)integerSpec.Max != max)
                                integerSpec.Max = max;
                        }
                    }
                    else
                    {
                        RealSpec<double> realSpec = propContrainsts as RealSpec<double>;
                        if (realSpec != null)
                        {
                            double min;
                            if (simProp.Attributes.Contains("min") && double.TryParse(simProp.Attributes["min"].ToString(), out min))
                            {
                                if (realSpec.Min == null || (double)realSpec.Min != min)
                                    realSpec.Min = min;
                            }
                            double max;
                            if (simProp.Attributes.Contains("max") && double.TryParse(simProp.Attributes["max"].ToString(), out max))
                            {
                                if (realSpec.Max == null || (double)realSpec.Max != max)
                                    realSpec.Max = max;
                            }
                        }
                    }
                }
            }
            // Bounds may change which values are valid, so the member filter is rebuilt on the
            // next request.
            _refreshApplicableMembers = true;
        }

        /// <summary>
        /// Requires a live sampling with a DXSampling application entity. It refreshes counts and
        /// bounds, and when asked, rechecks every reason and signals the model state once at the
        /// end.
        /// </summary>
        private void InitUserSampling(bool checkCannotRunReasons)
        {
            if (_simSampling == null)
                return;

            DXSampling appEntity = _simSampling.ApplicationEntity as DXSampling;
            if (appEntity == null)
                return;
            //Update the table header & refresh spec
            RefreshAfterParameterEdited();
            if (checkCannotRunReasons)
            {
                foreach (CannotRunReasons reason in CannotRunReasonsToCheck())
                {
                    _modelObj.State.CheckCannotRunReasons(reason, _modelObj.ParametricContext.ParameterDataCache);
                }
                //sampling state has been changed.
                _modelObj.SignalPropertyChangesForState_nolock();
            }
        }

        /// <summary>
        /// Returns the stored path only when the model's ID_DOELogFileEdited setting is true.
        /// Otherwise, or without a model, it returns empty, and persistence and retrieval then skip
        /// the log file.
        /// </summary>
        private string LogFile()
        {
            if (string.IsNullOrEmpty(_logFile))
                return string.Empty;
            if (_modelObj != null)
            {
                var userLogFileEdited = (bool)_modelObj.AdaptedObject.get_Setting("ID_DOELogFileEdited");
                if (userLogFileEdited)
                    return _logFile;
            }
            return string.Empty;
        }
        #endregion
        #region Fields
        /// <summary>
        /// The owning DOE model; null when none was bound, and several methods dereference it
        /// without checking.
        /// </summary>
        DOEModelDataObject _modelObj;
        /// <summary>
        /// The live simulation sampling; null when it is missing or was detached by Refresh.
        /// </summary>
        SimSampling _simSampling;
        /// <summary>
        /// Log file path set by PushNewProperties or restored from persisted data; LogFile exposes
        /// it only when the user edited it.
        /// </summary>
        string _logFile = string.Empty;
        /// <summary>
        /// Cached display strings that mirror the sampling while it is live and keep the persisted
        /// values when it is not.
        /// </summary>
        string _caption = string.Empty;
        string _description = string.Empty;
        string _configuration = string.Empty;
        string _status = string.Empty;
        #endregion
        #endregion // Data Model

        /// <summary>
        /// Wraps the live sampling in a new definition object on each call, or returns null when
        /// there is no sampling.
        /// </summary>
        public BaseSamplingDefinition GetSamplingDefinition()
        {
            if (_simSampling != null)
            {                
                return new ExternalSamplingDefinition(_simSampling);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// True only when a live sampling reports a custom table.
        /// </summary>
        public bool HasCustomTable()
        {
            return _simSampling != null && _simSampling.CustomTable;
        }

        /// <summary>
        /// Allows preview when the model is not solved, was edited, has out-of-date parameters, or
        /// has edited design points. modelprops must hold a boxed bool under "Edited" and the solve
        /// status under "SolveStatus".
        /// </summary>
        public bool CanPreview(ReadOnlyDictionary<string, object> modelprops)
        {
            bool parametersOutOfDate = _modelObj.ParametricContext.ParameterSetIsOutOfDate;
            bool editedState = (bool)modelprops["Edited"] || parametersOutOfDate;
            enumMMSolveStatus solveStatus = (enumMMSolveStatus)modelprops["SolveStatus"];

            if (solveStatus == enumMMSolveStatus.mmsolve_NotSolved || editedState || _modelObj.State.IsTrue(ModelStateDetails.HasEditedDesignPoints))
                return true;
            return false;
        }
    }
}
