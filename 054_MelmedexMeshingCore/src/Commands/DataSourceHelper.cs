using System;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;


namespace Melmedex.Meshing.Core.Commands
{
	/// <summary>
	/// This class contains helper methods to get data sources or stubs with that data
	/// </summary>
	public class DataSourceHelper
	{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public DataSourceHelper(IProtectedContext context)
        {
            _context = context;
        }

        /// <summary>
        /// <see cref="ModelEntityTypes"/>.
        /// </summary>
        /// <param name="entityType">The entity type to be verified.</param>
        /// <returns><b>true</b> if its a <see cref="ModelEntityTypes"/>, <b>false</b> otherwise. </returns>
        private static bool IsModelEntityType(string entityType)
        {
            // This is an ordinal, case-sensitive linear match against the small ModelEntityTypes
            // array. A null entityType returns false.
            foreach (string modelEntityType in ModelEntityTypes)
            {
                if (modelEntityType.Equals(entityType))
                {
                    return true;
                }
            }

            return false;
        }

        // Check if a container is a Meshing simulation container, in most cases we don't want to
        // get the Mechanical project or simulation.
        private static bool IsSimulationContainer(IProtectedContext context, DataContainerReference container)
        {
            // This is a prefix match, so any container type in the Meshing addin namespace counts,
            // not only simulation models.
            return context.Project.GetContainerType(container).StartsWith("Melmedex.Meshing.Core.Addin");
        }
        // check if its a MechanicalModel container or a sim model
        private static bool IsModelContainerType(string containerType)
        {
            // This is an exact, case-sensitive match against the single simulation model type.
            return "Melmedex.Meshing.Core.Addin:SimulationModel".Equals(containerType);
        }

        #region Entities
        /// <summary>
        /// Gets the first entity of the specified type available from the provided container. If
        /// there are no entities available from this container, then checks the provided sources. If an entity
        /// was not found, it passes the container to GetSourceEntity method to find that entity.
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="entityType">The name of the type of entity (eg. MechanicalModel, etc.)</param>
        /// <param name="sources">The external sources to use if an entity is not found. If a search is
        /// necessary in the sources, then these entities have to come from Meshing Simulation containers</param>
        /// <returns>The first <see cref="DataReference"/> of the specified type if one exists, otherwise null.</returns>
        public DataReference GetEntity(DataContainerReference container, string entityType, SourceContainerDictionary sources)
        {
            IEnumerable<DataReference> dataRefList = ProjectSchematicHelper.GetDataReferencesByType(_context, container, entityType);
            
            // The sources are searched only when the container itself holds no entity of this
            // type. A direct hit always wins.
            if (ListOperations.IsEmpty(dataRefList))
            {
                // If there are no entities available from this container, then checks the provided sources
                // The search in the sources is broader than the entity search in the GetSourceEntity method, because it verifies all the source
                // containers in the hierarchy.
                if (sources != null)
                {
                    foreach (KeyValuePair<string, List<DataContainerReference>> keyPair in sources)
                    {
                        foreach (DataContainerReference sourceContainer in keyPair.Value)
                        {
                            // check if a specific model entity(e.g. MechanicalModel) is requested through the xml. If the case, make sure that the provided source is
                            // a Meshing Simulation container. Specific model entities should never be provided by anything else. 
                            if (IsModelEntityType(entityType) && !IsSimulationContainer(_context, sourceContainer))
                            {
                                continue;
                            }

                            DataReference retVal = GetEntityVerifyDifferentSources(sourceContainer, entityType, sources);                           
                            if (retVal != null)
                            {
                                return retVal;
                            }
                        }
                    }
                }

                // This runs when the broad search over all sources finds nothing, or when sources
                // is null. In that case GetSourceEntity tries the transfer-type lookup by key.
                return GetSourceEntity(container, entityType, sources);
            }

            return ListOperations.First(dataRefList);
        }

        /// <summary>
        /// Gets the first entity of the specified type available from the provided container. Retrieves all the
        /// available source containers from the data hierarchy to check for this entity.
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="entityType">The name of the type of entity (eg. MechanicalModel, etc.).</param>
        /// <returns>The first <see cref="DataReference"/> of the specified type if one exists, otherwise null.</returns>
        public DataReference GetEntity(DataContainerReference container, string entityType)
        {            
            // The sources are built fresh from the project hierarchy for this container.
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, container);
            return GetEntity(container, entityType, sources);
        }

        /// <summary>
        /// Gets the first entity available from all the source containers provided and its sources. To get this entity, it removes the original 
        /// entity source containers from the <see cref="SourceContainerDictionary"/>. By calling this method you will end
        /// with a flattened hierarchy. That is, only the source containers that are provided by all the sources will remain in the dictionary.
        /// Entities from the original source containers would have been found by the calling method, GetEntity(container, entityType, sources). 
        /// These internal sources are related only with the specified container. No need to look for them in any other place.
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="entityType">The name of the type of entity (eg. MechanicalModel, etc.)</param>
        /// <param name="originalSources">The dictionary from the original container hierarchy. These internal sources will not be used to verify for this entity.</param>
        /// <returns>The first <see cref="DataReference"/> of the specified type if one exists, otherwise null.</returns>
        public DataReference GetEntityVerifyDifferentSources(DataContainerReference container, string entityType, SourceContainerDictionary originalSources)
        {
            SourceContainerDictionary allSources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, container);            
            // allSources is copied into a plain Dictionary so keys can be removed without changing
            // the dictionary returned for the container.
            Dictionary<string, List<DataContainerReference>> sourceCopy = new Dictionary<string, List<DataContainerReference>>(allSources);                                   
            // Looking only for the children from this other sources, not the children from the original sources. So Remove all the orriginal sources from the all sources
            foreach (KeyValuePair<string, List<DataContainerReference>> byType in originalSources)
            {
                // Types that the first container already receives are dropped here, so the nested
                // GetEntity call skips them. Entries from the first container's sources are never
                // searched a second time.
                sourceCopy.Remove(byType.Key);
            }

            // Need to copy the dictionary because will be verifying the values while removing
            List<string> typesToBeRemoved = new List<string>();
            // Remove the containers from the external sources that also are in the sourceCopy. We don't want to look in them, they were not
            // specified in the provided source.
            foreach (KeyValuePair<string, List<DataContainerReference>> byType in sourceCopy)
            {
                // Any type whose list holds the container itself is dropped, so the nested search
                // does not look at the container again.
                if (byType.Value.Contains(container))
                {
                    typesToBeRemoved.Add(byType.Key);
                }
            }
            // Keys are gathered first and removed in a second loop, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException.
            foreach (string type in typesToBeRemoved)
            {
                sourceCopy.Remove(type);
            }

            // The nested GetEntity call falls back to GetSourceEntity, which returns null at once
            // when sourceCopy ends up empty. That empty case is what ends the recursion.
            return GetEntity(container, entityType, new SourceContainerDictionary(sourceCopy));
        }

        /// <summary>
        /// Gets all the entities of the specified type available from all the source containers provided.
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="entityType">The name of the type of entity (eg. MechanicalModel, etc.)</param>
        /// <returns>The list of <see cref="DataReference"/> of the specified type if they exist, otherwise null.</returns>
        public IEnumerable<DataReference> GetSourceEntities(DataContainerReference container, string entityType, SourceContainerDictionary sources)
        {
            List<DataContainerReference> containers;
            // TryGetValue leaves containers null when the key is missing. That case is handled the
            // same way as an empty list.
            sources.TryGetValue(entityType, out containers);

            if (containers == null || containers.Count == 0)
            {
                // No direct source has this type, so the search descends into each source's own
                // sources. The first non-null result wins, even when it is an empty sequence.
                foreach (KeyValuePair<string, List<DataContainerReference>> keyPair in sources)
                {
                    foreach (DataContainerReference sourceContainer in keyPair.Value)
                    {
                        IEnumerable<DataReference> retVal = GetSourceEntities(sourceContainer, entityType);
                        if (retVal != null)
                        {
                            return retVal;
                        }
                    }
                }

                return null;
            }

            // Only the first container is queried when several provide the type. The result can be
            // empty, but it is not null.
            IEnumerable<DataReference> dataRefList = ProjectSchematicHelper.GetDataReferencesByType(_context, containers[0], entityType);
            return dataRefList;
        }

        /// <summary>
        /// Gets all the source containers available from all the source containers provided and its sources of the specified type available from the provided container.
        /// If there are no containers available from this container, then checks the provided sources. If an container was not found, it passes the container to GetSourceContainersRecursive 
        /// method to find that entity.
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="entityType">The container type.</param>
        /// <param name="sources">The external sources to use if an container is not found. If a search is
        /// necessary in the sources, then these containers have to come from Meshing Simulation containers</param>
        /// <returns>The list of <see cref="DataReference"/> of the specified type if they exist, otherwise null.</returns>
        public IEnumerable<DataContainerReference> GetSourceContainers(DataContainerReference container, string entityType, SourceContainerDictionary sources)
        {
            List<DataContainerReference> containers;
            // The key is the transfer type. A hit returns the whole list for that type, not one
            // container.
            sources.TryGetValue(entityType, out containers);

            if (containers == null || containers.Count == 0)
            {
                foreach (KeyValuePair<string, List<DataContainerReference>> keyPair in sources)
                {
                    foreach(DataContainerReference sourceContainer in keyPair.Value)
                    {
                        // Each level takes sources fresh from the hierarchy. Recursion ends when
                        // no source provides the type or a container has no sources, and cycles
                        // are not tracked.
                        SourceContainerDictionary fromContainersubsources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, sourceContainer);
                        IEnumerable<DataContainerReference> retVal = GetSourceContainers(sourceContainer, entityType, fromContainersubsources);
                        if (retVal != null)
                        {
                            return retVal;
                        }
                    }
                }

                return null;
            }

            return containers;
        }

        /// <summary>
        /// Gets all the entities of the specified type available from the provided container and its sources.
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="entityType">The name of the type of entity (eg. MechanicalModel, etc.)</param>
        /// <returns>The list of <see cref="DataReference"/> of the specified type if they exist, otherwise null.</returns>
        public IEnumerable<DataReference> GetSourceEntities(DataContainerReference container, string entityType)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, container);
            return GetSourceEntities(container, entityType, sources);
        }

        /// <summary>
        /// Gets the first entity of the specified type available from all the source containers provided and its sources.
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="entityType">The name of the type of entity (eg. MechanicalModel, etc.)</param>
        /// <returns>The first <see cref="DataReference"/> of the specified type if one exists, otherwise null.</returns>
        public DataReference GetSourceEntity(DataContainerReference container, string entityType, SourceContainerDictionary sources)
        {
            // For scripting purposes, when opening a project, APDL commands are executed before the model is refreshed,
            // causing the apdl caches to have references to entities that previously existed. Added this null to not crash on this.
            if (sources == null || sources.Count == 0)
            {
                return null;
            }

            // A particular entity, thus more than one source container providing it if needed.
            List<DataContainerReference> containers;
            sources.TryGetValue(entityType, out containers);

            if (containers == null || containers.Count == 0)
            {
                foreach (KeyValuePair<string, List<DataContainerReference>> keyPair in sources)
                {
                    foreach (DataContainerReference sourceContainer in keyPair.Value)
                    {
                        // check if a specific model entity(e.g. MechanicalModel) is requested through the xml. If the case, make sure that the provided source is
                        // a Meshing Simulation container. Specific model entities should never be provided by anything else. 
                        if (IsModelEntityType(entityType) && !IsSimulationContainer(_context, sourceContainer))
                        {
                            continue;
                        }

                        DataReference retVal = GetSourceEntityVerifyDifferentSources(sourceContainer, entityType, sources);
                        if (retVal != null)
                        {
                            return retVal;
                        }
                    }
                }
                return null;
            }

            // Several containers can provide the same type. Only the first is used, and a warning
            // is traced so the ambiguity is visible.
            if (containers.Count > 1)
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Warning, "More than one source container for " + entityType+ " exists.");
            }

            IEnumerable<DataReference> dataRefList = ProjectSchematicHelper.GetDataReferencesByType(_context, containers[0], entityType);

            if (ListOperations.IsEmpty(dataRefList))
            {
                return null;
            }

            return ListOperations.First(dataRefList);
        }

        /// <summary>
        /// Gets the first entity available from the provided container and all its sources.
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="entityType">The name of the type of entity (eg. MechanicalModel, etc.)</param>
        /// <returns>The first <see cref="DataReference"/> of the specified type if one exists, otherwise null.</returns>
        public DataReference GetSourceEntity(DataContainerReference container, string entityType)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, container);
            return GetSourceEntity(container, entityType, sources);
        }

        /// <summary>
        /// Gets the first entity available from all the source containers provided and its sources. To get this entity, it removes the original 
        /// entity source containers from the <see cref="SourceContainerDictionary"/>. By calling this method you will end
        /// with a flattened hierarchy. That is, only the source containers that are provided by all the sources will remain in the dictionary.
        /// Entities from the original source containers would have been found by the calling method, GetSourceEntity(container, entityType, sources). 
        /// These internal sources are related only with the specified container. No need to look for them in any other place.
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="entityType">The name of the type of entity (eg. MechanicalModel, etc.)</param>
        /// <param name="originalSources">The dictionary from the original container hierarchy. These internal sources will not be used to verify for this entity.</param>
        /// <returns>The first <see cref="DataReference"/> of the specified type if one exists, otherwise null.</returns>
        public DataReference GetSourceEntityVerifyDifferentSources(DataContainerReference container, string entityType, SourceContainerDictionary originalSources)
        {
            SourceContainerDictionary allSources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, container);
            Dictionary<string, List<DataContainerReference>> sourceCopy = new Dictionary<string, List<DataContainerReference>>(allSources);

            // Looking only for the children from this other sources, not the children from the original sources. So Remove all the orriginal sources from the all sources
            foreach (KeyValuePair<string, List<DataContainerReference>> byType in originalSources)
            {
                // Removing the types from the original dictionary keeps GetSourceEntity from
                // walking back through the same branch. Without this, each level could find the
                // same source again and the recursion might not stop.
                sourceCopy.Remove(byType.Key);
            }

            // Need to copy the dictionary because will be verifying the values while removing
            List<string> typesToBeRemoved = new List<string>();
            // Remove the containers from the external sources that also are in the sourceCopy. We don't want to look in them, they were not
            // specified in the provided source.
            foreach (KeyValuePair<string, List<DataContainerReference>> byType in sourceCopy)
            {
                // A type is dropped when its list holds the container being searched. This stops
                // the container from appearing as its own source.
                if (byType.Value.Contains(container))
                {
                    typesToBeRemoved.Add(byType.Key);
                }
            }
            // Removal happens outside the enumeration above, because changing a Dictionary while
            // it is enumerated throws.
            foreach (string type in typesToBeRemoved)
            {
                sourceCopy.Remove(type);
            }

            return GetSourceEntity(container, entityType, new SourceContainerDictionary(sourceCopy));
        }

        #endregion

        #region Source Containers
        /// <summary>
        /// Gets the first source container available from the provided container and all its sources. 
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="containerType">The type of container being searched</param>
        /// <returns>The first <see cref="DataContainerReference"/> of the specified type if one exists, otherwise null.</returns>
        public DataContainerReference GetSourceContainer(DataContainerReference startingContainer, string containerType, SourceContainerDictionary sources)
        {
            // this method is meant to get 1 source container. Check if this is the container type we're looking for and return.
            if (_context.Project.GetContainerType(startingContainer) == containerType)
            {
                return startingContainer;
            }

            if (sources != null)
            {
                // A particular source container, thus more than one source container providing it if needed.
                foreach (List<DataContainerReference> sourceList in sources.Values)
                {
                    foreach (DataContainerReference sourceContainer in sourceList)
                    {
                        // check if a specific model entity(sim model or mechanical model) is requested. If the case, make sure that the provided source is
                        // a Meshing Simulation container. Specific model entities should never be provided by anything else. 
                        if (IsModelContainerType(containerType) && !IsSimulationContainer(_context, sourceContainer))
                        {
                            continue;
                        }

                        string sourceType;
                        // The read lock is held only while the type is read. It is released before
                        // the recursive calls below take their own locks.
                        using (_context.ContainerReadLock(sourceContainer))
                        {
                            sourceType = _context.Project.GetContainerType(sourceContainer);
                        }
                        if (sourceType == containerType)
                        {
                            return sourceContainer;
                        }
                    }

                    // Recursion into a source begins only after the whole list has been checked
                    // directly. This gives a breadth-first preference within each transfer type.
                    foreach (DataContainerReference sourceContainer in sourceList)
                    {
                        // This skips a source that points back to the starting container, which
                        // would otherwise recurse forever on a direct self-reference. Longer
                        // cycles are not detected.
                        if (sourceContainer == startingContainer)
                        {
                            continue;
                        }

                        // The two-argument overload fetches the sources of sourceContainer. The
                        // filtered dictionary passed in here does not carry down to the next
                        // level.
                        DataContainerReference retVal = GetSourceContainer(sourceContainer, containerType);
                        if (retVal != null)
                        {
                            return retVal;
                        }
                    }
                }
            }

            return null;
        }

        public bool IsSourceContainer(DataContainerReference startingContainer, DataContainerReference containerToMatch, SourceContainerDictionary sources)
        {
            // A container counts as its own source.
            if (startingContainer == containerToMatch)
            {
                return true;
            }

            if (sources != null)
            {
                // A particular source container, thus more than one source container providing it if needed.
                foreach (List<DataContainerReference> sourceList in sources.Values)
                {
                    foreach (DataContainerReference sourceContainer in sourceList)
                    {
                        // Every direct source in the list is checked before any recursion, the
                        // same order used by GetSourceContainer.
                        if (sourceContainer == containerToMatch)
                        {
                            return true;
                        }   
                    }

                    foreach (DataContainerReference sourceContainer in sourceList)
                    {
                        // Sources are fetched again at each level. A cycle in the hierarchy would
                        // recurse without end, because no visited set is kept.
                        bool retVal = IsSourceContainer(sourceContainer, containerToMatch);
                        if (retVal == true)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the first source container available from the provided container and all its sources. 
        /// </summary>
        /// <param name="container">The container to retrieve the data from.</param>
        /// <param name="containerType">The type of container being searched</param>
        /// <returns>The first <see cref="DataContainerReference"/> of the specified type if one exists, otherwise null.</returns>
        public DataContainerReference GetSourceContainer(DataContainerReference startingContainer, string containerType)
        {
            // this method is meant to get 1 source container. Check if this is the container type we're looking for and return.
            if (_context.Project.GetContainerType(startingContainer) == containerType)
            {
                return startingContainer;
            }

            // get the sources of this container
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, startingContainer);
            return GetSourceContainer(startingContainer, containerType, sources);
        }

        public bool IsSourceContainer(DataContainerReference startingContainer, DataContainerReference containerToMatch)
        {
            if (startingContainer == containerToMatch)
            {
                return true;
            }

            // get the sources of this container
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, startingContainer);
            return IsSourceContainer(startingContainer, containerToMatch, sources);
        }
        #endregion

        public Dictionary<string, List<DataContainerReference>> GetExternalSources(Dictionary<string, List<DataContainerReference>> sourcesDict)
        {
            Dictionary<string, List<DataContainerReference>> retVal = new Dictionary<string, List<DataContainerReference>>();

            // A type is kept when the system handler marks its transfer type external. The lists
            // are shared with the input dictionary, not copied.
            foreach (string sourceType in sourcesDict.Keys)
            {
                if (IsExternal(sourceType))
                {
                    retVal.Add(sourceType, sourcesDict[sourceType]);
                }
            }
            return retVal;
        }

        // this function returns the sources that are non simulation sources i.e. setups from analyses. In the case of this call, setups do not
        // count as simulation.
        public Dictionary<string, List<DataContainerReference>> GetNonSimulationSources(IProtectedContext context, SourceContainerDictionary sourcesDict)
        {
            Dictionary<string, List<DataContainerReference>> retVal = new Dictionary<string, List<DataContainerReference>>();

            foreach (string sourceType in sourcesDict.Keys)
            {
                List<DataContainerReference> sources = sourcesDict[sourceType];
                foreach (DataContainerReference source in sources)
                {
                    // One non-Meshing container is enough to keep the whole list for this type,
                    // Meshing containers included. The break stops Add from throwing on a
                    // duplicate key.
                    if (!context.Project.GetContainerType(source).StartsWith("Melmedex.Meshing.Core.Addin"))
                    {
                        retVal.Add(sourceType, sourcesDict[sourceType]);
                        // break because we only need one of these sources types to add to the restricted list
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Return true if any of this component's source are external.
        /// </summary>
        /// <param name="Container">container whose sources are to be evaluated.</param>
        /// <param name="sourcesDict">dictionary of all accessible sources</param>
        /// <returns></returns>
        public bool CheckExternalSources(DataContainerReference Container, SourceContainerDictionary sourcesDict)
        {
            // Only the transfer type keys are checked. Container is not used, and an empty
            // dictionary gives false.
            foreach (string sourceType in sourcesDict.Keys)
            {
                if (IsExternal(sourceType))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Return true if this component has any external sources in its templates, no matter if they're defined or not
        /// </summary>
        /// <param name="Container"></param>
        /// <returns></returns>
        public bool CheckExternalSources(DataContainerReference Container)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, Container);
            return CheckExternalSources(Container, sources);
        }

        private bool IsExternal(string sourceType)
        {
            return Addin.SystemHandler.IsTransferTypeExternal(sourceType);
        }

        public bool CheckOriginalSources(DataContainerReference Container, SourceContainerDictionary sourcesDict)
        {
            // The system type name comes from the schematic, and it selects the template whose
            // AdditionalInputs are checked.
            string systemTypeName = GetSystemTypeName(Container);

            IEnumerable<KeyValuePair<string, List<TemplatesLoader.ComponentInput>>> additionalInputs = Addin.SystemHandler.GetSystem(systemTypeName).AdditionalInputs;
            // foreach inputs
            foreach (KeyValuePair<string, List<TemplatesLoader.ComponentInput>> kvp in additionalInputs)
            {
                List<TemplatesLoader.ComponentInput> inputs = kvp.Value;

                // foreach input. create a list per transfer type
                foreach (TemplatesLoader.ComponentInput transferType in inputs)
                {
                    // check is there is a connection
                    List<DataContainerReference> conSources = null;
                    // True means none of the template's additional inputs has a connection. Any
                    // connected input, internal or external, gives false.
                    sourcesDict.TryGetValue(transferType.TransferType, out conSources);
                    if (conSources != null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool CheckOriginalSources(DataContainerReference Container)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, Container);
            return CheckOriginalSources(Container, sources);
        }

        public bool CheckInternalSources(DataContainerReference Container, SourceContainerDictionary sourcesDict)
        {
            string systemTypeName = GetSystemTypeName(Container);

            IEnumerable<KeyValuePair<string, List<TemplatesLoader.ComponentInput>>> additionalInputs = Addin.SystemHandler.GetSystem(systemTypeName).AdditionalInputs;
            // foreach inputs
            foreach (KeyValuePair<string, List<TemplatesLoader.ComponentInput>> kvp in additionalInputs)
            {
                List<TemplatesLoader.ComponentInput> inputs = kvp.Value;

                // foreach input. create a list per transfer type
                foreach (TemplatesLoader.ComponentInput transferType in inputs)
                {
                    // Only inputs the template marks as internal are counted. External connections
                    // are ignored here.
                    if (!transferType.IsExternal)
                    {
                        // check is there is a connection
                        List<DataContainerReference> conSources = null;
                        sourcesDict.TryGetValue(transferType.TransferType, out conSources);
                        if (conSources != null)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool CheckInternalSources(DataContainerReference Container)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, Container);
            return CheckInternalSources(Container, sources);
        }

        public string GetSystemTypeName(DataContainerReference Container)
        {
            // TryFirst is used because a container may have no system type. What happens next with
            // a null reference depends on DataModelHelper.
            DataReference systemDataRef = ListOperations.TryFirst(Queries.GetSystemType.InvokeAndWait(_context, Container));
            string systemTypeName = DataModelHelper.GetProperty<string>(_context, systemDataRef, "Id");
            return systemTypeName;
        }

        internal List<DataContainerReference> GetInternalSourceList(DataContainerReference setupContainer, SourceContainerDictionary sourcesDict)
        {
            List<DataContainerReference> retVal = new List<DataContainerReference>();
            string systemTypeName = GetSystemTypeName(setupContainer);

            IEnumerable<KeyValuePair<string, List<TemplatesLoader.ComponentInput>>> additionalInputs = Addin.SystemHandler.GetSystem(systemTypeName).AdditionalInputs;
            // foreach inputs
            foreach (KeyValuePair<string, List<TemplatesLoader.ComponentInput>> kvp in additionalInputs)
            {
                List<TemplatesLoader.ComponentInput> inputs = kvp.Value;

                // foreach input. create a list per transfer type
                foreach (TemplatesLoader.ComponentInput transferType in inputs)
                {
                    if (!transferType.IsExternal)
                    {
                        List<DataContainerReference> conSources = null;
                        // check is there is an internal connection
                        sourcesDict.TryGetValue(transferType.TransferType, out conSources);
                        if (conSources != null)
                        {
                            // A container that feeds several internal transfer types is added once
                            // for each type, so the list can hold duplicates.
                            foreach (DataContainerReference conSource in conSources)
                            {
                                retVal.Add(conSource);
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        internal List<DataContainerReference> GetInternalSourceList(DataContainerReference setupContainer)
        {
            SourceContainerDictionary sourceContainerDict = ProjectHierarchyHelpers.GetSourcesForContainer(_context, setupContainer);
            return GetInternalSourceList(setupContainer, sourceContainerDict);
        } 

        public DataReference GetDownStreamCellReferencingUpStreamContainer(DataContainerReference upStreamContainer, DataContainerReference downStreamContainer)
        {
            DataContainerReference systemContainer = _context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> schematicSystemElements = ProjectSchematicHelper.GetDataReferencesByType(_context, systemContainer, "System");
            DataReference dataCell = null;
            // verify if its really a child
            DataContainerReference parent = GetSourceContainer(downStreamContainer, _context.Project.GetContainerType(upStreamContainer));

            if (parent != null && parent.Equals(upStreamContainer))
            {
                foreach (DataReference elem in schematicSystemElements)
                {
                    IEnumerable<DataReference> comps = DataModelHelper.GetProperty<IEnumerable<DataReference>>(_context, elem, "Components");
                    foreach (DataReference comp in comps)
                    {
                        DataContainerReference cont = DataModelHelper.GetProperty<DataContainerReference>(_context, comp, "DataContainer");
                        // After a match, break leaves only the inner loop. Later systems are still
                        // scanned, and a later match would replace dataCell.
                        if (cont == downStreamContainer)
                        {
                            dataCell = comp;
                            break;
                        }
                    }
                }
            }
            // The result is null when the containers are not linked or when no schematic component
            // holds downStreamContainer.
            return dataCell;
        }
        #region Data
        private IProtectedContext _context;
        #endregion
        #region Constants

        // These model specific entities cannot be provided by anything but a Meshing Simulation container.
        private static String[] ModelEntityTypes = new String[] { "MeshingMesh",
                                                                  "MechanicalMeshFile",
                                                                  "SimulationGeneratedMesh",
                                                                  "MechanicalModel",
                                                                  "SimulationConnection"};
        #endregion
    }
}
