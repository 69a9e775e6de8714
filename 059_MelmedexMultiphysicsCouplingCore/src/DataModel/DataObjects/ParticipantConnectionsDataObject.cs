using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text;

using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.Queries;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.MultiphysicsCoupling.Wrappers;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    /// <summary>
    /// Name = CouplingPartcipantConnectionsDataObject
    /// Exposure = Scriptable
    /// Represents the data for the ParticipantConnections node in the tree.
    /// </summary>
    [DataEntity("CouplingPartcipantConnectionsDataObject", Exposure = ExposureLevel.Scriptable, Usage = SpecUsage.IntegralInternal)]
    public class ParticipantConnectionsDataObject : CouplingConnectionsDataObject
    {
        /// <summary>
        /// Maps each upstream container to the participant copied into this container from it.
        /// Refresh adds, replaces and removes entries here in step with SystemRecords.
        /// </summary>
        private Dictionary<DataContainerReference, DataReference> upstreamMpcParticipantData;

        private DataReference couplingServiceInputFile;

        /// <summary>
        /// Keyed by participant reference, with the upstream system reference as the value. A null
        /// value makes UpdateSystemCouplingParticipantName skip the name sync.
        /// </summary>
        private Dictionary<DataReference, DataReference> systemRecords;

        /// <summary>
        /// Holds the "DeleteExternalDataInformation" list of external data identifiers whose
        /// directories the next Refresh deletes.
        /// </summary>
        private Dictionary<string, List<string>> setupAttributes;

        private RefreshOperationResult refreshResult;

        /// <summary>
        /// Constructor for ParticipantConnectionsDataObject.
        /// </summary>
        /// <param name="name">Name of this data object. The UI and given commands will show this as the display text.
        /// This should be the same as what's in DataEntityAttribute, for a data object with a single type.</param>
        /// <param name="container">The container that this data object will be placed into.</param>
        public ParticipantConnectionsDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <summary>
        /// A dictionary of upstream container references and their associated coupling participant references.
        /// </summary>
        [SpecAttribute(Usage = SpecUsage.IntegralInternal)]
        public Dictionary<DataContainerReference, DataReference> UpstreamMpcParticipantData
        {
            get
            {
                return upstreamMpcParticipantData;
            }

            set
            {
                // Assigning replaces the whole mapping and rebuilds SystemRecords from it. Each
                // participant reference may appear only once, since Dictionary.Add throws on a
                // duplicate key.
                upstreamMpcParticipantData = value;
                SystemRecords.Clear();
                foreach (var containerReference in upstreamMpcParticipantData.Keys)
                {
                    SystemRecords.Add(upstreamMpcParticipantData[containerReference], Utilities.TryGetSystemReferenceFromContainerReference(containerReference));
                }
            }
        }

        /// <summary>
        /// Coupling Service solver input file (script).
        /// </summary>
        [SpecAttribute(Usage = SpecUsage.IntegralInternal, Default = null)]
        public DataReference CouplingServiceInputFile
        {
            get
            {
                return couplingServiceInputFile;
            }

            set
            {
                couplingServiceInputFile = value;
            }
        }

        /// <summary>
        /// Whether linked nodes are highlighted.
        /// </summary>
        [SpecAttribute(Default = true, Usage = SpecUsage.IntegralInternal, Exposure = ExposureLevel.Scriptable)]
        public bool HighlightLinkedNodes
        {
            get;

            set;
        }

        /// <summary>
        /// A dictionary of each siblings coupling participant references and their associated upstream System references.
        /// </summary>
        public Dictionary<DataReference, DataReference> SystemRecords
        {
            get
            {
                // Created on first read, so the getter never returns null.
                if (systemRecords == null)
                {
                    systemRecords = new Dictionary<DataReference, DataReference>();
                }

                return systemRecords;
            }
        }

        /// <summary>
        /// Additional Attributes that are necessary to write the solver input file script.
        /// </summary>
        [SpecAttribute(Usage = SpecUsage.IntegralInternal)]
        public Dictionary<string, List<string>> SetupAttributes
        {
            get
            {
                return setupAttributes;
            }

            set
            {
                setupAttributes = value;
            }
        }

        /// <summary>
        /// The result of the refresh operation.
        /// </summary>
        [SpecAttribute(Usage = SpecUsage.IntegralInternal, Default = RefreshOperationResult.RefreshSuccessful)]
        public RefreshOperationResult RefreshResult
        {
            get
            {
                return refreshResult;
            }

            set
            {
                refreshResult = value;
            }
        }

        /// <summary>
        /// Gets the specified container's Solver property value.
        /// Note: the Solver and SolverType properties may be used interchangeably.
        /// </summary>
        /// <param name="container">The specified container.</param>
        /// <returns>The specified container's Solver property value.</returns>
        internal static string GetSolverForSystem(DataContainerReference container)
        {
            // Starts empty, so a container lacking both keys yields an empty string.
            string solver = string.Empty;
            SystemPropertyDictionary containerProperties =
                GetSystemPropertiesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, null);
            List<string> propertyValues;
            if (containerProperties.TryGetValue("Solver", out propertyValues))
            {
                solver = propertyValues.TryFirst();
            }

            // An absent or empty Solver value falls back to SolverType.
            if (string.IsNullOrEmpty(solver))
            {
                if (containerProperties.TryGetValue("SolverType", out propertyValues))
                {
                    solver = propertyValues.TryFirst();
                }
            }

            return solver;
        }

        /// <summary>
        /// Gets the specified container's SystemType property value.
        /// </summary>
        /// <param name="container">The specified container.</param>
        /// <returns>The specified container's SystemType property value.</returns>
        internal static string GetSystemTypeForSystem(DataContainerReference container)
        {
            string systemType = string.Empty;
            SystemPropertyDictionary containerProperties =
                GetSystemPropertiesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, null);
            List<string> propertyValues;
            if (containerProperties.TryGetValue("SystemType", out propertyValues))
            {
                systemType = propertyValues.TryFirst();
            }

            return systemType;
        }

        /// <summary>
        /// Gets the specified container's PhysicsType property value.
        /// </summary>
        /// <param name="container">The specified container.</param>
        /// <returns>The specified container's PhysicsType property value.</returns>
        internal static string GetPhysicsTypeForSystem(DataContainerReference container)
        {
            string physicsType = string.Empty;
            SystemPropertyDictionary containerProperties =
                GetSystemPropertiesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, null);
            List<string> propertyValues;
            if (containerProperties.TryGetValue("PhysicsType", out propertyValues))
            {
                physicsType = propertyValues.TryFirst();
            }

            return physicsType;
        }

        /// <summary>
        /// Gets the specified container's AnalysisType property value.
        /// </summary>
        /// <param name="container">The specified container.</param>
        /// <returns>The specified container's AnalysisType property value.</returns>
        internal static string GetAnalysisTypeForSystem(DataContainerReference container)
        {
            string analysisType = string.Empty;
            SystemPropertyDictionary containerProperties =
                GetSystemPropertiesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, null);
            List<string> propertyValues;
            if (containerProperties.TryGetValue("AnalysisType", out propertyValues))
            {
                analysisType = propertyValues.TryFirst();
            }

            return analysisType;
        }

        internal override void PrepareForContainerDelete()
        {
            // The coupling input file is unregistered before the input connections are dropped.
            UnregisterCouplingFile();

            // Remove (but do not delete the contained data objects) all of the coupling participant data associated with this connection.
            if (InputConnections != null)
            {
                // Remove all input connections by calling the RemoveInputConnections method.
                var connections = CurrentContext.AsWriteContext.Project.Bind<ContainerInputConnections>(InputConnections);
                // Passing true delegates deletion of the CouplingConnection objects to the
                // upstream containers.
                RemoveInputConnections(connections.BuildConnectionSet(), true);
            }
        }

        /// <summary>
        /// Gets the DataContainerReferences of the directly connected upstream containers that
        /// are of the correct type to be coupling clients.
        /// </summary>
        /// <returns>DataContainerReferences of all directly connected upstream containers that are of the correct type to be coupling clients.</returns>
        internal ReadOnlyCollection<DataContainerReference> GetCoupledClientUpstreamContainerReferences()
        {
            var result = new List<DataContainerReference>();
            var containerInputConnections = CurrentContext.AsCommandContext.Project.Bind<ContainerInputConnections>(this.InputConnections);
            foreach (var inputConnection in containerInputConnections.BuildConnectionSet())
            {
                // External data setup connections are left out. Every other transfer type counts
                // as a coupling client.
                if (DoesSupportCouplingConnection(inputConnection))
                {
                    result.Add(inputConnection.UpstreamProviderDataContainer);
                }
            }

            return new ReadOnlyCollection<DataContainerReference>(result);
        }

        /// <summary>
        /// Perform the necessary actions to refresh the coupling participants on the SurfaceCoupling or the VolumeCoupling node.
        /// </summary>
        /// <param name="modifiedUpstreamContainers">
        /// Dictionary of Data Transfer Types to container references that contain the updated upstream containers.
        /// These will be the only containers that need to be refreshed.
        /// </param>
        internal void Refresh(SourceContainerDictionary modifiedUpstreamContainers)
        {
            // Gather the input connections
            var containerInputConnections = CurrentContext.AsCommandContext.Project.Bind<ContainerInputConnections>(this.InputConnections);
            var connectionsToKeep = containerInputConnections.BuildConnectionSet();

            // Removed any upstream coupling participant data for connections that we no longer have.
            foreach (var container in this.InputConnectionsToRemove)
            {
                bool connectionExists = false;
                foreach (var inputConnection in connectionsToKeep)
                {
                    // Compares by value, so an equal container reference held by a kept connection
                    // counts as still connected.
                    connectionExists = object.Equals(container, inputConnection.UpstreamProviderDataContainer);
                    if (connectionExists)
                    {
                        break;
                    }
                }

                // A container still reached by a kept connection keeps its participant. Otherwise
                // the participant is deleted together with its contained objects, and the mapping
                // entry is dropped.
                if (!connectionExists && upstreamMpcParticipantData.ContainsKey(container))
                {
                    this.RemoveCouplingParticipantData(this.upstreamMpcParticipantData[container], true);
                    this.upstreamMpcParticipantData.Remove(container);
                }
            }

            // We've processed all of the input connections to remove.
            this.InputConnectionsToRemove.Clear();

            // Now we are safe to update the connection data for the modified cells, and add data for newly created cells.
            DataReference newData;
            MapperInterface mapperInterface = null;
            ExternalDataInputDataHelper externalDataHelper;
            DataReference externalDataSetupProvider;
            SystemCouplingStaticDataParticipant extDataSetupParticipant;
            bool foundExternalDataInput;
            bool dataUpdated;
            SystemCouplingParticipant upstreamParticipant;
            SystemCouplingParticipant currentParticipant;
            DataReference externalContainerReference;
            Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> properties;
            ICopyableToContainer copyableObject;
            DataReference copiedContainerReference;
            DataReference originalUpstreamMpcParticipantData;
            SystemCouplingParticipant sourceParticipant;
            SystemCouplingParticipant newParticipant;
            SystemCouplingSteadyCoSimulationParticipant sourceSteadyCoSimParticipant;
            SystemCouplingTransientCoSimulationParticipant sourceTransientCoSimParticipant;
            var dataReferenceMap = new Dictionary<DataReference, DataReference>();
            foreach (var inputConnection in connectionsToKeep)
            {
                // Only connections whose transfer type and upstream container both appear in
                // modifiedUpstreamContainers are refreshed. All other connections keep their
                // current participant data.
                if (modifiedUpstreamContainers.ContainsKey(inputConnection.DataTransferType) &&
                        modifiedUpstreamContainers[inputConnection.DataTransferType].Contains(inputConnection.UpstreamProviderDataContainer))
                {
                    // Get the SC Connection data to create
                    newData = TransferDataHelper.RetrieveData(
                        CurrentContext.AsWriteContext,
                        inputConnection.UpstreamProviderDataEntity,
                        inputConnection.ConnectionIdentifier);

                    // When the upstream provider returns no data, this connection's participant is
                    // left unchanged.
                    if (newData != null)
                    {
                        mapperInterface = null;
                        if (IsExternalDataSetup(inputConnection))
                        {
                            externalDataHelper = new ExternalDataInputDataHelper(
                                Container.ContainerReference, inputConnection.UpstreamProviderDataContainer.Name);
                            externalDataHelper.PrepareForNewDataTransfer();

                            if (ExternalDataInputDataHelper.HasModelCreationData(newData))
                            {
                                throw new UserReadableFailureException(
                                    Message.Format("The upstream system should not provide the Model Creation data. Please remove the Model Creation data from the upstream system and then try again."));
                            }

                            // Obtain the data from the upstream container via the helper
                            externalDataSetupProvider = externalDataHelper.ObtainTransferDataFromUpstreamContainer(newData);
                            mapperInterface = new MapperInterface(externalDataSetupProvider);
                            extDataSetupParticipant = mapperInterface.BuildExtDataParticipant(newData);

                            // A null participant ends the refresh at once with
                            // RefreshFailedNonAXDTFile. Later connections, external data cleanup,
                            // data transfer repair and validation are all skipped, and
                            // InputConnectionsToRemove has already been cleared.
                            if (extDataSetupParticipant == null)
                            {
                                this.refreshResult = RefreshOperationResult.RefreshFailedNonAXDTFile;
                                return;
                            }

                            // From here on the built static-data participant replaces the raw
                            // upstream data, so the matching below compares participant kinds.
                            newData = extDataSetupParticipant.GetDataReference();
                        }

                        try
                        {
                            foundExternalDataInput = false;
                            dataUpdated = false;
                            if (this.upstreamMpcParticipantData.ContainsKey(inputConnection.UpstreamProviderDataContainer))
                            {
                                upstreamParticipant = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(this.upstreamMpcParticipantData[inputConnection.UpstreamProviderDataContainer]);
                                currentParticipant = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(newData);

                                if ((upstreamParticipant is SystemCouplingSteadyCoSimulationParticipant && currentParticipant is SystemCouplingSteadyCoSimulationParticipant) ||
                                    (upstreamParticipant is SystemCouplingTransientCoSimulationParticipant && currentParticipant is SystemCouplingTransientCoSimulationParticipant) ||
                                    (upstreamParticipant is SystemCouplingSteadyStaticDataParticipant && currentParticipant is SystemCouplingSteadyStaticDataParticipant) ||
                                    (upstreamParticipant is SystemCouplingTransientStaticDataParticipant && currentParticipant is SystemCouplingTransientStaticDataParticipant))
                                {
                                    // Both sides are the same participant kind, so the data is
                                    // merged into the existing participant. Its reference, and any
                                    // data transfer pointing at it, stays valid.
                                    dataUpdated = true;
                                }
                                else if ((upstreamParticipant is SystemCouplingSteadyCoSimulationParticipant && currentParticipant is SystemCouplingTransientCoSimulationParticipant) ||
                                         (upstreamParticipant is SystemCouplingTransientCoSimulationParticipant && currentParticipant is SystemCouplingSteadyCoSimulationParticipant))
                                {
                                    // A steady and a transient co-simulation participant were
                                    // swapped. The data is merged first, then the participant is
                                    // recreated as the new kind further below.
                                    dataUpdated = true;
                                    foundExternalDataInput = true;
                                }
                                else
                                {
                                    // Remove the participant reference (and the contained data).
                                    externalContainerReference = upstreamParticipant.GetDataReference();
                                    this.RemoveCouplingParticipantData(externalContainerReference, true);
                                    this.upstreamMpcParticipantData.Remove(inputConnection.UpstreamProviderDataContainer);
                                }
                            }

                            if (dataUpdated)
                            {
                                using (var writeLock = CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
                                {
                                    // The merge happens under the write lock on this container.
                                    // The mapping still points at the participant that was already
                                    // held.
                                    originalUpstreamMpcParticipantData = this.upstreamMpcParticipantData[inputConnection.UpstreamProviderDataContainer];
                                    this.UpdateCouplingParticipantData(originalUpstreamMpcParticipantData, newData);

                                    // Notify the UI that the properties have changed.
                                    if (originalUpstreamMpcParticipantData != null)
                                    {
                                        properties = CurrentContext.AsWriteContext.Project.GetProperties(originalUpstreamMpcParticipantData);
                                        CurrentContext.AsWriteContext.Project.TryBind<SystemCouplingParticipant>(originalUpstreamMpcParticipantData).SignalPropertyChanges(properties.Keys);
                                    }
                                }

                                // Keeps the participant's display text equal to the upstream
                                // system's display text.
                                this.UpdateSystemCouplingParticipantName(this.upstreamMpcParticipantData[inputConnection.UpstreamProviderDataContainer]);
                            }
                            else
                            {
                                // If this is a new connection, add the data to this container.
                                // NOTE: We would call context.AsWriteContext.AddDataObject, but want the containerIsDirty to always be false.
                                copyableObject = CurrentContext.AsCommandContext.Project.Bind<ICopyableToContainer>(newData);
                                using (var writeLock = CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
                                {
                                    // CopyToContainer gives the participant a new reference, which
                                    // is recorded in both SystemRecords and
                                    // upstreamMpcParticipantData. Each Add throws if its key is
                                    // already present.
                                    copiedContainerReference = copyableObject.CopyToContainer(this.Container, null);
                                    this.SystemRecords.Add(copiedContainerReference, Utilities.TryGetSystemReferenceFromContainerReference(inputConnection.UpstreamProviderDataContainer));
                                    this.upstreamMpcParticipantData.Add(inputConnection.UpstreamProviderDataContainer, copiedContainerReference);
                                }

                                // Set the name.
                                this.UpdateSystemCouplingParticipantName(this.upstreamMpcParticipantData[inputConnection.UpstreamProviderDataContainer]);
                            }

                            // This is set only when a steady co-simulation participant meets a
                            // transient one, or the reverse. The participant held here has already
                            // been merged above. A participant of the incoming kind is then built
                            // from the new data's names, units, times and steps plus the merged
                            // regions and variables, and dataReferenceMap records old reference to
                            // new.
                            if (foundExternalDataInput)
                            {
                                // Special data participant (a steady or transient) participant will need to be created.
                                // Store off a dictionary of old references to new references for special data participants.
                                originalUpstreamMpcParticipantData = this.upstreamMpcParticipantData[inputConnection.UpstreamProviderDataContainer];
                                using (var writeLock = CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
                                {
                                    sourceParticipant = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(originalUpstreamMpcParticipantData);
                                    currentParticipant = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(newData);

                                    newParticipant = null;
                                    if (currentParticipant is SystemCouplingSteadyCoSimulationParticipant)
                                    {
                                        sourceSteadyCoSimParticipant = currentParticipant as SystemCouplingSteadyCoSimulationParticipant;
                                        newParticipant = new SystemCouplingSteadyCoSimulationParticipant(
                                                currentParticipant.InternalName,
                                                currentParticipant.DisplayText,
                                                currentParticipant.UnitSystem,
                                                currentParticipant.BaseUnits,
                                                sourceParticipant.Regions,
                                                sourceParticipant.Variables,
                                                sourceSteadyCoSimParticipant.CouplingIterationsSupported,
                                                this.Container);
                                    }
                                    else if (currentParticipant is SystemCouplingTransientCoSimulationParticipant)
                                    {
                                        sourceTransientCoSimParticipant = currentParticipant as SystemCouplingTransientCoSimulationParticipant;
                                        newParticipant = new SystemCouplingTransientCoSimulationParticipant(
                                                currentParticipant.InternalName,
                                                currentParticipant.DisplayText,
                                                currentParticipant.UnitSystem,
                                                currentParticipant.BaseUnits,
                                                sourceParticipant.Regions,
                                                sourceParticipant.Variables,
                                                sourceTransientCoSimParticipant.CouplingIterationsSupported,
                                                currentParticipant.Times,
                                                currentParticipant.Steps,
                                                this.Container);
                                    }

                                    if (newParticipant != null)
                                    {
                                        dataReferenceMap.Add(originalUpstreamMpcParticipantData, newParticipant.GetDataReference());
                                        // The new reference replaces the old one in the container
                                        // map. The old SystemRecords entry is removed along with
                                        // the old participant below.
                                        this.upstreamMpcParticipantData[inputConnection.UpstreamProviderDataContainer] = newParticipant.GetDataReference();
                                        this.SystemRecords.Add(newParticipant.GetDataReference(), Utilities.TryGetSystemReferenceFromContainerReference(inputConnection.UpstreamProviderDataContainer));
                                    }
                                }

                                // Passing false keeps the old participant's regions and variables,
                                // because the recreated participant was built from those same
                                // Regions and Variables. Only the old participant object and its
                                // SystemRecords entry are removed.
                                this.RemoveCouplingParticipantData(originalUpstreamMpcParticipantData, false);
                            }
                        }
                        finally
                        {
                            // Remove the mapper data from design points directory
                            if (IsExternalDataSetup(inputConnection) && mapperInterface != null)
                            {
                                mapperInterface.RemoveContainer();
                            }
                        }
                    }
                }
            }

            // Once we've processed the upstream connections, delete the ExternalDataInformation folder if it was marked to be deleted.
            RemoveExternalDataInformation();

            // Stop any pending design point updates, because the solutions are now invalid and can't be updated anymore.
            if (CurrentContext.AsCommandContext.Project.Status.IsUpdatingDesignPoints)
            {
                CleanSolutionInvoker.InvokeAndWait(
                    CurrentContext.AsCommandContext,
                    CommandUtilities.GetSolutionContainer(this));
            }

            // Update data transfer references if coupling participants were recreated.
            if (dataReferenceMap.Count > 0)
            {
                UpdateReferencesInDataTransfers(dataReferenceMap);
            }

            // Remove dead references in data transfers
            RemoveDeadReferencesInDataTransfers();

            // Validation runs against the first object of each kind in this container, and each is
            // expected to exist there.
            var analysisSettings = this.Container.GetDataObjectsByType<AnalysisSettingsEntity>().First();
            SCRulesManager.GetInstance().Validate(analysisSettings.GetDataReference());
            var intermediateResultFilesOutputControls = this.Container.GetDataObjectsByType<IntermediateResultFilesOutputControls>().First();
            SCRulesManager.GetInstance().Validate(intermediateResultFilesOutputControls.GetDataReference());
            var sequenceControlEntity = this.Container.GetDataObjectsByType<SequenceControlEntity>().First();
            sequenceControlEntity.Validate();

            // Setting this variable to any value makes the refresh write every participant's CDI
            // data to CDIObjects.txt in the system's SC directory.
            if (Environment.GetEnvironmentVariable("MELVIREN_WRITE_CDI_DATA") != null)
            {
                DataReference system = GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, this.Container.ContainerReference));

                // Write CDI data to disc
                string containerPath = CurrentContext.AsQueryContext.Project.FileManager.GetActiveAddinDirectoryPath(
                         DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, system, "UniqueSystemDirectoryName"), "SC");

                this.WriteCdiObjectDataToFile(Path.Combine(containerPath, "CDIObjects.txt"));
            }

            // Reached only when no step above returned early or threw.
            this.RefreshResult = RefreshOperationResult.RefreshSuccessful;
        }

        /// <summary>
        /// Gets participants attached to this parent node.
        /// </summary>
        /// <returns>The set of participants attached in a read only dictionary of <see cref="SystemCouplingParticipant"/>s.</returns>
        internal DataReferenceSet GetParticipants()
        {
            DataReferenceSet currentParticipants;
            using (var reader = CurrentContext.AsQueryContext.ContainerReadLock(this.Container.ContainerReference))
            {
                // The references are copied into a new set while the read lock is held, so callers
                // iterate over a snapshot.
                currentParticipants = new DataReferenceSet(QueryHelper.GetReferencesFromObjects(this.Container.GetDataObjectsByType<SystemCouplingParticipant>()));
            }

            return currentParticipants;
        }

        /// <summary>
        /// Gets participant attached to this parent node.
        /// </summary>
        /// <returns>The SystemCouplingParticipant with the given name.</returns>
        internal DataReference GetParticipant(string name)
        {
            // Internal names take priority. The first participant whose InternalName equals name
            // is returned before any display text is checked.
            var currentParticipants = GetParticipants();

            foreach (var currentParticipant in currentParticipants)
            {
                using (var reader = CurrentContext.AsQueryContext.ContainerReadLock(currentParticipant.Container))
                {
                    var participant = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(currentParticipant);
                    if (name == participant.InternalName)
                    {
                        return currentParticipant;
                    }
                }
            }

            // Display text is checked only when no internal name matched. Two participants showing
            // the same text throw ArgumentException, and no match returns null. Example: looking
            // up "Solid" when two participants display "Solid" and none is named "Solid"
            // internally throws.
            DataReference participantReference = null;

            // Check display text if no internal name matches were found.
            foreach (var currentParticipant in currentParticipants)
            {
                using (var reader = CurrentContext.AsQueryContext.ContainerReadLock(currentParticipant.Container))
                {
                    var participant = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(currentParticipant);
                    if (name == participant.DisplayText)
                    {
                        if (participantReference == null)
                        {
                            participantReference = currentParticipant;
                        }
                        else
                        {
                            throw new ArgumentException(Message.Format("Found Multiple participants with same display name. Please use internal name to get appropriate participant"));
                        }
                    }
                }
            }

            return participantReference;
        }

        /// <summary>
        /// FilePath to the wb_sysc script file.
        /// </summary>
        /// <param name="filePath"> file path. </param>
        internal void SetCouplingServiceInputFile(string filePath)
        {
            // The previous input file is unregistered first, so its registration is released
            // before the field is overwritten.
            UnregisterCouplingFile();

            this.couplingServiceInputFile = RegisterFileCommand.InvokeAndWait(
                CurrentContext.AsCommandContext, filePath, null, null);

            // Associate the file with the container
            AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.couplingServiceInputFile, this.Container.ContainerReference);
        }

        /// <summary>
        /// Update Coupling node and create CouplingSetupTransferData object.
        /// </summary>
        /// <param name="context"> Command Context. </param>
        internal void Update(IFullContext context)
        {
            // Reads the user-scope variable, not the process environment. Only a value parsing to
            // 1 enables the update, and a non-integer value makes int.Parse throw FormatException.
            string result = Environment.GetEnvironmentVariable("WB_SYSTEMCOUPLING_NO_UI", EnvironmentVariableTarget.User);
            if (string.IsNullOrEmpty(result) == false && int.Parse(result, CultureInfo.InvariantCulture) == 1)
            {
                using (var writeLock = CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
                {
                    // Perform any extra work that that you want associated with an Update(in contrast to a Refresh).
                    // Probably the only object we should find is for the coupling setup file.
                    var setupFiles = this.Container.GetDataObjectsByType<CouplingSetupTransferData>();
                    // Existing setup transfer data is deleted, so the container ends up with only
                    // the object created below.
                    foreach (var setupFile in setupFiles)
                    {
                        setupFile.Container.DeleteDataObject(setupFile);
                    }

                    // Create CouplingSetupTransferData object, which will be used when data is transmitted to the solvers.
                    var transferData = new CouplingSetupTransferData(this.Container, this.couplingServiceInputFile);

                    // There should be only one CouplingSetupProvider added when participants are created
                    var transferNode = this.Container.GetDataObjectsByType<CouplingSetupProvider>();
                    // More than one provider throws. Otherwise the first provider receives the new
                    // transfer data reference.
                    if (transferNode.Count > 1)
                    {
                        throw new System.InvalidOperationException("Expected at most 1 CouplingSetupProvider");
                    }

                    var couplingSetupProvider = transferNode.First();

                    // Set the transfer data object reference
                    couplingSetupProvider.TransferDataObject = transferData.GetDataReference();
                }
            }
        }

        /// <summary>
        /// Method called by ContainerInputConnection to allow the DataObject to perform extra work when input connections
        /// are added to the container.
        /// </summary>
        /// <param name="connectionsToAdd">The set of input connections that will be added to the container.</param>
        protected override void AddInputConnections(Set<ContainerInputConnection> connectionsToAdd)
        {
            // Allow the base class to perform its work
            base.AddInputConnections(connectionsToAdd);

            // Get the solution container.
            var solutionContainer = CommandUtilities.GetSolutionContainer(this);

            // Without a solution container, no coupling connections are added and no external data
            // identifier is taken off the deletion list.
            if (solutionContainer != null)
            {
                foreach (var inputConnection in connectionsToAdd)
                {
                    if (DoesSupportCouplingConnection(inputConnection))
                    {
                        // Add couplingconnection between solution container and upstream data container.
                        this.AddCouplingConnection(solutionContainer, inputConnection.UpstreamProviderDataContainer);
                    }
                    else if (IsExternalDataSetup(inputConnection))
                    {
                        // Passing false takes the identifier off the deletion list, so an external
                        // data connection re-added before the next Refresh keeps its directory.
                        AddDeleteExternalDataAttribute(
                            inputConnection.UpstreamProviderDataContainer.Name, false);
                    }
                }
            }
        }

        /// <summary>
        /// Method called by ContainerInputConnection to allow the DataObject to perform extra work when input connections
        /// are removed from the container.
        /// </summary>
        /// <param name="connectionsToRemove">The set of input connections that will be removed from the container.</param>
        /// <param name="upstreamContainerShouldDeleteCouplingConnection">
        /// A flag to denote whether this method should delegate the responsibility of deleting the CouplingConnection object located in the upstream container.
        /// </param>
        protected override void RemoveInputConnections(Set<ContainerInputConnection> connectionsToRemove, bool upstreamContainerShouldDeleteCouplingConnection)
        {
            // External data identifiers are queued for deletion before the base class runs. The
            // directories themselves are deleted only at the next Refresh.
            foreach (var inputConnection in connectionsToRemove)
            {
                if (IsExternalDataSetup(inputConnection))
                {
                    AddDeleteExternalDataAttribute(
                        inputConnection.UpstreamProviderDataContainer.Name, true);
                }
            }

            // Allow the base class to perform its work
            base.RemoveInputConnections(connectionsToRemove, upstreamContainerShouldDeleteCouplingConnection);

            // Get the solution container. In the case where this.UpdateRefreshService is calling this method, the solution container
            // we get from CommandUtilities.GetSolutionContainer will always be null because at this point in the delete, the participant nodes have already been
            // deleted from the solution container, so it is not possible to get a container with a data system entity.
            // In the other cases where this is still a valid markup node in the system coupling datamodel tree, we still need
            // to delete the corresponding RemoteSystemCoupling data that was previously created. Note that the case when the whole
            // system coupling node system is deleted is handled by another code path. This check is made to prevent an assertion failure
            // that occurs in the CommandUtilities.GetSolutionContainer will be triggered, when it does not find a matching container.
            DataContainerReference solutionContainer = null;

            try
            {
                solutionContainer = CommandUtilities.GetSolutionContainer(this);
            }
            catch (Exception)
            {
            }

            // If the lookup threw, solutionContainer stays null and no coupling connections are
            // removed.
            if (solutionContainer != null)
            {
                foreach (var inputConnection in connectionsToRemove)
                {
                    if (DoesSupportCouplingConnection(inputConnection))
                    {
                        // Remove the coupling connection between the solution container and the given upstream container.
                        this.RemoveCouplingConnection(
                            solutionContainer, inputConnection.UpstreamProviderDataContainer, upstreamContainerShouldDeleteCouplingConnection);
                    }
                }
            }
        }

        /// <summary>
        /// Method called by ContainerInputConnection when an input connection is removed that allows the markup container to validate the input connection is valid.
        /// </summary>
        /// <param name="connectionsToKeep">The set of input connections that should remain after the update is completed (this does not include the connections being removed).</param>
        /// <param name="connectionsToAdd">The set of input connections being added.</param>
        protected override void ValidateSourceConnections(Set<ContainerInputConnection> connectionsToKeep, Set<ContainerInputConnection> connectionsToAdd)
        {
            // If alpha features are enabled, connections are not restricted.
            if (Utilities.AlphaFeatures())
            {
                return;
            }

            // Restrict the number of connections to two.
            if (connectionsToAdd.Count > 0 && connectionsToKeep.Count + connectionsToAdd.Count > 2)
            {
                // Reached when any connection is added and the kept and added connections together
                // exceed two.
                var exception = new UserReadableFailureException(Message.Format("System coupling with more than two systems is currently not supported."));
                exception.SetMessageType(MessageType.Userfacing);
                exception.SetIncludeCallStack(false);
                throw exception;
            }

            // Restrict the types of connections.
            // First, make a set of elements that denote the system-connections/system-connection pairs that are allowed to be connected together.
            var validConnectionPairs = new Dictionary<string, List<string>>();
            // The lookup is directional: the key is the kept system's connection type, and the
            // list holds the types allowed to join it. For example, ExternalData kept with
            // ThermalElectric added passes, but ThermalElectric kept with ExternalData added
            // fails. No type lists itself, so Fluent joined to Fluent fails. Every key matches a
            // non-empty result of DetermineConnectionType.
            validConnectionPairs.Add("ExternalData", new List<string>());
            validConnectionPairs["ExternalData"].Add("Fluent");
            validConnectionPairs["ExternalData"].Add("SteadyThermal");
            validConnectionPairs["ExternalData"].Add("CFX");
            validConnectionPairs["ExternalData"].Add("ThermalElectric");
            validConnectionPairs.Add("Fluent", new List<string>());
            validConnectionPairs["Fluent"].Add("ExternalData");
            validConnectionPairs["Fluent"].Add("SteadyStructural");
            validConnectionPairs["Fluent"].Add("TransientStructural");
            validConnectionPairs["Fluent"].Add("TransientThermal");
            validConnectionPairs["Fluent"].Add("SteadyThermal");
            validConnectionPairs["Fluent"].Add("ThermalElectric");
            validConnectionPairs.Add("SteadyStructural", new List<string>());
            validConnectionPairs["SteadyStructural"].Add("Fluent");
            validConnectionPairs["SteadyStructural"].Add("CFX");
            validConnectionPairs.Add("TransientStructural", new List<string>());
            validConnectionPairs["TransientStructural"].Add("Fluent");
            validConnectionPairs["TransientStructural"].Add("CFX");
            validConnectionPairs.Add("SteadyThermal", new List<string>());
            validConnectionPairs["SteadyThermal"].Add("ExternalData");
            validConnectionPairs["SteadyThermal"].Add("Fluent");
            validConnectionPairs["SteadyThermal"].Add("CFX");
            validConnectionPairs.Add("TransientThermal", new List<string>());
            validConnectionPairs["TransientThermal"].Add("Fluent");
            validConnectionPairs["TransientThermal"].Add("CFX");
            validConnectionPairs.Add("ThermalElectric", new List<string>());
            validConnectionPairs["ThermalElectric"].Add("Fluent");
            validConnectionPairs["ThermalElectric"].Add("CFX");
            validConnectionPairs.Add("CFX", new List<string>());
            validConnectionPairs["CFX"].Add("ExternalData");
            validConnectionPairs["CFX"].Add("SteadyStructural");
            validConnectionPairs["CFX"].Add("TransientStructural");
            validConnectionPairs["CFX"].Add("TransientThermal");
            validConnectionPairs["CFX"].Add("SteadyThermal");
            validConnectionPairs["CFX"].Add("ThermalElectric");

            // Now check that the connections are valid.
            foreach (var keepConnection in connectionsToKeep)
            {
                // With no kept connections this loop body never runs, so any first connection is
                // accepted.
                string keepSystemType = string.Empty;
                string keepSolver = string.Empty;
                string keepPhysics = string.Empty;
                string keepAnalysis = string.Empty;
                string systemConnectionTypeKeep = string.Empty;

                // A KeyNotFoundException from any property lookup returns at once. The whole set
                // is then accepted without checking the remaining pairs.
                try
                {
                    keepSolver = GetSolverForSystem(keepConnection.UpstreamProviderDataContainer);
                    keepSystemType = GetSystemTypeForSystem(keepConnection.UpstreamProviderDataContainer);
                    keepPhysics = GetPhysicsTypeForSystem(keepConnection.UpstreamProviderDataContainer);
                    keepAnalysis = GetAnalysisTypeForSystem(keepConnection.UpstreamProviderDataContainer);
                }
                catch (KeyNotFoundException)
                {
                    // Provisional allowance for back portability.
                    return;
                }

                systemConnectionTypeKeep = DetermineConnectionType(keepSystemType, keepSolver, keepPhysics, keepAnalysis);

                foreach (var newConnection in connectionsToAdd)
                {
                    string newSystemType = string.Empty;
                    string newSolver = string.Empty;
                    string newPhysics = string.Empty;
                    string newAnalysis = string.Empty;
                    string systemConnectionTypeNew = string.Empty;

                    try
                    {
                        newSolver = GetSolverForSystem(newConnection.UpstreamProviderDataContainer);
                        newSystemType = GetSystemTypeForSystem(newConnection.UpstreamProviderDataContainer);
                        newPhysics = GetPhysicsTypeForSystem(newConnection.UpstreamProviderDataContainer);
                        newAnalysis = GetAnalysisTypeForSystem(newConnection.UpstreamProviderDataContainer);
                    }
                    catch (KeyNotFoundException)
                    {
                        // Provisional allowance for back portability.
                        return;
                    }

                    systemConnectionTypeNew = DetermineConnectionType(newSystemType, newSolver, newPhysics, newAnalysis);

                    // An empty type means DetermineConnectionType recognised neither side. It is
                    // checked first, so the dictionary indexer below is never given an empty key.
                    if (string.IsNullOrEmpty(systemConnectionTypeKeep) || string.IsNullOrEmpty(systemConnectionTypeNew))
                    {
                        var exception = new UserReadableFailureException(Message.Format("Unable to determine connection type."));
                        exception.SetMessageType(MessageType.Userfacing);
                        exception.SetIncludeCallStack(false);
                        throw exception;
                    }

                    if (!validConnectionPairs[systemConnectionTypeKeep].Contains(systemConnectionTypeNew))
                    {
                        var exception = new UserReadableFailureException(Message.Format("System Coupling does not currently support this set of connections. Please refer to the System Coupling User's guide for more information."));
                        exception.SetMessageType(MessageType.Userfacing);
                        exception.SetIncludeCallStack(false);
                        throw exception;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the connection value to the appropriate type key in the valid connections dictionary.
        /// </summary>
        /// <param name="systemType">The SystemType property value of the connection.</param>
        /// <param name="solver">The Solver property value of the connection.</param>
        /// <param name="physicsType">The PhysicsType property value of the connection.</param>
        /// <param name="analysisType">The AnalysisType property value of the connection.</param>
        /// <returns>The valid connections dictionary key appropriate to the connection.</returns>
        private static string DetermineConnectionType(string systemType, string solver, string physicsType, string analysisType)
        {
            // Tests run in order and the first hit wins, using exact case-sensitive comparisons. A
            // systemType of "External Data" beats any solver, and a "FLUENT" or "CFX" solver beats
            // the system type. Example: solver "MELMEDEX", physics "Thermal", analysis "Static"
            // matches nothing and yields empty, because steady thermal needs "SteadyState".
            string systemConnectionType = string.Empty;
            if (systemType == "External Data")
            {
                systemConnectionType = "ExternalData";
            }
            else if (solver == "FLUENT")
            {
                systemConnectionType = "Fluent";
            }
            else if (solver == "CFX")
            {
                systemConnectionType = "CFX";
            }
            else if ((systemType == "Fluid Flow (FLUENT)") || (systemType == "FLUENT"))
            {
                systemConnectionType = "Fluent";
            }
            else if ((solver == "MELMEDEX") && (physicsType == "Structural") && (analysisType == "Static"))
            {
                systemConnectionType = "SteadyStructural";
            }
            else if ((solver == "MELMEDEX") && (physicsType == "Structural") && (analysisType == "Transient"))
            {
                systemConnectionType = "TransientStructural";
            }
            else if ((solver == "MELMEDEX") && (physicsType == "Thermal") && (analysisType == "SteadyState"))
            {
                systemConnectionType = "SteadyThermal";
            }
            else if ((solver == "MELMEDEX") && (physicsType == "Thermal") && (analysisType == "Transient"))
            {
                systemConnectionType = "TransientThermal";
            }
            else if ((solver == "MELMEDEX") && (physicsType == "ThermalElectromagnetics") && (analysisType == "Static"))
            {
                systemConnectionType = "ThermalElectric";
            }

            return systemConnectionType;
        }

        private static void Update(DataObject currentObject, DataObject sourceObject, Dictionary<string, object> updatedProperties)
        {
            // Copies every property of sourceObject onto currentObject. Entries in
            // updatedProperties override same-named source values, and null gives a plain copy.
            Dictionary<string, object> properties = new Dictionary<string, object>(GetEntityPropertiesQuery.InvokeAndWait(CurrentContext.AsCommandContext, sourceObject.GetDataReference()));
            if (updatedProperties != null)
            {
                foreach (var keValue in updatedProperties)
                {
                    properties[keValue.Key] = keValue.Value;
                }
            }

            // Refresh calls this while holding this container's write lock, and the lock is
            // suspended around the command.
            using (var containerReadLock = CurrentContext.AsWriteContext.SuspendContainerLock(currentObject.Container.ContainerReference))
            {
                SetEntityPropertiesCommand.InvokeAndWait(CurrentContext.AsCommandContext, currentObject.GetDataReference(), properties);
            }
        }

        private static SystemCouplingVariable Find(IEnumerable<SystemCouplingVariable> currentVariables, SystemCouplingVariable variable, SystemCouplingParticipant participant)
        {
            // Static-data participants match on both InternalName and DisplayText, other
            // participants on InternalName alone. The first match wins, and null is returned when
            // nothing matches.
            foreach (var currentVariable in currentVariables)
            {
                if (participant is SystemCouplingStaticDataParticipant)
                {
                    if (currentVariable.InternalName != variable.InternalName || currentVariable.DisplayText != variable.DisplayText)
                    {
                        continue;
                    }

                    return currentVariable;
                }
                else if (currentVariable.InternalName != variable.InternalName)
                {
                    continue;
                }

                return currentVariable;
            }

            return null;
        }

        private static SystemCouplingRegion Find(IEnumerable<SystemCouplingRegion> currentRegions, SystemCouplingRegion region, SystemCouplingParticipant participant)
        {
            // Same matching rule as the variable overload: static-data participants also compare
            // DisplayText, and the first match wins.
            foreach (var currentRegion in currentRegions)
            {
                if (participant is SystemCouplingStaticDataParticipant)
                {
                    if (currentRegion.InternalName != region.InternalName || currentRegion.DisplayText != region.DisplayText)
                    {
                        continue;
                    }

                    return currentRegion;
                }
                else if (currentRegion.InternalName != region.InternalName)
                {
                    continue;
                }

                return currentRegion;
            }

            return null;
        }

        private static bool DoesSupportCouplingConnection(ContainerInputConnection inputConnection)
        {
            // Exact complement of IsExternalDataSetup.
            if (inputConnection.DataTransferType == "ExternalDataSetup")
            {
                return false;
            }

            return true;
        }

        private static bool IsExternalDataSetup(ContainerInputConnection inputConnection)
        {
            if (inputConnection.DataTransferType == "ExternalDataSetup")
            {
                return true;
            }

            return false;
        }

        private void AddDeleteExternalDataAttribute(string dataIdentifier, bool removingExternalData)
        {
            // Keeps a single list under "DeleteExternalDataInformation". Removing and re-adding
            // the key stores the same list back.
            if (this.setupAttributes == null)
            {
                this.setupAttributes = new Dictionary<string, List<string>>();
            }

            List<string> externalDataIdentifiers = new List<string>();
            if (this.setupAttributes.ContainsKey("DeleteExternalDataInformation"))
            {
                externalDataIdentifiers = this.setupAttributes["DeleteExternalDataInformation"];
                this.setupAttributes.Remove("DeleteExternalDataInformation");
            }

            // List.Add does not check for duplicates and List.Remove takes out one occurrence, so
            // an identifier queued twice and un-queued once stays queued.
            if (removingExternalData)
            {
                externalDataIdentifiers.Add(dataIdentifier);
            }
            else
            {
                externalDataIdentifiers.Remove(dataIdentifier);
            }

            this.setupAttributes.Add("DeleteExternalDataInformation", externalDataIdentifiers);
        }

        private void RemoveExternalDataInformation()
        {
            if (this.setupAttributes != null && this.setupAttributes.ContainsKey("DeleteExternalDataInformation"))
            {
                List<string> directoriesToDelete = this.setupAttributes["DeleteExternalDataInformation"];

                IFullContext context = CurrentContext.AsWriteContext;
                string systemUniqueId = Addin.GetSystemIdForContainer(Container.ContainerReference);
                string workingDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemUniqueId, "SC");

                foreach (string dataIdentifier in directoriesToDelete)
                {
                    // The key is dropped on the first pass while the local list still drives the
                    // loop. An empty list leaves the key in place.
                    this.setupAttributes.Remove("DeleteExternalDataInformation");

                    string deletePath = Path.Combine(workingDir, dataIdentifier);
                    if (Directory.Exists(deletePath))
                    {
                        // Delete all the individual files before deleting the directory since we know how to backup files.
                        string[] listOfInputFiles = Directory.GetFiles(deletePath);
                        foreach (string filePath in listOfInputFiles)
                        {
                            // Move the file to the backup folder
                            context.Project.FileManager.MoveFileToBackup(filePath);

                            // Deletes whatever the backup move left behind.
                            if (File.Exists(filePath))
                            {
                                File.Delete(filePath);
                            }
                        }

                        // Finally delete the folder
                        Directory.Delete(deletePath, true);
                        // Unregistered after the directory is gone.
                        UnregisterDirectoryCommand.InvokeAndWait(context, deletePath, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// A dead participant reference is replaced through dataReferences or set to null. Clearing
        /// cascades: no participant clears the region, and no region clears the variable. A
        /// recreated participant shares the old regions and variables, so those references stay
        /// alive and are kept.
        /// </summary>
        private void UpdateReferencesInDataTransfers(Dictionary<DataReference, DataReference> dataReferences)
        {
            IEnumerable<DataTransferEntity> dataTransferEntities;
            bool entityUpdated;

            using (var writeLock = CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
            {
                dataTransferEntities = Container.GetDataObjectsByType<DataTransferEntity>();
                foreach (var entity in dataTransferEntities)
                {
                    entityUpdated = false;

                    // Update dead participant, region or variable references (from upstream system changes) with new references.
                    if (entity.SourceParticipant != null && !entity.SourceParticipant.IsAlive)
                    {
                        if (dataReferences.ContainsKey(entity.SourceParticipant))
                        {
                            entity.SourceParticipant = dataReferences[entity.SourceParticipant];
                        }
                        else
                        {
                            entity.SourceParticipant = null;
                        }

                        entityUpdated = true;
                    }

                    // This is also true when the participant was already null, so such an entity
                    // is marked updated and revalidated on every call.
                    if (entity.SourceParticipant == null || (entity.SourceRegion != null && !entity.SourceRegion.IsAlive))
                    {
                        entity.SourceRegion = null;
                        entityUpdated = true;
                    }

                    if (entity.SourceRegion == null || (entity.SourceVariable != null && !entity.SourceVariable.IsAlive))
                    {
                        entity.SourceVariable = null;
                        entityUpdated = true;
                    }

                    if (entity.TargetParticipant != null && !entity.TargetParticipant.IsAlive)
                    {
                        if (dataReferences.ContainsKey(entity.TargetParticipant))
                        {
                            entity.TargetParticipant = dataReferences[entity.TargetParticipant];
                        }
                        else
                        {
                            entity.TargetParticipant = null;
                        }

                        entityUpdated = true;
                    }

                    if (entity.TargetParticipant == null || (entity.TargetRegion != null && !entity.TargetRegion.IsAlive))
                    {
                        entity.TargetRegion = null;
                        entityUpdated = true;
                    }

                    if (entity.TargetRegion == null || (entity.TargetVariable != null && !entity.TargetVariable.IsAlive))
                    {
                        entity.TargetVariable = null;
                        entityUpdated = true;
                    }

                    // Validate messages if references in the data transfer have changed.
                    if (entityUpdated)
                    {
                        SCRulesManager.GetInstance().Validate(entity.GetDataReference());
                    }
                }
            }
        }

        /// <summary>
        /// Same cascade as UpdateReferencesInDataTransfers but without remapping: every dead
        /// participant, region or variable reference becomes null.
        /// </summary>
        private void RemoveDeadReferencesInDataTransfers()
        {
            IEnumerable<DataTransferEntity> dataTransferEntities;
            bool entityUpdated;

            using (var writeLock = CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
            {
                dataTransferEntities = Container.GetDataObjectsByType<DataTransferEntity>();
                foreach (var entity in dataTransferEntities)
                {
                    entityUpdated = false;

                    // Update all dead participant, region or variable references (due to deletion) will null.
                    if (entity.SourceParticipant != null && !entity.SourceParticipant.IsAlive)
                    {
                        entity.SourceParticipant = null;
                        entityUpdated = true;
                    }

                    if (entity.SourceParticipant == null || (entity.SourceRegion != null && !entity.SourceRegion.IsAlive))
                    {
                        entity.SourceRegion = null;
                        entityUpdated = true;
                    }

                    if (entity.SourceRegion == null || (entity.SourceVariable != null && !entity.SourceVariable.IsAlive))
                    {
                        entity.SourceVariable = null;
                        entityUpdated = true;
                    }

                    if (entity.TargetParticipant != null && !entity.TargetParticipant.IsAlive)
                    {
                        entity.TargetParticipant = null;
                        entityUpdated = true;
                    }

                    if (entity.TargetParticipant == null || (entity.TargetRegion != null && !entity.TargetRegion.IsAlive))
                    {
                        entity.TargetRegion = null;
                        entityUpdated = true;
                    }

                    if (entity.TargetRegion == null || (entity.TargetVariable != null && !entity.TargetVariable.IsAlive))
                    {
                        entity.TargetVariable = null;
                        entityUpdated = true;
                    }

                    // Validate messages if references in the data transfer have changed.
                    if (entityUpdated)
                    {
                        SCRulesManager.GetInstance().Validate(entity.GetDataReference());
                    }
                }
            }
        }

        private void RemoveCouplingParticipantData(DataReference couplingParticipantReference, bool deleteContainedObjects)
        {
            // Contained objects are deleted only when requested and when the participant
            // implements IDeeplyDeletableFromContainer. The SystemRecords entry and the
            // participant itself are always removed.
            using (var writeLock = CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
            {
                // delete the contained objects in the upstream container
                if (deleteContainedObjects && CurrentContext.AsWriteContext.Project.Implements<IDeeplyDeletableFromContainer>(couplingParticipantReference))
                {
                    IDeeplyDeletableFromContainer deletableCouplingParticipant = CurrentContext.AsWriteContext.Project.Bind<IDeeplyDeletableFromContainer>(couplingParticipantReference);
                    deletableCouplingParticipant.DeleteContainedDataObjects();
                }

                // Remove entry from system record
                this.SystemRecords.Remove(couplingParticipantReference);

                // Delete the coupling participant.
                SystemCouplingParticipant couplingParticipant = CurrentContext.AsWriteContext.Project.Bind<SystemCouplingParticipant>(couplingParticipantReference);
                this.Container.DeleteDataObject(couplingParticipant);
            }
        }

        private void UpdateCouplingParticipantData(SystemCouplingParticipant currentObject, SystemCouplingParticipant sourceObject)
        {
            // Merges the source variables and regions into the current participant and keeps
            // matched objects, so existing references to them survive. Example: current variables
            // {A, B}, source {B, C}: B is updated in place, C is copied into this container, A is
            // deleted, and the participant ends with {B, C}.
            var currentVariables = new Set<SystemCouplingVariable>(currentObject.Variables);
            var sourceVariables = new Set<SystemCouplingVariable>(sourceObject.Variables);

            SystemCouplingVariable variable;

            var newVariables = new List<DataReference>();
            foreach (var sourceVariable in sourceVariables)
            {
                variable = Find(currentVariables, sourceVariable, currentObject);

                if (variable != null)
                {
                    Update(variable, sourceVariable, null);
                    newVariables.Add(variable.GetDataReference());
                    currentVariables.Remove(variable);
                }
                else
                {
                    newVariables.Add(((ICopyableToContainer)sourceVariable).CopyToContainer(this.Container, null));
                }
            }

            SystemCouplingRegion region;
            var currentRegions = new Set<SystemCouplingRegion>(currentObject.Regions);
            var sourceRegions = new Set<SystemCouplingRegion>(sourceObject.Regions);

            var newRegions = new List<DataReference>();
            foreach (var sourceRegion in sourceRegions)
            {
                region = Find(currentRegions, sourceRegion, currentObject);

                if (region != null)
                {
                    Update(region, sourceRegion, null);
                    newRegions.Add(region.GetDataReference());
                    currentRegions.Remove(region);
                }
                else
                {
                    newRegions.Add(((ICopyableToContainer)sourceRegion).CopyToContainer(this.Container, null));
                }
            }

            // The merged reference sets override the RegionReferences and VariableReferences of
            // the source participant, which Update would otherwise copy across together with its
            // other properties.
            var updateProperties = new Dictionary<string, object>();
            updateProperties.Add("RegionReferences", new DataReferenceSet(newRegions));
            updateProperties.Add("VariableReferences", new DataReferenceSet(newVariables));
            Update(currentObject, sourceObject, updateProperties);

            // Leftover regions and variables are deleted only after the participant's reference
            // sets no longer include them.
            foreach (var removeRegion in currentRegions)
            {
                this.Container.DeleteDataObject(removeRegion);
            }

            foreach (var removeVariable in currentVariables)
            {
                this.Container.DeleteDataObject(removeVariable);
            }
        }

        private void UpdateCouplingParticipantData(DataReference currentData, DataReference sourceData)
        {
            SystemCouplingParticipant currentObject = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(currentData);
            SystemCouplingParticipant sourceObject = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(sourceData);

            UpdateCouplingParticipantData(currentObject, sourceObject);
        }

        private void UnregisterCouplingFile()
        {
            if (this.couplingServiceInputFile == null)
            {
                // With no file held, the first file associated with the container is used instead.
                // If there is none, nothing is unregistered.
                var fileReferenceSet = GetFilesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, this.Container.ContainerReference);
                if (fileReferenceSet.Count > 0)
                {
                    this.couplingServiceInputFile = fileReferenceSet[0];
                }
            }

            if (this.couplingServiceInputFile != null)
            {
                // Disassociate the file from the container
                long referenceCount;
                // The count is read before disassociation. UnregisterFileCommand then runs once
                // per counted reference, so a count of 2 gives two unregister calls.
                using (var reader = CurrentContext.AsQueryContext.ContainerReadLock(this.couplingServiceInputFile.Container))
                {
                    referenceCount = FileReferenceEntityReader.GetReferenceCount(this.couplingServiceInputFile, CurrentContext.AsQueryContext.Project);
                }

                DisassociateFileWithContainerCommand.InvokeAndWait(
                    CurrentContext.AsCommandContext, this.couplingServiceInputFile, this.Container.ContainerReference);

                for (int i = 0; i < referenceCount; ++i)
                {
                    UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.couplingServiceInputFile, false, false);
                }

                // Cleared so the next call starts again from the files associated with the
                // container.
                this.couplingServiceInputFile = null;
            }
        }

        private void WriteCdiObjectDataToFile(string filePath)
        {
            StringBuilder sb = new StringBuilder();
            IWriteMemberDataToString writeMemberDataToString;

            foreach (var currentParticipant in this.GetParticipants())
            {
                writeMemberDataToString = CurrentContext.AsQueryContext.Project.TryBind<IWriteMemberDataToString>(currentParticipant);
                sb.Append(writeMemberDataToString.WriteMemberDataToString());
            }

            // StreamWriter with a path overwrites any existing file, so each refresh replaces the
            // previous dump.
            using (TextWriter writer = new StreamWriter(filePath))
            {
                writer.Write(sb);
            }

            ErrorHelper.PublishInfoMessage(
                    string.Format(CultureInfo.InvariantCulture, "CDI object data written to file {0}", filePath));
        }

        private void UpdateSystemCouplingParticipantName(DataReference participant)
        {
            DataReference upstreamSystem;
            // The display text is synced only when a SystemRecords entry with a non-null system
            // exists, and set only when it differs.
            if (this.SystemRecords.TryGetValue(participant, out upstreamSystem) && upstreamSystem != null)
            {
                string upstreamSystemName = GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext, upstreamSystem, "DisplayText") as string;
                string updatedName = GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext, participant, "DisplayText") as string;
                if (upstreamSystemName != updatedName)
                {
                    SetEntityDisplayTextCommand.InvokeAndWait(CurrentContext.AsCommandContext, participant, upstreamSystemName);
                }
            }
        }
    }
}
