using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.ProjectSchematic.Commands;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// <para>Import a mesh data file.  This action will delete the geometry container from the Mesh system and convert the
    ///  Mesh cell into a file container.  It is not possible to view meshes that are imported through this command in
    ///  the Meshing editor; however, the files imported can be transferred to downstream mesh consumers (such as CFX, FLUENT, etc.) by way
    ///  of normal component to component data transfer.</para>
    /// </summary>
    /// <example>
    /// <para>
    /// To import a data file into the mesh component with default optional parameter values:
    /// </para>
    /// <code>
    ///   mesh.Import(FilePath=r"C:\temp\data.cfx", MeshType="CFX")
    /// </code>
    /// </example>
    [Command("ImportMesh", Namespace = "Meshing", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.NORMAL)]
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "Import")]
    public class ImportMesh : CommandHelper
    {
        // Command parameter definitions.
        /// <summary>
        /// The system's container object that will import the mesh data file.
        /// </summary>
        [Parameter()]
        public DataContainerReference Model;
        /// <summary>
        /// The data file to be imported.
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FilePath;
        /// <summary>
        /// The type of mesh data file.
        /// </summary>
        [Parameter()]		// Optional.
        public MeshFileType MeshType;

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Model, string FilePath, MeshFileType MeshType)
        {
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, new ImportMesh { Model = Model, FilePath = FilePath, MeshType = MeshType }).Wait();
        }

        // Command entry point.
        public override void ExecuteCommand(IFullContext context)
        {
            // "Geometry" is passed as the node region name so that the downstream transfer does
            // not filter out the mesh zone.
            List<string> lstNoderegionName = new List<string>();
            lstNoderegionName.Add("Geometry");
            bool bSignalDirty = true;

            // Create the corresponding data objects for the simulaiton when container is created
            CreateModelContainer.CreateDataObjects(context, Model);

            // First, clean up existing imported mesh
            CleanTheImportedMesh(Model, context);

            // Next, set the new imported mesh
            SetTheImportedMeshFile(Model, context, FilePath, null, MeshType);

            // Change the physics type
            ChangeThePhysicsType(Model, context, "ImportedFluids");

            // Change the node region name so Mesh2CFX transfer DP won't filter the mesh zone.
            ProjectSchematic.Commands.SetInternallyProvidedDataCommand.InvokeAndWait(context, Model, lstNoderegionName, bSignalDirty);

            // Rename the cell
            RenameCellForContainer(Model, context, "Imported Mesh");

            // The component is signaled refreshed with outputs generated, because the imported
            // file itself is the output; no mesh generation step runs.
            StateSignaling.SignalRefreshed(context, Model);
            StateSignaling.SignalOutputsGenerated(context, Model);
        }

        // Command parameter/option validation.
        public override void ValidateArguments(IFullContext context)
        {
            // Check that the system type is correct.
            string typeId = context.Project.GetContainerType(Model);

            // The exact type string is required; any other container fails before ExecuteCommand
            // runs.
            if (!typeId.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// this function cleans the existing imported mesh.
        /// This includes:
        /// 1) Delete the imported cfx file from IPDM and from disk
        /// 2) Remove the file reference DO on container
        /// 3) Remove the transfer file does
        /// </summary>
        /// <param name="Model">Mesh container</param>
        /// <param name="context">Current command execution context</param>
        public static void CleanTheImportedMesh(DataContainerReference Model, IFullContext context)
        {
            // Both flags are false, so a failure while unregistering a file propagates and aborts
            // the import.
            const bool ignoreExceptions = false;
            const bool ignoreValidity = false;

            // Query out CDB file reference
            IEnumerable<DataReference> _references = null;
            IEnumerable<DataReference> _refTransfModel = null;
            var _containerObj = (DataObjectContainer)context.Project.GetContainerObject(Model, MeshingStringConstants.szMagicKey);

            // Get the system object.
            Addin.GetDataObject<SystemTypeObject>(_containerObj);

            //update all files in a container read lock.  be sure to release the read lock before doing any disk I/O.
            using (context.ContainerReadLock(Model))    // Make sure we don't change the model while querying.
            {
                // Both queries run under the read lock, and the lock is released before the file
                // commands below touch the disk.
                _references = context.Project.GetDataReferencesByType(Model, "MeshingMesh");
                _refTransfModel = context.Project.GetDataReferencesByType(Model, "MechanicalMeshFile");
            }

            // With no MeshingMesh reference, the transfer file cleanup below is skipped as well,
            // even when a MechanicalMeshFile reference exists.
            if (!_references.IsEmpty())
            {
                var firstReference = _references.First();

                //     **** Remove Imported Mesh File Info **** 
                if (firstReference != null)
                {
                    var _cfxFileReference = DataModelHelper.GetProperty<DataReference>(context, firstReference, "ImportedMeshFile");

                    //     ==== remove and delete the Imported CDB File from Repository and Local Disk ====
                    if (_cfxFileReference != null)
                    {
                        var localFile = DataModelHelper.GetProperty<string>(context, _cfxFileReference, "Location");
                        if (!string.IsNullOrEmpty(localFile))
                        {
                            // Delete from local disk is handled by DisassociateFileWithContainerCommand
                            if (File.Exists(localFile))
                            {
                                // Disassociation runs before unregistering, and only when the file
                                // still exists on disk; a missing file skips both calls but the
                                // property below is still cleared.
                                DisassociateFileWithContainerCommand.InvokeAndWait(
                                                   context,
                                                   _cfxFileReference,
                                                   Model);
                                UnregisterFileCommand.InvokeAndWait(
                                                   context,
                                                   _cfxFileReference,
                                                   ignoreExceptions,
                                                   ignoreValidity);
                            }
                        }
                        _cfxFileReference = null;
                        // The ImportedMeshFile property is cleared whether or not the file was
                        // found on disk, so a stale reference never survives a cleanup.
                        DataModelHelper.SetProperty<DataReference>(context, firstReference, "ImportedMeshFile", _cfxFileReference);
                    }
                }

                //     **** Remove Mesh Transfer file **** 
                if (!_refTransfModel.IsEmpty())
                {
                    var firstModelReference = _refTransfModel.First();
                    var transferFR = DataModelHelper.GetProperty<DataReference>(context, firstModelReference, "TransferFile");

                    // Note: Don't delete transfer file from Local disk, because it doesn't download from Repository;
                    //       the file is just a temp file that we specified in SetTransferFile() [SetMeshTransferFile.cs] when
                    // registering the file.
                    if (transferFR != null)
                    {
                        // The transfer file is unregistered but not disassociated from the
                        // container, so it is not removed from local disk here.
                        UnregisterFileCommand.InvokeAndWait(
                                           context,
                                           transferFR,
                                           ignoreExceptions,
                                           ignoreValidity);
                        DataModelHelper.SetProperty<DataReference>(context, firstModelReference, "TransferFile", null);
                    }

                }


            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="model"></param>
        /// <param name="context"></param>
        /// <param name="localFile"></param>
        /// <param name="repoFile"> can be null </param>
        /// <param name="type"></param>
        public static void SetTheImportedMeshFile(DataContainerReference model, IFullContext context, string localFile,
                                                  DataReference repoFile,MeshFileType type)
        {
            IEnumerable<DataReference> _references = null;

            //update all files in a container read lock.  be sure to release the read lock before doing any disk I/O.
            using (context.ContainerReadLock(model))    // Make sure we don't change the model while querying.
            {
                _references = context.Project.GetDataReferencesByType(model, "MeshingMesh");
            }

            // there should only be one geometry in the contianer 
            if (_references.IsEmpty())
            {
                // An empty query leaves the container without an imported file and without an
                // error, even when a cleanup has just run.
                return;
            }

            // Only the first MeshingMesh reference is used; the container is expected to hold a
            // single one.
            var meshVMFileReferenceFormeshingmesh = _references.First();

            if (meshVMFileReferenceFormeshingmesh != null)
            {
                DataReference fileReference = null;

                // Each supported MeshFileType maps to its own file reference; any other value
                // throws before anything is registered, which leaves the earlier cleanup in place
                // with no new file.
                if (type == MeshFileType.CFX)
                {
                    fileReference = Addin.GetImportedCFX_MeshFileRef(context);
                }
                else if (type == MeshFileType.ICEM_CFD)
                {
                    fileReference = Addin.GetImportedICEM_CFD_MeshFileRef(context);
                }
                else if (type == MeshFileType.FLUENT)
                {
                    fileReference = Addin.GetImportedFLUENT_MeshFileRef(context);
                }
                else if (type == MeshFileType.POLYFLOW)
                {
                    fileReference = Addin.GetImportedPOLYFLOW_MeshFileRef(context);
                }
                else
                {
                    throw new Exception("Unknown MeshType");
                }

                // A null repoFile registers the local path; otherwise the repository reference is
                // registered and the local path is ignored. Either way the result carries the
                // type-specific reference chosen above.
                DataReference _refNewFile = (repoFile == null) ? (RegisterFileCommand.InvokeAndWait(context, localFile, null, fileReference)) : (RegisterFileCommand.InvokeAndWait(context, null, repoFile, fileReference));

                AssociateFileWithContainerCommand.InvokeAndWait(context, _refNewFile, model);

                DataModelHelper.SetProperty<DataReference>(context, meshVMFileReferenceFormeshingmesh, "ImportedMeshFile", _refNewFile);
                DataModelHelper.SetProperty<MeshFileType>(context, meshVMFileReferenceFormeshingmesh, "ImportedMeshFileType", type);

                // The transfer map on the generated mesh data object is assumed to exist whenever
                // a MeshingMesh reference is present.
                var mapVertex = DataTransferHelper.FindGeneratedMeshDataObject(context, model);
                foreach (var entry in mapVertex.transferDataMap)
                {
                    // Every transfer entry is marked out of date before regeneration, so
                    // GenerateTransferData rebuilds all of them from the new file instead of
                    // keeping data from the removed mesh.
                    entry.Value.UpToDate = false; //mark expired
                }

                DataTransferHelper.GenerateTransferData(context, model);
            }
        }

        /// <summary>
        /// Change the "physics type" of the system.
        /// </summary>
        /// <param name="dcrfModel"></param>
        /// <param name="context">Current command execution context.</param>
        /// <param name="physicsType">The new physics type.</param>
        public static void ChangeThePhysicsType(DataContainerReference dcrfModel, IFullContext context, string physicsType)
        {
            var containerObj = (DataObjectContainer)context.Project.GetContainerObject(dcrfModel, MeshingStringConstants.szMagicKey);

            // A missing container object returns silently, so neither the physics type of the
            // system object nor the system attribute is changed.
            if (containerObj == null)
            {
                // Failure:  The container object is not defined.
                return;
            }

            var _systemObject = Addin.GetDataObject<SystemTypeObject>(containerObj);
            if (_systemObject != null)
            {
                // Update the container physcis type
                _systemObject.PhysicsType = physicsType;
            }

            // get mesh component reference
            var drSystem = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, dcrfModel);

            // Change the system attribute
            ChangeSystemPhysicsType(context, drSystem, physicsType);
        }

        public static void ChangeSystemPhysicsType(IFullContext context, DataReference drSystem, string physicsType)
        {
            // The attribute dictionary is changed in place and then set again so that the change
            // is recorded in the data model.
            Dictionary<string, string> mapTypeAttributes = DataModelHelper.GetProperty<Dictionary<string, string>>(context, drSystem, "Attributes");

            // A PhysicsType attribute is only overwritten, never added; when the key is missing or
            // already equal, the property is not written back.
            if ((mapTypeAttributes.ContainsKey("PhysicsType") && (mapTypeAttributes["PhysicsType"] != physicsType)))
            {
                mapTypeAttributes["PhysicsType"] = physicsType;
                DataModelHelper.SetProperty<Dictionary<string, string>>(context, drSystem, "Attributes", mapTypeAttributes);
            }
        }

        public static void RenameCellForContainer(DataContainerReference dcr, IFullContext context, string strCaption)
        {
            // Every component of the container gets the same caption.
            ReadOnlyCollection<DataReference> lstComponents = ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, dcr, false);

            for (int nComponentCounter = 0; nComponentCounter != lstComponents.Count; ++nComponentCounter)
            {
                //set the cell name
                ProjectSchematic.Commands.RenameComponentCommand.InvokeAndWait(context, lstComponents[nComponentCounter], strCaption);
            }
        }

    }
}
