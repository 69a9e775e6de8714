/*
 * Looks up data entities and upstream source containers for a project container through an
 * injected protected context. Every source lookup reruns GetSourcesForContainerQuery and waits for
 * it, so nothing is cached. The returned dictionary is keyed so that an entity type string selects
 * the list of source containers for that type. GetEntity prefers entities held directly in the
 * container and only then falls back to the entities of the first source container.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System.Collections.Generic;

namespace Melmedex.FEModeler.Core.Commands
{
    public class DataSourceHelper
    {
        /// <summary>
        /// Context used by every query; the constructor supplies it and nothing replaces it.
        /// </summary>
        private IProtectedContext _context;

        public DataSourceHelper(IProtectedContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns the first entity of the requested type already in the container. When there is
        /// none, it delegates to GetSourceEntity, which can return null.
        /// </summary>
        public DataReference GetEntity(DataContainerReference container, string entityType)
        {
            IEnumerable<DataReference> enumerator = ProjectSchematicHelper.GetDataReferencesByType(_context, container, entityType);
            if (ListOperations.IsEmpty(enumerator))
            {
                return GetSourceEntity(container, entityType);
            }
            else
            {
                return ListOperations.First(enumerator);
            }
        }

        /// <summary>
        /// True as soon as the query reports any source entry, whatever its type and even if that
        /// entry's list is empty.
        /// </summary>
        public bool HasSourceEntity(DataContainerReference container)
        {
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            if (sources.Count != 0)
            {
                return true;
            }
            return false;
        }

        public DataContainerReference GetFirstSourceContainer(DataContainerReference container)
        {
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            if (sources.Count == 0)
            {
                return null;
            }

            // Only the first entry in dictionary enumeration order is examined. Its first
            // container is returned, or null when that list is empty, and later entries are never
            // looked at.
            foreach (List<DataContainerReference> component in sources.Values)
            {
                if (component.Count == 0)
                {
                    return null;
                }
                else
                {
                    return component[0];
                }
            }
            return null;
        }
        
        /// <summary>
        /// Returns null, not an empty sequence, when no source container is registered for the
        /// type. Otherwise it returns the entities of that type from the first listed source
        /// container only.
        /// </summary>
        public IEnumerable<DataReference> GetSourceEntities(DataContainerReference container, string entityType)
        {
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            List<DataContainerReference> sourceComponentList;
            
            sources.TryGetValue(entityType, out sourceComponentList);
            if (sourceComponentList == null || sourceComponentList.Count == 0)
            {
                return null;
            }

            IEnumerable<DataReference> sourceComponentsRequested = ProjectSchematicHelper.GetDataReferencesByType(_context, sourceComponentList[0], entityType);
            return sourceComponentsRequested;
        }

        public DataReference GetSourceEntity(DataContainerReference container, string entityType)
        {
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            List<DataContainerReference> sourceComponentList;

            sources.TryGetValue(entityType, out sourceComponentList);

            if (sourceComponentList == null || sourceComponentList.Count == 0)
            {
                return null;
            }

            IEnumerable<DataReference> sourceComponentsRequested = ProjectSchematicHelper.GetDataReferencesByType(_context, sourceComponentList[0], entityType);
            
            return ListOperations.First(sourceComponentsRequested);
        }

        /// <summary>
        /// Scans every source container of every type and returns the first one whose project
        /// container type equals containerType, or null when none matches.
        /// </summary>
        public DataContainerReference GetSourceContainer(DataContainerReference startingContainer, string containerType)
        {
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_context, startingContainer);

            foreach (List<DataContainerReference> component in sources.Values)
            {
                foreach (DataContainerReference container in component)
                {
                    if (_context.Project.GetContainerType(container) == containerType)
                    {
                        return container;
                    }
                }
            }
            return null;
        }
    }
}
