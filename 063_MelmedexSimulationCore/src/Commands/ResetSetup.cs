/*
 * Resets a simulation setup container after a forced update. It first finds the model container
 * and its mechanical model, and it stops early in offline mode, when the reset-suppression flag is
 * raised, or when there is no simulation connection. Otherwise it unregisters setup and solution
 * files, deletes result directories for connected containers, clears design-assessment data and
 * calls Reset on resettable data objects. It then asks the mechanical application to reset the
 * environment and resets dependent results and solution containers while the suppression flag is
 * raised. It ends by forgetting output times for external sources and signalling refresh
 * downstream.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Utilities.Collections;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("ResetSetup", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public partial class ResetSetup : CommandHelper
    {
        /// <summary>
        /// The container being reset, read by every helper below. ResetContainerData returns
        /// without work when it is null, but the other steps use it directly. ValidateArguments
        /// accepts only setup-type containers here.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        #region CommandBase Interface

        public override void ExecuteCommand(IFullContext context)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);

            // Unlike the later lookups, a missing model container is an error rather than a quiet
            // return.
            DataContainerReference modelContainer = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
            if (modelContainer == null)
            {
                throw new InvalidOperationException(Message.Format("Cannot find model container for {0}", Container.Name));
            }

            // Without a mechanical model there is nothing to reset, so the command ends before any
            // file or data is touched.
            DataReference mechanicalModel = dataSourceHelper.GetEntity(modelContainer, "MechanicalModel");
            if (mechanicalModel == null)
                return;

            int projectId = DataModelHelper.GetProperty<int>(context, mechanicalModel, "ModelId");

            // skip processing if in offline file mode
            if (projectId == -1)
                return;

            // A true value skips the whole command, including the file cleanup. The try/finally
            // further down raises and clears this flag.
            bool resetNotRequired = DataModelHelper.GetProperty<bool>(context, mechanicalModel,
                                                                          "IsResetNotRequired");
            if (resetNotRequired)
                return;

            // The connection is needed both for the application API call and for removing
            // parameters. Without it, nothing is cleaned.
            DataReference connection = dataSourceHelper.GetEntity(modelContainer, "SimulationConnection");
            if (connection == null)
                return;

            //clean up the input and output data files because of force update
            CleanSetup.UnregisterAllFiles(context, Container);
            // Files are unregistered before the batch-mode helper is created, so the cleanup does
            // not depend on the external process.
            CleanSolution.UnregisterAllFiles(context, Container);

            // These three cleanups run in order: result directories, then design-assessment files
            // and settings, then in-memory data objects.
            CleanupExternalResultFiles(context);

            CleanDesignAssessmentFiles(context);

            ResetContainerData(context);

            SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(context, connection);
            // The helper is disposed only after the downstream resets finish, so they run while it
            // is alive.
            using (var serverHandler = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, modelContainer, true))
            {
                // perform a Force-Update on Melmedex Simulation Setup 
                if (context.Project.GetContainerType(Container) == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    // The helper chooses the entity type from Container. That entity's
                    // EnvironmentId tells the mechanical application which environment to reset.
                    DataReference environmentEntity = dataSourceHelper.GetEntity(Container, dataSourceHelper.GetSimulationSetupEntityType(Container));

                    int esId = DataModelHelper.GetProperty<int>(context, environmentEntity, "EnvironmentId");
                    // perform a Force-Update on Mechanical Model 

                    simulationConnection.MechanicalApplicationApi.ResetSetup(esId);
                    // Remove the parameters associated with the changed data container
                    ParameterHelper.RemoveParametersForContainer(context, Container, connection);

                    // Since analysis type changed in setup, notify the mechanical model about it
                    DataReference analysisType = dataSourceHelper.GetEntity(Container, "PhysicsType");
                    // The mechanical model's physics is updated only when the setup holds a
                    // PhysicsType entity.
                    if (analysisType != null)
                    {
                        MultiphysicsHelper.UpdatePhysicsForMechanical(context, modelContainer, analysisType);
                    }

                    // The flag is raised while dependent result and solution steps are reset, so a
                    // reset triggered from those steps returns early instead of re-entering this
                    // command, and it is cleared again in the finally block below.
                    DataModelHelper.SetProperty(context, mechanicalModel, "IsResetNotRequired", true);
                    try
                    {

                    // For each results container in the project, the cells downstream of Container
                    // that reference it are looked up. A null result means there is no dependency,
                    // and that container is left alone. All results containers are handled before
                    // any solution container.
                    foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationResults"))
                    {
                        var downstreamContainers = dataSourceHelper.GetDownStreamCellReferencingUpStreamContainer(Container, container);
                        if (downstreamContainers != null)
                            ResetComponentCommand.InvokeAndWait(context, downstreamContainers);
                    }

                    // The same pass is repeated for solution containers, still under the raised
                    // flag.
                    foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSolution"))
                    {
                        var downstreamContainers = dataSourceHelper.GetDownStreamCellReferencingUpStreamContainer(Container, container);
                        if (downstreamContainers != null)
                            ResetComponentCommand.InvokeAndWait(context, downstreamContainers);
                    }

                    }
                    finally
                    {
                        // Cleared once both downstream loops finish, also when an exception is thrown
                        // inside them, so later runs do not return early at the check near line 59.
                        DataModelHelper.SetProperty(context, mechanicalModel, "IsResetNotRequired", false);
                    }
                }
            }

            // Forget the output generated times of containers downstream to external containers, because we don't know what changed in Mechanical
            ForgetOutputsGeneratedTimesForExternalContainers(context);

            // Signal refresh on container internal entities first
            StateHelper.SignalOutputsGeneratedOnInternalTypes(context, Container);
            // Signal all downstream mechanical containers
            StateHelper.SignalRefreshedOnAllDownstreamMechanicalContainers(context, Container);
            // Signal refresh on container and container entities
            if (!Addin.UnconsumedUpstreamExternalDataExists(context, Container))
            {
                // Refreshed is signalled only when no unconsumed upstream external data remains.
                // Otherwise the container keeps its current state.
                StateSignaling.SignalRefreshed(context, Container);
            }
        }

        /// <summary>
        /// Calls Reset on every data object in Container that implements IResettable and ignores
        /// the others. The object list is read without a lock. The write lock is taken and released
        /// around each Reset call separately, not once for the whole loop.
        /// </summary>
        private void ResetContainerData(IFullContext context)
        {
            if (Container == null)
                return;

            DataObjectContainer container = context.Project.GetContainerObject(Container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
            if (container == null)
                return;

            ReadOnlyCollection<DataObject> dataObjects = container.GetAllDataObjects();

            foreach (DataObject dataObject in dataObjects)
            {
                var resettable = dataObject as IResettable;
                if (resettable != null)
                {
                    using (context.ContainerWriteLock(Container))
                    {
                        resettable.Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for containers that are not solution-type. It takes the first
        /// DynamicSetupObject found, unregisters its design-assessment file and clears the
        /// reference so the setup no longer points to it. It then blanks SolverTarget and
        /// UserAttributeFile on every design-assessment settings entity.
        /// </summary>
        private void CleanDesignAssessmentFiles(IFullContext context)
        {
            if (context.Project.GetContainerType(Container) != "Melmedex.Simulation.Core.Addin:SimulationSolution")
            {
                IDataContainer containerObject = CurrentContext.AsQueryContext.Project.GetContainerObject(Container, SimulationStringConstants.szMagicKey);
                DataObjectContainer dataContainer = containerObject as DataObjectContainer;
                if (dataContainer != null)
                {
                    DynamicSetupObject setupObject = null;
                    ReadOnlyCollection<DataObject> objects = null;
                    // The read lock is held only while the collection is fetched. The search below
                    // runs on that returned collection without the lock.
                    using (context.ContainerReadLock(Container))
                    {
                        objects = dataContainer.GetAllDataObjects();
                    }
                    foreach (var item in objects)
                    {
                        setupObject = item as DynamicSetupObject;
                        // Only the first matching setup object is used. Any later ones keep their
                        // file references.
                        if (setupObject != null)
                            break;
                    }
                    if (setupObject != null && setupObject.DesignAssessmentFileRef != null)
                    {
                        DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, setupObject.DesignAssessmentFileRef, "Location");
                        
                        // The file is unregistered before the reference is cleared, because the
                        // command needs the reference to find the file.
                        UnregisterFileCommand.InvokeAndWait(context, setupObject.DesignAssessmentFileRef, true, false);
                        setupObject.DesignAssessmentFileRef = null;                        
                    }
                    //reset the values in the ComboBoxUserInput that have been set for design assessment, since the setup and its changed
                    ReadOnlyCollection<DesignAssessmentSetupSettingsEntity> entities = dataContainer.GetDataObjectsByType<DesignAssessmentSetupSettingsEntity>();
                    if (entities.Count > 0)
                    {
                        foreach (DesignAssessmentSetupSettingsEntity entity in entities)
                        {
                            DataReference entityRef = entity.GetDataReference();
                            SetEntityPropertyCommand.InvokeAndWait(context, entityRef, "SolverTarget", "");
                            SetEntityPropertyCommand.InvokeAndWait(context, entityRef, "UserAttributeFile", "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks every source container of Container, across all source-type groups. It forgets the
        /// output-generated time only for sources whose type name does not start with the
        /// simulation addin prefix. For example, a source of type
        /// "Melmedex.Simulation.Core.Addin:SimulationModel" is kept, and any other type is
        /// forgotten.
        /// </summary>
        private void ForgetOutputsGeneratedTimesForExternalContainers(IFullContext context)
        {
            SourceContainerDictionary sourceContainerDict = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
            foreach (var sourcesOfType in sourceContainerDict)
            {
                foreach (DataContainerReference dataContainerReference in sourcesOfType.Value)
                {
                    string containerType = context.Project.GetContainerType(dataContainerReference);
                    if (!containerType.StartsWith("Melmedex.Simulation.Core.Addin"))
                    {
                        context.Project.ForgetOutputsGeneratedTimeForContainer(Container, dataContainerReference);
                    }
                }
            }
        }

        /// <summary>
        /// For each connection recorded in Container's ContainerConnections entities, deletes the
        /// folder named after the connected container under the system's MECH addin directory. The
        /// system id and directory are looked up again for every connection. The first exception
        /// from any step, including a failed bind, ends the method, so the remaining folders stay
        /// in place.
        /// </summary>
        private void CleanupExternalResultFiles(IFullContext context)
        {
            try
            {
                IEnumerable<DataReference> containerConnectionsRefs = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ContainerConnections");
                if (containerConnectionsRefs != null)
                {
                    foreach (DataReference containerConnectionsRef in containerConnectionsRefs)
                    {
                        var containerConnections = DataModelHelper.TryBind<ContainerConnections>(context, containerConnectionsRef);
                        foreach (var connection in containerConnections.BuildConnectionSet())
                        {
                            string mechSystemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, Container);
                            string mechanicalDir = context.Project.FileManager.GetActiveAddinDirectoryPath(mechSystemId,
                                                                                                           "MECH");
                            //build the directory generated from the connection
                            string towardLocation = Path.Combine(mechanicalDir, connection.container.Name);
                            // The recursive delete removes the folder with all its files and
                            // subfolders. Without the existence check, a missing folder would
                            // throw and end the remaining cleanup.
                            if (Directory.Exists(towardLocation))
                                Directory.Delete(towardLocation, true);
                        }
                    }
                }
            }
            catch (Exception) //swallow the exceptions for now so that if files are locked we don't crash
            { }
        }
        #endregion

        #region CommandHelper Interface

        /// <summary>
        /// The type is compared with ordinal Equals, so only the exact setup type string passes.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #endregion
    }
}
