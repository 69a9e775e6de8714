using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>  
    ///   User defined code, not imported from journaling definitions.
    ///   A utility class providing methods useful to find data sources 
    /// </summary> 
    public class DataSourceHelper
    {
        /// <summary>
        /// Context used for every project query and container lock in this helper.
        /// </summary>
        IProtectedContext _context;


        public DataSourceHelper(IProtectedContext context)
        {
            _context = context;
        }


        /// <summary>
        /// Tries to find a DataReference of a given type either in a data container or in its source.
        /// </summary>
        /// <param name="container">The container where the first search is done</param>
        /// <param name="entityType"> The type</param>
        /// <returns>The DataReference or null if not found</returns>
        public DataReference GetEntity(DataContainerReference container, string entityType)
        {
            IEnumerable<DataReference> entities = null;
            // The read lock covers only the lookup; the returned sequence is used after the lock
            // is released.
            using (_context.ContainerReadLock(container))
            {
                entities = _context.Project.GetDataReferencesByType(container, entityType);
            }
            // Falls back to the source containers only when the container itself holds no entity
            // of the type; a local entity always wins over a source one.
            if (ListOperations.IsEmpty(entities))
            {
                return GetSourceEntity(container, entityType);
            }
            return ListOperations.First(entities);
        }

       
        /// <summary>
        /// Returns true if the container has at least a source container 
        /// (not just the upstream in general).
        /// 
        /// Remarks: see also GetSourceEntity function.
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public bool HasSourceEntity(DataContainerReference container)
        { 
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            // True when any source type is present, even if its list of containers is empty.
            if (sources.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// For example: Gets first found source container:  Geometry, Materials, Setup, (whatever is directly connected as a source)
        ///  For external file, we do not take upstream container + we remove link to non-dynamic containers
        ///  (For example, if a solution component has the upstream Material4 which has a source geometry target, it 
        ///   will not be listed as a source container for Geometry because it was imported in Materials from a different target).
        /// </summary>
        /// <returns>Might be null</returns>
        public DataContainerReference GetFirstSourceContainer(DataContainerReference container)
        {
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            if (sources.Count == 0)
            {
                return null;
            }

            foreach (var value in sources.Values)
            {
                // An empty list for the first source type ends the search with null; later types
                // are not tried.
                if (value.Count == 0) { return null; } // just in case...
                // Only the first list found in dictionary order is looked at, so with several
                // source types the result depends on that order.
                return value[0]; // normally there is always just one in each list
            }
            return null;
        }

        /// <summary>
        /// Joint will be Setup - OnlyServesAsSource
        /// </summary>
        public IEnumerable<DataReference> GetSourceEntities(DataContainerReference container, string entityType)
        {

            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            List<DataContainerReference> entityContainerList;
            // The source dictionary is keyed by type, so the entity type doubles as the key; a
            // missing key leaves the list null.
            sources.TryGetValue(entityType, out entityContainerList);
            if (entityContainerList == null || entityContainerList.Count == 0)
            {
                // Callers get null, not an empty sequence, when no source container of the type
                // exists.
                return null;
            }

            // Setup may not imported with "AsSource" for some components
            IEnumerable<DataReference> entities = null;
            // Only the first container listed for the type is read, even if more are present.
            using (_context.ContainerReadLock(entityContainerList[0]))
            {
                entities = _context.Project.GetDataReferencesByType(entityContainerList[0], entityType);
            }
            return entities;
        }

       
        /// <summary>
        /// If the source container was imported with "AsSource" it should have one entity
        /// otherwise it is not returned by function.
        /// </summary>
        public DataReference GetSourceEntity(DataContainerReference container, string entityType)
        {
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_context, container);
            List<DataContainerReference> entityContainerList;
            sources.TryGetValue(entityType, out entityContainerList);
            if (entityContainerList == null || entityContainerList.Count == 0)
            {
                return null;
            }

            IEnumerable<DataReference> entities = null;
            using (_context.ContainerReadLock(entityContainerList[0]))
            {
                // Locks the source container, not the starting one, since that is where the
                // entities are read.
                entities = _context.Project.GetDataReferencesByType(entityContainerList[0], entityType);
            }
            return ListOperations.First(entities);

        }

        /// <summary>
        /// Simple function to return the first container of a given type in source containers
        /// </summary>
        public DataContainerReference GetSourceContainer(DataContainerReference startingContainer, string containerType)
        {
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_context, startingContainer);
            // Scans every source list in dictionary order and returns the first container whose
            // type matches; null when none match or there are no sources.
            foreach (var value in sources.Values)
            {
                foreach (DataContainerReference container in value)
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
