using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Melviren.Simulation.RemoteItf;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Base class for DuplicateModel operations - COPY, PASTE and REPLACE WITH.
    /// </summary>
    public abstract class DuplicateModelBase : IDuplicateOperation
    {
        #region Fields
        /// <summary>
        /// The command for duplicating model.
        /// </summary>
        protected DuplicateModel _DuplicateModel;

        #region Fields relevant to context, destination, source etc
        /// <summary>
        /// The context.
        /// </summary>
        protected IFullContext _Context;

        /// <summary>
        /// true if the duplicate is done, false otherwise
        /// </summary>
        protected bool _Done;

        /// <summary>
        /// The data source helper.
        /// </summary>
        protected DataSourceHelper _DataSourceHelper;

        /// <summary>
        /// The container where duplicated data is placed.
        /// </summary>
        protected DataObjectContainer _containerDestination;

        /// <summary>
        /// The container reference where duplicated data is placed.
        /// </summary>
        protected DataContainerReference _containerRefDestination;

        /// <summary>
        /// The source container reference where original data is placed must be captured before destination container is created.
        /// </summary>
        protected DataContainerReference _containerRefSource;

        #endregion

        /// <summary>
        /// If Mechanical editor was started then dont cancel and unlock in case of error.
        /// </summary>
        private bool _startedMechanicalEditor;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:Melmedex.Simulation.Core.Commands.DuplicateModelBase" /> class.
        /// </summary>
        /// <param name="duplicateModel">The duplicate model command.</param>
        /// <param name="context">The context.</param>
        public DuplicateModelBase(DuplicateModel duplicateModel, IFullContext context)
        {
            // Every step depends on these fields, so a new instance holds the command and context
            // and has no result yet.
            _DuplicateModel = duplicateModel;
            _Context = context;
            // _Done starts false, so Duplicate runs every step unless one of the steps sets it to
            // true.
            _Done = false;
            // The helper is built from the same context and is used to find entities such as
            // "MechanicalModel" or "SimulationConnection" by type inside a container.
            _DataSourceHelper = new DataSourceHelper(_Context);
            // This stays false unless ThrowExceptionIfMechanicalHasNoLicense sets it. While it is
            // false, CloseMechanicalEditor does nothing.
            _startedMechanicalEditor = false;
        }
        #endregion

        #region Abstract members
        /// <summary>
        /// Creates the destination container.
        /// </summary>
        protected abstract void CreateContainer();

        /// <summary>
        /// Creates the data objects in the destination container.
        /// </summary>
        protected abstract void CreateDataObjects();

        /// <summary>
        /// Copies the data objects to the destination container.
        /// </summary>
        protected abstract void CopyDataObjects();
        #endregion

        #region Public members

        /// <summary>
        /// Closes the mechanical editor if it has been started.
        /// </summary>
        public void CloseMechanicalEditor()
        {
            //Close Mechanical Editor.
            if (_startedMechanicalEditor)
                ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(_Context, _DuplicateModel.Container);
        }

        #endregion

        #region Public overridable members
        /// <summary>
        /// Duplicates the model.
        /// </summary>
        void IDuplicateOperation.Duplicate()
        {
            // This runs before anything is created, so if it throws, the destination has not been
            // built. When the source has a mechanical model with an id, it can also start the
            // simulation editor.
            ThrowExceptionIfMechanicalHasNoLicense();

            // In the base class this does nothing. A derived class can override it to clear
            // transfer links on the system being duplicated before the destination container
            // exists.
            CleanupTransferLinks();

            // CreateContainer has to set the destination container and reference fields, because
            // every later step reads them. Each IsDone check lets a step end the whole operation,
            // and all remaining steps, including the state refresh, are then skipped.
            CreateContainer();
            if (IsDone()) return;

            // Creation and copying are separate abstract steps, so a derived class can first build
            // empty objects in the destination and then fill them from the source.
            CreateDataObjects();
            if (IsDone()) return;

            CopyDataObjects();
            if (IsDone()) return;

            // In the base class CopyFiles does nothing. File copying happens only where a derived
            // class overrides it, for example by calling CopyandRegisterTransferFiles.
            CopyFiles();
            if (IsDone()) return;

            // RegisterCellIds reads the destination's ModelLevelDataObject and its first
            // SimulationConnection and MechanicalModel references. The objects and references it
            // needs must already exist by this point.
            RegisterCellIds();
            if (IsDone()) return;

            // In the base class this does nothing and always falls through to the refresh step
            // below.
            UpdateConnectionInfo();
            if (IsDone()) return;

            // This is reached only when no step set _Done. It marks the destination as holding
            // data, adjusts the states of source and destination, and signals the model and mesh
            // outputs.
            RefreshCellState();
        }
        #endregion

        #region Protected overridable members

        /// <summary>
        /// Cleanup transfer links of the system that is being duplicated.
        /// </summary>
        protected virtual void CleanupTransferLinks()
        {
        }

        /// <summary>
        /// Throws exception if mechanical has no license.
        /// </summary>
        protected virtual void ThrowExceptionIfMechanicalHasNoLicense()
        {
            // The editor path is taken only when the command's container has a MechanicalModel
            // entity and that entity's ModelId property is not -1. Otherwise this method does
            // nothing.
            var mechModelRef = _DataSourceHelper.GetEntity(_DuplicateModel.Container, "MechanicalModel");
            if (mechModelRef != null && DataModelHelper.GetProperty<int>(_Context, mechModelRef, "ModelId") != -1)
            {
                //Dont do the DB resume if mechanical editor is started now, we will lock it when editor is closed.
                _startedMechanicalEditor = true;
                // The flag was set to true just above. If the container has a SimulationConnection
                // whose connection object reports it is running, the flag is reset to false, so
                // CloseMechanicalEditor will not save and close an editor this operation found
                // already running.
                var simConnectRef = _DataSourceHelper.GetEntity(_DuplicateModel.Container, "SimulationConnection");
                if (simConnectRef != null)
                {
                    // This call assumes a connection object comes back for the reference. The code
                    // calls IsRunning on it without a null check.
                    var connectionObject = Addin.GetSimulationConnectionObject(_Context, simConnectRef);
                    //Do not do any DB resume currently if the editor is currently running.
                    _startedMechanicalEditor = !connectionObject.IsRunning();
                }
                // This starts and initializes the simulation for the mechanical model's container
                // whether or not the connection was running. Only the flag above depends on that
                // state.
                ExternalProcessHandlers.StartAndInitializeSimulation(_Context, mechModelRef.Container, true, true, false, false, false);
            }
        }

        /// <summary>
        /// Copies the files.
        /// </summary>
        protected virtual void CopyFiles()
        {
        }

        /// <summary>
        /// Registers cell IDs.
        /// </summary>
        protected virtual void RegisterCellIds()
        {
            // All three objects are read from the destination container, so CreateDataObjects and
            // CopyDataObjects must have run. cellId is dereferenced below without a check, so the
            // ModelLevelDataObject must exist.
            var cellId = Addin.GetDataObject<ModelLevelDataObject>(_containerDestination);
            var systemName = Addin.GetDataObject<SystemTypeObject>(_containerDestination);
            var foreignMesh = Addin.GetDataObject<SimulationMeshDataObject>(_containerDestination);
            // ListOperations.First picks the first SimulationConnection reference in the
            // destination container. The connection object obtained from it receives every
            // registration below.
            var connectionRef = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, "SimulationConnection"));
            var connection = Addin.GetSimulationConnectionObject(_Context, connectionRef);
            // Every ID is registered against this first MechanicalModel reference of the
            // destination container.
            var mechChildRef = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, "MechanicalModel"));
            // ModelId and PrototypeId are always registered as DatabaseSetup cells. The mesh ID is
            // registered as well only when the destination holds a SimulationMeshDataObject.
            connection.CellRegisterDSId(cellId.ModelId, WB2CellType.MELVIRENComp_DatabaseSetup, mechChildRef);
            connection.CellRegisterDSId(cellId.PrototypeId, WB2CellType.MELVIRENComp_DatabaseSetup, mechChildRef);
            if (foreignMesh != null)
                connection.CellRegisterDSId(foreignMesh.MeshId, WB2CellType.MELVIRENComp_DatabaseSetup, mechChildRef);
        }

        /// <summary>
        /// Handle general mesh objects.
        /// </summary>
        /// <param name="dest">The destination meshobject.</param>
        /// <param name="source">The source meshobject.</param>
        protected virtual void HandleGeneralMesh(GeneratedMeshDataObject dest, GeneratedMeshDataObject source)
        {
            // Each source transfer entry is copied into the destination map. Entries whose data
            // binds to a GeneralMesh are then re-pointed at a GeneralMesh in the destination
            // container, so the copy does not refer to the source's object.
            foreach (var key in source.transferDataMap.Keys)
            {
                //EDA Files are handled in CopyandRegisterTransferFiles
                if (key == "ANSYSHDF5Model" && this is DuplicateModelForReplaceWith)
                    continue;
                
                // The entry is copied before the GeneralMesh check, so entries that do not bind to
                // a GeneralMesh stay as plain copies of the source entry.
                dest.transferDataMap.Add(key, source.transferDataMap[key].Copy());
                var valDB = source.transferDataMap[key];
                // When the entry's Data does not bind to a GeneralMesh, gm is null and the rest of
                // the loop body is skipped for this key.
                var gm = DataModelHelper.TryBind<GeneralMesh>(_Context, valDB.Data);
                if (gm != null)
                {
                    //Do not create new if it already exists
                    var gmDest = Addin.GetDataObject<GeneralMesh>(_containerDestination, gm.Name);
                    // A destination GeneralMesh with the same name is reused if present. A new one
                    // is created only when the lookup returns null, so duplicated keys that share
                    // a mesh name share one destination object.
                    if (gmDest == null)
                        gmDest = SimDataModelHelper.CreateDataObject<GeneralMesh>(_Context, gm.Name, _containerDestination);

                    var tf = gm.TransferFile;
                    // tfNew stays null when the source mesh has no transfer file or its Location
                    // is empty. In that case the destination mesh's TransferFile is cleared at the
                    // end rather than left pointing anywhere.
                    DataReference tfNew = null;
                    if (tf != null)
                    {
                        var location = DataModelHelper.GetProperty<string>(_Context, tf, "Location");
                        if (!String.IsNullOrEmpty(location))
                        {
                            //create unique name since may duplicate multiple entities in the model
                            //Create a new file name and copy
                            var fileType = GetFileTypeOfFileQuery.InvokeAndWait(_Context, location);
                            var old_file_name = Path.GetFileName(location);
                            // The new name is the destination system's unique directory name plus
                            // the source extension. For example, a unique name "SYS-3" and a
                            // location ending "mesh.cdb" give "SYS-3.cdb" inside the active addin
                            // directory returned for "SYS-3" and "MECH".
                            var uniqueSysDirName = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
                            var modelWorkDir = _Context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueSysDirName, "MECH");
                            var new_file_name_nopath = uniqueSysDirName + Path.GetExtension(location);
                            var new_file_name = modelWorkDir + Path.DirectorySeparatorChar + new_file_name_nopath;
                            // The copy uses the Overwrite policy, so a file already at the new
                            // path is replaced rather than causing a failure.
                            FileSystem.CopyFile(location, new_file_name, DuplicateFileResolvePolicy.Overwrite);

                            //Register New File
                            tfNew = RegisterFileCommand.InvokeAndWait(_Context, new_file_name, null, fileType);
                            // The copy is registered with the same file type as the source and
                            // then associated with the destination container reference, so it
                            // belongs to the new system.
                            AssociateFileWithContainerCommand.InvokeAndWait(_Context, tfNew, _containerRefDestination);
                        }
                    }
                    // This assignment runs even when no file was copied, so the destination mesh
                    // ends with either the new registered file or null, never the source's file.
                    gmDest.TransferFile = tfNew;
                    gmDest.UnitSystem = gm.UnitSystem;
                    // The copied entry's Guids are cleared and its Data points at the destination
                    // mesh, so nothing in the destination entry still refers to the source
                    // GeneralMesh.
                    dest.transferDataMap[key].Guids.Clear();
                    dest.transferDataMap[key].Data = gmDest.GetDataReference();
                }
            }
        }

        /// <summary>
        /// Updates the connection information.
        /// </summary>
        protected virtual void UpdateConnectionInfo()
        {
        }

        /// <summary>
        /// Refreshes the state of the container.
        /// </summary>
        protected virtual void RefreshCellState()
        {
            // Update badge and data state
            _Context.Project.SetContainsSignificantData(_containerRefDestination);

            //Alter State if Original BC-->SC/CC, replaced with/paste destination-->UpToDate
            StateHelper.SetStateWhenDuplicatedWithResults(_Context, _containerRefSource, _containerRefDestination);

            // These two entity types are the outputs reported as generated for the destination.
            // The call comes after the state change above, so the signal follows the state already
            // set by StateHelper.
            List<string> outputs = null;
            outputs = new List<string>(new string[] {
                                                        "MechanicalModel",
                                                        "MechanicalMesh"
                                                    });

            StateSignaling.SignalOutputsGenerated(_Context, _containerRefDestination, outputs);
        }

        /// <summary>
        /// Initializes the system type object.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="systemClass">The system class.</param>
        /// <param name="delimitedSystemTypeCominbation">The delimited system type cominbation.</param>
        /// <param name="systemTypeObject">The system type object.</param>
        /// <param name="systemID">The system ID.</param>
        protected void InitSystemTypeObject(IFullContext context,
                                            TemplatesLoader.SystemClass systemClass,
                                            string delimitedSystemTypeCominbation,
                                            SystemTypeObject systemTypeObject,
        	                                string systemID)
        {

            // The combination is computed from the template class before any fields are written,
            // and stored unchanged further down.
            var systemTypeCombination = TemplatePropertyRetriever.GetSystemTypeCombination(systemClass);
            // The raw AnalysisType, PhysicsType and SolverType template properties are always
            // stored, whichever branch below sets the display strings.
            systemTypeObject.AnalysisType = systemClass.Property("AnalysisType");
            systemTypeObject.PhysicsType = systemClass.Property("PhysicsType");
            systemTypeObject.SolverType = systemClass.Property("SolverType");

            //If the system was created such that the display strings are not updated
            if (String.IsNullOrEmpty(systemClass.Property("PhysicsTypeDisplayString")) ||
                String.IsNullOrEmpty(systemClass.Property("AnalysisTypeDisplayString")) ||
                String.IsNullOrEmpty(systemClass.Property("SolverTypeDisplayString")))
            {
                systemTypeObject.PhysicsTypeDisplayString = systemClass.Property("PhysicsType");
                systemTypeObject.AnalysisTypeDisplayString = systemClass.Property("AnalysisType");
                systemTypeObject.SolverTypeDisplayString = systemClass.Property("SolverType");
            }
            else
            {
                // Only when all three display strings are present does the addin supply them from
                // the template class.
                Addin.UpdateDisplayStrings(systemClass, systemTypeObject);
            }

            systemTypeObject.Id = systemClass.Id;
            systemTypeObject.SystemTypeCombination = systemTypeCombination;
            systemTypeObject.DelimitedSystemTypeCominbation = delimitedSystemTypeCominbation;
            // The six entity type names are fixed strings, the same for every system initialized
            // through this method.
            systemTypeObject.SetupEntityType = "SimulationSetup";
            systemTypeObject.SolutionEntityType = "SimulationSolution";
            systemTypeObject.ResultsEntityType = "SimulationResults";
            systemTypeObject.SetupDataEntityType = "MechanicalSetup";
            systemTypeObject.SolutionDataEntityType = "MechanicalSolution";
            systemTypeObject.ResultsDataEntityType = "MechanicalResults";
            // SystemName and SystemID both receive the same systemID argument.
            systemTypeObject.SystemName = systemID; //Not using the name, but unique ID should be set.
            systemTypeObject.SystemID = systemID;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the General Mesh Objetcs.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>Enumerator that iterates over the various General Mesh objects ( and derived object types) in the container.</returns>
        protected IEnumerable<GeneralMesh> GetGeneralMeshes(DataObjectContainer container)
        {
            // This is a lazy iterator, so the container is not read until the result is
            // enumerated. The "is" test also yields objects of types derived from GeneralMesh, in
            // the container's own order.
            foreach (var dob in container.GetAllDataObjects())
            {
                if (dob is GeneralMesh)
                    yield return dob as GeneralMesh;
            }
        }
        /// <summary>
        /// Copies the model container data.
        /// </summary>
        /// <param name="containerDest">The destination.</param>
        /// <param name="containerSource">The source.</param>
        protected virtual void CopyModelContainerData(DataObjectContainer containerDest, DataObjectContainer containerSource)
        {
            // Source Data
            IEnumerable<DataObject> dataObjectsSource = containerSource.GetAllDataObjects();
            // Each single-object slot keeps only the last object of that type found in the scan.
            // If the source holds two objects of one type, only the later one is copied.
            ModelLevelDataObject model_Source = null;
            SystemTypeObject systemType_Source = null;
            SimulationConnection connection_Source = null;
            SimulationMeshDataObject meshData_Source = null;
            GeneralMesh meshGeneral_Source = null;
            ContainerConnections containerConnections_Source = null;
            LegacyDataBaseResumeData legacyDBResumeData_Source = null;
            LegacyDataBaseResumeData legacyDBResumeData_Dest = null;
            MeshConversionOptions meshConversionOptions_Source = null;
            ModelOutputSettingsForACP outputSettings_Source = null;
            // Import options are the one type allowed several times per container. They are keyed
            // by their Source reference, so the destination scan can match each destination option
            // to its source. Dictionary.Add throws if two source options share one Source.
            Dictionary<DataReference, SimulationImportOptions> importOptions_Source = new Dictionary<DataReference, SimulationImportOptions>();
            GeneralModelAssemblyProperties modelAsmPropsSource = null;
            GeometryAttachTypeDataObject modelAsmAttachTypeSource = null;
            SimulationMeshProperties meshPropertiesSource = null;

            // The branches are tested in order, so an object matching more than one listed type is
            // handled by the first branch it matches only.
            foreach (var dataObject in dataObjectsSource)
            {
                if (dataObject is ModelLevelDataObject)
                {
                    model_Source = dataObject as ModelLevelDataObject;
                }
                else if (dataObject is SimulationConnection)
                {
                    connection_Source = dataObject as SimulationConnection;
                }
                else if (dataObject is SystemTypeObject)
                {
                    systemType_Source = dataObject as SystemTypeObject;
                }
                else if (dataObject is SimulationMeshDataObject)
                {
                    meshData_Source = dataObject as SimulationMeshDataObject;
                }
                else if (dataObject is GeneralMesh)
                {
                    meshGeneral_Source = dataObject as GeneralMesh;
                }
                else if (dataObject is ContainerConnections)
                {
                    containerConnections_Source = dataObject as ContainerConnections;
                }
                else if (dataObject is DynamicParameterObject)
                {
                    //Handled by CopyParameters()
                }
                else if (dataObject is LegacyDataBaseResumeData)
                {
                    legacyDBResumeData_Source = dataObject as LegacyDataBaseResumeData;
                    // A destination LegacyDataBaseResumeData is created as soon as the source has
                    // one. The destination scan below may then find it, or another one, and keep
                    // the last found.
                    legacyDBResumeData_Dest = SimDataModelHelper.CreateDataObject<LegacyDataBaseResumeData>(_Context, "LegacyDataBaseResumeData", containerDest);
                }
                else if (dataObject is OutputsGeneratedManager)
                {
                }
                else if (dataObject is SimulationEngineeringDataObject ||
                    dataObject is SimulationModelGeneratedPMDBDataObject ||
                    dataObject is SimulationModelGeneratedMeshDataObject)
                {
                    //Dont need to handle this, will be created when Update Upstream is called (happens on open of mechanical editor.
                }
                else if (dataObject is MeshConversionOptions)
                {
                    meshConversionOptions_Source = dataObject as MeshConversionOptions;
                }
                else if (dataObject is SimulationImportOptions)
                {
                    var importOption = dataObject as SimulationImportOptions;
                    // The key is the option's Source reference, which is what the destination loop
                    // uses to find this object again.
                    importOptions_Source.Add(importOption.Source, importOption);
                }
                else if (dataObject is ModelOutputSettingsForACP)
                {
                    outputSettings_Source = dataObject as ModelOutputSettingsForACP;
                }
                else if (dataObject is GeneralModelAssemblyProperties)
                {
                    modelAsmPropsSource = dataObject as GeneralModelAssemblyProperties;
                }
                else if (dataObject is GeometryAttachTypeDataObject)
                {
                    modelAsmAttachTypeSource = dataObject as GeometryAttachTypeDataObject;
                }
                else if (dataObject is SimulationMeshProperties)
                {
                    meshPropertiesSource = dataObject as SimulationMeshProperties;
                }
                else
                {
                }
            }

            // Destination Data
            IEnumerable<DataObject> dataObjectsDest = containerDest.GetAllDataObjects();
            // The destination slots mirror the source ones, except that there is no import-options
            // map. Destination import options are copied during this scan instead of afterwards.
            ModelLevelDataObject model_Dest = null;
            SystemTypeObject systemType_Dest = null;
            SimulationConnection connection_Dest = null;
            SimulationMeshDataObject meshData_Dest = null;
            GeneralMesh meshGeneral_Dest = null;
            ContainerConnections containerConnections_Dest = null;
            MeshConversionOptions meshConversionOptions_Dest = null;
            ModelOutputSettingsForACP outputSettings_Dest = null;
            GeneralModelAssemblyProperties modelAsmProps_Dest = null;
            GeometryAttachTypeDataObject modelAsmAttachType_Dest = null;
            SimulationMeshProperties meshProperties_Dest = null;

            // The destination is scanned after the source loop, so any LegacyDataBaseResumeData
            // created above is part of this enumeration if the container returns it.
            foreach (var dataObject in dataObjectsDest)
            {
                if (dataObject is ModelLevelDataObject)
                {
                    model_Dest = dataObject as ModelLevelDataObject;
                }
                else if (dataObject is SimulationConnection)
                {
                    connection_Dest = dataObject as SimulationConnection;
                }
                else if (dataObject is SystemTypeObject)
                {
                    systemType_Dest = dataObject as SystemTypeObject;
                }
                else if (dataObject is SimulationMeshDataObject)
                {
                    meshData_Dest = dataObject as SimulationMeshDataObject;
                }
                else if (dataObject is GeneralMesh)
                {
                    meshGeneral_Dest = dataObject as GeneralMesh;
                }
                else if (dataObject is ContainerConnections)
                {
                    containerConnections_Dest = dataObject as ContainerConnections;
                }
                else if (dataObject is DynamicParameterObject)
                {
                    //Handled by CopyParameters()
                }
                else if (dataObject is LegacyDataBaseResumeData)
                {
                    // This overwrites the object created in the source loop when the destination
                    // already had one or returns the new one. The copy below goes to whichever
                    // object was found last.
                    legacyDBResumeData_Dest = dataObject as LegacyDataBaseResumeData;
                }
                else if (dataObject is OutputsGeneratedManager)
                {
                    //Do not do any over write on this, these are handled by replace command.
                }
                else if (dataObject is SimulationEngineeringDataObject ||
                    dataObject is SimulationModelGeneratedPMDBDataObject ||
                    dataObject is SimulationModelGeneratedMeshDataObject)
                {
                    //Dont need to handle this, will be created when Update Upstream is called (happens on open of mechanical editor.
                }
                else if (dataObject is MeshConversionOptions)
                {
                    meshConversionOptions_Dest = dataObject as MeshConversionOptions;
                }
                else if (dataObject is SimulationImportOptions)
                {
                    var importOptionDest = dataObject as SimulationImportOptions;
                    // Each destination import option is copied under the destination container's
                    // write lock. Its source is looked up through the shared Source reference, and
                    // the indexer throws KeyNotFoundException if the source container has no
                    // option with that Source.
                    using (_Context.ContainerWriteLock(_containerRefDestination))
                    {
                        this.CopySimulationImportOptions(importOptionDest, importOptions_Source[importOptionDest.Source]);
                    }
                }
                else if (dataObject is ModelOutputSettingsForACP)
                {
                    outputSettings_Dest = dataObject as ModelOutputSettingsForACP;
                }
                else if (dataObject is GeneralModelAssemblyProperties)
                {
                    modelAsmProps_Dest = dataObject as GeneralModelAssemblyProperties;
                }
                else if (dataObject is GeometryAttachTypeDataObject)
                {
                    modelAsmAttachType_Dest = dataObject as GeometryAttachTypeDataObject;
                }
                else if (dataObject is SimulationMeshProperties)
                {
                    meshProperties_Dest = dataObject as SimulationMeshProperties;
                }
                else
                {
                }
            }

            // The system type object, through its display strings, is copied only when the command
            // does not allow destroying the source data. When destruction is allowed, the
            // destination keeps its own system type.
            if (_DuplicateModel.CanDestroySourceData == false)
            {//Copy and paste- we may not destroy the old model as it contains inputs, so dont over write data in destination
                CopySystemTypeObject(systemType_Dest, systemType_Source);
            }

            // In the base class this call does nothing. Cell IDs are left to RegisterCellIds,
            // which runs later in Duplicate.
            CopyModelLevelDataObject(model_Dest, model_Source);

            CopyMeshConversionOptions(meshConversionOptions_Dest, meshConversionOptions_Source);

            CopySimulationGeneratedMeshOutputSettings(outputSettings_Dest, outputSettings_Source);

            // The assembly properties and the attach-type object are copied together, because the
            // destination's AttachType property ends up pointing at the destination attach-type
            // object.
            CopyGeneralModelAssemblyProperties(modelAsmProps_Dest, modelAsmPropsSource, modelAsmAttachType_Dest, modelAsmAttachTypeSource);

            CopySimulationConnectionData(connection_Dest, connection_Source);

            // The mesh pair is passed as GeneratedMeshDataObject. CopyMeshObject copies caption
            // and mesh ID, and then always calls HandleGeneralMesh for the transfer map.
            CopyMeshObject(meshData_Dest, meshData_Source);

            // The legacy data is copied only when a destination object exists, either found in the
            // destination scan or created during the source scan.
            if (legacyDBResumeData_Dest != null)
                CopyLegacyDatabaseResumeDataObject(legacyDBResumeData_Dest, legacyDBResumeData_Source);

            CopyContainerConnections(containerConnections_Dest, containerConnections_Source);

            // Parameters are taken from the source container reference through a query rather than
            // from the scanned objects, which is why DynamicParameterObject is skipped in both
            // loops.
            CopyParameters();

            CopySimulationMeshProperties(meshProperties_Dest, meshPropertiesSource);
        }

        /// <summary>
        /// Copies the simulation mesh properties.
        /// </summary>
        /// <param name="simulationMeshPropertiesDest">Current Simulation Mesh Properties.</param>
        /// <param name="simulationMeshPropertiesSource">Source Simulation Mesh Properties.</param>
        protected virtual void CopySimulationMeshProperties(SimulationMeshProperties simulationMeshPropertiesDest, SimulationMeshProperties simulationMeshPropertiesSource)
        {
            // Nothing is copied unless both objects exist. The whole property set is then
            // transferred in one call under the destination write lock.
            if (simulationMeshPropertiesDest == null || simulationMeshPropertiesSource == null)
                return;

            using (_Context.ContainerWriteLock(_containerRefDestination))
            {
                simulationMeshPropertiesDest.SetProperties(simulationMeshPropertiesSource.GetProperties());
            }
        }

        /// <summary>
        /// Copies the import options.
        /// </summary>
        /// <param name="simulationImportOptionsDest">Current Import options object.</param>
        /// <param name="simulationImportOptionsSource">Source Import options object.</param>
        protected virtual void CopySimulationImportOptions(SimulationImportOptions simulationImportOptionsDest, SimulationImportOptions simulationImportOptionsSource)
        {
            // If either side is missing, the destination is left unchanged. The caller in
            // CopyModelContainerData holds the destination write lock around this call.
            if (simulationImportOptionsDest == null || simulationImportOptionsSource == null)
                return;

            simulationImportOptionsDest.Source = simulationImportOptionsSource.Source;
            simulationImportOptionsDest.NumberOfCopies = simulationImportOptionsSource.NumberOfCopies;
            simulationImportOptionsDest.UserSpecifiedTag = simulationImportOptionsSource.UserSpecifiedTag;
            simulationImportOptionsDest.LastAssemblyVersion = simulationImportOptionsSource.LastAssemblyVersion;

            // A missing source transform clears the destination's transform, so the destination
            // never keeps one the source does not have.
            if (simulationImportOptionsSource.RigidTransform == null)
            {
                simulationImportOptionsDest.RigidTransform = null;
            }
            else
            {
                if (simulationImportOptionsDest.RigidTransform == null)
                {
                    // A transform object is created only when the destination lacks one. Its seven
                    // origin and angle fields are then copied one by one from the source.
                    simulationImportOptionsDest.RigidTransform = new RigidTransformOptionsForSimulation();
                }

                simulationImportOptionsDest.RigidTransform.TransformOriginal = simulationImportOptionsSource.RigidTransform.TransformOriginal;
                simulationImportOptionsDest.RigidTransform.OriginX = simulationImportOptionsSource.RigidTransform.OriginX;
                simulationImportOptionsDest.RigidTransform.OriginY = simulationImportOptionsSource.RigidTransform.OriginY;
                simulationImportOptionsDest.RigidTransform.OriginZ = simulationImportOptionsSource.RigidTransform.OriginZ;
                simulationImportOptionsDest.RigidTransform.ThetaXY = simulationImportOptionsSource.RigidTransform.ThetaXY;
                simulationImportOptionsDest.RigidTransform.ThetaYZ = simulationImportOptionsSource.RigidTransform.ThetaYZ;
                simulationImportOptionsDest.RigidTransform.ThetaZX = simulationImportOptionsSource.RigidTransform.ThetaZX;
            }
            // The ACP transfer type is copied only for ACP sources. The destination is cast
            // without a check, so it must also be an ACPImportOptions or an InvalidCastException
            // is thrown.
            if (simulationImportOptionsSource is ACPImportOptions)
            {
                ((ACPImportOptions)simulationImportOptionsDest).TransferType = ((ACPImportOptions)simulationImportOptionsSource).TransferType;
            }
        }

        /// <summary>
        /// Copies the general model assembly properties.
        /// </summary>
        /// <param name="generalModelAssemblyPropertiesDest">Current General Model Assembly Properties Object.</param>
        /// <param name="generalModelAssemblyPropertiesSource">Source General Model Assembly Properties Object.</param>
        /// <param name="geometryAttachTypeDataObjectDest">Current Geometry Attach Type Data Object.</param>
        /// <param name="geometryAttachTypeDataObjectSource">Source Geometry Attach Type Data Object.</param>
        protected virtual void CopyGeneralModelAssemblyProperties(GeneralModelAssemblyProperties generalModelAssemblyPropertiesDest, GeneralModelAssemblyProperties generalModelAssemblyPropertiesSource,
            GeometryAttachTypeDataObject geometryAttachTypeDataObjectDest, GeometryAttachTypeDataObject geometryAttachTypeDataObjectSource)
        {
            // The six scalar properties are copied only when both assembly property objects exist.
            // They are written outside the container write lock used further down.
            if (generalModelAssemblyPropertiesDest == null || generalModelAssemblyPropertiesSource == null)
                return;
            generalModelAssemblyPropertiesDest.LengthUnit = generalModelAssemblyPropertiesSource.LengthUnit;
            generalModelAssemblyPropertiesDest.ObjectRenaming = generalModelAssemblyPropertiesSource.ObjectRenaming;
            generalModelAssemblyPropertiesDest.GroupObjectsBySource = generalModelAssemblyPropertiesSource.GroupObjectsBySource;
            generalModelAssemblyPropertiesDest.ObjectRenamingEnabled = generalModelAssemblyPropertiesSource.ObjectRenamingEnabled;
            generalModelAssemblyPropertiesDest.LastAssemblyWasPreview = generalModelAssemblyPropertiesSource.LastAssemblyWasPreview;
            // The source AttachType value set here is temporary. It is either cleared or replaced
            // with the destination's own attach-type reference below.
            generalModelAssemblyPropertiesDest.AttachType = generalModelAssemblyPropertiesSource.AttachType;
            if (geometryAttachTypeDataObjectDest == null || geometryAttachTypeDataObjectSource == null)
            {
                // Without both attach-type objects, the destination's AttachType is set to null
                // rather than left pointing at the source's attach-type object.
                generalModelAssemblyPropertiesDest.AttachType = null;
                return;
            }
            using (_Context.ContainerWriteLock(_containerRefDestination))
            {
                // The attach-type properties are copied under the destination write lock, and
                // AttachType is then pointed at the destination object, so the copy refers only to
                // its own container.
                geometryAttachTypeDataObjectDest.SetProperties(geometryAttachTypeDataObjectSource.GetProperties());
                generalModelAssemblyPropertiesDest.AttachType = geometryAttachTypeDataObjectDest.GetDataReference();
            }
        }

        /// <summary>
        /// Copies the simulation generated mesh output settings.
        /// </summary>
        /// <param name="meshOutputSettingsForAcpDest">The destination mesh output setting for acp.</param>
        /// <param name="meshOutputSettingsForAcpSource">The source mesh output setting for acp.</param>
        protected virtual void CopySimulationGeneratedMeshOutputSettings(ModelOutputSettingsForACP meshOutputSettingsForAcpDest, ModelOutputSettingsForACP meshOutputSettingsForAcpSource)
        {
            // If either object is missing, nothing is copied. Otherwise only LengthUnit is carried
            // over from the source settings.
            if (meshOutputSettingsForAcpDest == null || meshOutputSettingsForAcpSource == null)
                return;

            meshOutputSettingsForAcpDest.LengthUnit = meshOutputSettingsForAcpSource.LengthUnit;
        }

        /// <summary>
        /// Copies the mesh conversion options.
        /// </summary>
        /// <param name="meshConversionOptionsDest">The destination mesh conversion option.</param>
        /// <param name="meshConversionOptionsSource">The source mesh conversion option.</param>
        protected virtual void CopyMeshConversionOptions(MeshConversionOptions meshConversionOptionsDest, MeshConversionOptions meshConversionOptionsSource)
        {
            // If either object is missing, the destination options stay as they were. Otherwise
            // the thirteen conversion settings below are copied field by field.
            if (meshConversionOptionsDest == null || meshConversionOptionsSource == null)
                return;

            meshConversionOptionsDest.ToleranceAngle = meshConversionOptionsSource.ToleranceAngle;
            meshConversionOptionsDest.ForbidCloseComponents = meshConversionOptionsSource.ForbidCloseComponents;
            meshConversionOptionsDest.CutAngle = meshConversionOptionsSource.CutAngle;
            meshConversionOptionsDest.ForceCDBImport = meshConversionOptionsSource.ForceCDBImport;
            meshConversionOptionsDest.CreateGeometryFaceComponents = meshConversionOptionsSource.CreateGeometryFaceComponents;
            meshConversionOptionsDest.CreateGeometryEdgeComponents = meshConversionOptionsSource.CreateGeometryEdgeComponents;
            meshConversionOptionsDest.CreateGeometryVertexComponents = meshConversionOptionsSource.CreateGeometryVertexComponents;
            meshConversionOptionsDest.ComponentKey = meshConversionOptionsSource.ComponentKey;
            meshConversionOptionsDest.GeometryImportAnalysisType = meshConversionOptionsSource.GeometryImportAnalysisType;
            meshConversionOptionsDest.BodyGroupingType = meshConversionOptionsSource.BodyGroupingType;
            meshConversionOptionsDest.ProcessLineBodies = meshConversionOptionsSource.ProcessLineBodies;
            meshConversionOptionsDest.VertexInsertionAngle = meshConversionOptionsSource.VertexInsertionAngle;
            meshConversionOptionsDest.CreateGeometry = meshConversionOptionsSource.CreateGeometry;
        }

        /// <summary>
        /// Copies the model level data object.
        /// </summary>
        /// <param name="modelDest">The destination model.</param>
        /// <param name="modelSource">The source model.</param>
        protected virtual void CopyModelLevelDataObject(ModelLevelDataObject modelDest, ModelLevelDataObject modelSource)
        {
            /*Dont copy the cell IDs as these are already registered in RegisterCellIds method*/
        }

        /// <summary>
        /// Copies the simulation connection data.
        /// </summary>
        /// <param name="connectionDest">The destination connection.</param>
        /// <param name="connectionSource">The source connection.</param>
        protected virtual void CopySimulationConnectionData(SimulationConnection connectionDest, SimulationConnection connectionSource)
        {
        }

        /// <summary>
        /// Copies the system type object.
        /// </summary>
        /// <param name="systypeDest">The system type destination.</param>
        /// <param name="systypeSource">The system type source.</param>
        protected virtual void CopySystemTypeObject(SystemTypeObject systypeDest, SystemTypeObject systypeSource)
        {
            // The system type copy in the base class goes through the addin's display-string
            // duplication only. No other field of the system type object is written here.
            Addin.DuplicateDisplayStrings(systypeDest, systypeSource);
        }

        /// <summary>
        /// Copies the mesh object.
        /// </summary>
        /// <param name="dest">The destination mesh object.</param>
        /// <param name="source">The source mesh object.</param>
        protected virtual void CopyMeshObject(GeneratedMeshDataObject dest, GeneratedMeshDataObject source)
        {
            // Caption and mesh ID are copied only when both objects are SimulationMeshDataObject.
            // HandleGeneralMesh then runs in every case, using the same two objects.
            SimulationMeshDataObject meshDest = dest as SimulationMeshDataObject as SimulationMeshDataObject;
            SimulationMeshDataObject meshSource = source as SimulationMeshDataObject as SimulationMeshDataObject;
            if (meshDest != null && meshSource != null)
            {
                CopySimulationMeshDataObject(meshDest, meshSource);
            }
            HandleGeneralMesh(dest, source);
        }

        /// <summary>
        /// Copies the simulation mesh data object.
        /// </summary>
        /// <param name="simMeshDataDest">The destination simulation mesh data object.</param>
        /// <param name="simMeshDataSource">The source simulation mesh data object.</param>
        protected virtual void CopySimulationMeshDataObject(SimulationMeshDataObject simMeshDataDest, SimulationMeshDataObject simMeshDataSource)
        {
            // Only Caption and MeshId are copied. The transfer data map is handled separately by
            // HandleGeneralMesh.
            simMeshDataDest.Caption = simMeshDataSource.Caption;
            simMeshDataDest.MeshId = simMeshDataSource.MeshId;
        }

        /// <summary>
        /// Copies the legacy database resume data object.
        /// </summary>
        /// <param name="legacyDataBaseResumeDataDest">The destination legacy data base resume data.</param>
        /// <param name="legacyDataBaseResumeDataSource">The source legacy data base resume data.</param>
        protected virtual void CopyLegacyDatabaseResumeDataObject(LegacyDataBaseResumeData legacyDataBaseResumeDataDest, LegacyDataBaseResumeData legacyDataBaseResumeDataSource)
        {
            // The four legacy resume members are assigned straight from the source object.
            legacyDataBaseResumeDataDest.createdMasterSystems = legacyDataBaseResumeDataSource.createdMasterSystems;
            legacyDataBaseResumeDataDest.createdSlaveSystems = legacyDataBaseResumeDataSource.createdSlaveSystems;
            legacyDataBaseResumeDataDest.NameDictionary = legacyDataBaseResumeDataSource.NameDictionary;
            legacyDataBaseResumeDataDest.processedContainers = legacyDataBaseResumeDataSource.processedContainers;
        }

        /// <summary>
        /// Copies the container connections.
        /// </summary>
        /// <param name="containerConnectionsDest">The destination container connections.</param>
        /// <param name="containerConnectionsSource">The source container connections.</param>
        protected virtual void CopyContainerConnections(ContainerConnections containerConnectionsDest, ContainerConnections containerConnectionsSource)
        {
            // If the source has no ContainerConnections, the destination gets no connections.
            // Otherwise each source connection gets a fresh data connection key before it is added
            // to the destination.
            if (containerConnectionsSource != null)
            {
                Set<Connection> sourceConnections = containerConnectionsSource.BuildConnectionSet();

                foreach (Connection conn in sourceConnections)
                {
                    // The upstream entity returns the new key through the Output<Guid> placed in
                    // the arguments. It is read with Get once InvokeMethodAndWait returns.
                    ArgumentDictionary args = new ArgumentDictionary();
                    args.Add("DataType", conn.dataType);
                    Output<Guid> connectionKeyOutput = new Output<Guid>();
                    args.Add("ConnectionKey", connectionKeyOutput);
                    if (conn.dataType == "SimulationSolutionOutputProvider")
                    {
                        // Only "SimulationSolutionOutputProvider" connections tell the upstream
                        // entity which downstream container is asking. The destination container
                        // is used for that.
                        args.Add("DownstreamContainer", containerConnectionsDest.Container.ContainerReference);
                    }
                    _Context.InvokeMethodAndWait(conn.upstreamEntity, "AcquireDataConnection", args);
                    // The new key is written back onto the source connection object, and both
                    // branches below add the connection with this key.
                    conn.connectionGuid = connectionKeyOutput.Get();


                    //Replace the upstream containers of the copied containers...
                    if (_DuplicateModel.UpstreamContainerMap.ContainsKey(conn.container))
                    {
                        DataReference upstreamEntity = null;
                        IEnumerable<DataReference> dataReferences = null;

                        // For the lookup only, the data type "material" is searched as
                        // "EngineeringData". The connection added below keeps its original data
                        // type.
                        var dt = conn.dataType;
                        if (dt == "material")
                            dt = "EngineeringData";
                        // When the upstream container was also duplicated, the entity is looked up
                        // in its mapped copy. If no reference of that type is found, the
                        // connection is not added to the destination.
                        dataReferences = ProjectSchematicHelper.GetDataReferencesByType(_Context, _DuplicateModel.UpstreamContainerMap[conn.container], dt);

                        if (dataReferences != null && !ListOperations.IsEmpty(dataReferences))
                        {
                            upstreamEntity = dataReferences.First();
                            if (upstreamEntity != null)
                                containerConnectionsDest.AddConnection(_DuplicateModel.UpstreamContainerMap[conn.container],
                                  upstreamEntity,
                                  conn.dataType,
                                  conn.connectionGuid);
                        }
                    }
                        // its something in the same container.
                    else
                    {
                        // When the upstream container was not duplicated, the destination keeps
                        // the same upstream container and entity as the source, with the newly
                        // acquired key.
                        containerConnectionsDest.AddConnection(conn.container,
                                                           conn.upstreamEntity,
                                                           conn.dataType,
                                                           conn.connectionGuid);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the parameters.
        /// </summary>
        protected virtual void CopyParameters()
        {
            // Copy parameters to the new container if they don't already exist
            var sourceParameters = GetAllParametersForContainerQuery.InvokeAndWait(_Context, _containerRefSource);
            // Only source parameters for which FindSimulationParameter returns null are duplicated
            // into the destination container. Parameters it already finds are skipped.
            foreach (var parameter in sourceParameters.Where(parameter => ParameterHelper.FindSimulationParameter(_Context, parameter) == null))
                DuplicateParameterForNewContainerCommand.InvokeAndWait(_Context, parameter, _containerRefDestination);

        }

        /// <summary>
        /// Gets the engineering data file path of the source model.
        /// </summary>
        /// <returns>File Source</returns>
        protected string GetEDAFileSource()
        {
            // The method returns null when the source container has no MechanicalModel entity or
            // no system ID. Otherwise it returns a path built from the global MECH work directory.
            string fileMatCache = null;
            DataReference entityMech = _DataSourceHelper.GetEntity(_containerRefSource, "MechanicalModel");
            if (entityMech == null)
            {
                return fileMatCache;
            }
            var systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, entityMech.Container);
            if (string.IsNullOrEmpty(systemId))
            {
                return fileMatCache;
            }

            var mechanicalFileName = Addin.GetSimFileName(_Context, entityMech, systemId);
            var globalWorkDir = _Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");

            /* File naming convention: <globalworkdir>/<MefFileNameWithoutExtension>.engd */

            var globalDir = globalWorkDir;

            var workspaceDir = globalDir;
            // The file name is the simulation file name without its extension, plus ".engd". For
            // example, a simulation file "Model1.dat" gives "Model1.engd" inside the global MECH
            // work directory.
            fileMatCache = workspaceDir + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(mechanicalFileName) + ".engd";

            return fileMatCache;
        }

        /// <summary>
        /// Copies the and register transfer files.
        /// </summary>
        /// <param name="srcModelRef">The source model reference.</param>
        /// <param name="targetModelRef">The target model reference.</param>
        /// <param name="strNewFilePath">The string new file path.</param>
        protected void CopyandRegisterTransferFiles(DataReference srcModelRef, DataReference targetModelRef, string strNewFilePath)
        {
            // This list is passed to every unique-name builder in this run.
            var filesCopied = new List<string>();
            // This collects the new file references as source type → destination container →
            // files. UpdateCachedSources applies it to the target model at the end.
            var mapCachedSourceToFilepaths = new Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>>();
            // The engineering data cached sources of the source model are migrated first, so the
            // GetAllCachedSources call below reads them after migration.
            ModelSourceHelper.MigrateEngineeringDataCachedSources(_Context, srcModelRef);

            var uniqueSysDirName = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
            var mapCachedSourceToCompleteList = ModelSourceHelper.GetAllCachedSources(_Context, srcModelRef);

            if (mapCachedSourceToCompleteList != null)
            {
                foreach (KeyValuePair<string, Dictionary<DataContainerReference, List<DataReference>>> item in mapCachedSourceToCompleteList)
                {
                    //Always use the first FileType
                    var fileType = GetFileTypeQuery.InvokeAndWait(_Context, item.Key);
                    var mapContToExtFiles = new Dictionary<DataContainerReference, List<DataReference>>();
                    foreach (KeyValuePair<DataContainerReference, List<DataReference>> pair in item.Value)
                    {
                        var fileCacheContainer = pair.Key;
                        var containerForFile = fileCacheContainer;
                        // Cached files from an upstream container that was also duplicated are
                        // attributed to its copy. Others stay with their original container.
                        if (_DuplicateModel.UpstreamContainerMap.ContainsKey(fileCacheContainer))
                            containerForFile = _DuplicateModel.UpstreamContainerMap[fileCacheContainer];

                        // Dictionary.Add throws if two source containers map to the same
                        // destination container within one source type.
                        mapContToExtFiles.Add(containerForFile, new List<DataReference>());
                        foreach (DataReference fileRef in pair.Value)
                        {
                            var nativeReadFile = ModelSourceHelper.GetFilePath(_Context, fileRef, item.Key);
                            var auxFiles = ModelSourceHelper.GetAuxillaryFileNamesForSource(_Context, nativeReadFile, item.Key);

                            var strNewFileName = nativeReadFile;
                            // Files with the ".mechdb" extension keep their path. Other files get
                            // a new unique name, built by the ENGD builder for "EngineeringData"
                            // and by the generic builder otherwise.
                            if (!new Set<string> { ".mechdb" }.Contains(Path.GetExtension(nativeReadFile)))
                            {
                                strNewFileName = item.Key == "EngineeringData" ?
                                    ModelSourceHelper.BuildUniqueENGDFileName(_Context, uniqueSysDirName, targetModelRef, containerForFile, filesCopied) :
                                    ModelSourceHelper.BuildUniqueFileNameToCopy(_Context, uniqueSysDirName, containerForFile, nativeReadFile, filesCopied);
                            }

                            var sourceDir = Path.GetDirectoryName(nativeReadFile);
                            var destDir = Path.GetDirectoryName(strNewFileName);

                            // A renamed file is copied into place, creating its directory if
                            // needed and overwriting any existing file. An unchanged path skips
                            // the copy, and the source and destination transfer-file directories
                            // are used for the auxiliary files instead.
                            if (strNewFileName != nativeReadFile)
                            {
                                if (!string.IsNullOrEmpty(destDir) && (!Directory.Exists(destDir)))
                                    Directory.CreateDirectory(destDir);
                                FileSystem.CopyFile(nativeReadFile, strNewFileName, DuplicateFileResolvePolicy.Overwrite);
                            }
                            else
                            {
                                var systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, srcModelRef.Container);
                                sourceDir = ModelSourceHelper.GetTransferFilesDirectory(_Context, systemId, fileCacheContainer);
                                destDir = ModelSourceHelper.GetTransferFilesDirectory(_Context, uniqueSysDirName, containerForFile);
                            }

                            // Each file, copied or not, is registered with the source type's file
                            // type, associated with the target model's container, and recorded
                            // under its destination container.
                            var fileRefNew = RegisterFileCommand.InvokeAndWait(_Context, strNewFileName, null, fileType);
                            AssociateFileWithContainerCommand.InvokeAndWait(_Context, fileRefNew, targetModelRef.Container);
                            mapContToExtFiles[containerForFile].Add(fileRefNew);

                            //Copy Aux Files from source directory to new directory
                            //Since we moved existing files to the new direcotry, there is no need to move the directory
                            if ((!string.IsNullOrEmpty(sourceDir) && (!string.IsNullOrEmpty(destDir))) && Directory.Exists(sourceDir))
                            {
                                foreach (var auxFile in auxFiles)
                                {
                                    foreach (var fileAux in Directory.GetFiles(sourceDir, auxFile))
                                    {
                                        if (!string.IsNullOrEmpty(fileAux) && File.Exists(fileAux))
                                        {
                                            if (!Directory.Exists(destDir))
                                                Directory.CreateDirectory(destDir);

                                            var newFile = Path.Combine(destDir, Path.GetFileName(fileAux));
                                            FileSystem.CopyFile(fileAux, newFile, DuplicateFileResolvePolicy.Overwrite);
                                        }
                                    }
                                }
                            }

                        }
                    }
                    mapCachedSourceToFilepaths.Add(item.Key, mapContToExtFiles);
                }
            }
            // The target model's cached sources are replaced by the new map, its EdaFile is
            // cleared, and its engineering data transfer is rebuilt from that state.
            ModelSourceHelper.UpdateCachedSources(_Context, targetModelRef, mapCachedSourceToFilepaths, true);
            DataModelHelper.SetProperty<DataReference>(_Context, targetModelRef, "EdaFile", null);
            MeshDataCreator.UpdateEngineeringDataTransfer(_Context, targetModelRef);

            //Set Mesh State up to date
            if (Addin.StaticHelper._DuplicateType == DuplicateType.COPY)
            {
                // Only for the COPY operation, and only when the source's generated mesh object
                // exists and is up to date, are the model-assembly transfer files set on the
                // target.
                SimulationModelGeneratedMeshDataObject meshObject = DataTransferHelper.FindSimulationModelGeneratedMeshDataObject(
                                                                        CurrentContext.AsQueryContext, srcModelRef.Container);

                if (meshObject != null && meshObject.UptoDate == true)
                    MeshDataCreator.SetTransferFilesForModelAssembly(_Context, targetModelRef.Container, targetModelRef);
            }

            //Set the source file location for the dummy files.
            SimulationModelGeneratedPMDBDataObject dbObject = DataTransferHelper.FindSimulationModelGeneratedPMDBDataObject(
                                                            CurrentContext.AsQueryContext, srcModelRef.Container);
            // The source PMDB object is assumed to exist, because GetDataReference is called on it
            // directly. The dummy file is copied only when that object has a TransferFile.
            DataReference sourceDummyFile = DataModelHelper.GetProperty<DataReference>(_Context,
                                                    dbObject.GetDataReference(), "TransferFile");
            if (sourceDummyFile != null)
            {
                string sourceDummyFilePath = DataModelHelper.GetProperty<string>(_Context, sourceDummyFile, "Location");
                string sourceDummyFileDir = Path.GetDirectoryName(sourceDummyFilePath);
                // The copy goes into the same directory as the source dummy file, named after the
                // unique system directory. For example, a unique name "SYS-2" gives "SYS-2.pmdb"
                // there.
                string newDummyFilePath = Path.Combine(sourceDummyFileDir, uniqueSysDirName + ".pmdb");
                // File.Copy without the overwrite flag throws an IOException if the target name
                // already exists in that directory.
                File.Copy(sourceDummyFilePath, newDummyFilePath);
                DataReference newDummyRef = RegisterFileCommand.InvokeAndWait(_Context, newDummyFilePath);
                AssociateFileWithContainerCommand.InvokeAndWait(_Context, newDummyRef, _containerRefDestination);
                SimulationModelGeneratedPMDBDataObject targetDummyFileObject = DataTransferHelper.FindSimulationModelGeneratedPMDBDataObject(
                                                                               CurrentContext.AsQueryContext, targetModelRef.Container);
                // The new dummy file is associated with the destination container reference, and
                // the target model's own PMDB object is pointed at it.
                DataModelHelper.SetProperty(_Context, targetDummyFileObject.GetDataReference(), "TransferFile", newDummyRef);
            }

            // Assembled-model files are copied only after the dummy .pmdb has been registered for
            // the destination.
            CopyAssembledFiles();
        }

        /// <summary>
        /// Copies the files of the assembled model.  The model.pmdb file must exist before transfering external files.
        /// </summary>
        protected void CopyAssembledFiles()
        {
            // Every file registered to the source container is considered. Only files that exist
            // on disk and whose directory path ends with "AssembledModel" are copied.
            var filesToBeCopied = GetFilesForContainerQuery.InvokeAndWait(_Context, _containerRefSource);

            foreach (var fileDataRef in filesToBeCopied)
            {
                var filePath = DataModelHelper.GetProperty<string>(_Context, fileDataRef, "Location");
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    // Despite its name, filename holds the file's directory path, and the
                    // "AssembledModel" test runs on that directory.
                    var filename = Path.GetDirectoryName(filePath);
                    if (filename.EndsWith("AssembledModel"))
                    {
                        // The destination name comes from the first "UniqueSystemDirectoryName"
                        // value in the command's system properties.
                        var sysUniqueDir = _DuplicateModel.AllSystemProperties["UniqueSystemDirectoryName"][0];
                        var modelFilePath = Addin.GetAssembledModelDirForSystemId(_Context, sysUniqueDir);
                        var fileExtension = Path.GetExtension(filePath);
                        // The copy is named after that unique name plus the source extension. For
                        // example, "x.pmdb" with unique name "SYS-2" becomes "SYS-2.pmdb" in
                        // SYS-2's assembled-model directory, so files sharing an extension land on
                        // one path and the last one overwrites.
                        var destAssembledModelFilePath = Path.Combine(modelFilePath, sysUniqueDir + fileExtension);
                        if (!Directory.Exists(modelFilePath))
                            Directory.CreateDirectory(modelFilePath);
                        File.Copy(filePath, destAssembledModelFilePath, true);
                        // Each copy is registered and associated with the destination container
                        // reference.
                        DataReference fileRef = RegisterFileCommand.InvokeAndWait(_Context, destAssembledModelFilePath);
                        AssociateFileWithContainerCommand.InvokeAndWait(_Context, fileRef, _containerRefDestination);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the registration and unregistration of cad materials file.
        /// </summary>
        /// <param name="modelDirSource">The model directory source.</param>
        /// <param name="modelDirDest">The model directory destination.</param>
        protected void HandleRegistrationAndUnregistrationOfCADMaterialsFile(string modelDirSource, string modelDirDest)
        {
            // Unloading from the source directory comes before loading from the destination. Both
            // directories are read with Directory.GetFiles, which throws if a directory does not
            // exist.
            HandleUnregistrationOfCADMaterialsFile(modelDirSource);

            HandleRegistrationOfCADMaterialsFile(modelDirDest);
        }

        /// <summary>
        /// Handles the registration of cad materials file.
        /// </summary>
        /// <param name="modelDirDest">The model directory destination.</param>
        protected void HandleRegistrationOfCADMaterialsFile(string modelDirDest)
        {
            // Only the top level of the directory is listed. Subdirectories are not searched for
            // materials files.
            var destCachedFiles = new List<string>(Directory.GetFiles(modelDirDest));
            var cadMaterialsFilesDest = destCachedFiles.FindAll(IsCADMaterialsFile);

            foreach (string file in cadMaterialsFilesDest)
            {
                var args = new ArgumentDictionary();
                args.Add("Source", file);
                args.Add("Container", null);
                // Each load is started with InvokeAsync and waited on at once, so files load one
                // after another with a null container argument.
                _Context.InvokeAsync("EngData.LoadCADMaterials", args).Wait();
            }
        }

        /// <summary>
        /// Handles the unregistration of cad materials file.
        /// </summary>
        /// <param name="modelDirSource">The model directory source.</param>
        protected void HandleUnregistrationOfCADMaterialsFile(string modelDirSource)
        {
            var sourceCachedFiles = new List<string>(Directory.GetFiles(modelDirSource));
            var cadMaterialsFilesSource = sourceCachedFiles.FindAll(IsCADMaterialsFile);

            foreach (string file in cadMaterialsFilesSource)
            {
                var args = new ArgumentDictionary();
                args.Add("Source", file);
                // Each unload is waited on before the next starts, matching the sequential load in
                // the registration method.
                _Context.InvokeAsync("EngData.UnloadCADMaterials", args).Wait();
            }
        }

        private static bool IsCADMaterialsFile(string path)
        {
            // Null or empty paths are never treated as materials files.
            if (string.IsNullOrEmpty(path))
                return false;

            var fileName = Path.GetFileName(path);

            // The match is on the exact file name with the default ordinal Equals. For example,
            // "cadmaterials.xml" returns false.
            if (fileName.Equals("CADMaterials.xml"))
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether this instance is done.
        /// </summary>
        /// <returns>
        /// true if this instance is done, false otherwise.
        /// </returns>
        protected bool IsDone()
        {
            // This class never sets _Done to true. Only a derived class can end Duplicate early
            // through this check.
            return _Done;
        }

        #endregion
    }
}
