/*
 * Wraps an external meta-model object (IDXMetaModel) as a persisted, property-driven data entity.
 * It mirrors model settings as Spec-annotated fields, routes property reads and writes through
 * DoPropertyLookup and DoPropertyChange, and saves and restores its extra state as key/value
 * pairs. A run goes through ExecuteAllRunSteps or Preview: these push pending input-parameter and
 * setting changes to the adapted object, run it, then refresh solve status, output bounds and
 * input tracking across the child model tree. A ModelState object gathers edited, running, solve
 * and cannot-run flags, fed by container events and by the parameter-cache events wired in the
 * ParametricContext setter. The class is also a tabular data source, keeping sheets and their
 * variables in a dictionary.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Melviren.ComponentSystem;
    using Melviren.TabularData;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.Core.Units;
    using Melmedex.DesignXplorer.API.Common;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.Commands.Apip;
    using Melmedex.DesignXplorer.EvaluationManager;
    using Melmedex.DesignXplorer.MetaModelManager;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.SessionManager;
    using Melmedex.DesignXplorer.Utils;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using DesignXplorer.Interop;
    using Queries;

    [DataEntity]
    public abstract class ModelDataObject : TypedAdapterDataObject<IDXMetaModel>, IDXTabularData, ITabularData, IRefreshableEntity
    {
        /// <summary>
        /// Maps each watched input parameter to a snapshot of its user-writable properties, taken
        /// when tracking started. PushNewInputParameterPropertiesValues compares current values
        /// against this snapshot. The map is filled by SetInputParameterTracking or on load, and
        /// emptied when tracking is unhooked.
        /// </summary>
        protected readonly Dictionary<InputParameterDataObject, Dictionary<string, object>> _TrackedInputParameterEntities =
            new Dictionary<InputParameterDataObject, Dictionary<string, object>>();

        /// <summary>
        /// Sheets exposed as tabular data, each with its variables in insertion order; the first
        /// variable of a sheet is reported as its primary one. Dispose sets this to null, and
        /// SheetCount and ClearTabularData check for that.
        /// </summary>
        private Dictionary<ISheetInfo, List<IVariableInfo>> _mysheets = new Dictionary<ISheetInfo, List<IVariableInfo>>();

        /// <summary>
        /// Key under which _modelProperties is saved as a single "name=value|name=value" string.
        /// </summary>
        protected const string _modelPropertiesAttributeName = "modelProperties";

        /// <summary>
        /// Written into the saved data; on load the ModelState dictionary is read only when the
        /// stored value is at least 1.
        /// </summary>
        protected const int _classVersion = 1;

        /// <summary>
        /// Holds, for each input parameter ID, the OR of the enumInputPropertyChange flags seen
        /// since the last run. TrackedObject_PropertiesModified fills it, runs push it to the
        /// adapted object, and a finished post-run or Clean clears it.
        /// </summary>
        protected Dictionary<string, enumInputPropertyChange> _inputchanges = new Dictionary<string, enumInputPropertyChange>();

        /// <summary>
        /// Copied from the meta-model's ID in the full constructor; RemoveFromParametricContext
        /// uses it to unregister the model.
        /// </summary>
        [Spec(Label = "ID", Access = SpecAccess.Hidden, Exposure = ExposureLevel.Hidden, Group = "Internal")]
        public string ID;

        /// <summary>
        /// Lookups and writes of this property go to the adapted object's SolveStatus, so this
        /// field is not the value callers see.
        /// </summary>
        [Spec(Label = "Solve Status", Usage = SpecUsage.ReadOnlyPropertyOnly, Access = SpecAccess.Hidden, Exposure = ExposureLevel.Hidden, Group = "Internal",
            OptionLabels = new[] { "Not Solved", "Ok", "Error", "Previewed", "Points Submitted" })]
        public enumMMSolveStatus SolveStatus;

        /// <summary>
        /// Copied from the meta-model at construction; the option labels are listed in the enum's
        /// order.
        /// </summary>
        [Spec(Label = "Nature", Access = SpecAccess.Hidden, Group = "Internal", Exposure = ExposureLevel.Hidden,
            OptionLabels = new[] { "Unknown", "Unused", "Design of Experiments", "Fitting", "Sample Generator", "Optimization", "Reliability", 
            "Sample Generator Six Sigma", "Sample Generator Robust Design", "Optimization Robust Design", "Correlation Matrix", "Reduced Order Model", "ROM Builder", "Unused" })]
        public enumMetaModelNature Nature;

        /// <summary>The names of the model properties read and written by name (the response surface adds FittingType).</summary>
        public static class PropertyXmlTokens
        {
            public const string SolveStatus = "SolveStatus";
            public const string Nature = "Nature";
            public const string FittingType = "FittingType";
        }

        /// <summary>
        /// DoPropertyLookup always reports false for this property, whatever the field holds.
        /// </summary>
        [Spec(Label = "Dirty", Access = SpecAccess.Hidden, Exposure = ExposureLevel.Undefined, Group = "Internal")]
        public bool Dirty;

        [Spec(Label = "DXContextName", Access = SpecAccess.Hidden, Group = "Internal", Exposure = ExposureLevel.Hidden)]
        public string DXContextName;

        [Spec(Label = "HasParent", Access = SpecAccess.Hidden, Group = "Internal", Exposure = ExposureLevel.Hidden)]
        public bool HasParent;

        /// <summary>
        /// Set true by visible property edits, by input parameter changes in the container, and by
        /// Clean. ExecutePostRun resets it to false when the run was neither aborted nor cancelled.
        /// Writes through DoPropertyChange are accepted but ignored.
        /// </summary>
        [Spec(Label = "Edited", Usage = SpecUsage.ReadOnlyPropertyOnly, Access = SpecAccess.Hidden, Group = "Internal", Exposure = ExposureLevel.Hidden)]
        public bool Edited;

        [Spec(Label = "Caption", Default = "default", Group = "Internal", Exposure = ExposureLevel.Hidden)]
        public string Caption;

        /// <summary>
        /// The lookup returns the adapted object's time stamp as text, not this field.
        /// </summary>
        [Spec(Label = "TimeStamp", Access = SpecAccess.Readonly, Group = "State Details (developer)", Exposure = ExposureLevel.ShowOperational)]
        public string TimeStamp;

        /// <summary>
        /// Acts as the master switch: turning it off also clears ExportDesignPoints and
        /// RetainDesignPoints, and those two accept writes only while it is on.
        /// </summary>
        [Spec(Label = "Preserve Design Points After DX Run", Default = false, Group = "Design Points",
            Usage = SpecUsage.WritePropertyOnly, Exposure = ExposureLevel.ShowNone, DeprecatedAlias = "KeepDPs")]
        public bool PreserveDesignPoints;

        [Spec(Label = "Export Project for Each Preserved Design Point", Default = false, Group = "Design Points",
                Usage = SpecUsage.WritePropertyOnly, Exposure = ExposureLevel.ShowNone, DeprecatedAlias = "RetainDPs")]
        public bool ExportDesignPoints;

        [Spec(Label = "Retain Data for Each Preserved Design Point", Default = false, Group = "Design Points", Usage = SpecUsage.WritePropertyOnly, Exposure = ExposureLevel.ShowNone)]
        public bool RetainDesignPoints;

        [Spec(Label = "Optimize Update Order", Default = false, Group = "Design Points", 
            Usage = SpecUsage.WritePropertyOnly, Exposure = ExposureLevel.ShowOperational)]
        public bool OptimizeUpdateOrder;

        [Spec(Usage = SpecUsage.WritePropertyOnly, Access = SpecAccess.Readonly, Exposure = ExposureLevel.Hidden)]
        public DataReference DesignPointsStatus;

        /// <summary>
        /// Range 0 to 20. GetApplicableMembers lists RetryDelay only when this is above zero.
        /// </summary>
        [Spec(Label = "Number of Retries", Min = 0, Max = 20, Default = 0, Group = "Failed Design Points Management",
            Usage = SpecUsage.WritePropertyOnly, Exposure = ExposureLevel.ShowNone, ExpressionAllowed = false)]
        public int NumberOfRetries;

        [Spec(Label = "Retry Delay", QuantityName = "Time", Min = "0 [s]", Max = "3600 [s]", Default = "120 [s]", Group = "Failed Design Points Management",
            Usage = SpecUsage.WritePropertyOnly, Exposure = ExposureLevel.ShowNone)]
        public Quantity RetryDelay;

        /// <summary>
        /// Computed and not persisted. The four state strings are signalled together by
        /// SignalPropertyChangesForState_nolock whenever State may have changed.
        /// </summary>
        [Spec(Label = "State", Usage = SpecUsage.WritePropertyOnly, Access = SpecAccess.Hidden, IsPersistent = false,
                Exposure = ExposureLevel.ShowOperational, Group = "State Details (developer)")]
        public string StateString => State == null ? string.Empty : State.State.ToString();

        [Spec(Label = "State Details", Usage = SpecUsage.WritePropertyOnly, Access = SpecAccess.Hidden, IsPersistent = false,
                Exposure = ExposureLevel.ShowOperational, Group = "State Details (developer)")]
        public string StateDetailsString => State == null ? string.Empty : State.StateDetails.ToString();

        [Spec(Label = "State Cannot Run Reasons", Usage = SpecUsage.WritePropertyOnly, Access = SpecAccess.Hidden, IsPersistent = false,
                Exposure = ExposureLevel.ShowOperational, Group = "State Details (developer)")]
        public string CannotRunReasonsString => State == null ? string.Empty : State.CannotRunReasonStrings();

        [Spec(Label = "Quick Help Id", Usage = SpecUsage.WritePropertyOnly, Access = SpecAccess.Hidden, IsPersistent = false,
                Exposure = ExposureLevel.ShowOperational, Group = "State Details (developer)")]
        public string QuickHelpId => State == null ? string.Empty : State.QuickHelpId;

        /// <summary>
        /// Cached name/value pairs of the active settings, used by GetModelDescription.
        /// GetActivePropertiesCurrentValues rebuilds it, AugmentPersistedData saves it joined with
        /// '|' and '=', and Clean empties it.
        /// </summary>
        protected List<Pair<string, string>> _modelProperties = new List<Pair<string, string>>();

        protected bool _isdisposed;

        /// <summary>
        /// Manager that holds the meta-model. Dispose removes the model from it, unless updates are
        /// still active.
        /// </summary>
        protected IDXMetaModelMgr _MMMgr;

        protected ParametricContextDataObject _dxContext;

        /// <summary>
        /// Empty in the base; subclasses that support charts override it.
        /// </summary>
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Type> SupportedChartTypes => new System.Collections.ObjectModel.ReadOnlyCollection<Type>(Type.EmptyTypes);

        /// <summary>
        /// Gates the design-point settings. When false, GetApplicableMembers hides those settings
        /// and UpdateStateWithRespectToDesignPointSettings does nothing.
        /// </summary>
        public virtual bool NeedsCalculateDesignSetHelper => false;

        public ModelState State { get; protected set; }

        /// <summary>
        /// Setting a new context moves the event subscriptions. Handlers and container
        /// registrations are removed from the old context's caches before the field changes, and
        /// added to the new one after, so the model listens to one context at a time. Assigning the
        /// current instance does nothing.
        /// </summary>
        public ParametricContextDataObject ParametricContext
        {
            get
            {
                return _dxContext;
            }
            set
            {
                if (value != _dxContext)
                {
                    if (_dxContext != null)
                    {
                        /* disconnect from ParameterDataCache */
                        _dxContext.ParameterDataCache.PropertiesHaveChanged -= RefreshState_OnParameterDataCacheChanged;

                        /* disconnect from ParameterRelationshipDataCache */
                        _dxContext.ParameterRelationshipDataCache.UnregisterContainer(Container);
                        _dxContext.ParameterRelationshipDataCache.PropertiesHaveChanged -= RefreshState_OnParameterRelationshipDataCacheChanged;

                        // Same container type test as in the subscribe branch, so the refinement
                        // cache is unhooked exactly when it was hooked; only response-surface
                        // containers use it.
                        if (Container.GetTypeString() == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")
                        {
                            _dxContext.ParameterRefinementDataCache.UnregisterContainer(Container);
                            _dxContext.ParameterRefinementDataCache.PropertiesHaveChanged -= RefreshState_OnParameterRefinementDataCacheChanged;
                        }
                    }

                    _dxContext = value;

                    if (_dxContext != null)
                    {
                        /* connect to ParameterDataCache */
                        _dxContext.ParameterDataCache.PropertiesHaveChanged += RefreshState_OnParameterDataCacheChanged;

                        /* connect to ParameterRelationshipDataCache */
                        _dxContext.ParameterRelationshipDataCache.PropertiesHaveChanged += RefreshState_OnParameterRelationshipDataCacheChanged;
                        _dxContext.ParameterRelationshipDataCache.RegisterContainer(Container);

                        if (Container.GetTypeString() == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")
                        {
                            _dxContext.ParameterRefinementDataCache.PropertiesHaveChanged += RefreshState_OnParameterRefinementDataCacheChanged;
                            _dxContext.ParameterRefinementDataCache.RegisterContainer(Container);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolved by RetrieveParent; both constructors set it to null.
        /// </summary>
        public ModelDataObject Parent { get; private set; }

        public virtual bool SupportsMonitoring => false;

        /// <summary>
        /// Passes a null adapted object to the base and creates only the State. Of the code here,
        /// ProcessAugmentedPersistedData is the path that then sets _MMMgr, restores the adapted
        /// object and subscribes to EntityModified.
        /// </summary>
        protected ModelDataObject(string name, DataObjectContainer owningContainer) : base(null, name, owningContainer, false, true)
        {
            Parent = null;
            State = new ModelState(this);
        }

        /// <summary>
        /// Names the meta-model after this entity, copies its identity, and seeds the design-point
        /// settings from preferences. Retry settings keep their field defaults unless the retry-all
        /// preference is on; RetryDelay is then built in seconds from the preference's double.
        /// State must be created before RefreshState_ProcessSolveStatusChanges, which sets its
        /// flags.
        /// </summary>
        protected ModelDataObject(IDXMetaModel metamodel, string name, string dxcontextname, DataObjectContainer owningContainer) : base(metamodel, name, owningContainer, false, true)
        {
            Parent = null;

            metamodel.Caption = name;
            this.DXContextName = dxcontextname;
            this.Edited = false;

            this.ID = metamodel.ID;
            this.Nature = metamodel.Nature;
            // This is the only place the class assigns HasParent; it reflects whether the adapted
            // object had a parent at construction.
            this.HasParent = (AdaptedObject.Parent != null);

            this.PreserveDesignPoints = (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_PreserveDPs");
            this.RetainDesignPoints = (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_RetainDPs");

            if ((bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_RetryAllFailedDesignPoints"))
            {
                this.NumberOfRetries = (int)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_FailedDesignPointsNumberOfRetries");
                this.RetryDelay = new Quantity((double)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_FailedDesignPointsRetryDelay"), "s");
            }

            State = new ModelState(this);

            // Marks the model edited whenever an input parameter in the owning container is
            // modified.
            owningContainer.EntityModified += owningContainer_EntityModified;
            // The manager is found through the session context with this name; Dispose later uses
            // it to remove the meta-model.
            _MMMgr = Addin.SessionManager.Item(dxcontextname).MetaModelManager;

            RetrievePropertiesValues();
            RefreshState_ProcessSolveStatusChanges();
        }

        /// <summary>
        /// Safe to call more than once thanks to _isdisposed. It unhooks events and drops sheet
        /// data and input tracking. It then removes the meta-model from its manager, but only when
        /// no update is active and the object is loaded. A failure there is traced, not rethrown,
        /// and the finally block still clears the manager, disposes the base and marks the object
        /// disposed.
        /// </summary>
        public override void Dispose()
        {
            if (_isdisposed)
                return;

            Disconnect();

            ClearTabularData();
            _mysheets = null;

            // The unhook path touches no container, so a null context is accepted here.
            SetInputParameterTracking(null, false);

            try
            {
                if (!Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
                {
                    if (null != _MMMgr)
                    {
                        if (IsLoaded)
                        {
                            _MMMgr.Remove(AdaptedObject.ID);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceWriter.WriteLine("Exception catched when trying to remove metamodel " + ID + " from the MetaModelMgr : " + e.ToString());
            }
            finally
            {
                _MMMgr = null;

                base.Dispose();

                _isdisposed = true;
            }
        }

        /// <summary>
        /// Answers every property this class declares and returns true; unknown names go to the
        /// base. Caption, SolveStatus and TimeStamp are read from the adapted object, not from the
        /// matching fields, and Dirty always reads as false.
        /// </summary>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            switch (propertyName)
            {
                case "ID":
                    propertyValue = ID;
                    break;
                case "Caption":
                    propertyValue = AdaptedObject.Caption;
                    break;
                case "SolveStatus":
                    propertyValue = AdaptedObject.SolveStatus;
                    break;
                case "Nature":
                    propertyValue = Nature;
                    break;
                case "Dirty":
                    propertyValue = false;
                    break;
                case "DXContextName":
                    propertyValue = DXContextName;
                    break;
                case "HasParent":
                    propertyValue = HasParent;
                    break;
                case "Edited":
                    propertyValue = Edited;
                    break;
                case "PreserveDesignPoints":
                    propertyValue = PreserveDesignPoints;
                    break;
                case "ExportDesignPoints":
                    propertyValue = ExportDesignPoints;
                    break;
                case "RetainDesignPoints":
                    propertyValue = RetainDesignPoints;
                    break;
                case "OptimizeUpdateOrder":
                    propertyValue = OptimizeUpdateOrder;
                    break;
                case "TimeStamp":
                    propertyValue = AdaptedObject.TimeStamp.ToString();
                    break;
                case "DesignPointsStatus":
                    propertyValue = DesignPointsStatus;
                    break;
                case "StateString":
                    propertyValue = StateString;
                    break;
                case "StateDetailsString":
                    propertyValue = StateDetailsString;
                    break;
                case "CannotRunReasonsString":
                    propertyValue = CannotRunReasonsString;
                    break;
                case "QuickHelpId":
                    propertyValue = QuickHelpId;
                    break;
                case "NumberOfRetries":
                    propertyValue = NumberOfRetries;
                    break;
                case "RetryDelay":
                    propertyValue = RetryDelay;
                    break;
                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }

            return true;
        }

        /// <summary>
        /// Returns true for every name handled here, including read-only state names that are
        /// accepted and ignored, so those changes never reach the base. Example: with
        /// PreserveDesignPoints false, writing ExportDesignPoints true leaves it false, yet the
        /// call still returns true.
        /// </summary>
        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            switch (propertyName)
            {
                case "Caption":
                    AdaptedObject.Caption = (string)propertyValue;
                    break;

                case "PreserveDesignPoints":
                    PreserveDesignPoints = (bool)propertyValue;
                    if (!PreserveDesignPoints)
                    {
                        ExportDesignPoints = false;
                        RetainDesignPoints = false;
                    }
                    break;

                case "ExportDesignPoints":
                    if (PreserveDesignPoints)
                    {
                        ExportDesignPoints = (bool)propertyValue;
                    }
                    break;

                case "RetainDesignPoints":
                    if (PreserveDesignPoints)
                    {
                        RetainDesignPoints = (bool)propertyValue;
                    }
                    break;

                case "SolveStatus":
                    AdaptedObject.SolveStatus = (enumMMSolveStatus)propertyValue;
                    break;

                case "OptimizeUpdateOrder":
                    OptimizeUpdateOrder = (bool)propertyValue;
                    break;

                case "NumberOfRetries":
                    NumberOfRetries = (int)propertyValue;
                    break;

                case "RetryDelay":
                    RetryDelay = (Quantity)propertyValue;
                    break;

                case "Edited":
                case "DesignPointsStatus":
                case "StateString":
                case "StateDetailsString":
                case "CannotRunReasonsString":
                case "QuickHelpId":
                    break;

                default:
                    return base.DoPropertyChange(propertyName, propertyValue);
            }

            return true;
        }

        /// <summary>
        /// A single changed member that is neither hidden nor write-property-only marks the model
        /// edited; the loop stops there because one is enough. The state strings are signalled for
        /// any non-empty change set. The partial-update check runs even for an empty set.
        /// </summary>
        protected override void ProcessMemberChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (propertyChanges.Count > 0)
            {
                foreach (var keyValue in propertyChanges)
                {
                    var member = TypeSpec.GetMember(keyValue.Key);
                    if (member.Access != SpecAccess.Hidden && member.Usage != SpecUsage.WritePropertyOnly)
                    {
                        this.Edited = true;
                        this.State.Set(ModelStateDetails.IsEdited);
                        break;
                    }
                }

                SignalPropertyChangesForState_nolock();
            }

            UpdateStateWithRespectToDesignPointSettings();

            base.ProcessMemberChanges(propertyChanges);
        }

        /// <summary>
        /// Bit flags combined per input parameter; eIPC_All is the OR of the six single bits, which
        /// is 63.
        /// </summary>
        [Flags]
        public enum enumInputPropertyChange
        {
            eIPC_None = 0,
            eIPC_Enabled = 1,   
            eIPC_Type = 1 << 1,       
            eIPC_Nature = 1 << 2,         
            eIPC_Range = 1 << 3, 
            eIPC_DistributionType = 1 << 4,
            eIPC_DistributionAttribute = 1 << 5,       
            eIPC_All = (eIPC_Enabled | eIPC_Type | eIPC_Nature | eIPC_Range | eIPC_DistributionType | eIPC_DistributionAttribute)              
        }

        /// <summary>
        /// Entity version reported to the persistence base; separate from _classVersion, which is
        /// written into the data pairs.
        /// </summary>
        public override int Version => 2;

        /// <summary>
        /// Adds this class's extra save data: the meta-model ID, tracked input snapshots and
        /// pending change flags, the time stamp, the class version, the serialized ModelState, and
        /// the joined model properties. ProcessAugmentedPersistedData reads the same keys back, so
        /// the key names on both sides must match.
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            dataPairs.Add("DXMetaModelID", AdaptedObject.ID);

            // Input changes and snapshots are saved only while tracking is active; the marker key
            // tells the loader to rebuild tracking.
            if (_TrackedInputParameterEntities.Count > 0)
            {
                dataPairs.Add("TrackedInputParameterEntities", true);

                Dictionary<string, object> inputchanges;

                if (_inputchanges != null && _inputchanges.Count > 0)
                {
                    inputchanges = new Dictionary<string, object>(_inputchanges.Count);

                    foreach (var pair in _inputchanges)
                    {
                        // Keys get a "Z" prefix and flags are stored as int; the loader strips the
                        // first character. Example: ID "P1" with Range|Type is saved as "ZP1" =
                        // 10.
                        inputchanges["Z" + pair.Key] = Convert.ToInt32(pair.Value);
                    }

                    dataPairs.Add("InputChanges", inputchanges);
                }

                foreach (var kvp in _TrackedInputParameterEntities)
                {
                    // One entry per tracked parameter, keyed "Properties" + parameter ID. The
                    // loader looks up the same key for each InputParameter in the container.
                    string keyProps = "Properties" + kvp.Key.ID;
                    dataPairs.Add(keyProps, InputParameterDataObject.TransformUserWritablePropertiesForWrite(kvp.Value));
                }
            }

            dataPairs.Add("TimeStamp", AdaptedObject.TimeStamp);

            // The loader treats data without a DXVersion key as older data and runs the min/max
            // bound update path.
            dataPairs.Add("DXVersion", "12.1");
            dataPairs.Add("ModelDataObjectClassVersion", _classVersion);
            if (null != State)
            {
                dataPairs.Add("ModelState", State.SaveToDictionary());
            }

            // Example: pairs (A,1) and (B,2) are saved as "A=1|B=2"; nothing is written when the
            // list is empty.
            if (null != _modelProperties && 0 < _modelProperties.Count)
            {
                string modelProperties = string.Empty;

                foreach (Pair<string, string> property in _modelProperties)
                {
                    if (modelProperties.Length > 0)
                        modelProperties += @"|";
                    modelProperties += property.First + @"=" + property.Second;
                }
                dataPairs.Add(_modelPropertiesAttributeName, modelProperties);
            }
        }

        /// <summary>
        /// First rebinds the ParametricContext, whose setter rewires the cache events. Then, only
        /// when a meta-model ID was saved and the named session context exists, it restores the
        /// adapted object and rebuilds pending input changes, tracking, time stamp, state and model
        /// properties. If the entity is still not loaded at the end, the container records it as
        /// failing to load.
        /// </summary>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            var parametricContextRef = Addin.GetSourceEntity(context, Container.ContainerReference, "ParametricContext");

            if (parametricContextRef != null)
            {
                // Going through the property setter, not the field, is what subscribes this model
                // to the new context's caches.
                ParametricContext = context.Project.Bind<ParametricContextDataObject>(parametricContextRef);
            }

            object oDXMetaModelID;
            if (dataPairs.TryGetValue("DXMetaModelID", out oDXMetaModelID))
            {
                var dxMetaModelID = (string)oDXMetaModelID;

                IDXContext context1 = Addin.SessionManager.Item(DXContextName);

                if (null != context1)
                {
                    _MMMgr = context1.MetaModelManager;

                    var metamodel = Addin.GetObject<IDXMetaModel>(dxMetaModelID);

                    if (null != metamodel)
                    {
                        // When the ID no longer resolves, the adapted object is not restored, and
                        // the time stamp and state restores below are skipped.
                        RestoreAdaptedObject(metamodel);
                    }

                    object otimestamp;
                    if (dataPairs.TryGetValue("InputChanges", out otimestamp))
                    {
                        var inputchanges = new Dictionary<string, object>((IDictionary<string, object>)otimestamp);

                        _inputchanges = new Dictionary<string, enumInputPropertyChange>(inputchanges.Count);

                        foreach (var pair in inputchanges)
                        {
                            // Strips the one-character prefix added on save, so "ZP1" maps back to
                            // "P1".
                            _inputchanges[pair.Key.Remove(0, 1)] = (enumInputPropertyChange)Convert.ToInt32(pair.Value);
                        }
                    }

                    if (dataPairs.ContainsKey("TrackedInputParameterEntities"))
                    {
                        using (context.ContainerReadLock(Container.ContainerReference))
                        {
                            foreach (DataReference inputparam in context.Project.GetDataReferencesByType(Container.ContainerReference, "InputParameter"))
                            {
                                var idpinputparameter = context.Project.TryBind<InputParameterDataObject>(inputparam);

                                string key = "Properties" + idpinputparameter.ID;
                                object oValue;
                                if (dataPairs.TryGetValue(key, out oValue))
                                {
                                    // Each restored snapshot subscribes the same handler that
                                    // SetInputParameterTracking uses, so edits made after load
                                    // keep accumulating in _inputchanges.
                                    idpinputparameter.PropertiesModified += TrackedObject_PropertiesModified;
                                    _TrackedInputParameterEntities.Add(idpinputparameter, 
                                                                        InputParameterDataObject.TransformReadToUserWritableProperties((IDictionary<string, object>)oValue));
                                }
                            }
                        }
                    }

                    // For data saved without DXVersion, a response surface gets a MinMaxSearch
                    // object created in its container, and then output bounds are recomputed from
                    // the min/max command.
                    if (!dataPairs.ContainsKey("DXVersion"))
                    {
                        if (Container.GetTypeString() == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")
                        {
                            new MinMaxSearchDataObject("MinMaxSearch", Container, false);
                        }

                        // The Output Properties are updated from the Min/Max search.
                        UpdateOutputBoundsFromMinMaxCommand.InvokeAndWait(context, GetDataReference(), true);
                    }

                    if (metamodel != null && dataPairs.TryGetValue("TimeStamp", out otimestamp))
                    {
                        metamodel.TimeStamp = (long)otimestamp;
                    }

                    int dataObjectClassVersion;
                    Dictionary<string, object> dico = null;

                    // ModelState is read only when the saved class version is 1 or more; otherwise
                    // dico stays null and ResumeFromDictionary receives null.
                    if (dataPairs.TryGetValue("ModelDataObjectClassVersion", out otimestamp))
                    {
                        dataObjectClassVersion = (int)otimestamp;

                        if (dataObjectClassVersion >= 1)
                        {
                            if (dataPairs.TryGetValue("ModelState", out otimestamp))
                                dico = (Dictionary<string, object>)otimestamp;
                        }
                    }

                    if (metamodel != null)
                    {
                        State.ResumeFromDictionary(dico, metamodel.Nature);
                    }

                    // Replaced even when no saved string exists, so in that case the list ends up
                    // empty.
                    _modelProperties = new List<Pair<string, string>>();

                    if (dataPairs.TryGetValue(_modelPropertiesAttributeName, out otimestamp))
                    {
                        string modelProperties = (string)otimestamp;

                        string[] properties = modelProperties.Split('|');

                        foreach (string property in properties)
                        {
                            string[] pair = property.Split('=');
                            // Segments that do not split into exactly two parts, such as "A" or
                            // "A=1=2", are dropped.
                            if (2 == pair.GetLength(0))
                                _modelProperties.Add(new Pair<string, string>(pair[0], pair[1]));
                        }
                    }
                }

                // Subscribed only inside the ID branch; for newly built objects the full
                // constructor does the same wiring.
                Container.EntityModified += owningContainer_EntityModified;
            }

            if (!IsLoaded)
            {
                var dxcontainer = Container as ModelContainer;

                dxcontainer.RecordEntityFailingToLoad(GetDataReference());
            }
        }

        /// <summary>
        /// Drops the design-set observer links before asking the adapted object to prepare a
        /// preview.
        /// </summary>
        public object PreviewInit()
        {
            RemoveDataSetLink();
            return AdaptedObject.PreviewInit();
        }

        /// <summary>
        /// Switches the model from pending to running, backs up the old log file, and pushes
        /// pending input changes (top-level models only) and settings. It then sets up tables,
        /// previews, and runs the shared post-run steps. A COM failure becomes DXNoLicenseException
        /// when the license manager reports a failure, and an ApplicationException otherwise.
        /// ExecuteFinalizeRun runs in every case, which clears the running flag.
        /// </summary>
        public void Preview(IFullContext context)
        {
            try
            {
                State.Set(ModelStateDetails.IsRunning);
                State.Unset(ModelStateDetails.IsPending);

                MoveRegisteredLogFileToBackup(context);

                if (!HasParent && _inputchanges.Count > 0)
                {
                    PushNewInputParameterPropertiesValues(context, _inputchanges, _TrackedInputParameterEntities);
                }

                PushNewPropertiesValues(context);
                SetupTables(context);

                AdaptedObject.PreviewInit();
                AdaptedObject.Preview();

                // ExecutePostRun takes the reference by ref and may replace it with a freshly
                // bound instance.
                ModelDataObject me = this;
                ExecutePostRun(context, ref me);
            }
            catch (COMException ex)
            {
                if (Singleton<LicenseManager>.Instance.HasLicenseFailure())
                {
                    throw new DXNoLicenseException();
                }
                throw new ApplicationException("IDXMetaModel.Preview failed", ex);
            }
            finally
            {
                ExecuteFinalizeRun(context);
            }
        }

        public object RunInit()
        {
            return AdaptedObject.RunInit();
        }

        /// <summary>
        /// Sets the running flag before delegating; unlike ExecuteRun, it pushes no pending changes
        /// first.
        /// </summary>
        public IListCpp Run()
        {
            State.Set(ModelStateDetails.IsRunning);
            return AdaptedObject.Run();
        }

        /// <summary>
        /// Virtual; the base versions of these context overloads ignore the context.
        /// </summary>
        public virtual IListCpp Run(IFullContext context)
        {
            return Run();
        }

        public virtual object RunInit(IFullContext context)
        {
            return RunInit();
        }

        /// <summary>
        /// Empty in the base. AddUpdateData reports each name yielded here, looked up in the
        /// property dictionary.
        /// </summary>
        internal virtual IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data) 
        {
            yield break;
        }

        /// <summary>
        /// Copies this container's selectable fields into the container of each child model.
        /// </summary>
        public void SynchronizedChildrenWithInfoFile(IFullContext context)
        {
            foreach (var childReference in Children(context))
            {
                ModelDataObject childModelDataObject = context.Project.Bind<ModelDataObject>(childReference);
                DataObjectContainer childContainer = childModelDataObject.Container;
                SelectableFieldManager.DuplicateSelectableFields(context, Container, childContainer);
            }
        }

        /// <summary>
        /// Prepares a run by backing up the registered log file and dropping design-set links.
        /// </summary>
        public virtual void ExecuteInitRun(IFullContext context)
        {
            MoveRegisteredLogFileToBackup(context);
            RemoveDataSetLink();
        }

        /// <summary>
        /// Same push and setup sequence as Preview, but it runs instead of previewing. Only
        /// ExecuteAllRunSteps calls it, and that method supplies the error handling and
        /// finalization.
        /// </summary>
        private void ExecuteRun(IFullContext context)
        {
            State.Set(ModelStateDetails.IsRunning);

            if (!HasParent && _inputchanges.Count > 0)
            {
                PushNewInputParameterPropertiesValues(context, _inputchanges, _TrackedInputParameterEntities);
            }

            PushNewPropertiesValues(context);
            SetupTables(context);

            AdaptedObject.Run();
        }

        /// <summary>
        /// Static and by ref because post-run operations may create child models, so the object is
        /// rebound from its data reference after them. Edited is cleared only when a progress
        /// monitor exists and the run was not aborted or cancelled. The method then checks approval
        /// warnings, refreshes bounds, settings and solve status down the child tree, and rebuilds
        /// the model-property cache. For a top-level model it also clears pending input changes and
        /// restarts tracking.
        /// </summary>
        public static void ExecutePostRun(IFullContext context, ref ModelDataObject modelDataObject)
        {
            DataReference dataReference = modelDataObject.GetDataReference();

            if (null != context.ProgressMonitor && context.ProgressMonitor.ProgressStatus != ProgressStatus.Aborted && context.ProgressMonitor.ProgressStatus != ProgressStatus.Cancelled)
            {
                modelDataObject.Edited = false;

                modelDataObject.State.Set(ModelStateDetails.IsEdited, false);
            }

            // This must be executed before PostRunOperations is executed because PostRunOperations may  
            // create additional DesignPoints which may further set the state to hasApprovedGeneratedData as false.
            modelDataObject.State.CheckWarningReasons(WarningReasons.GeneratedDataApproved, null);

            modelDataObject.UpdateOutputBoundsFromMinMax(context);
            modelDataObject.RetrievePropertiesValues();
            modelDataObject.PostRunOperations(context);

            modelDataObject = context.Project.Bind<ModelDataObject>(dataReference); // insures having a reference to generated children

            modelDataObject.UpdateSolveStatus(context);

            modelDataObject.GetActivePropertiesCurrentValues(context, true);

            if (!modelDataObject.HasParent)
            {
                modelDataObject._inputchanges.Clear();

                // InputParameterDataObjects are disabled during a solving, as such, the property changes are not monitored.
                // They need to be reset after the solving to track user's changes.

                if (modelDataObject._TrackedInputParameterEntities.Count == 0)
                {
                    modelDataObject.SetInputParameterTracking(context, true);
                }
                else
                {
                    // Unhooking first makes hooking retake the snapshots; hooking alone would Add
                    // each parameter again, and Dictionary.Add throws on a duplicate key.
                    modelDataObject.SetInputParameterTracking(context, false);
                    modelDataObject.SetInputParameterTracking(context, true);
                }
            }
        }

        /// <summary>
        /// Refreshes sheet property values, clears the running flag, and signals the state strings
        /// under a container write lock.
        /// </summary>
        public virtual void ExecuteFinalizeRun(IFullContext context)
        {
            RefreshSheets();

            State.Unset(ModelStateDetails.IsRunning);
            SignalPropertyChangesForState(context);
        }

        /// <summary>
        /// Runs init, run and post-run in order, rebinding after the run so post-run sees generated
        /// children. The finally block rebinds again and finalizes, so the running flag is cleared
        /// even after a failure. COM errors are mapped the same way as in Preview.
        /// </summary>
        public static void ExecuteAllRunSteps(IFullContext context, ref ModelDataObject modelObject)
        {
            DataReference dataReference = modelObject.GetDataReference();

            try
            {
                modelObject.ExecuteInitRun(context);
                modelObject.ExecuteRun(context);
                modelObject = context.Project.Bind<ModelDataObject>(dataReference); // insures having a reference to generated children
                ExecutePostRun(context, ref modelObject);
            }
            catch (COMException ex)
            {
                if (Singleton<LicenseManager>.Instance.HasLicenseFailure())
                {
                    throw new DXNoLicenseException();
                }
                throw new ApplicationException("IDXMetaModel.Run failed", ex);
            }
            finally
            {
                modelObject = context.Project.Bind<ModelDataObject>(dataReference); // insures having a reference to generated children
                modelObject.ExecuteFinalizeRun(context);
            }
        }

        /// <summary>
        /// Holds the add-in's shared lock around the adapted object's evaluation.
        /// </summary>
        public void Evaluate(IEvaluationObject evalObj)
        {
            lock (Addin.Locker)
            {
                AdaptedObject.Evaluate(evalObj);
            }
        }

        /// <summary>
        /// First fails when design-point export is on but the project has no project file yet.
        /// Otherwise a CannotRun state produces a message. A quick-help ID starting with "wb2qh_"
        /// gets a generic message naming the master component's display text; any other ID is
        /// returned as the message itself. On success the message is empty.
        /// </summary>
        public bool CanRun(IQueryContext context, out string messageInfo)
        {
            if (ExportDesignPoints)
            {
                using (context.ContainerReadLock(context.Project.FileManager.ContainerReference))
                {
                    if (null == context.Project.FileManager.GetProjectFile())
                    {
                        messageInfo = Melmedex.Core.Locale.Message.Format("To be able to export Design Points the project must be saved at least once.");
                        return false;
                    }
                }
            }

            if (State.IsTrue(ModelStateDetails.CannotRun))
            {
                if (State.QuickHelpId.StartsWith("wb2qh_"))
                {
                    DataReference masterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, Container.ContainerReference);
                    string masterComponentName;
                    using (context.ContainerReadLock(masterComponent.Container))
                    {
                        masterComponentName = (string)context.Project.GetProperty(masterComponent, "DisplayText");
                    }

                    messageInfo = Melmedex.Core.Locale.Message.Format("The component {0} can't be updated. Check the Quick Help for additional information.", masterComponentName);
                }
                else
                {
                    messageInfo = State.QuickHelpId;
                }
                return false;
            }
            else
            {
                messageInfo = string.Empty;
                return true;
            }
        }

        /// <summary>
        /// Returns true only when an error event was published. A failing CanRun with an empty
        /// message publishes nothing and returns false.
        /// </summary>
        public bool PublishMessageIfCanNotRun(IQueryContext context, string eventSource)
        {
            string messageInfo;

            var result = CanRun(context, out messageInfo);

            if (!result && !string.IsNullOrEmpty(messageInfo))
            {
                context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(
                    MessageType.Error, typeof(UserReadableFailureException).ToString(), eventSource, messageInfo, Container.ContainerReference));

                return true;
            }

            return false;
        }

        /// <summary>
        /// Resets the model to an unsolved state. It cleans the adapted object under the shared
        /// lock, clears sheets, pending input changes and cached model properties, and marks the
        /// model edited. It then unregisters or deletes the log file, recomputes bounds, and
        /// signals Edited and SolveStatus under a write lock before refreshing state.
        /// </summary>
        public virtual void Clean(IFullContext context)
        {
            RemoveDataSetLink();

            lock (Addin.Locker)
            {
                AdaptedObject.Clean();
            }
            ClearTabularData();

            Edited = true;
            State.Set(ModelStateDetails.IsEdited);

            RetrieveReadOnlyPropertiesValues();

            _inputchanges.Clear();
            if (null != _modelProperties)
            {
                _modelProperties.Clear();
            }

            RemoveObsoleteLogFile(context);

            UpdateOutputBoundsFromMinMax(context);

            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                SignalPropertyChanges(new[] { "Edited", "SolveStatus" });
            }

            RefreshState_ProcessUnmanagedDataChanges(context);
        }

        /// <summary>
        /// Empty hook called by ExecutePostRun before the object is rebound, so anything it creates
        /// is visible to the later post-run steps.
        /// </summary>
        protected virtual void PostRunOperations(IFullContext context)
        {
        }

        /// <summary>
        /// Hooking snapshots every InputParameter in the container and subscribes to its changes;
        /// hooking twice without unhooking would Add a parameter key again, which Dictionary
        /// rejects. Unhooking clears each snapshot and the map without using the context.
        /// </summary>
        public void SetInputParameterTracking(IProtectedContext context, bool hook)
        {
            if (hook)
            {
                // An object with no container has nothing to track.
                if (Container == null)
                {
                    return;
                }

                using (context.ContainerReadLock(Container.ContainerReference))
                {
                    foreach (DataReference inputparam in context.Project.GetDataReferencesByType(Container.ContainerReference, "InputParameter"))
                    {
                        var dataObject = context.Project.TryBind<InputParameterDataObject>(inputparam);
                        dataObject.PropertiesModified += TrackedObject_PropertiesModified;
                        _TrackedInputParameterEntities.Add(dataObject, dataObject.GetUserWritableProperties(context));
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<InputParameterDataObject, Dictionary<string, object>> kvp in _TrackedInputParameterEntities)
                {
                    kvp.Key.PropertiesModified -= TrackedObject_PropertiesModified;
                    if (kvp.Value != null)
                        kvp.Value.Clear();
                }
                _TrackedInputParameterEntities.Clear();
            }
        }

        /// <summary>
        /// Reacts only when the change set includes Type, Attribute1, Attribute2 or
        /// DistributionType. Once triggered, every listed property the switch knows adds its flag,
        /// including range, nature and enabled. Example: props {Type, LowerBound} on an entry
        /// already holding Nature (4) stores Nature|Type|Range, which is 14.
        /// </summary>
        public void TrackedObject_PropertiesModified(DataObject obj, string[] props, string[] memberPaths, Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified)
        {
            if (props.Any(item => (item == "Type") || (item == "Attribute1") || (item == "Attribute2") || (item == "DistributionType")))
            {
                var inputParam = obj as InputParameterDataObject;

                string id = inputParam.ID;
                enumInputPropertyChange change;
                if (!_inputchanges.TryGetValue(id, out change))
                {
                    change = enumInputPropertyChange.eIPC_None;
                }

                foreach (var prop in props)
                {
                    enumInputPropertyChange member;

                    switch (prop)
                    {
                        case "LowerBound":
                        case "UpperBound":
                        case "NumberOfLevels":
                            member = enumInputPropertyChange.eIPC_Range;
                            break;
                        case "Nature":
                            member = enumInputPropertyChange.eIPC_Nature;
                            break;
                        case "Enabled":
                            member = enumInputPropertyChange.eIPC_Enabled;
                            break;
                        case "Type":
                            member = enumInputPropertyChange.eIPC_Type;
                            break;
                        case "DistributionType":
                            member = enumInputPropertyChange.eIPC_DistributionType;
                            break;
                        case "Attribute1":
                        case "Attribute2":
                            member = enumInputPropertyChange.eIPC_DistributionAttribute;
                            break;
                        default:
                            continue;
                    }

                    // Reading back the stored value lets each later flag OR onto the running
                    // total.
                    _inputchanges[id] = change | member;
                    change = _inputchanges[id];
                }
            }
        }

        /// <summary>
        /// Recurses into child models first. It then cleans this adapted object if a tracked
        /// parameter changed in a way the checks cover: a changed Type or, for continuous
        /// parameters, a changed distribution type or either attribute. Each test runs only when
        /// the matching flag is set and compares the current value with the tracking snapshot, so a
        /// value changed and then set back causes no clean.
        /// </summary>
        public void PushNewInputParameterPropertiesValues(IFullContext context, Dictionary<string, enumInputPropertyChange> inputchanges, Dictionary<InputParameterDataObject, Dictionary<string, object>> TrackedInputParameterEntities)
        {
            foreach (DataReference childReference in Children(context))
            {
                ModelDataObject childModelDataObject = context.Project.TryBind<ModelDataObject>(childReference);

                if (childModelDataObject != null)
                {
                    childModelDataObject.PushNewInputParameterPropertiesValues(context, inputchanges, TrackedInputParameterEntities);
                }
            }

            {
                bool clean = false;
                foreach (var kvp in TrackedInputParameterEntities)
                {
                    InputParameterDataObject idpinputparameter = kvp.Key;

                    enumInputPropertyChange change;
                    if (inputchanges.TryGetValue(idpinputparameter.ID, out change))
                    {
                        var before = kvp.Value;
                        if (before != null)
                        {
                            // The snapshot keys read here are the ones GetUserWritableProperties
                            // stored when tracking started.
                            if ((change & enumInputPropertyChange.eIPC_Type) == enumInputPropertyChange.eIPC_Type)
                            {
                                // Test whether the input is passed from deterministic to probabilistic type
                                if (idpinputparameter.Type != (enumSimulationType)before["Type"])
                                {
                                    clean = true;
                                }
                            }
                            
                            if (idpinputparameter.Type == enumSimulationType.enumST_Continuous) // No need to check the Nature
                            {
                                if ((change & enumInputPropertyChange.eIPC_DistributionType) == enumInputPropertyChange.eIPC_DistributionType)
                                {
                                    if (idpinputparameter.DistributionType != (enumDistributionType)before["DistributionType"])
                                    {
                                        clean = true;
                                    }
                                }

                                if ((change & enumInputPropertyChange.eIPC_DistributionAttribute) == enumInputPropertyChange.eIPC_DistributionAttribute)
                                {
                                    if (idpinputparameter.Attribute1 != (double)before["Attribute1"])
                                    {
                                        clean = true;
                                    }

                                    if (idpinputparameter.Attribute2 != (double)before["Attribute2"])
                                    {
                                        clean = true;
                                    }
                                }
                            }
                        }
                    }
                }

                if (clean)
                {
                    AdaptedObject.Clean();
                }
            }
        }

        public void PushNewParameterSet(IFullContext context, IParameterSetItf newParameterSet)
        {
            // protects severals push of the parameter set in a row, like the AddDerived operation.
            SetInputParameterTracking(context, false);

            lock (Addin.Locker)
            {
                // Assigned under the shared lock. Tracking is not re-enabled here; ExecutePostRun
                // rehooks it for top-level models.
                AdaptedObject.ParameterSet = newParameterSet;
            }

            AfterPushNewParameterSet(context);
        }

        /// <summary>
        /// Empty hook, called after every parameter-set push, outside the shared lock.
        /// </summary>
        protected virtual void AfterPushNewParameterSet(IFullContext context)
        {

        }

        /// <summary>
        /// Acts only on a log file that is both registered and on disk. A temporary copy is made
        /// first, and the original is handed to the file manager's backup. If the original is still
        /// there, the move did not happen and the copy is deleted. Otherwise the copy is renamed
        /// back, so the log path keeps its content next to the backup.
        /// </summary>
        public virtual void MoveRegisteredLogFileToBackup(IQueryContext context)
        {
            string logFile = Addin.GenerateLogFileFullName(context, Container.ContainerReference);

            var dataref = GetRegisteredFileQuery.InvokeAndWait(context, logFile);
            if (null != dataref && File.Exists(logFile))
            {
                string sTemporaryFile = logFile + @"-tmp";
                File.Copy(logFile, sTemporaryFile);

                context.Project.FileManager.MoveFileToBackup(logFile);

                if (File.Exists(logFile))
                { // the log file cannot be moved to the backup because there are apparently remaining active processes. 
                    File.Delete(sTemporaryFile);
                }
                else
                {
                    File.Move(sTemporaryFile, logFile);
                }
            }
        }

        /// <summary>
        /// With logging on, makes sure a file exists at the full path, points the adapted object's
        /// log setting at it, and returns the short name. With logging off, it unregisters and
        /// disassociates any registered file at that path, clears the setting, and returns an empty
        /// string.
        /// </summary>
        public string InitLogFile(IFullContext context, bool canGenerateLogFile)
        {
            string logFileName = string.Empty;
            string respath = Addin.GenerateLogFileFullName(context, Container.ContainerReference);
            {
                if (canGenerateLogFile)
                {
                    logFileName = Addin.GenerateLogFileName(context, Container.ContainerReference);

                    if (!File.Exists(respath))
                    {
                        FileStream fs = File.Create(respath);
                        fs.Close();
                    }

                    AdaptedObject.put_Setting("ID_LogFileName", respath);
                }
                else
                {
                    DataReference logFile = GetRegisteredFileQuery.InvokeAndWait(context, respath);

                    if (null != logFile)
                    {
                        UnregisterFileCommand.InvokeAndWait(context, logFile, true, true);
                        DisassociateFileWithContainerCommand.InvokeAndWait(context, logFile, Container.ContainerReference);
                    }

                    AdaptedObject.put_Setting("ID_LogFileName", string.Empty);
                }
            }
            return logFileName;
        }

        /// <summary>
        /// Brings registration in line with the disk. A registered file that no longer exists is
        /// unregistered; an unregistered file that exists is registered and associated with the
        /// container. Matching states are left alone.
        /// </summary>
        public virtual void SaveLogFile(IFullContext context)
        {
            string logFilePath = Addin.GenerateLogFileFullName(context, Container.ContainerReference);

            bool exists = File.Exists(logFilePath);

            DataReference logFile = GetRegisteredFileQuery.InvokeAndWait(context, logFilePath);

            if (!exists && null != logFile)
            {
                UnregisterFileCommand.InvokeAndWait(context, logFile, true, true);
                DisassociateFileWithContainerCommand.InvokeAndWait(context, logFile, Container.ContainerReference);
            }
            else if (exists && null == logFile)
            {
                logFile = RegisterFileCommand.InvokeAndWait(context, logFilePath, null, null);

                if (null != logFile)
                { 
                    AssociateFileWithContainerCommand.InvokeAndWait(context, logFile, Container.ContainerReference);
                }
            }
        }

        /// <summary>
        /// Uses GetLogFileFullName rather than GenerateLogFileFullName. A registered file is
        /// unregistered and disassociated; only an unregistered file is deleted from disk directly.
        /// </summary>
        public virtual void RemoveObsoleteLogFile(IFullContext context)
        {
            string logFile = Addin.GetLogFileFullName(context, Container.ContainerReference);

            DataReference ref2 = GetRegisteredFileQuery.InvokeAndWait(context, logFile);

            if (null != ref2)
            {
                UnregisterFileCommand.InvokeAndWait(context, ref2, true, true);
                DisassociateFileWithContainerCommand.InvokeAndWait(context, ref2, Container.ContainerReference);
            }
            else if (File.Exists(logFile))
            {
                File.Delete(logFile);
            }
        }

        /// <summary>
        /// The base writes only OptimizeUpdateOrder into the adapted object's settings.
        /// </summary>
        protected virtual void PushNewPropertiesValues(IFullContext context)
        {
            AdaptedObject.put_Setting("ID_OptimizeUpdateOrder", OptimizeUpdateOrder);
        }

        /// <summary>
        /// Reads back the key that PushNewPropertiesValues writes; when the setting has no value,
        /// the field keeps its current value.
        /// </summary>
        protected virtual void RetrievePropertiesValues()
        {
            bool? optimizeUpdateOrder = (bool?)AdaptedObject.get_Setting("ID_OptimizeUpdateOrder");

            if (optimizeUpdateOrder.HasValue)
            {
                OptimizeUpdateOrder = optimizeUpdateOrder.Value;
            }
        }

        /// <summary>
        /// Empty hook called by Clean after the adapted object has been cleaned.
        /// </summary>
        protected virtual void RetrieveReadOnlyPropertiesValues()
        {

        }

        /// <summary>
        /// Each of the six keys must be present with exactly this boxed type. The
        /// preserve/export/retain dependency that DoPropertyChange applies is not applied here.
        /// </summary>
        public virtual void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            PreserveDesignPoints = (bool)properties["PreserveDesignPoints"];
            ExportDesignPoints = (bool)properties["ExportDesignPoints"];
            RetainDesignPoints = (bool)properties["RetainDesignPoints"];
            OptimizeUpdateOrder = (bool)properties["OptimizeUpdateOrder"];
            NumberOfRetries = (int)properties["NumberOfRetries"];
            RetryDelay = (Quantity)properties["RetryDelay"];
        }

        /// <summary>
        /// Development builds always list the state diagnostics and time stamp. Design-point
        /// settings appear only for a model that needs the design-set helper: PreserveDesignPoints
        /// always, then Retain or Export (never both) when preserving, and RetryDelay only when
        /// retries are above zero. Example: preserve on, retries 3, non-development build, retained
        /// availability off gives PreserveDesignPoints, ExportDesignPoints, NumberOfRetries,
        /// RetryDelay.
        /// </summary>
        public static List<string> GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            List<string> activeProperties = new List<string>();

            if (ApplicationConfiguration.DefaultConfiguration.EnableDevelopmentFunctionality)
            {
                activeProperties.Add("StateString");
                activeProperties.Add("StateDetailsString");
                activeProperties.Add("CannotRunReasonsString");
                activeProperties.Add("QuickHelpId");
                activeProperties.Add("TimeStamp");
            }

            if (null != obj)
            {
                var modelObject = context.Project.TryBind<ModelDataObject>(obj as DataReference);

                if (modelObject != null && modelObject.NeedsCalculateDesignSetHelper)
                {
                    activeProperties.Add("PreserveDesignPoints");
                    if (modelObject.PreserveDesignPoints)
                    {
                        if (global::Melmedex.ParameterManager.RetainedDesignPointAvailability.ShowRetainedDesignPoints && global::Melmedex.ParameterManager.RetainedDesignPointAvailability.ProcessRetainedDesignPoints)
                        {
                            activeProperties.Add("RetainDesignPoints");
                        }
                        else
                        {
                            activeProperties.Add("ExportDesignPoints");
                        }
                    }

                    if (ApplicationConfiguration.DefaultConfiguration.EnableDevelopmentFunctionality)
                    {
                        activeProperties.Add("OptimizeUpdateOrder");
                    }
                    activeProperties.Add("NumberOfRetries");
                    if (modelObject.NumberOfRetries > 0)
                    {
                        activeProperties.Add("RetryDelay");
                    }
                }
            }

            return activeProperties;
        }

        /// <summary>
        /// Empty in the base; subclasses yield the names of their active properties for the cache
        /// built below.
        /// </summary>
        protected virtual IEnumerable<string> GetActiveProperties(IDictionary<string, object> data) 
        {
            yield break;
        }

        /// <summary>
        /// Rebuilds the cache only when forced or when AreModelPropertiesOutOfDate says so;
        /// otherwise it returns the existing list. Writable active properties are stored as text.
        /// For optimization and DOE models, the MethodName entry takes the method's caption and the
        /// method's own writable active properties are appended. Any exception in that method part
        /// is swallowed, leaving what was added so far.
        /// </summary>
        public virtual List<Pair<string, string>> GetActivePropertiesCurrentValues(IQueryContext context, bool forceUpdate = false)
        {
            if (forceUpdate || AreModelPropertiesOutOfDate(context))
            {
                ReadOnlyDictionary<string, object> properties;

                using (context.ContainerReadLock(Container.ContainerReference))
                {
                    properties = GetProperties();
                }

                _modelProperties = new List<Pair<string, string>>();

                var dataObjectTypeSpec = TypeSpec;

                foreach (var propertyName in GetActiveProperties(properties))
                {
                    var dataSpec = dataObjectTypeSpec.GetMember(propertyName);

                    if (dataSpec.Usage != SpecUsage.ReadOnlyPropertyOnly)
                        _modelProperties.Add(new Pair<string, string>(propertyName, properties[propertyName].ToString()));
                }

                if (TypeString == "OptimizationModel" ||
                    TypeString == "DOEModel")
                {
                    try
                    {
                        // Getting Method and Specs Active Ids
                        DataReference methodDataRef;
                        using (context.ContainerReadLock(Container.ContainerReference))
                        {
                            methodDataRef = (DataReference)GetProperty("Method");
                        }

                        if (null != methodDataRef)
                        {
                            var methodFeature = context.Project.TryBind<IMethodFeature>(methodDataRef);

                            if (null != methodFeature)
                            {
                                var index = _modelProperties.FindIndex(p => p.First == "MethodName");
                                _modelProperties[index].Second = methodFeature.Caption();

                                using (context.ContainerReadLock(methodDataRef.Container))
                                {
                                    properties = context.Project.GetProperties(methodDataRef);
                                }

                                dataObjectTypeSpec = methodDataRef.GetTypeSpec(context);

                                foreach (var propertyName in methodFeature.GetActiveProperties(properties))
                                {
                                    var dataSpec = dataObjectTypeSpec.GetMember(propertyName);

                                    if (dataSpec.Usage != SpecUsage.ReadOnlyPropertyOnly)
                                    {
                                        if (properties[propertyName] == null)
                                        {
                                            _modelProperties.Add(new Pair<string, string>(propertyName, string.Empty));
                                        }
                                        else
                                        {
                                            var optionSpec = dataSpec as OptionSpec;
                                            if (optionSpec == null)
                                            {
                                                _modelProperties.Add(new Pair<string, string>(propertyName, properties[propertyName].ToString()));
                                            }
                                            else
                                            {
                                                // Values of an option spec come back as a string
                                                // array; only the first element is kept.
                                                var optionSpecValues = (string[])properties[propertyName];
                                                _modelProperties.Add(new Pair<string, string>(propertyName, optionSpecValues[0]));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return _modelProperties;
        }

        /// <summary>
        /// Collects only the optimization method's read-only-property-only members, with a null
        /// value as empty text, and caches nothing. A model without a method, or an exception along
        /// the way, yields an empty or partial list.
        /// </summary>
        public virtual List<Pair<string, string>> GetOutputPropertiesCurrentValues(IQueryContext context, bool forceUpdate = false)
        {
            var newProperties = new List<Pair<string, string>>();

            ReadOnlyDictionary<string, object> properties;

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                properties = GetProperties();
            }

            newProperties = new List<Pair<string, string>>();

            var dataObjectTypeSpec = TypeSpec;

            try
            {
                DataReference methodDataRef;
                using (context.ContainerReadLock(Container.ContainerReference))
                {
                    methodDataRef = (DataReference)GetProperty("Method");
                }

                if (null != methodDataRef)
                {
                    IOptimizationMethodFeature methodFeature = context.Project.TryBind<IOptimizationMethodFeature>(methodDataRef);

                    if (null != methodFeature)
                    {
                        using (context.ContainerReadLock(methodDataRef.Container))
                        {
                            properties = context.Project.GetProperties(methodDataRef);
                        }

                        dataObjectTypeSpec = methodDataRef.GetTypeSpec(context);

                        foreach (var propertyName in methodFeature.GetActiveProperties(properties))
                        {
                            var dataSpec = dataObjectTypeSpec.GetMember(propertyName);

                            if (dataSpec.Usage == SpecUsage.ReadOnlyPropertyOnly)
                            {
                                if (properties[propertyName] == null)
                                {
                                    newProperties.Add(new Pair<string, string>(propertyName, string.Empty));
                                }
                                else
                                {
                                    var optionSpec = dataSpec as OptionSpec;
                                    if (optionSpec == null)
                                    {
                                        newProperties.Add(new Pair<string, string>(propertyName, properties[propertyName].ToString()));
                                    }
                                    else
                                    {
                                        var optionSpecValues = (string[])properties[propertyName];
                                        newProperties.Add(new Pair<string, string>(propertyName, optionSpecValues[0]));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return newProperties;
        }

        /// <summary>
        /// True only for an unedited model with an empty cache whose SolveStatus is Previewed or
        /// Solve_Ok.
        /// </summary>
        protected bool AreModelPropertiesOutOfDate(IQueryContext context)
        {
            if (!Edited)
            {
                if (null == _modelProperties || 0 == _modelProperties.Count)
                {
                    using (context.ContainerReadLock(Container.ContainerReference))
                    {
                        var solveStatus = (enumMMSolveStatus)GetProperty("SolveStatus");

                        if (solveStatus == enumMMSolveStatus.Previewed || solveStatus == enumMMSolveStatus.Solve_Ok)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds "Name = value : Name = value" from the user-readable pairs; a pair with an empty
        /// name adds only its value. Example: (Method, X) and ("", 5) give "Method = X : 5". An
        /// empty cache gives an empty string.
        /// </summary>
        public virtual string GetModelDescription(IQueryContext context)
        {
            GetActivePropertiesCurrentValues(context, false);

            if (null == _modelProperties || 0 == _modelProperties.Count)
            {
                return string.Empty;
            }

            var description = string.Empty;

            foreach (var pair in Addin.GetUserReadablePropertiesNamesAndValues(context, GetDataReference(), _modelProperties, false))
            {
                if (description.Length > 0)
                    description += @" : ";
                if (!string.IsNullOrEmpty(pair.First))
                    description += pair.First + @" = ";
                description += pair.Second;
            }

            return description;
        }

        /// <summary>
        /// Applies each change in turn and ANDs the results; because &amp;= does not short-circuit,
        /// every change is applied even after one returns false.
        /// </summary>
        public virtual bool Refresh(IFullContext context, IEnumerable<IDataChange> changes)
        {
            bool returnValue = true;
            foreach (var change in changes)
            {
                returnValue &= Refresh(context, change);
            }

            return returnValue;
        }

        /// <summary>
        /// For an input-parameter change, first refreshes the matching parameter object. It then
        /// refreshes every refreshable non-model object in the container, every refreshable object
        /// in the evaluation container, and each child model recursively. Any failure throws
        /// InvalidOperationException, so the method either returns true or throws.
        /// </summary>
        public virtual bool Refresh(IFullContext context, IDataChange change)
        {
            var inputParameterPropertiesDataChange = change as InputParameterPropertiesDataChange;
            if (inputParameterPropertiesDataChange != null)
            {
                // find parameter
                var parameterID = inputParameterPropertiesDataChange.InputParameter.ID;
                var modelContainer = Container as ModelContainer;
                var parameter = modelContainer.GetParameterDataObject(context, parameterID);

                if (parameter != null)
                {
                    using (parameter.Container.LockForReads(context))
                    {
                        parameter.TriggerRefreshPropertyValues();
                    }
                }
            }

            IList<DataObject> dataObjectsList;
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                // The object list is copied under a read lock and walked after the lock is
                // released.
                dataObjectsList = Container.GetAllDataObjects();
            }

            foreach (var dataObject in dataObjectsList)
            {
                if (!(dataObject is ModelDataObject))
                {
                    // this must refresh by itself
                    if (dataObject.Container != null)
                    {
                        var refreshable = dataObject as IRefreshableEntity;
                        if (refreshable != null)
                        {
                            if (!refreshable.Refresh(context, change))
                            {
                                throw new InvalidOperationException("Object " + dataObject + " failed to refresh!");
                            }
                        }
                    }
                }
            }

            // refresh the ones in the evaluation container
            var evaluationContainer = Addin.GetEvaluationContainerObject(context, this.GetDataReference());
            if (evaluationContainer != null)
            {
                using (context.ContainerReadLock(evaluationContainer.ContainerReference))
                {
                    dataObjectsList = evaluationContainer.GetAllDataObjects();
                }

                foreach (var dataObject in dataObjectsList)
                {
                    if (dataObject.Container != null)
                    {
                        var refreshable = dataObject as IRefreshableEntity;
                        if (refreshable != null)
                        {
                            if (!refreshable.Refresh(context, change))
                            {
                                throw new InvalidOperationException("Object " + dataObject + " failed to refresh!");
                            }
                        }
                    }
                }
            }

            // refresh the model children itself
            foreach (DataReference childReference in Children(context))
            {
                ModelDataObject childModelDataObject = context.Project.TryBind<ModelDataObject>(childReference);
                if (childModelDataObject != null)
                {
                    if (!childModelDataObject.Refresh(context, change))
                    {
                        throw new InvalidOperationException("ModelDataObject " + childModelDataObject + " failed to refresh!");
                    }
                }
            }

            // Done for this model
            return true;
        }

        /// <summary>
        /// Drops design points and output cells and re-pushes the current parameter set. It then
        /// creates one OutputParameterDataObject per added parameter under a write lock. A child
        /// model copies each from the parent container's matching object, so Parent must already be
        /// resolved. A top-level model builds each from the parameter interface and its immutable
        /// ID.
        /// </summary>
        internal virtual void RefreshForAddedDerivedParameter(IFullContext context, AddedDerivedParameterDataChange deriveChange)
        {
            // update data regarding the new parameter requests
            RemoveAllDPs();

            // delete output cells
            CleanCellCommand.InvokeAndWait(context, Container.ContainerReference);

            // Update the parameter set
            // push a new parameter set causes every input & output to be updated inside the MM.
            PushNewParameterSet(context, AdaptedObject.ParameterSet);

            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                if (HasParent)
                {
                    // batch: create OutputParameters from the parent Model

                    var parentContainer = Parent.Container as ModelContainer;

                    foreach (var derivedParam in deriveChange.AddedDerived)
                    {
                        var outputParameterDataObject = parentContainer.GetParameterDataObject(context, derivedParam.ID) as OutputParameterDataObject;

                        new OutputParameterDataObject(outputParameterDataObject, Container);
                    }
                }
                else
                {
                    // create OutputParameters
                    foreach (var derivedParam in deriveChange.AddedDerived)
                    {
                        string idFromIParameterItf;
                        lock (Addin.Locker)
                        {
                            idFromIParameterItf = Addin.GetParamImmutableIdFromIParameterItf(derivedParam);
                        }
                        new OutputParameterDataObject(derivedParam, idFromIParameterItf, AdaptedObject.ParameterSet.ID, _dxContext.ID, Container);
                    }
                }
            }

            // Refresh ALL DataCaches
            var mContainer = Container as ModelContainer;
            mContainer.GetInputFilteredSystems(context);
            mContainer.GetOutputFilteredSystems(context);
        }

        /// <summary>
        /// Mirror of the add case: output parameter objects are deleted first, then design points
        /// and cells are cleared and the parameter set is re-pushed before the caches are
        /// refreshed.
        /// </summary>
        internal virtual void RefreshForDeletedDerivedParameter(IFullContext context, DeletedDerivedParameterDataChange deriveChange)
        {
            // delete output parameters
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                foreach (var derivedParam in deriveChange.DeletedDerived)
                {
                    var outputParameterDataObject = Container.GetDataObject<OutputParameterDataObject>(derivedParam);
                    Container.DeleteAndDisposeDataObject(outputParameterDataObject);
                }
            }

            RemoveAllDPs();

            // delete output cells
            CleanCellCommand.InvokeAndWait(context, Container.ContainerReference);

            // Update the parameter set 
            // push a new parameter set causes every input & output to be updated inside the MM.
            PushNewParameterSet(context, AdaptedObject.ParameterSet);

            // Refresh ALL DataCaches
            var mContainer = Container as ModelContainer;
            mContainer.GetInputFilteredSystems(context);
            mContainer.GetOutputFilteredSystems(context);
        }

        /// <summary>
        /// Unlinks and removes every design set of this model from the simulation repository. Then,
        /// only when a write context is current, it re-checks the generated-data-approved warning
        /// for this model and all descendants.
        /// </summary>
        public void RemoveAllDPs()
        {
            RemoveDataSetLink();

            IDXDesignSetMgr DSMgr = Addin.SessionManager.Item(DXContextName).DesignSetManager;

            DSMgr.Remove(Addin.SessionManager.Item(DXContextName).SimulationDataRepository, AdaptedObject);

            IFullContext context = CurrentContext.AsWriteContext;

            if (null == context)
            {
                return;
            }

            RecursiveApproveNonParametricChangesAsInsignificant(context);
        }

        private void RecursiveApproveNonParametricChangesAsInsignificant(IFullContext context)
        {
            State.CheckWarningReasons(WarningReasons.GeneratedDataApproved, null);

            foreach (DataReference childReference in Children(context))
            {
                ModelDataObject childModelDataObject = context.Project.Bind<ModelDataObject>(childReference);
                childModelDataObject.RecursiveApproveNonParametricChangesAsInsignificant(context);
            }
        }

        /// <summary>
        /// Signals SolveStatus and Edited and maps the adapted solve status into state flags. It
        /// then recurses into each child, letting the child react to its parent's new status, and
        /// finally signals the state strings.
        /// </summary>
        public void UpdateSolveStatus(IFullContext context)
        {
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                SignalPropertyChanges(new[] { "SolveStatus", "Edited" });
            }

            RefreshState_ProcessSolveStatusChanges();

            foreach (DataReference childReference in Children(context))
            {
                ModelDataObject childModelDataObject = context.Project.TryBind<ModelDataObject>(childReference);

                if (null != childModelDataObject)
                {
                    childModelDataObject.UpdateSolveStatus(context);
                    childModelDataObject.RefreshState_ProcessParentSolveStatusChanges(context);
                }
            }

            SignalPropertyChangesForState(context);
        }

        /// <summary>
        /// Lazily maps each child meta-model of the adapted object to a persisted data reference
        /// through the parametric context's model lookup. Yields nothing when the adapted object
        /// has no children list, and rereads the children on every enumeration.
        /// </summary>
        public IEnumerable<DataReference> Children(IProtectedContext context)
        {
            var children = (IListCpp)AdaptedObject.Children;

            if (children != null)
            {
                var childrenCount = children.Count;

                for (var childIndex = 0; childIndex < childrenCount; ++childIndex)
                {
                    var metaModel = children[childIndex] as IDXMetaModel;
                    var id = _dxContext.GetModel(metaModel.ID);
                    var dataRef = context.Project.GetPersistedDataReference(id);

                    yield return dataRef;
                }
            }
        }

        /// <summary>
        /// Updates this model's bounds, then descends only into children whose SolveStatus is
        /// NotSolved; a solved child and its subtree keep their bounds.
        /// </summary>
        public void UpdateOutputBoundsFromMinMax(IProtectedContext context)
        {
            UpdateOutputBoundsFromMinMaxCommand.InvokeAndWait(context, GetDataReference(), false);

            foreach (var childReference in Children(context))
            {
                ModelDataObject childModelDataObject = context.Project.TryBind<ModelDataObject>(childReference);

                if (null != childModelDataObject)
                {
                    enumMMSolveStatus childSolveStatus;

                    using (context.ContainerReadLock(childReference.Container))
                    {
                        childSolveStatus = (enumMMSolveStatus)context.Project.GetProperty(childReference, "SolveStatus");
                    }

                    if (childSolveStatus == enumMMSolveStatus.NotSolved)
                    {
                        childModelDataObject.UpdateOutputBoundsFromMinMax(context);
                    }
                }
            }
        }

        /// <summary>
        /// Empty hook called before each preview and run to build the model's tables.
        /// </summary>
        public virtual void SetupTables(IFullContext context)
        {
        }

        /// <summary>
        /// Creates variables twice for the same table: once passing this model, and once passing
        /// the table bound as tabular data.
        /// </summary>
        protected void CreateParametricVariablesForParametricTable(IFullContext context, DataReference table, bool usabilityAreLevelBased = false, bool hasReportImage = false)
        {
            IDXTabularData data = context.Project.TryBind<IDXTabularData>(table);

            Addin.CreateParametricVariablesForParametricTable(context, GetDataReference(), table, this, usabilityAreLevelBased, hasReportImage);
            Addin.CreateParametricVariablesForParametricTable(context, GetDataReference(), table, data, usabilityAreLevelBased, hasReportImage);
        }

        /// <summary>
        /// Depth-first: children are cleaned and their state refreshed before this model's cells
        /// and points are cleared and its own state refreshed.
        /// </summary>
        public void RecursiveClean(IFullContext context, bool removeAllPoints)
        {
            foreach (DataReference childReference in Children(context))
            {
                ModelDataObject childModelDataObject = context.Project.TryBind<ModelDataObject>(childReference);

                if (null != childModelDataObject)
                {
                    childModelDataObject.RecursiveClean(context, removeAllPoints);
                    childModelDataObject.RefreshState_ProcessSolveStatusChanges();
                }
            }

            CleanCellAndRemovePointsCommand.InvokeAndWait(context, GetDataReference().Container, removeAllPoints);

            RefreshState_ProcessSolveStatusChanges();
        }

        /// <summary>
        /// Null-guarded form of the ParametricContext setter's unsubscribe path, used by Dispose.
        /// It leaves _dxContext set.
        /// </summary>
        public void Disconnect()
        {
            if (Container != null)
            {
                Container.EntityModified -= owningContainer_EntityModified;
            }
            if (null != _dxContext)
            {
                if (null != _dxContext.ParameterDataCache)
                {
                    _dxContext.ParameterDataCache.PropertiesHaveChanged -= RefreshState_OnParameterDataCacheChanged;
                }

                if (null != _dxContext.ParameterRelationshipDataCache)
                {
                    _dxContext.ParameterRelationshipDataCache.UnregisterContainer(Container);
                    _dxContext.ParameterRelationshipDataCache.PropertiesHaveChanged -= RefreshState_OnParameterRelationshipDataCacheChanged;
                }

                if (_dxContext.ParameterRefinementDataCache != null && Container != null && Container.GetTypeString() == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")
                {
                    _dxContext.ParameterRefinementDataCache.UnregisterContainer(Container);
                    _dxContext.ParameterRefinementDataCache.PropertiesHaveChanged -= RefreshState_OnParameterRefinementDataCacheChanged;
                }
            }
        }

        /// <summary>
        /// Resets Parent, then resolves the adapted object's parent meta-model to its persisted
        /// model object. Returns true only when that object binds.
        /// </summary>
        public bool RetrieveParent(IProtectedContext context)
        {
            Parent = null;

            var client = AdaptedObject.Parent;

            if (null != client)
            {
                PersistentDataId id = _dxContext.GetModel(client.ID);
                DataReference reference = context.Project.GetPersistedDataReference(id);

                if (null != reference)
                {
                    Parent = context.Project.TryBind<ModelDataObject>(reference);

                    if (null != Parent)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false without touching the adapted object when the object is not loaded.
        /// </summary>
        public virtual bool CanPlot(IQueryContext context, enumChartType type)
        {
            var canPlot = false;

            if (IsLoaded)
            {
                lock (Addin.Locker)
                {
                    canPlot = AdaptedObject.CanPlot(type);
                }
            }

            return canPlot;
        }

        public virtual void UpdateUnits(IFullContext context)
        {
        }

        /// <summary>
        /// Under the shared lock, tags each solved, non-editable, non-previous design set as
        /// Approved if it is not already, and pushes it into the session's design-point cache.
        /// Then, when data collection is on, it records the cache size, tracing rather than
        /// throwing on failure.
        /// </summary>
        public void PushDesignSetsInDesignPointsCache(IQueryContext context)
        {
            lock (Addin.Locker)
            {
                var dsMgr = Addin.SessionManager.Item(DXContextName).DesignSetManager;
                var designSets = (IListCpp)dsMgr.get_DesignSets(AdaptedObject, AdaptedObject.ParameterSet, (int)enumDesignGroupType.enumDGT_All);
                if (designSets != null)
                {
                    foreach (var item in designSets)
                    {
                        var DS = item as IDesignSet;

                        // using a non null DS assures that the DS is of a type enumDGT_Simulation or enumDGT_Exact. 
                        // No need to test explicitely the design group type.
                        if (null != DS && DS.DesignGroupType != enumDesignGroupType.enumDGT_Previous && !DS.OutputValuesEditable && DS.DirectOutputsSolved)
                        {
                            if (!DS.HasTag("Approved"))
                            {
                                DS.AddTag("Approved", true);
                            }

                            Addin.SessionManager.Push(AdaptedObject.ParameterSet, DS);
                        }
                    }
                }
            }

            if (context.ApipService.ShouldCollectData)
            {
                try
                {
                    Singleton<DataAccumulator>.Instance.ResetCounter(DataKeys.DesignSetCacheSize, Addin.SessionManager.DesignSetCacheCount);
                }
                catch (Exception e)
                {
                    TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", e.Message);
                }
            }
        }

        /// <summary>
        /// Any modification of an InputParameter in the owning container marks the model edited,
        /// signals Edited and the state strings, and re-checks partial-update support. Other entity
        /// types are ignored.
        /// </summary>
        protected virtual void owningContainer_EntityModified(IDataContainer sender, TypeNamePair id, string[] propertyNames, string[] memberPaths, Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified)
        {
            if (id.Type == @"InputParameter")
            {
                Edited = true;
                State.Set(ModelStateDetails.IsEdited);
                SignalPropertyChanges("Edited");
                SignalPropertyChangesForState_nolock();

                UpdateStateWithRespectToDesignPointSettings();
            }
        }

        /// <summary>
        /// Calls to this method are compiled only in DEBUG builds; it raises the hidden internal
        /// members to operational exposure.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        protected virtual void SetExposureLevelForDebug()
        {
            TypeSpec.GetMember("ID").Exposure = ExposureLevel.ShowOperational;
            TypeSpec.GetMember("SolveStatus").Exposure = ExposureLevel.ShowOperational;
            TypeSpec.GetMember("Nature").Exposure = ExposureLevel.ShowOperational;
            TypeSpec.GetMember("DXContextName").Exposure = ExposureLevel.ShowOperational;
            TypeSpec.GetMember("HasParent").Exposure = ExposureLevel.ShowOperational;
            TypeSpec.GetMember("Edited").Exposure = ExposureLevel.ShowOperational;
            TypeSpec.GetMember("Caption").Exposure = ExposureLevel.ShowOperational;
        }

        /// <summary>
        /// Does nothing when no parametric context is attached.
        /// </summary>
        internal void RemoveFromParametricContext()
        {
            if (null != ParametricContext)
            {
                ParametricContext.RemoveModel(ID);
            }
        }

        /// <summary>
        /// Deletes the observer link of every design set of this model; returns early when there
        /// are no design sets or no observer.
        /// </summary>
        private void RemoveDataSetLink()
        {
            IDXDesignSetMgr dsMgr = Addin.SessionManager.Item(DXContextName).DesignSetManager;
            var designSets = (IListCpp)dsMgr.get_DesignSets(AdaptedObject, AdaptedObject.ParameterSet, (int)enumDesignGroupType.enumDGT_All);

            if (null == designSets || null == Addin.ParameterSetObserver)
            {
                return;
            }

            foreach (var item in designSets)
            {
                Addin.ParameterSetObserver.DeleteLink(item as IDesignSet);
            }
        }

        #region IDataRepository

        /// <summary>
        /// The tabular name is the Caption field, not the adapted object's caption that property
        /// lookup returns.
        /// </summary>
        string Melviren.TabularData.ITabularData.Name => Caption;

        #region IDXTabularData Implementation

        #region ITabularData Members

        public string Description => string.Empty;

        public IQualifierIter QualifierList => null;

        /// <summary>
        /// Sheets are enumerated in dictionary order.
        /// </summary>
        public ISheetInfoIter GetSheetInfoIter()
        {
            return new SheetInfoIter(_mysheets.Keys.GetEnumerator());
        }

        /// <summary>
        /// The primary variable is the first one added for the sheet; returns null for an unknown
        /// or empty sheet.
        /// </summary>
        public virtual IVariableInfo GetPrimaryVariableInfo(ISheetInfo sheet)
        {
            List<IVariableInfo> vars;
            if (!_mysheets.TryGetValue(sheet, out vars))
            {
                return null;
            }
            if (vars.Count > 0)
            {
                return vars[0];
            }
            return null;
        }

        /// <summary>
        /// An unknown sheet gets an iterator built over a null enumerator.
        /// </summary>
        public virtual IVariableInfoIter GetVariableInfoIter(ISheetInfo sheet)
        {
            IEnumerator ien = null;
            List<IVariableInfo> vars;
            if (_mysheets.TryGetValue(sheet, out vars))
            {
                ien = vars.GetEnumerator();
            }
            return new VariableInfoIter(ien);
        }

        /// <summary>
        /// The value iterator comes from the variable itself, which must be an IDXVariableInfo.
        /// </summary>
        public IVariableDataIter GetVariableDataIter(ISheetInfo sheet, IVariableInfo variable)
        {
            return (variable as IDXVariableInfo).GetValueIterator();
        }

        #endregion ITabularData Members

        #region IDXTabularData Members

        public int SheetCount => _mysheets == null ? 0 : _mysheets.Count;

        /// <summary>
        /// Adds a sheet once, with an empty variable list, and records this model as the provider
        /// of DX sheets. Null sheets and duplicates are ignored.
        /// </summary>
        public void AddSheet(ISheetInfo sheet)
        {
            if (null != sheet)
            {
                if (!_mysheets.ContainsKey(sheet))
                {
                    _mysheets.Add(sheet, new List<IVariableInfo>());
                    var dxSheetInfo = sheet as IDXSheetInfo;
                    if (dxSheetInfo != null)
                    {
                        dxSheetInfo.Provider = GetDataReference();
                    }
                }
            }
        }

        /// <summary>
        /// Adds the sheet on demand, so no prior AddSheet call is needed. The same variable can be
        /// appended more than once.
        /// </summary>
        public void AddVariable(ISheetInfo sheet, IVariableInfo var)
        {
            if (null != sheet)
            {
                if (null != var)
                {
                    AddSheet(sheet);
                    _mysheets[sheet].Add(var);
                }
            }
        }

        /// <summary>
        /// Keeps the sheets but empties their variable lists.
        /// </summary>
        public void ClearSheetVariables()
        {
            if (_mysheets != null)
            {
                foreach (var pair in _mysheets)
                {
                    pair.Value.Clear();
                }
            }
        }

        /// <summary>
        /// The lists are emptied before the sheets are removed, so any list still referenced
        /// elsewhere ends up empty too.
        /// </summary>
        public virtual void ClearTabularData()
        {
            if (null != _mysheets)
            {
                ClearSheetVariables();
                _mysheets.Clear();
            }
        }

        public int GetVariableCount(ISheetInfo sheet)
        {
            List<IVariableInfo> vars;
            if (null != sheet)
            {
                if (_mysheets.TryGetValue(sheet, out vars))
                {
                    return vars.Count;
                }
            }
            return 0;
        }

        #endregion IDXTabularData Members

        #endregion IDXTabularData Implementation

        /// <summary>
        /// Only sheets that are also adapter data objects have their property values refreshed.
        /// </summary>
        internal void RefreshSheets()
        {
            foreach (var sheet in _mysheets.Keys)
            {
                var sheetInfo = sheet as AdapterDataObject;
                if (sheetInfo != null)
                {
                    sheetInfo.TriggerRefreshPropertyValues();
                }
            }
        }

        #endregion IDataRepository

        #region RefreshState

        /// <summary>
        /// Re-checks partial-update support, then signals the state strings under a write lock.
        /// </summary>
        public virtual void RefreshState_ProcessUnmanagedDataChanges(IFullContext context)
        {
            UpdateStateWithRespectToDesignPointSettings();
            SignalPropertyChangesForState(context);
        }

        /// <summary>
        /// Re-evaluates only the state reasons whose cache property appears in the changed set,
        /// using the value from the event. The many-inputs warning reads the current count from the
        /// cache instead. Range and usability-level checks apply only to top-level models, and
        /// partial-update support is re-checked on every event.
        /// </summary>
        protected virtual void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            var cache = sender as ParameterDataCache;
            if (cache != null)
            {
                var pc = e.ChangedProperties;

                object value;

                if (pc.TryGetValue(PropertiesChangedEventArgs.GetPropertyName(() => cache.HasInput), out value))
                {
                    State.CheckCannotRunReasons(CannotRunReasons.NoInput, value);
                }

                if (pc.TryGetValue(PropertiesChangedEventArgs.GetPropertyName(() => cache.EnabledInputCount), out value))
                {
                    State.CheckWarningReasons(WarningReasons.ImportantNumberOfInput, cache.EnabledInputCount, this);
                }

                if (pc.TryGetValue(PropertiesChangedEventArgs.GetPropertyName(() => cache.HasDirectOutput), out value))
                {
                    State.CheckCannotRunReasons(CannotRunReasons.NoDirectOutput, value);
                }

                if (!HasParent)
                {
                    if (pc.TryGetValue(PropertiesChangedEventArgs.GetPropertyName(() => cache.HasInputWithInvalidRange), out value))
                    {
                        State.CheckCannotRunReasons(CannotRunReasons.HasInvalidInputRange, value);
                    }

                    if (pc.TryGetValue(PropertiesChangedEventArgs.GetPropertyName(() => cache.HasUsabilityWithFewerThanTwoLevels), out value))
                    {
                        State.CheckCannotRunReasons(CannotRunReasons.HasUsabilityWithFewerThanTwoLevels, value);
                    }
                }

                if (pc.TryGetValue(PropertiesChangedEventArgs.GetPropertyName(() => cache.HasParameterWithErrorMessage), out value))
                {
                    State.CheckCannotRunReasons(CannotRunReasons.HasParameterWithErrorMessage, value);
                }
            }

            UpdateStateWithRespectToDesignPointSettings();
        }

        /// <summary>
        /// Empty in the base; the ParametricContext setter subscribes it.
        /// </summary>
        protected virtual void RefreshState_OnParameterRelationshipDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
        }

        /// <summary>
        /// Empty in the base; UpdateSolveStatus calls it on each child after the child's own status
        /// update.
        /// </summary>
        protected virtual void RefreshState_ProcessParentSolveStatusChanges(IFullContext context)
        {
        }

        /// <summary>
        /// Empty in the base; subscribed only for response-surface containers.
        /// </summary>
        protected virtual void RefreshState_OnParameterRefinementDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
        }

        public void RefreshState_ProcessSolveStatusChanges()
        {
            // Consider that the model has more recent data when the TimeStamp of its parent is more recent than its own
            switch (AdaptedObject.SolveStatus)
            {
                // PointsToBeGenerated is treated like Previewed. A status without a case changes
                // none of these flags.
                case enumMMSolveStatus.NotSolved:
                    State.Unset(ModelStateDetails.IsPreviewed | ModelStateDetails.RunHasFailed);
                    State.Set(ModelStateDetails.IsNotSolved);
                    break;
                case enumMMSolveStatus.Solve_Ok:
                    State.Unset(ModelStateDetails.IsNotSolved | ModelStateDetails.IsPreviewed | ModelStateDetails.RunHasFailed);
                    break;
                case enumMMSolveStatus.Solve_WithErrors:
                    State.Unset(ModelStateDetails.IsNotSolved);
                    State.Set(ModelStateDetails.RunHasFailed);
                    break;
                case enumMMSolveStatus.Previewed:
                    State.Unset(ModelStateDetails.IsNotSolved | ModelStateDetails.RunHasFailed);
                    State.Set(ModelStateDetails.IsPreviewed);
                    break;
                case enumMMSolveStatus.PointsToBeGenerated:
                    State.Unset(ModelStateDetails.IsNotSolved | ModelStateDetails.RunHasFailed);
                    State.Set(ModelStateDetails.IsPreviewed);
                    break;
            }
            // Example: a parent time stamp of 200 with an own stamp of 150 sets
            // HasMoreRecentParent; equal stamps, or no parent, unset it.
            State.Set(ModelStateDetails.HasMoreRecentParent, HasParent && AdaptedObject.Parent.TimeStamp > AdaptedObject.TimeStamp);
        }

        /// <summary>
        /// Takes the container write lock. Callers already holding it, such as ProcessMemberChanges
        /// and owningContainer_EntityModified, use the _nolock variant.
        /// </summary>
        public void SignalPropertyChangesForState(IFullContext context)
        {
            using (Container.LockForWrites(context))
            {
                SignalPropertyChangesForState_nolock();
            }
        }

        public void SignalPropertyChangesForState_nolock()
        {
            SignalPropertyChanges(new[] { "StateString", "StateDetailsString", "CannotRunReasonsString", "QuickHelpId" });
        }

        /// <summary>
        /// Seeds the reasons from the current cache values instead of from change events. The range
        /// and usability-level reasons are not seeded here.
        /// </summary>
        public virtual void RefreshState_OnInsert()
        {
            if (_dxContext != null)
            {
                State.CheckCannotRunReasons(CannotRunReasons.NoInput, _dxContext.ParameterDataCache.HasInput);
                State.CheckWarningReasons(WarningReasons.ImportantNumberOfInput, _dxContext.ParameterDataCache.EnabledInputCount, this);
                State.CheckCannotRunReasons(CannotRunReasons.NoDirectOutput, _dxContext.ParameterDataCache.HasDirectOutput);
                State.CheckCannotRunReasons(CannotRunReasons.HasParameterWithErrorMessage, _dxContext.ParameterDataCache.HasParameterWithErrorMessage);
            }

            UpdateStateWithRespectToDesignPointSettings();
        }

        /// <summary>
        /// A design set counts as approved if it is a solved kind (not previous, outputs not
        /// editable) older than the approval time stamp, or if it carries the Approved tag. Without
        /// a time stamp argument, the parametric context's ApprovedGeneratedDataTimeStamp is read.
        /// Example: set stamp 90 with approval 100 is approved; set stamp 100 is approved only if
        /// tagged.
        /// </summary>
        public bool IsApprovedDesignSet(IDesignSet designSet, long? timeStamp = null)
        {
            if (designSet == null)
                return false;

            var approvedGenDataTimeStamp = 0L;

            if (timeStamp.HasValue)
            {
                approvedGenDataTimeStamp = timeStamp.Value;
            }
            else
            {
                using (CurrentContext.AsQueryContext.ContainerReadLock(ParametricContext.Container.ContainerReference))
                {
                    approvedGenDataTimeStamp = (long)CurrentContext.AsQueryContext.Project.GetProperty(ParametricContext.GetDataReference(), "ApprovedGeneratedDataTimeStamp");
                }
            }

            if (designSet.DesignGroupType != enumDesignGroupType.enumDGT_Previous && !designSet.OutputValuesEditable && designSet.TimeStamp < approvedGenDataTimeStamp)
            {
                return true;
            }
            if (designSet.HasTag("Approved"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the model's own time stamp is older than the approval time stamp, or when any
        /// of its design sets passes IsApprovedDesignSet with that stamp.
        /// </summary>
        public bool HasDPsApproved(IQueryContext context)
        {
            var parametricContextRef = Addin.GetSourceEntity(context, Container.ContainerReference, "ParametricContext");
            var myParametricContext = context.Project.Bind<ParametricContextDataObject>(parametricContextRef);
            long timeStamp;
            using (context.ContainerReadLock(ParametricContext.Container.ContainerReference))
            {
                timeStamp = (long)context.Project.GetProperty(ParametricContext.GetDataReference(), "ApprovedGeneratedDataTimeStamp");
            }

            if (AdaptedObject.TimeStamp < timeStamp)
            {
                return true;
            } // Model has more recent data

            lock (Addin.Locker)
            {
                var parametricSet = myParametricContext.ParameterSet;
                var designSets = (IListCpp)myParametricContext.AdaptedObject.DesignSetManager.get_DesignSets(AdaptedObject, parametricSet, (int)enumDesignGroupType.enumDGT_All);
                foreach (IDesignSet designSet in designSets)
                {
                    if (IsApprovedDesignSet(designSet, timeStamp))
                    {
                        return true;
                    } // At least one DP of the ParametricContext is approved
                }
            }

            return false;
        }

        /// <summary>
        /// Pair every call with DisconnectFromDesignPointSolveSettingsChanges; otherwise the
        /// singleton's event keeps a reference to this object.
        /// </summary>
        protected void ConnectToDesignPointSolveSettingsChanges()
        {
            Singleton<DesignPointSolveSettingsHelper>.Instance.OnDesignPointSolveSettingsPropertyModified += ModelDataObjectOnDesignPointSolveSettingsPropertyModified;
        }

        protected void DisconnectFromDesignPointSolveSettingsChanges()
        {
            Singleton<DesignPointSolveSettingsHelper>.Instance.OnDesignPointSolveSettingsPropertyModified -= ModelDataObjectOnDesignPointSolveSettingsPropertyModified;
        }

        private void ModelDataObjectOnDesignPointSolveSettingsPropertyModified(object sender, EventArgs e)
        {
            UpdateStateWithRespectToDesignPointSettings();
        }

        protected internal void UpdateStateWithRespectToDesignPointSettings()
        {
            //  Nondimensional model may be updated using partial solving by default. Other model may be 
            //  updated using partial solving if corresponding DesignPointSolveSettings equals true
            //  We need to trace this conditions to State object but only for model in Dirty/DirtyNotSolved state
            if (NeedsCalculateDesignSetHelper)
            {                             
                if (State.State != ProjectSchematic.State.Unknown || Edited)
                {
                    // The reason follows whether partial update is enabled. A model in Unknown
                    // state with no edits is skipped.
                    bool isPartialUpdateEnabled = DesignPointSolveSettingsHelper.IsDesignPointPartialUpdateEnabled(CurrentContext.AsQueryContext);

                    State.CheckCannotRunReasons(CannotRunReasons.PartialUpdateNotSupported, isPartialUpdateEnabled);                    
                }              
            }           
        }

        #endregion RefreshState

        #region Reports

        /// <summary>
        /// Records one numbered update entry: context and model IDs, parent ID when resolved, type
        /// key, default or custom settings, the common applicable members, the state string,
        /// subclass members, then parameter counts. Properties are read once under a read lock and
        /// looked up by name, so each reported member must exist in that dictionary.
        /// </summary>
        internal virtual void AddUpdateData(IQueryContext context, DataAccumulator dataAccumulator)
        {
            string key = DataKeys.BuildDesignXplorerKey(
                "Update",
                dataAccumulator.NextUpdateCounter().ToString());

            dataAccumulator.AddData(DataKeys.BuildKey(key, "ParametricContextID"),
                dataAccumulator.GetContextID(ParametricContext), true);

            dataAccumulator.AddData(DataKeys.BuildKey(key, "ModelID"),
                dataAccumulator.GetModelID(this), true);

            if (null != Parent)
            {
                dataAccumulator.AddData(DataKeys.BuildKey(key, "ParentID"),
                    dataAccumulator.GetModelID(Parent), true);
            }

            dataAccumulator.AddData(DataKeys.BuildKey(key, "Type"),
                KeyTypeSpec(), true);

            dataAccumulator.AddData(DataKeys.BuildKey(key, "Settings"),
                HasDefaultSettings(context) ? "Default": "Custom", true);
            
            ReadOnlyDictionary<string, object> properties = null;
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                properties = context.Project.GetProperties(GetDataReference());
            }

            foreach (string name in GetApplicableMembers((TypeSpec)TypeSpec, GetDataReference(), null, context))
            {
                dataAccumulator.AddData(DataKeys.BuildKey(key, name),
                    properties[name], true);
            }

            dataAccumulator.AddData(DataKeys.BuildKey(key, "StateString"),
                properties["StateString"], true);

            foreach (string name in GetApplicableMembers((IDictionary<string, object>)properties))
            {
                dataAccumulator.AddData(DataKeys.BuildKey(key, name),
                    properties[name], true);
            }

            AddParameterSetData(context, dataAccumulator, key);
        }

        /// <summary>
        /// Child optimization or correlation models get an "RS" prefix, as in
        /// "RSOptimizationModel"; every other model reports its plain type string.
        /// </summary>
        internal string KeyTypeSpec()
        {
            if (HasParent)
            {
                if (TypeSpec.TypeString == "OptimizationModel" ||
                    TypeSpec.TypeString == "CorrelationModel")
                {
                    return "RS" + TypeSpec.TypeString;
                }
            }

            return TypeSpec.TypeString;
        }

        /// <summary>
        /// The enabled input count is always recorded. Other counts are recorded only when above
        /// zero, and distribution counts only when random variables are enabled. Example: three
        /// enabled continuous inputs, two Normal and one Uniform, record NormalDistributionCount 2
        /// and UniformDistributionCount 1.
        /// </summary>
        private void AddParameterSetData(IQueryContext context,
            DataAccumulator dataAccumulator, string updateKey)
        {
            dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "EnabledInputCount"),
                _dxContext.ParameterDataCache.EnabledInputCount, true);

            if (_dxContext.ParameterDataCache.DisabledInputCount > 0)
            {
                dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "DisabledInputCount"),
                    _dxContext.ParameterDataCache.DisabledInputCount, true);
            }

            if (_dxContext.ParameterDataCache.EnabledDesignVariableCount > 0)
            {
                dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "EnabledDesignVariableCount"),
                    _dxContext.ParameterDataCache.EnabledDesignVariableCount, true);

                if (_dxContext.ParameterDataCache.EnabledContinuousCount > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "EnabledContinuousCount"),
                        _dxContext.ParameterDataCache.EnabledContinuousCount, true);
                }

                if (_dxContext.ParameterDataCache.EnabledUsabilityCount > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "EnabledUsabilityCount"),
                        _dxContext.ParameterDataCache.EnabledUsabilityCount, true);
                }

                if (_dxContext.ParameterDataCache.EnabledDiscreteCount > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "EnabledDiscreteCount"),
                        _dxContext.ParameterDataCache.EnabledDiscreteCount, true);
                }
            }

            if (_dxContext.ParameterDataCache.EnabledOutputCount > 0)
            {
                dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "EnabledOutputCount"),
                    _dxContext.ParameterDataCache.EnabledOutputCount, true);
            }

            if (_dxContext.ParameterDataCache.EnabledDerivedOutputCount > 0)
            {
                dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "EnabledDerivedOutputCount"),
                    _dxContext.ParameterDataCache.EnabledDerivedOutputCount, true);
            }

            if (_dxContext.ParameterDataCache.EnabledDirectOutputCount > 0)
            {
                dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "EnabledDirectOutputCount"),
                    _dxContext.ParameterDataCache.EnabledDirectOutputCount, true);
            }

            if (_dxContext.ParameterDataCache.EnabledRandomVariableCount > 0)
            {
                dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "EnabledRandomVariableCount"),
                    _dxContext.ParameterDataCache.EnabledRandomVariableCount, true);

                var uniformDistributionType = 0;
                var triangularDistributionType = 0;
                var normalDistributionType = 0;
                var truncatedNormalDistributionType = 0;
                var lognormalDistributionType = 0;
                var exponentialDistributionType = 0;
                var betaDistributionType = 0;
                var weibullDistributionType = 0;

                using (context.ContainerReadLock(Container.ContainerReference))
                {
                    var inputs = Addin.GetInputsFromContainerNoLock(context, Container.ContainerReference);

                    foreach (var input in inputs)
                    {
                        var inputParameter = context.Project.Bind<InputParameterDataObject>(input);

                        // Only enabled continuous inputs are counted; distribution types without a
                        // case are not counted.
                        if (inputParameter != null && inputParameter.Enabled && inputParameter.Type == enumSimulationType.enumST_Continuous)
                        {
                            switch (inputParameter.DistributionType)
                            {
                                case enumDistributionType.enumDT_Uniform:
                                    ++uniformDistributionType;
                                    break;

                                case enumDistributionType.enumDT_Triangle:
                                    ++triangularDistributionType;
                                    break;

                                case enumDistributionType.enumDT_Normal:
                                    ++normalDistributionType;
                                    break;

                                case enumDistributionType.enumDT_TruncatedNormal:
                                    ++truncatedNormalDistributionType;
                                    break;

                                case enumDistributionType.enumDT_Lognormal:
                                    ++lognormalDistributionType;
                                    break;

                                case enumDistributionType.enumDT_Exponential:
                                    ++exponentialDistributionType;
                                    break;

                                case enumDistributionType.enumDT_Beta:
                                    ++betaDistributionType;
                                    break;

                                case enumDistributionType.enumDT_Weibull:
                                    ++weibullDistributionType;
                                    break;
                            }
                        }
                    }
                }

                if (uniformDistributionType > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "UniformDistributionCount"),
                        uniformDistributionType, true);
                }

                if (triangularDistributionType > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "TriangularDistributionCount"),
                        triangularDistributionType, true);
                }

                if (normalDistributionType > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "NormalDistributionCount"),
                        normalDistributionType, true);
                }

                if (truncatedNormalDistributionType > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "TruncatedNormalDistributionCount"),
                        truncatedNormalDistributionType, true);
                }

                if (lognormalDistributionType > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "LognormalDistributionCount"),
                        lognormalDistributionType, true);
                }

                if (exponentialDistributionType > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "ExponentialDistributionCount"),
                        exponentialDistributionType, true);
                }

                if (betaDistributionType > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "BetaDistributionCount"),
                        betaDistributionType, true);
                }

                if (weibullDistributionType > 0)
                {
                    dataAccumulator.AddData(DataKeys.BuildKey(updateKey, "WeibullDistributionCount"),
                        weibullDistributionType, true);
                }
            }
        }

        /// <summary>
        /// Delegates to the default-settings check of this object's data reference.
        /// </summary>
        protected virtual bool HasDefaultSettings(IQueryContext context)
        {
            var myself = GetDataReference();

            return myself.HasDefaultSettings(context);
        }

        #endregion Reports
    }
}
