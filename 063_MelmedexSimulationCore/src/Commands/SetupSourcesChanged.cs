#region Using directives

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

#endregion Using directives

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Command SetupSourcesChanged
    /// </summary>
    [CommandAttribute(Name = "SetupSourcesChanged",
                      Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden,
                      Namespace = "Mechanical")]
    public partial class SetupSourcesChanged : CommandHelper
    {
        #region Parameters

        [ParameterAttribute(IsOptional = true)]
        public DataContainerReference Container;

        [ParameterAttribute(IsOptional = true)]
        public SourceContainerDictionary SourceContainers;

        #endregion Parameters

        #region Public Members

        /// <summary>
        /// Execute the SetupSourcesChanged command
        /// </summary>
        /// <param name="context">The context to run this command in.</param>
        /// <returns></returns>
        public override void ExecuteCommand(IFullContext context)
        {
            // Throw an exception if Mechanical is busy
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            ContainerSourceHelper sourceContainerHelper = new ContainerSourceHelper(context, Container, SourceContainers, dataSourceHelper);

            ProcessTransferSources(context, sourceContainerHelper);

            // Prevent the creation of a "2D Geometry" with "Explicit" destination and Structural-Static
            Prevent2DGeometryWithLinkFromStaticStructuralToExplicit(context);

            SimulationConnection simulationConnectionObject = GetSimulationConnectionObject(context);

            // Without a running simulation connection the change is only flagged as pending, to be
            // applied later.
            if (simulationConnectionObject == null || !simulationConnectionObject.IsRunning())
            {
                StateHelper.SetMechanicalBusyPendingChange(context, Container, true);
                return;
            }

            BranchProcessor branchProcessor = new BranchProcessor(context);
            try
            {
                branchProcessor.ProcessDataSources(Container, simulationConnectionObject, SourceContainers);
            }
            catch (ApplicationBusyException)
            {
                // A busy editor likewise defers the change by flagging it as pending instead of
                // failing the command.
                StateHelper.SetMechanicalBusyPendingChange(context, Container, true);
            }
        }

        private SimulationConnection GetSimulationConnectionObject(IFullContext context)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);

            DataReference mechanicalModel =
                dataSourceHelper.GetEntity(Container, "MechanicalModel");

            // Returns null when either the model or its simulation connection entity is absent,
            // which callers treat as not running.
            if (mechanicalModel == null)
            {
                return null;
            }

            DataReference simulationConnection =
                dataSourceHelper.GetEntity(mechanicalModel.Container, "SimulationConnection");

            if (simulationConnection == null)
            {
                return null;
            }

            return Addin.GetSimulationConnectionObject(context, simulationConnection);
        }

        private void Prevent2DGeometryWithLinkFromStaticStructuralToExplicit(IFullContext context)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            ContainerSourceHelper sourceContainerHelper = new ContainerSourceHelper(context, Container, SourceContainers, dataSourceHelper);

            DataContainerReference upstreamContainer = sourceContainerHelper.GetSourceContainer("Melmedex.Simulation.Core.Addin:SimulationSolution");

            // There is no upstream solution system
            if (upstreamContainer == null)
            {
                return;
            }

            DataContainerReference targetContainer = Container;

            GeometryAttachType geometryAttachType = RefreshHelper.GetAttachType(context, upstreamContainer);

            if (geometryAttachType == GeometryAttachType.TwoDimensional)
            {
                DataReference targetSystemType = GetSystemType.InvokeAndWait(context, targetContainer).TryFirst();
                string targetAnalysisType = DataModelHelper.GetProperty<string>(context, targetSystemType, "AnalysisType");

                DataReference upstreamSystemType = GetSystemType.InvokeAndWait(context, upstreamContainer).TryFirst();
                string upstreamAnalysisType = DataModelHelper.GetProperty<string>(context, upstreamSystemType, "AnalysisType");
                string upstreamPhysicsType = DataModelHelper.GetProperty<string>(context, upstreamSystemType, "PhysicsType");

                // The link is refused only for an Explicit target fed by a Static Structural
                // upstream system on 2D geometry; other analysis combinations pass.
                if (targetAnalysisType.Equals("Explicit") && upstreamPhysicsType.Equals("Structural") && upstreamAnalysisType.Equals("Static"))
                {
                    throw new AddinUserException(Message.Format("This data transfer link cannot be created with a 2D geometry."));
                }
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            // A missing container is accepted here; only a supplied container must be a simulation
            // setup.
            if (Container == null)
            {
                return;
            }
            string containertype = context.Project.GetContainerType(Container);
            if (!containertype.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: " +
                    "The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// A data type listed as an additional input of this setup's system is a transfer source;
        /// any other type counts as an original source and gets no transfer connection.
        /// </summary>
        private bool IsOriginalSource(IFullContext context, string type)
        {
            DataReference systemType = GetSystemType.InvokeAndWait(context, Container).TryFirst();
            string systemtypename = DataModelHelper.GetProperty<string>(context, systemType, "Id");
            SystemClass system = Addin.SystemHandler.GetSystem(systemtypename);
            foreach (var additionalInputs in system.AdditionalInputs)
            {
                foreach (var input in additionalInputs.Value)
                {
                    if (input.TransferType == type)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void ProcessTransferSources(IFullContext context, ContainerSourceHelper containerSourceHelper)
        {
            // Get the ContainerConnections object to see what source container connections the current setup always has
            DataReference containerConnectionsDataReference = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ContainerConnections").TryFirst();
            ContainerConnections containerConnections = null;
            if (containerConnectionsDataReference != null)
            {
                containerConnections = DataModelHelper.TryBind<ContainerConnections>(context, containerConnectionsDataReference);
            }

            if (containerConnections == null)
            {
                // Find and get the corresponding Simulation data object container.
                DataObjectContainer dataModelDataObjectContainer = null;
                using (((IReadLockContainer)context).ContainerReadLock(Container))
                {
                    dataModelDataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, SimulationStringConstants.szMagicKey);
                }

                containerConnections = SimDataModelHelper.CreateDataObject<ContainerConnections>(context, "ModelContainerConnections", dataModelDataObjectContainer);
            }

            Set<Connection> intendedConnections = new Set<Connection>();

            // Populate the list of intendedConnections - wire up the Transfer Sources
            foreach (var containerTypePair in SourceContainers)
            {
                // Original sources are skipped here, so only additional-input types reach the
                // connection sets below.
                if (IsOriginalSource(context, containerTypePair.Key)) // if it's an original source, don't create transfer connection
                {
                    continue;
                }

                foreach (DataContainerReference source in containerTypePair.Value)
                {
                    string type = containerTypePair.Key;

                    IEnumerable<DataReference> sourceReferences = ProjectSchematicHelper.GetDataReferencesByType(context, source, type);

                    if (sourceReferences != null && !sourceReferences.IsEmpty())
                    {
                        DataReference entity = ListOperations.First(sourceReferences);

                        // A "MechanicalSolution" source is linked only when the two containers do
                        // not share a model; every other type is linked whenever an entity was
                        // found, and the shared-model check is not consulted for it.
                        if ((entity != null && type != "MechanicalSolution") || !ProjectHierarchyHelpers.ContainersHaveSharedModel(context, Container, source))
                        {
                            intendedConnections.Add(new Connection(source, entity, type, Guid.Empty));
                        }
                    }
                }
            }

            // Retrieve the last known data transfers
            Set<Connection> actualConnections = containerConnections.BuildConnectionSet();

            // Create any new data transfers, and remove any unneeded data transfers
            Set<Connection> connectionsToCreateSet = intendedConnections.Difference(actualConnections);
            Set<Connection> connectionsToRemoveSet = actualConnections.Difference(intendedConnections);

            // Nothing is written when the sets already agree, and also when no
            // ContainerConnections object existed and nothing needs creating, so a freshly built,
            // never-persisted connections object is discarded instead of being used to release
            // stale links.
            if ((connectionsToCreateSet.Count == 0 && connectionsToRemoveSet.Count == 0) || (containerConnectionsDataReference == null && connectionsToCreateSet.Count == 0))
            {
                return;
            }

            foreach (Connection connectionToAdd in connectionsToCreateSet)
            {
                // Connect the sources
                ArgumentDictionary inputArguments = new ArgumentDictionary();

                //Do not add DataType as input to 'AcquireDataConnection' when DataType is 'FluentSolution' or 'CFXSolution' or 'IcePakResults'
                if (!connectionToAdd.dataType.Equals("FluentSolution") &&
                    !connectionToAdd.dataType.Equals("CFXSolution") &&
                    !connectionToAdd.dataType.Equals("IcePakResults"))
                {
                    inputArguments.Add("DataType", connectionToAdd.dataType);
                }

                Output<Guid> connectionKey = new Output<Guid>();
                inputArguments.Add("ConnectionKey", connectionKey);
                DataReference systemType = GetSystemType.InvokeAndWait(context, Container).TryFirst();
                string systemtypename = DataModelHelper.GetProperty<string>(context, systemType, "Id");
                SystemClass system = Addin.SystemHandler.GetSystem(systemtypename);
                foreach (var additionalInputs in system.AdditionalInputs)
                {
                    var listOfInputs = additionalInputs.Value;
                    foreach (var input in listOfInputs)
                    {
                        if (input.TransferType.Equals(connectionToAdd.dataType))
                        {
                            // Extra prerequisites are passed only when the matching input lists at
                            // least one.
                            if (input.AdditionalPrerequisites!=null && input.AdditionalPrerequisites.Count != 0)
                            {
                                inputArguments.Add("AdditionalPrerequisites", input.AdditionalPrerequisites);
                            }
                        }
                    }
                }

                // Data transfer from a remote upstream system
                if (connectionToAdd.upstreamEntity.Type != "SimulationSolutionDataInternal")
                {
                    context.InvokeMethodAndWait(connectionToAdd.upstreamEntity, "AcquireDataConnection", inputArguments);

                    // The connection key is filled by the AcquireDataConnection call, so it must
                    // be read only after that call returns; the stored connection keeps this key
                    // so ReleaseDataConnection can later free exactly this link.
                    connectionToAdd.connectionGuid = connectionKey.Get();

                    containerConnections.AddConnection(connectionToAdd.container, connectionToAdd.upstreamEntity, connectionToAdd.dataType, connectionToAdd.connectionGuid);

                    if (DataTransferHelper.IsExternalConnectionWithImportedLoadInMechanical(connectionToAdd.dataType))
                    {
                        // A re-added link takes its container name back off the pending delete
                        // list, so a remove followed by an add in a later run leaves the imported
                        // load in place.
                        AddDeleteLoadAttribute(context, Container, connectionToAdd.container.Name, false);
                    }
                }
                // Data transfer from a local upstream system
                else
                {
                    // Local upstream systems never acquire a remote connection, so they are
                    // recorded with Guid.Empty and are likewise skipped when released.
                    containerConnections.AddConnection(connectionToAdd.container, connectionToAdd.upstreamEntity, connectionToAdd.dataType, Guid.Empty);
                }

                // Each created link adds one to the upstream thermal count and each removed link
                // subtracts one, so the count follows the number of matching sources.
                HandleThermalSpecialCase(context, connectionToAdd.container, 1);
            }

            foreach (Connection connectionToRemove in connectionsToRemoveSet)
            {
                // Remove the sources
                if (!IsOriginalSource(context, connectionToRemove.dataType))
                {
                    ////1. When Imported Load exists in submodules and Setup is connected to a transfer source (like fluent, thermal, etc)
                    ////   Whenever connection is removed on SetupSourcesChanged command, we add an Attribute in Setup dataobject to track which
                    ////   Imported Load needs to be deleted During WhenMechanicalClient_Connects->DeleteImportedLoads call.
                    ////2. MechanicalSolution -- No need to add attribute while deleting connection to MechanicalSolution (SharedModel is Model/Mechanical here).
                    ////   if MechanicalSolution is of MyPlatform Model, we still need to add attribute but since a connection(upstreamProvider) exists,
                    ////   remove entry from attribute.
                    if (DataTransferHelper.IsExternalConnectionWithImportedLoadInMechanical(connectionToRemove.dataType))
                    {
                        // A removed "MechanicalSolution" link is queued for load deletion unless
                        // the same container still appears among the intended connections as a
                        // "SimulationSolutionDataInternal" source, i.e. a shared Mechanical model
                        // still provides it.
                        if (connectionToRemove.dataType != "MechanicalSolution" ||
                            !ContainerHasUpstreamSharedModelMechanicalProvider(connectionToRemove.container, intendedConnections))
                        {
                            AddDeleteLoadAttribute(context, Container, connectionToRemove.container.Name, true);
                        }

                        RemoveDSIdToCellReference(context, connectionToRemove.upstreamEntity);
                    }

                    if (connectionToRemove.upstreamEntity.Type != "SimulationSolutionDataInternal")
                    {
                        TransferDataHelper.ReleaseDataConnection(context, connectionToRemove.upstreamEntity, connectionToRemove.connectionGuid);
                    }

                    // Remove the connection
                    containerConnections.RemoveConnection(connectionToRemove.container, connectionToRemove.upstreamEntity, connectionToRemove.dataType, connectionToRemove.connectionGuid);

                    HandleThermalSpecialCase(context, connectionToRemove.container, -1);
                }
            }
        }

        /// <summary>
        /// returns true if the model in the given container is Mechanical and is supplying a shared solution
        /// (i.e, its Id reference is given back to this container as a source).
        /// </summary>
        /// <param name="upstreamProvider"> Upstream SimulationSetup container for which we will be removing the pair (point to model via its rightarrow FilePath) to see if this is existng Mechanical provider</param>
        /// <param name="actualConnections">Provide set of existing source containers a given SimSetup container has so we identify if given upstreamProvider is a provided Mechanical Provider</param>
        private bool ContainerHasUpstreamSharedModelMechanicalProvider(DataContainerReference upstreamProvider,
                                                                       Set<Connection> actualConnections)
        {
            // Despite the parameter name, the intended connection set is passed in, so this
            // reflects what will remain linked after the update.
            return actualConnections.Any(c => c.container == upstreamProvider && c.dataType == "SimulationSolutionDataInternal");
        }

        /// <summary>
        /// While removing a Imported Load from a Setup (e.g. 7 in below screenshot)
        /// Need to remove its dataref in Cell (DSDataReferencesMap) which
        /// was earlier inserted when we planned to register the pair.
        /// Else, shut event will show error in log to see why ds-cell1 connection is being left
        /// while current DS level of submodel is removed from workbench.
        /// DP
        /// ->[ ]B3: DS
        ///  |   ->[.] - A7:Setup
        ///  |   ->[.] - A6:Setup
        ///  ->+A2: Cell
        ///     ->[ ] B4: DS
        ///         ->[!] A4: Setup
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dataReference"></param>
        private void RemoveDSIdToCellReference(IFullContext context, DataReference dataReference)
        {
            SimulationConnection simulationConnectionObject = GetSimulationConnectionObject(context);
            // With no simulation connection there is nothing to unregister and the call is
            // skipped.
            if (simulationConnectionObject != null)
            {
                simulationConnectionObject.CellUnRegisterDSId(dataReference);
            }
        }

        /// <summary>
        /// Handle special case of ThermalSteadyMELMEDEX to ThermalTransientMELMEDEX
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceContainer"></param>
        /// <param name="iNumToIncrement"></param>
        private void HandleThermalSpecialCase(IFullContext context, DataContainerReference sourceContainer, int iNumToIncrement)
        {
            // Every failure in this bookkeeping is swallowed, including a missing system type, a
            // missing attributes dictionary or a counter that does not parse, so the thermal count
            // can silently stop updating while the connection changes still stand.
            try
            {
                DataReference targetSystemType = GetSystemType.InvokeAndWait(context, Container).TryFirst();
                string targetSystemTypeCombination = DataModelHelper.GetProperty<string>(context, targetSystemType, "SystemTypeCombination");

                DataReference sourceSystemType = GetSystemType.InvokeAndWait(context, sourceContainer).TryFirst();
                string sourceSystemTypeCombination = DataModelHelper.GetProperty<string>(context, sourceSystemType, "SystemTypeCombination");

                if (sourceSystemTypeCombination.Equals("ThermalSteadyStateMELMEDEX")
                    && targetSystemTypeCombination.Equals("ThermalTransientMELMEDEX"))
                {
                    string uniqueDirectory = context.Project.GetUniqueSystemDirectoryName(Container);
                    DataReference downStreamSystem = CellUIDisplayHelper.GetSystemFromUniqueDirectory(context, uniqueDirectory);
                    Dictionary<string, string> attributes = DataModelHelper.GetProperty<Dictionary<string, string>>(context, downStreamSystem, "Attributes");

                    int iNumSteadyState = 0;

                    // The counter is read, removed and re-added rather than overwritten, so a
                    // missing key starts from zero; adding one source gives "1", and a later
                    // removal brings it back to "0" instead of deleting the key.
                    if (attributes.ContainsKey(string.Format("{0}NumUpstreamSteadyStateThermal", "VOLATILE:")))
                    {
                        iNumSteadyState = Int32.Parse(attributes[string.Format("{0}NumUpstreamSteadyStateThermal", "VOLATILE:")]);
                        attributes.Remove(string.Format("{0}NumUpstreamSteadyStateThermal", "VOLATILE:"));
                    }

                    iNumSteadyState += iNumToIncrement;

                    attributes.Add(string.Format("{0}NumUpstreamSteadyStateThermal", "VOLATILE:"), iNumSteadyState.ToString());

                    DataModelHelper.SetProperty<Dictionary<string, string>>(context, downStreamSystem, "Attributes", attributes);
                }
                else if (sourceSystemTypeCombination.Equals("ThermalTransientMELMEDEX")
                    && targetSystemTypeCombination.Equals("ThermalTransientMELMEDEX"))
                {
                    string uniqueDirectory = context.Project.GetUniqueSystemDirectoryName(Container);
                    DataReference downStreamSystem = CellUIDisplayHelper.GetSystemFromUniqueDirectory(context, uniqueDirectory);
                    Dictionary<string, string> attributes = DataModelHelper.GetProperty<Dictionary<string, string>>(context, downStreamSystem, "Attributes");

                    int iNumSteadyState = 0;

                    if (attributes.ContainsKey(string.Format("{0}NumUpstreamTransientThermal", "VOLATILE:")))
                    {
                        iNumSteadyState = Int32.Parse(attributes[string.Format("{0}NumUpstreamTransientThermal", "VOLATILE:")]);
                        attributes.Remove(string.Format("{0}NumUpstreamTransientThermal", "VOLATILE:"));
                    }

                    iNumSteadyState += iNumToIncrement;

                    attributes.Add(string.Format("{0}NumUpstreamTransientThermal", "VOLATILE:"), iNumSteadyState.ToString());

                    DataModelHelper.SetProperty<Dictionary<string, string>>(context, downStreamSystem, "Attributes", attributes);
                }
            }
            catch (Exception)
            {
            }
        }

        // The list of data identifiers will be used later, where the
        // actual load in submodels need to be deleted
        private void AddDeleteLoadAttribute(IFullContext context, DataContainerReference sourceContainer, string dataIdentifier, bool bRemovingLoad)
        {
            DataReference targetSetup = ProjectHierarchyHelpers.GetSetupObjectDataReference(context, Container);
            if (targetSetup == null)
            {
                return;
            }

            //Add type of structure: Attributes["DeleteImportedLoad"] = Container/DataIdentifier
            Dictionary<string, List<string>> attributes = DataModelHelper.GetProperty<Dictionary<string, List<string>>>(context, targetSetup, "Attributes");

            // A null attributes dictionary is replaced by an empty one so the delete list can
            // still be stored.
            if (attributes == null)
            {
                attributes = new Dictionary<string, List<string>>();
                DataModelHelper.SetProperty<Dictionary<string, List<string>>>(context, targetSetup, "Attributes", attributes);
            }

            // Check if there is already a list with the entry
            List<string> connections = new List<string>();
            if (attributes.ContainsKey("DeleteImportedLoad"))
            {
                connections = attributes["DeleteImportedLoad"];
                attributes.Remove("DeleteImportedLoad");
            }

            // Removing a load appends the name without checking for duplicates, while re-adding
            // removes only one occurrence, so two removals need two re-adds to clear the entry.
            if (bRemovingLoad)
            {
                connections.Add(dataIdentifier);
            }
            else // Re-adding the container reference, so remove from list
            {
                connections.Remove(dataIdentifier);
            }
            attributes.Add("DeleteImportedLoad", connections);

            DataModelHelper.SetProperty<Dictionary<string, List<string>>>(context, targetSetup, "Attributes", attributes);
        }

        #endregion Public Members
    }
}
