/*
 * Resolves data entities, container types and source containers for simulation systems by walking
 * the project's upstream links. Each public lookup has one overload that fetches a container's
 * SourceContainerDictionary through ProjectHierarchyHelpers and another that takes a dictionary
 * already in hand. These dictionaries map a key string to the list of upstream containers that
 * supply it. Entity searches look in the given container first, then recurse through source
 * containers, pruning keys already seen so that a branch does not revisit them. Other members
 * filter or test those dictionaries against the system template's additional inputs, and one maps
 * an upstream/downstream pair to a schematic cell, all through the single query context given at
 * construction.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities;
using Melmedex.Core.Framework;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Addins.Infrastructure.Xml;
using ComponentInput = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.ComponentInput;
using SystemClass = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.SystemClass;
using System.Linq;

namespace Melmedex.Simulation.Core.Commands
{
    #region DataSourceHelper

    /// <summary>
    /// The query context is its only state, so one instance can serve any number of lookups on that
    /// context.
    /// </summary>
    public class DataSourceHelper
    {
        /// <summary>
        /// Every query, property read and container lock in this class goes through this context.
        /// </summary>
        private Melmedex.Core.Commands.IQueryContext _context;

        public DataSourceHelper(Melmedex.Core.Commands.IQueryContext context)
        {
            _context = context;
        }

        /// <summary>
        /// For these entity types, GetEntity and GetSourceEntity skip any source container whose
        /// type lacks the simulation add-in prefix.
        /// </summary>
        static string[] ModelEntityTypes = { "MechanicalMeshFile", "SimulationGeneratedMesh", "MechanicalMesh", "MechanicalModel", "SimulationConnection" };

        private static Boolean IsModelEntityType(string entityType)
        {
            // Linear scan with ordinal, case-sensitive string equality, so a type differing only
            // in case is not a model entity type.
            foreach (string type in ModelEntityTypes)
            {
                if (type.Equals(entityType))
                    return true;
            }
            return false;
        }

        private static Boolean IsSimulationContainer(Melmedex.Core.Commands.IQueryContext context, DataContainerReference container)
        {
            // Prefix test on the container's type string. For example,
            // "Melmedex.Simulation.Core.Addin:SimulationModel" passes, so every container type of
            // the simulation add-in counts.
            return context.Project.GetContainerType(container).StartsWith("Melmedex.Simulation.Core.Addin");
        }

        private static Boolean IsModelContainerType(string containerType)
        {
            // Exact match only. GetSourceContainer uses it to decide when the simulation-container
            // filter applies.
            return "Melmedex.Simulation.Core.Addin:SimulationModel".Equals(containerType);
        }

        //This one searches up the project schematic until it finds an enitity of the type listed
        public DataReference GetEntity(DataContainerReference container, string entityType, SourceContainerDictionary sources)
        {
            // The given container is searched first, and a hit here ends the search without
            // touching any sources.
            IEnumerable<DataReference> results = ProjectSchematicHelper.GetDataReferencesByType(_context, container, entityType);
            if (results.IsEmpty())
            {
                // With sources null the loop is skipped and GetSourceEntity returns null, so the
                // whole result is null.
                if (sources != null)
                {
                    foreach (KeyValuePair<string, List<DataContainerReference>> pair in sources)
                    {
                        foreach (DataContainerReference dataContainer in pair.Value)
                        {
                            // For mesh and model entity types, non-simulation upstream containers
                            // are passed over entirely, neither searched nor recursed into.
                            if (IsModelEntityType(entityType) && !IsSimulationContainer(_context, dataContainer))
                                continue;
                            // Recurses into this source container using its own sources, minus
                            // keys already in the current dictionary. The first non-null hit along
                            // that depth-first walk is returned.
                            DataReference sourceEntity = GetEntityVerifyDifferentSources(dataContainer, entityType, sources);
                            if (sourceEntity != null)
                                return sourceEntity;
                        }
                    }
                }
                // Fallback when no recursive branch found the entity: the type is looked up as a
                // key of the source dictionary itself.
                return GetSourceEntity(container, entityType, sources);
            }
            return results.First();
        }

        //This one searches up the project schematic until it finds an enitity of the type listed
        public DataReference GetEntity(DataContainerReference container, string entityType)
        {
            // Builds the container's own source dictionary and starts the recursive search from
            // it.
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, container);
            return GetEntity(container, entityType, sources);
        }


        public DataReference GetEntityVerifyDifferentSources(DataContainerReference container, string entityType, SourceContainerDictionary originalSources)
        {
            // These are the upstream sources of the container being entered, not of the caller's
            // container.
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, container);

            // Copied so that removing keys below does not change the dictionary returned by the
            // helper.
            Dictionary<string, List<DataContainerReference>> sourcesDebugCopy = new Dictionary<string, List<DataContainerReference>>(sources);

            // Drops every key the caller already has. This shrinks the key set at each level,
            // which keeps the recursion from following the same kind of link again. For example,
            // caller keys {A, B} and container keys {A, C, D} leave {C, D}.
            foreach (KeyValuePair<string, List<DataContainerReference>> pair in originalSources)
            {
                sourcesDebugCopy.Remove(pair.Key);
            }
            // Keys whose list includes the container itself are collected first and removed after
            // the loop, because removing entries while enumerating a Dictionary throws. Continuing
            // the example, if D's list holds the container, only C is left.
            List<string> deletionList = new List<string>();
            foreach (KeyValuePair<string, List<DataContainerReference>> pair in sourcesDebugCopy)
            {
                if (pair.Value.Contains(container))
                {
                    deletionList.Add(pair.Key);

                }
            }
            foreach (string s in deletionList)
            {
                sourcesDebugCopy.Remove(s);
            }
            SourceContainerDictionary containersToLookAt = new SourceContainerDictionary(sourcesDebugCopy);
            // Continues GetEntity on the pruned dictionary. If the container has no match and the
            // dictionary ends up empty, the fallback returns null.
            return GetEntity(container, entityType, containersToLookAt);
        }

        //This one gets the Simulation's setup entity type
        public string GetSimulationSetupEntityType(DataContainerReference container)
        {
            // The system-type entity is found with the same upstream search as any other entity,
            // and its SetupEntityType property names the setup type.
            DataReference system = GetEntity(container, "MechanicalSystemType");
            return DataModelHelper.GetProperty<string>(_context, system, "SetupEntityType");
        }
        /// <summary>
        /// Same as above, but searches with the given sources instead of fetching the container's
        /// own.
        /// </summary>
        public string GetSimulationSetupEntityType(DataContainerReference container, SourceContainerDictionary sources)
        {
            DataReference system = GetEntity(container, "MechanicalSystemType", sources);
            return DataModelHelper.GetProperty<string>(_context, system, "SetupEntityType");
        }

        //This one gets the Simulation's solution entity type

        public string GetSimulationSolutionEntityType(DataContainerReference container)
        {
            // Same lookup as the setup variant, reading SolutionEntityType instead.
            DataReference system = GetEntity(container, "MechanicalSystemType");
            return DataModelHelper.GetProperty<string>(_context, system, "SolutionEntityType");
        }
        /// <summary>
        /// Uses the given sources in place of the container's own.
        /// </summary>
        public string GetSimulationSolutionEntityType(DataContainerReference container, SourceContainerDictionary sources)
        {
            DataReference system = GetEntity(container, "MechanicalSystemType", sources);
            return DataModelHelper.GetProperty<string>(_context, system, "SolutionEntityType");
        }


        //This one gets the Simulation's result entity type
        public string GetSimulationResultsEntityType(DataContainerReference container)
        {
            // Same lookup, reading ResultsEntityType from the system-type entity.
            DataReference system = GetEntity(container, "MechanicalSystemType");
            return DataModelHelper.GetProperty<string>(_context, system, "ResultsEntityType");
        }

        /// <summary>
        /// Uses the given sources in place of the container's own.
        /// </summary>
        public string GetSimulationResultsEntityType(DataContainerReference container, SourceContainerDictionary sources)
        {
            DataReference system = GetEntity(container, "MechanicalSystemType", sources);
            return DataModelHelper.GetProperty<string>(_context, system, "ResultsEntityType");
        }


        public IEnumerable<DataReference> GetSourceEntities(DataContainerReference container, string entityType, SourceContainerDictionary sources)
        {
            List<DataContainerReference> sourceContainers;
            // The entity type is used directly as the dictionary key. Here sources must be
            // non-null, since no null check comes before this call.
            sources.TryGetValue(entityType, out sourceContainers);
            if (sourceContainers == null || sourceContainers.Count == 0)
            {
                // If the key is missing, each source container is tried depth-first with its own
                // freshly fetched sources. This path does no key pruning, unlike the
                // VerifyDifferentSources path.
                foreach (KeyValuePair<string, List<DataContainerReference>> pair in sources)
                {
                    foreach (DataContainerReference dataContainer in pair.Value)
                    {
                        IEnumerable<DataReference> results = GetSourceEntities(dataContainer, entityType);
                        // Any non-null result is returned as is, even an empty sequence, so the
                        // first branch that returns one ends the search.
                        if (results != null)
                            return results;
                    }
                }
                return null;
            }
            // Only the first container listed under the key is queried, and any others under the
            // same key are ignored.
            IEnumerable<DataReference> resultingEntities = ProjectSchematicHelper.GetDataReferencesByType(_context, sourceContainers[0], entityType);
            return resultingEntities;
        }

        public IEnumerable<DataContainerReference> GetSourceContainers(DataContainerReference container, string entityType, SourceContainerDictionary sources)
        {
            List<DataContainerReference> sourceContainers;
            // Same key lookup and depth-first fallback as GetSourceEntities, but it returns
            // containers rather than their entities.
            sources.TryGetValue(entityType, out sourceContainers);
            if (sourceContainers == null || sourceContainers.Count == 0)
            {
                foreach (KeyValuePair<string, List<DataContainerReference>> pair in sources)
                {
                    foreach (DataContainerReference dataContainer in pair.Value)
                    {
                        SourceContainerDictionary tempDict = ProjectHierarchyHelpers.GetSourcesForContainer(_context, dataContainer);
                        // The recursive call passes the child's own sources, fetched on the line
                        // above.
                        IEnumerable<DataContainerReference> results = GetSourceContainers(dataContainer, entityType, tempDict);

                        if (results != null)
                            return results;
                    }
                }
                return null;
            }
            // The list found under the key is returned without copying.
            return sourceContainers;
        }


        public IEnumerable<DataReference> GetSourceEntities(DataContainerReference container, string entityType)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, container);
            return GetSourceEntities(container, entityType, sources);
        }

        public DataReference GetSourceEntity(DataContainerReference container, string entityType, SourceContainerDictionary sources)
        {
            // Null or empty sources end the search with null, which is also where GetEntity's
            // recursion bottoms out.
            if (sources == null || sources.Count == 0)
                return null;
            List<DataContainerReference> sourceContainers;
            sources.TryGetValue(entityType, out sourceContainers);
            if (sourceContainers == null || sourceContainers.Count == 0)
            {
                foreach (KeyValuePair<string, List<DataContainerReference>> pair in sources)
                {
                    foreach (DataContainerReference dataContainer in pair.Value)
                    {
                        // Same model-type filter as in GetEntity.
                        if (IsModelEntityType(entityType) && !IsSimulationContainer(_context, dataContainer))
                            continue;
                        // Recurses with the child's own sources, minus keys already known here and
                        // keys whose lists point back at the child.
                        DataReference sourceEntity = GetSourceEntityVerifyDifferentSources(dataContainer, entityType, sources);
                        if (sourceEntity != null)
                            return sourceEntity;
                    }
                }
                return null;

            }
            // Several containers under one key only trigger a warning trace, and the first one is
            // used.
            if (sourceContainers.Count > 1)
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Warning, "More than one source container for " + entityType + " exists.");
            IEnumerable<DataReference> resultingEntities = ProjectSchematicHelper.GetDataReferencesByType(_context, sourceContainers[0], entityType);
            // Returns null when that container has no entity of the type. The fallback over other
            // keys is not tried in this case.
            if (resultingEntities.IsEmpty())
                return null;
            return resultingEntities.First();
        }

        public DataReference GetSourceEntity(DataContainerReference container, string entityType)
        {
            // Fetches the container's sources and resolves the entity from them alone.
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, container);
            return GetSourceEntity(container, entityType, sources);
        }

        /// <summary>
        /// Prunes keys the same way as GetEntityVerifyDifferentSources but continues with
        /// GetSourceEntity. So the child container's own entities are not checked, only those in
        /// its upstream containers.
        /// </summary>
        public DataReference GetSourceEntityVerifyDifferentSources(DataContainerReference container, string entityType, SourceContainerDictionary originalSources)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, container);

            Dictionary<string, List<DataContainerReference>> sourcesDebugCopy = new Dictionary<string, List<DataContainerReference>>(sources);

            foreach (KeyValuePair<string, List<DataContainerReference>> pair in originalSources)
            {
                sourcesDebugCopy.Remove(pair.Key);
            }
            List<string> deletionList = new List<string>();
            foreach (KeyValuePair<string, List<DataContainerReference>> pair in sourcesDebugCopy)
            {
                if (pair.Value.Contains(container))
                {
                    deletionList.Add(pair.Key);

                }
            }
            foreach (string s in deletionList)
            {
                sourcesDebugCopy.Remove(s);
            }
            return GetSourceEntity(container, entityType, new SourceContainerDictionary(sourcesDebugCopy));
        }

        public DataContainerReference GetSourceContainer(DataContainerReference startingContainer, string containerType, SourceContainerDictionary sources, Boolean searchImmediateSourcesFirst = false)
        {
            // A starting container of the wanted type is its own answer.
            if (_context.Project.GetContainerType(startingContainer) == containerType)
                return startingContainer;
            if (sources != null)
            {
                foreach (List<DataContainerReference> sourceList in sources.Values)
                {
                    foreach (DataContainerReference dataContainerReference in sourceList)
                    {
                        // This test reads the starting container, not the one being visited. When
                        // the wanted type is SimulationModel and the start lies outside the
                        // simulation add-in, every direct check at this level is skipped and only
                        // the recursion below can match.
                        if (IsModelContainerType(containerType) && !IsSimulationContainer(_context, startingContainer))
                            continue;
                        String type;
                        // The type is read under the visited container's read lock, which the
                        // using block releases before the comparison.
                        using (_context.ContainerReadLock(dataContainerReference))
                        {
                            type = _context.Project.GetContainerType(dataContainerReference);
                        }
                        if (type == containerType)
                        {
                            return dataContainerReference;
                        }
                    }
                    // In the default order, after one list is checked directly, its containers are
                    // searched upstream before the next key's list is looked at.
                    if (!searchImmediateSourcesFirst)
                    {
                        foreach (DataContainerReference dataContainerReference in sourceList)
                        {
                            // Skips a source that is the starting container itself, which avoids
                            // an immediate self-recursion.
                            if (dataContainerReference != startingContainer)
                            {
                                // Deeper levels always use the default depth-first order, whatever
                                // flag the caller passed.
                                DataContainerReference result = GetSourceContainer(dataContainerReference, containerType, false);
                                if (result != null)
                                {
                                    return result;
                                }
                            }

                        }
                    }
                }

                // Breadth-first variant: every direct source in every list was checked above, and
                // only now are their upstreams searched. Example: with sources {A:[a1], B:[b1]},
                // where b1 has the wanted type and a1 has such a container upstream, the default
                // returns a1's upstream container and this order returns b1.
                if (searchImmediateSourcesFirst)
                {
                    foreach (List<DataContainerReference> sourceList in sources.Values)
                    {
                        foreach (DataContainerReference dataContainerReference in sourceList)
                        {
                            if (dataContainerReference != startingContainer)
                            {
                                DataContainerReference result = GetSourceContainer(dataContainerReference, containerType, false);
                                if (result != null)
                                {
                                    return result;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        public Boolean IsSourceContainer(DataContainerReference startingContainer, DataContainerReference containerToMatch, SourceContainerDictionary sources)
        {
            // A container counts as its own source.
            if (startingContainer == containerToMatch)
                return true;
            if (sources != null)
            {
                foreach (List<DataContainerReference> sourceList in sources.Values)
                {
                    foreach (DataContainerReference dataContainerReference in sourceList)
                    {
                        // The direct sources in this list are matched before any of them is
                        // searched upstream.
                        if (dataContainerReference == containerToMatch)
                            return true;
                    }
                    foreach (DataContainerReference dataContainerReference in sourceList)
                    {
                        // Each recursion fetches that container's sources afresh through the
                        // two-argument overload.
                        if (IsSourceContainer(dataContainerReference, containerToMatch))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public DataContainerReference GetSourceContainer(DataContainerReference startingContainer, string containerType, Boolean searchImmediateSourcesFirst = false)
        {
            // Checked here as well, so a matching start needs no source lookup.
            if (_context.Project.GetContainerType(startingContainer) == containerType)
                return startingContainer;
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, startingContainer);
            return GetSourceContainer(startingContainer, containerType, sources, searchImmediateSourcesFirst);
        }

        public Boolean IsSourceContainer(DataContainerReference startingContainer, DataContainerReference containerToMatch)
        {
            // Same shortcut, so a container matching itself needs no source lookup.
            if (startingContainer == containerToMatch)
                return true;
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, startingContainer);
            return IsSourceContainer(startingContainer, containerToMatch, sources);
        }

        public SourceContainerDictionary GetExternalSources(SourceContainerDictionary sourcesDict)
        {
            // Keeps whole entries whose key IsExternal accepts, and the lists are the same objects
            // as in the input.
            Dictionary<string, List<DataContainerReference>> dict = new Dictionary<string, List<DataContainerReference>>();
            foreach (String key in sourcesDict.Keys)
            {
                if (IsExternal(key))
                {
                    dict.Add(key, sourcesDict[key]);
                }
            }
            return new SourceContainerDictionary(dict);
        }

        public SourceContainerDictionary GetNonSimulationSources(IProtectedContext context, SourceContainerDictionary sourcesDict)
        {
            Dictionary<string, List<DataContainerReference>> dict = new Dictionary<string, List<DataContainerReference>>();
            foreach (String key in sourcesDict.Keys)
            {
                List<DataContainerReference> list = sourcesDict[key];
                foreach (DataContainerReference container in list)
                {
                    // A key is kept when at least one of its containers lies outside the
                    // simulation add-in, and its whole list is kept, simulation containers
                    // included. This reads types through the passed context, not the stored one.
                    if (!context.Project.GetContainerType(container).StartsWith("Melmedex.Simulation.Core.Addin"))
                    {
                        dict.Add(key, sourcesDict[key]);
                        // Stops at the first hit, which also prevents a second Add of the same
                        // key, since that would throw.
                        break;
                    }
                }

            }
            return new SourceContainerDictionary(dict);
        }

        public Boolean CheckExternalSources(DataContainerReference Container, SourceContainerDictionary sourcesDict)
        {
            // Returns true as soon as any key is external, and an empty dictionary gives false.
            foreach (String key in sourcesDict.Keys)
            {
                if (IsExternal(key))
                    return true;
            }
            return false;
        }

        public Boolean CheckExternalSources(DataContainerReference Container)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, Container);
            return CheckExternalSources(Container, sources);
        }

        public Boolean IsExternal(String sourceType)
        {
            // This key is treated as internal before the system handler is asked.
            if (sourceType == "EnhancedMechanicalModel")
                return false;
            // CFXSolutionData counts as external even if the handler does not report it.
            return Addin.SystemHandler.IsTransferTypeExternal(sourceType) || sourceType == "CFXSolutionData";
        }

        public Boolean CheckOriginalSources(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, SourceContainerDictionary sourcesDict)
        {
            // Looks up the system template for the container's system type by its Id.
            string systemName = GetSystemTypeName(Container);
            SystemClass node = Addin.SystemHandler.GetSystem(systemName);
            foreach (List<ComponentInput> list in node.AdditionalInputs.Values)
            {
                foreach (ComponentInput ci in list)
                {
                    List<DataContainerReference> results = null;
                    // Any additional input, external or not, whose transfer type appears as a key
                    // makes the result false. True means none of the template's additional inputs
                    // is connected.
                    sourcesDict.TryGetValue(ci.TransferType, out results);
                    if (results != null)
                        return false;
                }
            }
            return true;
        }

        public Boolean CheckOriginalSources(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, Container);
            return CheckOriginalSources(Container, sources);
        }

     

        public Boolean CheckInternalSources(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, SourceContainerDictionary sourcesDict)
        {
            string systemName = GetSystemTypeName(Container);
            SystemClass node = Addin.SystemHandler.GetSystem(systemName);
            // A missing template for the system type yields false rather than an error.
            if (node == null)
                return false;
            IDictionary<string, List<ComponentInput>> componentInputs = node.AdditionalInputs;
            foreach (List<ComponentInput> list in componentInputs.Values)
            {
                foreach (ComponentInput ci in list)
                {
                    // Only inputs not marked external count, and a key for one of them gives true
                    // even if its list is empty.
                    if (!ci.IsExternal)
                    {
                        List<DataContainerReference> results = null;
                        sourcesDict.TryGetValue(ci.TransferType, out results);
                        if (results != null)
                            return true;
                    }
                }
            }
            return false;
        }

        public Boolean CheckInternalSources(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, Container);
            return CheckInternalSources(Container, sources);
        }

        public string GetSystemTypeName(DataContainerReference Container)
        {
            // TryFirst takes the first system-type entity the query returns, and its Id property
            // is the name used with SystemHandler.GetSystem.
            DataReference systemTypes = Queries.GetSystemType.InvokeAndWait(_context, Container).TryFirst();
            String systemName = DataModelHelper.GetProperty<String>(_context, systemTypes, "Id");
            return systemName;
        }

        internal List<DataContainerReference> GetInternalSourceList(DataContainerReference setupContainer, SourceContainerDictionary sourcesDict)
        {
            List<DataContainerReference> result = new List<DataContainerReference>();
            string systemName = GetSystemTypeName(setupContainer);
            SystemClass node = Addin.SystemHandler.GetSystem(systemName);
            // Containers are appended in the order of the template's inputs, with no removal of
            // duplicates when inputs share a transfer type or lists overlap.
            foreach (List<ComponentInput> list in node.AdditionalInputs.Values)
            {
                foreach (ComponentInput ci in list)
                {
                    if (!ci.IsExternal)
                    {
                        List<DataContainerReference> results = null;
                        sourcesDict.TryGetValue(ci.TransferType, out results);
                        if (results != null)
                        {
                            foreach (DataContainerReference container in results)
                            {
                                result.Add(container);
                            }
                        }
                    }
                }
            }

            return result;
        }

        internal List<DataContainerReference> GetInternalSourceList(DataContainerReference setupContainer)
        {
            SourceContainerDictionary sources = ProjectHierarchyHelpers.GetSourcesForContainer(_context, setupContainer);
            return GetInternalSourceList(setupContainer, sources);
        }

        public DataReference GetDownStreamCellReferencingUpStreamContainer(DataContainerReference upStreamContainer, DataContainerReference downStreamContainer)
        {
            // All System entities of the project schematic are loaded up front.
            DataContainerReference schematicContainer = _context.Project.GetStaticContainer(Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> schematics = ProjectSchematicHelper.GetDataReferencesByType(_context, schematicContainer, "System");
            DataReference result = null;
            // Finds the nearest container of the upstream container's type that is reachable from
            // the downstream one, in default depth-first order. A cell is searched only if that
            // container is the given upstream container.
            DataContainerReference thisContainer = GetSourceContainer(downStreamContainer, _context.Project.GetContainerType(upStreamContainer));
            if (thisContainer != null)
            {
                if (thisContainer.Equals(upStreamContainer))
                {
                    foreach (DataReference schematic in schematics)
                    {
                        IEnumerable<DataReference> components = DataModelHelper.GetProperty<IEnumerable<DataReference>>(_context, schematic, "Components");
                        foreach (DataReference cell in components)
                        {
                            DataContainerReference ancestor = DataModelHelper.GetProperty<DataContainerReference>(_context, cell, "DataContainer");
                            // Matches the cell's DataContainer property against the downstream
                            // container.
                            if (ancestor == downStreamContainer)
                            {
                                result = cell;
                                // This leaves only the inner loop, so a match in a later System
                                // replaces one from an earlier System.
                                break;
                            }
                        }
                    }
                }
            }
            // Null when the type search found another container or no cell matched.
            return result;
        }

    }

    #endregion DataSourceHelper

}
