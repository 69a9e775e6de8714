#region Using Directives

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using System.Linq;

#endregion

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    ///    Provides utility functions relating to data sources on a data container.
    /// </summary>
    /// <remarks>
    ///      Keep the utility methods in this class pretty simple and try to avoid fancy
    ///      LINQ statements. We want this to execute snappy fast!
    /// 
    ///      By the way, careful with "HasExternalSources", if the target component does not
    ///      have a source for a particular data type and that source type isn't listed in
    ///      the template XML then this method will fail to see it.
    /// </remarks>
    public class ContainerSourceHelper
    {
        //*******************************************************************
        #region Class Constructor

        private IProtectedContext _context;
        private DataContainerReference _container;
        private SourceContainerDictionary _sources;
        private DataSourceHelper _helper;

        /// <summary>
        /// Sources are queried once here and then kept. Links changed after construction are not
        /// seen unless a new helper is created.
        /// </summary>
        public ContainerSourceHelper(IProtectedContext context, DataContainerReference container)
            : this(context, container, GetSourcesForContainerQuery.InvokeAndWait(context, container))
        { }

        public ContainerSourceHelper(IProtectedContext context, DataContainerReference container, SourceContainerDictionary sources)
            : this(context, container, sources, new DataSourceHelper(context))
        { }

        /// <summary>
        /// Every public query works on this fixed container and source snapshot through the helper
        /// passed in here.
        /// </summary>
        public ContainerSourceHelper(IProtectedContext context, DataContainerReference container, SourceContainerDictionary sources, DataSourceHelper helper)
        {
            this._context = context;
            this._container = container;
            this._sources = sources;
            this._helper = helper;
        }

        #endregion

        //*******************************************************************
        #region Public Methods

        /// <summary>
        /// Gets the specified entity type from the container. If the target container does not
        /// contain the entity then an entity type from one of the connected sources is returned.
        /// </summary>
        /// <param name="entityType"></param>
        public DataReference GetEntity(string entityType)
        {
            return this._helper.GetEntity(this._container, entityType, this._sources);
        }

        public DataReference GetEntityWithoutSources(string entityType)
        {
            // Passing null sources limits the lookup to the container's own entity, with no
            // fallback to an upstream source.
            return this._helper.GetEntity(this._container, entityType, null);
        }


        /// <summary>
        /// Returns the source values for the corresponding entity type.
        /// For example, if you call GetSourceEntities("MaterialProperties") you might get
        /// back 3 entities from 3 upstream components that will contribute to the target container's
        /// MaterialProperties entity. How you treat these entities is left to the caller.
        /// </summary>
        /// <param name="entityType">The data type for the target container's entity.</param>
        /// <returns>The source entities.</returns>
        public IEnumerable<DataReference> GetSourceEntities(string entityType)
        {
            return this._helper.GetSourceEntities(this._container, entityType, this._sources);
        }

        /// <summary>
        /// Returns a source entity or null.
        /// </summary>
        /// <remarks>
        /// It is important that the source target entity exists. 
        /// </remarks>
        /// <param name="entityType">The data type for the target container's entity.</param>
        /// <returns>The source entity.</returns>
        public DataReference GetSourceEntity(string entityType)
        {
            return this._helper.GetSourceEntity(this._container, entityType, this._sources);
        }

        /// <summary>
        /// Returns the source target containers for the corresponding container type.
        /// </summary>
        /// <param name="entityType">The data type for the target container's entity.</param>
        /// <returns>The source containers.</returns>
        public IEnumerable<DataContainerReference> GetSourceContainers(string entityType)
        {
            return this._helper.GetSourceContainers(this._container, entityType, this._sources);
        }

        /// <summary>
        /// Returns the source target container or null.
        /// </summary>
        /// <remarks>
        /// It is important that the source target container exists.
        /// This method really is intended to be used as a guard against an unexpected number of sources, if you expect more than one source of a certain type then
        /// use GetSourceContainers instead.
        /// </remarks>
        /// <param name="containerType">The container type for the target's source container</param>
        /// <returns>The source container.</returns>
        public DataContainerReference GetSourceContainer(string containerType)
        {
            // The false argument is passed through unchanged to the helper's lookup.
            return this._helper.GetSourceContainer(this._container, containerType, this._sources, false);
        }

        /// <summary>
        /// Determines if the target has any external sources. A external source is defined
        /// as a source who does not share the same system as the target.
        /// </summary>
        public Boolean HasExternalSources()
        {
            return this._helper.CheckExternalSources(this._container, this._sources);
        }

        /// <summary>
        /// Determines if the target has any original sources. A original source is 
        /// the initial source and pointed to a shared item. 
        /// 
        /// This indicator is used when detached from an external source.
        /// </summary>
        public Boolean HasOnlyOriginalSources()
        {
            return this._helper.CheckOriginalSources(this._container, this._sources);
        }

        /// <summary>
        /// Determines if the target has any internal sources. A internal source is defined
        /// as a source who shares the same system as the target.
        /// </summary>
        public Boolean HasInternalSources()
        {
            return this._helper.CheckInternalSources(this._container, this._sources);
        }

        /// <summary>
        ///     Gets list of internal sources of container.
        /// </summary>
        /// <returns></returns>
        public List<DataContainerReference> GetInternalSourceList()
        {
            return this._helper.GetInternalSourceList(this._container, this._sources);
        }

        /// <summary>
        /// Since it is possible to replace Model links between the components of the simulation module through
        /// the use of contraints systems we must insure that those replacements do not break the design constraints
        /// that we have established. For SimulationSolution and SimulationResults we must establish that those objects 
        /// have been linked to SimulationModels that are from the same parent component IF AND ONLY IF there are existing
        /// Data Transfer links of type 'Setup' to SimulationModels.
        /// </summary>
        public void ValidateReplaceableModelLinks()
        {
            // The cast exposes the sources as key/list pairs, where the key is the transfer type
            // of the link.
            foreach (KeyValuePair<string, List<DataContainerReference>> link in (ReadOnlyDictionary<string, List<DataContainerReference>>)this._sources)
            {
                foreach (DataContainerReference source in link.Value)
                {
                    String containerId = _context.Project.GetContainerType(source);

                    if (containerId == "Melmedex.Simulation.Core.Addin:SimulationSolution" ||
                        containerId == "Melmedex.Simulation.Core.Addin:SimulationResults")
                    {
                        // The system type of the target container is the same for every source,
                        // but it is looked up again for each solution or results source.
                        String systemId = _helper.GetSystemTypeName(this._container);
                        Boolean valid = false;

                        //cycle through input templates
                        foreach (KeyValuePair<string, List<ComponentInput>> item in Addin.SystemHandler.GetSystem(systemId).AdditionalInputs)
                        {
                            //cycle through input templates lists
                            foreach (ComponentInput input in item.Value)
                            {
                                // An input template matches when its transfer type equals the
                                // link's key. The first match ends the search for this source,
                                // even when it has no common sources.
                                if (input.TransferType.Equals(link.Key))
                                {
                                    // The model check runs only when the template lists common
                                    // sources. A matching template with none is accepted without
                                    // comparing models.
                                    if (input.CommonSources.Count > 0)
                                    {
                                        //cycle through common sources and compare Parent Component
                                        DataReference solvedModel = _helper.GetEntity(source, "MechanicalModel");
                                        DataReference existingModel = _helper.GetEntity(this._container, "MechanicalModel");

                                        String solvedModelHash = Addin.GetModelHash(_context, solvedModel);
                                        String existingModelHash = Addin.GetModelHash(_context, existingModel);

                                        //hashes do not match throw exception!
                                        if (String.Compare(solvedModelHash, existingModelHash, true) != 0)
                                        {
                                            throw new AddinUserException(Message.Format("Data transfer connections for type: {0} are not permitted unless the Model is shared between the source and target systems.", input.TransferType));
                                        }
                                    }

                                    valid = true;
                                }

                                if (valid)
                                    break;
                            }

                            if (valid)
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Since it is possible to create multiple links to our simulation module we must test for data transfer 
        /// connections of type 'Setup' because only one is permitted.
        /// </summary>
        public void ValidateMultipleLinks(string templateId)
        {
            //create list of target input types
            List<String> types = new List<String>(this._sources.Keys);

            //resolve target System 
            String systemTypeName = this._helper.GetSystemTypeName(this._container);

            // Only the input templates whose key equals templateId are checked. An unknown
            // templateId therefore passes without any error.
            foreach (KeyValuePair<string, List<ComponentInput>> item in Addin.SystemHandler.GetSystem(systemTypeName).AdditionalInputs)
            {
                //only validate if correct target template
                if (templateId == item.Key)
                {
                    //first we determine which target input types have multiple connections
                    foreach (ComponentInput input in item.Value)
                    {
                        // A MaxNumberOfInputs of -1 means unlimited and is never checked. Any
                        // other value is treated as allowing only a single connection, whatever
                        // number it holds.
                        if (input.MaxNumberOfInputs != -1)
                        {
                            List<DataContainerReference> sourceList = null;

                            //if wrong typename then return null.
                            this._sources.TryGetValue(input.TransferType, out sourceList);

                            // A missing transfer type leaves sourceList null. That counts as
                            // having no connections, not as an error.
                            if (sourceList != null && sourceList.Count > 1)
                            {
                                //THROW EXCEPTION
                                throw new AddinUserException(Message.Format("Only a single data transfer connection of type {0} is permitted.", input.TransferType));
                            }
                        }
                        else
                        {
                            //remove input types
                            types.Remove(input.TransferType);
                        }
                    }
                }
            }
        }

        #endregion

        internal void ValidateMultipleLinks(IQueryContext context, DataContainerReference Container)
        {
            // The template is read from the master component of the given container, not from this
            // helper's own container. The sources checked are still the ones held by this helper.
            DataReference obj = GetMasterComponentForContainerQuery.InvokeAndWait(context, Container);

            // get the template object
            DataReference template = DataModelHelper.GetProperty<DataReference>(context, obj, "Template"); ;

            // call the validation routine
            ValidateMultipleLinks(template.BaseName);
        }

        /// <summary>
        /// A somewhat convoluted GC that checks if an engineering data reference exists in both a model container's 
        /// engineering data sources and geometry engineering data sources.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="modelContainer"></param>
        /// <returns></returns>
        public static bool GetModelAndGeometryEngineeringDataSources(IFullContext context, DataContainerReference modelContainer, out List<DataContainerReference> modelEDSources, out List<DataContainerReference> geometryEDSources)
        {
            modelEDSources = new List<DataContainerReference>();
            geometryEDSources = new List<DataContainerReference>();
            // The out lists are created before any early return, so callers always get empty lists
            // rather than null. Only a live SimulationModel container is examined.
            if (modelContainer == null || !modelContainer.IsAlive || modelContainer.Type != "Melmedex.Simulation.Core.Addin:SimulationModel")
                return false;
            var modelSources = GetSourcesForContainerQuery.InvokeAndWait(context, modelContainer);
            // A model with no sources at all cannot share engineering data, so it returns false
            // with both lists empty.
            if (modelSources == null || modelSources.Count == 0)
                return false;
            var geomSources = new List<DataContainerReference>();
            List<DataContainerReference> sources;
            // Geometry and SolidSectionData links are both treated as geometry, and the
            // engineering data reached through either one counts.
            if (modelSources.TryGetValue("Geometry", out sources) && sources != null)
                geomSources.AddRange(sources);
            if (modelSources.TryGetValue("SolidSectionData", out sources) && sources != null)
                geomSources.AddRange(sources);

            foreach (var geomSource in geomSources)
            {
                geometryEDSources.AddRange(GetEDSources(context, geomSource));
            }

            // Only direct EngineeringData links on the model are collected here. Nothing is
            // searched recursively on the model side.
            if (modelSources.TryGetValue("EngineeringData", out sources) && sources != null)
                modelEDSources.AddRange(sources);

            // True only when at least one model engineering data source is also reached through
            // the geometry. For example, model sources {A, B} and geometry sources {B, C} give
            // true. Both out lists are filled before the return, so callers can still read them
            // when the result is false.
            return modelEDSources.Any(geometryEDSources.Contains);
        }

        /// <summary>
        /// Recursively looks in the provided containers sources for Engineering Data sources.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container">Target container</param>
        /// <returns></returns>
        public static IEnumerable<DataContainerReference> GetEDSources(IFullContext context, DataContainerReference container)
        {
            var list = new List<DataContainerReference>();
            var sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);

            // No source dictionary gives an empty result, not null, so callers can always AddRange
            // the return value.
            if (sources == null)
                return list;

            // The set merges the three engineering data transfer types, so a container linked
            // under more than one of them is visited only once at this level. Duplicates can still
            // come back through different recursive branches.
            var set = new Melmedex.Utilities.Collections.Set<DataContainerReference>();
            List<DataContainerReference> edSources;
            if (sources.TryGetValue("EngineeringData", out edSources) && edSources != null)
                set.AddMany(edSources);
            if (sources.TryGetValue("CompositeEngineeringData", out edSources) && edSources != null)
                set.AddMany(edSources);
            if (sources.TryGetValue("SimulationEngineeringData", out edSources) && edSources != null)
                set.AddMany(edSources);

            foreach (var reference in set)
            {
                // Comparing to a typed null makes the check use the reference type's equality, so
                // a null entry in the set is skipped and never used in a recursive call.
                if (reference != (DataContainerReference)null)
                {
                    // A container listed as its own engineering data source would otherwise
                    // recurse into itself forever. Instead the search goes one level up through
                    // its Geometry sources.
                    if (reference == container)
                    {
                        // protect us against a passing in a Geometry container which self-references to its own eng data
                        List<DataContainerReference> geomSources;
                        if (sources.TryGetValue("Geometry", out geomSources) && geomSources != null)
                        {
                            foreach (var geomSource in geomSources)
                            {
                                list.AddRange(GetEDSources(context, geomSource));
                            }
                        }
                    }
                    else if (reference.Type == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                    {
                        list.Add(reference);
                    }
                    else
                    {
                        list.AddRange(GetEDSources(context, reference));
                    }
                }
            }
            return list;
        }
    }
}
