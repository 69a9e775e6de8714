/*
 * Duplicates a simulation setup container into a new project container by running a fixed sequence
 * of steps: create the destination container, create matching data objects in it, copy property
 * values from each source object to its destination counterpart, then the Mechanical copy, cell id
 * registration and state signalling. CreateContainer fills the protected source and destination
 * fields, and every later step reads them, so the steps must run in that order. The sequence stops
 * between steps once _Done is true. Protected helpers find model, connection and setup references,
 * start or close the source Mechanical, push analysis, solver and directory changes into a
 * Mechanical environment, and copy files between system directories.
 */
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Base class that duplicates a simulation setup 
    /// </summary>
    public class DuplicateSetupBase : IDuplicateOperation
    {
        /// <summary>
        /// The duplicate request. Its source container, new name, system properties, upstream
        /// replacement map, CanDestroySourceData flag and CreatedContainer slot drive every step.
        /// </summary>
        protected DuplicateSetup _DuplicateSetup;
        protected IFullContext _Context;
        /// <summary>
        /// Checked by Duplicate after each step. This class only ever sets it to false, so only a
        /// derived class can cut the sequence short by setting this protected field.
        /// </summary>
        protected bool _Done;
        /// <summary>
        /// Shared lookup helper built once from the context. It resolves entities and source
        /// containers for the close, start and model lookups below.
        /// </summary>
        protected DataSourceHelper _DataSourceHelper;

        /// <summary>
        /// The destination and source container fields stay null until CreateContainer runs, and
        /// every later step dereferences them.
        /// </summary>
        protected DataObjectContainer _containerDestination;
        protected DataContainerReference _containerRefDestination;
        protected DataObjectContainer _containerSource;
        protected DataContainerReference _containerRefSource;

        /// <summary>
        /// Did we start the source Mechanical?
        /// </summary>
        bool _startedMechanicalEditor;

        /// <summary>
        /// Ctor
        /// </summary>
        public DuplicateSetupBase(DuplicateSetup duplicateSetup, IFullContext context)
        {
            _DuplicateSetup = duplicateSetup;
            _Context = context;
            _Done = false;
            _DataSourceHelper = new DataSourceHelper(_Context);
            _startedMechanicalEditor = false;
        }

        /// <summary>
        /// Close mechanical if it is was hopen for this duplicate operation
        /// </summary>
        public void CloseMechanicalEditor()
        {
            // Saves and closes only when ThrowExceptionIfMechanicalHasNoLicense decided that this
            // operation launched the editor. A Mechanical that was already running is left open.
            if (_startedMechanicalEditor)
            {
                // Finds the SimulationModel container that feeds the setup being duplicated. If
                // none is found, nothing is closed even when the flag is set.
                DataContainerReference modelRef = _DataSourceHelper.GetSourceContainer(_DuplicateSetup.Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
                if (modelRef != null)
                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(_Context, modelRef);
            }
        }

        /// <summary>
        /// Is the operation done?
        /// </summary>
        /// <returns></returns>
        public bool IsDone()
        {
            // Stays false unless a derived class sets the protected _Done field.
            return _Done;
        }

        /// <summary>
        /// Main call, create the container and then even more things inside the already created container
        /// </summary>
        void IDuplicateOperation.Duplicate()
        {
            // Each step relies on state left by the one before it: CreateContainer sets the
            // container fields, CreateDataObjects fills the destination that CopyDataObjects
            // reads, and so on. The IsDone check after each step lets a step end the whole
            // operation.
            CreateContainer();
            if (IsDone()) return;

            CreateDataObjects();
            if (IsDone()) return;
            CopyDataObjects();
            if (IsDone()) return;
            CopySetup();
            if (IsDone()) return;
            RegisterCellIds();
            if (IsDone()) return;
            // Runs only if no earlier step marked the operation done, so the new container is
            // flagged and signalled only after everything has been copied.
            RefreshCellState();
        }

        /// <summary>
        /// Start Mechanical on the source if it is not loaded yet.
        /// This might fail if there is no license or the source has been deleted
        /// </summary>
        protected void ThrowExceptionIfMechanicalHasNoLicense()
        {
            // Without a MechanicalModel entity for the source setup, nothing is started and the
            // started-editor flag stays false.
            DataReference modelRefSource = _DataSourceHelper.GetEntity(_DuplicateSetup.Container, "MechanicalModel");
            if (modelRefSource != null)
            {
                // Assumes this operation will be the one to start Mechanical. The assumption is
                // reversed below when a connection exists and is already running.
                _startedMechanicalEditor = true;
                var connectionRef = _DataSourceHelper.GetEntity(modelRefSource.Container, "SimulationConnection");
                if (connectionRef != null)
                {
                    var sc = Addin.GetSimulationConnectionObject(_Context, connectionRef);
                    // Example: a connection whose IsRunning() is true gives false here, so
                    // CloseMechanicalEditor later leaves that user's session open.
                    _startedMechanicalEditor = !sc.IsRunning();
                }
                // Starts and initializes Mechanical on the source model container whatever the
                // flag says. Any failure, such as a missing license or a deleted source, surfaces
                // from this call.
                ExternalProcessHandlers.StartAndInitializeSimulation(_Context, modelRefSource.Container, true, true, false, false, false); // Start the source Mechanical
            }
        }

        /// <summary>
        /// Clean up data transfer links of the duplicated container
        /// </summary>
        protected virtual void CleanupDataTransferLinks()
        {
        }

        /// <summary>
        /// Create a container, set this state and return it
        /// </summary>
        public virtual void CreateContainer()
        {
            // Creates a fresh SimulationSetup container object. Its data objects are added
            // afterwards by CreateDataObjects.
            DataObjectContainer destinationContainer = Addin.CreateDataContainer("Melmedex.Simulation.Core.Addin:SimulationSetup");
            _containerDestination = destinationContainer;
            // Registers the container in the project under the requested name. The returned
            // reference is what later steps lock, query and signal on.
            _containerRefDestination = _Context.Project.AddContainer(destinationContainer, _DuplicateSetup.Name, SimulationStringConstants.szMagicKey);
            // Hands the new container reference back to the caller through the request's
            // CreatedContainer slot.
            _DuplicateSetup.CreatedContainer.SetIfNotNull(_containerRefDestination);

            _containerRefSource = _DuplicateSetup.Container;
            // The cast throws InvalidCastException if the project returns a container object of
            // another type for the source reference.
            _containerSource = (DataObjectContainer)_Context.Project.GetContainerObject(_containerRefSource, SimulationStringConstants.szMagicKey);
        }

        /// <summary>
        /// Create simulation organizer data objects that we are planning to fill in
        /// </summary>
        public virtual void CreateDataObjects()
        {
            //Create system type object
            TemplatesLoader.SystemClass systemClassBuff = Addin.GetSystemType2(_DuplicateSetup.AllSystemProperties);
            // The delimited system type combination names the new SystemTypeObject and is passed
            // on to its initialization.
            String delimitedSystemTypeCombination = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(systemClassBuff);
            // The SystemTypeObject is created before the loop, whatever the source holds. Source
            // SystemTypeObjects are therefore skipped below, so the destination never gets two.
            SystemTypeObject systemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(_Context, "SystemClass for " + delimitedSystemTypeCombination, _containerDestination);
            // Unique directory path for the new system, derived from the same system properties
            // that UpdateData and the file-copy helpers use later.
            String sDelimitedSystemAttributesForUniqueDirPath = Addin.GetUniqueSystemDir(_DuplicateSetup.AllSystemProperties);
            // Requires AllSystemProperties to be a Dictionary<string, List<string>> with at least
            // one "SystemName" entry. Otherwise the cast, the key lookup or the [0] index throws.
            Addin.InitSystemTypeObject(_Context, systemClassBuff, delimitedSystemTypeCombination, systemTypeObject, ((Dictionary<string, List<string>>)_DuplicateSetup.AllSystemProperties)["SystemName"][0], sDelimitedSystemAttributesForUniqueDirPath);

            //Create Setup Entity from the template we are using from the template XML
            IEnumerable<DataObject> sourceObjects = _containerSource.GetAllDataObjects();
            // Mirrors the source's object kinds in the destination. Some kinds are recreated
            // empty, some are built from the new system type, and others are skipped. Any unlisted
            // type throws, so adding a new data object type to setups means adding a branch here
            // and in CopySetupContainerData.
            foreach (var sourceObject in sourceObjects)
            {
                // Branches with empty bodies mark types that are known but not recreated here.
                // They exist only so that these types do not fall through to the throw.
                if (sourceObject is SystemTypeObject) { }
                else if (sourceObject is DynamicSetupData)
                {
                    // The setup data entity type comes from the new SystemTypeObject, not from the
                    // source object, so the destination's setup data matches the requested system.
                    DynamicSetupData setupDataBuff = SimDataModelHelper.CreateDataObject<DynamicSetupData>(_Context, systemTypeObject.SetupDataEntityType, "SetupData for " + systemTypeObject.DelimitedSystemTypeCominbation, _containerDestination);
                }
                else if (sourceObject is DynamicSetupObject)
                {
                    // A source setup object triggers creation of the setup objects for the new
                    // system type, rather than a copy of the source object.
                    CreateSetupContainer.CreateDataObjects(_Context, _containerDestination, systemTypeObject);
                }
                else if (sourceObject is ContainerConnections) { }
                else if (sourceObject is DynamicParameterObject) { }
                else if (sourceObject is SimulationSetupFile)
                {
                    // Recreated under the same name as the source object. Property values are not
                    // copied here.
                    SimDataModelHelper.CreateDataObject<SimulationSetupFile>(_Context, sourceObject.Name, _containerDestination);
                }
                else if (sourceObject is SystemCouplingSetupDataTransferProvider)
                {
                    SimDataModelHelper.CreateDataObject<SystemCouplingSetupDataTransferProvider>(_Context, sourceObject.Name, _containerDestination);
                }
                else if (sourceObject is SystemCouplingParticipant) { }
                else if (sourceObject is SystemCouplingRegion) { }
                else if (sourceObject is SystemCouplingVariable) {  }
                else if (sourceObject is DesignAssessmentSetupSettingsEntity)
                {
                    SimDataModelHelper.CreateDataObject<DesignAssessmentSetupSettingsEntity>(_Context, sourceObject.Name, _containerDestination); 
                }                
                else if (sourceObject is DynamicPhysicsTypeObject)
                {
                    // Example: a source physics type object whose DefaultPhysics is P produces a
                    // destination object named "PhysicsType" built with P. Its other properties
                    // are copied later by CopyPhysicsTypeObject.
                    DynamicPhysicsTypeObject physicsType = sourceObject as DynamicPhysicsTypeObject;
                    // Of the objects created in this loop, only this one is built inside an
                    // explicit write lock on the destination container.
                    using (_Context.ContainerWriteLock(_containerRefDestination))
                    {
                        var physicsTypeObject = new DynamicPhysicsTypeObject(physicsType.DefaultPhysics, "PhysicsType", _containerDestination);
                    }
                }
                else
                {
                    // Throw on unknown objects to catch unexpected duplicates.
                    String sExceptionMessage = "DuplicateSetup->CreateDataObjects Failed. Unknown DataObject : " + sourceObject.GetType().ToString();
                    // Aborts the whole duplicate, because Duplicate does not catch it. The
                    // destination container already added to the project stays in place.
                    throw new InvalidOperationException(sExceptionMessage);
                }
            }
        }

        /// <summary>
        /// Copy "bits" of data
        /// </summary>
        public virtual void CopyDataObjects()
        {
            // Copies values only, so it requires CreateDataObjects to have built the destination
            // objects first.
            CopySetupContainerData();
        }

        /// <summary>
        /// Copy the entire Mechanical scope
        /// </summary>
        public virtual void CopySetup()
        {
        }

        /// <summary>
        /// Register the cell ids to the new system with the help of the Workbench application through ServerIfc
        /// </summary>
        public virtual void RegisterCellIds()
        {
        }

        /// <summary>
        /// Refresh the state signaling
        /// </summary>
        public virtual void RefreshCellState()
        {
            // The container is marked as holding significant data before the refresh and
            // outputs-generated signals are sent for it.
            _Context.Project.SetContainsSignificantData(_containerRefDestination);
            StateSignaling.SignalRefreshed(_Context, _containerRefDestination);
            // Signals that the "SimulationSetup" outputs of the new container are generated.
            StateSignaling.SignalOutputsGenerated(_Context, _containerRefDestination, "SimulationSetup");
        }

        /// <summary>
        /// Copy DataObjects since we need the source and destination pair. 
        /// Note that the data is changed ONLY at the source. 
        /// When object has a Mechanical filename, the destination is OUT OF SYNC only then, and we have to update it!
        /// </summary>
        private void CopySetupContainerData()
        {
            //first get the source object
            IEnumerable<DataObject> sourceObjects = _containerSource.GetAllDataObjects();
            // Each variable holds the last source object of its type. If a type appears more than
            // once, earlier ones are ignored, and a type that is absent stays null.
            SystemTypeObject systemTypeObjectSource = null;
            DynamicSetupData setupSourceData = null;
            DynamicSetupObject setupSource = null;
            ContainerConnections containerConnectionsSource = null;
            DesignAssessmentSetupSettingsEntity daSettingsSource = null;
            DynamicPhysicsTypeObject solutionSource = null;
            // Uses the same type list as CreateDataObjects, so an unknown source type fails here
            // as well as there.
            foreach (var sourceObject in sourceObjects)
            {
                if (sourceObject is SystemTypeObject)
                {
                    systemTypeObjectSource = sourceObject as SystemTypeObject;
                }
                else if (sourceObject is DynamicSetupData)
                {
                    setupSourceData = sourceObject as DynamicSetupData;
                }
                else if (sourceObject is DynamicSetupObject)
                {
                    setupSource = sourceObject as DynamicSetupObject;
                }
                else if (sourceObject is ContainerConnections)
                {
                    containerConnectionsSource = sourceObject as ContainerConnections;
                }
                else if (sourceObject is DynamicParameterObject) { }
                else if (sourceObject is SimulationSetupFile) { }
                else if (sourceObject is SystemCouplingSetupDataTransferProvider) { }
                else if (sourceObject is SystemCouplingParticipant) { }
                else if (sourceObject is SystemCouplingRegion) { }
                else if (sourceObject is SystemCouplingVariable) { }
                else if (sourceObject is DesignAssessmentSetupSettingsEntity)
                {
                    daSettingsSource = sourceObject as DesignAssessmentSetupSettingsEntity;
                }
                else if (sourceObject is DynamicPhysicsTypeObject)
                {
                    solutionSource = sourceObject as DynamicPhysicsTypeObject;
                }
                else
                {
                    string message = "CopySetupContainerData: Unknown source type to duplicate : " + sourceObject.GetType().ToString();
                    throw new InvalidOperationException(message);
                }
            }

            //then grab the destination objects
            IEnumerable<DataObject> destinationObjects = _containerDestination.GetAllDataObjects();
            // The destination objects are collected the same way, so each source object can be
            // paired with its counterpart by type.
            SystemTypeObject systemTypeObjectDest = null;
            DynamicSetupData setupDestData = null;
            DynamicSetupObject setupDest = null;
            ContainerConnections containerConnectionsDest = null;
            DesignAssessmentSetupSettingsEntity daSettingsDest = null;
            DynamicPhysicsTypeObject solutionDest = null;
            // The destination has no DynamicParameterObject branch, so such an object in the
            // destination reaches the throw below.
            foreach (var destinationObject in destinationObjects)
            {
                if (destinationObject is SystemTypeObject)
                {
                    systemTypeObjectDest = destinationObject as SystemTypeObject;
                }
                else if (destinationObject is DynamicSetupData)
                {
                    setupDestData = destinationObject as DynamicSetupData;
                }
                else if (destinationObject is DynamicSetupObject)
                {
                    setupDest = destinationObject as DynamicSetupObject;
                }
                else if (destinationObject is ContainerConnections)
                {
                    containerConnectionsDest = destinationObject as ContainerConnections;
                }
                else if (destinationObject is SimulationSetupFile) { }
                else if (destinationObject is SystemCouplingSetupDataTransferProvider) { }
                else if (destinationObject is DesignAssessmentSetupSettingsEntity)
                {
                    daSettingsDest = destinationObject as DesignAssessmentSetupSettingsEntity;
                }
                else if (destinationObject is SystemCouplingParticipant) { }
                else if (destinationObject is SystemCouplingRegion) { }
                else if (destinationObject is SystemCouplingVariable) { }
                else if (destinationObject is DynamicPhysicsTypeObject)
                {
                    solutionDest = destinationObject as DynamicPhysicsTypeObject;
                }
                else
                {
                    string message = "CopySetupContainerData: Unknown destionation type to duplicate : " + destinationObject.GetType().ToString();
                    throw new InvalidOperationException(message);
                }
            }

            // System type display strings are copied only when the source data may not be
            // destroyed. Otherwise the destination keeps the values set by InitSystemTypeObject.
            if (!_DuplicateSetup.CanDestroySourceData)
            {
                // CopySystemTypeObject dereferences both arguments, so both system type objects
                // must exist at this point.
                CopySystemTypeObject(systemTypeObjectDest, systemTypeObjectSource);
            }
            // CopyDynamicSetupData has no null checks of its own, so both the source and
            // destination DynamicSetupData must have been found.
            CopyDynamicSetupData(setupDestData, setupSourceData);
            CopyDynamicSetupObject(setupDest, setupSource);
            // Null members of a pair are handled inside the individual copy helpers, which return
            // early where they check.
            CopyContainerConnections(containerConnectionsDest, containerConnectionsSource);
            CopyDesignAssessmentEntity(daSettingsDest, daSettingsSource);
            CopyPhysicsTypeObject(solutionDest, solutionSource);
        }

        /// <summary>
        /// Copies SolverTarget and UserAttributeFile from the source design-assessment settings to
        /// the destination through their data references. It does nothing when either side is
        /// missing, for example when a setup has no design-assessment settings.
        /// </summary>
        private void CopyDesignAssessmentEntity(DesignAssessmentSetupSettingsEntity daSettingsDest, DesignAssessmentSetupSettingsEntity daSettingsSource)
        {
            if (daSettingsDest == null) return;
            if (daSettingsSource == null) return;

            DataReference daSettingsSourceDataRef = daSettingsSource.GetDataReference();
            DataReference daSettingsDestDataRef = daSettingsDest.GetDataReference();

            string sSolverTarget = "";
            string sUserAttributeFile = "";

            sSolverTarget = DataModelHelper.GetProperty<string>(_Context, daSettingsSourceDataRef, "SolverTarget");
            sUserAttributeFile = DataModelHelper.GetProperty<string>(_Context, daSettingsSourceDataRef, "UserAttributeFile");

            DataModelHelper.SetProperty<string>(_Context, daSettingsDestDataRef, "SolverTarget", sSolverTarget);
            DataModelHelper.SetProperty<string>(_Context, daSettingsDestDataRef, "UserAttributeFile", sUserAttributeFile);
        }

        /// <summary>
        /// Copies the three display strings from source to destination by direct assignment. Both
        /// objects must be non-null.
        /// </summary>
        private void CopySystemTypeObject(SystemTypeObject systemTypeObjectDest, SystemTypeObject systemTypeObjectSource)
        {
            systemTypeObjectDest.AnalysisTypeDisplayString = systemTypeObjectSource.AnalysisTypeDisplayString;
            systemTypeObjectDest.PhysicsTypeDisplayString = systemTypeObjectSource.PhysicsTypeDisplayString;
            systemTypeObjectDest.SolverTypeDisplayString = systemTypeObjectSource.SolverTypeDisplayString;
        }

        /// <summary>
        /// Replaces the destination physics type's properties with the source's property set. The
        /// replacement happens under a write lock on the destination container, and the method does
        /// nothing when either object is null.
        /// </summary>
        public void CopyPhysicsTypeObject( DynamicPhysicsTypeObject solutionDest, DynamicPhysicsTypeObject solutionSource)
        {
            if (solutionDest == null) return;
            if (solutionSource == null) return;

            using (_Context.ContainerWriteLock(_containerRefDestination))
            {
                // Reads the source properties and writes them in a single SetProperties call while
                // the lock is held.
                solutionDest.SetProperties(solutionSource.GetProperties());
            }
        }

        /// <summary>
        /// Set the properties @ destination from the source
        /// </summary>
        /// <param name="setupDest"></param>
        /// <param name="setupSource"></param>
        private void CopyDynamicSetupData(DynamicSetupData setupDest, DynamicSetupData setupSource)
        {
            // Both arguments are dereferenced at once, so both must be non-null. Only the
            // TransferType property is carried over.
            DataReference sourceDataRef = setupSource.GetDataReference();
            DataReference destDataRef = setupDest.GetDataReference();
            
            string sTransferType = "";
            sTransferType = DataModelHelper.GetProperty<string>(_Context, sourceDataRef, "TransferType");            
            DataModelHelper.SetProperty<string>(_Context, destDataRef, "TransferType", sTransferType);
        }

        /// <summary>
        /// Add the source setup to the destination container
        /// 
        /// </summary>
        /// <param name="setupDest"></param>
        /// <param name="setupSource"></param>
        private void CopyDynamicSetupObject(DynamicSetupObject setupDest, DynamicSetupObject setupSource)
        {
            // Returns without copying anything when either setup object is missing.
            if (setupDest == null) return;
            if (setupSource == null) return;

            // The environment state and the attention flag are copied by direct assignment, before
            // any of the property-based values.
            setupDest.EnvironmentState = setupSource.EnvironmentState;
            setupDest.AttentionRequired = setupSource.AttentionRequired;
            //Copy external Loads
            foreach (ExternalLoadData loadData in setupSource.ListExternalLoads)
            {
                // Only loads that implement ICloneable are copied, each as its own clone.
                // Non-cloneable loads are silently left out.
                ICloneable clone = loadData as ICloneable;
                if (clone != null)
                {
                    ExternalLoadData newLoadData = (ExternalLoadData)clone.Clone();
                    // Clones are appended to the destination's existing list, which is not cleared
                    // first. Loads already present stay, and the new ones follow them.
                    setupDest.ListExternalLoads.Add(newLoadData);
                }
            }

            // The design-assessment file reference is assigned as is, so both setups point at the
            // same file entry. CopyDesignAssessmentFiles copies the file on disk separately.
            setupDest.DesignAssessmentFileRef = setupSource.DesignAssessmentFileRef;
            
            //Get DataReferences For Properties
            DataReference sourceSetupDataRef = setupSource.GetDataReference();
            DataReference destSetupDataRef = setupDest.GetDataReference();
            
            // The defaults are overwritten at once by the source values read below.
            int nEnvironmentId = -1;
            bool isCreating = false;
            bool isSetupOnly = false;
            string connectionGuid = "";

            //Getting old setup strings from currently used setup object
            nEnvironmentId = DataModelHelper.GetProperty<int>(_Context, sourceSetupDataRef, "EnvironmentId");
            // EnvironmentId, IsCreating, SetupOnly and ConnectionGUID are read through the data
            // model rather than as object members, and are written back the same way.
            isCreating = DataModelHelper.GetProperty<bool>(_Context, sourceSetupDataRef, "IsCreating");
            isSetupOnly = DataModelHelper.GetProperty<bool>(_Context, sourceSetupDataRef, "SetupOnly");
            connectionGuid = DataModelHelper.GetProperty<string>(_Context, sourceSetupDataRef, "ConnectionGUID");

            //Setting strings to the new active setup
            DataModelHelper.SetProperty<int>(_Context, destSetupDataRef, "EnvironmentId", nEnvironmentId);
            DataModelHelper.SetProperty<bool>(_Context, destSetupDataRef, "IsCreating", isCreating);
            // SetupOnly goes through SetIsSetupOnlyInvoker and waits for it to finish, unlike the
            // other three values, which use SetProperty directly.
            SetIsSetupOnlyInvoker.InvokeAndWait(_Context, destSetupDataRef, isSetupOnly);
            DataModelHelper.SetProperty<string>(_Context, destSetupDataRef, "ConnectionGUID", connectionGuid);
        }

        private void CopyContainerConnections(ContainerConnections containerConnectionsDest, ContainerConnections containerConnectionsSource)
        {
        }

        /// <summary>
        /// Scans the upstream replacement map for a replacement container of type SimulationModel.
        /// It fills the ref arguments with that container's first SimulationConnection reference,
        /// its connection object and its first MechanicalModel reference.
        /// </summary>
        protected void GetConnections(ref SimulationConnection connectionObjectCurrent, ref DataReference connectionRefCurrent, ref DataReference modelRefCurrent)
        {
            // The map must be non-null, or the foreach throws. If no SimulationModel container is
            // found, the ref arguments keep the values the caller passed in.
            foreach (var kvp in _DuplicateSetup.UpstreamContainerMap)
            {
                DataContainerReference sourceContainerRef = kvp.Key;
                DataContainerReference destinationContainerRef = kvp.Value;
                // Here kvp.Value contains 'replacement' container whereas kvp.Key contains the source objects

                string containerType = _Context.Project.GetContainerType(destinationContainerRef);
                if (containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    IEnumerable<DataReference> connectionRefList = ProjectSchematicHelper.GetDataReferencesByType(_Context, destinationContainerRef, "SimulationConnection");
                    connectionRefCurrent = connectionRefList.TryFirst();
                    // The connection object is looked up from a reference that TryFirst returns,
                    // so that reference may be null when the container has no connection.
                    connectionObjectCurrent = Addin.GetSimulationConnectionObject(_Context, connectionRefCurrent);

                    IEnumerable<DataReference> modelRefList = ProjectSchematicHelper.GetDataReferencesByType(_Context, destinationContainerRef, "MechanicalModel");
                    modelRefCurrent = modelRefList.TryFirst();
                }
                // The scan stops once all three values are found. Otherwise a later
                // SimulationModel container overwrites them.
                if (connectionObjectCurrent != null && connectionRefCurrent != null && modelRefCurrent != null)
                    break;
            }
        }

        /// <summary>
        /// Gives the source container's MechanicalModel entity only when there are no upstream
        /// replacements. For example, a non-empty UpstreamContainerMap returns null.
        /// </summary>
        protected DataReference GetModelRefSource()
        {
            DataReference modelRefSource = null;
            if (_DuplicateSetup.UpstreamContainerMap == null || _DuplicateSetup.UpstreamContainerMap.Count == 0)
                modelRefSource = _DataSourceHelper.GetEntity(_containerRefSource, "MechanicalModel");

            return modelRefSource;
        }

        /// <summary>
        /// Returns the first MechanicalModel reference of the first SimulationModel replacement
        /// container in the map. It returns null when no such container exists.
        /// </summary>
        protected DataReference GetModelRefCurrent()
        {
            foreach (var kvp in _DuplicateSetup.UpstreamContainerMap)
            {
                DataContainerReference destinationContainerRef = kvp.Value;
                string containerType = _Context.Project.GetContainerType(destinationContainerRef);
                if (containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    IEnumerable<DataReference> modelRefList = ProjectSchematicHelper.GetDataReferencesByType(_Context, destinationContainerRef, "MechanicalModel");
                    DataReference modelRefCurrent = modelRefList.TryFirst();
                    // Returns at the first SimulationModel container even when it has no
                    // MechanicalModel, so later containers are not examined.
                    return modelRefCurrent;
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the source setup entity via its setup entity type. It returns null when that
        /// type is null or empty.
        /// </summary>
        protected DataReference GetSourceSetupReference()
        {
            string sourceSetupType = _DataSourceHelper.GetSimulationSetupEntityType(_containerRefSource);
            if (string.IsNullOrEmpty(sourceSetupType))
                return null;
            DataReference sourceSetupRef = _DataSourceHelper.GetEntity(_containerRefSource, sourceSetupType);
            return sourceSetupRef;
        }

        /// <summary>
        /// Follows a chain from the destination's system type, to its SetupEntityType property, to
        /// the first destination entity of that type. It returns null as soon as any link is
        /// missing.
        /// </summary>
        protected DataReference GetCreatedSetupReference()
        {
            DataReference destSystemTypeRef = Queries.GetSystemType.InvokeAndWait(_Context, _containerRefDestination).TryFirst();
            // No system type in the destination means there is no setup type to look up.
            if (destSystemTypeRef == null)
                return null;
            string destinationSetupType = DataModelHelper.GetProperty<string>(_Context, destSystemTypeRef, "SetupEntityType");
            if (string.IsNullOrEmpty(destinationSetupType))
                return null;
            IEnumerable<DataReference> destSetupRefList = ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, destinationSetupType);
            if (!destSetupRefList.IsEmpty())
            {
                DataReference destSetupRef = destSetupRefList.First();
                return destSetupRef;
            }
            return null;
        }

        /// <summary>
        /// Delegates starting Mechanical for the source container to Addin and returns that
        /// connection.
        /// </summary>
        protected SimulationConnection StartTheSourceMechanical()
        {
            return Addin.StartTheMechanical(_containerRefSource, _Context, _DataSourceHelper);
        }

        /// <summary>
        /// Updata the cached duplicate data 
        /// </summary>
        protected void UpdateCachedDuplicateData(SimulationConnection connectionObject, int nEnvId)
        {
            // Sets static state shared through Addin.StaticHelper, which persists beyond this
            // operation. The flag is set before the result id is fetched from Mechanical for the
            // given environment.
            Addin.StaticHelper._bCachedDataDuringDuplicate = true;
            Addin.StaticHelper._cachedDuplicateData.ResultId = connectionObject.MechanicalApplicationApi.GetResultId(nEnvId);
        }

        /// <summary>
        /// Update existing Mechanical system settings in the duplicated container.
        /// </summary>
        /// <param name="connectionObject"></param>
        /// <param name="envId"></param>
        protected void UpdateData(SimulationConnection connectionObject, int envId)
        {
            // The physics, analysis and solver types are read from the requested system
            // properties. The "source" prefix refers to those properties, and the values are
            // pushed into environment envId.
            string sourcePhysicsType = Addin.GetPhysicsType((Dictionary<string, List<string>>)_DuplicateSetup.AllSystemProperties);
            string sourceAnalysisType = Addin.GetAnalysisType((Dictionary<string, List<string>>)_DuplicateSetup.AllSystemProperties);
            string sourceSolverType = Addin.GetSolverType((Dictionary<string, List<string>>)_DuplicateSetup.AllSystemProperties);
            connectionObject.MechanicalApplicationApi.ChangeAnalysisType(envId, sourcePhysicsType, sourceAnalysisType);
            connectionObject.MechanicalApplicationApi.ChangeSolverType(envId, sourceSolverType);
            // The enhanced model project directory moves from the source system id to the new
            // unique system directory, and then the environment's project directory is pointed at
            // the same partial path.
            string sSourceSystemId = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            string destinationSystemPartialPath = Addin.GetUniqueSystemDir(_DuplicateSetup.AllSystemProperties);
            DirectoryHelper.ChangeEnhancedModelProjectDirectory(_Context, connectionObject, sSourceSystemId, destinationSystemPartialPath);
            DirectoryHelper.SetProjectDirectory2(_Context, connectionObject, envId, destinationSystemPartialPath);

            //Now we have fixed locations, so we can register the duplicated system cell to the project
            DataReference destSetupRefCreated = GetCreatedSetupReference();
            // Without a created setup reference the environment id is not recorded and the cell is
            // not registered. The directory changes above remain.
            if (destSetupRefCreated != null)
            {
                DataModelHelper.SetProperty<int>(_Context, destSetupRefCreated, "EnvironmentId", envId);
                // The environment id is stored on the new setup before that setup is registered as
                // a Mechanical model cell for the environment.
                connectionObject.CellRegisterDSId(envId, WB2CellType.WB_MECHANICAL_MODEL, destSetupRefCreated);
            }
        }

        /// <summary>
        /// Copies the files assigned to Import Loads Files
        /// </summary>
        protected void CopyImportLoadFiles()
        {
            // sourceModelRef getPath
            string sSourceSystemId = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            // The source MECH directory is located by the source system id, while the destination
            // below is located by the unique system directory of the requested properties.
            string sourceSystemPath = _Context.Project.FileManager.GetActiveAddinDirectoryPath(sSourceSystemId, "MECH");

            string destinationSystemPartialPath = Addin.GetUniqueSystemDir(_DuplicateSetup.AllSystemProperties);
            string destinationSystemPath = _Context.Project.FileManager.GetActiveAddinDirectoryPath(destinationSystemPartialPath, "MECH");            
            // Note that the destination path is passed first and the source path second.
            Addin.CopyImportLoadFiles(destinationSystemPath, sourceSystemPath);
        }

        /// <summary>
        /// Copies the files assigned to Design Assessment Files Files
        /// </summary>
        protected void CopyDesignAssessmentFiles()
        {
            // sourceModelRef getPath
            string sSourceSystemId = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            string sourceSystemPath = _Context.Project.FileManager.GetActiveAddinDirectoryPath(sSourceSystemId, "MECH");

            string destinationSystemPartialPath = Addin.GetUniqueSystemDir(_DuplicateSetup.AllSystemProperties);
            string destinationSystemPath = _Context.Project.FileManager.GetActiveAddinDirectoryPath(destinationSystemPartialPath, "MECH");
            
            // Builds its own helper instead of using the shared _DataSourceHelper.
            DataSourceHelper dataSourceHelper = new DataSourceHelper(_Context);
            DataReference sourceSetupRef = dataSourceHelper.GetEntity(_containerRefSource, dataSourceHelper.GetSimulationSetupEntityType(_containerRefSource));

            // Reads the source setup's design-assessment file entry, then that entry's Location,
            // which is the full source file path.
            DataReference daFileRef = DataModelHelper.GetProperty<DataReference>(_Context, sourceSetupRef, "DesignAssessmentFileRef");
            string fileWithPath = DataModelHelper.GetProperty<string>(_Context, daFileRef, "Location");
            string fileOnly  = Path.GetFileName(fileWithPath);

            // Only the file name is kept. For example, a Location ending in "assess.xml" becomes
            // destinationSystemPath, then the separator, then "assess.xml".
            string fileToCopy = destinationSystemPath + Path.DirectorySeparatorChar + fileOnly;
            // Overwrites any existing file of that name in the destination directory. File.Copy
            // throws if the source file does not exist.
            File.Copy(fileWithPath, fileToCopy,true);
        }
    }
}
