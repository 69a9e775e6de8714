#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Utilities;
using Melmedex.Core;
using Melviren.Simulation.RemoteItf;
using System.Linq;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.Reflection;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities.Collections;
#endregion

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Replace the current mechanical model with another
    /// </summary>
    public class ReplaceFromMeshToMechanicalModel : DuplicateModelBase
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="duplicateModel">Values collected by the DuplicateModel object</param>
        /// <param name="context">Command context</param>
        public ReplaceFromMeshToMechanicalModel(DuplicateModel duplicateModel, IFullContext context)
            : base(duplicateModel, context)
        {
        }
        #endregion

        /// <summary>
        /// This is left empty, so this conversion runs with no license check.
        /// </summary>
        protected override void ThrowExceptionIfMechanicalHasNoLicense()
        { }

        /// <summary>
        /// This is left empty, so no transfer links are cleaned up for this conversion.
        /// </summary>
        protected override void CleanupTransferLinks()
        { }

        /// <summary>
        /// Create the destination container
        /// </summary>
        protected override void CreateContainer()
        {
            _containerDestination = Addin.CreateDataContainer("Melmedex.Simulation.Core.Addin:SimulationModel");
            _containerRefDestination = _Context.Project.AddContainer(_containerDestination, _DuplicateModel.Name, SimulationStringConstants.szMagicKey);

            // The new container reference is handed back through the caller's output when one was
            // supplied.
            Output.SetIfNotNull<DataContainerReference>(_DuplicateModel.CreatedContainer, _containerRefDestination);

            _containerRefSource = _DuplicateModel.Container;

            List<string> outputEntityTypes = new List<string>() { "MechanicalModel", "MechanicalMesh" };
            // The outputs are signalled as soon as the container exists and again in
            // RefreshCellState.
            StateSignaling.SignalOutputsGenerated(_Context, _containerRefDestination, outputEntityTypes);
        }

        protected override void CreateDataObjects()
        {
            IEnumerable<DataReference> sourceContainerEntityList;
            Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.SystemClass sourceSystemClass;
            string delimitedSystemTypeCombination;
            SystemTypeObject sourceSystemTypeObject;
            string uniqueSystemDirectoryName;


            // The read lock covers only the enumeration of the source and the objects made from
            // it. The three objects after the block are always created, whatever the source holds.
            using (CurrentContext.AsQueryContext.ContainerReadLock(_containerRefSource))
            {
                sourceContainerEntityList = CurrentContext.AsQueryContext.Project.GetAllDataReferences(_containerRefSource);


                // Note: This is here for compatibility with Mechanical Schema. This is required by mechanical
                //        even though it isn't technically used.  Any mechanical solvers will ignore this.
                sourceSystemClass = Addin.GetSystemType2(_DuplicateModel.AllSystemProperties);
                delimitedSystemTypeCombination = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(sourceSystemClass);

                sourceSystemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(_Context, 
                    "SystemClass for " + delimitedSystemTypeCombination, _containerDestination);

                uniqueSystemDirectoryName = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
                InitSystemTypeObject(_Context, sourceSystemClass, delimitedSystemTypeCombination,
                    sourceSystemTypeObject, uniqueSystemDirectoryName);

                
                SimDataModelHelper.CreateDataObject<SimulationMeshDataObject>(_Context, "SimulationMeshDataObject", _containerDestination);

                // Create simulation mesh props here since it uses gmsh dp param name
                CreateModelContainer.CreateSimulationMeshProperties(_Context, _containerRefDestination);

                // Types are matched by substring and the first matching branch wins. One
                // destination object is created per matching source entity, so repeated types
                // create repeated objects.
                foreach (DataReference simEntity in sourceContainerEntityList)
                {
                    string simEntityType = simEntity.Type;
                    if (simEntityType.Contains("MechanicalModel"))
                    {
                        SimDataModelHelper.CreateDataObject<ModelLevelDataObject>(_Context, "MechanicalModel", _containerDestination);
                    }
                    else if (simEntityType.Contains("SimulationConnection"))
                    {
                        SimDataModelHelper.CreateDataObject<SimulationConnection>(_Context, "SimulationConnection", _containerDestination);
                    }
                    else if  (simEntityType.Contains("MechanicalSystemType") ||
                        simEntityType.Contains("MeshingMesh") ||
                        simEntityType.Contains("LegacyDataBaseResumeData") ||
                        simEntityType.Contains("MechanicalMeshFile"))
                    {
                        // intentional no-op, data is transient and not required
                    }
                    else if (simEntityType.Contains("ContainerConnections"))
                    {
                        SimDataModelHelper.CreateDataObject<ContainerConnections>(_Context, "ModelContainerConnections", _containerDestination);
                    }
                    else if (simEntityType.Contains("OutputsGeneratedManagerDataEntityType"))
                    {
                        SimDataModelHelper.CreateDataObject<Melmedex.Addins.Infrastructure.DataTransfer.OutputsGeneratedManager>(_Context,
                            "OutputsGeneratedManagerObject", _containerDestination);
                    }
                    else if (simEntityType.Contains("MeshingGeneratedMeshOutputProvider") ||
                            simEntityType.Contains("MeshingImportOptions") ||
                            simEntityType.Contains("MeshProperties"))
                    {
                        // intentional no-op, data is transient and not required
                    }
                    else
                    {
                        // This shouldn't happen. If it does, new data types should be copied here
                        String logMsg = "DuplicateModel->CreateDataObjects Failed. Unknown DataObject : " + simEntity.GetType().ToString();
                    }
                }
            }
            // These generated-data objects are created empty and are never filled by
            // CopyModelContainerData.
            SimDataModelHelper.CreateDataObject<SimulationEngineeringDataObject>(_Context, "SimulationEngineeringDataObject", _containerDestination);
            SimDataModelHelper.CreateDataObject<SimulationModelGeneratedMeshDataObject>(_Context, "SimulationModelGeneratedMesh", _containerDestination);
            SimDataModelHelper.CreateDataObject<SimulationModelGeneratedPMDBDataObject>(_Context, "SimulationModelGeneratedPMDB", _containerDestination);
        }

        /// <summary>
        /// Copy the data content on the destination objects
        /// </summary>
        protected override void CopyDataObjects()
        {
            // The data copy runs before the checks below, so it has already happened when any
            // check stops the command.
            CopyModelContainerData(_containerDestination, null);

            bool bHasValidGeomForMeshing = MeshingAddinHelper.HasValidGeometryForMeshing(_Context, _containerRefSource);
            // Each failed check marks the command as done and returns.
            if (!bHasValidGeomForMeshing)
            {
                _Done = true;
                return;
            }

            DataReference modelRefSource = _DataSourceHelper.GetEntity(_containerRefSource, "MechanicalModel");
            if (modelRefSource == null)
            {
                _Done = true;
                return;
            }
            int iModelId = DataModelHelper.GetProperty<int>(_Context, modelRefSource, "ModelId");
            // A ModelId of -1 means the source model has no model id.
            if (iModelId == -1)
            {
                _Done = true;
                return;
            }
        }

        /// <summary>
        /// Copy the content of the model container on the destination objects
        /// </summary>
        /// <param name="containerDest">Container destination</param>
        /// <param name="containerSource">Container source. Can be null</param>
        protected override void CopyModelContainerData(DataObjectContainer containerDest, DataObjectContainer containerSource)
        {
            DataReference modelRefSource = null;
            DataReference connectionRefSource = null;
            DataReference meshingMeshRefSource = null;
            DataReference containerConnectionsRefSource = null;
            DataReference meshingGeneratedMeshOutputRefSource = null;
            // If the destination holds several objects of one type, the last one enumerated is the
            // one filled in.
            IEnumerable<DataObject> destData = containerDest.GetAllDataObjects();
            ModelLevelDataObject modelDest = null;
            SimulationConnection simulationConnectionDest = null;
            SimulationMeshDataObject simulationMeshDest = null;
            ContainerConnections containerConnectionsDest = null;
            SimulationMeshProperties simulationMeshPropertiesDest = null;

            // TryFirst gives null when the source has no entity of that type. Each copy helper
            // decides how it treats that null.
            modelRefSource = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefSource, "MechanicalModel"));
            connectionRefSource = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefSource, "SimulationConnection"));
            meshingMeshRefSource = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefSource, "MeshingMesh"));
            containerConnectionsRefSource = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefSource, "ContainerConnections"));
            // Mesh properties are read from the source's "MeshProperties" entity.
            meshingGeneratedMeshOutputRefSource = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefSource, "MeshProperties"));

            foreach (var dataObject in destData)
            {
                if (dataObject is ModelLevelDataObject)
                {
                    modelDest = (ModelLevelDataObject)dataObject;
                }
                else if (dataObject is SimulationConnection)
                {
                    simulationConnectionDest = (SimulationConnection)dataObject;
                }
                else if (dataObject is SystemTypeObject)
                {
					// intentional no-op for backwards compatibility
                }
                else if (dataObject is SimulationMeshDataObject)
                {
                    simulationMeshDest = (SimulationMeshDataObject)dataObject;
                }
                // Need to make sure not to copy data from GeometryMeshFile and MeshingImportOptions (which inherit from GeneratedMeshDataObject)
                else if (dataObject is GeneralMesh)
                {
                    // intentional no-op - transient data type not required for copying
                }
                else if (dataObject is ContainerConnections)
                {
                    containerConnectionsDest = (ContainerConnections)dataObject;
                }
                else if (dataObject is DynamicParameterObject ||
                    dataObject is LegacyDataBaseResumeData ||
                    dataObject is Melmedex.Addins.Infrastructure.DataTransfer.OutputsGeneratedManager ||
                    dataObject is SimulationEngineeringDataObject ||
                    dataObject is SimulationModelGeneratedPMDBDataObject ||
                    dataObject is SimulationModelGeneratedMeshDataObject ||
                    dataObject is MeshConversionOptions ||
                    dataObject is SimulationImportOptions)
                {
                    // intentional no-op - transient data types not required for copying
                    continue;
                }
                else if (dataObject is SimulationMeshProperties)
                {
                    simulationMeshPropertiesDest = (SimulationMeshProperties)dataObject;
                }
            }

            CopyModelLevelDataObject(modelDest, modelRefSource);
            CopySimulationConnectionData(simulationConnectionDest, connectionRefSource);
            CopyMeshObject(simulationMeshDest, meshingMeshRefSource);
            CopyContainerConnections(containerConnectionsDest, containerConnectionsRefSource);
            CopyMeshProperties(simulationMeshPropertiesDest, meshingGeneratedMeshOutputRefSource);
        }

        private void CopyMeshProperties(SimulationMeshProperties simulationMeshPropertiesDest, DataReference meshPropertiesSource)
        {
            // Either side may be absent, and then nothing is copied.
            if (simulationMeshPropertiesDest == null || meshPropertiesSource == null)
                return;

            // Only this flag is carried over from the source mesh properties.
            simulationMeshPropertiesDest.saveMeshFileInSeparateFile = DataModelHelper.GetProperty<bool>(_Context, meshPropertiesSource, "saveMeshFileInSeparateFile");
        }

        private void CopyModelLevelDataObject(ModelLevelDataObject modelDest, DataReference modelRefSource)
        {
            // Only a missing source is tolerated. The destination model is expected to exist.
            if (modelRefSource == null) return;
            modelDest.Caption = DataModelHelper.GetProperty<string>(_Context, modelRefSource, "Caption");
            modelDest.FilePath = DataModelHelper.GetProperty<string>(_Context, modelRefSource, "FilePath");
            // File and MeshFile still point at the source's references here.
            // CopyMechanicalDatabase overwrites them when it copies the database.
            modelDest.File = DataModelHelper.GetProperty<DataReference>(_Context, modelRefSource, "File");
            modelDest.MeshFile = DataModelHelper.GetProperty<DataReference>(_Context, modelRefSource, "MeshFile");
            // ModelId and PrototypeId are the values RegisterCellIds later registers against the
            // new model.
            modelDest.ModelId = DataModelHelper.GetProperty<int>(_Context, modelRefSource, "ModelId");
            modelDest.PrototypeId = DataModelHelper.GetProperty<int>(_Context, modelRefSource, "PrototypeId");
            modelDest.AttentionRequired = DataModelHelper.GetProperty<bool>(_Context, modelRefSource, "AttentionRequired");
            modelDest.AttachType = DataModelHelper.GetProperty<GeometryAttachType>(_Context, modelRefSource, "AttachType");
            modelDest.PrototypeUnitSystem = DataModelHelper.GetProperty<string>(_Context, modelRefSource, "PrototypeUnitSystem");
        }

        private void CopySimulationConnectionData(SimulationConnection connectionDest, DataReference connectionSource)
        {
            connectionDest.Caption = DataModelHelper.GetProperty<string>(_Context, connectionSource, "Caption");
        }

        /// <summary>
        /// Function that copies the data on a GeneratedMeshDataObject, which is the base class
        /// for SimulationMeshDataObject, MechanicalMesh, MechanicalMeshFile, MechanicalGeneratedMeshOutput, MeshingImportOptions.
        /// Only copies data on SimulationMeshDataObject.
        /// </summary>
        /// <param name="dest">the SimMesh dataobject</param>
        /// <param name="meshingMeshSource">the simulation mesh dataobject</param>
        private void CopyMeshObject(GeneratedMeshDataObject dest, DataReference meshingMeshSource)
        {
            SimulationMeshDataObject meshdest = dest as SimulationMeshDataObject;
            meshdest.Caption = DataModelHelper.GetProperty<string>(_Context, meshingMeshSource, "Caption");
            meshdest.MeshId = DataModelHelper.GetProperty<int>(_Context, meshingMeshSource, "MeshId");
        }

        void CopyContainerConnections(ContainerConnections containerConnectionsDest, DataReference containerConnectionsSource)
        {
            if (containerConnectionsSource != null)
            {
                Set<Connection> connectionSet = MeshingAddinHelper.GetConnectionSet(_Context, containerConnectionsSource);

                foreach (Connection connection in connectionSet)
                {
                    ArgumentDictionary connectionParameters = new ArgumentDictionary();
                    connectionParameters.Add("DataType", connection.dataType);
                    Output<Guid> outputConnectionGuid = new Output<Guid>();
                    connectionParameters.Add("ConnectionKey", outputConnectionGuid);
                    // Each upstream entity hands out a fresh connection key. It is stored on the
                    // connection before AddConnection, so the destination never reuses the
                    // source's key.
                    _Context.InvokeMethodAndWait(connection.upstreamEntity, "AcquireDataConnection", connectionParameters);
                    connection.connectionGuid = outputConnectionGuid.Get();

                    // updating the container connection information since the source data will be destroyed
                    if (_DuplicateModel.UpstreamContainerMap.ContainsKey(connection.container))
                    {
                        DataReference upstreamData = null;
                        IEnumerable<DataReference> newData = null;
                        string dataType = connection.dataType;
                        // Material links are looked up under the "EngineeringData" type. The
                        // connection is still recorded with the original "material" data type.
                        if (dataType == "material")
                        {
                            dataType = "EngineeringData";
                        }
                        newData = ProjectSchematicHelper.GetDataReferencesByType(_Context, _DuplicateModel.UpstreamContainerMap[connection.container], dataType);
                        if (newData != null && !ListOperations.IsEmpty(newData))
                        {
                            upstreamData = ListOperations.First(newData);
                            if (upstreamData != null)
                            {
                                containerConnectionsDest.AddConnection(_DuplicateModel.UpstreamContainerMap[connection.container],
                                    upstreamData, connection.dataType, connection.connectionGuid);
                            }
                        }
                    }
                    else
                    {
                        // Upstream containers that were not duplicated keep their original
                        // container and entity.
                        containerConnectionsDest.AddConnection(connection.container,
                            connection.upstreamEntity, connection.dataType, connection.connectionGuid);
                    }
                }
            }
        }

        /// <summary>
        /// Copy the file used by mechanical to the new location schema
        /// </summary>
        protected override void CopyFiles()
        {
            // Backup the files
            ArgumentDictionary backupArgs = new ArgumentDictionary();
            backupArgs.Add("Container", _containerRefSource);
            // Source files are backed up and the call waits, before any file is saved, copied or
            // moved.
            _Context.InvokeAsync("Meshing.BackupFiles", backupArgs).Wait();


            DataReference modelRefSource = _DataSourceHelper.GetEntity(_containerRefSource, "MechanicalModel");
            // With no File reference the source path stays empty, and only a running meshing
            // session can supply one.
            DataReference simFileRef = DataModelHelper.GetProperty<DataReference>(_Context, modelRefSource, "File");
            String simFilePathSource = "";
            if (simFileRef != null)
            {
                simFilePathSource = DataModelHelper.GetProperty<string>(_Context, simFileRef, "Location");
            }
            // The returned destination path is not used here. The model's File property is
            // replaced only when a copy actually happens.
            CopyMechanicalDatabase(modelRefSource, simFileRef, simFilePathSource);

            // Although we are not copying it for mechanical, we still need to copy the system sol folder, since
            // other products will be expecting the system sol folder to exist to copy into.
            // Mince limitation only copies data from existing SystemSol folder in addin work space + system id.
            // If it doesn't exist, we are out of luck. So we copy it over... <-----
            String sourceSystemID = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            String uniqueSystemDirectoryName = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
            
            String oldAddinWorkDir = _Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            // The folder is the MECH work directory plus the system id. For example, work
            // directory "W" and id "S" give "W\S".
            String oldSystemSolDir = oldAddinWorkDir + Path.DirectorySeparatorChar + sourceSystemID;

            // If not given, files can't be copied.
            if (Directory.Exists(oldSystemSolDir) && !FileSystem.IsDirectoryEmpty(new System.IO.DirectoryInfo(oldSystemSolDir)))
            {
                String addinWorkDir = _Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                // The destination folder is named after the new unique system directory rather
                // than the source system id.
                String systemSolDir = addinWorkDir + Path.DirectorySeparatorChar + uniqueSystemDirectoryName;
                FileSystem.CopyDirectory(new System.IO.DirectoryInfo(oldSystemSolDir), new System.IO.DirectoryInfo(systemSolDir), true, DuplicateFileResolvePolicy.Invalid);
            }

        }

        /// <summary>
        /// Copies the mechanical database file from the old model container to the new model container with the new name containing the
        /// new system id
        /// </summary>
        /// <returns>The newly copied database file</returns>
        private String CopyMechanicalDatabase(DataReference modelRefSource, DataReference simFileRef, string simFilePathSource)
        {
            // Create new model data reference and link it with the simulation model
            // Generate mechanical file name based on new systemID
            String systemID = _DuplicateModel.AllSystemProperties["UniqueSystemDirectoryName"][0];
            // This relies on the MechanicalModel object that CreateDataObjects makes only when the
            // source container has one.
            DataReference modelRefDestination = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, "MechanicalModel"));
            String simFilePathDestination = Addin.GenerateSimFileName(_Context, modelRefDestination, systemID);
            bool parametersExist = true;

            simFilePathDestination = Addin.GenerateSimFileName(_Context, modelRefDestination, systemID);

            Output<bool> isRunning = new Output<bool>();
            ArgumentDictionary args = new ArgumentDictionary();
            args.Add("Container", _containerRefSource);
            args.Add("IsRunning", isRunning);
            _Context.InvokeAsync("Meshing.IsMeshingRunning", args).Wait();

            // This branch runs only while the meshing session is running. It saves the dirty
            // model, counts its parameters and closes the editor. Otherwise parametersExist stays
            // true and the existing database file is copied as it is.
            if (isRunning.Get())
            {
                // Save currently dirty model
                Output<DataReference> outRef = new Output<DataReference>();
                ArgumentDictionary simFileParameters = new ArgumentDictionary();
                simFileParameters.Add("FilePath", simFilePathSource);
                simFileParameters.Add("Model", _containerRefSource);
                simFileParameters.Add("CreatedFile", outRef);
                _Context.InvokeAsync("Meshing.Save", simFileParameters).Wait();

                Output<int> output = new Output<int>();
                ArgumentDictionary args2 = new ArgumentDictionary();
                args2.Add("Container", _containerRefSource);
                args2.Add("ParametersCount", output);
                _Context.InvokeAsync("Meshing.GetParametersCount", args2).Wait();
                // A zero count means Mechanical is not launched later to refresh parameters.
                if (output.Get() == 0)
                {
                    parametersExist = false;
                }

                // The saved file's location replaces the path read earlier, so the copy below uses
                // the file just written.
                simFilePathSource = DataModelHelper.GetProperty<string>(_Context, outRef.Get(), "Location");
                simFileRef = outRef.Get();

                // Call Close Editor to force the save of the model generated data (gmsh mesh etc).
                ArgumentDictionary args3 = new ArgumentDictionary();
                args3.Add("Container", _containerRefSource);
                // The editor is closed only after the save and parameter count above, which both
                // address the source container.
                _Context.InvokeAsync("Meshing.CloseMeshingEditor", args3).Wait();
            }

            // Nothing is copied, registered or moved when there is no source path or it equals the
            // destination. An empty path means the source had no database file and none was saved.
            if (!String.IsNullOrEmpty(simFilePathSource) && simFilePathSource != simFilePathDestination)
            {
                FileSystem.CopyFile(simFilePathSource, simFilePathDestination, DuplicateFileResolvePolicy.Invalid);
                // Check for mesh file copy (acmo)
                if (File.Exists(simFilePathSource + ".acmo"))
                {
                    FileSystem.CopyFile(simFilePathSource + ".acmo", simFilePathDestination + ".acmo", DuplicateFileResolvePolicy.Invalid);
                }

                if (simFileRef != null)
                {
                    // The source file is unregistered only when a file reference existed or was
                    // created by the save.
                    ArgumentDictionary unregisterArgs = new ArgumentDictionary();
                    unregisterArgs.Add("Container", _containerRefSource);
                    _Context.InvokeAsync("Meshing.UnregisterFile", unregisterArgs).Wait();
                }

                DataReference fileType = Addin.GetSimFileRef(_Context);
                DataReference simulationRef = RegisterFileCommand.InvokeAndWait(_Context,
                  simFilePathDestination, null, fileType);
                DataModelHelper.SetProperty(_Context, modelRefDestination, "File", simulationRef);
                AssociateFileWithContainerCommand.InvokeAndWait(_Context, simulationRef, _containerRefDestination);

                // verifying that there is a simulation mesh file
                if (File.Exists(simFilePathDestination + ".acmo"))
                {
                    DataReference fileType2 = Addin.GetSimMeshFileRef(_Context);
                    DataReference simulationRef2 = RegisterFileCommand.InvokeAndWait(_Context,
                      simFilePathDestination + ".acmo", null, fileType2);
                    DataModelHelper.SetProperty(_Context, modelRefDestination, "MeshFile", simulationRef2);
                    AssociateFileWithContainerCommand.InvokeAndWait(_Context, simulationRef2, _containerRefDestination);
                }
                // This moves the source system folder when the destination folder is absent.
                // CopyFiles calls this method first, so its later folder copy finds no old folder
                // and copies nothing.
                MoveModelRelatedFiles(); // there is no system id destination file since there is no mechanical file
                if (parametersExist)
                {
                    DataReference connectionRef = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination,
                        "SimulationConnection"));
                    // This relies on the SimulationConnection that CreateDataObjects creates only
                    // when the source has one; First has nothing to return otherwise.
                    SimulationConnection connection =
                        Addin.GetSimulationConnectionObject(_Context, connectionRef);

                    // When an instance is already running, no database is opened and the stored
                    // parameter list is not refreshed.
                    if (!connection.IsRunning())
                    {   
                        // Not an error. We just need to launch the instance, but don't need to connect to it.
                        ExternalProcessHandlers.StartSimulationAndOpenDatabase(_Context, modelRefDestination, connection, true, false, false);

                        // open DS
                        if(!connection.MechanicalApplicationApi.IsDSDBOpen(simFilePathDestination))
                        {
                            connection.MechanicalApplicationApi.OpenDSDB(simFilePathDestination, FormatUtilities.FormatProjectAndDesignPointNameForRsm());
                            // Parameter visibility is set only when this command opened the
                            // database itself.
                            ParameterHelper.SetParameterVisibilityInMechanical(CurrentContext.AsQueryContext, 
                                connection, modelRefDestination);
                        }
                        // The filtered parameter set goes into a static field and is shared beyond
                        // this command.
                        Addin.StaticHelper._listCreateParamArgs =
                        connection.MechanicalApplicationApi.FilterParameterSet(-1, true);
                        ExternalProcessHandlers.CloseSimulationEditor(_Context,
                        modelRefDestination.Container, connection);
                    }
                }
            }
            
            return simFilePathDestination;
        }

        protected void MoveModelRelatedFiles()
        {
            String sourceSystemID = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            String uniqueSystemDirectoryName = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);

            String oldAddinWorkDir = _Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            String oldSystemSolDir = oldAddinWorkDir + Path.DirectorySeparatorChar + sourceSystemID;

            // if not given, files can't be moved
            if (Directory.Exists(oldSystemSolDir) && !FileSystem.IsDirectoryEmpty(new System.IO.DirectoryInfo(oldSystemSolDir)))
            {
                String addinWorkDir = _Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                String systemSolDir = addinWorkDir + Path.DirectorySeparatorChar + uniqueSystemDirectoryName;

                // The folder is moved when the destination is free. Otherwise its contents are
                // copied in with the same arguments as CopyFiles, and the source folder stays in
                // place.
                if (!Directory.Exists(systemSolDir))
                {
                    Directory.Move(oldSystemSolDir, systemSolDir);
                }
                else
                {
                    FileSystem.CopyDirectory(new System.IO.DirectoryInfo(oldSystemSolDir), new System.IO.DirectoryInfo(systemSolDir), true, DuplicateFileResolvePolicy.Invalid);
                }
            }
        }

        protected override void RegisterCellIds()
        {
            ModelLevelDataObject model = Addin.GetDataObject<ModelLevelDataObject>(_containerDestination);
            SimulationMeshDataObject simMesh = Addin.GetDataObject<SimulationMeshDataObject>(_containerDestination);
            DataReference simulationConnectionRef = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context,
                        _containerRefDestination, "SimulationConnection"));
            SimulationConnection connection =
                Addin.GetSimulationConnectionObject(_Context, simulationConnectionRef);

            DataReference actualEntity = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, "MechanicalModel"));
            // The model, prototype and mesh ids are all registered as geometry cells against the
            // destination MechanicalModel entity.
            connection.CellRegisterDSId(model.ModelId, WB2CellType.WB2_GEOMETRY, actualEntity);
            connection.CellRegisterDSId(model.PrototypeId, WB2CellType.WB2_GEOMETRY, actualEntity);
            // The mesh id is registered only when the destination holds a simulation mesh object.
            if (simMesh != null)
            {
                connection.CellRegisterDSId(simMesh.MeshId, WB2CellType.WB2_GEOMETRY, actualEntity);
            }
        }

        /// <summary>
        /// This is left empty, so connection info is not updated after the duplication.
        /// </summary>
        protected override void UpdateConnectionInfo()
        {
        }

        protected override void RefreshCellState()
        {
            // The destination is marked as holding significant data before its state is set from
            // the source.
            _Context.Project.SetContainsSignificantData(_containerRefDestination);

            // The destination takes its state from the source container, including results.
            StateHelper.SetStateWhenDuplicatedWithResults(_Context, _containerRefSource, _containerRefDestination);
            // set OutputsGenerated list
            List<string> outputEntityTypes = null;
            outputEntityTypes = new List<string>() { "MechanicalModel", "MechanicalMesh" };
            StateSignaling.SignalOutputsGenerated(_Context, _containerRefDestination, outputEntityTypes);

        }
    }
}
