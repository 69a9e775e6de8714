/*
 * Specialises duplication for a mesh source through CopyFiles. First it exports the source model's
 * mechanical database into the destination system directory, using the meshing application session
 * of the source container. It then registers the resulting sim file, and a separate .acmo mesh
 * file when the source's MeshProperties request one, on the destination mechanical model and
 * container. Finally it copies mesh and model files through the base helpers.
 */
using System.Linq;
using Melviren.Meshing.RemoteItf;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core.Commands
{
  public class DuplicateModelForDuplicateMesh : DuplicateModelForDuplicateBase
  {
    public DuplicateModelForDuplicateMesh(DuplicateModel duplicateModel, IFullContext context) : base(duplicateModel, context)
    {
    }

    protected override void CopyFiles()
    {
      // The database export and registration run before the mesh and model file copies.
      CopyMechanicalDatabaseFromSource();
      CopyMeshRelatedFiles();
      CopyModelRelatedFiles();
    }

    private void CopyMechanicalDatabaseFromSource()
    {
      DataReference refMechnicalModel = _DataSourceHelper.GetEntity(_containerRefSource, MeshingSchemaConstants.szMechanicalModelType);

      // Get source system dir id (original dir)
      var systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, refMechnicalModel.Container);

      // Get destination dir
      var systemDirLocation = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);

      // First requires the destination to already hold a mechanical model object, which
      // CreateDataObjects creates from the source's ModelLevelDataObject.
      DataReference meshModel = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, MeshingSchemaConstants.szMechanicalModelType));

      string strSimFileRefFilename = Addin.GetSimFileName(_Context, meshModel, systemDirLocation);
      int nDBFileType = -1;
      bool bMeshOnly = true;
      bool bVolumeNames = true;

      string strSourceAddinCacheDir = _Context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
      string strDestAddinCacheDir = _Context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirLocation, "MECH");


      // Get DBs
      string strDestModelDir = DirectoryHelper.GetModelDirectory2(_Context, systemDirLocation);
      string strDestProjDir = DirectoryHelper.GetProjectDirectory2(_Context, systemDirLocation);

      // Export arguments pair the destination sim file name with the destination model and project
      // directories, so the source session writes its database straight into the new system.
      WB2ExportDBArgs wb2ExportDBArgs = new WB2ExportDBArgs(strSimFileRefFilename, strDestModelDir, strDestProjDir, nDBFileType, bMeshOnly, bVolumeNames);

      ExportDBOnSource(wb2ExportDBArgs);

      DataReference fileType = Addin.GetSimFileRef(_Context);
      // The sim file is registered, set as the destination model's File property and associated
      // with the destination container after the export, whether or not ExportDBOnSource actually
      // exported.
      DataReference fileRef = RegisterFileCommand.InvokeAndWait(_Context, strSimFileRefFilename, null, fileType);
      DataModelHelper.SetProperty<DataReference>(_Context, meshModel, DataModel.StringConstants.MeshingSchemaConstants.szFile, fileRef);
      AssociateFileWithContainerCommand.InvokeAndWait(_Context, fileRef, _containerRefDestination);

      // Export all Mesh Part
      DataReference meshPropObject = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, refMechnicalModel.Container, MeshingSchemaConstants.szMeshProperties));
      // With no MeshProperties object in the source, or with saveMeshFileInSeparateFile false, no
      // separate mesh file is registered.
      if (meshPropObject != null)
      {
        var saveMeshFileInSeparateFile = DataModelHelper.GetProperty<bool>(_Context, meshPropObject, "saveMeshFileInSeparateFile");
        if (saveMeshFileInSeparateFile)
        {
          DataReference meshFileType = Addin.GetSimMeshFileRef(_Context);
          // The separate mesh file name is the sim file name with ".acmo" appended.
          DataReference fileMeshRef = RegisterFileCommand.InvokeAndWait(_Context, strSimFileRefFilename + ".acmo", null, meshFileType);
          DataModelHelper.SetProperty<DataReference>(_Context, meshModel, DataModel.StringConstants.MeshingSchemaConstants.szMeshFile, fileMeshRef);
          AssociateFileWithContainerCommand.InvokeAndWait(_Context, fileMeshRef, _containerRefDestination);
        }
      }

    }

    /// <summary>
    /// Exports only when the source has a simulation connection entity that resolves to a
    /// SimulationConnection object; otherwise nothing is backed up or exported.
    /// </summary>
    private void ExportDBOnSource(WB2ExportDBArgs args)
    {
      DataReference refSimulationConnection = _DataSourceHelper.GetEntity(_containerRefSource, MeshingSchemaConstants.szSimulationConnectionType);
      if (refSimulationConnection != null)
      {
        SimulationConnection simConnection = Addin.GetSimulationConnectionObject(_Context, refSimulationConnection);
        if (simConnection != null)
        {
          // Backup Model and Backup Mechanical database files (_Backup folder)
          BackupCopyHelper backupHelper = new BackupCopyHelper(_Context, _containerRefSource, null);
          // Source database files are backed up before the export starts.
          backupHelper.BackupMechanicalDatabaseFiles();
          WB2ExportDBResult wb2ExportDBResult = null;
          bool log = false;
          // The using block keeps the batch-mode session open only around the ExportDB call and
          // disposes it afterwards.
          using (var ss = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(_Context, _containerRefSource, true, log))
          {
            wb2ExportDBResult = simConnection.MeshingApplicationApi.ExportDB(args);            
          }

          // Duplicate any renamed parameters
          Addin.HandleParameterDuplicate(wb2ExportDBResult);          
        }
      }
    }
    
  }
}
