/*
 * Mechanical-model variant of the duplicate. Its CopyFiles first exports the source's mechanical
 * database into the new system's model and project directories through the source's simulation
 * connection. It then registers the exported database file, and a separate mesh file when the
 * source saves one, on the destination model and container, copies transfer files for mechanical
 * or ACP systems, and finally copies the rest of the system folder.
 */
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Utilities;
using Melmedex.Simulation.Core.DataModel;
using System.IO;

namespace Melmedex.Simulation.Core.Commands
{
    public class DuplicateModelForDuplicateMechanicalModel : DuplicateModelForDuplicateBase
    {
        public DuplicateModelForDuplicateMechanicalModel(DuplicateModel duplicateModel, IFullContext context)
            : base(duplicateModel, context)
        { }
        protected override void CopyFiles()
        {
            CopyMechanicalDatabaseFromSource();
            CopyModelRelatedFiles();
        }
        /// <summary>
        /// The destination database file name comes from the first MechanicalModel in the
        /// destination container and the new system directory. Registration below refers to that
        /// same name, which is the target of the export.
        /// </summary>
        private void CopyMechanicalDatabaseFromSource()
        {
            DataReference srcModelRef = _DataSourceHelper.GetEntity(_containerRefSource, "MechanicalModel");
            var sysIdOriginal = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, srcModelRef.Container);
            var sysDirNewDestinationSystemDir = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
            DataReference destModelRef = ListOperations.First(Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                _Context, _containerRefDestination, "MechanicalModel"));
            string mechFileName = Addin.GetSimFileName(_Context, destModelRef, sysDirNewDestinationSystemDir);

            // dummy variable.. As of now Dont have any usage
            int msgLogLevel = -1;
            // The export arguments ask for orphans to be deleted and for compression, and carry
            // the new system's model and project directories.
            bool deleteOrphans = true;
            bool compress = true;

            var wbsysdir = _Context.Project.FileManager.GetActiveAddinDirectoryPath(
                sysIdOriginal, "MECH");
            var wbsysdirCopy = _Context.Project.FileManager.GetActiveAddinDirectoryPath(
                sysDirNewDestinationSystemDir, "MECH");

            string modelDir = DirectoryHelper.GetModelDirectory2(_Context, sysDirNewDestinationSystemDir);
            string projectDir = DirectoryHelper.GetProjectDirectory2(_Context, sysDirNewDestinationSystemDir);

            WB2ExportDBArgs exportDBArgs = new WB2ExportDBArgs(mechFileName, modelDir, projectDir, msgLogLevel, deleteOrphans, compress);

            ExportDBOnSource(exportDBArgs);

            DataReference simDBDataRef = Addin.GetSimFileRef(_Context);

            // A data transfer fileref is created which needs modelContainerRef to be created. Hence Create file first and set it to database obj.
            DataReference mechFileReference = RegisterFileCommand.InvokeAndWait(_Context, mechFileName, null, simDBDataRef);

            // The registered file becomes the destination model's File property and is then
            // associated with the destination container.
            Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty(_Context, destModelRef, "File", mechFileReference);

            AssociateFileWithContainerCommand.InvokeAndWait(_Context, mechFileReference, _containerRefDestination);

            // set mesh file 
            DataReference srcMeshProperties = ListOperations.TryFirst(Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                _Context, srcModelRef.Container, "SimulationMeshProperties"));
            // With no mesh properties on the source, or with saveMeshFileInSeparateFile false, no
            // mesh file is registered.
            if (srcMeshProperties != null)
            {
                
                bool saveMeshFileInSeparateFile = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<bool>(_Context, srcMeshProperties, "saveMeshFileInSeparateFile");
                if (saveMeshFileInSeparateFile)
                {
                    DataReference meshFileRef = Addin.GetSimMeshFileRef(_Context);
                    // The mesh file name is the database file name with ".acmo" appended.
                    DataReference meshFileReference = RegisterFileCommand.InvokeAndWait(_Context, mechFileName + ".acmo", null, meshFileRef);
                    Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty(_Context, destModelRef, "MeshFile", meshFileReference);
                    AssociateFileWithContainerCommand.InvokeAndWait(_Context, meshFileReference, _containerRefDestination);
                }
            }

            Addin.GetDataObject<SystemTypeObject>(_containerSource);
            // check if it is mechanical model 
            if (Addin.IsMechanicalModel(_DuplicateModel.AllSystemProperties) || Addin.IsACPSystem(_DuplicateModel.AllSystemProperties))
            {
                CopyandRegisterTransferFiles(srcModelRef, destModelRef, mechFileName);
            }
        }
        /// <summary>
        /// Exports nothing when the source has no SimulationConnection entity or the connection
        /// object cannot be obtained. Otherwise the source database files are backed up first, and
        /// the export runs inside the batch-mode helper's using scope with RunWB set to false, so
        /// the helper is disposed right after ExportDB returns.
        /// </summary>
        private void ExportDBOnSource(WB2ExportDBArgs args)
        {
            DataReference connectionRef = _DataSourceHelper.GetEntity(_containerRefSource, "SimulationConnection");
            if (connectionRef != null)
            {
                SimulationConnection connection = Addin.GetSimulationConnectionObject(_Context, connectionRef);
                if (connection != null)
                {

                    BackupCopyHelper backupCopier = new BackupCopyHelper(_Context, _containerRefSource, null);
                    backupCopier.BackupMechanicalDatabaseFiles();

                    WB2ExportDBResult retval = null;
                    bool RunWB = false; // dont launch mecahnical

                    using(new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(_Context,_containerRefSource, true, RunWB))
                    {
                        retval = (connection.MechanicalApplicationApi.ExportDB(args) as WB2ExportDBResult);
                    }                  
                    
                    // The export result is passed on so parameters are handled for the duplicate.
                    Addin.HandleParameterDuplicate(retval);
                }
            }
        }
    }
}
