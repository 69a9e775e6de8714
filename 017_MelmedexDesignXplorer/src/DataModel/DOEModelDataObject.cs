/*
 * Holds the sampling-method choice of a design of experiments and keeps the DOEType enum and the
 * MethodName string in step through GetDOEType and GetDOEMethodName. It binds a separate method
 * data object, stored as the Method reference, and forwards property reads and writes to it. A
 * DOEType or MethodName change recorded by DoPropertyChange is picked up in ProcessMemberChanges.
 * That calls ResetMethodNoLock, which reuses or creates the matching method object, rebinds its
 * state services and publishes a ChangeDOEType event. The state-refresh methods read design-point
 * flags from AdaptedObject while holding the shared Commands.Addin.Locker, then set cannot-run and
 * warning reasons. After a run, PostRunOperations deletes method objects whose type no longer
 * matches MethodName.
 */
using Locale = Melmedex.Core.Locale;
using System;
using System.Collections.Generic;
using System.Linq;

using Melviren.ComponentSystem;
using Melmedex.ACT.Core;
using static Melmedex.ACT.Core.ApplicationContext;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Messaging;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Commands.Apip;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Design-of-experiments model entity. Its MethodName and DOEType fields choose which method
    /// data object the Method reference points at; every method-specific setting lives in that
    /// bound object.
    /// </summary>
    [DataEntityAttribute( "DOEModel", MemberApplicabilityHandler = typeof( ModelDataObjectMemberApplicabilityHandler ), 
        IsParameterizable = false, Exposure = ExposureLevel.None )]
    public class DOEModelDataObject : ModelDataObject, IMethodWrapper, ISupportLogFile
    {
        /// <summary>
        /// Does not hook extension events or design point solve settings. For a loaded object,
        /// ProcessAugmentedPersistedData makes those same two calls once the persisted data has
        /// been applied.
        /// </summary>
        public DOEModelDataObject( string name, DataObjectContainer owningContainer )
            : base( name, owningContainer )
        {
        }

        /// <summary>
        /// Builds a new model on a metamodel. It subscribes to the extension loaded and unloaded
        /// events and to design point solve settings changes; Dispose removes all of these.
        /// </summary>
        public DOEModelDataObject( IDXMetaModel metamodel, DataObjectContainer owningContainer, string name, string dxcontextname ) 
            : base( metamodel, name, dxcontextname, owningContainer )
        {
            // Only this constructor sets OptimizeUpdateOrder; the name-only constructor leaves it
            // at whatever the base gives.
            OptimizeUpdateOrder = true;

            InitExtensionEvents(); 
            ConnectToDesignPointSolveSettingsChanges();
        }

        #region ModelDataObject members

        /// <summary>
        /// Adds the base data first, then the bound method's own update data, then an EXTENSION
        /// marker for external sampling, then the design point count. All entries after the base
        /// data go under one key built from the accumulator's update counter.
        /// </summary>
        internal override void AddUpdateData( IQueryContext context, DataAccumulator dataAccumulator )
        {
            base.AddUpdateData( context, dataAccumulator );

            // Because the key embeds UpdateCounter, entries from successive updates are kept
            // apart, for example one key for counter 3 and another for counter 4.
            string updateKey = DataKeys.BuildDesignXplorerKey( "Update", dataAccumulator.UpdateCounter.ToString() );
            if( Method != null )
            {
                ISamplingMethodFeature xMethod = context.Project.Bind<ISamplingMethodFeature>( Method );
                xMethod.AddUpdateData( context, dataAccumulator );

                if( IsExternalSampling() )
                {
                    dataAccumulator.AddData( DataKeys.BuildKey( updateKey, "MethodName" ), "EXTENSION", false );
                }
            }

            // The setting must hold a boxed int; any other boxed type throws InvalidCastException
            // on this unboxing cast.
            int nbDP = (int)AdaptedObject.get_Setting( "ID_DPsCount" );
            dataAccumulator.AddData( DataKeys.BuildKey( updateKey, "DOESize" ), nbDP, true );
        }

        /// <summary>
        /// Settings count as default only when both the base and the bound method report defaults.
        /// Because &amp;&amp; short-circuits, the extension helper is not called once the base
        /// reports non-default.
        /// </summary>
        protected override bool HasDefaultSettings( IQueryContext context )
        {
            bool hasDefaultSettings = base.HasDefaultSettings( context );
            return hasDefaultSettings && DXFrameworkExtensions.HasDefaultSettings( Method, context );
        }

        /// <summary>
        /// When the data container has been modified, we refreh the model state.
        /// </summary>
        protected override void owningContainer_EntityModified( IDataContainer sender, TypeNamePair id, string[] propertyNames,
                string[] memberPaths, Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages,
                bool isUnderlyingDataModified )
        {
            // Only edits to input parameters can mark the model as edited; edits to other entity
            // types are ignored here.
            if( id.Type == "InputParameter" )
            {
                // This cast requires the UseManufacturableValues property to be a boxed bool.
                bool bUseManufacturable = (bool)sender.GetProperty( id, "UseManufacturableValues" );

                // NumberOfLevels are just reflections of ManufacturableValues when UseManufacturableValues is true.
                // It is not necessary to trigger DP Update.
                bool bDirty = propertyNames.Any( ( string propName ) => {
                    // The condition is true for every property name except the two
                    // ManufacturableValues names, and except NumberOfLevels while manufacturable
                    // values are on.
                    return propName != "ManufacturableValues" && propName != "UseManufacturableValues" && ( !bUseManufacturable || ( propName != "NumberOfLevels" ) );
                } );

                // Trace with manufacturable values on: a change of {"NumberOfLevels"} gives false
                // and the model stays clean. With them off, the same change is dirty.
                // {"ManufacturableValues","LowerBound"} is dirty in both cases because LowerBound
                // passes the test.
                if( bDirty )
                {
                    // The Edited field, the IsEdited state bit and the two signals are updated
                    // together so listeners see a consistent edited state.
                    Edited = true;
                    State.Set( ModelStateDetails.IsEdited );

                    SignalPropertyChanges( new string[] { "Edited" } );
                    SignalPropertyChangesForState_nolock();

                    UpdateStateWithRespectToDesignPointSettings();
                }
            }
        }

        /// <summary>
        /// Method settings are answered first from _methodProperties, a snapshot that is non-null
        /// only while RefreshPropertyValues runs. Otherwise the local fields below are used, and
        /// unknown names go to the base lookup.
        /// </summary>
        protected override bool DoPropertyLookup( string propertyName, out object propertyValue )
        {
            if( _methodProperties != null )
            {
                // The legacy names RandomSeedGenerator and SeedValue are looked up in the method
                // snapshot under RandomGeneratorSeed.
                string searchName = propertyName;
                if( ( propertyName == "RandomSeedGenerator" ) || ( propertyName == "SeedValue" ) )
                    searchName = "RandomGeneratorSeed";

                if( _methodProperties.TryGetValue( searchName, out propertyValue ) )
                    return true;
            }

            switch( propertyName )
            {
                case "DOEType":
                    propertyValue = DOEType;
                    break;
                case "CCDType":
                    propertyValue = CCDType;
                    break;
                case "CCDTemplateType":
                    propertyValue = CCDTemplateType;
                    break;
                case "OSFDType":
                    propertyValue = OSFDType;
                    break;
                case "MaxNumCycles":
                    propertyValue = MaxNumCycles;
                    break;
                case "SampType":
                    propertyValue = SampType;
                    break;
                case "NumSamp":
                    propertyValue = NumSamp;
                    break;
                case "TotalNumSamp":
                    propertyValue = TotalNumSamp;
                    break;
                case "MinimumNumberOfDPsPerCombination":
                    {
                        // DX-utils lib doesn't support long => cast to long
                        long lDPsTimeStamp;
                        // The minimum count is re-read only when the design point timestamp is
                        // newer than the cached one. Trace: cache -1 and setting "120" reads
                        // ID_MinDPsPerSurface and caches 120. A second call with "120" returns the
                        // cached count, while "121" reads it again. A timestamp that does not
                        // parse leaves the previous value in place.
                        string sDPsTimeStamp = (string)AdaptedObject.get_Setting( "ID_DPsTimeStamp" );
                        if( long.TryParse( sDPsTimeStamp, out lDPsTimeStamp ) )
                        {
                            if( ( _lDPsTimeStamp == -1 ) ||
                                ( _lDPsTimeStamp < lDPsTimeStamp ) )
                            {
                                MinimumNumberOfDPsPerCombination = (int)AdaptedObject.get_Setting( "ID_MinDPsPerSurface" );
                                _lDPsTimeStamp = lDPsTimeStamp;
                            }
                        }

                        propertyValue = MinimumNumberOfDPsPerCombination;
                        break;
                    }
                case "RandomGeneratorSeed":
                    propertyValue = RandomGeneratorSeed;
                    break;
                // The legacy name returns RandomGeneratorSeed, not the RandomSeedGenerator field,
                // so old and new names give the same value.
                case "RandomSeedGenerator":
                    propertyValue = RandomGeneratorSeed;
                    break;
                case "Method":
                    propertyValue = Method;
                    break;
                case "MethodName":
                    propertyValue = MethodName;
                    break;
                case "EmptyTable":
                    propertyValue = EmptyTable;
                    break;

                default:
                    return base.DoPropertyLookup( propertyName, out propertyValue );
            }

            return true;
        }

        /// <summary>
        /// When a built-in method is bound, a property that the method object declares is written
        /// there and true is returned, so the matching local field below is left unchanged.
        /// External sampling, or no method at all, always falls through to the switch.
        /// </summary>
        protected override bool DoPropertyChange( string propertyName, object propertyValue )
        {
            if( ( Method != null ) && !IsExternalSampling() )
            {
                string localName = propertyName;
                if( ( propertyName == "RandomSeedGenerator" ) || ( propertyName == "SeedValue" ) )
                    localName = "RandomGeneratorSeed";

                // Bind, unlike the TryBind used elsewhere in this class, is used here to reach the
                // method object.
                BaseDOEMethodDataObject oMethodData = CurrentContext.AsQueryContext.Project.Bind<BaseDOEMethodDataObject>( Method );
                if( oMethodData.HasProperty( localName ) )
                {
                    oMethodData.SetProperty( localName, propertyValue );
                    return true;
                }
            }

            switch( propertyName )
            {
                // Setting DOEType also recomputes MethodName. For example, eDOETYPE_BBD gives
                // MELMEDEX_BBD, which ProcessMemberChanges then uses to rebind the method.
                case "DOEType":
                    DOEType = (enumDesignOfExperimentsType)propertyValue;
                    MethodName = GetDOEMethodName();
                    break;
                case "CCDType":
                    CCDType = (enumCentralCompositeDesignType)propertyValue;
                    break;
                case "CCDTemplateType":
                    CCDTemplateType = (enumCCDTemplateType)propertyValue;
                    break;
                case "OSFDType":
                    OSFDType = (enumOptimalSpaceFillingType)propertyValue;
                    break;
                case "MaxNumCycles":
                    MaxNumCycles = (int)propertyValue;
                    break;
                case "SampType":
                    SampType = (enumNumSampType)propertyValue;
                    break;
                case "NumSamp":
                    NumSamp = (int)propertyValue;
                    break;
                case "TotalNumSamp":
                    TotalNumSamp = (int)propertyValue;
                    break;
                case "RandomSeedGenerator":
                    RandomGeneratorSeed = (int)propertyValue;
                    break;
                case "RandomGeneratorSeed":
                    RandomGeneratorSeed = (int)propertyValue;
                    break;
                // Accepts both legacy labels and ids. "Box-Behnken Design" becomes MELMEDEX_BBD
                // with DOEType eDOETYPE_BBD. An id or extension name not found in _methodNames is
                // kept as given, and GetDOEType maps unknown names to eDOETYPE_ExtSamp.
                case "MethodName":
                    {
                        string tmpStr;
                        if( _methodNames.TryGetValue( (string)propertyValue, out tmpStr ) )
                        {
                            MethodName = tmpStr;
                        }
                        else
                        {
                            MethodName = (string)propertyValue;
                        }
                        DOEType = GetDOEType( MethodName );
                        break;
                    }
                case "Method":
                    // Cannot change a methodname => ignoring the event until we can replace a method by another one
                    break;

                default:
                    return base.DoPropertyChange( propertyName, propertyValue );
            }

            return true;
        }

        /// <summary>
        /// Runs the method-change handling only when something changed. It then refreshes the
        /// method and rechecks warning and cannot-run reasons, and calls the base last.
        /// </summary>
        protected override void ProcessMemberChanges( ReadOnlyDictionary<string, object> propertyChanges )
        {
            if( propertyChanges.Count > 0 )
            {
                object value;

                // A DOEType change takes priority. MethodName is re-derived from it, so a
                // MethodName entry in the same batch is not consulted.
                bool bMethodChange = propertyChanges.ContainsKey( "DOEType" );
                if( bMethodChange )
                {
                    propertyChanges.TryGetValue( "DOEType", out value );
                    MethodName = GetDOEMethodName();
                }
                else
                    bMethodChange = propertyChanges.TryGetValue( "MethodName", out value );

                IFullContext context = CurrentContext.AsWriteContext;
                // Replaces the bound method with one matching the new MethodName. Method may be a
                // different reference after this call.
                if( bMethodChange )
                    ResetMethodNoLock( false );

                if( Method != null )
                {
                    IMethodFeature mClean = context.Project.TryBind<IMethodFeature>( Method );
                    mClean.RefreshAfterParameterEdited();
                }

                // Rechecks the input-count warning against the number of enabled inputs after
                // every batch of changes.
                State.CheckWarningReasons( WarningReasons.ImportantNumberOfInput, _dxContext.ParameterDataCache.EnabledInputCount, this );

                if( Method != null )
                {
                    IMethodStateServices mState = context.Project.TryBind<IMethodStateServices>( Method );
                    // The bound method decides which cannot-run reasons apply. Each one is checked
                    // against the parameter cache and the EmptyTable flag.
                    foreach( CannotRunReasons reason in mState.CannotRunReasonsToCheck() )
                    {
                        State.CheckCannotRunReasons( reason, _dxContext.ParameterDataCache, EmptyTable );
                    }

                    if( IsExternalSampling() )
                    {
                        SamplingDataObject oSampling = context.Project.Bind<SamplingDataObject>( Method );
                        // The extension is asked again whether it can run only when at least one
                        // changed key is a member of the sampling object's type spec.
                        if( oSampling.TypeSpec.GetMemberNames().Intersect( propertyChanges.Keys ).Any() )
                        {
                            State.Set( ModelStateDetails.CannotRun, !Commands.Addin.ExtensionMediator.CanRunOptimizer( oSampling.SimEntityId ) );
                        }
                    }
                }

                // Recomputed after every batch, because input counts or the method name may have
                // changed which methods fit.
                UpdateApplicableSamplingMethods();
            }

            base.ProcessMemberChanges( propertyChanges );
        }

        /// <summary>
        /// The _isdisposed guard makes a second Dispose call return at once.
        /// </summary>
        public override void Dispose()
        {
            if( _isdisposed )
                return;

            base.Dispose();

            // Removing a new delegate built from the same instance method and target matches the
            // handler added in InitExtensionEvents, so it is detached. With no mediator nothing
            // was attached, so nothing is removed.
            if( Commands.Addin.ExtensionMediator != null )
            {
                Commands.Addin.ExtensionMediator.ApplicationContext.ExtensionLoaded -= new System.EventHandler<ExtensionEventArgs>( OnExtensionLoaded );
                Commands.Addin.ExtensionMediator.ApplicationContext.ExtensionUnloaded -= new System.EventHandler<ExtensionEventArgs>( OnExtensionUnLoaded );
            }

            DisconnectFromDesignPointSolveSettingsChanges();
        }

        /// <summary>
        /// Writes IsDOEforRomBuilder only when it is true. A missing key on load leaves the field
        /// at its false default.
        /// </summary>
        public override void AugmentPersistedData( IDictionary<string, object> dataPairs, IProtectedContext context )
        {
            base.AugmentPersistedData( dataPairs, context );

            if( _isDOEforRomBuilder )
            {
                dataPairs.Add( "IsDOEforRomBuilder", _isDOEforRomBuilder );
            }
        }

        /// <summary>
        /// Upgrades data saved by older versions step by step against PersistedVersion, then hooks
        /// the same events as the full constructor and restores the ROM builder flag.
        /// </summary>
        public override void ProcessAugmentedPersistedData( ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context )
        {
            base.ProcessAugmentedPersistedData( dataPairs, context );
            // A model that is not loaded returns before any migration or event subscription.
            if( !IsLoaded )
                return;

            // Trace: data saved at version 3 skips this seed copy but runs the MethodName and
            // SetMethod steps below. Data at version 6 runs none of the three.
            if( PersistedVersion < 3 )
            {
                RandomGeneratorSeed = RandomSeedGenerator;
            }

            if( PersistedVersion < 4 )
            {
                this.MethodName = this.GetDOEMethodName( );
            }

            if( PersistedVersion < 5 )
            {
                // Passing this model's own reference takes the current-model path in SetMethod.
                // That path snapshots the current properties, creates the method object and
                // restores the properties into it.
                SetMethod( context as IFullContext, GetDataReference( ) );
            }

            InitExtensionEvents();

            ConnectToDesignPointSolveSettingsChanges();

            object value;
            if( dataPairs.TryGetValue("IsDOEforRomBuilder", out value) )
            {
                // The stored value must be a boxed bool for this cast.
                _isDOEforRomBuilder = (bool)value;
            }
        }

        /// <summary>
        /// PersistedVersion is compared with thresholds up to 5 in ProcessAugmentedPersistedData; a
        /// new migration step needs this number raised and a matching check added.
        /// </summary>
        public override int Version
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// Snapshots this model's properties under a container read lock and rebuilds
        /// _modelProperties as name/text pairs, showing MethodName as the method caption. It then
        /// pushes MethodName and the method's own settings to the adapted object.
        /// </summary>
        protected override void PushNewPropertiesValues( IFullContext context )
        {
            base.PushNewPropertiesValues( context );

            ReadOnlyDictionary<string, object> data;
            using( context.ContainerReadLock( GetDataReference().Container ) )
            {
                data = context.Project.GetProperties( GetDataReference() );
            }

            ISamplingMethodFeature mSampling = null;
            // When no method is bound, the raw MethodName property value is used as the caption.
            string asCaption = data["MethodName"].ToString();
            if( Method != null )
            {
                mSampling = context.Project.Bind<ISamplingMethodFeature>( Method );
                asCaption = mSampling.Caption();
            }

            // GetApplicableMembers yields only MethodName, so this list holds a single pair; a
            // null value is stored as an empty string.
            _modelProperties = new List<Pair<string, string>>();
            foreach( string member in GetApplicableMembers( data ) )
            {
                object value = ( member == "MethodName" ) ? asCaption : data[member];
                _modelProperties.Add( new Pair<string, string>( member, ( value == null ) ? string.Empty : value.ToString() ) );
            }

            AdaptedObject.put_Setting("ID_MethodName",  MethodName );

            if( mSampling != null )
            {
                // The custom-table flag is pushed before the method pushes its properties, and the
                // method receives the freshly built _modelProperties.
                AdaptedObject.put_Setting( "ID_CustomTable", mSampling.HasCustomTable() );
                mSampling.PushNewProperties( context, _modelProperties );
            }

            if( MethodName == MELMEDEX_SPARSEGRID )
            {
                // if there is already rsm with direct optimization fitting type in doe model then we reset it to automatic
                IEnumerable<DataReference> rsmchildren = this.Children( context ).Where( child => child.Type == "ResponseSurfaceModel" );

                foreach( DataReference child in rsmchildren )
                {
                    // InvokeAsync queues the FittingType reset for each child response surface
                    // model; this method does not wait for it to finish.
                    SetEntityPropertyCommand.InvokeAsync( context, child, "FittingType", enumFittingType.eFOFTYPE_AUTOMATIC );
                }
            }
        }

        /// <summary>
        /// Exposes the method's properties to DoPropertyLookup only for the duration of
        /// base.RefreshPropertyValues. The snapshot is cleared afterwards, so later lookups use the
        /// local fields.
        /// </summary>
        protected override void RefreshPropertyValues()
        {
            if( ( Method != null ) && !IsExternalSampling() )
            {
                BaseDOEMethodDataObject oMethodData = CurrentContext.AsQueryContext.Project.TryBind<BaseDOEMethodDataObject>( Method );
                Dictionary<string, object> methodProperties = new Dictionary<string, object>( oMethodData.GetProperties() );
                // Dropping DisplayText means a DisplayText lookup during the window is not
                // answered from the method's value.
                methodProperties.Remove( "DisplayText" );
                _methodProperties = new ReadOnlyDictionary<string, object>( methodProperties );
            }
            else
            {
                _methodProperties = null;
            }

            base.RefreshPropertyValues();

            _methodProperties = null;
        }

        /// <summary>
        /// Reloads local fields from the adapted object's settings. MethodName is read first, then
        /// the bound method reads its own settings from the same adapted object.
        /// </summary>
        protected override void RetrievePropertiesValues()
        {
            base.RetrievePropertiesValues();

            MethodName = (string)AdaptedObject.get_Setting( "ID_MethodName" );

            if( Method != null )
            {
                IMethodFeature mClean = CurrentContext.AsQueryContext.Project.TryBind<IMethodFeature>( Method );
                if( mClean != null )
                {
                    mClean.RetrievePropertiesValues( AdaptedObject );
                }
            }

            // Each enum setting is unboxed to int before the enum cast, so the setting must hold a
            // boxed int.
            CCDType = (enumCentralCompositeDesignType)(int)AdaptedObject.get_Setting( "ID_CCD_TYPE" );
            CCDTemplateType = (enumCCDTemplateType)(int)AdaptedObject.get_Setting( "ID_CCD_TEMPLATE_TYPE" );
            OSFDType = (enumOptimalSpaceFillingType)(int)AdaptedObject.get_Setting( "ID_OSFD_TYPE" );
            MaxNumCycles = (int)AdaptedObject.get_Setting( "ID_OSFD_MAX_NUM_CYCLES" );
            SampType = (enumNumSampType)(int)AdaptedObject.get_Setting( "ID_OSFD_SAMPLES_TYPE" );
            NumSamp = (int)AdaptedObject.get_Setting( "ID_OSFD_NUM_SAMPLES" );
            TotalNumSamp = (int)AdaptedObject.get_Setting( "ID_CUSTOM_MAX_NUM_SAMPLES" );
            RandomGeneratorSeed = (int)AdaptedObject.get_Setting( "ID_DOE_SEED_VALUE" );
        }
        
        /// <summary>
        /// The properties dictionary must contain DOEType, otherwise the indexer throws
        /// KeyNotFoundException. MethodName is derived from it rather than copied.
        /// </summary>
        public override void SetWritableProperties( IFullContext context, ReadOnlyDictionary<string, object> properties )
        {
            base.SetWritableProperties( context, properties );

            DOEType = (enumDesignOfExperimentsType)properties["DOEType"];
            MethodName = GetDOEMethodName();
        }

        /// <summary>
        /// Finds or creates the DesignPoints parametric table for this model and configures it
        /// according to whether the bound method has a custom table.
        /// </summary>
        public override void SetupTables( IFullContext context )
        {
            DataReference thisRef = GetDataReference();
            EvaluationContainer oEvaluation = Commands.Addin.GetEvaluationContainerObject( context, thisRef );
            DataReference designPointsTableRef = Commands.Addin.GetParametricTable( context, thisRef, "DesignPoints", oEvaluation );

            // A missing table is created synchronously, so the bind below always has a reference
            // to work with.
            if( designPointsTableRef == null )
                designPointsTableRef = CreateParametricTableCommand.InvokeAndWait( context, thisRef, "DesignPoints" );

            // Customized parametric table creation
            ParametricTableDataObject table = context.Project.TryBind<ParametricTableDataObject>( designPointsTableRef );
            table.DisplayText = Locale.Message.Format( "Design Points of Design of Experiments" );

            // Only a method with a custom table lets the user edit, add and remove design point
            // rows. Every other method gets a read-only table with no add-row label.
            if( IsCustom( context ) )
            {
                table.IsReadOnly = false;
                table.AllowAddNewRow = true;
                table.AllowAddNewRowLabel = Locale.Message.Format( "New Design Point" );
                table.AllowRemoveRow = true;
            }
            else
            {
                table.IsReadOnly = true;
                table.AllowAddNewRow = false;
                table.AllowAddNewRowLabel = string.Empty;
                table.AllowRemoveRow = false;
            }

            // Promoting rows and the update-order column are enabled whatever the method is.
            table.AllowPromoteRow = true;
            table.HasUpdateOrder = true;

            AddSheet( table );
            CreateParametricVariablesForParametricTable( context, designPointsTableRef, false, true );

            // Called after all table flags and parametric variables are set, so the refresh
            // reflects the final configuration.
            table.TriggerRefreshPropertyValues();
        }

        /// <summary>
        /// After the base handling, sets up the evaluation container again, updates its
        /// parametric-table results and publishes NewParameterSet synchronously. Without an
        /// evaluation container only the base step runs.
        /// </summary>
        internal override void RefreshForAddedDerivedParameter( IFullContext context, AddedDerivedParameterDataChange deriveChange )
        {
            base.RefreshForAddedDerivedParameter( context, deriveChange );

            DataReference containerRef = GetDataReference();
            EvaluationContainer resultsContainer = Commands.Addin.GetEvaluationContainerObject( context, containerRef );
            if( resultsContainer != null )
            {
                resultsContainer.Setup( context, containerRef );
                resultsContainer.UpdateResultsByType( context, "ParametricTable", true );
                context.EventManager.PublishAndWait( new DXModelUpdatedEvent( containerRef, "NewParameterSet" ) );
            }
        }

        /// <summary>
        /// Reacts to input parameter property changes by rebuilding discrete levels or running
        /// CleanSystemCommand, and forwards derived-parameter additions and deletions. The
        /// discrete-levels rebuild returns early and skips the base refresh.
        /// </summary>
        public override bool Refresh( IFullContext context, IDataChange change )
        {
            if( change is InputParameterPropertiesDataChange )
            {
                var mChange = change as InputParameterPropertiesDataChange;

                InputParameterDataObject mydata = mChange.InputParameter;

                if( mChange.ModifiedProperties.Contains( "Nature" ) &&
                    ( mydata.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete ) )
                {
                    // if discreteLevels has not set yet => fill them again
                    if( ( mydata.DiscreteLevels == null ) || ( mydata.DiscreteLevels.Count == 0 ) )
                    {
                        // rebuild levels based on (known now) lower and upper bounds
                        mydata.BuildDiscreteLevelEntitiesFromDiscreteContainer( context, true );

                        // update values -> sets the combobox each levels of discrete values
                        mydata.UpdateValues();

                        // The property-change signal is raised under the container write lock.
                        using( context.ContainerWriteLock( Container.ContainerReference ) )
                        {
                            // re-set new values
                            mydata.SignalPropertyChanges( new string[] { "DiscreteLevels", "NumberOfLevels", "Nature" } );
                        }

                        // Returning here skips CleanSystemCommand and base.Refresh for this
                        // change.
                        return true;
                    }
                }

                // Any of these edits invalidates the design. NumberOfLevels counts only for
                // discrete inputs, and ConstantValue only for disabled inputs, whose constant
                // value feeds the base design point.
                if( mChange.ModifiedProperties.Contains( "Nature" ) ||
                    mChange.ModifiedProperties.Contains( "Enabled" ) ||
                    mChange.ModifiedProperties.Contains( "LowerBound" ) ||
                    mChange.ModifiedProperties.Contains( "UpperBound" ) ||
                    mChange.ModifiedProperties.Contains( "DistributionLowerBound" ) ||
                    mChange.ModifiedProperties.Contains( "DistributionUpperBound" ) ||
                    mChange.ModifiedProperties.Contains( "Attribute1" ) ||
                    mChange.ModifiedProperties.Contains( "Attribute2" ) ||
                    mChange.ModifiedProperties.Contains( "DistributionType" ) ||
                    ( mChange.ModifiedProperties.Contains( "NumberOfLevels" ) && ( mydata.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete ) ) ||
                    mChange.ModifiedProperties.Contains( "DiscreteLevels" ) ||
                    ( mChange.ModifiedProperties.Contains( "ConstantValue" ) && !mydata.Enabled ) ) // Initial value changed => update base dp without the need for calling RefreshForEditableInputValueModification 
                {
                    // Runs synchronously with the list of modified properties.
                    CleanSystemCommand.InvokeAndWait( context, Container.ContainerReference, mChange.ModifiedProperties );
                }
            }
            else if( change is AddedDerivedParameterDataChange )
            {
                RefreshForAddedDerivedParameter( context, change as AddedDerivedParameterDataChange );
            }
            else if( change is DeletedDerivedParameterDataChange )
            {
                RefreshForDeletedDerivedParameter( context, change as DeletedDerivedParameterDataChange );
            }
            // Reached by every path except the discrete-levels rebuild above.
            return base.Refresh( context, change );
        }

        /// <summary>
        /// The active properties are the same as the applicable members, which is just MethodName.
        /// </summary>
        protected override IEnumerable<string> GetActiveProperties( IDictionary<string, object> data )
        {
            return GetApplicableMembers( data );
        }

        /// <summary>
        /// Builds a one-line description of the form "label = value : label = value". The
        /// MethodName entry shows its value alone. For example, the pairs (MethodName label, "X")
        /// and ("Seed", "3") give "X : Seed = 3".
        /// </summary>
        public override string GetModelDescription( IQueryContext context )
        {
            GetActivePropertiesCurrentValues( context, false );

            // _modelProperties is read after the call above; if it is null or empty the
            // description is empty.
            if( ( _modelProperties == null ) || ( _modelProperties.Count == 0 ) )
                return string.Empty;

            string value = string.Empty;
            foreach( Pair<string, string> pair in Commands.Addin.GetUserReadablePropertiesNamesAndValues( context, GetDataReference(), _modelProperties, false ) )
            {
                if( value.Length > 0 )
                    value += ( " : " );

                // A pair with an empty label, or with the label of the MethodName member,
                // contributes only its value.
                if( !string.IsNullOrEmpty( pair.First ) && ( pair.First != GetDataReference().GetTypeSpec( context ).GetMember( "MethodName" ).Label ) )
                    value += ( pair.First + " = " );

                value += pair.Second;
            }

            return value;
        }

        /// <summary>
        /// Once a run is done, method objects that no longer match MethodName are deleted. A ROM
        /// builder DOE then has its ROM builder properties removed, which undoes what RunInit set.
        /// </summary>
        protected override void PostRunOperations( IFullContext context )
        {
            base.PostRunOperations( context );
            DeleteObsoleteMethods( context );

            // If the current Design of Experiment has the nature of a DOE for a ROM Builder, finalize its execution
            if( _isDOEforRomBuilder == true )
            {
                RemoveRomBuilderPropertiesCommand.InvokeAndWait( context );
            }
        }

        /// <summary>
        /// For a ROM builder DOE, sets the ROM builder properties on the container before the run
        /// starts, then delegates to the parameterless RunInit overload.
        /// </summary>
        public override object RunInit( IFullContext context )
        {
            if( this._isDOEforRomBuilder == true )
            {
                SetRomBuilderPropertiesCommand.InvokeAndWait( context, this.Container.ContainerReference );
            }

            return RunInit( );
        }

        #endregion

        #region IModelDataObject members

        /// <summary>
        /// Recomputes design point state flags from the adapted object and the design set manager,
        /// then rechecks cannot-run reasons and refreshes the applicable methods before calling the
        /// base.
        /// </summary>
        public override void RefreshState_ProcessUnmanagedDataChanges( IFullContext context )
        {
            IDXContext xContext = _dxContext.AdaptedObject;

            if( Method != null )
            {
                IMethodFeature mClean = context.Project.TryBind<IMethodFeature>( Method );
                mClean.RefreshAfterParameterEdited();
            }

            // Get some design Point values
            bool bHasUnsolvedNotEditCustomDPs;
            bool bHasEditedDPs;
            int iUnsolvedCount = 0, nbEdited = 0;
            bool? bInconsistentDistributionAttributes;
            object lck = Commands.Addin.Locker;
            // All four reads happen inside one lock on Commands.Addin.Locker, the object SetMethod
            // also locks, so they see a single consistent state of the design set.
            lock( lck )
            {
                bHasUnsolvedNotEditCustomDPs = (bool)AdaptedObject.get_Setting( "ID_HAS_UNSOLVED_EDITABLE_DPS" );
                bHasEditedDPs = (bool)AdaptedObject.get_Setting( "ID_DPS_EDITED" );
                xContext.DesignSetManager.GetUnSolvedDesignPointsCount( AdaptedObject, 255, false, out iUnsolvedCount, out nbEdited );
                bInconsistentDistributionAttributes = (bool)AdaptedObject.get_Setting( "ID_InconsistentDistributionAttributes" );
            }

            // Trace: 0 unsolved and 0 edited design points make EmptyTable true; 3 unsolved make
            // it false.
            EmptyTable = ( nbEdited + iUnsolvedCount == 0 );

            State.CheckCannotRunReasons( CannotRunReasons.DOE_CustomDOEHasUnfilledEditableOutputs, bHasUnsolvedNotEditCustomDPs );
            State.CheckCannotRunReasons( CannotRunReasons.DOE_InconsistentDistributionAttributes, bInconsistentDistributionAttributes );
            State.Set( ModelStateDetails.HasEditedDesignPoints, bHasEditedDPs );
            State.Set( ModelStateDetails.HasUnsolvedDesignPoints, ( iUnsolvedCount > 0 ) );

            if( Method != null )
            {
                IMethodStateServices mState = context.Project.TryBind<IMethodStateServices>( Method );
                foreach( CannotRunReasons reason in mState.CannotRunReasonsToCheck() )
                {
                    State.CheckCannotRunReasons( reason, _dxContext.ParameterDataCache, EmptyTable );
                }
            }

            UpdateApplicableSamplingMethods();

            base.RefreshState_ProcessUnmanagedDataChanges( context );
        }

        /// <summary>
        /// Forwards parameter-cache changes to the bound method when the enabled count or a
        /// nature-related count changed, then recomputes which sampling methods apply.
        /// </summary>
        protected override void RefreshState_OnParameterDataCacheChanged( object sender, PropertiesChangedEventArgs e )
        {
            base.RefreshState_OnParameterDataCacheChanged( sender, e );

            ParameterDataCache _dataCacheState = ( sender as ParameterDataCache );
            if( _dataCacheState != null )
            {
                Dictionary<string, object> properties = e.ChangedProperties;
                // Names are taken from property expressions, so a rename of those cache properties
                // keeps these keys matching the event's dictionary.
                string nbC_nameof = PropertiesChangedEventArgs.GetPropertyName( () => _dataCacheState.HasContinuous );
                string nbD_nameof = PropertiesChangedEventArgs.GetPropertyName( () => _dataCacheState.HasDiscrete );
                string nbU_nameof = PropertiesChangedEventArgs.GetPropertyName( () => _dataCacheState.HasContinuousWithManufacturableValues );
                string nbEl_nameof = PropertiesChangedEventArgs.GetPropertyName( () => _dataCacheState.EnabledInputCount );

                if( Method != null )
                {
                    // Changes to cache properties other than these four do not refresh the method.
                    if( properties.ContainsKey( nbEl_nameof ) ||
                        properties.ContainsKey( nbC_nameof ) ||
                        properties.ContainsKey( nbU_nameof ) ||
                        properties.ContainsKey( nbD_nameof ) )
                    {
                        IMethodFeature mClean = e.Context.Project.Bind<IMethodFeature>( Method );
                        mClean.RefreshAfterParameterEdited();
                        mClean.RefreshState_OnParameterDataCacheChanged( sender, e );
                    }
                }

                UpdateApplicableSamplingMethods();
            }
        }

        /// <summary>
        /// Refreshes state right after insertion. It returns early without a bound method or DX
        /// context, and the method's own OnInsert runs last, after this model's reasons and method
        /// list are updated.
        /// </summary>
        public override void RefreshState_OnInsert()
        {
            base.RefreshState_OnInsert();

            if( ( Method == null ) || ( _dxContext == null ) )
                return;

            IQueryContext context = CurrentContext.AsQueryContext;

            IMethodFeature mClean = context.Project.TryBind<IMethodFeature>( Method );
            if( mClean != null )
            {
                mClean.RefreshAfterParameterEdited();
            }

            State.CheckWarningReasons( WarningReasons.ImportantNumberOfInput, _dxContext.ParameterDataCache.EnabledInputCount, this );

            bool? bInconsistentDistributionAttributes;
            object lck = Commands.Addin.Locker;
            lock( lck )
            {
                bInconsistentDistributionAttributes = (bool)AdaptedObject.get_Setting( "ID_InconsistentDistributionAttributes" );
            }
            State.CheckCannotRunReasons( CannotRunReasons.DOE_InconsistentDistributionAttributes, bInconsistentDistributionAttributes );

            IMethodStateServices mState = context.Project.TryBind<IMethodStateServices>( Method );
            foreach( CannotRunReasons reason in mState.CannotRunReasonsToCheck() )
            {
                State.CheckCannotRunReasons( reason, _dxContext.ParameterDataCache, EmptyTable );
            }

            UpdateApplicableSamplingMethods();

            if( mClean != null )
                mClean.RefreshState_OnInsert();
        }
        #endregion

        #region IMethodWrapper
        /// <summary>
        /// Returns the reference to the bound method data object, or null when none is bound.
        /// </summary>
        public DataReference GetMethod()
        {
            return Method;
        }

        /// <summary>
        /// Lazily built; see GetApplicableDOEMethods.
        /// </summary>
        public List<Pair<string, string>> GetMethodsList()
        {
            return GetApplicableDOEMethods();
        }

        /// <summary>
        /// Gives the bound method's caption, or an empty string when no method is bound.
        /// </summary>
        public string GetHeaderForDisplay( IQueryContext context )
        {
            string sTitle = string.Empty;
            if( Method == null )
                return sTitle;

            IMethodFeature mClean = context.Project.Bind<IMethodFeature>( Method );
            sTitle = mClean.Caption();
            return sTitle;
        }

        #endregion

        #region ISupportLogFile Members

        /// <summary>
        /// The log file is resolved per container, not per model.
        /// </summary>
        public string GetLogFileFullName( IQueryContext context )
        {
            return Commands.Addin.GetLogFileFullName( context, Container.ContainerReference );
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Binds a method object for this model. A null modelToDuplicate binds by the current
        /// MethodName. This model's own reference migrates its properties into a newly bound
        /// method. Another model's reference copies that model's method and settings when they can
        /// be duplicated, and otherwise falls back to CCD with a warning.
        /// </summary>
        public void SetMethod( IFullContext context, DataReference modelToDuplicate )
        {
            ReadOnlyDictionary<string, object> data = null;
            string errmsg = string.Empty;

            // True only for a migration of this same model, which takes the property-snapshot path
            // below.
            bool currentModel = ( ( modelToDuplicate != null ) && ( modelToDuplicate == GetDataReference() ) );

            // as this function may be called even before initializing the object
            // we cannot use the | operator as both expressions are evaluated in that case
            if( modelToDuplicate != null )
            {
                if( currentModel )
                {
                    // The current properties are read under a read lock before ResetMethodNoLock
                    // replaces the method.
                    using( Container.LockForReads( context ) )
                    {
                        // CurrentModel, use values
                        data = GetProperties();
                    }

                    MethodName = GetDOEMethodName();
                }
                else
                {
                    // The source model's container is read-locked while its method, name and type
                    // are read.
                    using( context.ContainerReadLock( modelToDuplicate.Container ) )
                    {
                        try
                        {
                            // Any exception in this block is swallowed. data stays null, so no
                            // properties are copied, but the method is still reset from the
                            // current MethodName.
                            DataReference externalMethodRef = (DataReference)context.Project.GetProperty( modelToDuplicate, "Method" );
                            IMethodFeature externalModelMethod = context.Project.Bind<IMethodFeature>( externalMethodRef );
                            string externalMethodName = (string)context.Project.GetProperty( modelToDuplicate, "MethodName" );

                            // The source method decides whether its method name can be duplicated.
                            if( externalModelMethod.CanDuplicate( externalMethodName ) )
                            {
                                data = context.Project.GetProperties( externalMethodRef );
                                DOEType = (enumDesignOfExperimentsType)context.Project.GetProperty( modelToDuplicate, "DOEType" ); // older version would fail

                                MethodName = externalMethodName;
                            }
                            else
                            {
                                // The unavailable method name is kept for the warning published at
                                // the end.
                                errmsg = externalMethodName;

                                // defaults is CCD
                                DOEType = enumDesignOfExperimentsType.eDOETYPE_CCD;
                                MethodName = MELMEDEX_CCD;
                            }
                        }
                        catch( Exception )
                        {
                            // must be an older version
                        }
                    }
                }
            }

            // The reset runs under this container's write lock.
            using( Container.LockForWrites( context ) )
            {
                // A non-null reference means a migration or duplication. That flag tells
                // ResetMethodNoLock whether a custom-plus-sampling method should refresh fully.
                ResetMethodNoLock( modelToDuplicate != null );
            }

            object solveLock = Commands.Addin.Locker;
            // Set the properties of preserving methods if possible
            if( (Method != null) && (modelToDuplicate != null) && ( data != null ) )
            {
                if( currentModel )
                {
                    BaseDOEMethodDataObject newDOEmethod = context.Project.TryBind<BaseDOEMethodDataObject>( Method );
                    if( newDOEmethod != null )
                    {
                        newDOEmethod.RetrievePropertiesValuesFromDictionary( data );
                    }

                    // Count the unsolved points
                    IDXContext xContext = _dxContext.AdaptedObject;
                    int iUnsolvedCount, nbEdited;
                    lock( solveLock )
                    {
                        // Counts design points the same way
                        // RefreshState_ProcessUnmanagedDataChanges does, so EmptyTable follows the
                        // same rule.
                        xContext.DesignSetManager.GetUnSolvedDesignPointsCount( AdaptedObject, 255, false, out iUnsolvedCount, out nbEdited );
                    }
                    EmptyTable = (nbEdited + iUnsolvedCount == 0);
                }
                else
                {
                    // For a duplicate, the source method's property dictionary is applied to the
                    // new method as writable properties.
                    IMethodFeature newMethod = context.Project.TryBind<IMethodFeature>( Method );
                    if( newMethod != null )
                    {
                        newMethod.SetWritableProperties( context, data );
                    }
                }
            }

            // Refresh state services
            if( !currentModel )
            {
                RefreshState_OnInsert();

                // Send a general error message to the log window only if there is a real problem
                if( !string.IsNullOrEmpty( errmsg ) )
                {
                    context.EventManager.PublishAndWait( EventBuilder.BuildStandardMessageEvent( MessageType.Warning, "SetMethod", ToString(), Locale.Message.Format( "{0} can not be set as Sampling Method of duplicate Design of Experiments because its extension is missing.", errmsg ),
                                                         Container.ContainerReference ) );
                }
            }
        }

        /// <summary>
        /// False when no method is bound; otherwise the bound sampling method decides.
        /// </summary>
        public bool IsCustom( IQueryContext context )
        {
            if( Method == null )
                return false;

            ISamplingMethodFeature mSampling = context.Project.Bind<ISamplingMethodFeature>( Method );
            return mSampling.HasCustomTable();
        }

        /// <summary>
        /// Ignores data and yields only MethodName, so it is the single editable and active member
        /// of this model.
        /// </summary>
        internal override IEnumerable<string> GetApplicableMembers( IDictionary<string, object> data )
        {
            yield return "MethodName"; // EDITABLE
        }

        /// <summary>
        /// Any MethodName other than the seven built-in ids counts as external. This includes null,
        /// which a string switch sends to default, and the "External" name from GetDOEMethodName.
        /// </summary>
        public bool IsExternalSampling()
        {
            switch( MethodName )
            {
                case MELMEDEX_CCD:
                case MELMEDEX_BBD:
                case MELMEDEX_OSFD:
                case MELMEDEX_USER:
                case MELMEDEX_CUSTOMOSFD:
                case MELMEDEX_SPARSEGRID:
                case MELMEDEX_LHS:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Builds the list on first use or when it is empty. Because
        /// UpdateApplicableSamplingMethods returns early on a model that is not loaded, the result
        /// can still be null.
        /// </summary>
        public List<Pair<string, string>> GetApplicableDOEMethods()
        {
            if( ( _applicableMethods == null ) || ( _applicableMethods.Count == 0 ) )
            {
                UpdateApplicableSamplingMethods();
            }

            return _applicableMethods;
        }

        /// <summary>
        /// Filters the factory's sampling definitions by the enabled parameter counts and keeps the
        /// current method even when it no longer fits.
        /// </summary>
        public void UpdateApplicableSamplingMethods()
        {
            if( !IsLoaded )
                return;

            List<BaseSamplingDefinition> applicables = Commands.Addin.SamplingFactory.GetSamplingDefinitionList();
            if( _dxContext != null )
            {
                // A definition is kept if it is the current method, or if each of its four
                // maximums covers the matching enabled count. Trace: a maximum of 10 inputs with
                // 12 enabled inputs drops it unless it is the current one. Without a DX context,
                // no filtering happens.
                applicables = applicables.FindAll( def =>
                                                        ( ( def.Id() == MethodName ) ||
                                                          ( ( def.MaximumNumberOfInputParameters() >= _dxContext.ParameterDataCache.EnabledInputCount ) &&
                                                            ( def.MaximumNumberOfDoubleParameters() >= _dxContext.ParameterDataCache.EnabledContinuousCount ) &&
                                                            ( def.MaximumNumberOfDoubleListParameters() >= _dxContext.ParameterDataCache.EnabledUsabilityCount ) &&
                                                            !( def.MaximumNumberOfIntegerListParameters() < _dxContext.ParameterDataCache.EnabledDiscreteCount ) ) ) );
            }

            _applicableMethods = new List<Pair<string, string>>();
            foreach( BaseSamplingDefinition samplingDefinition in applicables )
            {
                _applicableMethods.Add( new Pair<string, string>( samplingDefinition.Id(), samplingDefinition.Caption() ) );
            }

            // When the current method is not among the definitions, it is listed with its id also
            // used as its caption.
            if( !_applicableMethods.Exists( def => def.First == MethodName ) )
            {
                // in case existing DOE is molved from a context where current method is applicable
                // and open in a context which does not support this method
                _applicableMethods.Add( new Pair<string, string>( MethodName, MethodName ) ); // Add the current method
            }
        }
        
        /// <summary>
        /// The flag is persisted by AugmentPersistedData and drives ROM builder setup in RunInit
        /// and teardown in PostRunOperations.
        /// </summary>
        public void AllowRomBuilderSetting()
        {
            _isDOEforRomBuilder = true;
        }
        #endregion

        #region Internals

        /// <summary>
        /// Rebuilds the design point table for the current method and then publishes ChangeDOEType.
        /// </summary>
        internal void ChangeDOEType( IFullContext context )
        {
            SetupTables( context );

            DataReference doeContainer = GetDataReference();
            context.EventManager.PublishAndWait( new DXModelUpdatedEvent( doeContainer, "ChangeDOEType" ) );
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Subscribes this model to extension loaded and unloaded events; Dispose removes the same
        /// handlers.
        /// </summary>
        private void InitExtensionEvents()
        {
            // With no mediator, no handlers are attached.
            if( Commands.Addin.ExtensionMediator == null )
                return;

            Commands.Addin.ExtensionMediator.ApplicationContext.ExtensionLoaded += new System.EventHandler<ExtensionEventArgs>( OnExtensionLoaded );
            Commands.Addin.ExtensionMediator.ApplicationContext.ExtensionUnloaded += new System.EventHandler<ExtensionEventArgs>( OnExtensionUnLoaded );
        }

        /// <summary>
        /// Binds Method to an object matching MethodName and publishes ChangeDOEType. It takes no
        /// lock itself; SetMethod calls it inside Container.LockForWrites. Old method objects are
        /// left in the container here, and only DeleteObsoleteMethods removes them.
        /// </summary>
        private void ResetMethodNoLock( bool migrationOrDuplication )
        {
            #region Legacy names
            //Ugliness Part2: Confirm the methodName and translate!
            string tempName;
            // Legacy labels such as "Custom" are turned into ids, here MELMEDEX_USER, before the
            // name is compared below.
            if( _methodNames.TryGetValue( MethodName, out tempName ) )
            {
                MethodName = tempName;
            }
            #endregion

            #region DeleteOldMethod

            // The old method is detached before the new one is chosen. A sampling method first
            // drops its extension reference, and the state services are cleared.
            if( Method != null )
            {
                if( Method.Type == "SamplingMethod" )
                {
                    SamplingDataObject oSampling = CurrentContext.AsQueryContext.Project.Bind<SamplingDataObject>( Method );
                    oSampling.RemoveExtensionReference();
                }

                State.MethodStateServices = null;

                Method = null;
            }
            #endregion

            #region ReplaceMethod
            if( MethodName == MELMEDEX_CCD )
            {
                var existingCCDs = Container.GetDataObjectsByType<CCDMethodDataObject>();
                // The first existing object of this type is reused. Because earlier objects
                // survive until DeleteObsoleteMethods runs, switching CCD to OSFD and back to CCD
                // before a run rebinds the same CCD object.
                var newCCD = ( existingCCDs.Count > 0 ) ? existingCCDs.First() : new CCDMethodDataObject( this, "Method", Container );
                Method = ( newCCD as DataObject ).GetDataReference();
            }

            if( MethodName == MELMEDEX_OSFD )
            {
                var existingOSFDs = Container.GetDataObjectsByType<OSFDMethodDataObject>();
                var newOSFD = ( existingOSFDs.Count > 0 ) ? existingOSFDs.First() : new OSFDMethodDataObject( this, "Method", Container );
                Method = ( newOSFD as DataObject ).GetDataReference();
            }

            if( MethodName == MELMEDEX_BBD )
            {
                var existingBBDs = Container.GetDataObjectsByType<BBDMethodDataObject>();
                var newBBD = ( existingBBDs.Count > 0 ) ? existingBBDs.First() : new BBDMethodDataObject( this, "Method", Container );
                Method = ( newBBD as DataObject ).GetDataReference();
            }

            if( MethodName == MELMEDEX_USER )
            {
                var existingCustomDOEs = Container.GetDataObjectsByType<CustomDOEMethodDataObject>();
                var newCustom = ( existingCustomDOEs.Count > 0 ) ? existingCustomDOEs.First() : new CustomDOEMethodDataObject( this, "Method", Container );
                Method = ( newCustom as DataObject ).GetDataReference();
            }

            if( MethodName == MELMEDEX_CUSTOMOSFD )
            {
                var existingCustomDOEs = Container.GetDataObjectsByType<CustomDOEPlusSamplingDataObject>();
                var newCustom = ( existingCustomDOEs.Count > 0 ) ? existingCustomDOEs.First() : new CustomDOEPlusSamplingDataObject( this, "Method", Container );
                Method = ( newCustom as DataObject ).GetDataReference();
                // A fresh choice refreshes the custom-plus-sampling object with true; migration or
                // duplication passes false.
                newCustom.Refresh( !migrationOrDuplication );
            }

            if( MethodName == MELMEDEX_SPARSEGRID )
            {
                var existingSPGDs = Container.GetDataObjectsByType<SPGDMethodDataObject>();
                var newSPGD = ( existingSPGDs.Count > 0 ) ? existingSPGDs.First() : new SPGDMethodDataObject( this, "Method", Container );
                Method = ( newSPGD as DataObject ).GetDataReference();
            }

            if( MethodName == MELMEDEX_LHS )
            {
                var existingLHSs = Container.GetDataObjectsByType<LHSDMethodDataObject>();
                var newLHS = ( existingLHSs.Count > 0 ) ? existingLHSs.First() : new LHSDMethodDataObject( this, "Method", Container );
                Method = ( newLHS as DataObject ).GetDataReference();
            }

            // Every name outside the seven built-in ids takes the external sampling path.
            if( (MethodName != MELMEDEX_CCD) &&
                (MethodName != MELMEDEX_OSFD) &&
                (MethodName != MELMEDEX_BBD) &&
                (MethodName != MELMEDEX_USER) &&
                (MethodName != MELMEDEX_CUSTOMOSFD) &&
                (MethodName != MELMEDEX_SPARSEGRID) &&
                (MethodName != MELMEDEX_LHS))
            {
                // External sampling method
                var existingSamplings = Container.GetDataObjectsByType<SamplingDataObject>();
                // An existing sampling object is reused only when its MethodType equals the
                // current name.
                var newSampling = existingSamplings.FirstOrDefault( samplingDataObject => samplingDataObject.MethodType == MethodName );

                if( newSampling == null )
                {
                    // The extension mediator creates the sampling method; its spec and integer are
                    // handed to the new SamplingDataObject.
                    Pair<int, DataEntitySpec> specification = Commands.Addin.ExtensionMediator.ObjectManager.CreateSamplingMethod( MethodName );
                    newSampling = new SamplingDataObject( specification.Second, "Method", this, Container, specification.First, MethodName );
                }

                Method = newSampling.GetDataReference();
            }

            if( Method != null )
            {
                // If the new method offers no state services, State.MethodStateServices stays null
                // from the detach step above.
                IMethodStateServices val = CurrentContext.AsQueryContext.Project.TryBind<IMethodStateServices>( Method );
                if (val != null)
                {
                    State.MethodStateServices = val;
                }
            }

            if( Method != null )
            {
                if( Method.Type == "SamplingMethod" )
                {
                    // Set the "just created" sampling object EntityIdentifier into related DesignPoints' methodname property
                    SamplingDataObject oSampling = CurrentContext.AsQueryContext.Project.Bind<SamplingDataObject>( Method );
                    // The sampling object is refreshed with false right after binding, for a new
                    // object as well as a reused one.
                    oSampling.Refresh( false );
                }
            }

            // The event is published through the write context, so a write context must be current
            // when this runs.
            IFullContext context = CurrentContext.AsWriteContext;

            DataReference doeContainer = GetDataReference();
            context.EventManager.PublishAndWait( new DXModelUpdatedEvent( doeContainer, "ChangeDOEType" ) );
            #endregion
        }

        /// <summary>
        /// Deletes every method data object whose type differs from the current method, under the
        /// container write lock. Trace: MethodName MELMEDEX_LHS keeps LHSDMethod and deletes the
        /// six other built-in types and all SamplingMethod objects.
        /// </summary>
        private void DeleteObsoleteMethods( IFullContext context )
        {
            // Eight type names are listed; the initial capacity only sizes the list, and the list
            // grows as needed.
            List<string> types = new List<string>( 7 )
                {
                    "CCDMethod", 
                    "OSFDMethod", 
                    "BBDMethod", 
                    "CustomDOEMethod",
                    "CustomDOEPlusSampling",
                    "SPGDMethod",
                    "LHSDMethod",
                    "SamplingMethod"
                };

            using( context.ContainerWriteLock( Container.ContainerReference ) )
            {
                if( MethodName == MELMEDEX_CCD )
                {
                    types.Remove( "CCDMethod" );
                }
                else if( MethodName == MELMEDEX_OSFD )
                {
                    types.Remove( "OSFDMethod" );
                }
                else if( MethodName == MELMEDEX_BBD )
                {
                    types.Remove( "BBDMethod" );
                }
                else if( MethodName == MELMEDEX_USER )
                {
                    types.Remove( "CustomDOEMethod" );
                }
                else if( MethodName == MELMEDEX_CUSTOMOSFD )
                {
                    types.Remove( "CustomDOEPlusSampling" );
                }
                else if( MethodName == MELMEDEX_SPARSEGRID )
                {
                    types.Remove( "SPGDMethod" );
                }
                else if( MethodName == MELMEDEX_LHS )
                {
                    types.Remove( "LHSDMethod" );
                }
                else
                {
                    // For external sampling, the sampling type stays, but sampling objects for
                    // other extension methods are deleted one by one.
                    types.Remove( "SamplingMethod" );

                    var existingMethods = Container.GetDataObjectsByType<SamplingDataObject>();
                    var deletableMethods = existingMethods.Where( methObj => methObj.MethodType != MethodName ).Cast<DataObject>().ToList();
                    DXFrameworkExtensions.DeleteAndDisposeDataObjects( Container, deletableMethods );
                }

                // Every type still in the list is deleted and disposed.
                foreach( string type in types )
                {
                    DXFrameworkExtensions.DeleteAndDisposeDataObjectsByType( Container, type );
                }
            }
        }

        /// <summary>
        /// The parameter hides the MethodName field. Any name other than the seven built-in ids
        /// gives eDOETYPE_ExtSamp.
        /// </summary>
        private enumDesignOfExperimentsType GetDOEType( string MethodName )
        {
            switch( MethodName )
            {
                case MELMEDEX_CCD:
                    return enumDesignOfExperimentsType.eDOETYPE_CCD;
                case MELMEDEX_OSFD:
                    return enumDesignOfExperimentsType.eDOETYPE_OSFD;
                case MELMEDEX_BBD:
                    return enumDesignOfExperimentsType.eDOETYPE_BBD;
                case MELMEDEX_USER:
                    return enumDesignOfExperimentsType.eDOETYPE_USER;
                case MELMEDEX_CUSTOMOSFD:
                    return enumDesignOfExperimentsType.eDOETYPE_CUSTOM_OSFD;
                case MELMEDEX_SPARSEGRID:
                    return enumDesignOfExperimentsType.eDOETYPE_SPARSEGRID;
                case MELMEDEX_LHS:
                    return enumDesignOfExperimentsType.eDOETYPE_LHS;
                default:
                    return enumDesignOfExperimentsType.eDOETYPE_ExtSamp;
            }
        }

        /// <summary>
        /// The inverse of GetDOEType for the seven built-in types. eDOETYPE_ExtSamp or any other
        /// value returns the literal "External", which IsExternalSampling treats as external.
        /// </summary>
        private string GetDOEMethodName()
        {
            switch( DOEType )
            {
                case enumDesignOfExperimentsType.eDOETYPE_CCD:
                    return MELMEDEX_CCD;
                case enumDesignOfExperimentsType.eDOETYPE_OSFD:
                    return MELMEDEX_OSFD;
                case enumDesignOfExperimentsType.eDOETYPE_BBD:
                    return MELMEDEX_BBD;
                case enumDesignOfExperimentsType.eDOETYPE_USER:
                    return MELMEDEX_USER;
                case enumDesignOfExperimentsType.eDOETYPE_CUSTOM_OSFD:
                    return MELMEDEX_CUSTOMOSFD;
                case enumDesignOfExperimentsType.eDOETYPE_SPARSEGRID:
                    return MELMEDEX_SPARSEGRID;
                case enumDesignOfExperimentsType.eDOETYPE_LHS:
                    return MELMEDEX_LHS;
                default:
                    return "External";
            }
        }

        /// <summary>
        /// Looks up the DesignXplorer snapshot file type and returns the files of that type
        /// registered for the given container.
        /// </summary>
        internal static DataReferenceSet GetCachedSnapshotsFileReferences( IQueryContext context, DataContainerReference container )
        {
            DataReference fileType = GetFileTypeQuery.InvokeAndWait( context, "DesignXplorerSnapshotFileType" );
            return Commands.Addin.GetFilesOfTypeForContainer( context, container, fileType );
        }

        /// <summary>
        /// The same lookup for this model's own container.
        /// </summary>
        internal DataReferenceSet GetCachedSnapshotsFileReferences( IQueryContext context )
        {
            return GetCachedSnapshotsFileReferences( context, this.Container.ContainerReference );
        }

        /// <summary>
        /// Lazily yields the snapshot path of each design set in ID_DesignPoints and skips sets
        /// whose path is null or empty. The setting must be an IListCpp.
        /// </summary>
        internal IEnumerable<string> GetCurrentSnapshotFilePaths( IQueryContext context )
        {
            foreach( IDesignSet xIDesignSet in (IListCpp)AdaptedObject.get_Setting( "ID_DesignPoints" ) )
            {
                string designPointPath = RomBuilderUtilities.GetDesignSetSnapshotPath( context, this.Container.ContainerReference, xIDesignSet );
                if( !string.IsNullOrEmpty( designPointPath ) )
                {
                    yield return designPointPath;
                }
            }
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Acts only when a write context is current; otherwise the event is ignored. A bound
        /// sampling method is refreshed in a callback context under the container write lock, then
        /// the method list is updated and an event is published.
        /// </summary>
        void OnExtensionLoaded( object sender, ExtensionEventArgs extensionEventArgs )
        {
            if( CurrentContext.IsWriteContext )
            {
                IFullContext context = CurrentContext.AsWriteContext;
                // A model without a bound method skips the refresh.
                if( ( Method != null ) && ( Method.Type == "SamplingMethod" ) )
                {
                    using( IFullContext callbackContext = context.CreateCallbackContext() )
                    {
                        using( callbackContext.ContainerWriteLock( Container.ContainerReference ) )
                        {
                            SamplingDataObject oSampling = callbackContext.Project.Bind<SamplingDataObject>( Method );
                            oSampling.Refresh( false );
                        }
                    }
                }

                UpdateExtensionList( context );
            }
        }

        /// <summary>
        /// Acts only in a write context. Every sampling object in the container is refreshed under
        /// the write lock, whether or not it is bound, then the method list is updated.
        /// </summary>
        void OnExtensionUnLoaded( object sender, ExtensionEventArgs extensionEventArgs )
        {
            if( CurrentContext.IsWriteContext )
            {
                IFullContext context = CurrentContext.AsWriteContext;
                using( context.ContainerWriteLock( Container.ContainerReference ) )
                {
                    var existingMethods = Container.GetDataObjectsByType<SamplingDataObject>();
                    foreach( var oSampling in existingMethods )
                    {
                        oSampling.Refresh( false );
                    }
                }

                UpdateExtensionList( context );
            }
        }

        /// <summary>
        /// Recomputes the applicable methods and publishes UpdateExtensions synchronously so views
        /// can reload the list.
        /// </summary>
        private void UpdateExtensionList( IFullContext context )
        {
            UpdateApplicableSamplingMethods();

            context.EventManager.PublishAndWait( new DXModelUpdatedEvent( GetDataReference(), "UpdateExtensions", true ) );
        }

        #endregion

        #region Nested types

        /// <summary>
        /// The integer values run 1, 2, 3, then 5 to 9; no member has the value 4.
        /// </summary>
        [Melmedex.Core.DataSpecs.SpecAttribute( OptionLabels = new string[] 
            { 
                "Central Composite Design",
                "Optimal Space-Filling Design",
                "Box-Behnken Design",
                "Custom",
                "Custom + Sampling",
                "Sparse Grid Initialization",
                "Latin Hypercube Sampling Design",
                "External",
            } )]
        public enum enumDesignOfExperimentsType : int
        {
            eDOETYPE_CCD = 1,
            eDOETYPE_OSFD,
            eDOETYPE_BBD,
            eDOETYPE_USER = 5,
            eDOETYPE_CUSTOM_OSFD,
            eDOETYPE_SPARSEGRID,
            eDOETYPE_LHS,
            eDOETYPE_ExtSamp
        }

        /// <summary>
        /// The values run from 2 to 6. eCCDTYPE_FACE and eCCDTYPE_CIRCUMSCRIBED share values with
        /// FACE_CENT and ROT, so a stored 2 or 3 compares equal to both names.
        /// </summary>
        [Melmedex.Core.DataSpecs.SpecAttribute( OptionLabels = new string[] 
            { 
                "Face-Centered",
                "Rotatable",
                "VIF-Optimality",
                "G-Optimality",
                "Auto Defined"
            } )]
        public enum enumCentralCompositeDesignType
        {
            eCCDTYPE_FACE_CENT = 2,
            eCCDTYPE_ROT,
            eCCDTYPE_VIF_OPT,
            eCCDTYPE_G_OPT,
            eCCDTYPE_AUTO,
            eCCDTYPE_FACE = eCCDTYPE_FACE_CENT, // the spellings some callers use
            eCCDTYPE_CIRCUMSCRIBED = eCCDTYPE_ROT
        }

        /// <summary>
        /// Values start at 1; RetrievePropertiesValues casts the ID_OSFD_TYPE integer straight to
        /// this enum.
        /// </summary>
        [Melmedex.Core.DataSpecs.SpecAttribute( OptionLabels = new string[] 
            { 
                "Max-Min Distance",
            
                "Centered L2",
                "Maximum Entropy"
            } )]
        public enum enumOptimalSpaceFillingType
        {
            eSFDTYPE_MDIST = 1,
            eSFDTYPE_CL2,
            eSFDTYPE_MAXENT
        }

        #endregion

        #region Statics and constants

        /// <summary>
        /// The same string as the name given in the DataEntityAttribute on the class.
        /// </summary>
        public const string EntityType = "DOEModel";

        /// <summary>The type string of a DOE model.</summary>
        public const string DataModelObjectCategory = EntityType;
        /// <summary>
        /// Built-in method ids. IsExternalSampling, ResetMethodNoLock, DeleteObsoleteMethods,
        /// GetDOEType and GetDOEMethodName all switch on these same seven values, so a new built-in
        /// method must be added to each.
        /// </summary>
        public const string MELMEDEX_CCD = "MELMEDEX_CCD", MELMEDEX_OSFD = "MELMEDEX_OSFD", MELMEDEX_BBD = "MELMEDEX_BBD", MELMEDEX_USER = "MELMEDEX_USER", MELMEDEX_CUSTOMOSFD = "MELMEDEX_CUSTOMOSFD", MELMEDEX_SPARSEGRID = "MELMEDEX_SPARSEGRID",
        MELMEDEX_LHS = "MELMEDEX_LHS";

        #region Legacy type names

        /// <summary>
        /// The same text as the first seven DOEType option labels; _methodNames maps each of these
        /// to its id.
        /// </summary>
        private const string DOETYPE_CCD = "Central Composite Design";
        private const string DOETYPE_OSFD = "Optimal Space-Filling Design";
        private const string DOETYPE_BBD = "Box-Behnken Design";
        private const string DOETYPE_USER = "Custom";
        private const string DOETYPE_CUSTOM_OSFD = "Custom + Sampling";
        private const string SPARSEGRID = "Sparse Grid Initialization";
        private const string DOETYPE_LHS = "Latin Hypercube Sampling Design";

        #endregion

        #endregion

        #region Labeled properties

        /// <summary>
        /// Kept in step with MethodName by DoPropertyChange, SetWritableProperties and the version
        /// 4 migration.
        /// </summary>
        [SpecAttribute( Label = "Design of Experiments Type", Default = enumDesignOfExperimentsType.eDOETYPE_CCD, Group = "Design of Experiments", Exposure = ExposureLevel.Low )]
        public enumDesignOfExperimentsType DOEType;

        /// <summary>
        /// The id that ResetMethodNoLock binds by; any value outside the seven built-in ids means
        /// external sampling.
        /// </summary>
        [SpecAttribute( Label = "Design of Experiments Type", Default = MELMEDEX_CCD, Group = "Design of Experiments", Exposure = ExposureLevel.None )]
        public string MethodName;

        [SpecAttribute( Label = "Design Type", Group = "Design of Experiments", Exposure = ExposureLevel.Low )]
        public enumCentralCompositeDesignType CCDType;

        [SpecAttribute( Label = "Template Type", Group = "Design of Experiments", OptionLabels = new [] { "Standard", "Enhanced" }, Exposure = ExposureLevel.Low )]
        public enumCCDTemplateType CCDTemplateType;

        [SpecAttribute( Label = "Design Type", Group = "Design of Experiments", Exposure = ExposureLevel.Low )]
        public enumOptimalSpaceFillingType OSFDType;

        /// <summary>
        /// This and the other design settings below are filled from adapted-object settings in
        /// RetrievePropertiesValues.
        /// </summary>
        [SpecAttribute( Label = "Maximum Number Of Cycles", Group = "Design of Experiments", Default = 1, Min = 1, Exposure = ExposureLevel.Low )]
        public int MaxNumCycles;

        [SpecAttribute( Label = "Samples Type", Group = "Design of Experiments", OptionLabels = new string[] 
            	{	// Must be in the right order!!!
		            "CCD Samples",
		            "Linear Model Samples",		
		            "Pure Quadratic Model Samples",		
		            "Full Quadratic Model Samples",
		            "User-Defined Samples"
	            }, Exposure = ExposureLevel.Low )]
        public enumNumSampType SampType;

        [SpecAttribute( Label = "Number of Samples", Group = "Design of Experiments", Default = 1, Min = 1, Exposure = ExposureLevel.Low )]
        public int NumSamp;

        [SpecAttribute( Label = "Total Number of Samples", Group = "Design of Experiments", Default = 1, Min = 1, Exposure = ExposureLevel.High )]
        public int TotalNumSamp;

        /// <summary>
        /// Reads of this name return RandomGeneratorSeed. Data saved before version 3 is migrated
        /// by copying this field into RandomGeneratorSeed.
        /// </summary>
        [SpecAttribute( Label = "Random Seed Generator", DeprecatedAlias = "SeedValue", Group = "Design of Experiments", Default = 0, Exposure = ExposureLevel.Low )]
        public int RandomSeedGenerator;

        [SpecAttribute( Label = "Random Generator Seed", Group = "Design of Experiments", Default = 0, Exposure = ExposureLevel.Low )]
        public int RandomGeneratorSeed;

        /// <summary>
        /// Cached by design point timestamp in DoPropertyLookup; it is refreshed only when
        /// ID_DPsTimeStamp grows.
        /// </summary>
        [SpecAttribute( Default = 0, Access = SpecAccess.ReadOnly, Usage = SpecUsage.Derived, Exposure = ExposureLevel.Medium )]
        public int MinimumNumberOfDPsPerCombination;

        /// <summary>
        /// Assigned only in ResetMethodNoLock, which sets it to null and then to the newly bound
        /// method object.
        /// </summary>
        [SpecAttribute( Access = SpecAccess.ReadOnly, Usage = SpecUsage.Derived, Exposure = ExposureLevel.None )]
        public DataReference Method;

        #endregion

        #region Read-only properties

        /// <summary>
        /// A new read-only collection is built on every get.
        /// </summary>
        public override System.Collections.ObjectModel.ReadOnlyCollection<Type> SupportedChartTypes
        {
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<Type>( new [] { typeof( DesignPointsParallelChartDataObject ), typeof( DesignPointsCurvesDataObject ) } ); }
        }

        public override bool NeedsCalculateDesignSetHelper
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is set to be a Design of Experiment for a ROM Builder DOE analysis.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is set as Design of Experiment for ROM Builder; otherwise, <c>false</c>.
        /// </value>
        public bool IsDOEforRomBuilder
        {
            get { return _isDOEforRomBuilder; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// True when the design set has no unsolved and no edited design points; recomputed in
        /// RefreshState_ProcessUnmanagedDataChanges and in SetMethod.
        /// </summary>
        [SpecAttribute( Default = true, Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Medium )]
        public bool EmptyTable;

        /// <summary>
        /// Method id and caption pairs, rebuilt by UpdateApplicableSamplingMethods.
        /// </summary>
        private List<Pair<string, string>> _applicableMethods;
        /// <summary>
        /// Maps legacy labels to ids. Used by DoPropertyChange and ResetMethodNoLock; names not
        /// found in it pass through unchanged.
        /// </summary>
        private readonly Dictionary<string, string> _methodNames = new Dictionary<string, string>
                                                                {
                                                                    {DOETYPE_CCD, MELMEDEX_CCD}, 
                                                                    {DOETYPE_OSFD, MELMEDEX_OSFD}, 
                                                                    {DOETYPE_BBD, MELMEDEX_BBD}, 
                                                                    {DOETYPE_USER, MELMEDEX_USER},
                                                                    {DOETYPE_CUSTOM_OSFD, MELMEDEX_CUSTOMOSFD},
                                                                    {SPARSEGRID, MELMEDEX_SPARSEGRID},
                                                                    {DOETYPE_LHS, MELMEDEX_LHS}
                                                                };

        /// <summary>
        /// -1 means no timestamp has been read yet, so the first lookup of the minimum count always
        /// reads the setting.
        /// </summary>
        private long _lDPsTimeStamp = -1;
        /// <summary>
        /// Non-null only during RefreshPropertyValues.
        /// </summary>
        private ReadOnlyDictionary<string, object> _methodProperties;
        /// <summary>
        /// Set by AllowRomBuilderSetting or by loading persisted data; nothing in this class sets
        /// it back to false.
        /// </summary>
        private bool _isDOEforRomBuilder = false;
        #endregion
    }
}
