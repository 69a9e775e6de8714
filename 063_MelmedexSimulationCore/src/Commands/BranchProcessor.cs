/*
 * Keeps a running Mechanical session in step with the project's simulation systems for one model
 * container. SynchronizeBranches is the entry point. It decides whether to create or remove
 * external enhanced model data, makes sure each setup, solution and results container has data
 * objects, and creates a Mechanical branch (environment) for each setup that lacks one. It then
 * records solution and results ids and finally hands each setup container to ProcessDataSources.
 * ProcessDataSources links and unlinks environments and attaches design assessment files or
 * external load data. Throughout, an id of -1 means "not yet created in Mechanical", and
 * _connectionObject must be set before any method that talks to Mechanical runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Core.Units;
using Melviren.Simulation.RemoteItf;

using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Commands.Standard;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core.Commands
{
    using Queries = Melmedex.ProjectSchematic.Queries;
    /// <summary>
    /// Synchronizes a Simulation system with Mechanical branches
    /// </summary>
    internal class BranchProcessor
    {
        #region fields
        /// <summary>
        /// Used both as a query context (by casting to IQueryContext) for reads and as the full
        /// context for property writes and container lookups.
        /// </summary>
        private IFullContext _context;
        /// <summary>
        /// Set by SynchronizeBranches or by the public ProcessDataSources overload; every later
        /// call into Mechanical goes through it, so those entry points must run first.
        /// </summary>
        private SimulationConnection _connectionObject;
        /// <summary>
        /// Built once in the constructor from the same context and shared by all methods for
        /// container and entity lookups.
        /// </summary>
        private DataSourceHelper _helper;
        /// <summary>
        /// Null unless the public ProcessDataSources overload supplied it; once set, the private
        /// ProcessDataSources uses this dictionary for every container instead of querying sources
        /// per container.
        /// </summary>
        private SourceContainerDictionary _sources;
        #endregion

        #region constructor
        /// <summary>
        /// Only stores the context and builds the helper; no connection is made here, so
        /// SynchronizeBranches or the resume overload must be called before anything reaches
        /// Mechanical.
        /// </summary>
        public BranchProcessor(IFullContext context)
        {
            _context = context;
            _helper = new DataSourceHelper(context);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Decides whether the enhanced model setting should be touched at all. It returns true as
        /// soon as one component's system has a "Section Data" component or can provide enhanced
        /// data. If none can, it returns false when any visited system already can use enhanced
        /// data, and true otherwise. Example: two components, neither with Section Data, the second
        /// system already using enhanced data, gives false, so the caller leaves the existing model
        /// alone.
        /// </summary>
        static bool SynchronizeEnhancedModelData(DataContainerReference modelContainer)
        {
            Collection<DataReference> systems = new Collection<DataReference>();

            // Get components of model container
            ReadOnlyCollection<DataReference> components = Queries.GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, modelContainer, false);

            // For components in the model container
            foreach (DataReference component in components)
            {
                // Each system is remembered for the second pass, but only systems visited before
                // an early true return are collected.
                DataReference componentSystem = Queries.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, component);
                systems.Add(componentSystem);
                DataReference component2 = null;
                try
                {
                    component2 = Queries.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, componentSystem, "Section Data");
                }
                catch (Exception)
                {
                    // If it fails, systems does not have Section Data
                    component2 = null;
                }
                // An exception from either check is swallowed so that one failing system does not
                // stop the scan of the rest.
                try
                {
                    // If the component has Section Data return true
                    if (component2 != null || EntityEventHandler.SystemCanProvideEnhancedModelData(componentSystem))
                    {
                        return true;
                    }
                }
                catch (Exception)
                { }
            }

            // Check if there is already an enhanced model before turning it off
            // We need this for faceted to faceted where the old model datasource becomes a new model
            foreach (DataReference sys in systems)
            {
                // Reached only when no component offered enhanced data; an existing enhanced model
                // is kept by reporting false.
                if (EntityEventHandler.CanUseEnhancedModelDataInSystem(sys))
                {
                    return false;
                }
            }
            // We got this far so there are no components with enhanced data
            return true;
        }

        /// <summary>
        /// Scans components until the first system that has a "Section Data" component, then
        /// reports whether that component's container has more than one source. Components after
        /// the first hit are not examined, and failing lookups are skipped.
        /// </summary>
        bool ContainerHasEnhancedData(DataContainerReference modelContainer)
        {
            // Get components of model container
            ReadOnlyCollection<DataReference> components = Queries.GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, modelContainer, false);

            // For components in the model container
            foreach (DataReference component in components)
            {
                DataReference componentSystem = Queries.GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, component);
                try
                {
                    DataReference component2 = Queries.GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, componentSystem, "Section Data");
                    if (component2 != null)
                    {
                        // This container has another container with "Section Data"
                        DataContainerReference container = Queries.GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, component2);
                        // Example: a Section Data container with two sources gives true (create
                        // enhanced data); one with a single source gives false.
                        SourceContainerDictionary conatainerDict = Queries.GetSourcesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container);
                        return conatainerDict.Count > 1;
                    }
                }
                catch (Exception)
                { }
            }
            // We made it through all the container's components and none has "Section Data"
            return false;
        }

        /// <summary>
        /// Decides whether enhanced model data should be removed. If a replace-with has occurred
        /// and exactly one system can use enhanced data, it returns true. Otherwise it needs
        /// exactly one distinct container holding Section Data. It follows that container's master
        /// component to its system, then to its "Model" component, then to the "DataSharedFrom"
        /// property, and reads the "Attributes" dictionary of that property's system. It returns
        /// true only when the downstream-system count stored there is 0.
        /// </summary>
        public bool ShouldRemoveEnhancedModelData(DataContainerReference modelContainer)
        {
            IQueryContext queryContext = CurrentContext.AsQueryContext;
            DataContainerReference container = null;
            // A set collapses duplicates, so several components whose Section Data lives in the
            // same container count as one container.
            Set<DataContainerReference> containers = new Set<DataContainerReference>();

            // Get components of model container
            ReadOnlyCollection<DataReference> components = Queries.GetComponentsForContainerQuery.InvokeAndWait(queryContext, modelContainer, false);

            // For components in the model container
            int count = 0;
            foreach (DataReference component in components)
            {
                DataReference componentSystem = Queries.GetSystemForComponentQuery.InvokeAndWait(queryContext, component);
                // HasReplaceWithOccurred is evaluated first, so the per-system check and the count
                // only happen after a replace-with.
                if (Addin.HasReplaceWithOccurred() && EntityEventHandler.CanUseEnhancedModelDataInSystem(componentSystem))
                {
                    count++;
                }
                try
                {
                    DataReference component2 = Queries.GetComponentQuery.InvokeAndWait(queryContext, componentSystem, "Section Data");
                    if (component2 != null)
                    {
                        // We found Section Data, get what container it is in
                        // There should never be more than one container per component with Section Data
                        container = Queries.GetContainerForComponentQuery.InvokeAndWait(queryContext, component2);
                        if (container != null)
                        {
                            // This could be a shareable/non-shareable pair
                            // We need to check both so ADD the container to the set
                            containers.Add(container);
                        }
                    }
                }
                catch (Exception)
                { }
            }
            
            // Check if there is already an enhanced model before turning it off
            // We need this for faceted to faceted where the old model datasource becomes a new model
            if (count == 1)
            {
                return true;
            }

            // No decision can be made from zero or several Section Data containers, so both cases
            // keep the data (return false).
            if (containers.Count == 0 || containers.Count > 1)
            {
                return false;
            }

            // We have only one container with Section Data so get the ROOT node
            container = containers.First();
            if (container == null)
            {
                return false;
            }
            // The master component of the Section Data container leads to the root system whose
            // Model data the others share from.
            DataReference modelComponent = Queries.GetMasterComponentForContainerQuery.InvokeAndWait(queryContext, container);
            DataReference modelSystem = Queries.GetSystemForComponentQuery.InvokeAndWait(queryContext, modelComponent);

            // Get the ROOT model Data Source
            DataReference modelData = Queries.GetComponentQuery.InvokeAndWait(queryContext, modelSystem, "Model");
            // "DataSharedFrom" is cast directly to DataReference; the chain assumes each query
            // returns a usable reference.
            DataReference modelProperty = (DataReference)GetEntityPropertyQuery.InvokeAndWait(queryContext, modelData, "DataSharedFrom");
            DataReference modelPropertySystem = Queries.GetSystemForComponentQuery.InvokeAndWait(queryContext, modelProperty);
            Dictionary<string, string> attributes = DataModelHelper.GetProperty<Dictionary<string, string>>(queryContext, modelPropertySystem, "Attributes");

            // The format produces the key "VOLATILE:NumDownStreamMechanicalSystems".
            string numSystemsKey = string.Format(
                "{0}NumDownStreamMechanicalSystems",
                "VOLATILE:" );

            // The && short-circuits, so int.Parse runs only when the key exists; a missing key
            // means false, and a non-numeric value makes int.Parse throw.
            return attributes.ContainsKey(numSystemsKey) && int.Parse(attributes[numSystemsKey]) == 0;
        }

        /// <summary>
        /// Synchronize the SimuationData with Mechanical
        /// </summary>
        /// <param name="Container">The container</param>
        internal void SynchronizeBranches(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // The model container, its MechanicalModel entity and its SimulationConnection entity
            // are found from the given container before anything else, since every later step is
            // scoped to this model.
            DataContainerReference modelContainer = _helper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
            DataReference modelEntity = _helper.GetEntity(modelContainer, "MechanicalModel");
            DataReference connectionRef = _helper.GetEntity(modelContainer, "SimulationConnection");        

            // Branches can only be created in a live session, so a missing or stopped connection
            // ends the call with an exception before any project data changes.
            _connectionObject = Addin.GetSimulationConnectionObject((IQueryContext)_context, connectionRef);
            if (_connectionObject == null || !_connectionObject.IsRunning())
            {
                throw new InvalidOperationException(
                    Message.Format("SynchronizeBranches cannot be called unless Mechanical is running."));
            }
            // ModelId -1 means no geometry has been attached, and branches need a model id.
            int modelId = DataModelHelper.GetProperty<int>((IQueryContext)_context, modelEntity, "ModelId");
            if (modelId == -1)
            {
                throw new InvalidOperationException(
                    Message.Format("Geometry must be attached before branches can be created."));
            }

            // Enhanced data is created only when SynchronizeEnhancedModelData allows a change, the
            // container has Section Data with more than one source, and
            // ShouldRemoveEnhancedModelData is false. Otherwise it is removed. Example: if
            // ContainerHasEnhancedData is false, && short-circuits and removal happens without
            // calling ShouldRemoveEnhancedModelData.
            bool shouldCreateEnhancedData;
            if (SynchronizeEnhancedModelData(modelContainer))
            {
                shouldCreateEnhancedData = ContainerHasEnhancedData(modelContainer);
                // Create or remove enhanced model data
                if (shouldCreateEnhancedData && !ShouldRemoveEnhancedModelData(modelContainer))
                {
                    _connectionObject.MechanicalApplicationApi.CreateExternalEnhancedModel(0);
                }
                else
                {
                    _connectionObject.MechanicalApplicationApi.RemoveExternalEnhancedModel(0);
                }
            }

            // Setups collected here are processed only after every branch exists, because
            // ProcessDataSources reads environment ids of linked sources.
            List<DataContainerReference> modelSystemContainers = new List<DataContainerReference>();
            // Get all of the results containers - if there are branches without results containers (not sure how this could happen), this won't find them
            IEnumerable<DataContainerReference> setupResultsContainers = _context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationResults");
            // Get all of the setup containers
            IEnumerable<DataContainerReference> allSetupContainers = _context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSetup");
            // This copy starts with every setup in the project. Setups reached through a results
            // container are removed from it, leaving setups with no results container for the
            // second loop.
            List<DataContainerReference> setupsWithoutBranches = new List<DataContainerReference>(allSetupContainers);
            foreach (DataContainerReference resultsContainr in setupResultsContainers)
            {
                // Results containers whose model source is a different model container are
                // ignored.
                if (modelContainer != _helper.GetSourceContainer(resultsContainr, "Melmedex.Simulation.Core.Addin:SimulationModel", false))
                {
                    continue;
                }
                DataReference setupRef = null;
                DataReference solutionRef = null;
                DataReference resultsRef = null;

                DataContainerReference setupContainr = _helper.GetSourceContainer(resultsContainr, "Melmedex.Simulation.Core.Addin:SimulationSetup", false);
                string setupType = _helper.GetSimulationSetupEntityType(setupContainr);
                // TryFirst gives null when the container holds no entity of that type, which
                // triggers the creation branches below.
                setupRef = ListOperations.TryFirst(((IQueryContext)_context).GetDataReferencesByType(setupContainr, setupType));

                DataContainerReference solutionContainr = _helper.GetSourceContainer(resultsContainr, "Melmedex.Simulation.Core.Addin:SimulationSolution", false);
                string solutionType = _helper.GetSimulationSolutionEntityType(solutionContainr);
                solutionRef = ListOperations.TryFirst(((IQueryContext)_context).GetDataReferencesByType(solutionContainr, solutionType));

                string resultsType = _helper.GetSimulationResultsEntityType(resultsContainr);
                resultsRef = ListOperations.TryFirst(((IQueryContext)_context).GetDataReferencesByType(resultsContainr, resultsType));

                int envId = -1;

                // A setup without data objects has its objects created here. First Mechanical is
                // checked for a running solve or pending results, and any failure is rethrown as a
                // user-readable message naming the system.
                if (setupRef == null)
                {
                    //fixes DCS 35044: Converts have happened without data in mechanical.                    
                    try
                    {
                        VerifyMechaicalDoesNotHavePendingResults();
                    }
                    catch (Exception)
                    {
                        string sysID = ProjectHierarchyHelpers.GetSystemIDForContainer(CurrentContext.AsCommandContext, resultsContainr);
                        throw new UserReadableFailureException(Message.Format("The system {0} has been created while Mechanical is still in the process of solving. The system must be deleted before Mechanical can be reopened to finish its solve, after which the new system can be added.", sysID));
                    }

                    // The type and entity are read again after creation, since the earlier lookups
                    // were made before the objects existed.
                    CreateSetupContainer.CreateDataObjects(_context, setupContainr);
                    setupType = _helper.GetSimulationSetupEntityType(setupContainr);
                    setupRef = ListOperations.TryFirst(((IQueryContext)_context).GetDataReferencesByType(setupContainr, setupType));
                }
                // Solution and results objects are created independently of the setup, so any
                // combination of missing objects is repaired.
                if (solutionRef == null)
                {
                    CreateSolutionContainer.CreateDataObjects(_context, solutionContainr);

                    // Get the DataObject from the created container
                    solutionType = _helper.GetSimulationSolutionEntityType(solutionContainr);
                    solutionRef = ListOperations.TryFirst(((IQueryContext)_context).GetDataReferencesByType(solutionContainr, solutionType));
                }
                if (resultsRef == null)
                {
                    CreateResultsContainer.CreateDataObjects(_context, resultsContainr);

                    // Get the DataObject from the created container
                    resultsType = _helper.GetSimulationResultsEntityType(resultsContainr);
                    resultsRef = ListOperations.TryFirst(((IQueryContext)_context).GetDataReferencesByType(resultsContainr, resultsType));
                }

                // Replaced setups get no branch or ids and are not added for source processing;
                // they are only taken off the leftover list.
                bool hasBeenReplaced = DataModelHelper.GetProperty<bool>((IQueryContext)_context, setupRef, "HasBeenReplaced");
                if (!hasBeenReplaced)
                {
                    envId = DataModelHelper.GetProperty<int>((IQueryContext)_context, setupRef, "EnvironmentId");

                    // Branch creation and id assignment run inside the using block, so the cache
                    // helper is disposed right after them, even when one of them throws.
                    using (SimulationEventHandlers.CacheCellStateEventsHelper cache = new SimulationEventHandlers.CacheCellStateEventsHelper(_context, modelEntity))
                    {
                        // CreateBranch stores the new environment id on the setup, so a second
                        // synchronization finds it and skips creation.
                        if (envId == -1)
                        {
                            //Create a branch
                            TemplatePropertyRetriever setupRetriever = new TemplatePropertyRetriever(_context, setupContainr);
                            envId = CreateBranch(_context, _connectionObject, modelId, setupRef, setupRetriever);
                        }
                        //Create data 
                        SetSolutionID(_context, _connectionObject, solutionRef, envId);
                        SetResultsID(_context, _connectionObject, resultsRef, envId);
                    }
                    modelSystemContainers.Add(setupContainr);
                    setupsWithoutBranches.Remove(setupContainr);

                    // SetupOnly is pushed to Mechanical on every synchronization, so the
                    // input-file flag always follows the current setup property.
                    bool setupOnly = DataModelHelper.GetProperty<bool>((IQueryContext)_context, setupRef, "SetupOnly");
                    _connectionObject.MechanicalApplicationApi.SetGenerateInputFile(envId, setupOnly);

                    // This flag is one-shot: it is cleared before the solution is invalidated, so
                    // the invalidation happens only on the first synchronization after it was set.
                    bool shouldPerformInvalidation = DataModelHelper.GetProperty<bool>((IQueryContext)_context,
                        solutionRef, "ShouldInvalidateSolutionOnNextMechanicalStart");

                    if (shouldPerformInvalidation)
                    {
                        DataModelHelper.SetProperty<bool>(_context,
                            solutionRef, "ShouldInvalidateSolutionOnNextMechanicalStart", false);

                        // The stored ResultId of the solution identifies which Mechanical solution
                        // to invalidate.
                        int resultId = DataModelHelper.GetProperty<int>((IQueryContext)_context, solutionRef, "ResultId");
                        _connectionObject.MechanicalApplicationApi.InvalidateSolution(resultId);
                    }
                }
                else
                {
                    //remove things we're about process below because they're already in 
                    setupsWithoutBranches.Remove(setupContainr);
                }
            }
            // Handles setups that had no results container in the project. A setup whose results
            // container belonged to another model also stays in the list, but the model check
            // below skips it.
            foreach (DataContainerReference setup in setupsWithoutBranches)
            {
                if (modelContainer != _helper.GetSourceContainer(setup, "Melmedex.Simulation.Core.Addin:SimulationModel", false))
                {
                    continue;
                }
                DataReference ds = null;
                string dsType = _helper.GetSimulationSetupEntityType(setup);
                ds = ListOperations.TryFirst(((IQueryContext)_context).GetDataReferencesByType(setup, dsType));
                int envId = -1;
                // Unlike the first loop, the pending-results check here is not wrapped, so its
                // exception reaches the caller unchanged. The retriever is built from the
                // container before its data objects are created.
                if (ds == null)
                {
                    VerifyMechaicalDoesNotHavePendingResults();

                    TemplatePropertyRetriever retriever = new TemplatePropertyRetriever(_context, setup);
                    CreateSetupContainer.CreateDataObjects(_context, setup);

                    // Get the DataObject from the created container
                    dsType = _helper.GetSimulationSetupEntityType(setup);
                    ds = ListOperations.TryFirst(((IQueryContext)_context).GetDataReferencesByType(setup, dsType));
                    using (new SimulationEventHandlers.CacheCellStateEventsHelper(_context, modelEntity))
                    {
                        envId = CreateBranch(_context, _connectionObject, modelId, ds, retriever);
                    }
                }
                else
                {
                    // An existing setup reuses its stored environment id rather than creating a
                    // branch.
                    envId = DataModelHelper.GetProperty<int>((IQueryContext)_context, ds, "EnvironmentId");
                }

                // The SetupOnly flag must be set here (not in the settings container, as a forwarded event).
                // By doing it here, the SetupOnly flag is always set before the solution begins, and there are no accidental dependencies
                bool setupOnly = DataModelHelper.GetProperty<bool>((IQueryContext)_context, ds, "SetupOnly");
                _connectionObject.MechanicalApplicationApi.SetGenerateInputFile(envId, setupOnly);

                // Added so its sources are processed after all branches exist.
                modelSystemContainers.Add(setup);
            }

            //these functions get the mechanical environment id, so they have to be performed after all branches are created
            foreach (DataContainerReference ds in modelSystemContainers)
            {
                // Each collected setup container gets link and external data processing.
                ProcessDataSources(ds);
            }
        }

        /// <summary>
        /// Processes the data sources for the given container
        /// </summary>
        internal void ProcessDataSources(DataContainerReference Container,
            SimulationConnection connectionObject, SourceContainerDictionary SourceContainers)
        {
            //Called from resume
            _connectionObject = connectionObject;
            // Stored in the field, so this dictionary replaces the per-container source query in
            // this and later calls on the same instance.
            _sources = SourceContainers;

            // Delegates to the private overload once the connection and sources are set.
            ProcessDataSources(Container);
        }


        /// <summary>
        /// Processes the data sources for the given container
        /// </summary>
        /// <param name="setupContainer">Container</param>
        private void ProcessDataSources(DataContainerReference setupContainer)
        {
            // Sources come from _sources when the resume overload set them; otherwise they are
            // queried for this setup container.
            SourceContainerDictionary sources = null;
            if( _sources == null)
            {
                sources = Queries.GetSourcesForContainerQuery.InvokeAndWait(
                    (IQueryContext)_context, setupContainer);
            }
            else
            {
                sources = _sources;
            }

            ContainerSourceHelper sourceHelper = new ContainerSourceHelper((IProtectedContext)_context, setupContainer,
                sources, _helper);

            // The system type picks the file step. A Customizable DesignAssessment system gets its
            // assessment file set; every other type imports external loads. A container without a
            // type object throws.
            DataObjectContainer container = (DataObjectContainer)_context.Project.GetContainerObject(setupContainer, SimulationStringConstants.szMagicKey);
            SystemTypeObject dataObject = Addin.GetDataObject<SystemTypeObject>(container);
            if (dataObject != null)
            {
                if (dataObject.PhysicsType == "Customizable" &&
                    dataObject.AnalysisType == "DesignAssessment")
                {
                    SetDesignAssessmentFile(setupContainer, sourceHelper);
                }
                else
                {
                    ImportExternalLoads(setupContainer, sourceHelper);
                }
            }
            else
            {
                throw new InvalidOperationException(
                    Message.Format("Could not determine the system type.\nSome data may not be loaded."));
            }

            // With internal sources, links are created or refreshed. Without them, every link from
            // another environment into this setup's environment is removed. Nothing happens when
            // the setup entity is missing or its environment id is -1.
            if (sourceHelper.HasInternalSources())
            {
                ProcessInternalSources(setupContainer, sourceHelper);
            }
            else
            {
                DataReference entity = sourceHelper.GetEntity(_helper.GetSimulationSetupEntityType(setupContainer));
                if (entity == null)
                {
                    return;
                }
                int environmentId = DataModelHelper.GetProperty<int>(
                    (IQueryContext)_context, entity, "EnvironmentId");
                if (environmentId == -1)
                {
                    return;
                }

                // A null list from Mechanical means there are no linked environments to remove.
                List<int> environments = _connectionObject.MechanicalApplicationApi.GetLinkedEnvironmentIds();
                if (environments != null)
                {
                    bool linkExists;
                    foreach (int id in environments)
                    {
                        // The setup's own environment is skipped, since only links from other
                        // environments into it are removed.
                        if (id != environmentId)
                        {
                            linkExists = _connectionObject.MechanicalApplicationApi.LinkExists(id, environmentId);
                            if (linkExists)
                            {
                                _connectionObject.MechanicalApplicationApi.UnlinkEnvironments(id, environmentId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes the internal data sources for the given container
        /// </summary>
        /// <param name="setupContainer">Container</param>
        /// <param name="helper">Container source helper</param>
        private void ProcessInternalSources(DataContainerReference setupContainer, ContainerSourceHelper helper)
        {
            // Callers only reach this after HasInternalSources, so an empty list is treated as an
            // error.
            List<DataContainerReference> sources = helper.GetInternalSourceList();
            if (sources.Count == 0)
            {
                throw new InvalidOperationException(
                    Message.Format("Attempt to process internal sources when there are no internal sources."));
            }

            //SimulationModel container
            DataContainerReference modelContainer = helper.GetSourceContainer("Melmedex.Simulation.Core.Addin:SimulationModel");

            // The setup entity is looked up without source resolution; a missing entity or an
            // environment id of -1 means there is no branch to link to, and the method returns
            // quietly.
            DataReference setupData = helper.GetEntityWithoutSources(_helper.GetSimulationSetupEntityType(setupContainer));
            if (setupData == null)
            {
                return;
            }
            int environmentId = DataModelHelper.GetProperty<int>((IQueryContext)_context,
                setupData, "EnvironmentId");
            if (environmentId == -1)
            {
                return;
            }

            // This retriever describes the target setup; the physics and analysis checks below
            // compare it with each source.
            TemplatePropertyRetriever setupRetriever = new TemplatePropertyRetriever(_context, setupData.Container);

            // First pass: for each source container, the source environment is linked into this
            // one, or an existing link is pointed at the current solution file.
            foreach (DataContainerReference container in sources)
            {
                DataReference sourceSetupData = _helper.GetEntity(container, _helper.GetSimulationSetupEntityType(container));
                DataReference sourceSoluitonData = _helper.GetEntity(container, _helper.GetSimulationSolutionEntityType(container));

                int sourceEnvironmentId = DataModelHelper.GetProperty<int>(
                    (IQueryContext)_context, sourceSetupData, "EnvironmentId");
                // A source with the same environment id as the target needs no link.
                if (sourceEnvironmentId != environmentId)
                {
                    TemplatePropertyRetriever sourceSetupRetriever = new TemplatePropertyRetriever(_context, container);

                    bool linkExists = _connectionObject.MechanicalApplicationApi.LinkExists(sourceEnvironmentId, environmentId);
                    if (!linkExists)
                    {
                        AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                            "Linking environments -- " + sourceEnvironmentId + " to " + environmentId);

                        // External field data is created before linking in these cases: the source
                        // is Thermal and the target is not, or the source is
                        // ThermalElectromagnetics, Electric, or Harmonic Structural. Example: a
                        // Thermal source feeding a Structural Static target creates the data and
                        // then links; a Structural Static source only links.
                        if ((sourceSetupRetriever.PhysicsType == "Thermal" &&
                            setupRetriever.PhysicsType != "Thermal") ||
                            (sourceSetupRetriever.PhysicsType == "ThermalElectromagnetics" ||
                            sourceSetupRetriever.PhysicsType == "Electric" ||
                            (sourceSetupRetriever.AnalysisType == "Harmonic" &&
                            sourceSetupRetriever.PhysicsType == "Structural")))
                        {
                            // All three conditions must hold, so a Customizable, DesignAssessment
                            // or TopologyOptimization target skips field data creation and is only
                            // linked.
                            if (setupRetriever.PhysicsType != "Customizable"
                                && setupRetriever.AnalysisType != "DesignAssessment"
                                && setupRetriever.AnalysisType != "TopologyOptimization")
                            {
                                // The source solution container's name is passed as the external
                                // data identifier; the existing-link branch compares against this
                                // name later.
                                _connectionObject.MechanicalApplicationApi.CreateExternalFieldData(
                                    sourceSetupRetriever.PhysicsType, sourceSetupRetriever.AnalysisType,
                                    sourceSetupRetriever.SolverType, sourceSoluitonData.Container.Name, string.Empty, environmentId, "");

                                // set the id so the file will be shared on save
                                ModelSourceHelper.UpdateDataSourcesIdSet(_context, modelContainer, -1);

                                // Setting the data sources id to -1 and then linking follows the
                                // field data creation, so the link uses the data just created.
                                _connectionObject.MechanicalApplicationApi.LinkEnvironments(sourceEnvironmentId, environmentId);
                            }
                            else
                            {
                                _connectionObject.MechanicalApplicationApi.LinkEnvironments(sourceEnvironmentId, environmentId);
                            }
                        }
                        else
                        {
                            _connectionObject.MechanicalApplicationApi.LinkEnvironments(sourceEnvironmentId, environmentId);
                        }
                    }
                    else
                    {
                        // When the link already exists, the identifier stored in Mechanical is
                        // compared with the current solution container name. If they differ, the
                        // external data is moved to the new file; an id of -1 means no matching
                        // data, and nothing changes.
                        string oldIdentifier =
                            _connectionObject.MechanicalApplicationApi.GetExternalFieldDataIdentifier(sourceEnvironmentId, environmentId);
                        if (oldIdentifier != sourceSoluitonData.Container.Name)
                        {
                            // change link to new file
                            int extDataId = _connectionObject.MechanicalApplicationApi.GetExternalFieldDataId(environmentId, oldIdentifier);
                            if (extDataId != -1)
                            {
                                _connectionObject.MechanicalApplicationApi.ChangeExternalFieldDataFile(extDataId,
                                string.Empty, sourceSoluitonData.Container.Name);
                            }
                        }
                    }
                }
            }


            // Second pass: links from environments that are not Solution or Results sources of
            // this setup are removed.
            List<int> existingLinks = new List<int>();
            List<int> linkedEnvironments = _connectionObject.MechanicalApplicationApi.GetLinkedEnvironmentIds();
            // No linked environments means there is nothing to unlink.
            if (linkedEnvironments == null || linkedEnvironments.Count == 0)
            {
                return;
            }

            // Only Solution and Results sources count as wanted links. Example: if Mechanical
            // reports environments 3 and 5 as linked and only 3 comes from such a source, the link
            // 5→target is removed if it exists.
            foreach (DataContainerReference container in sources)
            {
                string containerType = _context.Project.GetContainerType(container);
                if (containerType == "Melmedex.Simulation.Core.Addin:SimulationSolution" ||
                    containerType == "Melmedex.Simulation.Core.Addin:SimulationResults")
                {
                    DataReference linkedSetupData = _helper.GetEntity(container, _helper.GetSimulationSetupEntityType(container));
                    int sourceEnvironmentId = DataModelHelper.GetProperty<int>(
                        (IQueryContext)_context, linkedSetupData, "EnvironmentId");
                    existingLinks.Add(sourceEnvironmentId);
                }
            }
            //Unlink any existing environments
            foreach (int id in linkedEnvironments)
            {
                if (!existingLinks.Contains(id))
                {
                    if (environmentId != -1)
                    {
                        if (_connectionObject.MechanicalApplicationApi.LinkExists(id, environmentId))
                        {
                            _connectionObject.MechanicalApplicationApi.UnlinkEnvironments(id, environmentId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the design assessment file
        /// </summary>
        /// <param name="Container">Container containing file data</param>
        /// <param name="helper">Container source helper</param>
        private void SetDesignAssessmentFile(DataContainerReference Container, ContainerSourceHelper helper)
        {
            // the INI file will be relative to the system container
            DataReference setupData = helper.GetEntity(_helper.GetSimulationSetupEntityType(Container));
            // The assessment file is set only when the setup entity exists, has a branch (id not
            // -1), references a file and that file has a non-empty Location. Each missing piece
            // just returns without error.
            if (setupData == null)
            {
                return;
            }

            int environmentId = DataModelHelper.GetProperty<int>(
                   (IQueryContext)_context, setupData, "EnvironmentId");
            if (environmentId != -1)
            {
                DataReference iniFileRef = DataModelHelper.GetProperty<DataReference>(
                    (IQueryContext)_context, setupData, "DesignAssessmentFileRef");
                if (iniFileRef == null)
                {
                    return;
                }

                // Get the path of the file, relative to the system container
                string filePath = DataModelHelper.GetProperty<string>(
                    (IQueryContext)_context, iniFileRef, "Location");
                if (filePath == null || filePath == "")
                {
                    return;
                }

                // The running check comes after the data checks, so a setup with nothing to send
                // does not require Mechanical.
                if (_connectionObject == null || !_connectionObject.IsRunning())
                {
                    throw new InvalidOperationException(
                        Message.Format("Attempt to process Design Assessment File without Mechanical running."));
                }
                // The relative Location path is passed as is, with the environment id of this
                // setup.
                _connectionObject.MechanicalApplicationApi.SetDesignAssessmentFile(environmentId, filePath);
            }
            return;
        }

        /// <summary>
        /// Creates external field data in Mechanical for the external loads that have not been imported yet
        /// </summary>
        /// <param name="Container">Container containing the external load data</param>
        /// <param name="helper">Container source helper</param>
        private void ImportExternalLoads(DataContainerReference Container, ContainerSourceHelper helper)
        {
            // Unlike the design assessment path, a missing branch (id -1) or a stopped Mechanical
            // here throws rather than returning.
            DataReference setupData = helper.GetEntity(_helper.GetSimulationSetupEntityType(Container));
            if (setupData == null)
            {
                return;
            }
            int environmentId = DataModelHelper.GetProperty<int>(
                    (IQueryContext)_context, setupData, "EnvironmentId");
            if (environmentId == -1)
            {
                throw new InvalidOperationException(
                    Message.Format("Attempt to process ImportExternalLoads with environment that hasn't yet been created."));
            }
            if (_connectionObject == null || !_connectionObject.IsRunning())
            {
                throw new InvalidOperationException(
                    Message.Format("Attempt to process ImportExternalLoads without Mechanical running."));
            }

            // The system type object supplies the physics type passed with each imported load.
            DataObjectContainer container = (DataObjectContainer)_context.Project.GetContainerObject(Container, SimulationStringConstants.szMagicKey);
            SystemTypeObject type = Addin.GetDataObject<SystemTypeObject>(container);

            List<ExternalLoadData> loads = null;
            if (setupData != null)
            {
                loads = DataModelHelper.GetProperty<List<ExternalLoadData>>(
                   (IQueryContext)_context, setupData, "ListExternalLoads");
            }
            // A load with Id -1 has not been imported yet. It is created in Mechanical with its
            // file name as identifier and its full path, the returned id is written onto the load
            // object, and the id is recorded in the container's data sources id set. Loads with
            // other ids are left untouched.
            int id = 0;
            if (loads != null)
            {
                foreach (var load in loads)
                {
                    if (load.Id == -1)
                    {
                        id = _connectionObject.MechanicalApplicationApi.CreateExternalFieldData(
                            type.PhysicsType, string.Empty, string.Empty, Path.GetFileName(load.FilePath), string.Empty, environmentId, load.FilePath);
                        load.Id = id;
                        ModelSourceHelper.UpdateDataSourcesIdSet(_context, Container, id);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the setup's existing environment id when it is not -1, so calling it twice
        /// creates only one branch. Otherwise it creates the branch, stores the id on the setup,
        /// registers the setup cell, sets the project directory, and signals generated outputs for
        /// the system's model, setup, solution and results containers.
        /// </summary>
        private int CreateBranch(IFullContext context, SimulationConnection connectionObject,
            int modelId, DataReference setupRef, TemplatePropertyRetriever ret)
        {
            int envId = DataModelHelper.GetProperty<int>((IQueryContext)context, setupRef, "EnvironmentId");
            if (envId != -1)
            {
                return envId;
            }

            //DataObject ensures the physics exists
            DataReference physicsTypeObj = ListOperations.TryFirst(((IQueryContext)context).GetDataReferencesByType(
                    setupRef.Container, "PhysicsType"));

            // The presence of a PhysicsType object in the setup container selects a multiphysics
            // branch; without it a single-physics branch is made from the retriever's analysis,
            // physics and solver types.
            if (physicsTypeObj == null)
            {
                envId = connectionObject.MechanicalApplicationApi.CreateBranch(
                    ret.AnalysisType, ret.PhysicsType, ret.SolverType, modelId);
            }
            else
            {
                envId = MultiphysicsHelper.CreateMultiphysicsBranch(context, connectionObject,
                    ret.AnalysisType, ret.SolverType, modelId, physicsTypeObj);
            }

            // The id is stored before the cell is registered and outputs are signalled, so those
            // steps see the setup as having a branch.
            DataModelHelper.SetProperty<int>(context, setupRef, "EnvironmentId", envId);

            connectionObject.CellRegisterDSId(envId, WB2CellType.WB2SetupCellType, setupRef);

            DirectoryHelper.SetProjectDirectory(context, setupRef.Container, connectionObject);

            DataReference system = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, setupRef.Container);
            // The four calls below cover each internal container type; a type the system lacks is
            // skipped by the helper.
            CallSignalOutputsGeneratedOnInternalTypesIfContainerExists(context, system,
                "Melmedex.Simulation.Core.Addin:SimulationModel");
            CallSignalOutputsGeneratedOnInternalTypesIfContainerExists(context, system,
                "Melmedex.Simulation.Core.Addin:SimulationSetup");
            CallSignalOutputsGeneratedOnInternalTypesIfContainerExists(context, system,
                "Melmedex.Simulation.Core.Addin:SimulationSolution");
            CallSignalOutputsGeneratedOnInternalTypesIfContainerExists(context, system,
                "Melmedex.Simulation.Core.Addin:SimulationResults");
            return envId;
        }

        private void CallSignalOutputsGeneratedOnInternalTypesIfContainerExists(IFullContext context,
            DataReference system, string containerType)
        {
            // A null container means the system has no container of this type, so nothing is
            // signalled.
            DataContainerReference container = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType(containerType, context, system);
            if (container != null)
            {
                StateHelper.SignalOutputsGeneratedOnInternalTypes(context, container);
            }
        }

        /// <summary>
        /// A null solution reference does nothing. A ResultId of -1 is replaced by the id
        /// Mechanical reports for the environment, stored on the solution and registered for the
        /// solution cell.
        /// </summary>
        private void SetSolutionID(IFullContext context, SimulationConnection connectionObject, DataReference solutionRef, int envId)
        {
            if (solutionRef != null)
            {
                int id = DataModelHelper.GetProperty<int>((IQueryContext)context, solutionRef, "ResultId");
                if (id == -1)
                {
                    id = connectionObject.MechanicalApplicationApi.GetResultId(envId);
                    DataModelHelper.SetProperty<int>(context, solutionRef, "ResultId", id);

                    connectionObject.CellRegisterDSId(id, WB2CellType.WB2SolutionCellType, solutionRef);
                }
            }
        }

        /// <summary>
        /// Mirrors SetSolutionID but writes AnswerSetId on the results entity and registers the
        /// results cell; both query GetResultId with the same environment id.
        /// </summary>
        private void SetResultsID(IFullContext context, SimulationConnection connectionObject, DataReference resultsRef, int envId)
        {
            if (resultsRef != null)
            {
                int id = DataModelHelper.GetProperty<int>((IQueryContext)context, resultsRef, "AnswerSetId");
                if (id == -1)
                {
                    id = connectionObject.MechanicalApplicationApi.GetResultId(envId);
                    DataModelHelper.SetProperty<int>(context, resultsRef, "AnswerSetId", id);

                    connectionObject.CellRegisterDSId(id, WB2CellType.WB2ResultsCellType, resultsRef);
                }
            }
        }

        /// <summary>
        /// Every setup known to the connection that has a branch is checked in Mechanical for a
        /// running solve or pending results. Any exception raised propagates; SynchronizeBranches
        /// wraps it in the first loop but not in the second.
        /// </summary>
        private void VerifyMechaicalDoesNotHavePendingResults()
        {
            foreach (DataReference setupEntity in _connectionObject.GetSetupReferences(_context))
            {
                int environmentId = DataModelHelper.GetProperty<int>(
                   (IQueryContext)_context, setupEntity, "EnvironmentId");
                if (environmentId != -1)
                {
                    _connectionObject.MechanicalApplicationApi.ValidateMechanicalIsNotCurrentlySolvingAndDoesNotHavePendingResults(
                        environmentId, Message.Format("Unable to synchronize branches with Mechanical."));
                }
            }
        }
        #endregion
    }
}
