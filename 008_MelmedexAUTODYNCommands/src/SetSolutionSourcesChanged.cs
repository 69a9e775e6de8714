using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Melmedex.Core.ProgressMonitoring;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core;
using Melmedex.Addins.Infrastructure.DataTransfer;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Informs the setup component that changes have been made to an upstream conponent.
    /// </summary>
    [Command("SetSetupSourcesChanged", Namespace = "Autodyn", Exposure = ExposureLevel.Debug, DeprecatedAlias = "SetSolutionSourcesChanged")]
    public class SetSolutionSourcesChanged : ICommand
    {

        /// <summary>
        /// The Workbench reference to the component to inform.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A list of the upstream containers that have changed.
        /// </summary>
        [Parameter]
        public SourceContainerDictionary SourceContainers;

        /// <summary>
        /// Access the UpstreamConnections Data Object and its functionality.
        /// </summary>
        private UpstreamConnectionsObject m_UpstreamConnections;

        /// <summary>
        /// An object to aid in the task of getting the source entities, cell zones and
        /// boundary zones from the upstream components.
        /// </summary>
        private DataSourceHelper m_SourceHelper;

        /// <summary>
        /// The method that is invoked when the link between an upstream container and this
        /// Setup component is changed.
        /// 
        /// Link changes mean add, modify or delete.
        /// </summary>
        /// <param name="context">
        /// IFullContext is the main context to gain access to the project data.
        /// </param>
        public void Execute(IFullContext context)
        {
            // Declare variables to be used later.

            bool bMeshSetupConnected = false;

            // Cache the Autodyn data object.

            AUTODYNSolutionDataObject AutodynData;
            // Debug.Assert is compiled out of release builds, so a missing data object shows up as
            // a null dereference further down rather than at this point.
            AutodynData = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Container);
            Debug.Assert(AutodynData != null);

            // Cache the UpstreamConnections Data Object.

            m_UpstreamConnections = Addin.GetUpstreamConnections(context, Container);
            // Both HandleContainers and RemoveAllObsoleteConnections use this field, so it has to
            // be assigned before the loop over the sources starts.
            Debug.Assert(m_UpstreamConnections != null);

            // Create a DataSourceHelper to aid in the task of accessing data from
            // upstream components.

            m_SourceHelper = new DataSourceHelper(context);

            // Find the dictionary entry with the main setup type data source in it.

            foreach (KeyValuePair<string, List<DataContainerReference>> source in SourceContainers)
            {

                // Acquire a read lock on our own container.

                using (context.ContainerReadLock(Container))
                {
                    // Get a data reference for the AUTODYN context.
                    var dataReference = ListOperations.First(context.Project.GetDataReferencesByType(Container, "AutodynSetup"));
                    // The read lock lasts only for this lookup, and the reference it returns is
                    // never used after the using block ends.
                    Debug.Assert(dataReference != null);
                }

                // Handle the source container lists. Only Mechanical setup/Simulation Meshes
                // are valid upstream sources.

                switch (source.Key)
                {
                    // Only keys naming a mesh or setup source are handled; entries under any other
                    // key are skipped, so they never set bMeshSetupConnected.
                    case "MechanicalSetup":
                        {
                            HandleContainers(context, "MechanicalSetup", "CAERepresentation", source.Value);
                            // This flag is set even when the list is empty or no source in it
                            // accepts the connection, so the file name still gets cleared further
                            // down.
                            bMeshSetupConnected = true;
                            break;
                        }
                    case "SimulationGeneratedMesh":
                        {
                            HandleContainers(context, "SimulationGeneratedMesh", "CAERepresentation", source.Value);
                            bMeshSetupConnected = true;
                            break;
                        }
                }
            }

            // If there are no source containers then no range information is available so
            // reset the Autodyn data object.

            if (SourceContainers.Count == 0)
            {
                // This reset is done only when no source entries at all were passed; a dictionary
                // that holds empty lists leaves bLinked unchanged.
                AutodynData.CAERepReference = null;
                AutodynData.bLinked = false;
                AutodynData.bForceUpdate = false;
                m_UpstreamConnections.MarkConnectionAsDead(Container);
            }

            // Set the SetupState to UPTODATE.

            Addin.SetSolutionState(context, SolutionStateType.eSolutionState,
                State.UpToDate, Container);

            // Fetch the Autodyn data container.
            
            DataObjectContainer dataContainer;
            // The container is looked up and asserted here but is not used anywhere later in this
            // method.
            dataContainer = context.Project.GetContainerObject(Container,
                "AUTODYN internal string constant") as DataObjectContainer;
            Debug.Assert(dataContainer != null);

            // Remove all the obsolete connections.

            RemoveAllObsoleteConnections(context);

            // When a new connection is made, all the properties of this object are copied from
            // the other object.
            // Reset the mesh file name and data reference, but only when this is a new connection
            // and not during duplication.

            if (bMeshSetupConnected && !AutodynData.bDuplicating)
            {
                // Clearing the file name stops a value that was copied from another object when
                // the connection was made from pointing at the wrong mesh; during duplication the
                // copied value is kept.
                using (context.ContainerWriteLock(
                    AutodynData.Container.ContainerReference))
                {
                    AutodynData.FileName = "";
                    AutodynData.FileReference = null;
                }

                // A second write lock is taken for this flag, which makes it a separate lock scope
                // from the file reset above.
                using (context.ContainerWriteLock(
                    AutodynData.Container.ContainerReference))
                {
                    AutodynData.bLinked = true;
                }
            }

        }

        /// <summary>
        /// Calls the sources and releases the obsolete connections to them.
        /// </summary>
        /// <param name="context">The context used to release the connections.</param>
        private void RemoveAllObsoleteConnections(IFullContext context)
        {
            // These initial lists get replaced by the out parameters, so they only serve as
            // placeholders.
            List<string> obsoleteConnectionKeys = new List<string>();
            List<DataContainerReference> obsoleteParentConnectionContainers =
                new List<DataContainerReference>();
            List<DataReference> obsoleteSourceDataRefs = new List<DataReference>();
            List<Guid> obsoleteConnectionIds = new List<Guid>();

            // Remove all the unprocessed connections.

            Debug.Assert(m_UpstreamConnections != null);
            m_UpstreamConnections.RetrieveObsoleteConnections
                    (out obsoleteConnectionKeys, out obsoleteParentConnectionContainers,
                     out obsoleteSourceDataRefs, out obsoleteConnectionIds);

            // The four lists are parallel and are indexed together. Each index i refers to one
            // connection, so the lists are assumed to have the same length as the key list.
            for (int i = 0; i < obsoleteConnectionKeys.Count; ++i)
            {
                // Each upstream source has to release its own data connection before the local
                // record of it is removed; otherwise the source would still hold a connection that
                // nothing here tracks any longer.
                TransferDataHelper.ReleaseDataConnection(context,
                    obsoleteSourceDataRefs[i], obsoleteConnectionIds[i]);
            }

            // This is the step that finally drops the connections that were not marked as
            // processed or added during this run.
            m_UpstreamConnections.RemoveObsoleteConnections();
        }

        /// <summary>
        /// Acquires data connections to the given source containers that are not yet connected
        /// and marks the already existing connections as processed.
        /// </summary>
        /// <param name="context">The context used to query and connect the sources.</param>
        private void HandleContainers(IProtectedContext context, string entityType, string dataType,
            List<DataContainerReference> containers)
        {
            // A container that is already known is only marked as processed, so it survives the
            // obsolete-connection sweep that runs after all sources are handled.
            foreach (DataContainerReference sourceContainer in containers)
            {
                // Determine whether a connection of this type is already recorded under this
                // component's container, as AddConnection records it.

                bool bAlreadyConnected = m_UpstreamConnections.FindConnection(entityType,
                    Container);

                if (!bAlreadyConnected)
                {
                    // The data connection request arguments.

                    Output<System.Collections.ObjectModel.ReadOnlyCollection<SystemEnvironmentInformation>> systemEnvironmentValue =
                        new Output<ReadOnlyCollection<SystemEnvironmentInformation>>();

                    // This empty dictionary is overwritten by the result of the query and never
                    // gets read.
                    var systemProperies = new SystemPropertyDictionary(new Dictionary<string, List<string>>());

                    // Each query is given a sub-progress monitor with one unit of work.
                    systemProperies =
                        Melmedex.ProjectSchematic.Queries.GetSystemPropertiesForContainerQuery.InvokeAndWait(context, context.ProgressMonitor.CreateSubProgressMonitor(1), sourceContainer, systemEnvironmentValue);

                    var solverTypes = new List<string>();

                    // If a source has no SolverType property, or lists neither AUTODYN nor Any, it
                    // is skipped without being recorded, so no connection is made to it.
                    if (systemProperies.TryGetValue("SolverType", out solverTypes))
                    {
                        if (solverTypes.Contains("AUTODYN") || solverTypes.Contains("Any"))
                        {
                            // Make the data connection request.

                            var arguments = new ArgumentDictionary();

                            // The source fills in the connection key through this Output during
                            // the call, and key.Get() reads it only after that call has returned.
                            var key = new Output<Guid>();

                            // A null or empty data type means the DataType argument is left out of
                            // the request entirely.
                            if (!String.IsNullOrEmpty(dataType))
                            {
                                arguments.Add("DataType", dataType);
                            }

                            arguments.Add("ConnectionKey", key);

                            var dataReference = m_SourceHelper.GetEntity(sourceContainer, entityType);

                            context.InvokeMethodAndWait(dataReference, "AcquireDataConnection", arguments);
                            // The connection is recorded here under this component's Container
                            // together with the source's data reference, and it is later released
                            // through that same data reference and key.
                            m_UpstreamConnections.AddConnection(entityType, Container,
                                    dataReference, key.Get());
                        }
                    }

                }
                else
                {
                    // Mark the connection as being processed.

                    m_UpstreamConnections.MarkConnectionAsProcessed(entityType,
                            Container);
                }

            }
        }
    }
}
