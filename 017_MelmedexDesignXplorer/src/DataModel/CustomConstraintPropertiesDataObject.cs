/*
 * Mirrors an extension-backed simulation entity into the data model, so that property reads and
 * writes go through Addin.ExtensionMediator, keyed by SimEntityId, whenever an extension object is
 * attached. Persistence stores the identity, link data and the list of applicable members as extra
 * data pairs, and reloading uses them to re-attach the extension or, if it is gone, to lock the
 * saved members read-only. Refresh either detaches a vanished extension or recreates one from the
 * saved full definition name, and RefreshSpec copies the extension's min and max attributes into
 * the member specs and clamps their defaults. A cached applicable-member list, a stale flag and
 * the advanced-user level decide what the UI shows. The constraint subclass hosts an
 * OptimizationCriterion in the extension and pushes the user's writable settings into the
 * criterion's adapted object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Melmedex.DesignXplorer.Automation;
using Melmedex.DesignXplorer.Commands;
using static Melmedex.DesignXplorer.Commands.Addin;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Utils;

using ACTSimData = Melmedex.ACT.Core.SimData;
using ActUtil = Melmedex.ACT.Core.Utilities;
using Commands = Melmedex.DesignXplorer.Commands;
using DataSpec = Melmedex.Core.DataSpecs.DataSpec;
using Utilities = Melmedex.Utilities;


namespace Melmedex.DesignXplorer.DataModel
{
    using ACT = Melmedex.ACT.Core;
    using Common = Melmedex.Core.DataModel;
    /// <summary>
    /// Abstract base whose property storage is shadowed by an extension object while SimEntityId is
    /// positive and _simExtensionObject is set; otherwise values come from the DynamicDataObject
    /// base.
    /// </summary>
    [Core.DataSpecs.DataEntity]
    public abstract class CustomPropertiesBaseDataObject : Common.DataObjects.DynamicDataObject, IMemberApplicabilityHandler
    {
        #region Constructors
        /// <summary>
        /// Builds the object with no extension link, so SimEntityId stays 0 and values use base
        /// storage until ProcessAugmentedPersistedData or Refresh attaches an extension.
        /// </summary>
        public CustomPropertiesBaseDataObject(Common.DataEntitySpec typeSpec, string name, Common.DataObjects.DataObjectContainer container)
            : base(typeSpec, name, container)
        { }

        /// <summary>
        /// The container comes from dataObj, so dataObj must be non-null. The name doubles as the
        /// immutable id. With a positive id the extension is fetched, its full definition name is
        /// recorded so Refresh can later recreate it, the reference is registered, and each value
        /// from GetPropertyValues is written to the extension. Any exception is traced and
        /// swallowed, so construction still completes, possibly with only part of this setup done.
        /// </summary>
        public CustomPropertiesBaseDataObject(Common.DataEntitySpec typeSpec, string name, ModelDataObject modelObj, Common.DataObjects.DataObject dataObj, string methodType, int simEntitytId)
            : base(typeSpec, name, dataObj.Container, true, false)
        {
            SimEntityId = simEntitytId;
            _modelObj = modelObj;
            _dataObj = dataObj;
            _immutableId = name; //it is used as a unique name for identification

            MethodType = methodType;
            IsEnabled = true;

            try
            {
                if (SimEntityId > 0)
                {
                    _simExtensionObject = Addin.ExtensionMediator.GetExtensionObject(SimEntityId);
                    ExtensionObjectFullName = Addin.ExtensionMediator.ObjectManager.BuildFullNameDefinition(_simExtensionObject.SimDataDefinition);

                    AddExtensionReference();

                    foreach (var prop in GetPropertyValues())
                    {
                        // DisplayText is never sent to the extension; SetPropertiesFiltered and
                        // GetPropertyValue keep it local as well.
                        if (prop.Key != "DisplayText")
                            Addin.ExtensionMediator.SetPropertyValue(SimEntityId, prop.Key, prop.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.TraceWriter.WriteLine(ex.ToString());
            }
        }
        #endregion

        #region Properties
        public bool IsEnabled
        {
            get; set;
        }

        public int SimEntityId
        {
            get; private set;
        }

        public string MethodType
        {
            get; private set;
        }

        public string ExtensionObjectFullName
        {
            get; private set;
        }
        #endregion

        #region IMemberApplicabilityHandler Members
        /// <summary>
        /// Skips DisplayText, asks the mediator whether each property is visible for this
        /// SimEntityId, and drops Advanced-exposure members unless advancedUser is true. For
        /// visible members A (Basic) and B (Advanced), false gives [A] and true gives [A, B].
        /// </summary>
        public string[] GetApplicableMembers(bool advancedUser)
        {
            List<string> displayableProps = new List<string>();
            foreach (var prop in GetProperties())
            {
                if (prop.Key != "DisplayText" && Addin.ExtensionMediator.IsVisibleProperty(this.SimEntityId, prop.Key))
                {
                    DataSpec spec = TypeSpec.GetMember(prop.Key);
                    if (spec.Exposure != Core.DataSpecs.ExposureLevel.Advanced || advancedUser)
                        displayableProps.Add(prop.Key);
                }
            }

            return displayableProps.ToArray();
        }

        /// <summary>
        /// Paired with RemoveExtensionReference, which Dispose calls; both do nothing while no
        /// extension is attached.
        /// </summary>
        public void AddExtensionReference()
        {
            if (_simExtensionObject != null)
            {
                Addin.ExtensionMediator.AddExtensionReference(_simExtensionObject.Extension, this);
            }
        }

        public void RemoveExtensionReference()
        {
            if (_simExtensionObject != null)
            {
                Addin.ExtensionMediator.RemoveExtensionReference(_simExtensionObject.Extension, this);
            }
        }

        /// <summary>
        /// Hook that Refresh calls after recreating the extension object; the constraint subclass
        /// forwards it to RefreshAfterConstraintEdited.
        /// </summary>
        public virtual void RefreshAfterCurrentObjectEdited()
        {
        }

        #endregion

        #region DataObject methods
        /// <summary>
        /// Saves the link data and the type/name pair of CurrentObject, which must be non-null
        /// here, so that loading can find the owning object again in the container.
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, Core.Commands.IProtectedContext context)
        {
            dataPairs.Add("SimEntityId", SimEntityId);
            dataPairs.Add("IsEnabled", IsEnabled);
            dataPairs.Add("MethodType", MethodType);
            dataPairs.Add("ImmutableId", ImmutableId);
            dataPairs.Add("ExtensionObjectFullName", ExtensionObjectFullName);
            Common.TypeNamePair pair = CurrentObject.GetTypeNamePair();
            dataPairs.Add("ObjectType", pair.Type);
            dataPairs.Add("ObjectName", pair.Name);

            string stringApplicableMembers = string.Empty;
            // While attached, the list is recomputed at the advanced level so that the saved list
            // includes Advanced members.
            if (_simExtensionObject != null)
            {
                _applicableMembers = GetApplicableMembers(true);
                _advancedUser = true;
            }
            if (_applicableMembers != null) //just to be sure, always save
            {
                foreach (string prop in _applicableMembers)
                {
                    // Joins with a pipe separator, so ["Tol", "Iter"] becomes "Tol|Iter". An empty
                    // or null list writes no ApplicableMembers key at all.
                    if (!string.IsNullOrEmpty(stringApplicableMembers))
                        stringApplicableMembers += "|";

                    stringApplicableMembers += prop;
                }
            }

            if (!string.IsNullOrEmpty(stringApplicableMembers))
                dataPairs.Add("ApplicableMembers", stringApplicableMembers);

        }

        /// <summary>
        /// SimEntityId is restored first because LoadExtensionObject below depends on it, and
        /// _dataObj is resolved before InitHostExtensionObject uses it. The restored id is also
        /// passed to the application context's UpdateMaxId.
        /// </summary>
        public override void ProcessAugmentedPersistedData(Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, Core.Commands.IProtectedContext context)
        {
            object value;
            if (dataPairs.TryGetValue("SimEntityId", out value))
            {
                this.SimEntityId = (int)value;
                Addin.ExtensionMediator.ApplicationContext.UpdateMaxId(SimEntityId);
            }

            if (dataPairs.TryGetValue("IsEnabled", out value))
            {
                this.IsEnabled = (bool)value;
            }

            if (dataPairs.TryGetValue("ApplicableMembers", out value))
            {
                string m_applicableMembers = (string)value;
                // The saved list becomes the cache and is marked as not stale and not advanced; if
                // the extension is found below, it is marked stale again.
                _applicableMembers = m_applicableMembers.Split('|');
                _refreshApplicableMembers = false;
                _advancedUser = false;
            }

            if (dataPairs.TryGetValue("ImmutableId", out value))
            {
                _immutableId = (string)value;
            }

            if (dataPairs.TryGetValue("ExtensionObjectFullName", out value))
            {
                ExtensionObjectFullName = (string)value;
            }

            if (dataPairs.TryGetValue("ObjectType", out value))
            {
                string entityType = (string)value;
                if (dataPairs.TryGetValue("ObjectName", out value))
                {
                    string entityName = (string)value;
                    Common.TypeNamePair pair = new Common.TypeNamePair(entityType, entityName);
                    this.Container.TryGetDataObject(pair, out _dataObj);
                }
            }

            // When the extension cannot be loaded, every saved member still in the type spec
            // becomes read-only, so its values show but cannot be edited.
            _simExtensionObject = Addin.ExtensionMediator.LoadExtensionObject(SimEntityId);
            if (_simExtensionObject != null)
            {
                InitHostExtensionObject();

                _refreshApplicableMembers = true;
            }
            else if (_applicableMembers != null)
            {
                foreach (string member in _applicableMembers)
                {
                    DataSpec spec = TypeSpec.GetMember(member);
                    if (spec != null)
                        spec.Access = Core.DataSpecs.SpecAccess.ReadOnly;
                }
            }

            // The model object and MethodType are restored only when an OptimizationModel source
            // entity is found for the container.
            Common.DataReference optModelRef = Addin.GetSourceEntity(context, Container.ContainerReference, "OptimizationModel");
            if (optModelRef != null)
            {
                _modelObj = context.Project.Bind<OptimizationModelDataObject>(optModelRef);
                if (dataPairs.TryGetValue("MethodType", out value))
                {
                    this.MethodType = (string)value;
                }
            }
        }

        /// <summary>
        /// While attached, DisplayText is assigned directly and every other key goes to the
        /// extension, which also marks the applicable list stale because visibility can depend on
        /// the values. The finally block makes sure base storage is updated even if the mediator
        /// throws.
        /// </summary>
        protected override void SetPropertiesFiltered(IDictionary<string, object> props, bool PersistentOnly)
        {
            try
            {
                if (SimEntityId > 0 && _simExtensionObject != null)
                {
                    foreach (var prop in props)
                    {
                        if (prop.Key == "DisplayText")
                        {
                            this.DisplayText = (string)prop.Value;
                        }
                        else
                        {
                            Addin.ExtensionMediator.SetPropertyValue(SimEntityId, prop.Key, prop.Value);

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
        /// DisplayText is read locally. Other names come from the extension while attached; if not
        /// attached, or if the mediator throws, the base stored value is returned.
        /// </summary>
        protected override object GetPropertyValue(string name)
        {
            if (name == "DisplayText")
            {
                return this.DisplayText;
            }

            try
            {
                if (SimEntityId > 0 && _simExtensionObject != null)
                {
                    return Addin.ExtensionMediator.GetPropertyValue(this.SimEntityId, name);
                }
            }
            catch
            { }

            return base.GetPropertyValue(name);
        }

        /// <summary>
        /// Does nothing without a model. The first changed member that is neither read-only nor
        /// PostProcessed marks the model edited, and the loop breaks because one such member is
        /// enough. Then the extension is told its host changed, the specs are resynced, and the
        /// model is signalled.
        /// </summary>
        protected override void HandlePropertyChanges(Utilities.Collections.ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (_modelObj == null)
                return;
            foreach (var prop in propertyChanges)
            {
                DataSpec spec = TypeSpec.GetMember(prop.Key);
                if (spec.Access != Core.DataSpecs.SpecAccess.ReadOnly && spec.Usage != Core.DataSpecs.SpecUsage.PostProcessed)
                {
                    _modelObj.Edited = true;
                    _modelObj.State.Set(ModelStateDetails.IsEdited);
                    break;
                }
            }

            if (_simExtensionObject != null)
            {
                _simExtensionObject.HostObjectModified();

                RefreshSpec();
            }

            _modelObj.SignalPropertyChangesForState_nolock();
        }
        #endregion

        #region Custom methods

        /// <summary>
        /// Links the custom definition to the optimizer through this chain: model, then its Method
        /// reference, then the bound method data object and its SimEntityId, then the mediator's
        /// optimizer, whose UserEntity becomes ExtensionMethod. The method returns quietly at each
        /// missing link.
        /// </summary>
        public virtual void InitHostExtensionObject()
        {
            if (_simExtensionObject != null && _modelObj != null)
            {
                DXCustomDefinition simDef = _simExtensionObject.ApplicationEntity as DXCustomDefinition;
                if (simDef == null)
                {
                    //not a custom optimizer or adaptive
                    return;
                }

                OptimizationModelDataObject optModel = _modelObj as OptimizationModelDataObject;
                Common.DataReference refOpt = optModel.Method;
                if (refOpt == null)
                {
                    return;
                }

                Core.Commands.IQueryContext qctx = Core.Commands.CurrentContext.AsQueryContext;
                OptimizationMethodDataObject optMethod = qctx.Project.Bind<OptimizationMethodDataObject>(refOpt);

                int simId = optMethod.SimEntityId;
                ACTSimData.SimOptimizer simExtensionOpt = Addin.ExtensionMediator.GetOptimizer(simId);
                if (simExtensionOpt != null)
                {
                    simDef.ExtensionMethod = simExtensionOpt.UserEntity;
                }
            }
        }

        public void RefreshState_OnInsert()
        {
        }

        private bool _isdisposed = false;
        private bool _advancedUser = false;
        private string[] _applicableMembers = null;
        private bool _refreshApplicableMembers = true;

        protected ModelDataObject _modelObj;
        internal ACT.SimData.SimExtensionObject _simExtensionObject;
        internal Common.DataObjects.DataObject _dataObj;
        public ACTSimData.SimExtensionObject Definition
        {
            get
            {
                return _simExtensionObject;
            }
        }
        public Common.DataObjects.DataObject CurrentObject
        {
            get
            {
                return _dataObj;
            }
            set
            {
                _dataObj = value;
            }
        }

        private string _immutableId;
        public string ImmutableId
        {
            get { return _immutableId; }
        }

        public ModelDataObject ModelObject
        {
            get { return _modelObj; }
        }

        public virtual string Location
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Attached but the mediator no longer knows the extension: it detaches, clears the
        /// defaults, locks the cached members read-only and clears the stale flag. Attached and
        /// stale: it recomputes the display list. Detached: it tries to recreate the extension from
        /// ExtensionObjectFullName.
        /// </summary>
        public void Refresh(bool updateSpec)
        {
            if (_simExtensionObject != null)
            {
                if (Addin.ExtensionMediator.GetExtensionObject(_simExtensionObject.Id) == null)
                {
                    _simExtensionObject = null;
                    if (_applicableMembers != null)
                    {
                        foreach (string member in _applicableMembers)
                        {
                            DataSpec spec = TypeSpec.GetMember(member);
                            if (spec != null)
                            {
                                spec.Default = null;
                                spec.Access = Core.DataSpecs.SpecAccess.ReadOnly;
                            }
                        }
                    }
                    _refreshApplicableMembers = false;
                    return;
                }

                if (_refreshApplicableMembers)
                {
                    GetApplicableMembersToDisplay(Core.Commands.CurrentContext.AsQueryContext);
                    return;
                }
            }
            else
            {
                // Nothing happens without a definition for the saved name, so the object stays
                // detached.
                Melmedex.ACT.Core.SimData.SimDataDefinition simdef = Addin.ExtensionMediator.ExtensionObjectDefinition(ExtensionObjectFullName);
                if (simdef == null)
                {
                    return;
                }

                Utilities.Pair<int, Common.DataEntitySpec> result = Addin.ExtensionMediator.ObjectManager.CreateExtensionObject(ExtensionObjectFullName, this.TypeString, null);
                // The new extension gets a fresh id, which replaces the old SimEntityId and
                // becomes the key for all later mediator calls.
                this.SimEntityId = result.First;
                _simExtensionObject = Addin.ExtensionMediator.GetExtensionObject(SimEntityId);

                InitHostExtensionObject();

                foreach (var prop in GetPropertyValues())
                {
                    if (prop.Key == "DisplayText")
                        continue;
                    DataSpec thisSpec = this.TypeSpec.GetMember(prop.Key);
                    if (thisSpec == null) continue;
                    // Members that are read-only in the new spec keep their current spec, and
                    // their values are not pushed. Writable members take the new access and
                    // default, then send their value to the extension.
                    DataSpec newSpec = result.Second.GetMember(prop.Key);
                    if (newSpec.Access == Core.DataSpecs.SpecAccess.ReadOnly)
                        continue;

                    thisSpec.Access = newSpec.Access;
                    thisSpec.Default = newSpec.Default;
                    Addin.ExtensionMediator.SetPropertyValue(SimEntityId, prop.Key, prop.Value);
                }

                RefreshAfterCurrentObjectEdited();
                _refreshApplicableMembers = true;
            }
        }

        /// <summary>
        /// For each property the extension also defines by name, it records values that differ from
        /// what GetPropertyValue now returns, then updates the integer or real bounds and defaults
        /// from the extension's min and max attributes.
        /// </summary>
        public void RefreshSpec()
        {
            if (_simExtensionObject == null)
                return;

            Dictionary<string, object> persistentproperties = new Dictionary<string, object>();

            foreach (var prop in GetProperties())
            {
                ACTSimData.SimProperty tempprop;
                tempprop = _simExtensionObject.AllProperties.Find(
                    delegate (ACTSimData.SimProperty sp)
                    {
                        return sp.Name == prop.Key;
                    }
                );
                if (tempprop != null)
                {
                    DataSpec spec = this.TypeSpec.GetMember(prop.Key);
                    object originalValue = GetPropertyValue(prop.Key);

                    // Differing values are collected here and applied together through
                    // ChangePropertyValues after the loop.
                    if (!spec.AreValuesEqual(prop.Value, originalValue))
                        persistentproperties.Add(prop.Key, originalValue);

                    //update spec; only if it has changed
                    int newvalue;
                    double newdoublevalue;
                    Core.DataSpecs.IntegerSpec<int> intspec;
                    Core.DataSpecs.RealSpec<double> doublespec;

                    intspec = spec as Core.DataSpecs.IntegerSpec<int>;
                    if (intspec != null)
                    {
                        // A missing or unparseable attribute leaves the bound alone, and the bound
                        // is assigned only when it differs.
                        if (tempprop.Attributes.Contains("min") && int.TryParse(tempprop.Attributes["min"].ToString(), out newvalue))
                        {
                            if (intspec.Min == null || (int)intspec.Min != newvalue)
                                intspec.Min = newvalue;
                        }

                        if (tempprop.Attributes.Contains("max") && int.TryParse(tempprop.Attributes["max"].ToString(), out newvalue))
                        {
                            if (intspec.Max == null || (int)intspec.Max != newvalue)
                                intspec.Max = newvalue;
                        }

                        //update default value
                        if (intspec.Default != null)
                        {
                            // When both bounds are known and the default falls outside them, the
                            // default moves to the midpoint rather than the nearer bound. For
                            // example, Min 2 and Max 9 give 11 / 2 = 5 with integer division.
                            if (intspec.Min != null && intspec.Max != null && ((int)intspec.Default < (int)intspec.Min || (int)intspec.Default > (int)intspec.Max))
                            {
                                // The sum is taken as a long because two large ints can exceed the
                                // int range. For example, Min 2,000,000,000 plus Max 2,100,000,000
                                // is 4,100,000,000, and half of it, 2,050,000,000, fits back into
                                // an int.
                                intspec.Default = (int)(((long)(int)intspec.Min + (int)intspec.Max) / 2);
                            }
                            else if (intspec.Min != null && (int)intspec.Default < (int)intspec.Min)
                            {
                                // With only one bound known, the default is clamped to it: Min 3
                                // and Default 1 give 3.
                                intspec.Default = (int)intspec.Min;
                            }
                            else if (intspec.Max != null && (int)intspec.Default > (int)intspec.Max)
                            {
                                intspec.Default = (int)intspec.Max;
                            }
                        }
                    }
                    else
                    {
                        doublespec = spec as Core.DataSpecs.RealSpec<double>;
                        if (doublespec != null)
                        {
                            if (tempprop.Attributes.Contains("min") && double.TryParse(tempprop.Attributes["min"].ToString(), out newdoublevalue))
                            {
                                if (doublespec.Min == null || (double)doublespec.Min != newdoublevalue)
                                    doublespec.Min = newdoublevalue;
                            }

                            if (tempprop.Attributes.Contains("max") && double.TryParse(tempprop.Attributes["max"].ToString(), out newdoublevalue))
                            {
                                if (doublespec.Max == null || (double)doublespec.Max != newdoublevalue)
                                    doublespec.Max = newdoublevalue;
                            }

                            //update default value
                            if (doublespec.Default != null)
                            {
                                if (doublespec.Min != null && doublespec.Max != null && ((double)doublespec.Default < (double)doublespec.Min || (double)doublespec.Default > (double)doublespec.Max))
                                {
                                    // With both bounds known and the default out of range, the
                                    // default moves to the midpoint: Min 0.1, Max 0.5 and Default
                                    // 2.0 give 0.3.
                                    doublespec.Default = 0.5 * ((double)doublespec.Min + (double)doublespec.Max);
                                }
                                else if (doublespec.Min != null && (double)doublespec.Default < (double)doublespec.Min)
                                {
                                    doublespec.Default = (double)doublespec.Min;
                                }
                                else if (doublespec.Max != null && (double)doublespec.Default > (double)doublespec.Max)
                                {
                                    doublespec.Default = (double)doublespec.Max;
                                }
                            }
                        }
                    }
                }
            }

            if (persistentproperties.Count > 0)
            {
                ChangePropertyValues(persistentproperties);
            }

            // Forces the display list to be recomputed, because the access of the specs may have
            // changed.
            _refreshApplicableMembers = true;
            GetApplicableMembersToDisplay(Core.Commands.CurrentContext.AsQueryContext);
        }

        /// <summary>
        /// Repeated calls do nothing. The flag is set in finally, so a mediator call that throws is
        /// not attempted again.
        /// </summary>
        public void Dispose()
        {
            if (_isdisposed)
                return;

            try
            {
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

        public void RefreshNumberOfPermutations(Core.Commands.IQueryContext context)
        {
        }

        
        public void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
        }

        public void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
        }

        public void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
        }


        /// <summary>
        /// Keeps only members whose spec is not read-only (each key must exist in TypeSpec) and
        /// writes them under the container write lock with PersistentOnly false.
        /// </summary>
        public void SetWritableProperties(Core.Commands.IFullContext context, Utilities.Collections.ReadOnlyDictionary<string, object> properties)
        {
            IDictionary<string, object> persistentProperties = new Dictionary<string, object>();
            foreach (var prop in properties)
            {
                DataSpec spec = TypeSpec.GetMember(prop.Key);
                if (spec.Access != Core.DataSpecs.SpecAccess.ReadOnly)
                {
                    persistentProperties.Add(prop);
                }
            }
            using (context.ContainerWriteLock(GetDataReference().Container))
            {
                this.SetPropertiesFiltered(persistentProperties, false);
            }
        }

        /// <summary>
        /// Collects the displayable read-only members and signals changes for them under a write
        /// lock, since they never pass through the setter path that would signal them.
        /// </summary>
        public void FinalizeRun(Core.Commands.IFullContext context)
        {
            var displayable = GetApplicableMembers(true);

            List<string> toUpdate = new List<string>();

            foreach (var prop in displayable)
            {
                var spec = this.TypeSpec.GetMember(prop);
                if (spec.Access == Core.DataSpecs.SpecAccess.ReadOnly)
                    toUpdate.Add(prop);
            }

            if (toUpdate.Count > 0)
            {
                using (Container.LockForWrites(context))
                {
                    this.SignalPropertyChanges(toUpdate.ToArray());
                }
            }
        }

        public IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return GetApplicableMembers(true);
        }

        public virtual void PushNewProperties()
        {
        }

        /// <summary>
        /// Duplication needs an attached extension and a method name that is among the mediator's
        /// optimizer names.
        /// </summary>
        public bool CanDuplicate(string methodname)
        {
            return
                _simExtensionObject != null && Addin.ExtensionMediator.OptimizerNames.Contains(methodname)
                ;
        }

        /// <summary>
        /// The advanced preference is read from DX_ShowAdvancedOptions. While attached, the list is
        /// recomputed when it is stale, missing or was built for the other advanced level.
        /// Detached, the cached or loaded list is returned, which may be null.
        /// </summary>
        public string[] GetApplicableMembersToDisplay(Core.Commands.IQueryContext context)
        {
            bool advancedUser = (bool)Utilities.Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ShowAdvancedOptions");
            if (_simExtensionObject != null)
            {
                if (_refreshApplicableMembers || _applicableMembers == null || advancedUser != _advancedUser)
                {
                    _applicableMembers = GetApplicableMembers(advancedUser);
                    _refreshApplicableMembers = false;
                    _advancedUser = advancedUser;
                }
            }
            return _applicableMembers;
        }
        #endregion
    }

    /// <summary>
    /// The constraint variant hosts an OptimizationCriterion that wraps CurrentObject in the
    /// extension's custom definition.
    /// </summary>
    [Core.DataSpecs.DataEntity("CustomConstraintProperties", IsParameterizable = false, ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Optimization", Exposure = Core.DataSpecs.ExposureLevel.Basic)]
    public class CustomConstraintPropertiesDataObject : CustomPropertiesBaseDataObject
    {
        public CustomConstraintPropertiesDataObject(Common.DataEntitySpec typeSpec, string name, Common.DataObjects.DataObjectContainer container)
            : base(typeSpec, name, container)
        { }

        /// <summary>
        /// The base constructor does not call InitHostExtensionObject, so it is called here to set
        /// up the host when the object is created.
        /// </summary>
        public CustomConstraintPropertiesDataObject(Common.DataEntitySpec typeSpec, string name, ModelDataObject modelObj, Common.DataObjects.DataObject dataObj, string methodType, int simEntitytId)
            : base(typeSpec, name, modelObj, dataObj, methodType, simEntitytId)
        {
            InitHostExtensionObject();
        }

        public const string EntityType = "CustomConstraintProperties";
        public const string LocationTypeName = "Constraint";

        /// <summary>
        /// Runs the base linking first, then sets the host criterion whenever the application
        /// entity is a DXCustomDefinition.
        /// </summary>
        public override void InitHostExtensionObject()
        {
            base.InitHostExtensionObject();

            if (_simExtensionObject == null)
                return;

            DXCustomDefinition simDef = _simExtensionObject.ApplicationEntity as DXCustomDefinition;
            if (simDef != null)
            {
                simDef.HostExtensionObject = new OptimizationCriterion(_dataObj as OptimizationCriterionDataObject);
            }
        }

        /// <summary>
        /// Does nothing unless the extension has a UserEntity; otherwise it notifies the extension
        /// and resyncs the specs.
        /// </summary>
        public void RefreshAfterConstraintEdited()
        {
            Melmedex.ACT.Core.SimData.SimExtensionObject extension = this.Definition;
            if (extension == null || extension.UserEntity == null)
                return;
            extension.HostObjectModified();

            RefreshSpec();
        }

        /// <summary>
        /// Builds settings from displayable, writable properties other than DisplayText, and option
        /// values use the first array element. Under Addin.Locker, the settings are assigned to the
        /// criterion's adapted object, or null when none qualify.
        /// </summary>
        public override void PushNewProperties()
        {
            string[] displayableProps = GetApplicableMembers(true);

            IDXSettings userInputs = new DXSettings();

            foreach (var prop in GetProperties())
            {
                if (displayableProps.Contains(prop.Key) && prop.Key != "DisplayText")
                {
                    DataSpec spec = TypeSpec.GetMember(prop.Key);
                    if (spec.Access != Core.DataSpecs.SpecAccess.ReadOnly)
                    {
                        if (spec is Core.DataSpecs.OptionSpec)
                        {
                            string[] values = prop.Value as string[];
                            userInputs.put_Setting(prop.Key, values[0]);
                        }
                        else
                            userInputs.put_Setting(prop.Key, prop.Value);
                    }
                }
            }

            lock (Addin.Locker)
            {
                OptimizationCriterionDataObject criterioOthObj = CurrentObject as OptimizationCriterionDataObject;
                if (userInputs.Count > 0)
                {
                    criterioOthObj.AdaptedObject.CustomConstraintProperties = userInputs;
                }
                else
                {
                    criterioOthObj.AdaptedObject.CustomConstraintProperties = null;
                }
            }
        }
        /// <summary>
        /// Reports "Constraint" where the base class reports an empty string.
        /// </summary>
        public override string Location
        {
            get { return LocationTypeName; }
        }

        public override void RefreshAfterCurrentObjectEdited()
        {
            RefreshAfterConstraintEdited();
        }
    }
}
