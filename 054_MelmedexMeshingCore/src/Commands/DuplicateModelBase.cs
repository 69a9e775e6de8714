namespace Melmedex.Meshing.Core.Commands
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Melviren.Meshing.RemoteItf;
    using Melmedex.Addins.Infrastructure;
    using Melmedex.Addins.Infrastructure.AssemblyMeshing;
    using Melmedex.Addins.Infrastructure.DataTransfer;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Meshing.Core.DataModel;
    using Melmedex.Meshing.Core.DataModel.Parameters;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.ProjectSchematic;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;

    /// <summary>
    /// A command to duplicate a Mesh Model.
    /// </summary>
    public abstract class DuplicateModelBase : IDuplicateOperation
    {
        /// <summary>
        /// The duplicate model command ref.
        /// </summary>
        protected DuplicateModel _DuplicateModel;

        /// <summary>
        /// The context ref.
        /// </summary>
        protected IFullContext _Context;

        /// <summary>
        /// Indicates this operation is done.
        /// </summary>
        protected bool _Done;

        /// <summary>
        /// A helper class for parametric simulation.
        /// </summary>
        protected DataSourceHelper _DataSourceHelper;

        /// <summary>
        /// A reference to the duplicated DataObjectContainer.
        /// </summary>
        protected DataObjectContainer _containerDestination;

        /// <summary>
        /// A reference to the duplicated container.
        /// </summary>
        protected DataContainerReference _containerRefDestination;

        /// <summary>
        /// A reference to the source container.
        /// </summary>
        protected DataContainerReference _containerRefSource;

        /// <summary>
        /// Track if the simulation id was initially -1, and if we had to start SimulationEditor.
        /// </summary>
        private bool _startedMechanicalEditor;

        /// <summary>
        /// Initializes a new instance of the <see cref="DuplicateModelBase"/> class.
        /// </summary>
        /// <param name="duplicateModel">A reference to the DuplicateMesh command object.</param>
        /// <param name="context">A reference to the context</param>
        public DuplicateModelBase(DuplicateModel duplicateModel, IFullContext context)
        {
            this._DuplicateModel = duplicateModel;
            this._Context = context;
            this._Done = false;
            this._DataSourceHelper = new DataSourceHelper(this._Context);
            this._startedMechanicalEditor = false;
        }

        /// <summary>
        /// Closes Mechanical Editor if Duplicate operation started it.
        /// </summary>
        public void CloseMechanicalEditor()
        {
            // This only closes the editor when this operation started it, so an editor the user
            // already had open stays open.
            if (this._startedMechanicalEditor)
            {
                ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(this._Context, this._DuplicateModel.Container);
            }
        }

        /// <summary>
        /// Indicates the duplicate operation is done.
        /// </summary>
        /// <returns>True if operation marked done.</returns>
        protected bool IsDone()
        {
            return this._Done;
        }

        /// <summary>
        /// Overrides for creating the container.
        /// </summary>
        protected abstract void CreateContainer();

        /// <summary>
        /// Overrides for creating the data objects.
        /// </summary>
        protected abstract void CreateDataObjects();

        /// <summary>
        /// Creates data objects and copies properties.
        /// </summary>
        protected abstract void CopyDataObjects();

        #region IDuplicateOperation Members

        /// <summary>
        /// Given an instance of the duplicate command, a Workbench context, and information about the model, duplicates the
        /// model (including properties, refs, and contents).
        /// </summary>
        void IDuplicateOperation.Duplicate()
        {
            // Steps run in a fixed order, and each later step reads state the earlier ones set up.
            // The container and its data objects must exist before data is copied, files are
            // copied before cell ids are registered, and connections are updated before the cell
            // state is refreshed. A subclass can stop the chain by setting _Done in any step; the
            // remaining steps are then skipped, including the final state refresh.
            this.ThrowExceptionIfMechanicalHasNoLicense();
            // Stale transfer links are cleaned up before the destination container is created, so
            // the copy never picks them up.
            this.CleanupTransferLinks();
            this.CreateContainer();
            if (this.IsDone())
            {
                return;
            }

            this.CreateDataObjects();
            if (this.IsDone())
            {
                return;
            }

            this.CopyDataObjects();
            if (this.IsDone())
            {
                return;
            }

            this.CopyFiles();
            if (this.IsDone())
            {
                return;
            }

            this.RegisterCellIds();
            if (this.IsDone())
            {
                return;
            }

            this.UpdateConnectionInfo();
            if (this.IsDone())
            {
                return;
            }

            this.RefreshCellState();
        }

        #endregion
        
        /// <summary>
        /// Overrides for cleaning up stale transfer links.
        /// </summary>
        protected virtual void CleanupTransferLinks()
        {
        }

        /// <summary>
        /// Overrides to throw a licensing exception when Mesh is duplicated without Mechanical license.
        /// </summary>
        protected virtual void ThrowExceptionIfMechanicalHasNoLicense()
        {
            // The simulation editor is started only when the source has a MechanicalModel entity
            // whose ModelId is not -1. With a ModelId of -1 nothing is started, and
            // CloseMechanicalEditor later does nothing.
            DataReference mechanicalModelEntity = this._DataSourceHelper.GetEntity(this._DuplicateModel.Container, "MechanicalModel", null);
            if (mechanicalModelEntity != null && this._Context.GetProperty<int>(mechanicalModelEntity, "ModelId") != -1)
            {
                // When there is no SimulationConnection entity, the editor is assumed to be
                // started here and will be closed by CloseMechanicalEditor. When there is one, the
                // editor is closed later only if it was not already running before this call.
                this._startedMechanicalEditor = true;
                DataReference simConnReference = this._DataSourceHelper.GetEntity(this._DuplicateModel.Container, "SimulationConnection", null);
                if (simConnReference != null)
                {
                    SimulationConnection simConnection = Addin.GetSimulationConnectionObject(_Context, simConnReference);
                    this._startedMechanicalEditor = !simConnection.IsRunning();
                }

                // The editor is started, or initialized if it is already up, because
                // RegisterCellIds later calls CellRegisterDSId on the destination connection.
                ExternalProcessHandlers.StartAndInitializeSimulation(
                    this._Context,
                    mechanicalModelEntity.Container,
                    true,
                    true);
            }
        }

        /// <summary>
        /// Overrides to copy files.
        /// </summary>
        protected virtual void CopyFiles()
        {
        }

        /// <summary>
        /// Copy the files and create the file refs.
        /// </summary>
        /// <param name="srcModelRef">A reference to the source Model file.</param>
        /// <param name="targetModelRef">A reference to the destination Model file.</param>
        /// <param name="strNewFilePath">The path to store the model at.</param>
        protected void CopyandRegisterTransferFiles(DataReference srcModelRef, DataReference targetModelRef, string strNewFilePath)
        {
            // Only the assembled files are copied here. The three parameters are accepted but not
            // used.
            this.CopyAssembledFiles();
        }

        /// <summary>
        /// Copies the assembled file from source to destination.
        /// </summary>
        protected void CopyAssembledFiles()
        {
            DataReferenceSet srcFileSet = GetFilesForContainerQuery.InvokeAndWait(this._Context, this._containerRefSource);
            foreach (DataReference srcFile in srcFileSet)
            {
                string location = this._Context.GetProperty<string>(srcFile, "Location");
                if (!string.IsNullOrEmpty(location) && File.Exists(location))
                {
                    string parentDir = Path.GetDirectoryName(location);
                    // Only files that sit directly in a directory whose name ends in
                    // "AssembledModel" are copied. Other files associated with the source
                    // container are left for the subclasses.
                    if (parentDir.EndsWith("AssembledModel"))
                    {
                        // This throws if the system properties lack "UniqueSystemDirectoryName" or
                        // if its list is empty. The first entry names both the target directory
                        // and the copied file.
                        string systemId = this._DuplicateModel.AllSystemProperties["UniqueSystemDirectoryName"][0];

                        // we always need to start with a new guid for each new copy of the model
                        string newModelDir = Addin.GetAssembledModelDirForSystemId(this._Context, systemId);
                        string srcFileExtenstion = Path.GetExtension(location);
                        // The copy keeps the source extension but takes the system id as its file
                        // name. For example, source ".../AssembledModel/foo.dat" with system id
                        // "SYS-1" becomes "<newModelDir>/SYS-1.dat". If several assembled files
                        // share an extension, each one overwrites the previous copy.
                        string dstFilePath = Path.Combine(newModelDir, systemId + srcFileExtenstion);
                        if (!Directory.Exists(newModelDir))
                        {
                            Directory.CreateDirectory(newModelDir);
                        }

                        // Overwrite is allowed, so running the duplicate again on the same system
                        // directory replaces the earlier copy instead of failing.
                        File.Copy(location, dstFilePath, true);
                        // Copying the file on disk is not enough on its own. The file must also be
                        // registered with the project and associated with the destination
                        // container so that the project tracks it.
                        DataReference dstFile = RegisterFileCommand.InvokeAndWait(this._Context, dstFilePath, null, null);
                        AssociateFileWithContainerCommand.InvokeAndWait(
                            this._Context,
                            dstFile,
                            this._containerRefDestination);
                    }
                }
            }
        }

        /// <summary>
        /// When duplicated, refreshes Cell Ids and Creates new Ids for model for corresponding cell.
        /// </summary>
        protected virtual void RegisterCellIds()
        {
            // The ModelLevelDataObject and SimulationConnection are assumed to exist in the
            // destination. If model is null, the ModelId access below throws. ListOperations.First
            // is applied to each by-type lookup as it stands.
            var model = Addin.GetDataObject<ModelLevelDataObject>(this._containerDestination);
            // The return value of this call is discarded.
            Addin.GetDataObject<SystemTypeObject>(this._containerDestination);

            // Register the new mechanical model id with the connection and obtain a new simulation id if necessary.
            var mesh = Addin.GetDataObject<MeshingMeshDataObject>(this._containerDestination);

            var simConnReference = ListOperations.First(_Context.GetDataReferencesByType(_containerRefDestination, "SimulationConnection"));
            var simConn = Addin.GetSimulationConnectionObject(_Context, simConnReference);
            var mechRef = ListOperations.First(_Context.GetDataReferencesByType(_containerRefDestination, "MechanicalModel"));

            // ModelId and PrototypeId are both registered as Model cells against the same
            // MechanicalModel reference.
            simConn.CellRegisterDSId(model.ModelId, WB2CellType.Model, mechRef);
            simConn.CellRegisterDSId(model.PrototypeId, WB2CellType.Model, mechRef);
            // A mesh data object is optional, so its MeshId is registered only when one exists.
            if (mesh != null)
            {
                simConn.CellRegisterDSId(mesh.MeshId, WB2CellType.Model, mechRef);
            }
        }

        /// <summary>
        /// Given a destination and a source GenMesh data object, copies the transfer data map.
        /// </summary>
        /// <param name="dest">A reference to the destination object. Caller ensures that this is not null.</param> 
        /// <param name="source">A reference to the source object.</param>
        protected virtual void HandleGeneralMesh(GeneratedMeshDataObject dest, GeneratedMeshDataObject source)
        {
            foreach (string key in source.transferDataMap.Keys)
            {
                // The copied entry first still points at the source mesh data. When the source
                // GeneralMesh can be bound, the entry is re-pointed at the destination mesh with
                // the same name and its Guids are cleared. Otherwise the copy keeps referring to
                // the source data.
                dest.transferDataMap.Add(key, source.transferDataMap[key].Copy());
                var transferData = source.transferDataMap[key];
                var oldMesh = this._Context.TryBind<GeneralMesh>(transferData.Data);
                if (oldMesh != null)
                {
                    // This expects the subclass to have already created a GeneralMesh of the same
                    // name in the destination container. If it has not, newMesh is null and the
                    // assignment below throws.
                    var newMesh = Addin.GetDataObject<GeneralMesh>(this._containerDestination, oldMesh.Name);

                    var oldTransferFile = oldMesh.TransferFile;
                    DataReference newTransferFile = null;
                    if (oldTransferFile != null)
                    {
                        var oldLocation = this._Context.GetProperty<string>(oldTransferFile, "Location");
                        if (!string.IsNullOrEmpty(oldLocation))
                        {
                            DataReference fileType = GetFileTypeOfFileQuery.InvokeAndWait(
                                _Context,
                                oldLocation);

                            // filename is computed but never used. The new file is named after the
                            // unique system directory instead.
                            string filename = Path.GetFileName(oldLocation);
                            string uniqueSystemDir = Addin.GetUniqueSystemDir(this._DuplicateModel.AllSystemProperties);
                            string dir = this._Context.Project.FileManager.GetActiveAddinDirectoryPath(
                                uniqueSystemDir,
                                "MECH");
                            // For example, with the directory "<proj>/MECH" and the unique system
                            // dir "SYS-1", the source "x/old.dat" becomes "<proj>/MECH/SYS-1.dat".
                            // Every transfer file with the same extension maps to the same path,
                            // so later keys overwrite earlier ones.
                            string newLocation = string.Concat(
                                dir,
                                Path.DirectorySeparatorChar,
                                uniqueSystemDir,
                                Path.GetExtension(oldLocation));
                            // The file type is looked up from the old location before copying, so
                            // that the new registration carries the same type.
                            FileSystem.CopyFile(oldLocation, newLocation, DuplicateFileResolvePolicy.Overwrite);
                            newTransferFile = RegisterFileCommand.InvokeAndWait(
                                _Context,
                                newLocation,
                                null,
                                fileType);
                            AssociateFileWithContainerCommand.InvokeAndWait(
                                _Context,
                                newTransferFile,
                                _containerRefDestination);
                            // The read-only attribute is removed so that the destination can later
                            // rewrite its own transfer file. A read-only source would otherwise
                            // pass that attribute on through the copy.
                            FileSystem.RemoveReadOnlyAttribute(newLocation);
                        }
                    }

                    // If the source had no transfer file, or its location was empty, the new mesh
                    // is explicitly given a null transfer file instead of sharing the source's
                    // file.
                    newMesh.TransferFile = newTransferFile;
                    // Guids from the source mapping are cleared because they belong to the source
                    // model's mesh, not the copy.
                    dest.transferDataMap[key].Guids.Clear();
                    dest.transferDataMap[key].Data = newMesh.GetDataReference();
                }
            }
        }

        /// <summary>
        /// Updates the connection with a valid origin pointing to this context.
        /// </summary>
        protected virtual void UpdateConnectionInfo()
        {
        }

        /// <summary>
        /// Refreshes cell state.
        /// </summary>
        protected virtual void RefreshCellState()
        {
            // this call was not needed so far, but this duplicate command is part of the basic sequence and its onCommandDone is overriden -> add it
            this._Context.Project.SetContainsSignificantData(this._containerRefDestination);

            // mark as duplicated versus partially duplicated
            StateHelper.SetStateWhenDuplicatedWithResults(this._Context, this._containerRefSource, this._containerRefDestination);

            // make sure that immediately after duplicate the cell is green
            List<string> containers = null;
            // Only these two outputs are signaled as generated, which shows the duplicated cell as
            // up to date right away even though no mesh was regenerated.
            containers = new List<string>(new[] { "MechanicalModel", "MeshingMesh" });

            StateSignaling.SignalOutputsGenerated(_Context, this._containerRefDestination, containers);
        }

        /// <summary>
        /// This method evaluates Template System for Template properties file in the way NEB elementschema was doing
        /// </summary>
        /// <param name="AllSystemProperties">The dictionary of system properties from schematic.</param>
        /// <returns>A SystemClass with the config of type of system from properties file.</returns>
        protected SystemClass GetSystemClass(SystemPropertyDictionary AllSystemProperties)
        {
            SystemClass systemClass = null;
            List<string> value;
            // A missing key, or an empty list, falls through to the template-based lookup. A
            // system name that the SystemHandler does not know falls through the same way.
            AllSystemProperties.TryGetValue("SystemTypeName", out value);
            if (value != null && value.Count != 0)
            {
                systemClass = Addin.SystemHandler.GetSystem(value[0]);
            }

            if (systemClass == null)
            {
                // This may still return null. Callers such as InitSystemTypeObject dereference the
                // result without checking it.
                systemClass = TemplatePropertyRetriever.GetSystemClass(AllSystemProperties);
            }

            return systemClass;
        }

        /// <summary>
        /// This method prepares SystemTypeObject to be saved with proper settings.
        /// </summary>
        /// <param name="context">A reference to the context</param>
        /// <param name="systemClass">The system template of this model.</param>
        /// <param name="delimitedSystemTypeCominbation">The concatenated physics, analysis and solver type.</param>
        /// <param name="systemTypeObject">The system type object of this system.</param>
        /// <param name="systemID">The ID of the system.</param>
        protected void InitSystemTypeObject(IFullContext context, SystemClass systemClass, string delimitedSystemTypeCominbation, SystemTypeObject systemTypeObject, string systemID)
        {
            string physicsType = Addin.GetPhysicsTypeDisplayString(systemClass);
            // A display string that is empty or null falls back to the raw type property. The raw
            // PhysicsType, AnalysisType and SolverType are always stored as well.
            string analysisType = string.IsNullOrEmpty(systemClass.Property("AnalysisTypeDisplayString")) ? systemClass.Property("AnalysisType") : systemClass.Property("AnalysisTypeDisplayString");
            string solverType = string.IsNullOrEmpty(systemClass.Property("SolverTypeDisplayString")) ? systemClass.Property("SolverType") : systemClass.Property("SolverTypeDisplayString");
            string systemTypeCombination = TemplatePropertyRetriever.GetSystemTypeCombination(systemClass);
            systemTypeObject.AnalysisType = systemClass.Property("AnalysisType");
            systemTypeObject.PhysicsType = systemClass.Property("PhysicsType");
            systemTypeObject.SolverType = systemClass.Property("SolverType");
            systemTypeObject.PhysicsTypeDisplayString = physicsType;
            systemTypeObject.AnalysisTypeDisplayString = analysisType;
            systemTypeObject.SolverTypeDisplayString = solverType;
            systemTypeObject.Id = systemClass.Id;
            systemTypeObject.DisplayText = systemClass.Caption;
            systemTypeObject.SystemTypeCombination = systemTypeCombination;
            systemTypeObject.DelimitedSystemTypeCominbation = delimitedSystemTypeCominbation;
            systemTypeObject.SetupEntityType = "SimulationSetup";
            systemTypeObject.SolutionEntityType = "SimulationSolution";
            systemTypeObject.ResultsEntityType = "SimulationResults";
            systemTypeObject.SetupDataEntityType = "MechanicalSetup";
            systemTypeObject.SolutionDataEntityType = "MechanicalSolution";
            systemTypeObject.ResultsDataEntityType = "MechanicalResults";
            // SystemName and SystemID are both set from the same systemID argument.
            systemTypeObject.SystemName = systemID;
            systemTypeObject.SystemID = systemID;
        }
        
        /// <summary>
        /// Gets all the generalMesh data objects from the destination container.
        /// </summary>
        /// <param name="container">A reference to the destination container.</param>
        /// <returns>An enumerable of GenMesh.</returns>
        protected IEnumerable<GeneralMesh> GetGeneralMeshes(DataObjectContainer container)
        {
            foreach (DataObject dataObj in container.GetAllDataObjects())
            {
                if (dataObj is GeneralMesh)
                {
                    // The enumeration is lazy, so the container is scanned each time the result is
                    // enumerated, not when this method is called.
                    yield return dataObj as GeneralMesh;
                }
            }
        }

        /// <summary>
        /// Copies data between DataObjectContainers.
        /// </summary>
        /// <param name="containerDest">A reference to the destination container.</param>
        /// <param name="containerSource">A reference to the source container.</param>
        protected virtual void CopyModelContainerData(DataObjectContainer containerDest, DataObjectContainer containerSource)
        {
            IEnumerable<DataObject> containerSrcObjects = containerSource.GetAllDataObjects();
            ModelLevelDataObject modelSource = null;
            SimulationConnection simConnSource = null;
            MeshingMeshDataObject meshDataSource = null;
            ContainerConnections containerConnectionsSrc = null;
            LegacyDataBaseResumeData legacyDataBaseResumeDataSource = null;
            MeshingImportOptions srcMeshingImportOptions = null;
            // Import options are matched between source and destination by their Source reference.
            // If two source options share a Source, Add throws on the duplicate key.
            Dictionary<DataReference, MeshingImportOptions> referenceToSourceMeshImportOptionsMap = new Dictionary<DataReference, MeshingImportOptions>();
            GeneralMeshAssemblyProperties srcGeneralMeshAssemblyProperties = null;
            MeshProperties srcMeshProperties = null;
            LegacyDataBaseResumeData legacyDataBaseResumeDataDest = null;
            // The last object of each type wins. Only one object of each kind is expected per
            // container.
            foreach (DataObject dataObj in containerSrcObjects)
            {
                if (dataObj is ModelLevelDataObject)
                {
                    modelSource = dataObj as ModelLevelDataObject;
                }
                else if (dataObj is SimulationConnection)
                {
                    simConnSource = dataObj as SimulationConnection;
                }
                else if (dataObj is SystemTypeObject)
                {
                    // We will copy the system type from the destination, we don't need to do anything here.
                }
                else if (dataObj is MeshingMeshDataObject)
                {
                    meshDataSource = dataObj as MeshingMeshDataObject;
                }
                else if (dataObj is GeneralMesh)
                {
                    // GenMesh objects are cached from the method on the method m_Context.TryBind won't find them.
                    // & they are highly dependent on the mesh/version they are used with.
                    // & they are also tied to a Model id, which changes here.
                    // So we should not copy them, instead we should create them later and copy the transfer file contents across.
                }
                else if (dataObj is ContainerConnections)
                {
                    containerConnectionsSrc = dataObj as ContainerConnections;
                }
                else if (dataObj is DynamicParameterObject)
                {
                    // DuplicateBaseParameter will duplicate dynamic parameters for the new container so we skip this here
                }
                else if (dataObj is LegacyDataBaseResumeData)
                {
                    legacyDataBaseResumeDataSource = dataObj as LegacyDataBaseResumeData;
                    // A LegacyDataBaseResumeData is created in the destination only when the
                    // source has one. If the destination already has one, the scan below replaces
                    // this reference with it.
                    legacyDataBaseResumeDataDest = SimDataModelHelper.CreateDataObject<LegacyDataBaseResumeData>(this._Context, "LegacyDataBaseResumeData", containerDest);
                }
                else if (dataObj is OutputsGeneratedManager)
                {
                    // do nothing we don't want to copy over old outputs - they will be generated in the new model
                }
                else if (dataObj is MeshingGeneratedMeshOutputProvider)
                {
                    // do nothing we don't want to copy over old outputs - they will be generated in the new model
                }
                else if (dataObj is GeneratedMeshOutputForAQWAModelProvider)
                {
                    // do nothing we don't want to copy over old outputs - they will be generated in the new model
                }
                else if (dataObj is MeshingImportOptions)
                {
                    srcMeshingImportOptions = dataObj as MeshingImportOptions;
                    referenceToSourceMeshImportOptionsMap.Add(srcMeshingImportOptions.Source, srcMeshingImportOptions);
                }
                else if (dataObj is GeneralMeshAssemblyProperties)
                {
                    srcGeneralMeshAssemblyProperties = dataObj as GeneralMeshAssemblyProperties;
                }
                else if (dataObj is MeshProperties)
                {
                    srcMeshProperties = dataObj as MeshProperties;
                }
            }

            IEnumerable<DataObject> containerDestObjects = containerDest.GetAllDataObjects();
            ModelLevelDataObject modelDest = null;
            SimulationConnection simConnDest = null;
            MeshingMeshDataObject meshDataDest = null;
            ContainerConnections containerConnectionsDest = null;
            MeshingImportOptions meshingImportOptionsDest = null;
            GeneralMeshAssemblyProperties destGeneralMeshAssemblyProperties = null;
            MeshProperties destMeshProperties = null;
            foreach (DataObject dataObj in containerDestObjects)
            {
                if (dataObj is ModelLevelDataObject)
                {
                    modelDest = dataObj as ModelLevelDataObject;
                }
                else if (dataObj is SimulationConnection)
                {
                    simConnDest = dataObj as SimulationConnection;
                }
                else if (dataObj is SystemTypeObject)
                {
                    // We will copy the system type from the destination, we don't need to do anything here.
                }
                else if (dataObj is MeshingMeshDataObject)
                {
                    meshDataDest = dataObj as MeshingMeshDataObject;
                }
                else if (dataObj is GeneralMesh)
                {
                    // GenMesh objects are cached from the method on the method m_Context.TryBind won't find them. 
                    // & they are highly dependent on the mesh/version they are used with.
                    // & they are also tied to a Model id, which changes here.
                    // So we should not copy them, instead we should create them later and copy the transfer file contents across.
                }
                else if (dataObj is ContainerConnections)
                {
                    containerConnectionsDest = dataObj as ContainerConnections;
                }
                else if (dataObj is DynamicParameterObject)
                {
                    // DuplicateBaseParameter will duplicate dynamic parameters for the new container so we skip this here
                }
                else if (dataObj is LegacyDataBaseResumeData)
                {
                    legacyDataBaseResumeDataDest = dataObj as LegacyDataBaseResumeData;
                }
                else if (dataObj is OutputsGeneratedManager)
                {
                    // do nothing we don't want to copy over old outputs - they will be generated in the new model
                }
                else if (dataObj is MeshingGeneratedMeshOutputProvider)
                {
                    // do nothing we don't want to copy over old outputs - they will be generated in the new model
                }
                else if (dataObj is GeneratedMeshOutputForAQWAModelProvider)
                {
                    // do nothing we don't want to copy over old outputs - they will be generated in the new model
                }
                else if (dataObj is MeshingImportOptions)
                {
                    meshingImportOptionsDest = dataObj as MeshingImportOptions;
                    using (this._Context.ContainerWriteLock(this._containerRefDestination))
                    {
                        // This throws KeyNotFoundException when a destination import option has no
                        // source option with the same Source. The write lock is required because
                        // the destination container is being modified.
                        this.CopyMeshingImportOptions(meshingImportOptionsDest, referenceToSourceMeshImportOptionsMap[meshingImportOptionsDest.Source]);
                    }
                }
                else if (dataObj is GeneralMeshAssemblyProperties)
                {
                    destGeneralMeshAssemblyProperties = dataObj as GeneralMeshAssemblyProperties;
                }
                else if (dataObj is MeshProperties)
                {
                    destMeshProperties = dataObj as MeshProperties;
                }
            }

            // Individual copy routines receive null when a type is missing from either container.
            // The mesh-property helpers return early on null, but CopyMeshObject and
            // CopyContainerConnections dereference their arguments.
            this.CopyModelLevelDataObject(modelDest, modelSource);
            this.CopySimulationConnectionData(simConnDest, simConnSource);
            this.CopyGeneralMeshAssemblyProperties(destGeneralMeshAssemblyProperties, srcGeneralMeshAssemblyProperties);
            this.CopyMeshProperties(destMeshProperties, srcMeshProperties);
            // A null meshDataDest or meshDataSource makes CopyMeshingMeshDataObject throw.
            this.CopyMeshObject(meshDataDest, meshDataSource);
            if (legacyDataBaseResumeDataDest != null)
            {
                // The null check is only on the destination. A destination object exists only when
                // it was created from, or alongside, a source object.
                this.CopyLegacyDatabaseResumeDataObject(legacyDataBaseResumeDataDest, legacyDataBaseResumeDataSource);
            }

            this.CopyContainerConnections(containerConnectionsDest, containerConnectionsSrc);
            // Parameters are copied last, after the container's data objects are populated.
            this.CopyParameters();
        }

        /// <summary>
        /// Copies data between MeshingImportOptions dataobjects.
        /// </summary>
        /// <param name="meshingImportOptionsDest">A reference to the destination MeshingImportOptions.</param>
        /// <param name="meshingImportOptionsSource">A reference to the source MeshingImportOptions.</param>
        protected virtual void CopyMeshingImportOptions(MeshingImportOptions meshingImportOptionsDest, MeshingImportOptions meshingImportOptionsSource)
        {
            if (meshingImportOptionsDest == null || meshingImportOptionsSource == null)
            {
                return;
            }

            meshingImportOptionsDest.NumberOfCopies = meshingImportOptionsSource.NumberOfCopies;
            meshingImportOptionsDest.RigidTransform.TransformOriginal = meshingImportOptionsSource.RigidTransform.TransformOriginal;
            meshingImportOptionsDest.RigidTransform.OriginX = meshingImportOptionsSource.RigidTransform.OriginX;
            meshingImportOptionsDest.RigidTransform.OriginY = meshingImportOptionsSource.RigidTransform.OriginY;
            meshingImportOptionsDest.RigidTransform.OriginZ = meshingImportOptionsSource.RigidTransform.OriginZ;
            meshingImportOptionsDest.RigidTransform.ThetaXY = meshingImportOptionsSource.RigidTransform.ThetaXY;
            meshingImportOptionsDest.RigidTransform.ThetaYZ = meshingImportOptionsSource.RigidTransform.ThetaYZ;
            meshingImportOptionsDest.RigidTransform.ThetaZX = meshingImportOptionsSource.RigidTransform.ThetaZX;
            meshingImportOptionsDest.Source = meshingImportOptionsSource.Source;
            meshingImportOptionsDest.LastAssemblyVersion = meshingImportOptionsSource.LastAssemblyVersion;
            meshingImportOptionsDest.UserSpecifiedTag = meshingImportOptionsSource.UserSpecifiedTag;
        }

        /// <summary>
        /// Duplicates associated parameters. The duplication of parameters for a generate outputs version is much more complicated
        /// since we will have to duplicate all the outputs. So for now we will just duplicate the parameters (and not any connected outputs).
        /// </summary>
        protected virtual void CopyParameters()
        {
            var srcParams =
                GetAllParametersForContainerQuery.InvokeAndWait(this._Context, this._containerRefSource);
            // Parameters that map to a simulation parameter are skipped. Only the remaining
            // parameters are duplicated here.
            var parametersToDuplicate =
                srcParams.Where(
                    parameter =>
                    ParameterHelper.FindSimulationParameter(_Context, parameter) == null);
            foreach (var param in parametersToDuplicate)
            {
                DuplicateParameterForNewContainerCommand.InvokeAndWait(this._Context, param, this._containerRefDestination);
            }
        }

        /// <summary>
        /// Copies all the data between MechanicalMeshGenMeshPropertyObject data objects.
        /// </summary>
        /// <param name="generalMeshAssemblyPropertiesDest">A reference to the destination GeneralMeshAssemblyProperties.</param>
        /// <param name="generalMeshAssemblyPropertiesSource">A reference to the source GeneralMeshAssemblyProperties.</param>
        protected virtual void CopyGeneralMeshAssemblyProperties(GeneralMeshAssemblyProperties generalMeshAssemblyPropertiesDest, GeneralMeshAssemblyProperties generalMeshAssemblyPropertiesSource)
        {
            if (generalMeshAssemblyPropertiesDest == null || generalMeshAssemblyPropertiesSource == null)
            {
                return;
            }

            using (this._Context.ContainerWriteLock(this._containerRefDestination))
            {
                // A write lock on the destination container is needed to set properties. The same
                // applies in CopyMeshProperties.
                generalMeshAssemblyPropertiesDest.SetProperties(generalMeshAssemblyPropertiesSource.GetProperties());
            }
        }

        /// <summary>
        /// Copies all the data between MeshProperties data objects.
        /// </summary>
        /// <param name="meshPropertiesDest">A reference to the destination MeshProperties.</param>
        /// <param name="meshPropertiesSource">A reference to the source MeshProperties.</param>
        protected virtual void CopyMeshProperties(MeshProperties meshPropertiesDest, MeshProperties meshPropertiesSource)
        {
            if (meshPropertiesDest == null || meshPropertiesSource == null)
            {
                return;
            }

            using (this._Context.ContainerWriteLock(this._containerRefDestination))
            {
                meshPropertiesDest.SetProperties(meshPropertiesSource.GetProperties());
            }
        }

        /// <summary>
        /// Copies the data between ModelLevel data objects.
        /// </summary>
        /// <param name="modelDest">A reference to the destination model.</param>
        /// <param name="modelSource">A reference to the source model.</param>
        protected virtual void CopyModelLevelDataObject(ModelLevelDataObject modelDest, ModelLevelDataObject modelSource)
        {
        }

        /// <summary>
        /// Copies the data in between Simulation connection objects.
        /// </summary>
        /// <param name="connectionDest">A reference to the destination SimulationConnection.</param>
        /// <param name="connectionSource">A reference to the source SimulationConnection.</param>
        protected virtual void CopySimulationConnectionData(SimulationConnection connectionDest, SimulationConnection connectionSource)
        {
        }

        /// <summary>
        /// Copies the data from System Type objects.
        /// </summary>
        /// <param name="systypeDest">A reference to the destination SystemTypeObject.</param>
        /// <param name="systypeSource">A reference to the source SystemTypeObject.</param>
        protected virtual void CopySystemTypeObject(SystemTypeObject systypeDest, SystemTypeObject systypeSource)
        {
            systypeDest.PhysicsType = systypeSource.PhysicsType;
            systypeDest.AnalysisType = systypeSource.AnalysisType;
            systypeDest.SolverType = systypeSource.SolverType;
            systypeDest.SystemTypeCombination = systypeSource.SystemTypeCombination;
            systypeDest.DelimitedSystemTypeCominbation = systypeSource.DelimitedSystemTypeCominbation;
            systypeDest.SetupEntityType = systypeSource.SetupEntityType;
            systypeDest.SolutionEntityType = systypeSource.SolutionEntityType;
            systypeDest.ResultsEntityType = systypeSource.ResultsEntityType;
            systypeDest.SetupDataEntityType = systypeSource.SetupDataEntityType;
            systypeDest.SolutionDataEntityType = systypeSource.SolutionDataEntityType;
            systypeDest.ResultsDataEntityType = systypeSource.ResultsDataEntityType;
            systypeDest.Id = systypeSource.Id;
            systypeDest.SystemName = systypeSource.SystemName;
            systypeDest.SystemID = systypeSource.SystemID;
        }

        /// <summary>
        /// Given a destination and a source GeneratedMeshDataObject, copy data.
        /// </summary>
        /// <param name="dest">A reference to the destination object.</param> 
        /// <param name="source">A reference to the source object.</param>
        protected virtual void CopyMeshObject(GeneratedMeshDataObject dest, GeneratedMeshDataObject source)
        {
            MeshingMeshDataObject meshingMeshDataDest = dest as MeshingMeshDataObject;
            MeshingMeshDataObject meshingMeshDataSource = source as MeshingMeshDataObject;
            this.CopyMeshingMeshDataObject(meshingMeshDataDest, meshingMeshDataSource);
            this.HandleGeneralMesh(dest, source);
        }

        /// <summary>
        /// Given a destination and a source MeshingMeshDataObject that may not be null, copies all the data.
        /// </summary>
        /// <param name="meshingMeshDataDest">A reference to the destination MeshingMeshDataObject.</param> 
        /// <param name="meshingMeshDataSource">A reference to the source MeshingMeshDataObject.</param>
        protected virtual void CopyMeshingMeshDataObject(MeshingMeshDataObject meshingMeshDataDest, MeshingMeshDataObject meshingMeshDataSource)
        {
            meshingMeshDataDest.Caption = meshingMeshDataSource.Caption;
            meshingMeshDataDest.MeshId = meshingMeshDataSource.MeshId;
            // The imported mesh file on disk is not copied. The same location is registered again
            // as a new file reference for the destination container, so both systems point at one
            // file.
            meshingMeshDataDest.ImportedMeshFile = meshingMeshDataSource.ImportedMeshFile;
            if (meshingMeshDataDest.ImportedMeshFile != null)
            {
                string oldLocation = _Context.GetProperty<string>(meshingMeshDataSource.ImportedMeshFile, "Location");

                DataReference fileType = _Context.GetProperty<DataReference>(meshingMeshDataSource.ImportedMeshFile, "FileType");
                DataReference newImportedMeshFile = RegisterFileCommand.InvokeAndWait(_Context, oldLocation, null, fileType);
                meshingMeshDataDest.ImportedMeshFile = newImportedMeshFile;
                AssociateFileWithContainerCommand.InvokeAndWait(_Context, newImportedMeshFile, _containerRefDestination);
            }
        }

        /// <summary>
        /// Copies the data between LegacyDataBaseResumeData objects.
        /// </summary>
        /// <param name="legacyDataBaseResumeDataDest">A reference to the destination LegacyDataBaseResumeData.</param>
        /// <param name="legacyDataBaseResumeDataSource">A reference to the source LegacyDataBaseResumeData.</param>
        protected virtual void CopyLegacyDatabaseResumeDataObject(LegacyDataBaseResumeData legacyDataBaseResumeDataDest, LegacyDataBaseResumeData legacyDataBaseResumeDataSource)
        {
            // These are reference assignments, so source and destination share the same
            // collections unless the properties copy them.
            legacyDataBaseResumeDataDest.createdMasterSystems = legacyDataBaseResumeDataSource.createdMasterSystems;
            legacyDataBaseResumeDataDest.createdSlaveSystems = legacyDataBaseResumeDataSource.createdSlaveSystems;
            legacyDataBaseResumeDataDest.NameDictionary = legacyDataBaseResumeDataSource.NameDictionary;
            legacyDataBaseResumeDataDest.processedContainers = legacyDataBaseResumeDataSource.processedContainers;
        }

        /// <summary>
        /// Copies the data between ContainerConnection data objects.
        /// </summary>
        /// <param name="containerConnectionsDest">A reference to the destination ContainerConnections.</param>
        /// <param name="containerConnectionsSource">A reference to the source ContainerConnections.</param>
        protected virtual void CopyContainerConnections(ContainerConnections containerConnectionsDest, ContainerConnections containerConnectionsSource)
        {
            if (containerConnectionsSource != null)
            {
                Set<Connection> originalDataSources = containerConnectionsSource.BuildConnectionSet();
                foreach (var originalDataConnection in originalDataSources)
                {
                    ArgumentDictionary argDict = new ArgumentDictionary();
                    argDict.Add("DataType", originalDataConnection.dataType);
                    Output<Guid> connectionKey = new Output<Guid>();
                    argDict.Add("ConnectionKey", connectionKey);
                    // A new data connection is acquired from the original upstream entity for each
                    // connection, and the connection's guid is overwritten with the new key. This
                    // mutates the set built from the source connections.
                    this._Context.InvokeMethodAndWait(
                        originalDataConnection.upstreamEntity,
                        "AcquireDataConnection",
                        argDict);
                    originalDataConnection.connectionGuid = connectionKey.Get();
                    // When the upstream container was itself duplicated, the connection is
                    // redirected to the mapped new container. Otherwise the copy stays wired to
                    // the original upstream entity.
                    if (this._DuplicateModel.UpstreamContainerMap.ContainsKey(originalDataConnection.container))
                    {
                        DataReference newUpstreamDataRef = null;
                        IEnumerable<DataReference> upstreamMatchingDataRefs = null;
                        string originalDataConnectionDataType = originalDataConnection.dataType;
                        // The by-type lookup runs on the mapped upstream container. The first
                        // match is taken as the data reference.
                        upstreamMatchingDataRefs = this._Context.GetDataReferencesByType(this._DuplicateModel.UpstreamContainerMap[originalDataConnection.container], originalDataConnectionDataType);

                        // If no upstream data of the matching type is found, the connection is
                        // dropped from the copy.
                        if (upstreamMatchingDataRefs != null && !ListOperations.IsEmpty(upstreamMatchingDataRefs))
                        {
                            newUpstreamDataRef = ListOperations.First(upstreamMatchingDataRefs);
                            if (newUpstreamDataRef != null)
                            {
                                // we always assume that the first upstream data ref with a matching type is the right one
                                containerConnectionsDest.AddConnection(this._DuplicateModel.UpstreamContainerMap[originalDataConnection.container], newUpstreamDataRef, originalDataConnection.dataType, originalDataConnection.connectionGuid);
                            }
                        }
                    }
                    else
                    {
                        // containerConnectionsDest is assumed to be non-null whenever the source
                        // has connections.
                        containerConnectionsDest.AddConnection(
                            originalDataConnection.container,
                            originalDataConnection.upstreamEntity,
                            originalDataConnection.dataType,
                            originalDataConnection.connectionGuid);
                    }
                }
            }
        }
    }
}
