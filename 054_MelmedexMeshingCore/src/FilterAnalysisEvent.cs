/*
 * Collects analysis filter arguments for the simulation connection behind a system's meshing
 * container, and later hands them to that connection's meshing application. The constructor does
 * all of the collecting. It finds the meshing SimulationModel container and, only if that
 * container holds MeshingMesh references, resolves the connection and records a filter built from
 * the system's analysis, physics and solver properties. FilterAnalysis runs after construction and
 * sends each connection's arguments once.
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melviren.Meshing.RemoteItf;
using Melmedex.ProjectSchematic;
using Melmedex.Meshing.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Meshing.Core.DataModel;

namespace Melmedex.Meshing.Core
{ 
    public class FilterAnalysisEvent
    {
        /// <summary>
        /// A null system, a system without the meshing container, or a container with no
        /// MeshingMesh references leaves the dictionary empty, so FilterAnalysis then does nothing.
        /// </summary>
        public FilterAnalysisEvent(IProtectedContext context, DataReference systemRef)
        {
            if (context == null) return;
            addinCollectionMgrAndFilterArgs = new Dictionary<SimulationConnection, AnalysisFilteringEventArgs>();
            if (systemRef != null)
            {
                var containerRef = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Meshing.Core.Addin:SimulationModel", context, systemRef);
                if (containerRef != null)
                {
                    var meshReferences = ProjectSchematicHelper.GetDataReferencesByType(context, containerRef, "MeshingMesh");
                    if (ListOperations.IsEmpty(meshReferences))
                        return;
                    AddAnalysisFilterForMeshing(context, containerRef, systemRef);
                }
            }
        }

        /// <summary>
        /// Keeps one argument set per connection object, so several filters for the same connection
        /// are grouped and sent in a single call.
        /// </summary>
        private Dictionary<SimulationConnection, AnalysisFilteringEventArgs> addinCollectionMgrAndFilterArgs;
        private DataReference connectionRef;
 

        /// <summary>
        /// Walks from the mesh container to its MechanicalModel entity, then to the
        /// SimulationConnection in that entity's container. Returns without adding a filter when no
        /// connection object exists.
        /// </summary>
        void AddAnalysisFilterForMeshing(IProtectedContext context, DataContainerReference MeshDataContainerRef, DataReference systemRef)
        {
            if (context == null)
                return;

            DataSourceHelper helper = new DataSourceHelper(context);
            var solverEntity = helper.GetEntity(MeshDataContainerRef, "MechanicalModel");
            connectionRef = helper.GetEntity(solverEntity.Container, "SimulationConnection");

            var meshProcessor = Addin.GetSimulationConnectionObject(context, connectionRef);
            if (meshProcessor == null)
            {
                return;
            }
            // An already known connection with no system gets nothing more. A known connection
            // with a system reuses its argument set and gains another filter.
            if (addinCollectionMgrAndFilterArgs.ContainsKey(meshProcessor) && systemRef == null)
            {
                return;
            }

            if (addinCollectionMgrAndFilterArgs.ContainsKey(meshProcessor) == false)
                addinCollectionMgrAndFilterArgs.Add(meshProcessor, new AnalysisFilteringEventArgs());

            if (systemRef != null)
            {
                // The system class is read from the container's system properties, and its
                // AnalysisType, PhysicsType and SolverType values form the filter.
                SystemPropertyDictionary systemPropertyInformation = ProjectSchematic.Queries.GetSystemPropertiesForContainerQuery.InvokeAndWait(context, MeshDataContainerRef, null);
                var systemClass = TemplatePropertyRetriever.GetSystemClass(systemPropertyInformation);
                addinCollectionMgrAndFilterArgs[meshProcessor].AddFilter(0, systemClass.Property("AnalysisType"),
                    systemClass.Property("PhysicsType"), systemClass.Property("SolverType"));
            }
        }

        /// <summary>
        /// Sends every collected argument set to its connection's meshing application, one call per
        /// connection.
        /// </summary>
        public void FilterAnalysis()
        {
            foreach (KeyValuePair<SimulationConnection, AnalysisFilteringEventArgs> analysisFilterArgsByMeshProcessor in addinCollectionMgrAndFilterArgs)
            {
                // A connection that has no application link is skipped, and later connections are
                // still filtered.
                if (analysisFilterArgsByMeshProcessor.Key.AddinToApplicationConnection == null)
                {
                    continue;
                }

                // The flag is raised only for the duration of the call. It is cleared even when
                // FilterAnalysis throws.
                Addin.StaticHelper._filteringUI = true;
                try
                {
                    analysisFilterArgsByMeshProcessor.Key.MeshingApplicationApi.FilterAnalysis(analysisFilterArgsByMeshProcessor.Value);
                }
                finally
                {
                    Addin.StaticHelper._filteringUI = false;
                }
            }
        }
    }
}
