/*
 * Builds a meshing container that duplicates a simulation container, then fills it from the
 * source. CreateContainer adds the destination container and records the source reference, which
 * every later step reads. CreateDataObjects then creates fresh destination objects under a read
 * lock on the source, and CopyModelContainerData copies chosen properties from source references
 * into those objects, so it needs them to exist first. CopyFiles copies the model database and the
 * working directory, registers the copied files on the destination model and may reopen the copy
 * to strip imported loads. RegisterCellIds and RefreshCellState then register ids on the
 * destination connection and signal its outputs.
 */
#region using Directives


#region Namespaces

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Melviren.Meshing.RemoteItf;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Xml;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Core.FileManagement.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Math;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core.DataModel.Parameters;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
#endregion
#endregion

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Provides the Command needed to replace the source container's mechanical model with the destination container's.
    /// </summary>
    public class ReplaceFromMechanicalModelToMesh : DuplicateModelBase
    {
        #region Constructors

        /// <summary>
        /// Just a passthrough constructor.
        /// </summary>
        public ReplaceFromMechanicalModelToMesh(DuplicateModel duplicateModel, IFullContext context)
            : base(duplicateModel, context)
        { }

        #endregion

        /// <summary>
        /// Because we do not have integration with mechanical at all in this command, we should not fail this command if the user doesn't have a Mechanical License
        /// since there is nothing to synchronize with meshing in this Operation - just a pure duplicate container.
        /// </summary>
        protected override void ThrowExceptionIfMechanicalHasNoLicense() { }

        /// <summary>
        /// Cleanup transfer connection links between the containers, to ensure that they don't get duplicated as well.
        /// Meshing has its own concept of the connection links, we do not need to keep it that way.
        /// </summary>
        protected override void CleanupTransferLinks() { }

        /// <summary>
        /// Remove the unnecessary load information in meshing database that doest not exist in Mechanical anymore.
        /// </summary>
        protected void RemoveUnnecessaryExternalLoadsInDestination(SimulationConnection connection)
        {
            // Gets the upstream containers of the source container, grouped by the packet type
            // each of them delivers.
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_Context, _containerRefSource);
            foreach (string packetType in sources.Keys)
            {
                foreach (DataContainerReference sourceContainerRef in sources[packetType])
                {
                    // Only packet types that the helper reports as external connections with
                    // imported loads are cleaned up; loads of any other packet type stay in the
                    // meshing database.
                    if (DataTransferHelper.IsExternalConnectionWithImportedLoadInMechanical(packetType))
                    {
                        // The load id is the upstream container name plus a category suffix. An
                        // ExternalTraceDataSetup packet from a container named X gives "XEcad",
                        // and any other packet type gives just "X".
                        string category = string.Empty;
                        if (packetType.Equals("ExternalTraceDataSetup"))
                        {
                            category = "Ecad";
                        }
                        // The imported loads are deleted on the meshing side before the matching
                        // data source id is unregistered from the connection.
                        connection.MeshingApplicationApi.DeleteImportedLoadsById(sourceContainerRef.Name + category, 0);
                        DataReference dataRef = _DataSourceHelper.GetEntity(sourceContainerRef, packetType, null);
                        connection.CellUnRegisterDSId(dataRef);
                    }
                }
            }
        }

        /// <summary>
        /// Create the New DataContainer for the duplicated container.
        /// </summary>
        protected override void CreateContainer()
        {
            // Create and Duplicate the Container.
            _containerDestination = Addin.CreateDataContainer("Melmedex.Meshing.Core.Addin:SimulationModel");
            // Adds the new container to the project under the name held in the duplicate model,
            // and hands the resulting reference back to that model.
            _containerRefDestination = _Context.Project.AddContainer(_containerDestination, _DuplicateModel.Name, MeshingStringConstants.szMagicKey);
            _DuplicateModel.CreatedContainer.SetIfNotNull(_containerRefDestination);
            // The source reference is assigned here, and CreateDataObjects, CopyDataObjects and
            // CopyFiles all read it, so this method must run before them.
            _containerRefSource = _DuplicateModel.Container;
            // Marks the model and mesh outputs as generated on the new container; RefreshCellState
            // sends the same signal again once the duplicate is finished.
            List<string> signalForOuputGeneration = new List<string>();
            signalForOuputGeneration.Add("MechanicalModel");
            signalForOuputGeneration.Add("MeshingMesh");
            StateSignaling.SignalOutputsGenerated(this._Context, _containerRefDestination, signalForOuputGeneration);
        }

        /// <summary>
        /// Duplicate All the data objects from the source container to the destination container.
        /// </summary>
        protected override void CreateDataObjects()
        {
            // The read lock on the source is held while its references are listed and the
            // destination objects are built, and the using block releases it even if a step
            // throws.
            using (CurrentContext.AsQueryContext.ContainerReadLock(_containerRefSource))
            {
                IEnumerable<DataReference> dataObjectReferences = CurrentContext.AsQueryContext.Project.GetAllDataReferences(this._containerRefSource);

                // The system class comes from the duplicate's system properties, and its delimited
                // type combination supplies the name of the new SystemTypeObject.
                TemplatesLoader.SystemClass targetSystemClass = GetSystemClass(_DuplicateModel.AllSystemProperties);

                string systemTypeName = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(targetSystemClass);
                SystemTypeObject entity = SimDataModelHelper.CreateDataObject<SystemTypeObject>(_Context, "SystemType for " + systemTypeName, _containerDestination);

                // The unique directory is derived from the same system properties that CopyFiles
                // and MoveModelRelatedFiles use later, so all three resolve the same folder.
                string systemUniqueDirectory = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);

                // Always replace with a destination version.
                InitSystemTypeObject(_Context, targetSystemClass, systemTypeName, entity, systemUniqueDirectory);
                // Always replace with a destination version.
                SimDataModelHelper.CreateDataObject<MeshingMeshDataObject>(this._Context, "MeshingMeshDataObject", this._containerDestination);
                // These output providers are created new for every duplicate and are never copied
                // from a source object.
                SimDataModelHelper.CreateDataObject<MeshingGeneratedMeshOutputProvider>(this._Context, "MeshingGeneratedMeshOutputProvider", this._containerDestination);
                SimDataModelHelper.CreateDataObject<Melmedex.Addins.Infrastructure.AssemblyMeshing.GeneratedMeshOutputForAQWAModelProvider>(_Context, "GeneratedMeshOutputForAQWAModelProvider", _containerDestination);

                // Mesh properties are created for the destination before the source objects are
                // scanned, independent of what the source holds.
                CreateModelContainer.CreateMeshProperties(_Context, _containerRefDestination);

                // Select DataObjects - copy if supported
                foreach (DataReference DataObject in dataObjectReferences)
                {
                    String name = DataObject.Type;

                    if (name.Contains("MechanicalModel")) // Mechanical Model
                    {
                        // Only an empty object is created here. CopyModelContainerData fills its
                        // properties later, and a second matching source reference would create a
                        // second destination object.
                        SimDataModelHelper.CreateDataObject<ModelLevelDataObject>(_Context, "MechanicalModel", this._containerDestination);
                    }
                    else if (name.Contains("SimulationConnection")) // Simulation Connection
                    {
                        // The connection is created empty as well; CopyModelContainerData later
                        // copies only its caption from the source.
                        SimDataModelHelper.CreateDataObject<SimulationConnection>(_Context, "SimulationConnection", this._containerDestination);
                    }
                    else if (name.Contains("MechanicalSystemType")) // System Type - always create a new one!
                    {
                        // Do nothing
                    }
                    else if (name.Contains("MechanicalMesh")) // Mechanical Mesh - always create a new one!
                    {
                        // Do nothing		
                    }
                    else if (name.Contains("LegacyDataBaseResumeData"))
                    {
                        //Do Nothing
                    }
                    else if (name.Contains("ContainerConnections")) // Container Connections
                    {
                        // The destination connections object is created empty, and
                        // CopyContainerConnections fills it with re-keyed copies of the source
                        // connections.
                        SimDataModelHelper.CreateDataObject<ContainerConnections>(_Context, "ModelContainerConnections", this._containerDestination);
                    }
                    else if (name.Contains("MechanicalMeshFile"))
                    {
                        // Do Nothing
                    }
                    else if (name.Contains("OutputsGeneratedManagerDataEntityType"))	// OutputsGeneratedManager
                    {
                        // OutputsGeneratedManager gets a fresh instance; CopyModelContainerData
                        // skips it, so nothing from the source manager is carried over.
                        SimDataModelHelper.CreateDataObject<OutputsGeneratedManager>(_Context, "OutputsGeneratedManagerObject", _containerDestination);
                    }
                    else if (name.Contains("SimulationEngineeringData") || name.Contains("SimulationModelGeneratedMesh") || name.Contains("SimulationImportOptions")
                        || name.Contains("CDBImportOptions") || name.Contains("SimulationMeshProperties") || name.Contains("SimulationModelGeneratedPMDB") || name.Contains("ModelOutputSettingsForACP"))
                    {
                        // Dont do anything.
                    }
                    else
                    {
                        // A source type that matches no branch gets no destination object, and the
                        // loop goes on with the next reference.
                        string message = "DuplicateModel->CreateDataObjects Failed. Unknown DataObject : " + DataObject.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Copy the data over from the Object References to the dataObjects on the Destination container.
        /// </summary>
        protected override void CopyDataObjects()
        {
            // Create a Copy of Model data from data important to Meshing alone like the meshfactory .fmin.
            // Copying of third party .fmin is only partially supported - so we expect quite some messages here.
            CopyModelContainerData(_containerDestination);

            // The model data copy above always runs. Each check below sets _Done and returns at
            // the first one that fails: invalid geometry, no source model, or a model id of -1.
            bool hasValidGeometry = MechanicalAddinHelper.HasValidGeometryForSimulation(_Context, _containerRefSource);
            if (!hasValidGeometry)
            {
                _Done = true;
                return;
            }

            DataReference mechanicalModel = _DataSourceHelper.GetEntity(_containerRefSource, MeshingStringConstants.SzMechanicalModel);
            if (mechanicalModel == null)
            {
                _Done = true;
                return;
            }

            // The model id is read from the source model's property; only the value -1 stops the
            // command here.
            int modelId = DataModelHelper.GetProperty<int>(_Context, mechanicalModel, MeshingStringConstants.SzModelId);

            if (modelId == -1)
            {
                _Done = true;
                // Model will not gets synced with Meshing if model doesn't exist in Mechanical.
                return;
            }
        }

        /// <summary>
        /// Copy the Model information from source container to destination container.
        /// </summary>
        /// <param name="containerDest">container destination.</param>
        /// <param name="containerSource">container source.</param>
        protected override void CopyModelContainerData(DataObjectContainer containerDest, DataObjectContainer containerSource = null)
        {
            // Each source reference is the first one of its type on the source container, as
            // chosen by TryFirst; a type with no reference leaves its variable unset.
            DataReference modelRefSource = null;
            DataReference connectionRefSource = null;
            DataReference meshRefSource = null;
            DataReference containerConnectionsSource = null;
            DataReference simulationMeshPropertiesSource = null;
            // Destination objects are matched by runtime type. When a type occurs more than once,
            // the last object found is kept, and each copy helper below gets at most one
            // destination object.
            IEnumerable<DataObject> DataObjectsDest = containerDest.GetAllDataObjects();

            ModelLevelDataObject modelDest = null;
            SimulationConnection connectionDest = null;
            MeshingMeshDataObject meshDest = null;
            ContainerConnections containerConnectionsDest = null;
            MeshProperties simulationMeshPropertiesDest = null;

            modelRefSource = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefSource, MeshingStringConstants.SzMechanicalModel));
            connectionRefSource = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefSource, MeshingStringConstants.SzSimulationConnection));
            meshRefSource = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefSource, MeshingStringConstants.SzMechanicalMesh));
            containerConnectionsSource = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefSource, MeshingStringConstants.SzContainerConnections));
            simulationMeshPropertiesSource = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefSource, MeshingStringConstants.SzSimulationMeshProperties));

            // SystemTypeObject, legacy GeneralMesh, parameter objects and output managers are
            // skipped, so none of them receives source data.
            foreach (DataObject dataObject in DataObjectsDest)
            {
                if (dataObject is ModelLevelDataObject)
                {
                    modelDest = dataObject as ModelLevelDataObject;
                }
                else if (dataObject is SimulationConnection)
                {
                    connectionDest = dataObject as SimulationConnection;
                }
                else if (dataObject is SystemTypeObject)
                {
                }
                else if (dataObject is MeshingMeshDataObject)
                {
                    meshDest = dataObject as MeshingMeshDataObject;
                }
                else if (dataObject is GeneralMesh) // legacy
                {
                    continue;
                }
                else if (dataObject is ContainerConnections)
                {
                    containerConnectionsDest = dataObject as ContainerConnections;
                }
                else if (dataObject is DynamicParameterObject)
                {
                    //Already tackled by changing the package to replicatable.
                    continue;
                }
                else if (dataObject is OutputsGeneratedManager)
                {
                    continue;
                }
                else if (dataObject is MeshingGeneratedMeshOutputProvider)
                {
                    continue;
                }
                else if (dataObject is MeshProperties)
                {
                    simulationMeshPropertiesDest = dataObject as MeshProperties;
                }
            }

            // ModelLevelDataObject
            this.CopyModelLevelDataObject(modelDest, modelRefSource);

            // SimulationConnection
            CopySimulationConnectionData(connectionDest, connectionRefSource);

            // MeshingMeshDataObject
            CopyMeshObject(meshDest, meshRefSource);

            // ContainerConnections
            CopyContainerConnections(containerConnectionsDest, containerConnectionsSource);

            // Simulation Mesh Properties
            CopySimulationMeshProperties(simulationMeshPropertiesDest, simulationMeshPropertiesSource);
        }

        /// <summary>
        /// Copy simulation mesh properties data object.
        /// </summary>
        /// <param name="meshPropertiesDest">simulation mesh properties dest</param>
        /// <param name="simulationMeshPropertiesSource">simulation mesh properties source</param>
        private void CopySimulationMeshProperties(MeshProperties meshPropertiesDest, DataReference simulationMeshPropertiesSource)
        {
	        // Only the flag for saving the mesh file separately is copied, and nothing happens
	        // when either side is missing.
	        if (meshPropertiesDest == null || simulationMeshPropertiesSource == null)
	        {
		        return;
	        }

            meshPropertiesDest.saveMeshFileInSeparateFile = DataModelHelper.GetProperty<bool>(this._Context, simulationMeshPropertiesSource, MeshingStringConstants.SzSaveMeshFileInSeparateFile);
        }
        /// <summary>
        /// Copy the model level data object of the source container to its destination container.
        /// </summary>
        /// <param name="modelDest">Destination Model</param>
        /// <param name="modelRefSource">Source Model</param>
        private void CopyModelLevelDataObject(ModelLevelDataObject modelDest, DataReference modelRefSource)
        {
            // Only the source is tested for null. The destination object is expected to have been
            // created earlier by CreateDataObjects, because its properties are set without a
            // check.
            if (modelRefSource == null)
            {
                return;
            }

            // Copies the caption, the paths, the file references, the ids and the flags one by
            // one. The File and MeshFile references still point at the source's files until
            // CopyMechanicalDatabase re-points them at the registered copies.
            modelDest.Caption = DataModelHelper.GetProperty<string>(_Context, modelRefSource, MeshingStringConstants.SzCaption);
            modelDest.FilePath = DataModelHelper.GetProperty<string>(_Context, modelRefSource, MeshingStringConstants.SzFilePath);
            modelDest.File = DataModelHelper.GetProperty<DataReference>(_Context, modelRefSource, "File");
            modelDest.MeshFile = DataModelHelper.GetProperty<DataReference>(_Context, modelRefSource, "MeshFile");
            // ModelId and PrototypeId copied here are the values that RegisterCellIds later
            // registers on the destination connection.
            modelDest.ModelId = DataModelHelper.GetProperty<int>(_Context, modelRefSource, MeshingStringConstants.SzModelId);
            modelDest.PrototypeId = DataModelHelper.GetProperty<int>(_Context, modelRefSource, MeshingStringConstants.SzPrototypeId);
            modelDest.AttentionRequired = DataModelHelper.GetProperty<bool>(_Context, modelRefSource, MeshingStringConstants.SzAttentionRequired);
            modelDest.AttachType = DataModelHelper.GetProperty<GeometryAttachType>(_Context, modelRefSource, MeshingStringConstants.SzAttachType);
        }

        /// <summary>
        /// Copy the Simulation Connection Data.
        /// </summary>
        /// <param name="connectionDest">Destination connection</param>
        /// <param name="connectionSource">Source connection</param>
        private void CopySimulationConnectionData(SimulationConnection connectionDest, DataReference connectionSource)
        {
            // Only the caption is copied, and neither argument is checked for null, so the source
            // connection and the destination connection must both exist.
            connectionDest.Caption = DataModelHelper.GetProperty<string>(_Context, connectionSource, MeshingStringConstants.SzCaption);
        }

        /// <summary>
        /// Copy the Mesh Object.
        /// </summary>
        /// <param name="dest">destination Mesh Object.</param>
        /// <param name="simulationMeshSource">source mesh object.</param>
        private void CopyMeshObject(GeneratedMeshDataObject dest, DataReference simulationMeshSource)
        {
            // The cast result is used without a check, so callers must pass a
            // MeshingMeshDataObject and a source reference.
            MeshingMeshDataObject meshDest = dest as MeshingMeshDataObject;
            meshDest.Caption = DataModelHelper.GetProperty<string>(_Context, simulationMeshSource, MeshingStringConstants.SzCaption);
            // The copied MeshId is registered on the destination connection by RegisterCellIds
            // whenever the mesh object is present.
            meshDest.MeshId = DataModelHelper.GetProperty<int>(_Context, simulationMeshSource, MeshingStringConstants.SzMeshId);
        }

        /// <summary>
        /// Copy the Container Connections Object.
        /// </summary>
        /// <param name="containerConnectionsDest">destination container connections.</param>
        /// <param name="containerConnectionsSource">source container connections.</param>
        private void CopyContainerConnections(ContainerConnections containerConnectionsDest, DataReference containerConnectionsSource)
        {
            // When the source has no connections object, the destination connections object keeps
            // no connections.
            if (containerConnectionsSource != null)
            {
                // Duplicate the connections
                Set<Connection> connectionSet = MechanicalAddinHelper.GetConnectionSet(_Context, containerConnectionsSource);
                // Each source connection gets a new key from its upstream entity through an
                // acquire call. The key is returned in the Output and written onto the connection
                // before the destination entry is added.
                foreach (Connection connection in connectionSet)
                {
                    ArgumentDictionary arguments = new ArgumentDictionary();
                    arguments.Add("DataType", connection.dataType);
                    Output<Guid> connectionKey = new Output<Guid>();
                    arguments.Add("ConnectionKey", connectionKey);
                    // The call is awaited, so the key is filled in before it is read below.
                    _Context.InvokeMethodAndWait(connection.upstreamEntity, MeshingStringConstants.SzAcquireDataConnection, arguments);
                    {
                        connection.connectionGuid = connectionKey.Get();
                        // An upstream container that was duplicated as well is swapped for its
                        // mapped counterpart. If the mapped container has no entity of the data
                        // type, the connection is dropped without notice.
                        if (_DuplicateModel.UpstreamContainerMap.ContainsKey(connection.container))
                        {
                            DataReference downStreamEntity = null;
                            IEnumerable<DataReference> downstreamCollection = null;
                            String dataType = connection.dataType;
                            // The mapped container is searched for entities of the connection's
                            // data type, and the first one found becomes the new upstream entity.
                            downstreamCollection = ProjectSchematicHelper.GetDataReferencesByType(_Context, _DuplicateModel.UpstreamContainerMap[connection.container], dataType);
                            if (downstreamCollection != null && !ListOperations.IsEmpty(downstreamCollection))
                            {
                                downStreamEntity = ListOperations.First(downstreamCollection);
                                if (downStreamEntity != null)
                                {
                                    containerConnectionsDest.AddConnection(_DuplicateModel.UpstreamContainerMap[connection.container], downStreamEntity, connection.dataType, connection.connectionGuid);
                                }
                            }
                        }
                        else
                        {
                            // A container that has no mapping keeps its original upstream
                            // container and entity, but the entry uses the newly acquired key.
                            containerConnectionsDest.AddConnection(connection.container, connection.upstreamEntity, connection.dataType, connection.connectionGuid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copy the Fluidflow or Fluids.fmdb files.
        /// </summary>
        protected override void CopyFiles()
        {
            // backup the files in Backup.zip
            ArgumentDictionary arguments = new ArgumentDictionary();
            // The source files are backed up before anything is copied, and the command waits for
            // the backup to finish.
            arguments.Add("Container", _containerRefSource);
            _Context.InvokeAsync("Simulation.BackupFiles", arguments).Wait();

            // If the source model has no File reference, the path stays empty, and
            // CopyMechanicalDatabase then skips every copy and registration step.
            DataReference mechanicalModelSource = _DataSourceHelper.GetEntity(_containerRefSource, MeshingStringConstants.SzMechanicalModel);
            DataReference fileRef = DataModelHelper.GetProperty<DataReference>(this._Context, mechanicalModelSource, MeshingStringConstants.SzFile);
            string filePathSource = "";
            if (fileRef != null)
            {
                filePathSource = DataModelHelper.GetProperty<string>(this._Context, fileRef, MeshingStringConstants.SzLocation);
            }

            // The returned file name is not used here; the method acts through its side effects on
            // the destination model and files.
            CopyMechanicalDatabase(mechanicalModelSource, fileRef, filePathSource);

            // Copy the working directory
            string parentSystemID = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            // The working folders live under the global work directory for the "MECH" key. With
            // root R, source system id S and unique directory U, the folder R/S is copied into
            // R/U.
            string systemUniqueDirectory = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
            string rootSystemDir = this._Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            string parentSystemDirectory = rootSystemDir + Path.DirectorySeparatorChar + parentSystemID;
            // Only an existing, non-empty source folder is copied. If CopyMechanicalDatabase has
            // already moved R/S to R/U, R/S is gone and this copy is skipped.
            if (Directory.Exists(parentSystemDirectory) && !FileSystem.IsDirectoryEmpty(new DirectoryInfo(parentSystemDirectory)))
            {
                string rootSystemDirDup = this._Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                string duplicateSystemDirectory = rootSystemDirDup + Path.DirectorySeparatorChar + systemUniqueDirectory;
                FileSystem.CopyDirectory(new DirectoryInfo(parentSystemDirectory), new DirectoryInfo(duplicateSystemDirectory), true, DuplicateFileResolvePolicy.Ignore);
            }
        }

        /// <summary>
        /// Copy the Mechanical database
        /// </summary>
        /// <param name="modelRefSource">Source modelRef.</param>
        /// <param name="simFileRef">Source database file reference.</param>
        /// <param name="simFilePathSource">Source database file path.</param>
        private string CopyMechanicalDatabase(DataReference modelRefSource, DataReference simFileRef, string simFilePathSource)
        {
            // Calculate the system's geometry location
            string systemSourceID = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            string systemGeometryDirectorySource = this._Context.Project.FileManager.GetActiveAddinDirectoryPath(systemSourceID, "MECH");

            // Calculate the system's geometry location
            string systemDestID = _DuplicateModel.AllSystemProperties[Melmedex.Meshing.Core.DataModel.StringConstants.MeshingStringConstants.SzUniqueSystemDirectoryName][0];
            string systemGeometryDirectoryDest = this._Context.Project.FileManager.GetActiveAddinDirectoryPath(systemDestID, "MECH");

            // This is the mechanical model of the destination container, created in
            // CreateDataObjects; the file name and the registered file references are attached to
            // it.
            DataReference meshingModelOriginal = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, MeshingStringConstants.SzMechanicalModel));

            // Calculate the FullFile Name that needs be written
            string duplicateFileName = Addin.GenerateSimFileName(_Context, meshingModelOriginal, systemDestID);

            // Write out the duplicate file.
            DataReference dataSimConnection = _DataSourceHelper.GetEntity(_containerRefSource, MeshingStringConstants.SzSimulationConnection);
            SimulationConnection conn = Addin.GetSimulationConnectionObject(_Context, dataSimConnection);

            // Stays true unless a running editor reports zero parameters; when no editor is
            // running, the reopening step below is always attempted.
            bool isModifiedModelInMechanical = true;

            // Generalize the system to not use the location.
            duplicateFileName = Addin.GenerateSimFileName(_Context, meshingModelOriginal, systemDestID);

            // Asks whether an editor is running on the source; the answer comes back through the
            // Output after the awaited call.
            Output<bool> isSimulationRunning = new Output<bool>();
            ArgumentDictionary argIsSimulationRunning = new ArgumentDictionary();
            argIsSimulationRunning.Add("Container", _containerRefSource);
            argIsSimulationRunning.Add("IsRunning", isSimulationRunning);
            _Context.InvokeAsync("Simulation.IsSimulationRunning", argIsSimulationRunning).Wait();
            // With an editor running, the source is saved to its current path first. The saved
            // file's location and reference then replace the inputs, so the copy below starts from
            // the saved file, and the editor is closed afterwards.
            if (isSimulationRunning.Get())
            {
                Output<DataReference> savedFileReference = new Output<DataReference>();
                ArgumentDictionary argSave = new ArgumentDictionary();
                argSave.Add("FilePath", simFilePathSource);
                argSave.Add("Model", _containerRefSource);
                argSave.Add("CreatedFile", savedFileReference);
                _Context.InvokeAsync("Simulation.Save", argSave).Wait();

                Output<int> parametersCount = new Output<int>();
                ArgumentDictionary argParametersCount = new ArgumentDictionary();
                argParametersCount.Add("Container", _containerRefSource);
                argParametersCount.Add("ParametersCount", parametersCount);
                _Context.InvokeAsync("Simulation.GetParametersCount", argParametersCount).Wait();
                // A running model that reports no parameters is not reopened after the copy.
                if (parametersCount.Get() == 0)
                {
                    isModifiedModelInMechanical = false;
                }

                simFilePathSource = DataModelHelper.GetProperty<string>(_Context, savedFileReference.Get(), MeshingStringConstants.SzLocation);
                simFileRef = savedFileReference.Get();
                ArgumentDictionary argCloseEditor = new ArgumentDictionary();
                argCloseEditor.Add("Container", _containerRefSource);
                _Context.InvokeAsync("Simulation.CloseSimulationEditor", argCloseEditor).Wait();
            }

            // Nothing below runs when the path is empty or already equals the destination name. In
            // that case no file is copied, registered or moved, and the database is not reopened.
            if (!String.IsNullOrEmpty(simFilePathSource) && simFilePathSource != duplicateFileName)
            {
                // Copy out the new file.
                FileSystem.CopyFile(simFilePathSource, duplicateFileName, DuplicateFileResolvePolicy.Ignore);
                // The companion mesh file name is formed by appending ".acmo", so "a.x" gives
                // "a.x.acmo", and it is copied only when it exists beside the source.
                if (File.Exists(simFilePathSource + ".acmo"))
                {
                    FileSystem.CopyFile(simFilePathSource + ".acmo", duplicateFileName + ".acmo", DuplicateFileResolvePolicy.Ignore);
                }

                // Remove file association for the original file
                if (simFileRef != null)
                {
                    ArgumentDictionary argFileUnregisterFile = new ArgumentDictionary();
                    argFileUnregisterFile.Add("Container", _containerRefSource);
                    _Context.InvokeAsync("Simulation.UnregisterFile", argFileUnregisterFile).Wait();
                }

                // The copied database is registered under the simulation file parent, and the
                // destination model's File property is pointed at the new registration.
                DataReference filep = Addin.GetSimFileRef(_Context);
                DataReference file = RegisterFileCommand.InvokeAndWait(_Context, duplicateFileName, null, filep);
                DataModelHelper.SetProperty<DataReference>(_Context, meshingModelOriginal, "File", file);
                // Associate the new file to the container
                AssociateFileWithContainerCommand.InvokeAndWait(_Context, file, _containerRefDestination);

                // The mesh file is registered only if the companion copy above produced it.
                if (File.Exists(duplicateFileName + ".acmo"))
                {
                    DataReference fileMeshp = Addin.GetSimMeshFileRef(_Context);
                    DataReference fileMesh = RegisterFileCommand.InvokeAndWait(_Context, duplicateFileName + ".acmo", null, fileMeshp);
                    DataModelHelper.SetProperty<DataReference>(_Context, meshingModelOriginal, MeshingStringConstants.SzMeshFile, fileMesh);
                    // Associate the new file to the container
                    AssociateFileWithContainerCommand.InvokeAndWait(_Context, fileMesh, _containerRefDestination);
                }

                // The working folder is moved or merged now, so the reopened database below finds
                // its related files under the duplicate's directory.
                MoveModelRelatedFiles();

                // The copy is reopened on the destination connection to filter parameters and
                // remove external loads, but only when no session is already running on that
                // connection.
                if (isModifiedModelInMechanical)
                {
                    DataReference dataReferenceForSimulationConnection = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, MeshingStringConstants.SzSimulationConnection));
                    SimulationConnection connection = Addin.GetSimulationConnectionObject(_Context, dataReferenceForSimulationConnection);
                    if (!connection.IsRunning())
                    {
                        // Starts a session on the destination model and opens the database; the
                        // open call below runs only if the session did not already open the
                        // duplicate file.
                        ExternalProcessHandlers.StartSimulationAndOpenDatabase(_Context, meshingModelOriginal, connection, true, false);
                        if (!connection.MeshingApplicationApi.IsDSDBOpen(duplicateFileName))
                        {
                            connection.MeshingApplicationApi.OpenDSDB(duplicateFileName);
                            // Register all parameter properties for meshing if applicable
                            ParameterHelper.SetParameterVisibilityInMeshing(CurrentContext.AsQueryContext, connection, meshingModelOriginal);
                        }

                        int featureId = -1;
                        Boolean confirmDuplicate = true;

                        // The filtered parameter set is stored in a static field on the helper,
                        // which is shared state that other code can read.
                        Addin.StaticHelper._listCreateParamArgs = connection.MeshingApplicationApi.FilterParameterSet(featureId, confirmDuplicate);

                        //Remove unnecessary external loads i.e ecad and mapdl loads in meshing
                        RemoveUnnecessaryExternalLoadsInDestination(connection);

                        // The editor is saved and closed only when the session reports changes,
                        // for example after loads were deleted; otherwise it is just closed.
                        if (connection.MeshingApplicationApi.IsMechanicalDatabaseModified())
                        {
                            ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(_Context, meshingModelOriginal.Container);
                        }
                        else
                        {
                            ExternalProcessHandlers.CloseSimulationEditor(_Context, meshingModelOriginal.Container, connection);
                        }
                    }
                }
            }

            // Returns the destination file name even when no copy took place.
            return duplicateFileName;
        }

        /// <summary>
        /// Move the Mesh files, needed files.
        /// </summary>
        protected void MoveModelRelatedFiles()
        {
            #region Move the Files, Needed, etc
            // Calculate the system's geometry location
            string parentSystemID = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            // Uses the same path scheme as CopyFiles, so with root R, source id S and unique
            // directory U the source folder is R/S and the target folder is R/U.
            string systemUniqueDirectory = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
            string rootSystemDir = this._Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            string parentSystemDirectory = rootSystemDir + Path.DirectorySeparatorChar + parentSystemID;
            if (Directory.Exists(parentSystemDirectory) && !FileSystem.IsDirectoryEmpty(new DirectoryInfo(parentSystemDirectory)))
            {
                string rootSystemDirDup = this._Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                string duplicateSystemDirectory = rootSystemDirDup + Path.DirectorySeparatorChar + systemUniqueDirectory;
                // When R/U does not exist the folder is moved, and R/S disappears. Otherwise its
                // contents are merged into R/U, and R/S stays in place.
                if (!Directory.Exists(duplicateSystemDirectory))
                {
                    Directory.Move(parentSystemDirectory, duplicateSystemDirectory);
                }
                else
                {
                    FileSystem.CopyDirectory(new DirectoryInfo(parentSystemDirectory), new DirectoryInfo(duplicateSystemDirectory), true, DuplicateFileResolvePolicy.Ignore);
                }
            }
            #endregion
        }

        /// <summary>
        /// Register the new cell ids on the container.
        /// </summary>
        protected override void RegisterCellIds()
        {
            // Model - currently no dependents
            ModelLevelDataObject model = Addin.GetDataObject<ModelLevelDataObject>(_containerDestination);

            // Mesh - currently no dependents
            MeshingMeshDataObject mesh = Addin.GetDataObject<MeshingMeshDataObject>(_containerDestination);

            // SimulationConnection - call This after all dependents are registered.
            DataReference conn = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, MeshingStringConstants.SzSimulationConnection));
            // The destination connection has to be found before any id can be registered on it.
            SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(_Context, conn);

            // Despite its name, this reference is the destination's mechanical model; all three
            // ids are registered against it.
            DataReference meshRef = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, MeshingStringConstants.SzMechanicalModel));

            // The model and prototype ids are always registered, so the model object must exist;
            // the mesh id is registered only when a mesh object is found.
            simulationConnection.CellRegisterDSId(model.ModelId, WB2CellType.eModelType, meshRef);
            simulationConnection.CellRegisterDSId(model.PrototypeId, WB2CellType.eModelType, meshRef);
            if (mesh != null)
            {
                simulationConnection.CellRegisterDSId(mesh.MeshId, WB2CellType.eModelType, meshRef);
            }
        }

        /// <summary>
        /// Update all incoming data connections to use the new container.
        /// </summary>
        protected override void UpdateConnectionInfo()
        {
        }

        /// <summary>
        /// Refreshs the replicated container's state.
        /// </summary>
        protected override void RefreshCellState()
        {
            // Force it to signal change, to instantly "reset" the replicated containers state to Not-SolutionExists.
            _Context.Project.SetContainsSignificantData(_containerRefDestination);

            // Geometry exists. - enable command
            StateHelper.SetStateWhenDuplicatedWithResults(_Context, _containerRefSource, _containerRefDestination);

            // Mesh exist - enable meshing Option.
            List<string> signalForOuputGeneration = new List<string>();
            // Repeats the output signal sent in CreateContainer, this time after the state has
            // been copied from the source.
            signalForOuputGeneration.Add("MechanicalModel");
            signalForOuputGeneration.Add("MeshingMesh");
            StateSignaling.SignalOutputsGenerated(this._Context, _containerRefDestination, signalForOuputGeneration);	// Signal model changed to update datapolicies.
        }
    }
}
