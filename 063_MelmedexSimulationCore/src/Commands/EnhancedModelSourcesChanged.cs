/*
 * Reconciles the data connections an enhanced simulation model container holds with the source
 * containers given to the command, then may add simulation branches. ExecuteCommand first runs
 * ProcessTransferSources, which loads or creates a ContainerConnections object for the container
 * and builds the wanted connections from SourceContainers. It then acquires the wanted connections
 * that are not yet recorded and releases the recorded ones that are no longer wanted. Each newly
 * acquired EnhancedModelData connection raises a downstream counter in the master system's
 * Attributes. Afterwards the command looks up the simulation connection through the
 * MechanicalModel entity. The remaining private helpers check input systems, remove components in
 * sharing order and filter connections by type.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using System.Globalization;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Diagnostics.CodeAnalysis;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Project Event which updates MechanicalModel and MechanicalSetup with MechanicalSystem
    /// </summary>
    [Command("EnhancedModelSourcesChanged", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class EnhancedModelSourcesChanged : CommandHelper
    {
        /// <summary>
        /// Optional reference to the enhanced model container whose connections are reconciled;
        /// ValidateArguments only checks its type when it is set.
        /// </summary>
        [Parameter(IsOptional = true)]
        public DataContainerReference Container;

        /// <summary>
        /// Optional map from a data type key to the containers offering that type; each key is used
        /// both to find the upstream data reference and as the connection's data type, and the
        /// "MechanicalModel" key is skipped.
        /// </summary>
        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers;
 
        /// <summary>
        /// Handles adding analyses
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // Connections are reconciled before the simulation connection is looked up, so
            // AddSimulationBranches sees the updated ContainerConnections.
            ProcessTransferSources(context);

            SimulationConnection simulationConnection = GetSimulationConnectionObject(context);
            // Branches are added when no MechanicalModel or SimulationConnection entity is found
            // (null) or when the found connection reports it is running; a found but idle
            // connection skips the call.
            if (simulationConnection == null || simulationConnection.IsRunning())
            {
                AddSimulationBranches.Call(context, this.Container);
            }
        }

        /// <summary>
        /// Validate the arguments; ensure the enhanced model type is right
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            // A missing container is accepted here without any type check.
            if (this.Container == null)
            {
                return;
            }
            var componentType = context.Project.GetContainerType(this.Container);
            // The container type must match this exact string; any other type stops the command
            // with an InvalidOperationException.
            if (!componentType.Equals("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Create connections which are in the dictionary of SourceContainers and delete connections that are not in the dictionary anymore.
        /// </summary>
        /// <param name="context"></param>
        private void ProcessTransferSources(IFullContext context)
        {
            //Create connections for a new MechanicalModel 
            var containerConnectionsDataReferenceFromProject = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, this.Container, "ContainerConnections"));

            // The project's first ContainerConnections reference is bound when it exists; if
            // binding yields null, a new object is created below, as it is when there is no
            // reference at all.
            ContainerConnections containerConnections = null;
            if (containerConnectionsDataReferenceFromProject != null)
            {
                containerConnections = DataModelHelper.TryBind<ContainerConnections>(context, containerConnectionsDataReferenceFromProject);
            }
            if (containerConnections == null)
            {
                DataObjectContainer containerConnectionsDataObject;
                // The container object is fetched under a read lock on the container, and the new
                // data object is created only after that lock is released.
                using (context.ContainerReadLock(this.Container))
                {
                    containerConnectionsDataObject = (DataObjectContainer)context.Project.GetContainerObject(this.Container, SimulationStringConstants.szMagicKey);
                }
                containerConnections = SimDataModelHelper.CreateDataObject<ContainerConnections>(context, "EnhancedModelContainerConnections", containerConnectionsDataObject);
            }
            // Holds the connections that SourceContainers asks for; each is built with Guid.Empty
            // because no connection key has been acquired yet.
            Set<Connection> connectionsToAdd = new Set<Connection>();
            if (SourceContainers != null)
            foreach (var sourceCont in SourceContainers)
            {
                if (sourceCont.Key == "MechanicalModel")
                {
                    continue;
                }
                foreach (var container in sourceCont.Value)
                {
                    IEnumerable<DataReference> dataReferenceEnumerator = ProjectSchematicHelper.GetDataReferencesByType(context, container, sourceCont.Key);
                    // Containers with no data reference of the key's type add nothing, so they
                    // drop out of the wanted set.
                    if (dataReferenceEnumerator == null || ListOperations.IsEmpty(dataReferenceEnumerator))
                    {
                        continue;
                    }
                    // Only the first matching data reference of each container is used as its
                    // upstream entity.
                    DataReference upStreamEntity = ListOperations.First(dataReferenceEnumerator);
                    if (upStreamEntity == null)
                    {
                        continue;
                    }
                    var dataType = sourceCont.Key; // dataType should match the type of the family (sourceCont.Key). For example Model or MeshData 
                    connectionsToAdd.Add(new Connection(container, upStreamEntity, dataType, Guid.Empty));
                }
            }

            Set<Connection> actualConnections = containerConnections.BuildConnectionSet();
            // Going by the loops below, connectionsToRemove is treated as wanted connections that
            // are not yet recorded (they get acquired and added), and connectionsToTransfer as
            // recorded connections that are no longer wanted (they get released and removed).
            Set<Connection> connectionsToRemove = connectionsToAdd.Difference(actualConnections);
            Set<Connection> connectionsToTransfer = actualConnections.Difference(connectionsToAdd);
            // Since && binds tighter than ||, this returns when nothing is to be acquired or
            // released, or when no ContainerConnections reference existed in the project and
            // nothing is to be acquired, even if recorded connections would be released.
            if (connectionsToRemove.Count == 0 && connectionsToTransfer.Count == 0 || (containerConnectionsDataReferenceFromProject == null && connectionsToRemove.Count == 0 /* a new masterModel is not taken into account */))
            {
                return; // No changes to existing connections
            }

            foreach (Connection connection in connectionsToRemove)
            {
                // AcquireDataConnection is invoked on the upstream entity with the data type and
                // an output slot; the key it returns becomes the connection's guid, and that guid
                // is recorded together with the connection.
                ArgumentDictionary arguments = new ArgumentDictionary();
                arguments.Add("DataType", connection.dataType);
                Output<Guid> output = new Output<Guid>();
                arguments.Add("ConnectionKey", output);
                context.InvokeMethodAndWait(connection.upstreamEntity, "AcquireDataConnection", arguments);
                connection.connectionGuid = output.Get();
                containerConnections.AddConnection(connection.container, connection.upstreamEntity, connection.dataType, connection.connectionGuid);

                // count the downstream mechanical systems of the master system
                if (connection.dataType == "EnhancedModelData")
                {
                    // The counter is kept on the system that owns the master component of the
                    // upstream entity's container, found via two queries.
                    DataReference masterComponentForContainer = GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, connection.upstreamEntity.Container);
                    DataReference systemWithMasterForContainer = GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, masterComponentForContainer);
                    var attributes = DataModelHelper.GetProperty<Dictionary<string, string>>(context, systemWithMasterForContainer, "Attributes");
                    var numDownStreamMechanicalSystemsKey = string.Format("{0}NumDownStreamMechanicalSystems",
                        "VOLATILE:"); // to make it volatile, to not serialize it
                    if (attributes.ContainsKey(numDownStreamMechanicalSystemsKey))
                    {
                        // Int32.Parse throws when the stored value is not an integer, which aborts
                        // the rest of this loop.
                        var numDownstreamMechanicalSystems = Int32.Parse(attributes[numDownStreamMechanicalSystemsKey]);
                        // An existing count is raised by one for each newly connected downstream
                        // mechanical system.
                        if (numDownstreamMechanicalSystems >= 0)
                        {
                            // An existing count of 2 becomes "3"; negative values are left
                            // unchanged, and a missing key starts at "1" in the else branch.
                            // Values are written with the invariant culture.
                            attributes[numDownStreamMechanicalSystemsKey] = (numDownstreamMechanicalSystems + 1).ToString(CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        attributes.Add(numDownStreamMechanicalSystemsKey, 1.ToString(CultureInfo.InvariantCulture));
                    }

                    // The updated dictionary is written back, so the new count is stored on the
                    // system's Attributes property.
                    DataModelHelper.SetProperty(context, systemWithMasterForContainer, "Attributes", attributes);
                }
            }


            foreach (var connection in connectionsToTransfer)
            {
                // The data connection is released only while the container still exists in the
                // project, but the record is removed from containerConnections either way.
                if (context.Project.HasContainer(connection.container))
                {
                    TransferDataHelper.ReleaseDataConnection(context, connection.upstreamEntity, connection.connectionGuid);
                }
                containerConnections.RemoveConnection(connection.container, connection.upstreamEntity, connection.dataType, connection.connectionGuid);
            }
        }

        /// <summary>
        /// Checks that every given connection's container belongs to the same master system as the
        /// mesher of this container's model.
        /// </summary>
        private void ValidateInputConnections(Set<Connection> connectionsToAdd)
        {
            IProtectedContext protectedContext = CurrentContext.AsCommandContext;
            DataReference masterComponentForContainer;
            // If any of the first three lookups throws, the check is skipped silently and no
            // connection is rejected.
            try
            {
                masterComponentForContainer = GetMasterComponentForContainerQuery.InvokeAndWait(protectedContext, this.Container);
            }
            catch (Exception)
            {
                return;
            }

            DataReference systemWithMasterForContainer;
            try
            {
                systemWithMasterForContainer = GetSystemForComponentQuery.InvokeAndWait(protectedContext, masterComponentForContainer);
            }
            catch (Exception)
            {
                return;
            }
            DataReference modelComponent;
            try
            {
                modelComponent = GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, systemWithMasterForContainer, "Model");
            }
            catch (Exception)
            {
                return;
            }
            // The chain runs from the Model component of this container's master system, to its
            // container, that container's master component, and finally its system; connection
            // systems are compared against that last system.
            var modelContainer = GetContainerForComponentQuery.InvokeAndWait(protectedContext, modelComponent);
            var mesherForContainer = GetMasterComponentForContainerQuery.InvokeAndWait(protectedContext, modelContainer);
            var systemWithMesher = GetSystemForComponentQuery.InvokeAndWait(protectedContext, mesherForContainer);

            foreach (Connection connection in connectionsToAdd)
            {
                var connectionMasterComponentForContainer = GetMasterComponentForContainerQuery.InvokeAndWait(protectedContext, connection.container);
                var connectionSystemWithMasterForContainer = GetSystemForComponentQuery.InvokeAndWait(protectedContext, connectionMasterComponentForContainer);
                string message;
                // Systems are compared with !=, and the first connection whose master system
                // differs raises a user-readable failure without a call stack.
                if (systemWithMesher != connectionSystemWithMasterForContainer)
                {
                    message = Message.Format("The master system for model and setup must be the same.");
                    throw new UserReadableFailureException(message).SetIncludeCallStack(false);
                }
            }
        }


        /// <summary>
        /// Removes the container's components along their sharing chain, beginning with the
        /// component shared last.
        /// </summary>
        private void RemoveEnhancedModelComponents()
        {
            // Sort shared components, currently sharing components will be removed before the components they share with
            List<DataReference> sortedComponents = SortSharedComponents(GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsCommandContext, this.Container, true));
            // Because SortSharedComponents lists a sharing source before what shares from it,
            // reversing the list puts the sharing components ahead of their sources.
            sortedComponents.Reverse(); // reverse the list to remove model.foler* which are the last added downstreams of EnhanceModel
            foreach (DataReference component in sortedComponents)
            {
                DataReference system = GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, component);
                try
                {
                    RemoveComponentFromProjectCommand.InvokeAndWait(CurrentContext.AsCommandContext, component, system);
                }
                catch (System.Exception) { } // assembly cannot be removed, must be removed before any other downstreams
            }
        }

        /// <summary>
        /// Resolves the MechanicalModel entity of the container, then the SimulationConnection
        /// entity in that model's container, and returns null when either lookup finds nothing.
        /// </summary>
        private SimulationConnection GetSimulationConnectionObject(IFullContext context)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference masterModel = dataSourceHelper.GetEntity(this.Container, "MechanicalModel");
            if (masterModel == null)
            {
                return null;
            }

            DataReference simulationConnection = dataSourceHelper.GetEntity(masterModel.Container, "SimulationConnection");
            if (simulationConnection == null)
            {
                return null;
            }

            return Addin.GetSimulationConnectionObject(context, simulationConnection);
        }


        /// <summary>
        /// Returns the connections whose dataType equals the given type exactly (ordinal string
        /// equality).
        /// </summary>
        private static Set<Connection> GetInputConnectionsOfType(IEnumerable<Connection> actualConnections, string type)
        {
            Set<Connection> result = new Set<Connection>();
            foreach (Connection connection in actualConnections)
            {
                if (connection.dataType == type)
                {
                    result.Add(connection);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a chain: first the component whose DataSharedFrom equals null, then the component
        /// shared from it, and so on until no match is found. For example, A (not shared), B shared
        /// from A and C shared from B give [A, B, C]. Components off this single chain are left out
        /// of the result.
        /// </summary>
        private static List<DataReference> SortSharedComponents(IEnumerable<DataReference> components)
        {
            List<DataReference> sortedComponents = new List<DataReference>();
            for (DataReference parent = GetSharingChild(null, components); parent != null; parent = GetSharingChild(parent, components))
            {
                sortedComponents.Add(parent);
            }
            return sortedComponents;
        }

        /// <summary>
        /// Returns the first component whose DataSharedFrom property equals parent (compared with
        /// ==), or null when none matches; with a null parent this picks a component that is not
        /// shared from anything.
        /// </summary>
        private static DataReference GetSharingChild(DataReference parent, IEnumerable<DataReference> components)
        {
            foreach (var child in components)
            {
                DataReference dataSharedFrom = (DataReference)GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext, child, "DataSharedFrom");
                if (parent == dataSharedFrom)
                {
                    return child;
                }
            }
            return null;
        }
    }
}
