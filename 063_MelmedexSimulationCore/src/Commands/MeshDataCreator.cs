/*
 * Produces the transfer data a downstream system asks for from a mechanical simulation model,
 * chosen by a requested transfer type string. CreateData opens a batch-mode helper scope over the
 * container and has the simulation connection write a mesh or related file for that type. It then
 * records the output under a write lock, finds or creates a GeneralMesh data object, swaps in a
 * newly registered file and stores the unit system. Three requested types return early through the
 * static helpers instead. Engineering data gathers cached source files into a set, model-generated
 * mesh saves the model database as version 3 transfer files (optionally backing up prior files),
 * and PMDB exports the assembly geometry into a .pmdb file.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Simulation.Core.Commands;
using System.IO;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Only CreateData is an instance member; the other members are static and internal, so other
    /// code in the assembly can call them without an instance.
    /// </summary>
    internal class MeshDataCreator : DataTransferCreator
    {
        /// <summary>
        /// transferDataType doubles as the mesh file name. It selects the branch below and, after
        /// one branch renames it, names the output record, the data object prefix and the file
        /// type. Throws InvalidOperationException when no file is written or the file type cannot
        /// be resolved.
        /// </summary>
        public override DataReference CreateData(IFullContext context, DataContainerReference container, string transferDataType)
        {
            string meshFileName = transferDataType;
            string meshFile = null;
            // Stays null except in the HDF5 branch, and whatever it holds is written to the mesh
            // data object's unit system at the end, so the other branches store null there.
            string unitSystem = null;

            DataSourceHelper helper = new DataSourceHelper(context);

            if (string.IsNullOrEmpty(meshFile))
            {
                // The mechanical model is looked up in the given container, but the simulation
                // connection is looked up in the model's own container, so the two containers may
                // differ.
                DataReference modelRef = helper.GetEntity(container, SimulationSetupCommandConstants.DataTypes.MechanicalModel);
                DataReference connection = helper.GetEntity(modelRef.Container, SimulationInfrastructureDataConstants.DataTypes.SimulationConnection);
                SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connection);
                string meshOptionsDescription = null;

                // All mesh-writing calls and the early returns run inside this scope, so the
                // helper is disposed before the method returns or throws further down.
                using (var scopeAPIInteractionHelper = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, container, true))
                {
                    // When the assembly mesh is available it is written as a Fluent mesh and
                    // meshFileName is renamed, so the output record, data object lookup and file
                    // type below use the new name. Otherwise a CMDB file is saved through the
                    // connection.
                    if (meshFileName == "CMDBMesh")
                    {
                        if (connectionObject.MechanicalApplicationApi.GetAssemblyMesh())
                        {
                            string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, container);
                            // The output path is the active MECH add-in directory for the
                            // container's system; the other writing branches repeat this lookup.
                            string path = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
                            meshFile = connectionObject.MechanicalApplicationApi.WriteMeshFile(path, "AssemblyFluentMesh", string.Empty, 0);
                            meshFileName = "Imported FLUENT Mesh File Type";
                        }
                        else
                        {
                            meshFile = ExternalProcessHandlers.SaveCMDBFile(context, connection);
                        }
                    }
                    else if (meshFileName == "CAERepresentation")
                    {
                        var systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, container);
                        var dataRef = ProjectHierarchyHelpers.GetSimulationDataReference(helper.GetSimulationSetupEntityType(container), context, systemRef);
                        // The environment id stays 0 when no simulation data reference is found
                        // for the system.
                        int environmentId = 0;
                        if (dataRef != null)
                            environmentId = DataModelHelper.GetProperty<int>(context, dataRef, SimulationSetupCommandConstants.DataTypes.SplattedProperty.EnvironmentId);

                        string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, container);
                        string path = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
                        meshFile = connectionObject.MechanicalApplicationApi.WriteMeshFile(path, meshFileName, string.Empty, environmentId);
                    }
                    else if (meshFileName == TransferMechanicalFileTypeData.FileType.ANSYSHDF5Model)
                    {
                        var systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, container);
                        var dataRef = ProjectHierarchyHelpers.GetSimulationDataReference(helper.GetSimulationSetupEntityType(container), context, systemRef);
                        int environmentId = 0;
                        if (dataRef != null)
                            environmentId = DataModelHelper.GetProperty<int>(context, dataRef, SimulationSetupCommandConstants.DataTypes.SplattedProperty.EnvironmentId);

                        string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, container);
                        string path = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");

                        // The unit system comes from the first ModelOutputSettingsForACP reference
                        // in the model container, or is empty when there is none. It is passed to
                        // WriteMeshFile and later stored on the mesh data object.
                        var outputSettings = ProjectSchematicHelper.GetDataReferencesByType(context, modelRef.Container, "ModelOutputSettingsForACP").TryFirst();

                        unitSystem = outputSettings == null ? string.Empty : DataModelHelper.GetProperty<string>(context, outputSettings, "UnitSystem");
                        meshFile = connectionObject.MechanicalApplicationApi.WriteMeshFile(path, meshFileName, unitSystem, environmentId);
                    }
                    else if (meshFileName == TransferMechanicalFileTypeData.FileType.SimulationEngineeringData)
                    {
                        // This branch and the next two return their own data reference and skip
                        // the output record, the GeneralMesh lookup and the file registration
                        // below.
                        return UpdateEngineeringDataTransfer(context, modelRef);
                    }
                    else if (meshFileName == TransferMechanicalFileTypeData.FileType.SimulationModelGeneratedMesh)
                    {
                        return SetTransferFilesForModelAssembly(context, container, modelRef, connectionObject, true);
                    }
                    else if (meshFileName == TransferMechanicalFileTypeData.FileType.SimulationModelGeneratedPMDB)
                    {
                        return SetDataTransferFilesForPMDBTransfer(context, container, modelRef, connectionObject);
                    }
                    else
                    {
                        string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, container);
                        string path = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
                        // Any other type is written under its own name with an empty unit system
                        // and environment 0.
                        meshFile = connectionObject.MechanicalApplicationApi.WriteMeshFile(path, meshFileName, string.Empty, 0);
                    }

                    // The error text is read from the connection while the helper scope is still
                    // open.
                    if (string.IsNullOrEmpty(meshFile))
                    {
                        meshOptionsDescription = connectionObject.MechanicalApplicationApi.GetMeshGenerationErrorString(meshFileName);
                    }
                }

                // An empty file path ends the call here, using the connection's error text when it
                // has one and a generic message otherwise.
                if (string.IsNullOrEmpty(meshFile))
                {
                    // if we can't generated one, throw an error
                    if (!string.IsNullOrEmpty(meshOptionsDescription))
                    {
                        throw new InvalidOperationException(meshOptionsDescription);
                    }
                    else
                    {
                        throw new InvalidOperationException(Message.Format("Unable to generated mesh."));
                    }
                }


                // The generated output is recorded under the container's write lock, and only
                // after a file exists.
                using (context.ContainerWriteLock(container))
                {
                    OutputsGeneratedManager.RecordOutputGenerated(container, meshFileName);
                }
            }

            //Get existing Mesh Data Reference
            var meshFiles = ProjectSchematicHelper.GetDataReferencesByType(context, container, SimulationSetupCommandConstants.DataTypes.MechanicalMeshFile);
            DataReference meshDataReference = null;
            // Every reference whose name starts with meshFileName is visited and the last one
            // wins. For example, with names CAERepresentation1 and CAERepresentation2, the second
            // is used.
            if (meshFiles != null && meshFiles.Count() != 0)
            foreach(var meshFile1 in meshFiles)
                if (meshFile1.Name.StartsWith(meshFileName))
                    meshDataReference = meshFile1;

            //Generate new data reference if not generated before
            if (meshDataReference == null)
            {
                // The container object is fetched by key and cast with as, so an object of another
                // type yields null before the data object is created in it.
                var dataObjectContainer = context.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
                var meshDataObj = SimDataModelHelper.CreateDataObject<GeneralMesh>(context, meshFileName, dataObjectContainer);
                meshDataReference = meshDataObj.GetDataReference();
            }

            // The file type name is derived from the mesh name: CAERepresentation becomes
            // CAERepresentationFileType, while the renamed Fluent name is used unchanged.
            string filetype = meshFileName;
            if (filetype != "Imported FLUENT Mesh File Type")
                filetype += "FileType";

            var fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, filetype);
            if (fileTypeRef == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to get file type reference for {0} FileType", filetype));
            }

            var existingTransferFile = DataModelHelper.GetProperty<DataReference>(context, meshDataReference, TransferMechanicalFileTypeData.MeshProperty.TransferFile);
            if (existingTransferFile != null)
            {
                string location = DataModelHelper.GetProperty<string>(context, existingTransferFile, TransferMechanicalFileTypeData.ResultProperty.Location);
                // The previous transfer file is unregistered and cleared only when it still exists
                // on disk, differs from the new path and lies in the same design point directory.
                // Otherwise its reference is simply overwritten below.
                if (!string.IsNullOrEmpty(location) && System.IO.File.Exists(location) && location != meshFile && context.Project.FileManager.GetDesignPointDirectoryFromFile(location) == context.Project.FileManager.GetDesignPointDirectoryFromFile(meshFile))
                {
                    UnregisterFileCommand.InvokeAndWait(context, existingTransferFile, true, true);
                    DataModelHelper.SetProperty<DataReference>(context, meshDataReference, TransferMechanicalFileTypeData.MeshProperty.TransferFile, null);
                }
            }

            // The new file is registered with the resolved file type, associated with the
            // requesting container and set as the mesh's transfer file.
            var newTransferFile = RegisterFileCommand.InvokeAndWait(context, meshFile, null, fileTypeRef);
            AssociateFileWithContainerCommand.InvokeAndWait(context, newTransferFile, container);
            DataModelHelper.SetProperty<DataReference>(context, meshDataReference, TransferMechanicalFileTypeData.MeshProperty.TransferFile, newTransferFile);
            DataModelHelper.SetProperty<string>(context, meshDataReference, TransferMechanicalFileTypeData.ModelSetup.UnitSystem, unitSystem);

            return meshDataReference;
        }

        /// <summary>
        /// Clears the previous transfer files of a model-generated mesh object before new ones are
        /// set. The fixed backup set is the pmdb, acmo and pmdb.xml files named after the system id
        /// in the global MECH directory. For example, directory D and id S give D/S/S.pmdb,
        /// D/S/S.acmo and D/S/S.pmdb.xml. How old references are dropped depends on the object's
        /// version number.
        /// </summary>
        private static void BackupCurrentSimulationModelGeneratedMesh(IFullContext context, SimulationModelGeneratedMeshDataObject simulationModelGeneratedMeshDataObject)
        {
            DataContainerReference cReference = simulationModelGeneratedMeshDataObject.Container.ContainerReference;
            string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, cReference);
            string path = context.Project.FileManager.GetActiveGlobalAddinDirectoryPath("MECH");
            string pathWSID = Path.Combine(path, systemId);
            string pmdbFileName = Path.ChangeExtension(Path.Combine(pathWSID, systemId), ".pmdb");
            string acmoFileName = Path.ChangeExtension(Path.Combine(pathWSID, systemId), ".acmo");
            string agfFileName = pmdbFileName + ".xml";

            BackupMoveHelper backupMoveHelper = new BackupMoveHelper(context);
            backupMoveHelper.BackupFiles(new List<string> { pmdbFileName, acmoFileName, agfFileName });

            // A missing mesh or geometry file type throws here, after the backup but before any
            // transfer reference is changed.
            var meshFileTypeRef = GetFileTypeQuery.InvokeAndWait(context, TransferMechanicalFileTypeData.FileType.StandardMeshFileType);
            if (meshFileTypeRef == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to get file type reference for {0} FileType", TransferMechanicalFileTypeData.FileType.StandardMeshFileType));
            }

            var acmoFileTypeRef = GetFileTypeQuery.InvokeAndWait(context, TransferMechanicalFileTypeData.FileType.GeometryFileType);
            if (acmoFileTypeRef == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to get file type reference for {0} FileType", TransferMechanicalFileTypeData.FileType.GeometryFileType));
            }
           
            // Version 3 and above, the version SetTransferFilesForModelAssembly writes, only
            // clears the TransferFiles list without unregistering its files.
            if (simulationModelGeneratedMeshDataObject.VersionNumber > 2)
            {
                DataModelHelper.SetProperty<IEnumerable<DataReference>>(context, simulationModelGeneratedMeshDataObject.GetDataReference(), TransferMechanicalFileTypeData.ModelSetup.TransferFiles, null);
            }
            else if (simulationModelGeneratedMeshDataObject.VersionNumber == 2)
            {
                // Version 2 keeps a list. A file in it is disassociated and unregistered only if
                // it exists, is not one of the backed-up pmdb or acmo paths, and shares a design
                // point directory with one of them.
                var transferFilesRef = simulationModelGeneratedMeshDataObject.TransferFiles;
                if (transferFilesRef != null)
                {
                    foreach (DataReference transferFileRef in transferFilesRef)
                    {
                        string location = DataModelHelper.GetProperty<string>(context, transferFileRef, TransferMechanicalFileTypeData.ResultProperty.Location);
                        if ((!String.IsNullOrEmpty(location)) && System.IO.File.Exists(location) && (location != pmdbFileName) && (location != acmoFileName) &&
                            ((context.Project.FileManager.GetDesignPointDirectoryFromFile(location) == context.Project.FileManager.GetDesignPointDirectoryFromFile(pmdbFileName)) ||
                            (context.Project.FileManager.GetDesignPointDirectoryFromFile(location) == context.Project.FileManager.GetDesignPointDirectoryFromFile(acmoFileName))))
                        {
                            DisassociateFileWithContainerCommand.InvokeAndWait(context, transferFileRef, cReference);
                            UnregisterFileCommand.InvokeAndWait(context, transferFileRef, true, true);
                        }
                        // For any pmdb entry whose file no longer exists, a leftover .xml sidecar
                        // is moved to backup, whether or not the entry was unregistered above.
                        if (Path.GetExtension(location) == ".pmdb")
                        {
                            string agfFile = location + ".xml";
                            if (System.IO.File.Exists(agfFile) && (!System.IO.File.Exists(location)))
                                context.Project.FileManager.MoveFileToBackup(agfFile);
                        }
                    }

                    DataModelHelper.SetProperty<IEnumerable<DataReference>>(context, simulationModelGeneratedMeshDataObject.GetDataReference(), TransferMechanicalFileTypeData.ModelSetup.TransferFiles, null);
                }
            }
            else
            {
                // Older versions hold a single TransferFile, which is unregistered without further
                // checks. Its .xml sidecar is moved to backup if the pmdb is gone, and deleted if
                // the move left it in place, ignoring IO errors.
                var transferFileRef = simulationModelGeneratedMeshDataObject.TransferFile;
                if (transferFileRef != null)
                {
                    string location = DataModelHelper.GetProperty<string>(context, transferFileRef, TransferMechanicalFileTypeData.ResultProperty.Location);
                    UnregisterFileCommand.InvokeAndWait(context, transferFileRef, true, true);
                    string agfFile = location + ".xml";
                    if (System.IO.File.Exists(agfFile) && (!System.IO.File.Exists(location)))
                    {
                        context.Project.FileManager.MoveFileToBackup(agfFile);
                        if (System.IO.File.Exists(agfFile))
                        {
                            try { System.IO.File.Delete(agfFile); }
                            catch (System.IO.IOException) { }
                        }
                    }
                    DataModelHelper.SetProperty<DataReference>(context, simulationModelGeneratedMeshDataObject.GetDataReference(), "TransferFile", null);
                }
            }
        }

        /// <summary>
        /// Exports the assembly geometry into a pmdb named after the system, with spaces turned
        /// into hyphens, in the directory of the model's simulation file. For example, system
        /// Static Structural gives Static-Structural.pmdb. The file is registered without a file
        /// type, associated with the model container and set as the PMDB data object's
        /// TransferFile.
        /// </summary>
        internal static DataReference SetDataTransferFilesForPMDBTransfer(IFullContext context, DataContainerReference container, DataReference modelRef, SimulationConnection connectionObject)
        {
            var dataObj = DataTransferHelper.FindSimulationModelGeneratedPMDBDataObject(context, modelRef.Container);
            string modelFullFileName = Path.GetDirectoryName(Addin.GetSimFileName(context, modelRef, null));
            var systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, container);
            var systemName = systemRef.Name.Replace(" ", "-"); 
            string pmdbFile = Path.Combine(modelFullFileName, systemName + ".pmdb");
            connectionObject.MechanicalApplicationApi.ExportGeometryASM(pmdbFile);
            var existingTransferFile = RegisterFileCommand.InvokeAndWait(context, pmdbFile, null, null);
            AssociateFileWithContainerCommand.InvokeAndWait(context, existingTransferFile, modelRef.Container);
            DataModelHelper.SetProperty<DataReference>(context, dataObj.GetDataReference(), "TransferFile", existingTransferFile);
            return dataObj.GetDataReference();
        }

        /// <summary>
        /// Fills the model-generated mesh data object with the model's AllowMeshing and unit system
        /// and with at most one transfer file, then marks it version 3 and up to date. The backup
        /// runs only when bBackupExisting is true, which CreateData passes.
        /// </summary>
        internal static DataReference SetTransferFilesForModelAssembly(IFullContext context, DataContainerReference container, DataReference modelRef, SimulationConnection connectionObject = null, bool bBackupExisting = false)
        {
            var dataObj = DataTransferHelper.FindSimulationModelGeneratedMeshDataObject(context, modelRef.Container);
            if (bBackupExisting)
            {
                BackupCurrentSimulationModelGeneratedMesh(context, dataObj);
            }

            bool allowMeshing = DataModelHelper.GetProperty<bool>(context, modelRef, CommandConstants.Data.AllowMeshing);
            dataObj.AllowMeshing = allowMeshing;
            string unitSystem = DataModelHelper.GetProperty<string>(context, modelRef, CommandConstants.Data.PrototypeUnitSystem);
            dataObj.UnitSystem = unitSystem;
            
            List<DataReference> existingMeshFiles = new List<DataReference>();
            string fName = Addin.GetSimFileName(context, modelRef, null);
            DataReference existingMeshFile = null;
            // With a connection, an empty name is passed to PrepareDatabaseForModelAssembly when
            // the database is modified, and the model is saved through SaveInvoker. The saved
            // file, or the model's File property if the save yields none, becomes the transfer
            // file. Without a connection, the file already registered under the simulation file
            // name is used.
            if (connectionObject != null)
            {
                if (connectionObject.MechanicalApplicationApi.IsMechanicalDatabaseModified())
                    fName = String.Empty;

                bool includeCAD = connectionObject.MechanicalApplicationApi.PrepareDatabaseForModelAssembly(fName);
                Output<DataReference> resultFile = new Output<DataReference>();
                SaveInvoker.InvokeAndWait(context, modelRef.Container, String.Empty, includeCAD, resultFile);
                existingMeshFile = resultFile.Get() ?? DataModelHelper.GetProperty<DataReference>(context, modelRef, CommandConstants.Data.File);
            }
            else
                existingMeshFile = GetRegisteredFileQuery.InvokeAndWait(context, fName);

            // A null result leaves the TransferFiles list empty rather than null.
            if (existingMeshFile != null)
                existingMeshFiles.Add(existingMeshFile);
            DataModelHelper.SetProperty<List<DataReference>>(context, dataObj.GetDataReference(), TransferMechanicalFileTypeData.ModelSetup.TransferFiles, existingMeshFiles);
            // Version 3 is the value BackupCurrentSimulationModelGeneratedMesh treats as the
            // list-only case on the next backup.
            DataModelHelper.SetProperty<int>(context, dataObj.GetDataReference(), TransferMechanicalFileTypeData.ModelSetup.VersionNumber, 3);
            DataModelHelper.SetProperty<bool>(context, dataObj.GetDataReference(), SimulationInfrastructureDataConstants.DataProperties.UptoDate, true);
            return dataObj.GetDataReference();
        }

        /// <summary>
        /// This overload resolves the mechanical model from a container and then delegates.
        /// </summary>
        internal static DataReference UpdateEngineeringDataTransfer(IFullContext context, DataContainerReference modelContainer)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            var modelRef = helper.GetEntity(modelContainer, SimulationSetupCommandConstants.DataTypes.MechanicalModel);
            return UpdateEngineeringDataTransfer(context, modelRef);
        }

        /// <summary>
        /// Returns null when the model container has no engineering data object. Otherwise it
        /// collects the cached source files for the three transfer types into a set, so a file
        /// reached from several sources appears once.
        /// </summary>
        internal static DataReference UpdateEngineeringDataTransfer(IFullContext context, DataReference modelRef)
        {
            var dataobj = DataTransferHelper.FindSimulationEngineeringDataObject(context, modelRef.Container);
            if (dataobj == null)
                return null;

            List<string> transferTypes = new List<string>() {
            Core.FEModel.FEModelConstants.SimulationFEModelDataTypes.EngineeringData,
            Core.CompositeComponent.CompositeComponentConstants.SimulationCompositeComponentDataTypes.CompositeEngineeringData,
            TransferMechanicalFileTypeData.MeshFileConstant.SimulationEngineeringData
            };

            var sources = ModelSourceHelper.GetCachedSources(context, modelRef, transferTypes);
           
            // The flag is set only when a source keyed as engineering data yields at least one
            // entry; in that case the model's EdaFile is not added.
            bool gotEngineeringData = false;
            Set<DataReference> filesToTransfer = new Set<DataReference>();
            foreach (var sourceType in sources)
            {
                foreach (var transferFile in sourceType.Value.Values)
                {
                    if (sourceType.Key == SimulationSetupCommandConstants.DataTypes.EngineeringData)
                        gotEngineeringData = true;
                    filesToTransfer.AddMany(transferFile);
                }
            }
            
            var edafileref = DataModelHelper.GetProperty<DataReference>(context, modelRef, "EdaFile");
            if (edafileref != null && !gotEngineeringData)
                filesToTransfer.Add(edafileref);
           
            // When data connections are present the files are written through
            // DataModelHelper.SetProperty; otherwise the object's TransferFiles is assigned
            // directly. In both cases the object is then marked up to date.
            if (dataobj.DataConnections != null && dataobj.DataConnections.Count > 0)
            {
                DataModelHelper.SetProperty<DataReferenceSet>(context, dataobj.GetDataReference(), TransferMechanicalFileTypeData.ModelSetup.TransferFiles, new DataReferenceSet(filesToTransfer));
            }
            else
            {
                dataobj.TransferFiles = new DataReferenceSet(filesToTransfer);
            }

            dataobj.UptoDate = true;
            return dataobj.GetDataReference();
        }

    }
}
