using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Addins.Infrastructure.Exceptions;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core
{
    /// <summary>
    /// Helper methods for handling project relationships.
    /// </summary>
    static class ProjectHierarchyHelpers
    {
        /// <summary>
        /// Uses the DataSourceProxy to get all sources into a container. Some entities connect to components inside
        /// the component container, e.g., Solution, so all source types must be handled.
        /// </summary>
        /// <remarks>This method is used instead of querying for sources on the simulation DataContainerReference
        /// because if the master component is not created yet, the schematic cannot resolve the instance components
        /// -we'll get an ambiguous result loading the container dll because they will all have the same type.</remarks>
        internal static SourceContainerDictionary GetSourcesForContainer(IQueryContext context, DataContainerReference container)
        {
            // Any failure of the query is swallowed, so callers get an empty dictionary rather
            // than an exception and can iterate the result without a null check.
            try
            {
                // The query blocks until the schematic answers; this helper is called once per
                // container in the downstream searches, so its cost multiplies with project size.
                return GetSourcesForContainerQuery.InvokeAndWait(context, container);
            }
            catch (System.Exception)
            {
                // An empty dictionary means both "no sources" and "query failed"; callers cannot
                // tell the two apart.
                return new SourceContainerDictionary(new Dictionary<string, List<DataContainerReference>>());
            }
        }
        /// <summary>
        /// Walks every system in the schematic and every component of each system, so the cost
        /// grows with the whole project, not with the container.
        /// </summary>
        public static DataReference GetSystemReferenceFromContainerReference(IProtectedContext context, DataContainerReference cont)
        {
            var sc = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            var systems = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, sc, "System");
            foreach (var sys in systems)
            {
                var components = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(context, sys, "Components");
                foreach (var component in components)
                {
                    var containerRef = StaticHelpers.DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                    // Containers are matched by name, not by reference equality, so two references
                    // to the same container name are treated as the same container.
                    if (containerRef.Name == cont.Name)
                    {
                        return sys;
                    }
                }
            }
            // Null when no system lists a component whose data container has the given name.
            return null;
        }
        /// <summary>
        /// Two lookups: container to unique system ID, then ID back to the system reference.
        /// </summary>
        public static DataReference GetSystemReferenceFromContainer(IQueryContext context, DataContainerReference container)
        {
            var systemid = GetSystemIDForContainer(context, container);
            // GetSystemIDForContainer returns an empty string on failure, so this check also
            // covers the failure case.
            if (!string.IsNullOrEmpty(systemid))
            {
                return GetSystemReferenceFromSystemID(context, systemid);
            }
            return null;
        }
        public static DataReference GetSystemReferenceFromSystemID(IQueryContext context, string systemID)
        {
            var sc = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            // The type string comes from the SystemEntity type attribute rather than a literal, so
            // it follows that class's declared type name.
            var systemType = TypeSpecAttribute.GetTypeString(typeof(SystemEntity));
            var systems = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, sc, systemType);
            foreach (var sys in systems)
            {
                var systemName = StaticHelpers.DataModelHelper.GetProperty<string>(context, sys, "UniqueSystemDirectoryName");
                // The unique system directory name serves as the system ID; the first system whose
                // name matches wins.
                if (systemName == systemID)
                {
                    return sys;
                }
            }
            return null;
        }
        public static DataReference GetSimulationDataReferenceFromContainerByType(string type, IProtectedContext context, DataContainerReference container)
        {
            try
            {
                // Any exception, including the one raised when the container holds no reference of
                // this type, becomes null.
                return ListOperations.First(StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, type));
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the first reference of the type found in the first container that holds one; the
        /// order of ContainsContainers decides which wins if several match.
        /// </summary>
        public static DataReference GetSimulationDataReference(string type, IProtectedContext context, DataReference system)
        {
            // TryBind allows a non-system reference; in that case the result is null instead of an
            // exception.
            var systemEnt = StaticHelpers.DataModelHelper.TryBind<SystemEntity>(context, system);
            if (systemEnt != null)
            {
                foreach (var container in systemEnt.ContainsContainers)
                {
                    var simulationRef = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, type);
                    foreach (var simulationNode in simulationRef)
                    {
                        // The inner loop only takes the first element and returns at once.
                        return simulationNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Scans every container of the given type and every data reference in each, comparing data
        /// identifiers, so the cost is linear in the data held by those containers.
        /// </summary>
        internal static DataContainerReference GetDataContainerReferenceFromSimulationDataReference(string container_type, IFullContext context, DataReference simDataRef)
        {
            IEnumerable<DataContainerReference> containers = context.Project.GetContainersByType(container_type);

            foreach (DataContainerReference container in containers)
            {
                foreach (DataReference dataRef in context.Project.GetAllDataReferences(container))
                {
                    if (dataRef.DataIdentifier == simDataRef.DataIdentifier)
                        return container;
                }
            }
            return null;
        }
        /// <summary>
        /// Same search as GetSimulationDataReference, but it returns the container that holds the
        /// match instead of the reference.
        /// </summary>
        internal static DataContainerReference GetSimulationDataContainerReferenceByDataObjectType(string type, IProtectedContext context, DataReference system)
        {
            var systemEnt = StaticHelpers.DataModelHelper.TryBind<SystemEntity>(context, system);
            if (systemEnt != null)
            {
                foreach (var container in systemEnt.ContainsContainers)
                {
                    var simulationRef = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, type);
                    foreach (var simulationNode in simulationRef)
                    {
                        return container;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Matches by data reference Name, not by type; the first container in ContainsContainers
        /// with such a name is returned.
        /// </summary>
        internal static DataContainerReference GetSimulationDataContainerReferenceByDataObjectName(string name, IFullContext context, DataReference system)
        {
            var systemEnt = StaticHelpers.DataModelHelper.TryBind<SystemEntity>(context, system);
            if (systemEnt != null)
            {
                foreach (var container in systemEnt.ContainsContainers)
                {
                    foreach (var dataref in context.Project.GetAllDataReferences(container))
                    {
                        if (dataref.Name == name)
                        {
                            return container;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Compares the container type string exactly; the first matching container of the system
        /// is returned.
        /// </summary>
        public static DataContainerReference GetDataContainerReferenceByContainerType(string type, IQueryContext context, DataReference system)
        {
            var systemEnt = StaticHelpers.DataModelHelper.TryBind<SystemEntity>(context, system);
            if (systemEnt != null)
            {
                foreach (var container in systemEnt.ContainsContainers)
                {
                    if (context.Project.GetContainerType(container) == type)
                    {
                        return container;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get the main data entity from inside a simulation container.
        /// </summary>
        internal static DataReference GetCellReference(IQueryContext context, DataContainerReference dcref, string entityType = null)
        {
            // Null is returned when no branch finds an entity, including when entityType is empty
            // and the container is not a SimulationModel.
            DataReference cell = null;
            if (string.IsNullOrEmpty(entityType))
            {
                // Just try to cast the cell to its main data entity (SimulationModelEntity, SimulationMeshEntity, etc.)
                string type = context.Project.GetContainerType(dcref);
                // Only this container type is handled in the untyped path; every other type leaves
                // cell null.
                if (type == "Melmedex.Meshing.Core.Addin:SimulationModel")
                {
                    // This container probably still has an old MechanicalModel object...no upgrade for top-level containers.
                    var models = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, dcref, "MechanicalModel");
                    cell = models.TryFirst();
                }
            }
            else
            {
                // Get the entity by type
                var mainentities = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, dcref, "MechanicalSystemType");
                // First throws if the container has no MechanicalSystemType entity; this method
                // does not catch it.
                var mainentity = ListOperations.First(mainentities);
                // The property named by entityType holds the type name of the wanted entity, not
                // the entity itself.
                string name = StaticHelpers.DataModelHelper.GetProperty<string>(context, mainentity, entityType);

                //Stand-alone containers migrated from a 17.0 project will have a data entity not named consistently with the 
                //current conventions.  It still will be the right type though, so look for one of the right type.
                var @entities = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, dcref, name);
                // When several entities share the type, only the first is used.
                if (!@entities.IsEmpty())
                {
                    cell = ListOperations.First(@entities);
                }
                // The fallback looks upstream through the container's sources when no local entity
                // of that type exists.
                if (cell == null)
                {
                    //No matches - must be a downstream analysis connected to a 17.0 database project.
                    cell = GetSourceEntity(context, dcref, name);
                }
            }
            // May be null on either path; callers must check.
            return cell;
        }
        /// <summary>
        /// Get the model data reference from inside a simulation container.
        /// </summary>
        internal static DataReference GetModelObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            // Null when the container holds no MechanicalModel.
            var models = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalModel");
            return models.TryFirst();
        }
        /// <summary>
        /// Get the main mesh data reference from inside a simulation container.
        /// </summary>
        internal static DataReference GetMeshObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            // MechanicalMesh takes precedence; MeshingMesh is only consulted when none exists.
            var entities = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalMesh");
            // There may be an old-style mesh data object...
            if (entities.IsEmpty())
            {
                entities = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, "MeshingMesh");
            }
            return entities.TryFirst();
        }
        /// <summary>
        /// Get the system that owns the input container.
        /// </summary>
        /// <returns>System reference; null on fail.</returns>
        static internal DataReference GetSystemReferenceFromContainerReference(IQueryContext context, DataContainerReference cont)
        {
            var sc = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            var systems = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, sc, "System");

            foreach (var sys in systems)
            {
                var components = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(context, sys, "Components");
                foreach (var component in components)
                {
                    var containerRef = StaticHelpers.DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                    // Container names are compared, so a container with no matching component in
                    // any system yields null.
                    if (containerRef.Name == cont.Name)
                    {
                        return sys;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Query-context twin of the protected overload: first reference of the type in the first
        /// container that has one.
        /// </summary>
        static internal DataReference GetSimulationDataReference(string type, IQueryContext context, DataReference system)
        {
            var systemEnt = StaticHelpers.DataModelHelper.TryBind<SystemEntity>(context, system);
            if (systemEnt != null)
            {
                foreach (var container in systemEnt.ContainsContainers)
                {
                    var simulationRef = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, type);
                    foreach (var simulationNode in simulationRef)
                    {
                        return simulationNode;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Get the single source entity of the given type that feeds the input container.
        /// </summary>
        static internal DataReference GetSourceEntity(IQueryContext context, DataContainerReference container, string entityType)
        {
            // Unlike GetSourcesForContainer this call is not wrapped, so a failing query
            // propagates to the caller.
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);

            List<DataContainerReference> sourceList;
            // TryGetValue leaves sourceList null on a missing key; the check below covers both the
            // missing and the empty case.
            sources.TryGetValue(entityType, out sourceList);
            if (sourceList == null || sourceList.Count == 0)
            {
                return null;
            }

            // More than one matching source is treated as ambiguous and yields null rather than an
            // arbitrary pick.
            if (sourceList.Count > 1)
            {
                //Something is wrong - we don't expect to find multiple sources matching the entity
                return null;
            }
            // The entity is then looked up by the same type inside the single source container.
            var refs = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, sourceList[0], entityType);
            if (refs.IsEmpty())
            {
                return null;
            }
            return ListOperations.First(refs);
        }
        /// <summary>
        /// Retrieve the display text for the main simulation (mechanical) entity.
        /// This brings up the typical operational type for the simulation system.
        /// </summary>
        static internal string GetCellDisplayText(IProtectedContext context, DataContainerReference container)
        {
            // Uses the components without user data shares and takes the first; its DisplayText
            // stands for the whole container.
            ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(context, container, false);
            if (components != null)
            {
                var comp = ListOperations.TryFirst(components);
                if (comp != null)
                {
                    return StaticHelpers.DataModelHelper.GetProperty<string>(context, comp, "DisplayText");
                }
            }
            return null;
        }
        /// <summary>
        /// A safe method for getting the components of a container with the IncludeUserDataShares option.
        /// </summary>
        static internal ReadOnlyCollection<DataReference> GetCellsForContainer(IQueryContext context, DataContainerReference container, bool IncludeUserDataShares)
        {
            // Any query failure yields an empty collection, so callers always get a non-null
            // result.
            try
            {
                return GetComponentsForContainerQuery.InvokeAndWait(context, container, IncludeUserDataShares);
            }
            catch (System.Exception)
            {
                return new ReadOnlyCollection<DataReference>(new List<DataReference>());
            }
        }
        /// <summary>
        /// Queries the unique system ID for the system that owns the input container.
        /// </summary>
        /// <returns>Empty string on fail.</returns>
        static internal string GetSystemIDForContainer(IQueryContext context, DataContainerReference container)
        {
            // Every exception, including ones from the fallback query, turns into an empty string.
            try
            {
                // A null system sends the lookup to the directory-name query instead of treating
                // it as an error.
                DataReference system = GetSystemForContainer(context, container);
                if (system == null)
                {
                    //The container does not contain a system object, but the system component probably does
                    return GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                }

                // Get the directory path.
                string directorypath = StaticHelpers.DataModelHelper.GetProperty<string>(context, system, "UniqueSystemDirectoryName");

                // May still be null if the property is unset; only exceptions map to the empty
                // string.
                return directorypath;
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the system reference for the input container.
        /// </summary>
        static internal DataReference GetSystemForContainer(IQueryContext context, DataContainerReference container)
        {
            try
            {
                // The container is first resolved to its master component, which is then asked for
                // its owning system.
                var component = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
                return GetSystemForComponentQuery.InvokeAndWait(context, component);
            }
            catch (System.Exception)
            {
                // Failure in either query step yields null.
                return null;
            }
        }
        /// <summary>
        /// Retrieve all mechanical containers in the input system.
        /// </summary>
        /// <param name="context">A protected context.</param>
        /// <param name="system">System reference.</param>
        static internal List<DataContainerReference> GetAllMechanicalContainersInSystem(IProtectedContext context, DataReference system)
        {
            // Always returns a list, empty when system is null or has no SimulationModel
            // container, so callers can iterate without a null check.
            var containers = new List<DataContainerReference>();
            if (system != null)
            {
                // There is a maximum of one mechanical container per system.
                var refcont = GetDataContainerReferenceByContainerType("Melmedex.Meshing.Core.Addin:SimulationModel", context, system);
                if (refcont != null)
                {
                    containers.Add(refcont);
                }
            }
            return containers;
        }
        /// <summary>
        /// Get the downstream mechanical containers that are passing geometry or material to the input container.
        /// </summary>
        static internal List<DataContainerReference> GetDownstreamReferencingMechanicalContainers(IProtectedContext context, DataContainerReference container)
        {
            List<DataContainerReference> containerstects = new List<DataContainerReference>();
            List<DataContainerReference> mechcont = new List<DataContainerReference>();

            // Only containers whose type starts with the add-in prefix are candidates; the
            // candidate list is gathered first and their sources are queried in the second pass.
            foreach (var cont in context.Project.GetContainers())
            {
                if (context.Project.GetContainerType(cont).StartsWith("Melmedex.Meshing.Core.Addin"))
                {
                    containerstects.Add(cont);
                }
            }

            foreach (var cont in containerstects)
            {
                var sourceDictionary = GetSourcesForContainer(context, cont);
                foreach (var sourcekey in sourceDictionary)
                {
                    foreach (var sourcecont in sourcekey.Value)
                    {
                        // The Contains guard keeps a container listed once even if it uses the
                        // input container as a source under several types.
                        if (!mechcont.Contains(cont) && sourcecont.Equals(container))
                        {
                            mechcont.Add(cont);
                        }
                    }
                }
            }
            return mechcont;
        }
        /// <summary>
        /// Find the import options between the input container and source container with the input reference.
        /// </summary>
        static internal DataReference GetMeshImportOptionsBySource(IQueryContext context, DataContainerReference container, DataReference targetSource)
        {
            var importOps = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, "MeshingImportOptions");
            DataReference result = null;

            // The first import options whose Source equals the target are returned; later
            // duplicates are ignored.
            foreach (var cont in importOps)
            {
                var source = StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, cont, "Source");
                // == on DataReference; whether this is identity or value equality depends on that
                // type's operator.
                if (source == targetSource)
                {
                    result = cont;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Find the import options between the input container and source container.
        /// </summary>
        static internal DataReference GetMeshImportOptionsBySource(IQueryContext context, DataContainerReference container, DataContainerReference sourceContainer)
        {
            // The source container is identified by its mesh output provider; with none, there is
            // nothing to match and null is returned.
            DataReference sourceref = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, sourceContainer, "MeshingGeneratedMeshOutputProvider").TryFirst();
            if (sourceref == null) return null;

            return GetMeshImportOptionsBySource(context, container, sourceref);
        }
        /// <summary>
        /// Find the import options between the input container and source container with the input container name.
        /// </summary>
        /// <returns>Null if no match is found.</returns>
        static internal DataReference GetMeshImportOptionsBySource(IQueryContext context, DataContainerReference container, string sourceContainerName)
        {
            SourceContainerDictionary sources = GetSourcesForContainer(context, container);
            List<DataContainerReference> sourcecont;
            // Only sources of the mesh output provider type are searched, and the first with a
            // matching name is used.
            if (sources.TryGetValue("MeshingGeneratedMeshOutputProvider", out sourcecont))
            {
                foreach (var cont in sourcecont)
                {
                    if (cont.Name == sourceContainerName)
                    {
                        return GetMeshImportOptionsBySource(context, container, cont);
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Searches the containers in the project for containers which have the input container
        /// as a transfer source of the given type.  
        /// </summary>
        static internal List<DataContainerReference> GetDownstreamConsumersOfType(IQueryContext context, DataContainerReference container, string transferType)
        {
            List<DataContainerReference> result = new List<DataContainerReference>();
            var containers = context.Project.GetContainers();
            foreach (var cont in containers)
            {
                // The input container is skipped so it is never reported as its own consumer.
                if (container.Equals(cont))
                    continue;

                SourceContainerDictionary sources = GetSourcesForContainer(context, cont);
                foreach (var key in sources)
                {
                    // Only the given transfer type key counts; the same container under another
                    // key is not a consumer.
                    if (key.Key.Equals(transferType))
                    {
                        foreach (var val in key.Value)
                        {
                            // Each consumer is listed once even if it references the container
                            // several times.
                            if (val.Equals(container) && !result.Contains(cont))
                            {
                                result.Add(cont);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the property display name for the DataReference specifying which simulation
        /// system container belongs to.
        /// </summary>
        static internal string GetSystemDisplayNameForContainer(IQueryContext context, DataContainerReference container)
        {
            // A null system or a missing property is turned into an empty string via the catch.
            try
            {
                DataReference system = GetSystemForContainer(context, container);
                return StaticHelpers.DataModelHelper.GetProperty<string>(context, system, "DisplayText");
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
    }
}
