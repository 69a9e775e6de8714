using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Utilities;
using System.Linq;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Duplicates a model for replace-with. Files go through the global work folder because the
    /// destination system has no active folders of its own yet.
    /// </summary>
    public class DuplicateModelForReplaceWith : DuplicateModelForDuplicateBase
    {
        public DuplicateModelForReplaceWith(DuplicateModel duplicateModel, Melmedex.Core.Commands.IFullContext context) : base(duplicateModel, context)
        {
        }

        /// <summary>
        /// Left empty so that replace-with runs without a license check.
        /// </summary>
        protected override void ThrowExceptionIfMechanicalHasNoLicense()
        {
            //Currently we are skipping this check because replace with should not depend upon the mechanical activation
        }

        /// <summary>
        /// Core util function which cleans all the outgoing transfer connections of the model being replaced with which are
        /// not allowed.
        /// </summary>
        protected override void CleanupTransferLinks()
        {
            // Base cleanup runs first; then the outgoing connections not allowed for replace-with
            // are removed.
            base.CleanupTransferLinks();
            _DuplicateModel.CleanupInvalidOutgoingConnections(_Context);
        }

        protected override void CopyModelLevelDataObject(ModelLevelDataObject modelDest, ModelLevelDataObject modelSource)
        {
            // A missing source model object leaves the destination unchanged.
            if (modelSource == null)
                return;

            modelDest.Caption = modelSource.Caption;
            // The destination starts with the source's file references. CopyFiles replaces File
            // and MeshFile later, when the database is copied.
            modelDest.FilePath = modelSource.FilePath;
            modelDest.File = modelSource.File;
            modelDest.MeshFile = modelSource.MeshFile;
            modelDest.ModelId = modelSource.ModelId;
            modelDest.PrototypeId = modelSource.PrototypeId;
            modelDest.AttentionRequired = modelSource.AttentionRequired;
            modelDest.AttachType = modelSource.AttachType;
            modelDest.PrototypeUnitSystem = modelSource.PrototypeUnitSystem;
            CopyAcpRenumberingInformation(modelDest, modelSource);
            UnconsumedModelAssemblyChanges(modelDest, modelSource);
        }

        protected override void CopySimulationConnectionData(SimulationConnection connectionDest, SimulationConnection connectionSource)
        {
            connectionDest.Caption = connectionSource.Caption;
            connectionDest.DSIdToDataReferenceMap = connectionSource.DSIdToDataReferenceMap;
            connectionDest.EventIdToDataReferenceMap = connectionSource.EventIdToDataReferenceMap;
        }

        /// <summary>
        /// Method responsible for the copying of files in the replace with.
        /// As we do not have a destination active system ID with appropriate directories created.
        /// We are using a work directory for the copy operation which will be referenced by the
        /// project level container transfer command
        /// </summary>
        protected override void CopyFiles()
        {
            // PART1: Backup the dir containing the Mechanical Database
            var backupCopyHelper = new BackupCopyHelper(_Context, _containerRefSource, null);
            // The database folder is backed up before any file is copied, moved or unregistered.
            backupCopyHelper.BackupMechanicalDatabaseFiles();

            // PART2: Proceed with normal flow of move/copy
            var modelRefSource = _DataSourceHelper.GetEntity(_containerRefSource, "MechanicalModel");
            var simFileRef = DataModelHelper.GetProperty<DataReference>((IQueryContext)_Context, modelRefSource, "File");
            var simFilePathSource = string.Empty;
            if (simFileRef != null)
                simFilePathSource = DataModelHelper.GetProperty<string>((IQueryContext)_Context, simFileRef, "Location");

            var simFilePathDest = CopyMechanicalDatabase(modelRefSource, simFileRef, simFilePathSource);

            // First() throws if the destination container has no MechanicalModel reference. The
            // same holds at the other First() calls.
            var modelDataRef = ProjectSchematicHelper.GetDataReferencesByType((IQueryContext)_Context, _containerRefDestination, "MechanicalModel").First();
            CopyandRegisterTransferFiles(modelRefSource, modelDataRef, simFilePathDest);

            var systemIDSource = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);

            //Move the Files from the work directory to the active system where the .sim is.
            var modelDirUniqueSystemOnSystemCreation = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);

            var fileManager = _Context.Project.FileManager;

            //Redirect the WorkDir to the active system id of the current system container
            var sourceModelDir = fileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            var sourceCADDirectory = sourceModelDir + Path.DirectorySeparatorChar + systemIDSource;

            //Before proceeding, check whether the sim directory contains any CAD or any other files.
            //If source CAD directory does not exist OR containers are empty, then move/copy operation will not do anything. So return.
            if (!Directory.Exists(sourceCADDirectory) || Melmedex.Utilities.FileSystem.IsDirectoryEmpty(new DirectoryInfo(sourceCADDirectory)))
                return;

            var destCADDirectory = sourceModelDir + Path.DirectorySeparatorChar + modelDirUniqueSystemOnSystemCreation;
            Melmedex.Utilities.FileSystem.CopyDirectory(new DirectoryInfo(sourceCADDirectory), new DirectoryInfo(destCADDirectory), true, DuplicateFileResolvePolicy.Overwrite);
            HandleRegistrationAndUnregistrationOfCADMaterialsFile(sourceCADDirectory, destCADDirectory);
        }
                
        /// <summary>
        /// Returns the destination database path, which CopyandRegisterTransferFiles needs.
        /// </summary>
        private string CopyMechanicalDatabase(DataReference modelRefSource, DataReference simFileRef, string simFilePathSource)
        {
            var systemIDSource = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            var currentSimDir = _Context.Project.FileManager.GetActiveAddinDirectoryPath(systemIDSource, "MECH");

            // Throws if AllSystemProperties is not a Dictionary<string, List<string>>, has no
            // "UniqueSystemDirectoryName" key, or that key's list is empty. Only the first entry
            // is used as the destination system directory.
            var modelDirUniqueSystemOnSystemCreation = ((Dictionary<string, List<string>>)_DuplicateModel.AllSystemProperties)["UniqueSystemDirectoryName"][0];
            var modelDirDest = _Context.Project.FileManager.GetActiveAddinDirectoryPath(modelDirUniqueSystemOnSystemCreation, "MECH");

        	var modelDataRef = ProjectSchematicHelper.GetDataReferencesByType((IQueryContext)_Context, _containerRefDestination, "MechanicalModel").First();
            var simFilePathDest = Addin.GenerateSimFileName(_Context, modelDataRef, modelDirUniqueSystemOnSystemCreation);
            var connectionRefSource = _DataSourceHelper.GetEntity(_containerRefSource, "SimulationConnection");
		    
            // Copying, re-registration and the solver round trip run only when the source has a
            // database path and it differs from the destination. Otherwise nothing is registered,
            // but the destination path is still returned.
            if (!string.IsNullOrEmpty(simFilePathSource) && simFilePathSource != simFilePathDest )
            {                
               Melmedex.Utilities.FileSystem.CopyFile(simFilePathSource, simFilePathDest, DuplicateFileResolvePolicy.Overwrite);
               // The .acmo mesh file is optional. It is copied only if it sits beside the source
               // database, and registered as MeshFile only if it exists at the destination.
               if (System.IO.File.Exists(simFilePathSource + ".acmo"))
                   Melmedex.Utilities.FileSystem.CopyFile(simFilePathSource + ".acmo", simFilePathDest + ".acmo", DuplicateFileResolvePolicy.Overwrite);
			   	
               if(simFileRef != null)
               {
                   // The old database reference is unregistered and cleared on the source model.
                   // This keeps a registered file from being tied to both models.
                   UnregisterFileCommand.InvokeAndWait(_Context, simFileRef, true, true);
                   DataModelHelper.SetProperty<DataReference>(_Context, modelRefSource, "File", null);
               }

               var fileCategory = Addin.GetSimFileRef(_Context);
               var simFileRefCopied = RegisterFileCommand.InvokeAndWait(_Context, simFilePathDest, null, fileCategory);

               DataModelHelper.SetProperty<DataReference>(_Context, modelDataRef, "File", simFileRefCopied);
               AssociateFileWithContainerCommand.InvokeAndWait(_Context, simFileRefCopied, _containerRefDestination);
			   
               if(System.IO.File.Exists(simFilePathDest + ".acmo"))
               {
                    var simMeshFileCategory = Addin.GetSimMeshFileRef(_Context);
                    var simMeshFileRefCopied = RegisterFileCommand.InvokeAndWait(_Context, simFilePathDest + ".acmo", null, simMeshFileCategory);
                    DataModelHelper.SetProperty<DataReference>(_Context, modelDataRef, "MeshFile", simMeshFileRefCopied);
                    AssociateFileWithContainerCommand.InvokeAndWait(_Context, simMeshFileRefCopied, _containerRefDestination);
				}

                // This moves the CAD work files out of the source work folder. So when CopyFiles
                // later reaches its own CAD copy, only what was not moved remains there.
                MoveModelRelatedFiles();

                var connectionCopiedRef = ProjectSchematicHelper.GetDataReferencesByType((IQueryContext)_Context, _containerRefDestination, "SimulationConnection").First();
                var connection = Addin.GetSimulationConnectionObject((IQueryContext)_Context, connectionCopiedRef);
                // A destination connection that is not running is started once. The database is
                // opened in it and its parameter set is cached in the static list. The editor is
                // then closed again, so it is left as it was found.
                if (!connection.IsRunning())
                {
                    ExternalProcessHandlers.StartSimulationAndOpenDatabase(_Context, modelDataRef, connection, true);
                    if(!connection.MechanicalApplicationApi.IsDSDBOpen(simFilePathDest))
                    {
                        connection.MechanicalApplicationApi.OpenDSDB(simFilePathDest, FormatUtilities.FormatProjectAndDesignPointNameForRsm());
                        ParameterHelper.SetParameterVisibilityInMechanical(CurrentContext.AsQueryContext, connection, modelDataRef);
                    }
                    // The arguments -1 and true are passed through as they stand. The result
                    // replaces whatever the static list held before.
                    Addin.StaticHelper._listCreateParamArgs = connection.MechanicalApplicationApi.FilterParameterSet(-1, true);
                    ExternalProcessHandlers.CloseSimulationEditor(_Context, modelDataRef.Container, connection);
                }
            }
            return simFilePathDest;
        }

        /// <summary>
        /// Moves the source system's CAD work files to the destination system folder. The order is:
        /// unregister the assembled files, copy, move, then register them again at the new place.
        /// </summary>
        protected void MoveModelRelatedFiles()
        {
            var systemIDSource = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            var modelDirUniqueSystemOnSystemCreation = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);

            var fileManager = _Context.Project.FileManager;

            //Redirect the WorkDir to the active system id of the current system container
            var sourceModelDir = fileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            var sourceCADDirectory = sourceModelDir + Path.DirectorySeparatorChar + systemIDSource;

            if (!Directory.Exists(sourceCADDirectory) || Melmedex.Utilities.FileSystem.IsDirectoryEmpty(new DirectoryInfo(sourceCADDirectory)) )
                return;

            //Before we move the Model related files, We will unregister the Assembled Files associated with CAD from the 
            //Systems domain. Also RC will lose reference to these files, which will be registered for new CAD Models.
            HandleUnregistrationOfCADMaterialsFile(sourceCADDirectory);

            var destCADDirectory = sourceModelDir + Path.DirectorySeparatorChar + modelDirUniqueSystemOnSystemCreation;

            CopyAssembledFiles();

            //Create Directories to delete
            List<string> directoriesToDelete = new List<string>();
            // This must be built the same way as the paths from Directory.GetDirectories.
            // MoveFilesRecursively matches it by exact string comparison, not by normalized path.
            var assembledFileDirPath = Path.Combine(sourceCADDirectory, "AssembledModel");
            directoriesToDelete.Add(assembledFileDirPath);

            // AssembledModel is deleted instead of moved; CopyAssembledFiles has already run
            // above. Every other source folder is left in place after its files are moved.
            MoveFilesRecursively(sourceCADDirectory, destCADDirectory, directoriesToDelete);

            //When we replace with the new CAD Model, We need to register the Assembled Files again, This is because RC will
            //not have reference of them to delete.
            HandleRegistrationOfCADMaterialsFile(destCADDirectory);
        }

        private void MoveFilesRecursively(string modelDirSource, string modelDirDest, List<string> directoriesToDelete)
        {
            //If we wish to delete the directories, we will do it here
            if (directoriesToDelete.Contains(modelDirSource))
            {
                // Errors are swallowed, so a failed delete leaves the folder behind and the move
                // goes on. The non-recursive Directory.Delete throws if anything is still inside.
                try
                {
                    DeletingContainer.DeleteFilesRecursively(_Context, modelDirSource);
                    if (Directory.Exists(modelDirSource))
                    {
                        Directory.Delete(modelDirSource);
                    }
                }
                catch (Exception)
                {

                }
                return;
            }

            //Also create the root directory, if it doesnt exist
            if (!Directory.Exists(modelDirDest))
                Directory.CreateDirectory(modelDirDest);

            string filename, destFilePath;
            foreach (string srcFilePath in Directory.GetFiles(modelDirSource))
            {
                filename = Path.GetFileName(srcFilePath);
                destFilePath = Path.Combine(modelDirDest, filename);
                Melmedex.Utilities.FileSystem.MoveFile(srcFilePath, destFilePath, DuplicateFileResolvePolicy.Overwrite);
            }

            string processedDirectoryName, childDestinationDirectory;
            foreach (string childDirectory in Directory.GetDirectories(modelDirSource))
            {
                processedDirectoryName = childDirectory.TrimEnd(Path.DirectorySeparatorChar);
                // Keeps only the last path segment, so the child folder keeps its name under the
                // destination.
                processedDirectoryName = processedDirectoryName.Substring(processedDirectoryName.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                childDestinationDirectory = Path.Combine(modelDirDest, processedDirectoryName);
                MoveFilesRecursively(childDirectory, childDestinationDirectory, directoriesToDelete);
            }
        }

        /// <summary>
        /// In the Copy Paste Mode, Once a dependency of three containers B has on container A, is established
        /// While establishing the same for the container C, System changes the SystemIDs between B and A and makes them
        /// equivalent to that of A and C. After this, Native would call the ReplaceWith(C,A). Since their SystemIds are equal,
        /// and Connectionstate is not initialized. ReplaceWithoperation is being halted, Hence we added the following mechanism
        ///  to update the the ConnectionState manually based on the RunningState of the associated Mechanical instance.
        /// </summary>
        protected override void UpdateConnectionInfo()
        {
            // Handing over the connection from the source container. The destination connection,
            // and the application manager when it owns the process, take over before the source
            // connection's process link is disposed.
            var connectionState = Addin.GetSimulationConnectionObject((IProtectedContext)_Context, _containerRefSource);
            if (connectionState.IsRunning())
            {
                var connectionDestination = Addin.GetDataObject<SimulationConnection>(_containerDestination);
                connectionDestination.SetMechanicalConnectionData(connectionState.CallbackContext, connectionState.ProcessConnection);
                connectionDestination.IsConnectionHandledByApplicationManager = connectionState.IsConnectionHandledByApplicationManager;
                if (connectionState.IsConnectionHandledByApplicationManager)
                    Addin.StaticHelper.ApplicationManager.ChangeContainerForApplication(_containerRefSource, _containerRefDestination);
                // Disposed last, after the destination holds the callback context and the process
                // connection.
                connectionState.DisposeProcessConnection(false);
            }
        }
    }
}
