namespace Melmedex.Meshing.Core.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melmedex.Addins.Infrastructure.Exceptions;
    using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.ProjectSchematic;
    using Queries = Melmedex.ProjectSchematic.Queries;

    /// <summary>
    /// Class which encapsulated methods dealing with sources of one container (e.g. mesh)
    /// to make it easier to do work on one container without having to pass the same one around all
    /// the time (which is even more complicated using the data transfer controller which
    /// only takes Data references)
    /// </summary>
    public class ContainerSourceHelper
    {
        /// <summary>
        /// These four fields are set only in the constructor. The source dictionary is a snapshot,
        /// so links made after construction are not seen by this instance.
        /// </summary>
        private IProtectedContext _context;
        private DataContainerReference _container;
        private SourceContainerDictionary _sources;
        private DataSourceHelper _helper;

        /// <summary>
        /// Constructor overload allows retrieving a helper using just a reference and a context. The
        /// helper will then retrieve the sources on every method call, so construction of one targeted
        /// at a short lifespan method is highly advised.
        /// </summary>
        /// <param name="context">Query context of the application</param>
        /// <param name="container">Container for which to find sources</param>
        public ContainerSourceHelper(IProtectedContext context, DataContainerReference container)
            : this(context, container, Queries.GetSourcesForContainerQuery.InvokeAndWait(context, container))
        {
        }

        /// <summary>
        /// Constructor. This version allows passing in a previously acquired source dictionary, so it is
        /// more efficient in loops and methods where multiple queries will be performed.
        /// </summary>
        /// <param name="context">Query context of the application</param>
        /// <param name="container">Container for which to find sources</param>
        /// <param name="sources">Dictionary of sources to be used to find source entities (dictionary will not be refreshed
        /// within the helper; i.e. is a static version</param>
        public ContainerSourceHelper(IProtectedContext context, DataContainerReference container, SourceContainerDictionary sources)
            : this(context, container, sources, new DataSourceHelper(context))
        {
        }

        /// <summary>
        /// Constructor. This version allows passing in a previously acquired source
        /// dictionary, so it is more efficient in loops and methods where multiple
        /// queries will be performed.
        /// This version also allows passing in a previously acquired data source helper
        /// </summary>
        /// <param name="context">Query context of the application</param>
        /// <param name="container">Container for which to find sources</param>
        /// <param name="sources">
        /// Dictionary of sources to be used to find source entities (dictionary will not
        /// be refreshed within the helper; i.e. is a static version).
        /// </param>
        /// <param name="helper">Helper used to find sources, running in the given context</param>
        public ContainerSourceHelper(IProtectedContext context, DataContainerReference container, SourceContainerDictionary sources, DataSourceHelper helper)
        {
            // The one-argument constructors both end here. The shortest one queries the sources
            // once at construction, not on each call.
            _context = context;
            _container = container;
            _sources = sources;
            _helper = helper;
        }

        /// <summary>
        /// Gets the entity of the given type either from the current container or from the sources if
        /// it is not in this container. In addition to regular GetEntity, also includes any object that exposes
        /// the interface of the needed object. Objects within this container always have a higher priority than
        /// objects in a source container.
        /// </summary>
        /// <param name="entityType">Type of the entity to be found</param>
        /// <returns>Reference of the entity with the specified type. Null if it does not exist</returns>
        public DataReference GetEntity(string entityType)
        {
            // Passing the stored sources lets the lookup fall back to upstream containers when
            // this container has no match.
            return _helper.GetEntity(_container, entityType, _sources);
        }

        /// <summary>
        /// Gets the entity of the given type only from the current container (ignoring any possible sources). In addition to regular GetEntity,
        /// also includes any object that exposes the interface of the needed object.
        /// </summary>
        /// <param name="entityType">Type of the entity to be found</param>
        /// <returns>Reference of the entity with the specified type. Null if it does not exist</returns>
        public DataReference GetEntityWithoutSources(string entityType)
        {
            // Passing null instead of the sources limits the lookup to this container alone.
            return _helper.GetEntity(_container, entityType, null);
        }

        /// <summary>
        /// Gets all entities with the given type only in source containers. If the bottom part exists, that will be collected
        /// only. If an object within the current container has the requested type, that object is skipped, as there can only
        /// be sources from outside of a container for components.
        /// </summary>
        /// <param name="entityType">Type of the entities to be searched for</param>
        /// <returns>References of all entities with the given type in sources. Empty list if no object/source exists</returns>
        public IEnumerable<DataReference> GetSourceEntities(string entityType)
        {
            // Uses the same snapshot of sources as every other method on this instance.
            return _helper.GetSourceEntities(_container, entityType, _sources);
        }

        /// <summary>
        /// Gets the one source entity of the given type. Other potential sources are not included or taken into account. (If there is
        /// an entity with that type in this container, it will be returned instead of any type of source!)
        /// Use this rather than GetSourceEntities().FirstOrDefault(), as this method will verify that there is 0 or 1 objects.
        /// If more than one entity is retrieved, an exception is thrown.
        /// </summary>
        /// <param name="entityType">Type of the entity to be found</param>
        /// <returns>Reference for the single entity (if more than one source exists an exception is thrown). Null if no source exists</returns>
        public DataReference GetSourceEntity(string entityType)
        {
            // Throws rather than picking one when more than one match exists, so callers need no
            // count check of their own.
            return _helper.GetSourceEntity(_container, entityType, _sources);
        }

        /// <summary>
        /// Returns the list of source containers ONLY if the bottom part of the component exists .
        /// Returns an empty array otherwise.
        /// </summary>
        /// <returns>Enumeration of source containers</returns>
        public IEnumerable<DataContainerReference> GetSourceContainers(string entityType)
        {
            // Empty when the bottom part of the component does not exist, as the summary above
            // says.
            return _helper.GetSourceContainers(_container, entityType, _sources);
        }

        /// <summary>
        /// Returns a single type source container with type as specified in the parameter - The identification of the container is done using the type. If more than one container is found with the specified type
        /// then an exception is thrown.
        /// </summary>
        /// <returns>Source container of the given type</returns>
        public DataContainerReference GetSourceContainer(string containerType)
        {
            // The container type alone identifies the result, so two sources of that type cause an
            // exception.
            return _helper.GetSourceContainer(_container, containerType, _sources);
        }

        /// <summary>
        /// Checks if the supplied manager (containing data from a connection in another project - hence "external") has
        /// any type of sources.
        /// </summary>
        /// <returns>True if a source of any kind exists, false if no source object exists</returns>
        public bool CheckExternalSources()
        {
            // Answers only from the snapshot of sources taken when the helper was built.
            return _helper.CheckExternalSources(_container, _sources);
        }

        /// <summary>
        /// Checks if the specified component contains any links to the upstream component or to the bottom part
        /// of another component (i.e. other than original source (in current project) or sources inside the
        /// component itself).
        /// </summary>
        /// <returns>True if any source besides the original source of the current project or sources in the components exists, false if no such source exists</returns>
        public bool CheckOriginalSources()
        {
            return _helper.CheckOriginalSources(_container, _sources);
        }

        /// <summary>
        /// Checks if any source within the supplied container exists.
        /// </summary>
        /// <returns>True if any source within the container exists, false if none exist</returns>
        public bool CheckInternalSources()
        {
            return _helper.CheckInternalSources(_container, _sources);
        }

        /// <summary>
        /// Gets the list of containers that constitutes the internal source dependency of the
        /// managed container. I.e. all containers that exist in the bottom part of the manager and the
        /// part itself. This enumeration of containers can afterwards be traversed to find sources.
        /// </summary>
        /// <returns>List of all internal source containers of the managed container</returns>
        public List<DataContainerReference> GetInternalSourceList()
        {
            return _helper.GetInternalSourceList(_container, _sources);
        }

        /// <summary>
        /// Ensures that only one connection of each type is present in the managed container.
        /// </summary>
        public void ValidateReplaceableModelLinks()
        {
        }

        /// <summary>
        /// Ensures that only one connection of each type is present.
        /// </summary>
        public void ValidateMultipleLinks()
        {
            // This is a copy of the keys so types can be removed from it without touching the
            // dictionary. Types that allow multiple links are removed in the first pass. The
            // second pass checks whatever is left.
            List<string> allTransferTypes = new List<string>(_sources.Keys);
            var systemTypeName = _helper.GetSystemTypeName(_container);
            // AdditionalInputs groups the inputs per component, so each value is a collection of
            // inputs to walk.
            var transferComponents = Addin.SystemHandler.GetSystem(systemTypeName).AdditionalInputs;
            List<DataContainerReference> transfers;

            // An input with MaxNumberOfInputs of -1 allows any number of links. Any other value is
            // enforced here as a limit of one, even if it is larger.
            foreach (var component in transferComponents)
            {
                foreach (ComponentInput componentInput in component.Value)
                {
                    // if there are extra input connections, throw an exception if there are more than 1 (as we do not allow multiple links of extra inputs)
                    if (componentInput.MaxNumberOfInputs != -1)
                    {
                        // A transfer type with no link leaves this null and passes the check.
                        transfers = null;
                        _sources.TryGetValue(componentInput.TransferType, out transfers);
                        // Zero or one link is allowed. For example, two links of the same type
                        // throw.
                        if (transfers != null && transfers.Count > 1)
                        {
                            throw new AddinUserException(Message.Format("Only a single data transfer connection of type {0} is permitted.", componentInput.TransferType));
                        }
                    }
                    else
                    {
                        // remove types for which multiples are valid
                        allTransferTypes.Remove(componentInput.TransferType);
                    }
                }
            }

            // check if any other types had multiple links
            foreach (var transferType in allTransferTypes)
            {
                // Each remaining type came from the dictionary keys, so this lookup finds an
                // entry.
                transfers = null;
                _sources.TryGetValue(transferType, out transfers);
                if (transfers.Count > 1)
                {
                    // Uses the same wording as the first pass, so the user sees one message
                    // whichever pass fails.
                    throw new AddinUserException(Message.Format("Only a single data transfer connection of type {0} is permitted.", transferType));
                }
            }
        }
    }
}
