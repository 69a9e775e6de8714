/*
 * Reacts to project events for simulation systems in two ways: the constructor attaches two
 * framework event handlers, and Receive handles infrastructure events that pass the IsMatch name
 * filter. When design assessment settings entities are created, the default attribute file is
 * found and processed. For a Solve request, the solve handler name is written onto matching setup
 * entities and their schematic cells are updated. Acquired results or solution entities are
 * registered with the shared DataReferenceTableModel, and helper objects are created or removed in
 * downstream containers as links appear or go away. Detach must be called on the same instance
 * that attached the framework handlers.
 */
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Simulation.Core;
using static Melmedex.Simulation.Core.Addin;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.UI;
using Melmedex.UI.Views;
using System.Collections.Generic;

namespace Melmedex.Simulation.GUI
{
    /// <summary>
    /// Serves both as a framework event subscriber and as an IEventObserver whose IsMatch decides
    /// which events reach Receive.
    /// </summary>
    class CoreAddinEventHandler : IEventObserver, IEventFilter
    {
        /// <summary>
        /// Every instance constructed adds another pair of handlers to the FrameworkEvents
        /// singleton, so more than one instance would make each event run the handlers more than
        /// once.
        /// </summary>
        public CoreAddinEventHandler()
        {
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            // The handlers stay attached until the add-in's Unload calls Detach.
            frameworkEvents.ContainerDeleted += frameworkEvents_ContainerDeleted;
            frameworkEvents.EntitiesCreated += frameworkEvents_EntitiesCreated;
        }

        /// <summary>
        /// Removes the method groups bound to this instance, so it only undoes the subscriptions
        /// made by this same object's constructor.
        /// </summary>
        internal void Detach()
        {
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.ContainerDeleted -= frameworkEvents_ContainerDeleted;
            frameworkEvents.EntitiesCreated -= frameworkEvents_EntitiesCreated;
        }

        /// <summary>
        /// Acts only when the new entities live in a simulation setup container whose system type
        /// is the Melmedex solver with customizable physics and design assessment analysis. For
        /// each created design assessment setup settings entity it processes the file of the
        /// default menu entry.
        /// </summary>
        private void frameworkEvents_EntitiesCreated(object sender, FrameworkEventArgs e)
        {
            IFullContext context = e.EventInformation.GetData(EventInformationStringConstants.szCommandContext) as IFullContext;
            DataContainerReference containerReference = e.EventInformation.GetData(EventInformationStringConstants.szContainer) as DataContainerReference;
            if (context.Project.GetContainerType(containerReference) == SimulationStringConstants.szSimulationSetupContainerType)
            {
                // The container object is fetched with the simulation magic key and cast directly,
                // so a container object of another type would throw an InvalidCastException here.
                DataObjectContainer dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(containerReference, SimulationStringConstants.szMagicKey);
                // GetDataObject can give null, which the next condition checks before any
                // SystemTypeObject member is read.
                SystemTypeObject systemType = Core.Addin.GetDataObject<SystemTypeObject>(dataObjectContainer);
                if ((systemType != null) && (systemType.SolverType == SimulationStringConstants.szSolverTypeMelmedex &&
                                                systemType.PhysicsType == SimulationStringConstants.szPhysicsTypeCustomizable &&
                                                systemType.AnalysisType == SimulationStringConstants.szAnalysisTypeDesignAssessment))
                {
                    DataReferenceSet sets = e.EventInformation.GetData(EventInformationStringConstants.szEntities) as DataReferenceSet;
                    foreach (DataReference dataReference in sets)
                    {
                        if (dataReference.Type.Equals(SimulationStringConstants.szDesignAssessmentSetupSettingsType))
                        {
                            SetupDesignAssessmentHelper setupDesignAssessmentHelper = new SetupDesignAssessmentHelper();
                            // fileToUse starts as the default attribute directory and is either
                            // extended or replaced by the chosen entry's file below.
                            string fileToUse = setupDesignAssessmentHelper.GetDefaultAttribFileDirectory();

                            foreach (DesignAssessmentContextMenuData.MenuEntry entry in Addin.DesignAssessmentContextMenuData.menuItems)
                            {
                                if (entry.bDefaultItem)
                                {
                                    // A bare file name has no directory part, so it is appended to
                                    // the default directory by plain string concatenation with no
                                    // separator added. For example, entry.File "a.xml" becomes the
                                    // default directory string followed directly by "a.xml", while
                                    // a path such as "D:\x\a.xml" replaces the directory entirely.
                                    if (System.IO.Path.GetDirectoryName(entry.File) == string.Empty)
                                    {
                                        fileToUse += entry.File;
                                    }
                                    else
                                    {
                                        fileToUse = entry.File;
                                    }
                                    setupDesignAssessmentHelper.ProcessSelectedFile(context, containerReference, fileToUse);
                                    // Only the first default entry in menu order is processed;
                                    // without any default entry nothing is processed for this
                                    // entity.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the deleted container from the Addin id cache. The container comes from the
        /// event data by an "as" cast, so data of another type reaches the cache call as null.
        /// </summary>
        private void frameworkEvents_ContainerDeleted(object sender, FrameworkEventArgs e)
        {
            ProtectedContainerAccessor containerAccessor = e.EventInformation.GetData(EventInformationStringConstants.szContainer) as ProtectedContainerAccessor;
            Addin.RemoveContainerFromIdCache(containerAccessor);
        }

        /// <summary>
        /// The Solve and ForceTableModelUpdate checks are independent ifs. The three Infrastructure
        /// topics form one if/else-if chain that tests Topic, Name and Source together, so an event
        /// with a matching Name but a different Topic or Source is ignored here even though IsMatch
        /// let it through.
        /// </summary>
        public void Receive(IEvent eventInfo)
        {
            if (eventInfo.Name.Equals("Solve"))
            {
                IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
                string solveHandlerName = eventInfo.GetData("SolveHandlerName") as string;
                List<int> environmentIds = eventInfo.GetData("EnvironmentIds") as List<int>;
                // Each environment id triggers a full scan of the results containers in
                // SolveEnvironment. Ids [3, 5] give two scans, each updating only the cells whose
                // setup entity carries that id.
                foreach (int idEnvironment in environmentIds)
                {
                    SolveEnvironment(context, idEnvironment, solveHandlerName);
                }
            }

            if (eventInfo.Name.Equals("ForceTableModelUpdate"))
            {
                ForceTableModelUpdate();
            }

            if (eventInfo.Topic == "AfterAcquire" && eventInfo.Name == "AfterAcquire" &&
                eventInfo.Source == "Infrastructure")
            {
                // The table model and refresh handler touched below belong to the interactive UI,
                // so batch runs stop here.
                if (!UIManager.IsRunningInteractively)
                {
                    return;
                }
                // The pattern match binds only when the "Container" data really is a
                // DataContainerReference.
                if (eventInfo.GetData("Container") is DataContainerReference cRefAcquire)
                {
                    if (cRefAcquire != null && (cRefAcquire.Type == StringConstants.szSimulationResultsContainerType ||
                                                cRefAcquire.Type == StringConstants.szSimulationSolutionContainerType))
                    {
                        // The query reads "Container" and fills the Output slot under
                        // "PropertiesEntities"; Get afterwards gives the resulting set, which can
                        // be null.
                        var properties = new CommandManager.ArgDictionary {{"Container", cRefAcquire}};
                        var propertiesEntities = new Output<DataReferenceSet>();
                        properties.Add("PropertiesEntities", propertiesEntities);
                        CurrentContext.AsQueryContext.InvokeWithValidArgs(StringConstants.szGetSystemTypeQueryId, properties);
                        DataReferenceSet propEntities = propertiesEntities.Get();
                        if (propEntities != null)
                        {
                            foreach (DataReference entity in propEntities)
                            {
                                // The HasProperties check means each entity is added to the table
                                // model and the refresh handler's AdditionalDataReferences at most
                                // once, even if the same container is acquired again.
                                if (!DataReferenceTableModel.Instance.HasProperties(entity))
                                {
                                    RefreshIssueEventHandler.GetInstance().AdditionalDataReferences.Add(entity);
                                    DataReferenceTableModel.Instance.AddProperties(entity);
                                }
                            }
                        }
                    }
                }
            }
            else if (eventInfo.Topic == "DownstreamContainerAdded" && eventInfo.Name == "DownstreamContainerAdded" &&
                     eventInfo.Source == "Infrastructure")
            {
                // A link from a source container to a new downstream container is handled by
                // classifying the source system into three flags and letting the helper create the
                // matching objects in the downstream container.
                DataContainerReference sourceContainerReference = eventInfo.GetData("Container") as DataContainerReference;
                DataContainerReference downstreamContainerReference = eventInfo.GetData("DownstreamContainer") as DataContainerReference;
  
                SystemTypeObject systemTypeObject = Core.Addin.GetSystemType(CurrentContext.AsQueryContext, sourceContainerReference);

                string analysisType = systemTypeObject.AnalysisType;
                string physicsType = systemTypeObject.PhysicsType;
                string solverType = systemTypeObject.SolverType;

                // Deformation covers static and transient structural on Melmedex plus explicit
                // structural on Autodyn.
                bool isAnyDeformation = SimulationSolutionOutputProviderHelper.IsStaticStructuralMelmedex(analysisType,
                                            physicsType,
                                            solverType) ||
                                        SimulationSolutionOutputProviderHelper.IsTransientStructuralMelmedex(analysisType,
                                            physicsType,
                                            solverType) ||
                                        SimulationSolutionOutputProviderHelper.IsExplicitStructuralAutodyn(analysisType,
                                            physicsType,
                                            solverType);

                // Mode shapes cover modal structural, modal multiphysics and buckling on Melmedex.
                bool isAnyModes = SimulationSolutionOutputProviderHelper.IsModalStructuralMelmedex(analysisType,
                                        physicsType,
                                        solverType) ||
                                    SimulationSolutionOutputProviderHelper.IsModalMultiphysicsMelmedex(analysisType,
                                        physicsType,
                                        solverType) ||
                                    SimulationSolutionOutputProviderHelper.IsBucklingStructuralMelmedex(analysisType,
                                        physicsType,
                                        solverType);

                bool isRigidDynamics = SimulationSolutionOutputProviderHelper.IsRigidBodyDynamics(analysisType,
                                        physicsType,
                                        solverType);

                DataObjectContainer doc = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(sourceContainerReference, SimulationStringConstants.szMagicKey);

                // Reads use the query context, but object creation goes through the write context.
                SimulationSolutionOutputProviderHelper.CreateObjectsForDownstream(CurrentContext.AsWriteContext,
                    doc,
                    isAnyDeformation,
                    isAnyModes,
                    isRigidDynamics,
                    downstreamContainerReference);
                return;
            }
            else if (eventInfo.Topic == "DownstreamContainerRemoved" && eventInfo.Name == "DownstreamContainerRemoved" &&
                     eventInfo.Source == "Infrastructure")
            {
                // Mirrors the DownstreamContainerAdded branch with the same three flags, so
                // removal targets the same kinds of objects that creation made for this source
                // system type.
                DataContainerReference sourceContainerReference = eventInfo.GetData("Container") as DataContainerReference;
                DataContainerReference downstreamContainerReference = eventInfo.GetData("DownstreamContainer") as DataContainerReference;

                SystemTypeObject systemTypeObject = Core.Addin.GetSystemType(CurrentContext.AsQueryContext, sourceContainerReference);

                string analysisType = systemTypeObject.AnalysisType;
                string physicsType = systemTypeObject.PhysicsType;
                string solverType = systemTypeObject.SolverType;

                bool isAnyDeformation = SimulationSolutionOutputProviderHelper.IsStaticStructuralMelmedex(analysisType,
                                            physicsType,
                                            solverType) ||
                                        SimulationSolutionOutputProviderHelper.IsTransientStructuralMelmedex(analysisType,
                                            physicsType,
                                            solverType) ||
                                        SimulationSolutionOutputProviderHelper.IsExplicitStructuralAutodyn(analysisType,
                                            physicsType,
                                            solverType);

                bool isAnyModes = SimulationSolutionOutputProviderHelper.IsModalStructuralMelmedex(analysisType,
                                        physicsType,
                                        solverType) ||
                                    SimulationSolutionOutputProviderHelper.IsModalMultiphysicsMelmedex(analysisType,
                                        physicsType,
                                        solverType) ||
                                    SimulationSolutionOutputProviderHelper.IsBucklingStructuralMelmedex(analysisType,
                                        physicsType,
                                        solverType);

                bool isRigidDynamics = SimulationSolutionOutputProviderHelper.IsRigidBodyDynamics(analysisType,
                                        physicsType,
                                        solverType);

                DataObjectContainer doc = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(sourceContainerReference, SimulationStringConstants.szMagicKey);

                SimulationSolutionOutputProviderHelper.RemoveObjectsForDownstream(CurrentContext.AsWriteContext,
                    doc,
                    isAnyDeformation,
                    isAnyModes,
                    isRigidDynamics,
                    downstreamContainerReference);
            }
        }

        /// <summary>
        /// Walks every results container and every results entity in it, finds that entity's
        /// simulation setup entity through DataSourceHelper, and acts only when its EnvironmentId
        /// equals the requested id. The cost grows with containers times entities, for each
        /// requested environment.
        /// </summary>
        private void SolveEnvironment(IFullContext context, int environmentId, string solveHandlerName)
        {
            IEnumerable<DataContainerReference> solutionContainerReferences = context.Project.GetContainersByType(StringConstants.szSimulationResultsContainerType);
            foreach (DataContainerReference solutionContainerReference in solutionContainerReferences)
            {
                IEnumerable<DataReference> solvableReferences = ProjectSchematicHelper.GetDataReferencesByType(context,
                                                                                                                solutionContainerReference,
                                                                                                                StringConstants.szSimulationResultsEntityType);
                foreach (DataReference solvableReference in solvableReferences)
                {
                    DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                    DataReference entityReference = dataSourceHelper.GetEntity(
                        solvableReference.Container,
                        dataSourceHelper.GetSimulationSetupEntityType(solvableReference.Container));

                    if (DataModelHelper.GetProperty<int>(context, entityReference, SimulationStringConstants.szEnvironmentId) == environmentId)
                    {
                        // The handler name is stored on the setup entity before the update command
                        // starts, so it is already in place when that cell updates.
                        DataModelHelper.SetProperty(context, entityReference, SimulationStringConstants.szSolveHandlerName, solveHandlerName);

                        DataReference projectSchematicCell = ProjectSchematicHelper.GetProjectSchematicCell(
                                context,
                                solvableReference.Container);

                        // Use InvokeAndWait to ensure it is complete before continuing
                        UpdateComponentCommand.InvokeAndWait(context, projectSchematicCell, true);

                    }
                }
            }
        }

        /// <summary>
        /// Sends an UPDATE notification to every observer of the shared table model, and only in
        /// interactive sessions.
        /// </summary>
        private void ForceTableModelUpdate()
        {
            if (UIManager.IsRunningInteractively)
            {
                DataReferenceTableModel.Instance.NotifyObservers(ViewModelEvent.UPDATE);
            }
        }

        /// <summary>
        /// Filters by Name only; Topic and Source are checked later in Receive.
        /// "FileSaveProjectSelected" is accepted here, but Receive has no branch for it, so it
        /// arrives and does nothing.
        /// </summary>
        public bool IsMatch(IEvent eventInfo)
        {
            if (eventInfo.Name.Equals("FileSaveProjectSelected") ||
                eventInfo.Name.Equals("Solve") ||
                eventInfo.Name.Equals("ForceTableModelUpdate") ||
                eventInfo.Name.Equals("AfterAcquire") ||
                eventInfo.Name.Equals("DownstreamContainerAdded") ||
                eventInfo.Name.Equals("DownstreamContainerRemoved")
                )
            {
                return true;
            }
            return false;
        }
    }
}
