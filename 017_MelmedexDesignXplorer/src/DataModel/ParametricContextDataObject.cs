/*
 * Keeps the record of pending parameter-set changes for one context and replays them onto every
 * linked meta-model. Change notices arrive through the unmanaged synchronizer callback and
 * framework events. They are merged per parameter immutable ID into ParameterSetChanged, and each
 * stored change marks the linked models as not synchronized. ProcessParameterSetChanges later
 * reads those flags, takes one rebuild path (full, derived-parameter or derived-expression), runs
 * non-parametric cleaning, then clears the record and resets model state. The
 * metamodel-ID-to-entity map ties the models together; it is saved as a prefixed dictionary and
 * rebuilt on load by walking the meta-model tree from its root.
 */
using Melmedex.Core.DataSpecs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melviren.ComponentSystem;
using Melviren.ComponentSystem.Interop;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The class is declared with private exposure, matching the private exposure of every spec
    /// field below; it adapts an IDXContext and takes framework events through
    /// IEventObserver.Receive.
    /// </summary>
    [DataEntity(EntityType,
         Exposure = Core.DataSpecs.ExposureLevel.Private)]
    public class ParametricContextDataObject :
        TypedAdapterDataObject<IDXContext>,
        IEventObserver
    {
        /// <summary>
        /// The three caches are built from the owning container in the constructor. Rebuilds
        /// suspend them, the finally blocks of the processing methods refresh them, and Dispose
        /// sets them to null, so any member that reads them after Dispose meets a null reference.
        /// </summary>
        public ParameterDataCache ParameterDataCache { get; private set; }
        public ParameterRelationshipDataCache ParameterRelationshipDataCache { get; private set; }
        public ParameterRefinementDataCache ParameterRefinementDataCache { get; private set; }

        /// <summary>
        /// Maps a meta-model ID to the persistent ID of its model data entity. AddModel,
        /// RemoveModel and CleanupMetaModel2DataEntityMap edit it, and every processing loop walks
        /// its values in insertion order. ResumeMetaModelsMap replaces it with a map filled
        /// depth-first from the root meta-model.
        /// </summary>
        OrderedDictionary<string, PersistentDataId> _mapDXMetaModel2DataEntity = new OrderedDictionary<string, PersistentDataId>();
        /// <summary>
        /// EntityType also serves as the entity type passed to Addin.GetSourceEntity when the
        /// processing methods look up this context's source entity from a model container.
        /// </summary>
        public const string EntityType = "ParametricContext";
        /// <summary>The name of its data in the cells' transfers and repository categories (its entity type).</summary>
        public const string DataType = EntityType;

        /// <summary>
        /// A read-only spec: DoPropertyLookup answers "ID" from AdaptedObject.ID instead of this
        /// field, and DoPropertyChange does not accept it.
        /// </summary>
        [Core.DataSpecs.Spec(Access = Core.DataSpecs.SpecAccess.Read,
             Exposure = Core.DataSpecs.ExposureLevel.Private)]
        public string ID;

        /// <summary>
        /// Not persisted. Lookups return AdaptedObject.ParameterSet, and the full rebuild assigns
        /// the same duplicated set both here and to the adapted object.
        /// </summary>
        [Core.DataSpecs.Spec(Access = Core.DataSpecs.SpecAccess.Read,
             Exposure = Core.DataSpecs.ExposureLevel.Private,
        IsPersistent = false
      )]
        public object ParameterSet;

        /// <summary>
        /// Pending changes keyed by parameter immutable ID, plus the key "All" for non-parametric
        /// design point changes. Each value is a flag combination, and RemoveChange drops entries
        /// that fall to None. The dictionary is persisted, so pending changes survive a save and
        /// reload.
        /// </summary>
        [Core.DataSpecs.Spec(Access = Core.DataSpecs.SpecAccess.Read,
             Exposure = Core.DataSpecs.ExposureLevel.Private,
             IsPersistent = true
       )]
        public Dictionary<string, enumParameterSetChangeTypes> ParameterSetChanged = new Dictionary<string, enumParameterSetChangeTypes>();

        /// <summary>
        /// Counts map entries as they stand, so an entry whose model entity has gone still counts
        /// until CleanupMetaModel2DataEntityMap runs.
        /// </summary>
        public int ModelsCount
        {
            get { return _mapDXMetaModel2DataEntity.Count; }
        }

        /// <summary>
        /// True as soon as one entry holds a value other than None; an empty dictionary, or one
        /// holding only None entries, gives false.
        /// </summary>
        public bool ParameterSetIsOutOfDate
        {
            get { return ParameterSetChanged.Any(kvp => kvp.Value != enumParameterSetChangeTypes.None); }
        }

        /// <summary>
        /// Reads through ParameterDataCache, which Dispose sets to null, so this property only
        /// works on an object that has not been disposed.
        /// </summary>
        public bool IsGoodnessOfFitAvailable
        {
            get
            {
                return ParameterDataCache.HasContinuous ||
                       ParameterDataCache.HasContinuousWithManufacturableValues ||
                       ParameterDataCache.HasRandomVariable;
            }
        }

        /// <summary>
        /// Saved as "DemoMode" and copied to MetaModelManager.UnitTestMode, both in the constructor
        /// and when a saved context is resumed.
        /// </summary>
        bool _isDemo;
        /// <summary>
        /// Set only at the end of Dispose's finally block, so a second Dispose returns at once.
        /// </summary>
        bool _isdisposed = false;

        /// <summary>
        /// Holds the timestamp taken from AdaptedObject.NextTimeStamp when non-parametric changes
        /// are approved as insignificant; 0 means no approval has been recorded.
        /// </summary>
        [Core.DataSpecs.Spec(Default = 0,
             Access = Core.DataSpecs.SpecAccess.Read,
             Exposure = Core.DataSpecs.ExposureLevel.Private,
             IsPersistent = true
       )]
        public long ApprovedGeneratedDataTimeStamp = 0;


        /// <summary>
        /// Runs in a fixed order: the caches start as null, demo mode goes to the context's
        /// meta-model manager when a context is given, events are subscribed, and then each cache
        /// is created from the container. A null dxcontext skips only the UnitTestMode step.
        /// </summary>
        public ParametricContextDataObject(IDXContext dxcontext, string name, DataObjectContainer container, bool demoMode)
            : base(dxcontext, name, container, false, true)
        {
            ParameterDataCache = null;
            ParameterRelationshipDataCache = null;
            ParameterRefinementDataCache = null;
            _isDemo = demoMode;
            if (dxcontext != null)
            {
                dxcontext.MetaModelManager.UnitTestMode = demoMode;
            }

            // Subscriptions come before the caches exist. A change arriving in between only
            // reaches CheckParameterSetChanges, which updates the record and model state and does
            // not use the caches.
            SubscribeParameterDataEvent();
            SetupParameterDataCache(container);
            SetupParameterRelationshipDataCache(container);
            SetupParameterRefinementDataCache(container);
        }

        /// <summary>
        /// Builds the object with no context and demo mode off. ProcessAugmentedPersistedData later
        /// passes a context to RestoreAdaptedObject.
        /// </summary>
        public ParametricContextDataObject(string name, DataObjectContainer container)
            : this(null, name, container, false)
        {
        }

        /// <summary>
        /// Resolves the four spec names here and returns true. Any other name falls through to the
        /// base lookup, whose result is returned unchanged.
        /// </summary>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            switch (propertyName)
            {
                case "ID":
                    // The value comes from the adapted context rather than the ID field, so the
                    // field's own value is never returned here.
                    propertyValue = AdaptedObject.ID;
                    break;
                case "ParameterSet":
                    propertyValue = AdaptedObject.ParameterSet;  // Access on native IParameterSet via MetaModel
                    break;
                case "ParameterSetChanged":
                    propertyValue = ParameterSetChanged;
                    break;
                case "ApprovedGeneratedDataTimeStamp":
                    propertyValue = ApprovedGeneratedDataTimeStamp;
                    break;
                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
            return true;
        }

        /// <summary>
        /// Only ParameterSetChanged and ApprovedGeneratedDataTimeStamp can be written here. The
        /// value must already have the exact type: the Int64 cast unboxes, so a boxed int throws
        /// InvalidCastException.
        /// </summary>
        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            switch (propertyName)
            {
                case "ParameterSetChanged":
                    ParameterSetChanged = (Dictionary<string, enumParameterSetChangeTypes>)propertyValue;
                    return true;
                case "ApprovedGeneratedDataTimeStamp":
                    ApprovedGeneratedDataTimeStamp = (Int64)propertyValue;
                    return true;
                default:
                    return base.DoPropertyChange(propertyName, propertyValue);
            }
        }

        /// <summary>
        /// The number returned is compared with PersistedVersion while loading, to decide whether
        /// the design set cache must be cleared.
        /// </summary>
        public override int Version
        {
            get
            {
                // Version 1: added info about whether or not generated data was approved
                // or the parametric change result was discarded as insignificant
                //
                // Version 2: fix incorrect ParametricContextDataObject Version number (before first customer release).
                return 2;
            }
        }

        /// <summary>
        /// Writes the context ID, the demo flag, the current top timestamp and the meta-model map,
        /// then lets the base class add its own pairs; ProcessAugmentedPersistedData reads back the
        /// same keys. Add throws if a key is already present, so this must run only once per
        /// dictionary.
        /// </summary>
        public override void AugmentPersistedData(
            IDictionary<string, object> dataPairs,
            IProtectedContext context
            )
        {
            dataPairs.Add("DXContextID", AdaptedObject.ID);
            dataPairs.Add("DemoMode", _isDemo);
            dataPairs.Add("TimeStamp", AdaptedObject.TopTimeStamp());  // This is only one who will save the TimeStamp counter in the AdaptedObject

            // The map is cleaned first, so stale model entries are not saved.
            SaveMetaModelsMap(dataPairs, context);

            base.AugmentPersistedData(
                dataPairs,
                context
                );
        }

        /// <summary>
        /// Relinks the entity to a live context. When the saved context ID resolves in the session
        /// manager, the meta-model map, adapted object, timestamp counter and demo mode are
        /// restored from the pairs. With no saved ID, a new DXContext with a fresh counter is
        /// attached instead. Base processing follows, then the version check, then recording of a
        /// failed load.
        /// </summary>
        public override void ProcessAugmentedPersistedData(
            Utilities.Collections.ReadOnlyDictionary<string,
            object> dataPairs,
            IProtectedContext context
            )
        {
            object value;

            //
            // Iregardless if we use an existing ParametricContext for creation (i.e. Async DesignPoint Update) or
            // we create a new one (i.e. DXDocument.Load), the process will be exactly the same (as both processes
            // will pass by ResumeFromPersistedData) the difference between the 2 processes is the DXContextId:
            // - In the case of an Async DP Update, the DXContext object must be preserved and the current dxcontext will
            //      assume its role
            // - In the case of DXDocument.Load, a new DXContext object will be created
            //
            if (dataPairs.TryGetValue("DXContextID", out value))
            {
                // The cast throws if the stored value is not a string.
                string dxcid = (string)value;
                IDXContext dxContext = Addin.SessionManager.Item(dxcid);
                // When the ID is unknown nothing is restored: no map, no adapted object and no
                // timestamp helper. The method still goes on to base processing.
                if (dxContext == null)  // This is a precaution, it shouldn't happen, but just in case we will process it gracefully
                {
                    //The DXContext object that this data was saved with was removed when no longer needed
                }
                else
                {
                    // The map is resumed before the adapted object is restored, because
                    // ResumeMetaModelsMap finds meta-models through Addin.GetObject by ID, not
                    // through the context. It indexes "MetaModelsMap" directly, so that key must
                    // be present whenever "DXContextID" is.
                    ResumeMetaModelsMap(dataPairs);
                    RestoreAdaptedObject(dxContext);

                    TimeStampProviderHelper atsph;
                    // With a saved counter, the helper is seeded with the stored top timestamp;
                    // without one it is built with its defaults.
                    if (dataPairs.TryGetValue("TimeStamp", out value))
                    {
                        atsph = new TimeStampProviderHelper((Int64)value);
                    }
                    else
                    {
                        atsph = new TimeStampProviderHelper();
                    }
                    dxContext.TimeStampProviderHelper = atsph;

                    // "DemoMode" is indexed directly, so pairs that hold a context ID but no demo
                    // flag throw KeyNotFoundException.
                    _isDemo = (bool)dataPairs["DemoMode"];
                    dxContext.MetaModelManager.UnitTestMode = _isDemo;
                }
            }
            else
            {
                // This else branch is only needed because v18.1 was saved with a bad version
                IDXContext dxContext = new DXContext();
                // This path restores no meta-model map and keeps the current _isDemo value.
                RestoreAdaptedObject(dxContext);

                TimeStampProviderHelper atsph;
                atsph = new TimeStampProviderHelper();
                dxContext.TimeStampProviderHelper = atsph;
            }

            // The version check below reads ParameterSetChanged and PersistedVersion only after
            // base processing has run.
            base.ProcessAugmentedPersistedData(
                dataPairs,
                context
                );

            // Example: data saved at version 1 with an entry holding UnitChanged clears the design
            // set cache. Data at version 2, or data whose entries hold only ParametersAdded,
            // leaves the cache alone.
            if (PersistedVersion < 2 && ParameterSetChanged.Any(
                    kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.UnitChanged) ||
                    kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedInputExpressionChanged) ||
                    kvp.Value.HasFlag(enumParameterSetChangeTypes.NonParametricChange)
                ))
            {
                // v18.1 had a bug in ParametricContextDataObject versioning, that caused
                // these data changes to not clear the cache from outputs so stale results
                // were displayed. Clear cache if we detect one of these data changes
                Addin.SessionManager.ClearDesignSetCache();
            }
            // If the ParametricContext entity failed to load, add it to the ModelContainer entities that won't be saved when closed
            if (!IsLoaded)
            {
                // This path assumes the owner is a ModelContainer; the as-cast yields null for any
                // other container type.
                ModelContainer theContainer = (Container as ModelContainer);
                theContainer.RecordEntityFailingToLoad(GetDataReference());
            }
        }

        /// <summary>
        /// Ignores every event while UpdateMonitor reports active updates. A parameter rename
        /// forces a full results update of every linked model. A
        /// "DesignPointsOutdatedNonParametrically" design point event merges NonParametricChange
        /// into the "All" entry, unless the event concerns only the active design point.
        /// </summary>
        public void Receive(IEvent eventInfo)
        {
            if (Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
            {
                return;
            }

            DXParameterNameChangedEvent parameterNameChanged = eventInfo as DXParameterNameChangedEvent;
            if (parameterNameChanged != null)
            {
                IFullContext context = parameterNameChanged.Context;

                foreach (var pair in _mapDXMetaModel2DataEntity.Values)
                {
                    // Models are visited in map order; each is reached through its evaluation
                    // container, and all its results are forced to update.
                    DataReference theModelReference = context.Project.GetPersistedDataReference(pair);
                    EvaluationContainer eCont = Addin.GetEvaluationContainerObject(context, theModelReference);
                    eCont.ForceUpdateAllResults(context, null, true);
                }
            }
            else if (eventInfo is StandardEvent &&
                    eventInfo.Source == "ParameterContainer" &&
                    eventInfo.Topic == "DesignPoint" &&
                    eventInfo.Name == "DesignPointsOutdatedNonParametrically")
            {
                // The event must carry a boolean "ActiveDesignPointOnly"; unboxing a null or
                // non-bool value throws.
                var activeDesignPointOnly = (bool)eventInfo.GetData("ActiveDesignPointOnly");
                if (!activeDesignPointOnly)
                {
                    enumParameterSetChangeTypes change;
                    // TryGetValue leaves change as None when "All" is absent, so the OR yields
                    // just NonParametricChange. When an "All" entry exists, the flag is added to
                    // what is already there.
                    ParameterSetChanged.TryGetValue("All", out change);
                    change |= enumParameterSetChangeTypes.NonParametricChange;
                    // Going through CheckParameterSetChanges means an unchanged value is neither
                    // stored nor signalled again.
                    CheckParameterSetChanges("All", change);
                    Utilities.TraceWriter.WriteLine("DXParametricContext ========== Non Parametric Change detected");
                }
            }
        }

        /// <summary>
        /// Guarded by _isdisposed. The try block only removes the context from the session manager,
        /// and its early return during active updates still runs the finally block. So the caches,
        /// event subscriptions, synchronizer handler and map are released on every path, and
        /// base.Dispose is always called.
        /// </summary>
        public override void Dispose()
        {
            if(_isdisposed)
            {
                return;
            }
            try
            {
                // Remove from the SessionMgr if requested from the parent ParametricContextContainer
                if (Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
                {
                    return;
                }
                // Remove ParametricContext from the SessionMgr only if loaded, otherwise nothing to do with it because it was never added into the SessionMgr
                if (IsLoaded)
                {
                    Addin.SessionManager.Remove(AdaptedObject.ID);
                }
            }
            catch (Exception ex)
            {
                // An exception from the removal is traced and swallowed, and cleanup continues in
                // finally. The message uses the public ID field, not AdaptedObject.ID.
                TraceWriter.WriteLine("Exception catched when trying to remove context " + ID + " from the SessionMgr : " + ex.ToString());
            }
            finally
            {
                if (ParameterDataCache != null)
                {
                    ParameterDataCache.Dispose();
                    ParameterDataCache = null;
                }

                if (ParameterRelationshipDataCache != null)
                {
                    ParameterRelationshipDataCache.Dispose();
                    ParameterRelationshipDataCache = null;
                }

                if (ParameterRefinementDataCache != null)
                {
                    ParameterRefinementDataCache.Dispose();
                    ParameterRefinementDataCache = null;
                }

                // Checked first, so Unsubscribe is called only for an observer that is currently
                // subscribed.
                if (EventManager.FrameworkInstance.IsObserverSubscribed(this))
                {
                    EventManager.FrameworkInstance.Unsubscribe(this);
                }

                // Removing a delegate that was never added leaves the event unchanged, so this
                // line does not depend on the subscription having happened.
                Singleton<UnmanagedParameterSynchronizer>.Instance.OnParameterSetChanged -= UnmanagedParameterSynchronizer_OnParameterSetChanged;

                _mapDXMetaModel2DataEntity.Clear();
                base.Dispose();
                // Set last, so an exception from base.Dispose leaves the flag false.
                _isdisposed = true;
            }
        }

        /// <summary>
        /// Registers a model under its ID and sets the model's ParametricContext back to this
        /// object. A duplicate ID is traced and ignored, leaving both the existing entry and the
        /// model's back-reference as they were.
        /// </summary>
        public void AddModel(ModelDataObject mm, PersistentDataId pId)
        {
            if (_mapDXMetaModel2DataEntity.ContainsKey(mm.ID))
            {
                TraceWriter.WriteLine("Model with ID " + mm.ID + " has already been inserted into " + GetDataReference());
                return;
            }
            _mapDXMetaModel2DataEntity.Add(mm.ID, pId);
            mm.ParametricContext = this;
        }

        /// <summary>
        /// Dictionary.Remove returns false when the ID is absent; that case is only traced.
        /// </summary>
        public void RemoveModel(string metamodelID)
        {
            if (_mapDXMetaModel2DataEntity.Remove(metamodelID)) return;
            TraceWriter.WriteLine("Model with ID " + metamodelID + " is not in " + GetDataReference());
        }

        /// <summary>
        /// For an unknown ID, traces and returns null. The child-model rebuild passes this result
        /// straight to GetPersistedDataReference.
        /// </summary>
        public PersistentDataId GetModel(string metamodelID)
        {
            PersistentDataId pId;
            if( _mapDXMetaModel2DataEntity.TryGetValue(metamodelID, out pId)) return pId;
            TraceWriter.WriteLine("Model with ID " + metamodelID + " can't be retrieved from " + GetDataReference());
            return null;
        }

        /// <summary>
        /// Returns a lazy sequence: each enumeration resolves the references again, and no cleanup
        /// of dead entries is done first.
        /// </summary>
        public IEnumerable<DataReference> GetModels(IProtectedContext context)
        {
            return _mapDXMetaModel2DataEntity.Values.Select(pid => context.Project.GetPersistedDataReference(pid));
        }

        /// <summary>
        /// True when at least one linked model has the type "SixSigmaModel"; an empty map gives
        /// false.
        /// </summary>
        public bool IsSixSigmaContext(IProtectedContext context)
        {
            return GetModels(context).Any(model => model.Type == "SixSigmaModel");
        }

        /// <summary>
        /// Processes all the changes in the parameter set
        /// 1. Gets all the metamodels and their corresponding tables (because tables may also change)
        /// 2. Resets the containers (each container has a set of input and output parameters, which need
        ///    to be rebuilt
        /// 3. Removes and refreshes all the metamodels
        /// Currently, the processing of parameters is done here, which is done by iterating through 
        /// the metamodels and the parameter sets
        /// </summary>
        /// <param name="context">The instance of IExecutionContext</param>
        public void ProcessParameterSetChanges(IFullContext context)
        {
            // Stale entries are dropped first, so the later loops only meet models whose
            // references were alive at this point.
            CleanupMetaModel2DataEntityMap(context);

            // Error-message updates are applied and then removed from the record before the other
            // checks. Entries that held only ErrorMessageChanged disappear and cannot trigger the
            // rebuild branches.
            if (ParameterSetChanged.Any(kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.ErrorMessageChanged)))
            {
                ProcessErrorMessageChanged();

                RemoveChange(enumParameterSetChangeTypes.ErrorMessageChanged);

                ParameterDataCache.RefreshCache(context, "Process parameter set changes for ErrorMessage changed.");
            }
            
            // The || short-circuits. UnitChanged compares units with the project parameters and
            // can add DerivedParameterRedefined entries; it runs only when no entry already
            // carries UnitChanged.
            bool unitChanged = ParameterSetChanged.Any(kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.UnitChanged)) ||
                            UnitChanged(context);

            // In this case process ErrorMessageChange too
            if (ParameterDataCache.HasParameterWithErrorMessage)
            {
                // When some parameter shows an error message, non-parametric changes are processed
                // and removed here, so the later non-parametric step finds nothing left to do.
                if (ParameterSetChanged.Any(kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.NonParametricChange)))
                {
                    ProcessNonParametricChange(context);

                    RemoveChange(enumParameterSetChangeTypes.NonParametricChange);
                }
            }

            // The branches are exclusive and checked from heaviest to lightest. A non-derived
            // addition, a deletion, a derived input expression change, a redefinition, a usage
            // change or a unit change forces the full rebuild. Only otherwise do derived
            // additions, deletions or redefinitions take the derived path, and a bare derived
            // expression change gets its own path last. Example: an entry holding
            // ParametersAdded|DerivedParametersAdded fails the first clause and goes the derived
            // path.
            if (ParameterSetChanged.Any(kvp => (
                kvp.Value.HasFlag(enumParameterSetChangeTypes.ParametersAdded) && (!kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParametersAdded))) ||
                kvp.Value.HasFlag(enumParameterSetChangeTypes.ParametersDeleted) ||
                kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedInputExpressionChanged) ||
                kvp.Value.HasFlag(enumParameterSetChangeTypes.ParameterRedefined) ||
                kvp.Value.HasFlag(enumParameterSetChangeTypes.UsageChanged)) || unitChanged)
            {
                ProcessParameterAdditionDeletionOrUnitChanged(context);
            }
            else if (ParameterSetChanged.Any(kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParametersAdded) ||
                                                    kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParametersDeleted) ||
                                                    kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParameterRedefined)
                                                    ))
            {
                ProcessDerivedParameterAddedOrDeleted(context);
            }
            else if (ParameterSetChanged.Any(kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedExpressionChanged)))
            {
                ProcessDerivedExpressionChanged(context);
            }

            // Handles non-parametric changes still recorded after the optional earlier step.
            if (ParameterSetChanged.Any(kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.NonParametricChange)))
            {
                ProcessNonParametricChange(context);
            }

            // Every entry is dropped, including ones no branch handled, so the record is empty
            // afterwards.
            ParameterSetChanged.Clear();

            // Change unset Model Data State
            IEnumerable<ModelDataObject> modelsReference = _mapDXMetaModel2DataEntity.Values
                                                                                    .Select(pid => context.Project.GetPersistedDataReference(pid))
                                                                                    .Select(model => context.Project.TryBind<ModelDataObject>(model));
            // Models that fail to bind are skipped. Only the not-synchronized flag is unset; the
            // state signal sent by UpdateParameterSetSynchronizationState is not sent here.
            foreach (ModelDataObject modelObject in modelsReference.Where(modelObj => modelObj != null))
            {
                modelObject.State.Unset(ModelStateDetails.IsNotSynchronizedWithParameterSet);
            }
        }

        /// <summary>
        /// Removes the non-parametric flag first, then records a new approval timestamp through the
        /// project under the container write lock. It then clears the generated-data warning on
        /// each bound model and re-evaluates the synchronized flag, which stays set if other
        /// changes remain.
        /// </summary>
        public void ApproveNonParametricChangesAsInsignificant(IFullContext context)
        {
            RemoveChange(enumParameterSetChangeTypes.NonParametricChange);
            long theTimeStamp;
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                theTimeStamp = AdaptedObject.NextTimeStamp();
                // The timestamp is taken and stored inside the same write lock, so no other writer
                // can interleave between the two steps.
                context.Project.SetProperty(GetDataReference(), "ApprovedGeneratedDataTimeStamp", theTimeStamp);
            }
            // Mark all the models as no longer in warning state
            foreach (PersistentDataId dataId in _mapDXMetaModel2DataEntity.Values)
            {
                DataReference modelReference = context.Project.GetPersistedDataReference(dataId);
                ModelDataObject modelObject = context.Project.TryBind<ModelDataObject>(modelReference);
                if (modelObject != null)
                {
                    modelObject.State.CheckWarningReasons(WarningReasons.GeneratedDataApproved);
                }
            }

            UpdateParameterSetSynchronizationState(context);
        }

        /// <summary>
        /// Clears the given bits from every entry that holds all of them, then drops entries left
        /// at None. Example: NonParametricChange|ParametersDeleted becomes ParametersDeleted, while
        /// an entry holding only NonParametricChange becomes None and is removed. The XOR only
        /// flips bits known to be set, since only entries containing the whole mask are touched.
        /// </summary>
        private void RemoveChange(enumParameterSetChangeTypes change)
        {
            // Keys are gathered into a list first because the dictionary cannot be modified while
            // it is being enumerated.
            List<string> keyOfdsToRemove = ParameterSetChanged.Where(pair => (pair.Value & change) == change)
                                                 .Select(pair => pair.Key)
                                                 .ToList();
            foreach (string key in keyOfdsToRemove)
            {
                ParameterSetChanged[key] = ParameterSetChanged[key] ^ change;
            }

            {
                List<string> emptyKeys = ParameterSetChanged.Where(pair => pair.Value == enumParameterSetChangeTypes.None)
                                                             .Select(pair => pair.Key)
                                                             .ToList();
                foreach (string key in emptyKeys)
                {
                    ParameterSetChanged.Remove(key);
                }
            }
        }

        /// <summary>
        /// Hooks the unmanaged synchronizer callback, the "DesignPoint" topic and a
        /// parameter-name-changed filter; the two framework subscriptions are delivered to Receive.
        /// Dispose removes all three.
        /// </summary>
        private void SubscribeParameterDataEvent()
        {
            Singleton<UnmanagedParameterSynchronizer>.Instance.OnParameterSetChanged += UnmanagedParameterSynchronizer_OnParameterSetChanged;
            EventManager.FrameworkInstance.SubscribeTopic(this, "DesignPoint");
            EventManager.FrameworkInstance.Subscribe(this, new DXParameterNameChangedEventFilter());
        }

        /// <summary>
        /// Merges a new change for one parameter with what is already pending before storing it.
        /// Special pairs replace the value: an addition after a deletion becomes
        /// ParameterRedefined, and a usage change on a pending addition plus derived deletion
        /// becomes DerivedParameterRedefined. A usage change on a pending derived addition is
        /// dropped, and other changes are ORed in. The four checks that follow cancel contradictory
        /// pairs.
        /// </summary>
        private void UnmanagedParameterSynchronizer_OnParameterSetChanged(string immutableId, enumParameterSetChangeTypes changeType)
        {
            enumParameterSetChangeTypes newChange;
            if (ParameterSetChanged.TryGetValue(immutableId, out newChange))
            {
                if (changeType == enumParameterSetChangeTypes.UsageChanged  &&
                    newChange.HasFlag(enumParameterSetChangeTypes.DerivedParametersAdded))
                {
                    // The pending flags are kept and UsageChanged is kept out of them, so a usage
                    // change on a newly added derived parameter adds nothing.
                    newChange = newChange & ~enumParameterSetChangeTypes.UsageChanged;
                }
                else if(changeType == enumParameterSetChangeTypes.ParametersAdded &&
                        newChange.HasFlag(enumParameterSetChangeTypes.ParametersDeleted))
                {
                    // Replaces the whole value, discarding any other flags pending for this
                    // parameter.
                    newChange = enumParameterSetChangeTypes.ParameterRedefined;
                }
                else if(changeType == enumParameterSetChangeTypes.UsageChanged &&
                        newChange.HasFlag(enumParameterSetChangeTypes.ParametersAdded) &&
                        newChange.HasFlag(enumParameterSetChangeTypes.DerivedParametersDeleted))
                {
                    newChange = enumParameterSetChangeTypes.DerivedParameterRedefined;
                }
                else
                {
                    newChange |= changeType;
                }
            }
            else
            {
                newChange = changeType;
            }
            // Example: a pending DerivedParametersAdded followed by DerivedParametersDeleted ORs
            // into both flags, which cancel here and leave None unless other flags remain.
            if (newChange.HasFlag(enumParameterSetChangeTypes.DerivedParametersAdded) &&
                newChange.HasFlag(enumParameterSetChangeTypes.DerivedParametersDeleted)
                )
            {
                newChange &= ~enumParameterSetChangeTypes.DerivedParametersAdded;
                newChange &= ~enumParameterSetChangeTypes.DerivedParametersDeleted;
            }
            // Example: a pending ParametersAdded followed by ParametersDeleted ORs into
            // Added|Deleted, and both are cleared here, leaving None. CheckParameterSetChanges
            // then stores None for the key and re-evaluates model state without signalling a
            // change.
            if (newChange.HasFlag(enumParameterSetChangeTypes.ParametersAdded) &&
                newChange.HasFlag(enumParameterSetChangeTypes.ParametersDeleted)
                )
            {
                newChange &= ~enumParameterSetChangeTypes.ParametersAdded;
                newChange &= ~enumParameterSetChangeTypes.ParametersDeleted;
            }
            // Deletion wins over redefinition: ParameterRedefined|ParametersDeleted keeps only
            // ParametersDeleted, and the derived check below does the same for derived parameters.
            if (newChange.HasFlag(enumParameterSetChangeTypes.ParameterRedefined) &&
                newChange.HasFlag(enumParameterSetChangeTypes.ParametersDeleted)
                )
            {
                newChange &= ~enumParameterSetChangeTypes.ParameterRedefined;
            }
            if (newChange.HasFlag(enumParameterSetChangeTypes.DerivedParameterRedefined) &&
                newChange.HasFlag(enumParameterSetChangeTypes.DerivedParametersDeleted)
                )
            {
                newChange &= ~enumParameterSetChangeTypes.DerivedParameterRedefined;
            }
            CheckParameterSetChanges(immutableId, newChange);
        }

        /// <summary>
        /// Returns true as soon as a non-derived output parameter's unit or quantity no longer
        /// matches its project parameter. Derived parameters that changed are collected instead. If
        /// the scan ends without a true, they are recorded as DerivedParameterRedefined, so the
        /// caller's later checks send them down the derived path. Entries flagged as deleted are
        /// not checked.
        /// </summary>
        private bool UnitChanged(IQueryContext context)
        {
            CleanupMetaModel2DataEntityMap(context);
            List<string> derivedUnitChanged = new List<string>();

            // The read lock covers only the scan; ParameterSetChanged is modified after the lock
            // is released. Returning true inside the using block still disposes the lock.
            IDisposable readLock = context.ContainerReadLock(Container.ContainerReference);
            using (readLock)
            {
                foreach (KeyValuePair<string, enumParameterSetChangeTypes> pair in ParameterSetChanged.Where(
                    kvp => !kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParametersDeleted) &&
                        !kvp.Value.HasFlag(enumParameterSetChangeTypes.ParametersDeleted) &&
                        (kvp.Value.HasFlag(enumParameterSetChangeTypes.UnitChanged) ||
                        kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedExpressionChanged))))
                {
                    try
                    {
                        // Only output parameter entities are looked up. A key with no such entity
                        // raises DataEntityNotFoundException, which the catch below turns into a
                        // skip.
                        OutputParameterDataObject outputParameter = Container.GetDataObject<OutputParameterDataObject>(pair.Key);
                        bool isDerived = (outputParameter != null) && outputParameter.IsDerived;
                        if (UnitParameterChanged(context, outputParameter))
                        {
                            if (isDerived)
                            {
                                derivedUnitChanged.Add(pair.Key);
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                    catch (DataEntityNotFoundException)
                    {
                        continue;
                    }
                }
            }

            // Existing entries that already hold a redefinition or deletion are left alone. Other
            // existing entries gain DerivedParameterRedefined, and absent keys are added with that
            // flag alone.
            foreach (string key in derivedUnitChanged)
            {
                enumParameterSetChangeTypes existingChange;
                if (ParameterSetChanged.TryGetValue(key, out existingChange))
                {
                    if (!existingChange.HasFlag(enumParameterSetChangeTypes.ParameterRedefined) &&
                        !existingChange.HasFlag(enumParameterSetChangeTypes.ParametersDeleted) &&
                        !existingChange.HasFlag(enumParameterSetChangeTypes.DerivedParametersDeleted))
                    {
                        existingChange |= enumParameterSetChangeTypes.DerivedParameterRedefined;
                        ParameterSetChanged[key] = existingChange;
                    }
                }
                else
                {
                    ParameterSetChanged[key] = enumParameterSetChangeTypes.DerivedParameterRedefined;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether a parameter's stored quantity name and units still match its project
        /// parameter, and returns true when no project parameter is found. Null and empty names
        /// count as equal, so the result is false only when both the quantity names and the units
        /// match. Example: both quantity names empty, DataUnits "mm" and current unit "m" gives
        /// true.
        /// </summary>
        private static bool UnitParameterChanged(IQueryContext context, DXParameterDataObject dxparam)
        {
            IParameterItf iParameterItf = dxparam.AdaptedObject;

            DataReference projectParamReference = Addin.GetProjectParameterFromIParameterItf(context, iParameterItf);
            if (projectParamReference == null)
            {
                return true;
            }

            // First, we check unit vs propertyqty definition
            string originalUnits = dxparam.DataUnits;
            string quantityName = dxparam.QuantityName;

            IDisposable readLock = context.ContainerReadLock(projectParamReference.Container);
            using (readLock)
            {
                // The value is turned into an invariant-culture string and parsed as a Quantity.
                // If parsing fails, currentUnits stays empty and matches only empty original
                // units.
                object obj = context.Project.GetProperty(projectParamReference, "Value");
                string currentUnits = string.Empty;
                Quantity quantity;
                if (Quantity.TryParse(Convert.ToString(obj, System.Globalization.CultureInfo.InvariantCulture), out quantity) && quantity != null)
                {
                    currentUnits = quantity.Unit;
                }

                // The cast throws if the property holds a non-string value.
                string propertyQuatity = (string)context.Project.GetProperty(projectParamReference, "ValueQuantityName");
                if (string.IsNullOrEmpty(quantityName) && string.IsNullOrEmpty(propertyQuatity) ||
                    quantityName == propertyQuatity)
                {
                    if (string.IsNullOrEmpty(originalUnits) && string.IsNullOrEmpty(currentUnits) ||
                        originalUnits == currentUnits)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Removes entries whose persisted ID cannot be resolved, resolves to null, or resolves to
        /// a reference that is no longer alive; any exception during resolution counts as a dead
        /// entry. Removal happens in a second pass so the map is not changed during enumeration.
        /// </summary>
        private void CleanupMetaModel2DataEntityMap(IExecutionContext context)
        {
            List<string> idToCleanup = new List<string>();
            foreach (KeyValuePair<string, PersistentDataId> pair in _mapDXMetaModel2DataEntity)
            {
                DataReference dataReference;
                try
                {
                    dataReference = context.Project.GetPersistedDataReference(pair.Value);
                }
                catch
                {
                    idToCleanup.Add(pair.Key);
                    continue;
                }
                if (dataReference == null || !dataReference.IsAlive)
                {
                    idToCleanup.Add(pair.Key);
                }
            }

            foreach (string cleanupID in idToCleanup)
            {
                _mapDXMetaModel2DataEntity.Remove(cleanupID);
            }
        }

        /// <summary>
        /// Each Setup method only assigns a new cache to its property; a previous instance, if any,
        /// is not disposed here.
        /// </summary>
        private void SetupParameterDataCache(DataObjectContainer container)
        {
            ParameterDataCache = new ParameterDataCache(container);
        }

        private void SetupParameterRelationshipDataCache(DataObjectContainer container)
        {
            ParameterRelationshipDataCache = new ParameterRelationshipDataCache(container);
        }

        private void SetupParameterRefinementDataCache(DataObjectContainer container)
        {
            ParameterRefinementDataCache = new ParameterRefinementDataCache(container);
        }

        /// <summary>
        /// Stores a change and refreshes model state. Nothing happens when the key is absent and
        /// the change is None, or when the stored value already equals the change. An absent key
        /// reads as None, so a new non-None change always gets through. A non-None change is
        /// signalled as a property change under the container write lock; a None change is stored
        /// without a signal.
        /// </summary>
        private void CheckParameterSetChanges(string immutableId, enumParameterSetChangeTypes change)
        {
            enumParameterSetChangeTypes existingChange;

            if(!ParameterSetChanged.TryGetValue(immutableId, out existingChange)
                && change == enumParameterSetChangeTypes.None
                || existingChange == change)
                {
                    return; //existing change is the same as the new change, nothing new
                }

            ParameterSetChanged[immutableId] = change;
            // Uses the write context of the current call for both the lock and the state update.
            IFullContext context = CurrentContext.AsWriteContext;

            if (change != enumParameterSetChangeTypes.None)
            {
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    SignalPropertyChanges("ParameterSetChanged");
                }
            }

            UpdateParameterSetSynchronizationState(context);
        }

        /// <summary>
        /// Sets or clears the not-synchronized state of every bound model, depending on whether any
        /// entry is non-None, and signals each model's state change. Models that fail to bind are
        /// skipped.
        /// </summary>
        void UpdateParameterSetSynchronizationState(IFullContext context)
        {
            bool parameterSetChanged = ParameterSetChanged.Any(kvp => kvp.Value != enumParameterSetChangeTypes.None);
            IEnumerable<ModelDataObject> pairs = _mapDXMetaModel2DataEntity.Values
                                                                .Select(pid => context.Project.GetPersistedDataReference(pid))
                                                                .Select(model => context.Project.TryBind<ModelDataObject>(model));

            foreach (ModelDataObject modelData in pairs.Where(modelObj => modelObj != null))
            {
                modelData.State.Set(ModelStateDetails.IsNotSynchronizedWithParameterSet, parameterSetChanged);;
                modelData.SignalPropertyChangesForState(context);
            }
        }

        /// <summary>
        /// Process parameter addition deletion or unit changed.
        /// </summary>
        /// <param name="context">The context.</param>
        private void ProcessParameterAdditionDeletionOrUnitChanged(
            IFullContext context
        )
        {   
            // Rebuilds every linked model against a fresh copy of the managed parameter set in
            // stages. First the discrete level synchronizers stop; then each model loses its
            // design points, cached results and parameter entities. The new set is built, pushed
            // to each model and used to recreate the parameter entities, and the synchronizers
            // restart. Caches and UI sync stay suspended throughout and are always resumed in
            // finally; a failure is traced and rethrown, and results are updated only after a pass
            // that succeeds.
            try
            {
                //In case ParameterDataObject suspended events while updating the cache
                //We need to unsuspend it
                context.EventManager.PublishAndWait(new DXForceToSuspendUISyncEvent("ParameterAdditionDeletionOrUnitChanged", "Start"));
                // Set before any model is touched; the finally block refreshes each cache before
                // clearing its flag.
                ParameterDataCache.IsSuspended = true;
                ParameterRelationshipDataCache.IsSuspended = true;
                ParameterRefinementDataCache.IsSuspended = true;

                // Computed once, before any chart features are deleted, so every model in this
                // pass gets the same answer.
                bool isSixSigmaContext = IsSixSigmaContext(context);

                // Synchronizers for all models are stopped before any model is changed, and they
                // are restarted only after every model is rebuilt.
                foreach (PersistentDataId theModelId in _mapDXMetaModel2DataEntity.Values)
                {
                    DataReference dataReference = context.Project.GetPersistedDataReference(theModelId);
                    if (dataReference != null && 
                        dataReference.Container != null)
                    {
                        ModelContainer container = context.Project.GetContainerObject(dataReference.Container, "DesignXplorer_MagicKey") as ModelContainer;
                        if (container != null)
                        {
                            container.StopDiscreteLevelSynchronizer();
                        }
                    }
                }
                foreach (PersistentDataId theModelId in _mapDXMetaModel2DataEntity.Values)
                {
                    DataReference theModelReference = context.Project.GetPersistedDataReference(theModelId);
                    if (theModelReference != null &&
                        theModelReference.Container != null)
                    {
                        ModelDataObject theModel = context.Project.Bind<ModelDataObject>(theModelReference);
                        theModel.RemoveAllDPs();  // Removes and clears the DP list of every model (DPs also recalculate the percentages of the DPs)
                        
                        // Clearup first the cached value as it is no longer valid (LimitsSetup uses cached values)
                        // Cell clean is undoable then the normal Clean command can be used, however, here we don't 
                        // need any redo/undo as Clean only delets calculated results
                        Melmedex.DesignXplorer.Commands.CleanCellCommand.InvokeAndWait(context, theModelReference.Container);

                        // hasParent decides two things below: only root models lose and regain six
                        // sigma charts, and only child models copy parameter entities from their
                        // parent's container.
                        bool hasParent = theModel.HasParent;

                        ModelContainer modelContainer;
                        using (context.ContainerReadLock(theModelReference.Container))
                        {
                            modelContainer = context.Project.GetContainerObject(theModelReference.Container, "DesignXplorer_MagicKey") as ModelContainer;
                        }  
                        if (modelContainer != null)
                        {
                            if (!hasParent)
                            {
                                if (isSixSigmaContext)
                                {
                                    DeleteChartCommand.InvokeAndWait(context,
                                                                          theModelReference,
                                                                          modelContainer.ChartFeatures);
                                }
                            }

                            // Parameter entities and discrete levels are removed for every model
                            // type. Extra cleanup depends on the type: response-surface models
                            // lose MinMaxSearch, and optimization models lose the criterion and
                            // custom properties tied to each deleted or redefined parameter.
                            using (context.ContainerWriteLock(theModelReference.Container))
                            {
                                modelContainer.DeleteAndDisposeDataObjectsByType("InputParameter");
                                modelContainer.DeleteAndDisposeDataObjectsByType("DiscreteLevel");
                                modelContainer.DeleteAndDisposeDataObjectsByType("OutputParameter");
                                if (theModelReference.Type == "ResponseSurfaceModel")
                                {
                                    modelContainer.DeleteAndDisposeDataObjectsByType("MinMaxSearch");
                                }
                                else if (theModelReference.Type == "OptimizationModel")
                                {
                                    foreach (KeyValuePair<string, enumParameterSetChangeTypes> kvp in ParameterSetChanged.Where(
                                        kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.ParametersDeleted) ||
                                        kvp.Value.HasFlag(enumParameterSetChangeTypes.ParameterRedefined) ||
                                        kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParametersDeleted) ||
                                        kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParameterRedefined)))
                                    {
                                        DataObject dataObject;
                                        // A criterion is named by the parameter's immutable ID, so
                                        // the change key is used directly as the entity name.
                                        if (modelContainer.TryGetDataObject(new TypeNamePair("OptimizationCriterion", kvp.Key), out dataObject))
                                        {
                                            modelContainer.DeleteAndDisposeDataObject(dataObject);
                                        }

                                        System.Collections.ObjectModel.ReadOnlyCollection<CustomPropertiesBaseDataObject> customProperties = modelContainer.GetDataObjectsByType<CustomPropertiesBaseDataObject>();
                                        // Custom property objects whose ImmutableId equals the
                                        // same key are removed together in one call.
                                        List<DataObject> relatedObjects = customProperties.Where(customObj => customObj.ImmutableId == kvp.Key).Cast<DataObject>().ToList();
                                        modelContainer.DeleteAndDisposeDataObjects(relatedObjects);
                                    }
                                }
                                if (!hasParent)
                                {
                                    if (isSixSigmaContext)
                                    {
                                        modelContainer.DeleteAndDisposeDataObjectsByType("DistributionChart");
                                        modelContainer.ChartFeatures.Clear();
                                    }
                                }
                            }
                        }
                    }
                }

                // Collects the model containers so their output properties can be copied into the
                // new set below.
                List<DataContainerReference> modelDataReferences = new List<DataContainerReference>();
                foreach (PersistentDataId theModelId in _mapDXMetaModel2DataEntity.Values)
                {
                    DataReference theModelReference = context.Project.GetPersistedDataReference(theModelId);
                    if (theModelReference != null &&
                        theModelReference.Container != null)
                    {
                        modelDataReferences.Add(theModelReference.Container);
                    }
                }

                IParameterSetItf pset;
                // The duplicate is made and filled while Addin.Locker is held; the NoLock helpers
                // are only called from inside this block.
                lock (Addin.Locker)
                {
                    IParameterSetItf unmanagedParameterSetInMelmedex = UnmanagedParameterHelper.ManagedParameterSet;
                    // The managed set itself is not modified. The duplicate is reordered and given
                    // default input ranges, and it receives input and output properties from the
                    // old AdaptedObject.ParameterSet, so settings carry over to parameters that
                    // remain.
                    pset = unmanagedParameterSetInMelmedex.Duplicate();
                    pset.Reorder();
                    ParameterSetHelper.SetDefaultRangeToInputParametersNoLock(pset);  // Sets the right value and default for inputs
                    ParameterSetHelper.CopyInputParameterPropertiesToNoLock(AdaptedObject.ParameterSet, pset); // Sets the properties of inputs (i.e. Lower Bound, Default, etc.)
                    ParameterSetHelper.CopyOutputParameterPropertiesToNoLock(modelDataReferences, AdaptedObject.ParameterSet, pset); // Sets the properties of outputs (i.e. Lower Limit, Higher Limit, etc.)
                }
                // The old set is still read by the copy steps above, so it is replaced only after
                // they finish.
                AdaptedObject.ParameterSet = pset;
                ParameterSet = pset;  // This property needs to be set to the same set, otherwise the next time we change something !DEADLOCK!

                // Rebuild and cleanup InputParameters and OutputParameters
                foreach (PersistentDataId theModelId in _mapDXMetaModel2DataEntity.Values)
                {
                    DataReference theModelReference = context.Project.GetPersistedDataReference(theModelId);
                    if (theModelReference != null &&
                        theModelReference.Container != null)
                    {
                        ModelDataObject theModel = context.Project.Bind<ModelDataObject>(theModelReference);

                        // Some operations before BuildContainers are done:
                        // 1) The ParameterSet changes have to be moved to the meta model
                        theModel.PushNewParameterSet(context, pset);

                        bool hasParent = theModel.HasParent;
                        ModelContainer modelContainer;
                        using (context.ContainerReadLock(theModelReference.Container))
                        {
                            modelContainer = context.Project.GetContainerObject(theModelReference.Container, "DesignXplorer_MagicKey") as ModelContainer;
                        }

                        if (modelContainer != null)
                        {
                            using (context.ContainerWriteLock(theModelReference.Container))
                            {
                                // A child model copies its input and output entities from its
                                // parent's container, found through GetModel. A root model builds
                                // them from the new set instead.
                                if (hasParent)
                                {
                                    IDXMetaModel metaModel = theModel.AdaptedObject.Parent;
                                    // The parent meta-model must be in this map; otherwise
                                    // GetModel returns null.
                                    PersistentDataId metaModelPersistedDataId = GetModel(metaModel.ID);
                                    DataReference theDXParentModel = context.Project.GetPersistedDataReference(metaModelPersistedDataId);
                                    DataContainerReference modelContainerReference = theDXParentModel.Container;
                                    DataObjectContainer dbParentContainer = context.Project.GetContainerObject(modelContainerReference, "DesignXplorer_MagicKey") as DataObjectContainer;
                                    if (dbParentContainer != null)
                                    {
                                        IEnumerable<DataObject> dataObjects;
                                        using (context.ContainerReadLock(modelContainerReference))
                                        {
                                            // The parent's entities are read under the parent
                                            // container's read lock while this model's write lock
                                            // is held.
                                            dataObjects = dbParentContainer.GetAllDataObjects();
                                        }
                                        if (dataObjects != null)
                                        {
                                            foreach (DataObject dataObject in dataObjects)
                                            {
                                                string theType = dataObject.GetDataIdentifier().Type;
                                                if (theType == "InputParameter")
                                                {
                                                    InputParameterDataObject newInputParameterDataObject = new InputParameterDataObject(dataObject as InputParameterDataObject, modelContainer);
                                                    // 13.0 fixup of discrete values
                                                    bool isDiscrete = false;
                                                    // The discrete test on the unmanaged parameter runs
                                                    // under Addin.Locker. Discrete inputs then get their
                                                    // level entities rebuilt and values updated, and
                                                    // both properties are signalled.
                                                    lock (Addin.Locker)
                                                    {
                                                        isDiscrete = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.IsDiscrete(newInputParameterDataObject.AdaptedObject);
                                                    }
                                                    if (isDiscrete)
                                                    {
                                                        newInputParameterDataObject.BuildDiscreteLevelEntitiesFromDiscreteContainer(context);
                                                        newInputParameterDataObject.UpdateValues();
                                                        newInputParameterDataObject.SignalPropertyChanges("DiscreteLevels", "NumberOfLevels");
                                                    }
                                                }
                                            else if (theType == "OutputParameter")
                                                {
                                                    OutputParameterDataObject newOutputParameterDataObject = new OutputParameterDataObject(dataObject as OutputParameterDataObject, modelContainer);
                                                }
                                            }
                                        }
                                    }
                                    if (theModelReference.Type == "ResponseSurfaceModel")  // Only for ResponseSurfaceModels there is a MinMaxSearch relative entity, but it's not needed for any model underneath
                                    {
                                        MinMaxSearchDataObject newMinMaxSearchDataObject = new MinMaxSearchDataObject("MinMaxSearch", modelContainer);
                                    }
                                }
                                else // Only RootObjects (models w/o parents) copy parameters from pset
                                {
                                    // Walks every parameter of the new set. Inputs become
                                    // InputParameterDataObject and all others
                                    // OutputParameterDataObject, each given its immutable ID, the
                                    // set ID and this context's ID.
                                    for (int i = 0, count = pset.Count; i < count; i++)
                                    {
                                        IParameterItf parameter = pset[i];
                                        if (UnmanagedParameterHelper.IsInput(parameter))
                                        {
                                            string paramImmutableId;
                                            bool isDiscrete;
                                            lock (Addin.Locker)
                                            {
                                                // The immutable ID lookup and the discrete test run
                                                // under Addin.Locker; the entity is constructed
                                                // outside the lock.
                                                paramImmutableId = Addin.GetParamImmutableIdFromIParameterItf(parameter);
                                                isDiscrete = UnmanagedParameterHelper.IsDiscrete(parameter);
                                            }
                                            InputParameterDataObject newInputParameterDataObject = new InputParameterDataObject(parameter, paramImmutableId, pset.ID, AdaptedObject.ID, modelContainer, isSixSigmaContext);

                                            // 13.0 fixup of discrete values
                                            if (isDiscrete)
                                            {
                                                newInputParameterDataObject.BuildDiscreteLevelEntitiesFromDiscreteContainer(context);
                                                newInputParameterDataObject.UpdateValues();
                                                newInputParameterDataObject.SignalPropertyChanges("DiscreteLevels", "NumberOfLevels");
                                            }
                                        }
                                        else
                                        {
                                            string paramImmutableId;
                                            lock (Addin.Locker)
                                            {
                                                paramImmutableId = Addin.GetParamImmutableIdFromIParameterItf(parameter);
                                            }
                                            OutputParameterDataObject newOutputParameterDataObject = new OutputParameterDataObject(parameter, paramImmutableId, pset.ID, AdaptedObject.ID, modelContainer);
                                        }
                                    }
                                }
                            }

                            // Optimization models rebuild their criteria list once their
                            // parameters exist. Root models in a six sigma context instead get one
                            // distribution chart per input.
                            if (theModelReference.Type == "OptimizationModel")
                            {
                                OptimizationModelDataObject theOptiModelDataObject;
                                using (context.ContainerReadLock(theModelReference.Container))
                                {
                                    theOptiModelDataObject = context.Project.TryBind<OptimizationModelDataObject>(theModelReference);
                                }
                                theOptiModelDataObject.SetOptimizationCriteriaList(context);
                            }
                            else if (!hasParent)
                            {
                                if (isSixSigmaContext) //Only create charts when dealing with 6s models
                                {
                                    List<DataReference> inputs;
                                    using (context.ContainerReadLock(modelContainer.ContainerReference))
                                    {
                                        inputs = Addin.GetInputsFromContainerNoLock(context, modelContainer.ContainerReference);
                                    }
                                    foreach (DataReference inputRef in inputs)
                                    {
                                        DistributionChartDataObject distributionChartDO;
                                        using (context.ContainerWriteLock(modelContainer.ContainerReference))
                                        {
                                            // Each input is switched to continuous simulation type
                                            // and its chart entity is created under the write
                                            // lock; Create and the ChartFeatures registration
                                            // happen after the lock is released.
                                            context.Project.SetProperty(inputRef, "Type", API.Common.enumSimulationType.Continuous);

                                            // The chart name is "Distribution" followed by the
                                            // input's name; an input named "P1" gives
                                            // "DistributionP1".
                                            distributionChartDO = new DistributionChartDataObject(
                                                    "Distribution" + inputRef.Name,
                                                    modelContainer);
                                        }
                                        distributionChartDO.Create(context, inputRef);
                                        modelContainer.ChartFeatures.Add(distributionChartDO.GetDataReference());                                        
                                    }
                                }
                            }
                        }
                    }
                }

                // Restarting waits until every model is rebuilt. Each model's synchronizer starts
                // against the container of this context's source entity, and then its filtered
                // input and output systems are gathered.
                foreach (PersistentDataId theModelId in _mapDXMetaModel2DataEntity.Values)
                {
                    DataReference theModelReference = context.Project.GetPersistedDataReference(theModelId);
                    if (theModelReference != null &&
                        theModelReference.Container != null)
                    {
                        ModelContainer container = context.Project.GetContainerObject(theModelReference.Container, "DesignXplorer_MagicKey") as ModelContainer;

                        DataReference sourceRef = Addin.GetSourceEntity(context, container.ContainerReference, EntityType);

                        container.StartDiscreteLevelSynchronizer(sourceRef.Container);

                        container.GetInputFilteredSystems(context);
                        container.GetOutputFilteredSystems(context);
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is traced and then rethrown with a bare throw, which keeps the
                // original stack.
                TraceWriter.WriteLine("Problem when processing ParameterSet Changes : {0}", ex.ToString());
                throw;
            }
            finally
            {
                // Runs even after a failure: each cache is refreshed while still suspended and
                // then released, and the refinement cache is refreshed once per model container.
                // The UI suspension end event is published last.
                ParameterDataCache.RefreshCache(context, "parameterset has changed");
                ParameterDataCache.IsSuspended = false;

                ParameterRelationshipDataCache.RefreshCache(context, Container, "parameter relationships set has changed");
                ParameterRelationshipDataCache.IsSuspended = false;

                foreach (PersistentDataId theModelId in _mapDXMetaModel2DataEntity.Values)
                {
                    DataReference modelReference = context.Project.GetPersistedDataReference(theModelId);
                    if (modelReference.Container != null)
                    {
                        ModelContainer modelContainer = context.Project.GetContainerObject(modelReference.Container, "DesignXplorer_MagicKey") as ModelContainer;
                        ParameterRefinementDataCache.RefreshCache(context, modelContainer, "parameter refinement set has changed");
                    }
                }
                ParameterRefinementDataCache.IsSuspended = false;
                context.EventManager.PublishAndWait(new DXForceToSuspendUISyncEvent("ParameterAdditionDeletionOrUnitChanged", "End"));
            }

            // Update results
            foreach (PersistentDataId theModelId in _mapDXMetaModel2DataEntity.Values)
            {

                // Reached only when the rebuild did not throw. Each model's evaluation container
                // is set up again, its ParametricTable results are updated, and a
                // "NewParameterSet" model-updated event is published and awaited.
                DataReference theModelReference = context.Project.GetPersistedDataReference(theModelId);
                EvaluationContainer evalContainer = Addin.GetEvaluationContainerObject(context, theModelReference);
                evalContainer.Setup(context, theModelReference);
                evalContainer.UpdateResultsByType(context, "ParametricTable", true);


                context.EventManager.PublishAndWait(new DXModelUpdatedEvent(theModelReference, "NewParameterSet"));
            }
        }

        /// <summary>
        /// For each entry flagged ErrorMessageChanged, copies the ParameterErrorMessage attribute
        /// from the managed parameter set onto the matching output or input parameter of this
        /// container. The managed parameter is found by scanning from last to first for the same
        /// immutable ID. Keys with neither an output nor an input entity are skipped, and a null
        /// message is stored as an empty string.
        /// </summary>
        private void ProcessErrorMessageChanged()
        {
            IParameterSetItf unmanagedParameterSetInMelmedex = null;
            lock (Addin.Locker)
            {
                // Only the set reference is read under the lock; each later unmanaged call takes
                // the lock again.
                unmanagedParameterSetInMelmedex = UnmanagedParameterHelper.ManagedParameterSet;
            }

            foreach (KeyValuePair<string, enumParameterSetChangeTypes> kvp in ParameterSetChanged.Where(
                                    kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.ErrorMessageChanged)))
            {
                IParameterItf unmanagedParameter = null;
                int count = unmanagedParameterSetInMelmedex.Count;
                for (int i = count - 1; i >= 0; i--)
                {
                    unmanagedParameter = unmanagedParameterSetInMelmedex[i];
                    string immutableNamexInfo;
                    lock (Addin.Locker)
                    {
                        immutableNamexInfo = Addin.GetParamImmutableIdFromIParameterItf(unmanagedParameter);
                    }

                    if (immutableNamexInfo == kvp.Key)
                    {
                        break;
                    }
                }

                IParameterItf iParameter;
                try
                {
                    // Output parameters are tried first; DataEntityNotFoundException falls back to
                    // inputs, and a second miss skips the key.
                    OutputParameterDataObject theOutputParameterDataObject = Container.GetDataObject<OutputParameterDataObject>(kvp.Key);
                    iParameter = theOutputParameterDataObject.AdaptedObject;
                }
                catch (DataEntityNotFoundException)
                {
                    try
                    {
                        InputParameterDataObject theInputParameterDataObject = Container.GetDataObject<InputParameterDataObject>(kvp.Key);
                        iParameter = theInputParameterDataObject.AdaptedObject;
                    }
                    catch (DataEntityNotFoundException)
                    {
                        continue;
                    }
                }

                lock (Addin.Locker)
                {
                    string errorMessage = UnmanagedParameterHelper.GetStringAttributeByName(unmanagedParameter, "ParameterErrorMessage", "ParameterErrorMessage");
                    UnmanagedParameterHelper.AddOrChangeAttribute<string>(iParameter, "ParameterErrorMessage", "ParameterErrorMessage", errorMessage ?? string.Empty);
                }
            }
        }

        /// <summary>
        /// Applies the updated derived expressions to the context's set. DOE and response-surface
        /// meta-models are then notified with a DerivedExpressionChanged setting, and every other
        /// model's cell is cleaned. A second pass forces a results update on each model.
        /// </summary>
        private void ProcessDerivedExpressionChanged(IFullContext context)
        {
            ParameterSetHelper.UpdateDerivedParametersExpression(context, AdaptedObject.ParameterSet);

            IDXSettings settings = new DXSettings();
            settings.put_Setting("DerivedExpressionChanged", 1); // means true

            // Handle model case
            foreach (var pair in _mapDXMetaModel2DataEntity.Values)
            {
                DataReference theModelReference = context.Project.GetPersistedDataReference(pair);
                if (theModelReference.Type == "DOEModel" ||
                    theModelReference.Type == "ResponseSurfaceModel")
                {
                    IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(theModelReference);
                    lock (Addin.Locker)
                    {
                        metaModel.OnParameterSetChange(settings);
                    }

                    // No need to Reset for MetaModels different than RSM, as this only affects to Refine and Verify
                    //and those are only done in RSM
                    if (theModelReference.Type == "ResponseSurfaceModel")
                    {
                        // Uses the first MinMaxSearch entity of the container, and First throws if
                        // none exists. When it is enabled, the model is marked Edited under the
                        // write lock.
                        DataReference minMaxReference;
                        bool isEnabled;
                        using (context.ContainerReadLock(theModelReference.Container))
                        {
                            minMaxReference = context.Project.GetDataReferencesByType(theModelReference.Container, "MinMaxSearch").First();
                            isEnabled = (bool)context.Project.GetProperty(minMaxReference, "Enabled");
                        }
                        if (isEnabled)
                        {
                            using (context.ContainerWriteLock(theModelReference.Container))
                            {
                                context.Project.SetProperty(theModelReference, "Edited", true);
                            }
                        }
                    }
                }
                else  // For any other case (in this case OM's TradeOff) we need to Clean them
                    // as the Trade Off Table needs so (at least in 17.0)
                {
                    CleanCellCommand.InvokeAndWait(context, theModelReference.Container);
                }
            }
            
            // Handle system case
            foreach (var pair in _mapDXMetaModel2DataEntity.Values)
            {
                // This pass runs after every model has been notified or cleaned, so each forced
                // update sees the new expressions on all models.
                DataReference modelReference = context.Project.GetPersistedDataReference(pair);
                EvaluationContainer eCont = Addin.GetEvaluationContainerObject(context, modelReference);
                eCont.ForceUpdateAllResults(context, null, true);
            }
        }
        
        /// <summary>
        /// Cleans the system that holds this context's source entity, passing NonParametricChange's
        /// name as the reason. The first model in the map is the only one used to reach that
        /// entity; with no models the method returns early. Start and end UI events bracket the
        /// work, and the finally block publishes the end event even on the early return or a
        /// failure.
        /// </summary>
        private void ProcessNonParametricChange(IFullContext context)
        {
            try
            {
                //In case ParameterDataObject suspended events while updating the cache
                //We need to unsuspend it
                context.EventManager.PublishAndWait(new DXForceToSuspendUISyncEvent("NonParametricChange", "Start"));

                PersistentDataId theAnyModelPersistedDataId = _mapDXMetaModel2DataEntity.Values.FirstOrDefault();
                if (theAnyModelPersistedDataId == null)
                {
                    //There is no model 
                    return;
                }
                DataReference theAnyModelReference = context.Project.GetPersistedDataReference(theAnyModelPersistedDataId);
                ModelContainer theModelContainer = context.Project.GetContainerObject(theAnyModelReference.Container, "DesignXplorer_MagicKey") as ModelContainer;
                DataReference theDXEntityReference = Addin.GetSourceEntity(context, theModelContainer.ContainerReference, EntityType);
                // ToString on the named enum value yields "NonParametricChange", passed as the
                // single reason string.
                CleanSystemCommand.InvokeAndWait(context, 
                                 theDXEntityReference.Container, 
                                 new []{enumParameterSetChangeTypes.NonParametricChange.ToString()});
            }
            catch (Exception ex)
            {
                TraceWriter.WriteLine("Problem when processing ParameterSet Changes : {0}", ex.ToString());
                throw;
            }
            finally
            {

                context.EventManager.PublishAndWait(new DXForceToSuspendUISyncEvent("NonParametricChange", "End"));
            }

            return;
        }

        /// <summary>
        /// Updates the context's meta-model set for derived parameter changes without a full
        /// rebuild. Deleted or redefined derived parameters are removed from it, and added or
        /// redefined ones are duplicated into it from the managed set. The model is then refreshed
        /// with one data change per kind, so a redefined parameter is removed and then re-added.
        /// Only ParameterDataCache is suspended here.
        /// </summary>
        private void ProcessDerivedParameterAddedOrDeleted(IFullContext context)
        {
            try
            {
                //In case ParameterDataObject suspended events while updating the cache
                //We need to unsuspend it
                context.EventManager.PublishAndWait(new DXForceToSuspendUISyncEvent("DerivedParameterAddedOrDeleted", "Start"));
                ParameterDataCache.IsSuspended = true;

                IParameterSetItf propagateToMetaModelParameterSet = null;
                bool lockTaken = false;
                try
                {
                    // Monitor.Enter with lockTaken and Exit in finally behaves like a lock
                    // statement, releasing the lock only if it was actually taken.
                    System.Threading.Monitor.Enter(Addin.Locker, ref lockTaken);
                    propagateToMetaModelParameterSet = UnmanagedParameterHelper.ManagedParameterSet;
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(Addin.Locker);
                    }
                }

                IParameterSetItf metaModelParameterSet = AdaptedObject.ParameterSet;

                List<IParameterItf> addDerivedParameterToMeta = new List<IParameterItf>();
                List<string> deletedDerivedParameterImmutableID = new List<string>();
                foreach (KeyValuePair<string, enumParameterSetChangeTypes> kvp in ParameterSetChanged.Where(
                    kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParametersDeleted) ||
                    kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParameterRedefined)))
                {
                    try
                    {
                        // The output parameter entity supplies the ID by which the parameter is
                        // removed from the meta-model set, and the immutable key is kept for the
                        // refresh. Keys with no entity are skipped.
                        OutputParameterDataObject deletedParameter = Container.GetDataObject<OutputParameterDataObject>(kvp.Key);
                        string ID = deletedParameter.ID;
                        metaModelParameterSet.Remove(ID);
                        deletedDerivedParameterImmutableID.Add(kvp.Key);
                    }
                    catch (DataEntityNotFoundException)
                    {
                        continue;
                    }
                }

                bool lockTaken1 = false;
                try
                {
                    // The lock covers the whole loop, so the immutable ID lookups inside it do not
                    // take the lock again, unlike in the full rebuild.
                    System.Threading.Monitor.Enter(Addin.Locker, ref lockTaken1);
                    foreach (KeyValuePair<string, enumParameterSetChangeTypes> kvp in ParameterSetChanged.Where(
                    kvp => kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParametersAdded) ||
                    kvp.Value.HasFlag(enumParameterSetChangeTypes.DerivedParameterRedefined)))
                    {
                        IParameterItf newAddedDerivedParameter = null;
                        int count = propagateToMetaModelParameterSet.Count;
                        // Scans from the end of the managed set and stops at the first matching
                        // immutable ID.
                        for (int i = count - 1; i >= 0; i--)
                        {
                            newAddedDerivedParameter = propagateToMetaModelParameterSet[i];
                            string immutableNamexInfo = Addin.GetParamImmutableIdFromIParameterItf(newAddedDerivedParameter);
                            if (immutableNamexInfo == kvp.Key)
                            {
                                break;
                            }
                        }

                        // DuplicateParameter is given the meta-model set as its target, and each
                        // copy is collected for the refresh.
                        IParameterItf copiedAddedDerivedParameter = propagateToMetaModelParameterSet.DuplicateParameter(newAddedDerivedParameter, metaModelParameterSet);
                        addDerivedParameterToMeta.Add(copiedAddedDerivedParameter);
                    }
                }
                finally
                {
                    if (lockTaken1)
                    {
                        System.Threading.Monitor.Exit(Addin.Locker);
                    }
                }

                // Deletions are refreshed before additions, so a redefined parameter's removal
                // reaches the model before its replacement. The model is found from this object's
                // own container.
                if(deletedDerivedParameterImmutableID.Count > 0)
                {
                    DataReference metaModelReference = Addin.GetMetaModelFromContainer(context, Container.ContainerReference);
                    ModelDataObject model = context.Project.Bind<ModelDataObject>(metaModelReference);
                    if (model != null)
                    {
                        model.Refresh(context, new DeletedDerivedParameterDataChange(deletedDerivedParameterImmutableID));
                    }
                }

                if (addDerivedParameterToMeta.Count > 0)
                {
                    DataReference metaModelReference = Addin.GetMetaModelFromContainer(context, Container.ContainerReference);
                    ModelDataObject model = context.Project.Bind<ModelDataObject>(metaModelReference);
                    if (model != null)
                    {
                        model.Refresh(context, new AddedDerivedParameterDataChange(addDerivedParameterToMeta));
                    }
                }
            }
            catch (Exception ex)
            {
                TraceWriter.WriteLine("Problem when processing ParameterSet Changes : {0}", ex.ToString());
                throw;
            }
            finally
            {
                ParameterDataCache.RefreshCache(context, "parameterset has changed");
                ParameterDataCache.IsSuspended = false;

                context.EventManager.PublishAndWait(new DXForceToSuspendUISyncEvent("DerivedParameterAddedOrDeleted", "End"));
            }
        }

        #region MetaModels Persistence
        /// <summary>
        /// Stores the map as a nested dictionary under "MetaModelsMap": each key is "Z" plus the
        /// meta-model ID, and each value is the persistent ID as a string. Example: meta-model ID
        /// "12" with persistent ID p is saved as "Z12" mapped to p.ToString(). Dead entries are
        /// removed first.
        /// </summary>
        private void SaveMetaModelsMap(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            CleanupMetaModel2DataEntityMap(context);

            // Converting the data to Hashtables (the reason is that Dictionary<,> is stored as a dictionary and the
            // structure is lost and thus we can't read it back), so we use a DicionaryAsHashTable to save it. Also, we
            // need some X_ids to start, as HashTables do not accept starting ids as numbers, and moreover the ids need to
            // be save as strings, as when restoring the ids, if they are not strings, bad cast exceptions are thrown in
            // runtime
            // In summary, the veryimportant map is stored as
            //datapairs[11] = X_ID1, ID1
            //datapairs[12] = X_ID2, ID2
            // . . .
            // datapairs[n - 1] = X_ID1_N, ID1_N
            // datapairs[n] = X_ID2_N, ID2_N

            Dictionary<string, object> newDataPairs = new Dictionary<string, object>(_mapDXMetaModel2DataEntity.Count);
            foreach (KeyValuePair<string, PersistentDataId> kvp in _mapDXMetaModel2DataEntity)
            {
                newDataPairs["Z" + kvp.Key] = kvp.Value.ToString();
            }

            dataPairs.Add("MetaModelsMap", newDataPairs);
        }

        private void ResumeMetaModelsMap(Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs)
        {
            // Copies the saved nested dictionary. Indexing throws if "MetaModelsMap" is missing,
            // and the cast requires the stored object to be a string-to-object dictionary.
            Dictionary<string, object> newDataPairs = new Dictionary<string, object>((IDictionary<string, object>)dataPairs["MetaModelsMap"]);

            IDXMetaModel mmRoot = null;
            // Strips the one-character prefix from each key and stops at the first meta-model that
            // exists and has no parent. IDs that cannot be found are traced and skipped.
            foreach (string id in newDataPairs.Keys.Select(zid => zid.Remove(0, 1)))
            {
                IDXMetaModel currentMM = Addin.GetObject<IDXMetaModel>(id);
                if (currentMM == null)
                {
                    TraceWriter.WriteLine("!!!! MetaModel of id \"{0}\" was not found in the unmanaged object list while resuming {1}.",
                        id, GetDataReference());
                }
                else if (currentMM.Parent == null)
                {
                    mmRoot = currentMM;
                    break;
                }
            }

            // The map is replaced before the walk, so any entries held before resuming are
            // discarded; if no root is found, the map stays empty.
            _mapDXMetaModel2DataEntity = new OrderedDictionary<string, PersistentDataId>(newDataPairs.Count);

            if (mmRoot != null)
            {
                RecursiveProcessMetaModelChildren(mmRoot, newDataPairs);
            }
            else
            {
                TraceWriter.WriteLine("!!!! Model w/o Parent was not found while resuming {0}.", GetDataReference());
            }
        }

        /// <summary>
        /// Adds the meta-model's saved entry, then recurses into its children in list order, so the
        /// new map is ordered depth-first from the root. A meta-model with no saved entry is
        /// traced, and neither it nor its children are added; saved entries not reachable from the
        /// root are dropped.
        /// </summary>
        private void RecursiveProcessMetaModelChildren(IDXMetaModel mm, Dictionary<string, object> map)
        {
            string id = mm.ID;
            object value;
            if (map.TryGetValue("Z" + id, out value))
            {
                _mapDXMetaModel2DataEntity.Add(id, new PersistentDataId(value.ToString()));

                IListCpp list = (IListCpp)mm.Children;
                if (list != null)
                {
                    // i holds the child count, read once before the loop, and j is the index of
                    // the child being visited.
                    for (int i = list.Count, j = 0; j < i; ++j)
                    {
                        IDXMetaModel child = list[j] as IDXMetaModel;
                        RecursiveProcessMetaModelChildren(child, map);
                    }
                }
            }
            else
            {
                TraceWriter.WriteLine("!!!! Model with ID {0} was not found while resuming {1}.", id, GetDataReference());
            }
        }
        #endregion
    }
}
