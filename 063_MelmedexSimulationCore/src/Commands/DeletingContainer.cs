using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

using Melmedex.Utilities;
using Melmedex.Core.Units;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Simulation.Core.Commands;
using StringConstants = Melmedex.Simulation.Core.DataModel.StringConstants;


namespace Melmedex.Simulation.Core.Commands
{
    [CommandAttribute("DeletingContainer", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
    public class DeletingContainer : CommandHelper
    {
        /// <summary>
        /// input container to delete
        /// </summary>
        [ParameterAttribute]
        public DataContainerReference Container;

        /// <summary>
        /// Execute Command
        /// </summary>
        /// <param name="context">Melmedex.Core.Commands</param>
        public override void ExecuteCommand(IFullContext context)
        {
            bool bForReset = false;
            Delete(context, Container, bForReset);
        }

        /// <summary>
        /// The call that implements the core delete functionality and is also called by CellReset
        /// </summary>
        /// <param name="context"></param>
        /// <param name="Container"></param>
        /// <param name="bForReset"></param>
        internal static void Delete(IFullContext context, DataContainerReference Container, bool bForReset)
        {
            DataSourceHelper helper = new DataSourceHelper(context);

            DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
            var Type = context.Project.GetContainerType(Container);
            // Note that deleting of solution is now done BEFORE deleting results. Results delete clears up RST
            // files and solution assumes those files still exist. Change is done for Bug 403936
            if (Type == "Melmedex.Simulation.Core.Addin:SimulationSolution" &&
                Addin.StaticHelper._DuplicateType != DuplicateType.ReplaceWith)
            {
                // The cleanup check always passes false for bForReset, so a reset skips the check
                // and always cleans the solution.
                if (IsCleanupNeeded(context, Container, false) || bForReset)
                {
                    // Runs only for a solution container outside a ReplaceWith duplicate. It runs
                    // before the results files are removed further down, because cleaning the
                    // solution relies on those files still being there.
                    CleanSolution(context, helper, systemRef, Container);
                }
            }

            // unregister data source for state AddinPublish messages
            // Shared models in ACP don't have a SimulationConnection and thus mustn't unregister
            // the DataReference.
            if (Addin.StaticHelper._DuplicateType != DuplicateType.ReplaceWith)
            {
                // Skipped during ReplaceWith, so the incoming replacement keeps its state-event
                // registration.
                UnregisterDataReferenceForStateEvents(context, helper, systemRef, Container, GetContainerEntityType(context, Container, helper));
            }

            // if parameters exist for the container, then remove them
            DataReference simulationConnectionReference = Addin.GetSimulationConnectionReference(context, systemRef, Container);
            // Runs for every container type and also on reset, so a reset cell keeps no stale
            // parameters.
            ParameterHelper.RemoveParametersForContainer(context, Container, simulationConnectionReference);

            // if not reset, then need to release upstream connections
            if (!bForReset)
            {
                // need to release upstream data guids
                ReleaseUpstreamConnections(context, Container);

                if (Type.Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
                {
                    // If Solution container is deleted then delete coupling between solution and server 
                    // A coupling between solution container and a server container was created when project 
                    // was loaded and solution container nad server container that it depends on is active.
                    // Check if there is a coupling with the server container and remove it
                    DataContainerReference coupledServer = Melmedex.ProjectSchematic.Queries.GetCoupledServerContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext,
                        Container);
                    if (coupledServer != null)
                    {
                        Melmedex.ProjectSchematic.Commands.DeleteContainerCouplingCommand.InvokeAndWait(CurrentContext.AsCommandContext, Container,
                            coupledServer);
                    }
                }

                if (Type.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
                {
                    // A model may be coupled to several clients. Each coupling is removed with the
                    // client first and this model second.
                    if (ProjectHierarchyHelpers.ContainerHasOneOrMoreCouplingClients(CurrentContext.AsQueryContext, Container))
                    {
                        ReadOnlyCollection<DataContainerReference> coupledClients =
                            Melmedex.ProjectSchematic.Queries.GetCoupledClientContainersInvoker.
                            InvokeAndWait(CurrentContext.AsQueryContext, Container);
                        foreach (DataContainerReference client in coupledClients)
                        {
                            Melmedex.ProjectSchematic.Commands.DeleteContainerCouplingCommand.
                            InvokeAndWait(CurrentContext.AsCommandContext, client, Container);
                        }
                    }
                }
            }

            // During ReplaceWith the files are kept for the replacement, and only the
            // duplicate-type flags are reset.
            if (Addin.StaticHelper._DuplicateType != DuplicateType.ReplaceWith)
            {
                // close any readers if required
                if (Type == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    // Readers are closed before the setup files are backed up and deleted, so the
                    // running editor does not hold them open.
                    CloseReaderFiles(Container, helper, systemRef);
                }
                // delete files
                if (Type == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    BackupMoveHelperForSetup backupHelper = new BackupMoveHelperForSetup(context, Container);
                    backupHelper.BackupAddinFiles();
                }
                else if (Type == "Melmedex.Simulation.Core.Addin:SimulationResults")
                {
                    DeleteBackupHelperForResult backupHelper = new DeleteBackupHelperForResult(context, Container);
                    backupHelper.Backup(context);

                    // Clean Result directories from External Model
                    ExternalModelOutputProviderHelper.ClearExternalModelOutput(context, Container);
                }
                else if (Type == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                {
                    DeleteBackupHelperForSolution backupHelper = new DeleteBackupHelperForSolution(context, Container);
                    backupHelper.Backup(context);

                    // Clean Solution directory from External Model
                    SimulationSolutionOutputProviderHelper.ClearSimulationSolutionOutput(context, Container);
                }

                // Open instances are closed before DeleteFiles runs, so the files being deleted
                // are not locked.
                ExternalProcessHandlers.CloseOpenInstancesOfSimulationOnDelete(context, Container, bForReset);
                // Note that when DeleteBackupHelper fails to backup a file or directory during duplicate operation
                // it logs the file as corrupt. The corrupt file is used to unregister the result this is
                // necessary during Save As and also For TimePoints being duplicated correctly
                DeleteFiles(context, Container);
            }
            else
            {
                // Only a setup ends the ReplaceWith state in the normal case. The model and
                // solution deleted earlier in the same replace still see ReplaceWith.
                if (Type == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                    Addin.StaticHelper.SetDuplicateType(context, DuplicateType.None);

                // It can happen that a model, a setup and a solution are being replaced.
                // In this case, the Replace With that SetDuplicateType is handling has
                // come from the Setup, needing for replacing Solutions and Results
                if (Addin.StaticHelper._DuplicateTypeSpecialACPScenario)
                {
                    // In the special ACP case, any container type ends ReplaceWith and clears the
                    // flag, so it fires only once.
                    Addin.StaticHelper.SetDuplicateType(context, DuplicateType.None);
                    Addin.StaticHelper._DuplicateTypeSpecialACPScenario = false;
                }

                // This is needed when a system Mech-Meca is being replaced by a Mech-Sim (propagation through the EM
                // of the project). Note that that a plain Mech-Meca has no Mesh block and that why we need to check
                // this case in special.
                Addin.StaticHelper._DuplicateTypeSpecialMeshScenario = false;
            }

            // The cell ID is removed on every path, including reset and ReplaceWith.
            CellUIDisplayHelper.RemoveCellID(Container);
        }

        static void CloseReaderFiles(
            DataContainerReference container,
            DataSourceHelper helper,
            DataReference systemRef)
        {
            IFullContext context = CurrentContext.AsWriteContext;
            SimulationConnection simConn = Addin.GetSimulationConnectionObject(context, systemRef, container);
            // The reader files are closed only through a running editor UI. Without one, nothing
            // is done here.
            if (simConn != null && simConn.IsRunning() && simConn.IsRunningUI())
            {
                DataReference ds = helper.GetEntity(container, helper.GetSimulationSetupEntityType(container));
                if (ds != null)
                {
                    // EnvironmentId identifies which environment's readers the editor closes.
                    int nEnvId = DataModelHelper.GetProperty<int>(context, ds, "EnvironmentId");
                    simConn.MechanicalApplicationApi.CloseReaderFiles(nEnvId);
                }
            }
        }
        /// <summary>
        /// Validates arguments
        /// </summary>
        /// <param name="context">Melmedex.Core.Commands</param>
        public override void ValidateArguments(IFullContext context)
        {
            // Need to make sure the container type is one of: Model, Setup, Solution, or Results
            string containerType = context.Project.GetContainerType(Container);
            // The check covers only the addin prefix. Any container type under that namespace
            // passes, not just the four listed above.
            if (!containerType.StartsWith("Melmedex.Simulation.Core.Addin"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        static void ReleaseUpstreamConnections(IFullContext context, DataContainerReference container)
        {
            DataReference refContainerConnections = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "ContainerConnections"));
            ContainerConnections containerConn = null;
            if (refContainerConnections != null)
            {
                containerConn = DataModelHelper.TryBind<ContainerConnections>(context, refContainerConnections);
            }
            // With no ContainerConnections object on the container, an empty one is created so the
            // loop below can run over an empty set.
            if (containerConn == null)
            {
                DataObjectContainer dataObjectContainer = null;
                using (context.ContainerReadLock(container))
                {
                    dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(container, StringConstants.SimulationStringConstants.szMagicKey);
                }
                containerConn = SimDataModelHelper.CreateDataObject<ContainerConnections>(context,
                                                                                "ModelContainerConnections",
                                                                                dataObjectContainer);
            }
            
            
            // The connection set is built before the loop, so RemoveConnection inside the loop
            // changes containerConn and not the collection being iterated.
            var connectionSet = containerConn.BuildConnectionSet();
            foreach (Connection conn in connectionSet)
            {
                // Connections whose downstream container no longer exists in the project are left
                // alone, not released or removed.
                if (context.Project.HasContainer(conn.container) == false)
                    continue;
                if (conn.upstreamEntity.Type == "SimulationSolutionDataInternal")
                    continue; // Ignore time-point connections
                // A failure while backing up inputs or detaching the transfer file is only traced.
                // The data connection is still released and removed below.
                try
                {
                    if (container.Type == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                    {
                        SetupContainerInputDataHelper setupContainerInputDataHelper = RefreshSetup.CreateSetupContainerInputDataHelper(context, conn, container);
                        if (setupContainerInputDataHelper != null)
                        {
                            setupContainerInputDataHelper.Backup();
                        }
                    }
                    else if (container.Type == "Melmedex.Simulation.Core.Addin:SimulationModel")
                    {
                        ModelContainerInputDataHelperForBackup modelContainerInputDataHelperForBackup = RefreshModel.CreateModelContainerInputDataHelper(context, container, conn);
                        if (modelContainerInputDataHelperForBackup != null)
                        {
                            modelContainerInputDataHelperForBackup.Backup();
                        }
                    }

                    DataReference entity = TransferDataHelper.RetrieveData(context, conn.upstreamEntity, conn.connectionGuid);
                    if (entity != null)
                    {
                        DataReference transferFile = DataModelHelper.GetProperty<DataReference>(context, entity, "TransferFile");
                        if (transferFile != null)
                        {
                            DataReferenceSet files = GetFilesForContainerQuery.InvokeAndWait(context, container);
                            // The transfer file is unregistered only when this container owns it.
                            // Files that belong to the upstream side stay registered.
                            if (files.Contains(transferFile))
                            {
                                string location = DataModelHelper.GetProperty<string>(context, transferFile, "Location");
                                if (!string.IsNullOrEmpty(location))
                                {
                                    if (File.Exists(location))
                                    {
                                        UnregisterFileCommand.InvokeAndWait(context, transferFile, false, false);
                                    }

                                }
                                // The entity's TransferFile link is cleared even when the file is
                                // missing on disk or has no location.
                                DataModelHelper.SetProperty<DataReference>(context, entity, "TransferFile", null);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
                }
                // Time-point connections never reach this line, because the same test at the top
                // of the loop skips them. They are neither released nor removed from containerConn
                // here.
                if (conn.upstreamEntity.Type == "SimulationSolutionDataInternal")
                    // currently this type is assumed to clean up the connection
                    continue;
                Melmedex.Addins.Infrastructure.DataTransfer.TransferDataHelper.ReleaseDataConnection(context, conn.upstreamEntity, conn.connectionGuid);

                // remove the connection
                containerConn.RemoveConnection(conn.container, conn.upstreamEntity, conn.dataType, conn.connectionGuid);
            }
        }

        static void DeleteFiles(IFullContext context, DataContainerReference Container)
        {
            try
            {
                // Files and folders are deleted here only for model containers. Other types rely
                // on the backup helpers run before this call.
                if (context.Project.GetContainerType(Container) == "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    // backup data from pmdb
                    DataReference file = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "MechanicalModel"));
                    if (file != null)
                    {
                        BackupCopyHelper backupCopyHelper = new BackupCopyHelper(context, Container, null);
                        // The database files are backed up before CleanupPMDBData and the file
                        // unregistration that follow.
                        backupCopyHelper.BackupMechanicalDatabaseFiles();

                        // Unregister entities from the pmdb
                        CleanModel.CleanupPMDBData(context, file, file.Container);

                        // actually remove the file
                        DataReference dataSingleFile = DataModelHelper.GetProperty<DataReference>(context, file, "File");
                        if (dataSingleFile != null)
                        {
                            string location = DataModelHelper.GetProperty<string>(context, dataSingleFile, "Location");
                            if (!string.IsNullOrEmpty(location))
                            {
                                if (File.Exists(location))
                                {
                                    // The File and MeshFile links are cleared only when the file
                                    // still exists on disk. A missing file keeps its stale link.
                                    UnregisterFileCommand.InvokeAndWait(context, dataSingleFile, true, true);
                                    DataModelHelper.SetProperty<DataReference>(context, file, "File", null);
                                }
                            }
                        }
                        dataSingleFile = DataModelHelper.GetProperty<DataReference>(context, file, "MeshFile");
                        if (dataSingleFile != null)
                        {
                            string location = DataModelHelper.GetProperty<string>(context, dataSingleFile, "Location");
                            if (!string.IsNullOrEmpty(location))
                            {
                                if (File.Exists(location))
                                {
                                    UnregisterFileCommand.InvokeAndWait(context, dataSingleFile, true, true);
                                    DataModelHelper.SetProperty<DataReference>(context, file, "MeshFile", null);
                                }
                            }
                        }
                        ModelSourceHelper.CleanCachedSources(context, file);
                        // remove any mech mesh files
                        IEnumerable<DataReference> files;
                        using (context.ContainerReadLock(Container)) { files = context.Project.GetDataReferencesByType(Container, "MechanicalMeshFile"); }
                        foreach (DataReference meshFile in files)
                        {
                            DataReference transferFile = DataModelHelper.GetProperty<DataReference>(context, meshFile, "TransferFile");
                            if (transferFile != null)
                            {
                                string location = DataModelHelper.GetProperty<string>(context, transferFile, "Location");
                                if (!string.IsNullOrEmpty(location))
                                {
                                    if (File.Exists(location))
                                    {
                                        // this will remove files from backup area as well
                                        UnregisterFileCommand.InvokeAndWait(context, transferFile, true, true);
                                    }
                                }
                            }
                        }
                        DataObjectContainer dataObjectContainer = context.Project.GetContainerObject(Container, StringConstants.SimulationStringConstants.szMagicKey)
                            as DataObjectContainer;
                        if (dataObjectContainer != null)
                        {
                            Addin.ClearModelAssemblyFiles(context, dataObjectContainer);
                        }
                    }

                    // delete the container directory, if it exists and is empty; otherwise:
                    // If the model is deleted, delete its corresponding folder as well
                    // if this folder is empty.

                    // Calculates the directory path for current container
                    string containerSystemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, Container);
                    // process the path to get the directory path
                    string globalDirectory = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                    // Example: if the MECH work directory is W and the system ID is S, the folder
                    // removed is W\S.
                    string directoryToDelete = Path.Combine(globalDirectory, containerSystemId);

                    // handles recursively deleting files from subdirectory
                    try
                    {
                        bool contentNotDeleted = false;
                        // Returns true when at least one file anywhere below could not be deleted.
                        contentNotDeleted = DeletingContainer.DeleteFilesRecursively(context, directoryToDelete);

                        // check if any content was left after delete from subdirectory
                        // if nothing then delete the root directory in new file path
                        // else leave as is let UM delete it?
                        if (!contentNotDeleted)
                        {
                            // Removed only when every nested file was deleted. Any exception from
                            // this removal is swallowed by the catch below, so it never reaches
                            // the IOException handler.
                            Directory.Delete(directoryToDelete, true);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (IOException e)
            {
                // Only an IOException from outside the inner try gets here. It is rethrown as a
                // user-facing addin error.
                throw new AddinUserException(e.Message, e);
            }
        }

        /// <summary>
        /// Unregisters each file before deleting it, depth first. Returns true if any file anywhere
        /// below could not be deleted. A missing directory returns false.
        /// </summary>
        internal static bool DeleteFilesRecursively(IFullContext context, string directoryToDelete)
        {
            bool contentNotDeleted = false;
            if (Directory.Exists(directoryToDelete))
            {
                //Unregister All files in current directory, no file share dialog invoked
                foreach (string file in Directory.GetFiles(directoryToDelete))
                {
                    DataReference dataReference =
                        GetRegisteredFileQuery.InvokeAndWait(context, file);
                    // A registered file is unregistered without the file-share dialog before the
                    // file itself is deleted.
                    if (dataReference != null && dataReference.IsAlive)
                        UnregisterFileCommand.InvokeAndWait(context, dataReference, false, false);


                    try
                    {
                        File.Delete(file);
                    }
                    catch (IOException)
                    {
                        // A locked file is only reported. The loop goes on with the remaining
                        // files.
                        contentNotDeleted = true;
                        ErrorHelper.PublishWarningMessage(Message.Format("Unable to delete the file {0}. It is used by other application.", file));
                    }
                }
                foreach (string directory in Directory.GetDirectories(directoryToDelete))
                {
                    // A subfolder that still holds a locked file is kept. A fully emptied
                    // subfolder is removed.
                    if (DeletingContainer.DeleteFilesRecursively(context, directory))
                    {
                        contentNotDeleted = true;
                    }
                    else
                    {
                        try
                        {
                            // Failures when removing a subfolder do not count as content left
                            // behind, so the parent may still be removed.
                            Directory.Delete(directory, true);
                        }
                        catch (Exception)
                        {
                            // Don't report these exceptions. It may comprises of jaws, rfiles or SIMS logs.
                            // It will clean up during next project close.
                        }
                    }
                }
            }
            return contentNotDeleted;
        }

        static void CleanSolution(
            IFullContext context,
            DataSourceHelper helper,
            DataReference systemRef,
            DataContainerReference Container)
        {
            //only in case there is a solution container that isn't replaced by another solution container
            if (Addin.StaticHelper._deletingSolutionCell)
            {
                DataReference entity = helper.GetEntity(Container, helper.GetSimulationSolutionEntityType(Container));
                if (entity != null)
                {
                    SimulationConnection simConnSolutionModel = Addin.GetSimulationConnectionObject(context, systemRef, Container);
                    if (simConnSolutionModel != null)
                    {
                        int nResultId = DataModelHelper.GetProperty<int>(context, entity, "ResultId");
                        // A ResultId of -1 means there is no solver result to clean.
                        if (nResultId != -1)
                        {
                            //Start mechanical if it isn't running to clean the solution
                            DataContainerReference refModel = null;
                            // When the solver is not running it is started on the model's database
                            // just for the cleanup. refModel stays non-null to mark that it must
                            // be saved and closed afterwards.
                            if (!simConnSolutionModel.IsRunning())
                            {
                                refModel = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", context, systemRef);
                                ExternalProcessHandlers.StartSimulationAndOpenDatabase(context, refModel, true);
                            }

                            simConnSolutionModel.MechanicalApplicationApi.CleanSolution(nResultId);

                            //if the solution model was opened for cleaning solution, then save and close it.
                            if (refModel != null)
                            {
                                DataReference model = helper.GetEntity(refModel, "MechanicalModel");
                                DataReference mechanicalConn = helper.GetEntity(refModel, "SimulationConnection");
                                // The editor is saved and closed only when the model has both a
                                // model entity and a connection entity.
                                if (model != null && mechanicalConn != null) {
                                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, model.Container);
                                }
                            }
                        }
                    }
                }
            }
        }

        static void UnregisterDataReferenceForStateEvents(
            IFullContext context,
            DataSourceHelper helper,
            DataReference systemRef,
            DataContainerReference Container,
            string entityType)
        {
            // Model containers get a null entity type, so nothing is unregistered for them here.
            if (entityType != null && string.IsNullOrEmpty(entityType) == false)
            {
                DataReference entity = helper.GetEntity(Container, entityType);
                if (entity != null)
                {
                    SimulationConnection simConnSolutionModel = Addin.GetSimulationConnectionObject(context, systemRef, Container);
                    if (simConnSolutionModel != null)
                    {
                        // do not unregister in case of ACP Shared Models. This will keep the existing behavior
                        // for EM and RSM where the mesh of the shared models can be edited
                        if (!Addin.IsSharedModelContainer(context, Container))
                        {
                            simConnSolutionModel.CellUnRegisterDSId(entity);
                        }
                    }
                }
            }
        }

        static string GetContainerEntityType(IFullContext context, DataContainerReference container, DataSourceHelper helper)
        {
            // Returns null for model containers and any other type not matched here.
            if (context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationResults")
                return helper.GetSimulationResultsEntityType(container);

            if (context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                return helper.GetSimulationSolutionEntityType(container);

            if (context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                return helper.GetSimulationSetupEntityType(container);

            return null;
        }

        /// <summary>
        /// Check whether mechanical solver, model cleanup is needed or not.
        /// </summary>
        /// <param name="context">Melmedex.Core.Commands</param>
        /// <param name="Container">Container name</param>
        /// <param name="bForReset"></param>
        static bool IsCleanupNeeded(IFullContext context, DataContainerReference Container, bool bForReset)
        {
            DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
            DataContainerReference modelContainer;
            bool callingContextIsModelAlready = false;

            // Get model container and check if the model solution is perform or not.
            if (context.Project.GetContainerType(Container).Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                // For a model container the caller's own container is counted. For other types the
                // model is looked up through the system.
                modelContainer = Container;
                callingContextIsModelAlready = true;
            }
            else
            {
                modelContainer =
                    ProjectHierarchyHelpers.GetSimulationDataContainerReferenceByDataObjectType(
                        "MechanicalModel", context, systemRef);
            }

            ReadOnlyCollection<DataReference> dataSourceReferences =
                                ProjectHierarchyHelpers.GetCellsForContainer(context, modelContainer, false);
            // Returns false when the model container has too few cells to need a solver cleanup.
            // For a solution or setup the model's own cell counts, so up to one cell means false.
            // For the model itself zero cells means false, and with bForReset up to one cell also
            // means false. Because of how the && and || group, the reset-only branch is checked
            // separately from the zero-cell branch.
            if ((!callingContextIsModelAlready && dataSourceReferences.Count <= 1) ||
                (callingContextIsModelAlready && (dataSourceReferences.Count <= 0) ||
                 (callingContextIsModelAlready && bForReset && dataSourceReferences.Count <= 1)))
            {
                return false;
            }
            return true;
        }
    }
}
