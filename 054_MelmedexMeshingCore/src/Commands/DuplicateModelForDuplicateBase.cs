/*
 * Duplicates a simulation model container into a new project container. CreateContainer creates
 * the destination container and resolves the source one, storing both in fields that every later
 * step reads, so it must run first. CreateDataObjects builds a matching empty data object in the
 * destination for each source object. CopyDataObjects copies container data and stops the
 * duplicate early by setting _Done in several cases: the source is an imported mesh, it has no
 * valid geometry, it has no mechanical model, or its model id is -1. The file helpers copy the
 * source MECH work directory and upstream .acmo/.pmdb mesh files and register them with the
 * destination container.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.AssemblyMeshing;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core.DataModel.Parameters;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core.Commands
{
  public class DuplicateModelForDuplicateBase : DuplicateModelBase
  {
    /// <summary>
    /// Source container object resolved in CreateContainer with an `as` cast, so it is null when
    /// the stored object is not a DataObjectContainer; CreateDataObjects calls GetAllDataObjects on
    /// it without a check.
    /// </summary>
    protected DataObjectContainer _containerSource;

    public DuplicateModelForDuplicateBase(DuplicateModel duplicateModel, IFullContext context) : base(duplicateModel, context)
    {
    }

    protected override void CreateContainer()
    {
      _containerDestination = Addin.CreateDataContainer("Melmedex.Meshing.Core.Addin:SimulationModel");
      // The new container is added under the duplicate model's Name and the same key later used to
      // look up the source container.
      _containerRefDestination = _Context.Project.AddContainer(_containerDestination, (_DuplicateModel).Name, MeshingStringConstants.szMagicKey);
      Output.SetIfNotNull((_DuplicateModel).CreatedContainer, _containerRefDestination);
      // The source reference is read only after the destination exists, and the source object is
      // fetched with the same key used to add the destination.
      _containerRefSource = (_DuplicateModel).Container;
      _containerSource = _Context.Project.GetContainerObject(_containerRefSource, MeshingStringConstants.szMagicKey) as DataObjectContainer;
      var OutputsModifying = new List<string>()
      {
        "MechanicalModel",
        "MeshingMesh"
      };
      // Both output kinds are signalled on the destination as soon as it is created, before any
      // data objects exist in it.
      StateSignaling.SignalOutputsGenerated(_Context, _containerRefDestination, OutputsModifying);
    }

    protected override void CreateDataObjects()
    {
      IEnumerable<DataObject> dataObjects = _containerSource.GetAllDataObjects();
      // The system class comes from the duplicate model's properties, not from the source
      // container, and is turned into the delimited type string used in the SystemTypeObject name.
      var systemClass = GetSystemClass(_DuplicateModel.AllSystemProperties);
      var systemType = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(systemClass);
      var systemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(_Context, "SystemType for " + systemType , _containerDestination);
      var systemDirLocation = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);

      // If the source is an imported mesh, its system container may be defined with a restricted physics type (a symmetry sector for example).
      // The destination system must have all physics system properties so that a full fluids system container can be created if needed
      // when exporting inputs (More Geometries, etc...)
      // we force ImportedFluids.
      if (Addin.IsItAnImportedMesh(_containerRefSource, _Context) && (systemClass.Property("PhysicsType") != "ImportedFluids"))
      {
        systemClass.ChangeProperty("PhysicsType", "ImportedFluids");
      }

      // Runs after the PhysicsType override so the initialised system type object sees
      // "ImportedFluids" for imported meshes.
      InitSystemTypeObject(_Context, systemClass, systemType, systemTypeObject, systemDirLocation);

      // Branches are tested in order, so an object whose type matches an earlier check never
      // reaches a later one. SystemTypeObject and DynamicParameterObject create nothing: the
      // destination SystemTypeObject was already created above, and a second one would otherwise
      // appear. Any type not listed triggers a debug assert and then an exception, which aborts
      // the rest of the loop.
      foreach (var item in dataObjects)
      {
        // Declared inside the loop and assigned only in the MeshingImportOptions branch.
        MeshingImportOptions master;
        if (item is ModelLevelDataObject)
        {
          SimDataModelHelper.CreateDataObject<ModelLevelDataObject>(_Context, "MechanicalModel", _containerDestination);
        }
        else if (item is SimulationConnection)
        {
          SimDataModelHelper.CreateDataObject<SimulationConnection>(_Context, "SimulationConnection", _containerDestination);
        }
        else if (item is SystemTypeObject)
        {
        }
        else if (item is MeshingMeshDataObject)
        {
          SimDataModelHelper.CreateDataObject<MeshingMeshDataObject>(_Context, "MeshingMeshDataObject", _containerDestination);
        }
        else if (item is GeneralMesh)
        {
          // GeneralMesh objects keep the source object's name, unlike the other kinds, which get
          // fixed names.
          SimDataModelHelper.CreateDataObject<GeneralMesh>(_Context, item.Name, _containerDestination);
        }
        else if (item is ContainerConnections)
        {
          SimDataModelHelper.CreateDataObject<ContainerConnections>(_Context, "ModelContainerConnections", _containerDestination);
        }
        else if (item is DynamicParameterObject)
        {
        }
        else if (item is LegacyDataBaseResumeData)
        {
          SimDataModelHelper.CreateDataObject<LegacyDataBaseResumeData>(_Context, SimDataModelHelper.szLegacyDataBaseResumeData, _containerDestination);
        }
        else if (item is OutputsGeneratedManager)
        {
          SimDataModelHelper.CreateDataObject<OutputsGeneratedManager>(_Context, SimDataModelHelper.szOutputsGeneratedManagerObject, _containerDestination);
        }
        else if (item is MeshingGeneratedMeshOutputProvider)
        {
          SimDataModelHelper.CreateDataObject<MeshingGeneratedMeshOutputProvider>(_Context, MeshingSchemaConstants.szMeshingGeneratedMeshOutputProvider, _containerDestination);
        }
        else if (item is GeneratedMeshOutputForAQWAModelProvider)
        {
          SimDataModelHelper.CreateDataObject<GeneratedMeshOutputForAQWAModelProvider>(_Context, GeneratedMeshOutputForAQWAModelProvider.szGeneratedMeshOutputForAQWAModelProvider, _containerDestination);                                 
        }
        else if (item is MeshingImportOptions)
        {
          master = SimDataModelHelper.CreateDataObject<MeshingImportOptions>(_Context, DataModel.StringConstants.MeshingSchemaConstants.szMeshingImportOptions, _containerDestination);
          MeshingImportOptions option = item as MeshingImportOptions;
          // Only the Source property is carried over to the new import options here, written
          // directly through the write context.
          CurrentContext.AsWriteContext.SetProperty(master.GetDataReference(), DataModel.StringConstants.MeshingSchemaConstants.szSource, option.Source);
        }
        else if (item is GeneralMeshAssemblyProperties)
        {
          SimDataModelHelper.CreateDataObject<GeneralMeshAssemblyProperties>(_Context, DataModel.StringConstants.MeshingSchemaConstants.szGeneralMeshAssemblyProperties, _containerDestination);
        }
        else if(item is MeshProperties)
        {
          SimDataModelHelper.CreateDataObject<MeshProperties>(_Context, DataModel.StringConstants.MeshingSchemaConstants.szMeshProperties, _containerDestination);
        }
        else
        {
          string rMsg = "DuplicateModel->CreateDataObjects Failed. Unknown DataObject : " + item.GetType().ToString();
          Debug.Assert(false, rMsg);
          throw new InvalidOperationException(rMsg);
        }
      }
    }

    protected override void CopyDataObjects()
    {
      // Container data is copied before any of the early exits, so every path below keeps it.
      CopyModelContainerData(_containerDestination, _containerSource);
      
      // Nothing to do if we are sourcing an imported mesh
      bool bIsItAnImportedMesh = Addin.IsItAnImportedMesh(_containerRefSource, _Context);
      // An imported mesh has no geometry to process, so the destination is signalled as refreshed
      // with outputs generated and the command is marked done.
      if (bIsItAnImportedMesh)
      {
        StateSignaling.SignalRefreshed(_Context, _containerRefDestination);
        StateSignaling.SignalOutputsGenerated(_Context, _containerRefDestination);

        _Done = true;
        return;
      }

      bool result = Addin.HasValidGeometry(_Context, _containerRefSource);
      // Without valid geometry the command is marked done without any refresh or output signal.
      if (!result)
      {
        _Done = true;
        return;
      }

      DataReference MechanicalModel = _DataSourceHelper.GetEntity(_containerRefSource, SimDataModelHelper.szMechanicalModelType);
      if (MechanicalModel == null)
      {
        _Done = true;
        return;
      }

      int nModelId = DataModelHelper.GetProperty<Int32>(_Context, MechanicalModel, SimDataModelHelper.szModelId);
      // A model id of -1 ends the command; any other id leaves _Done as it was.
      if (nModelId == -1)
      {
        _Done = true;
      }
    }

    protected override void CopyModelLevelDataObject(ModelLevelDataObject modelDest, ModelLevelDataObject modelSource)
    {
      // A null source leaves the destination model unchanged; otherwise exactly these five
      // properties are copied.
      if (modelSource == null)
      {
        return;
      }

      modelDest.Caption           = modelSource.Caption         ;
      modelDest.ModelId           = modelSource.ModelId         ;
      modelDest.PrototypeId       = modelSource.PrototypeId     ;
      modelDest.AttentionRequired = modelSource.AttentionRequired;                                                      
      modelDest.AttachType        = modelSource.AttachType      ;
    }

    protected override void CopySimulationConnectionData(SimulationConnection connectionDest, SimulationConnection connectionSource)
    {
      // Only the caption is copied between simulation connections.
      connectionDest.Caption = connectionSource.Caption;
    }

    /// <summary>
    /// Copies the source system's MECH work directory tree into the directory for the new system,
    /// skipping it when it is missing or empty and leaving out its AssembledModel subfolder.
    /// </summary>
    protected void CopyModelRelatedFiles()
    {
      string parentSystemId       = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
      var systemDirLocation = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
      string mechDirPath          = _Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath ("MECH");
      // Built by concatenation, for example a MECH path ".../MECH" and system id "SYS" give
      // ".../MECH/SYS".
      string sourceMechSystemDir  = mechDirPath + Path.DirectorySeparatorChar + parentSystemId;
      if (Directory.Exists(sourceMechSystemDir) && Melmedex.Utilities.FileSystem.IsDirectoryEmpty(new DirectoryInfo(sourceMechSystemDir)) == false)
      {
        string destMechSystemDir = mechDirPath + Path.DirectorySeparatorChar + systemDirLocation;
        List<string> directoriesToIgnore = new List<string>();
        string strAssembleModelDir = System.IO.Path.Combine(sourceMechSystemDir, "AssembledModel");
        // CopyFilesRecursively compares ignored folders as exact strings, so this path must be
        // built the same way as the paths returned by Directory.GetDirectories.
        directoriesToIgnore.Add(strAssembleModelDir);
        CopyFilesRecursively(sourceMechSystemDir, destMechSystemDir, directoriesToIgnore);
      }
    }

    /// <summary>
    /// Depth-first copy. A source folder is skipped only when its path string exactly matches an
    /// entry in directoriesToIgnore (List.Contains, case-sensitive). The destination folder is
    /// created before its files are copied.
    /// </summary>
    private void CopyFilesRecursively(string modelDirSource, string modelDirDest, List<string> directoriesToIgnore)
    {
      if (directoriesToIgnore.Contains(modelDirSource))
      {
        return;
      }

      if (!Directory.Exists(modelDirDest))
      {
        Directory.CreateDirectory(modelDirDest);
      }

      foreach (string filePath in Directory.GetFiles(modelDirSource))
      {
        var fileName = Path.GetFileName(filePath);
        var destFilePath = Path.Combine(modelDirDest, fileName);
        // Process file
        File.Copy(filePath, destFilePath, true);      
      }

      foreach (string directoryPath in Directory.GetDirectories(modelDirSource))
      {
        string cleanedDirPath = directoryPath.TrimEnd(Path.DirectorySeparatorChar);
        // Takes the last path segment as the folder name, for example "C:\a\b\Sub" gives "Sub",
        // which is then appended to the destination path.
        string internalDirName = cleanedDirPath.Substring(cleanedDirPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
        string newModelDirDest = Path.Combine(modelDirDest, internalDirName);
        CopyFilesRecursively(directoryPath, newModelDirDest, directoriesToIgnore);
      }
    }

    protected void CopyMeshRelatedFiles()
    {
      // Upstream generated mesh providers of the source container determine which mesh files get
      // copied.
      List<DataReference> upstreamGeneratedMeshes = GetUpstreamGeneratedMeshes(_Context, _containerRefSource);
      CopyGeneratedMeshFiles(upstreamGeneratedMeshes);
    }

    private void CopyGeneratedMeshFiles(List<DataReference> upstreamGeneratedMeshes)
    {
      var systemDirLocation = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
      string strDestSystemDir = _Context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirLocation, "MECH");
      // One list is shared across all meshes in the loop, so BuildUniqueFileNameToCopy receives
      // the names chosen for earlier meshes too.
      List<string> destinationFiles = new List<string>();

      foreach (DataReference current in upstreamGeneratedMeshes)
      {
        // Each upstream mesh gets its own folder, named after its container, under the destination
        // system's MECH directory.
        var meshingMeshContainerDir = Path.Combine(strDestSystemDir, current.Container.Name);
        ModelSourceHelper.PrepareForFileTransfer(_Context, meshingMeshContainerDir, new List<string> { ".acmo", ".pmdb", ".xml" });

        DataReference acmoFile = DataModelHelper.GetProperty<DataReference>(_Context, current, MeshingSchemaConstants.szACMOFile);

        // A missing file property, an empty location or a file absent on disk skips that file
        // silently; the same checks apply to the .pmdb file below.
        if (acmoFile != null)
        {
          string sourceAcmoFilePath = DataModelHelper.GetProperty<string>(_Context, acmoFile, MechanicalSchemaConstants.szLocation);
          if (!string.IsNullOrEmpty(sourceAcmoFilePath) && System.IO.File.Exists(sourceAcmoFilePath))
          {
            var destAcmoFilePath = ModelSourceHelper.BuildUniqueFileNameToCopy(meshingMeshContainerDir, sourceAcmoFilePath, destinationFiles);
            System.IO.File.Copy(sourceAcmoFilePath, destAcmoFilePath, true);

            DataReference fileType = GetFileTypeQuery.InvokeAndWait(_Context, MechanicalSchemaConstants.szStandardMeshFileType);
            // The copied .acmo is registered as a standard mesh file and associated with the
            // destination container, not with the source.
            DataReference fileRef = RegisterFileCommand.InvokeAndWait(_Context, destAcmoFilePath, null, fileType);
            AssociateFileWithContainerCommand.InvokeAndWait(_Context, fileRef, _containerRefDestination);
          }
        }

        DataReference pmdbFile = DataModelHelper.GetProperty<DataReference>(_Context, current, MeshingSchemaConstants.szPMDBFile);
        if (pmdbFile != null)
        {
          string sourcePmdbFilePath = DataModelHelper.GetProperty<string>(_Context, pmdbFile, MechanicalSchemaConstants.szLocation);
          if (!string.IsNullOrEmpty(sourcePmdbFilePath) && File.Exists(sourcePmdbFilePath))
          {
            string destPmdbFilePath = ModelSourceHelper.BuildUniqueFileNameToCopy(meshingMeshContainerDir, sourcePmdbFilePath, destinationFiles);
            File.Copy(sourcePmdbFilePath, destPmdbFilePath, true);

            // The .pmdb copy is registered with the geometry file type rather than the mesh type.
            DataReference fileType = GetFileTypeQuery.InvokeAndWait(_Context, MechanicalSchemaConstants.szGeometryFileType);
            DataReference fileRef = RegisterFileCommand.InvokeAndWait(_Context, destPmdbFilePath, null, fileType);
            AssociateFileWithContainerCommand.InvokeAndWait(_Context, fileRef, _containerRefDestination);
          }
        }
      }

      // Runs once, after all upstream meshes are processed.
      CopyAssembledFiles();
    }

    /// <summary>
    /// Scans the source dictionary for entries keyed exactly by the generated mesh output provider
    /// type name, and collects every data reference of that type from each listed container. It
    /// returns an empty list when none match.
    /// </summary>
    internal static List<DataReference> GetUpstreamGeneratedMeshes(IFullContext context, DataContainerReference containerReference)
    {
      SourceContainerDictionary sourceContainerDictionary = ProjectHierarchyHelpers.GetSourcesForContainer(context, containerReference);
      List<DataReference> generatedMeshes = new List<DataReference>();
      foreach (KeyValuePair<string, List<DataContainerReference>> current in sourceContainerDictionary)
      {
        if (current.Key.Equals(DataModel.StringConstants.MeshingSchemaConstants.szMeshingGeneratedMeshOutputProvider))
        {
          foreach (DataContainerReference current2 in current.Value)
          {
            IEnumerable<DataReference> dataReferencesByType = ProjectSchematicHelper.GetDataReferencesByType(context, current2, DataModel.StringConstants.MeshingSchemaConstants.szMeshingGeneratedMeshOutputProvider);
            generatedMeshes.AddRange(dataReferencesByType);
          }
        }
      }
      return generatedMeshes;
    }
  }
}
