/*
 * Duplicates a simulation model container into a new container. The destination container is
 * created first, then one new data object is made for each recognised source data object, and then
 * field values, nested lookup tables and on-disk system files are copied from source to
 * destination. CreateContainer sets _containerSource, _containerDestination and both container
 * references, and every later step reads them, so it has to run before the create and copy steps.
 * Derived classes supply CopyFiles and reuse CopyModelRelatedFiles. A source data object of a type
 * not handled in CreateDataObjects stops the duplicate with an exception.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Units;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Utilities;
using System.Xml.Serialization;
using System;
using System.IO.Compression;
using System.Linq;
using Melmedex.Core.FileManagement.Queries;
using System.IO;
using Melviren.Simulation.RemoteItf;

namespace Melmedex.Simulation.Core.Commands
{
    public class DuplicateModelForDuplicateBase : DuplicateModelBase
    {
        /// <summary>
        /// Source container object, resolved in CreateContainer from the request's container
        /// reference; it stays null until CreateContainer has run, and CreateDataObjects
        /// dereferences it.
        /// </summary>
        protected DataObjectContainer _containerSource;

        public DuplicateModelForDuplicateBase(DuplicateModel duplicateModel, IFullContext context)
            : base(duplicateModel, context)
        { }

        protected override void CreateContainer()
        {
            // The destination starts as an empty container of the simulation model type and is
            // filled by the later steps.
            _containerDestination = Addin.CreateDataContainer("Melmedex.Simulation.Core.Addin:SimulationModel");
            // Registers the new container in the project under the requested name; the returned
            // reference is the handle that the file and association steps use later.
            _containerRefDestination = _Context.Project.AddContainer(_containerDestination, _DuplicateModel.Name, SimulationStringConstants.szMagicKey);
            // Hands the new container reference back through the request's CreatedContainer
            // output.
            Output.SetIfNotNull(_DuplicateModel.CreatedContainer, _containerRefDestination);
            _containerRefSource = _DuplicateModel.Container;
            // The direct cast throws InvalidCastException if the project returns an object of any
            // other type for the source reference.
            _containerSource = (DataObjectContainer)_Context.Project.GetContainerObject(_containerRefSource, SimulationStringConstants.szMagicKey);
            List<string> outputs = new List<string>() { "MechanicalModel", "MechanicalMesh" };
            //push changes to inactive wb1 based components
            //wb1 does not do the pushing of changes to inactive wb based components unless you are its downstream components. so we do it manually
            StateSignaling.SignalOutputsGenerated(_Context, _containerRefDestination, outputs);
        }

        /// <summary>
        /// Rebuilds the destination's object set before any values are copied. The SystemTypeObject
        /// comes first and is built from the duplicate's system properties; after that, one object
        /// is created for each source object by type, and the copy steps fill the values later.
        /// </summary>
        protected override void CreateDataObjects()
        {
            var dataSourceObjects = _containerSource.GetAllDataObjects();
            var systemType = Addin.GetSystemType2(_DuplicateModel.AllSystemProperties);

            // The delimited system type combination becomes part of the object name, so the
            // SystemTypeObject is named "SystemClass for " followed by that string.
            var systemTypeTemplateDisplayString = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(systemType);

            SystemTypeObject systemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(_Context, "SystemClass for " + systemTypeTemplateDisplayString, _containerDestination);

            // A fresh unique system directory is derived from the same properties and passed to
            // InitSystemTypeObject with the system type.
            var newDir = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
            InitSystemTypeObject(_Context, systemType, systemTypeTemplateDisplayString, systemTypeObject, newDir);

            // Branches are tested in order with `is`, which also matches subclasses, so the first
            // listed type that fits wins. Destination objects get fixed names, and only
            // GeneralMesh keeps the source object's name.
            foreach (var dataObject in dataSourceObjects)
            {
                if (dataObject is ModelLevelDataObject)
                {
                    ModelLevelDataObject modelObject = SimDataModelHelper.CreateDataObject<ModelLevelDataObject>(_Context, "MechanicalModel", _containerDestination);

                }
                else if (dataObject is SimulationConnection)
                {
                    SimulationConnection simulationConnectionDataObject = SimDataModelHelper.CreateDataObject<SimulationConnection>(_Context, "SimulationConnection", _containerDestination);
                }
                else if (dataObject is SystemTypeObject)
                {
                    //Do nothing cos already created
                }
                else if (dataObject is SimulationMeshDataObject)
                {
                    SimulationMeshDataObject simulationMeshDataObjectDataObject = SimDataModelHelper.CreateDataObject<SimulationMeshDataObject>(_Context, "SimulationMeshDataObject", _containerDestination);
                }
                else if (dataObject is GeneralMesh)
                {
                    // Looks up the source GeneralMesh by its name so that the copy is created
                    // under the same name.
                    var genMesh = Addin.GetDataObject<GeneralMesh>(_containerSource, dataObject.Name);
                    GeneralMesh genMeshObject = SimDataModelHelper.CreateDataObject<GeneralMesh>(_Context, genMesh.Name, _containerDestination);

                }
                else if (dataObject is ContainerConnections)
                {
                    ContainerConnections containerConnections = SimDataModelHelper.CreateDataObject<ContainerConnections>(_Context, "ModelContainerConnections", _containerDestination);

                }
                else if (dataObject is DynamicParameterObject)
                {
                    //Do Nothing
                }

                else if (dataObject is LegacyDataBaseResumeData)
                {
                    LegacyDataBaseResumeData newObject = SimDataModelHelper.CreateDataObject<LegacyDataBaseResumeData>(_Context, "LegacyDataBaseResumeData", _containerDestination);
                }
                else if (dataObject is OutputsGeneratedManager)
                {
                    OutputsGeneratedManager outputGenObject = SimDataModelHelper.CreateDataObject<OutputsGeneratedManager>(_Context, "OutputsGeneratedManagerObject", _containerDestination);
                }
                else if (dataObject is SimulationEngineeringDataObject)
                {
                    SimulationEngineeringDataObject simulationEngDataObject = SimDataModelHelper.CreateDataObject<SimulationEngineeringDataObject>(_Context, "SimulationEngineeringDataObject", _containerDestination);
                }
                else if (dataObject is SimulationModelGeneratedPMDBDataObject)
                {
                    SimulationModelGeneratedPMDBDataObject PMDBDataObject = SimDataModelHelper.CreateDataObject<SimulationModelGeneratedPMDBDataObject>(_Context, "SimulationModelGeneratedPMDB", _containerDestination);
                }
                else if (dataObject is SimulationModelGeneratedMeshDataObject)
                {
                    SimulationModelGeneratedMeshDataObject meshDataObject = SimDataModelHelper.CreateDataObject<SimulationModelGeneratedMeshDataObject>(_Context, "SimulationModelGeneratedMesh", _containerDestination);
                }
                else if (dataObject is MeshConversionOptions)
                {
                    MeshConversionOptions options = SimDataModelHelper.CreateDataObject<MeshConversionOptions>(_Context, "MeshConversionOptionsEntity", _containerDestination);
                }
                else if (dataObject is ACPImportOptions)
                {
                    var options = SimDataModelHelper.CreateDataObject<ACPImportOptions>(_Context, "ACPImportOptions", _containerDestination);
                    // ACPImportOptions carries its Source over at creation time; apart from
                    // SimulationImportOptions, no other branch here copies a value.
                    options.Source = ((ACPImportOptions)dataObject).Source;
                }
                else if (dataObject is SimulationImportOptions)
                {
                    var simulationImportOptions = SimDataModelHelper.CreateDataObject<SimulationImportOptions>(_Context, "SimulationImportOptions", _containerDestination);
                    simulationImportOptions.Source = ((SimulationImportOptions)dataObject).Source;
                }
                else if (dataObject is ModelOutputSettingsForACP)
                {
                    var op = SimDataModelHelper.CreateDataObject<ModelOutputSettingsForACP>(_Context, "ModelOutputSettingsForACP", _containerDestination);
                }
                else if (dataObject is GeneralModelAssemblyProperties)
                {
                    SimDataModelHelper.CreateDataObject<GeneralModelAssemblyProperties>(_Context, "GeneralModelAssemblyProperties", _containerDestination);
                }
                else if (dataObject is GeometryAttachTypeDataObject)
                {
                    SimDataModelHelper.CreateDataObject<GeometryAttachTypeDataObject>(_Context, "SimulationModelGeometryAttachType", _containerDestination);
                }
                else if (dataObject is SimulationMeshProperties)
                {
                    // Mesh properties are created through CreateModelContainer against the
                    // destination container reference, not through CreateDataObject by name.
                    CreateModelContainer.CreateSimulationMeshProperties(_Context, _containerRefDestination);
                }
                else if (dataObject is UnconsumedModelAssemblyChanges _)
                {
                    //Copied together with the model level data object
                }
                else
                {
                    // Any source type not listed above aborts the whole duplicate with
                    // InvalidOperationException, and the message includes the runtime type name.
                    string eMsg = "DuplicateModel->CreateDataObjects Failed. Unknown DataObject : " + dataObject.GetType().ToString();
                    throw new InvalidOperationException(eMsg);
                }
            }
        }

        /// <summary>
        /// Copies container-level data first, then checks three conditions in turn: the source has
        /// valid geometry, it has a MechanicalModel entity, and that entity's ModelId is not -1. If
        /// any check fails, _Done is set and the method returns. If all three pass, the method
        /// returns without setting _Done.
        /// </summary>
        protected override void CopyDataObjects()
        {
            CopyModelContainerData(_containerDestination, _containerSource);
            bool systemComplete = Addin.HasValidGeometry(_Context, _containerRefSource);
            if (!systemComplete)
            {
                _Done = true;
                return;
            }
            DataReference sourceModelReference = _DataSourceHelper.GetEntity(_containerRefSource, "MechanicalModel");
            if (sourceModelReference is null)
            {
                _Done = true;
                return;
            }
            // A ModelId of -1 ends the copy the same way as missing geometry or a missing model
            // entity.
            int sysModelId = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<int>(_Context, sourceModelReference, "ModelId");
            if (sysModelId == -1)
            {
                _Done = true;
                return;
            }
        }

        /// <summary>
        /// When the source is null, nothing is copied and the destination keeps its current values.
        /// Otherwise the scalar fields are copied, and then the renumbering information and the
        /// unconsumed assembly changes are copied, which creates new objects and file registrations
        /// in the destination container.
        /// </summary>
        protected override void CopyModelLevelDataObject(ModelLevelDataObject modelDest, ModelLevelDataObject modelSource)
        {
            if (modelSource == null)
            {
                return;
            }
            modelDest.Caption = modelSource.Caption;
            modelDest.ModelId = modelSource.ModelId;
            modelDest.PrototypeId = modelSource.PrototypeId;
            modelDest.AttentionRequired = modelSource.AttentionRequired;
            modelDest.AttachType = modelSource.AttachType;
            modelDest.PrototypeUnitSystem = modelSource.PrototypeUnitSystem;

            CopyAcpRenumberingInformation(modelDest, modelSource);
            UnconsumedModelAssemblyChanges(modelDest, modelSource);
        }

        /// <summary>
        /// Handle coping of data in the ModelLevelDataObject::m_UnconsumedUpstreamDataForModelAssembly.
        /// </summary>
        /// <param name="modelDest"></param>
        /// <param name="modelSource"></param>
        protected void UnconsumedModelAssemblyChanges(ModelLevelDataObject modelDest, ModelLevelDataObject modelSource)
        {
            // A null source table gives a null destination table, not an empty one.
            if (modelSource.UnconsumedUpstreamDataForModelAssembly == null)
            {
                modelDest.UnconsumedUpstreamDataForModelAssembly = null;
                return;
            }

            // Rebuilds the three-level table from scratch and replaces whatever the destination
            // held. A null value at any level drops that key entirely. For example, source {"c1":
            // {refA: {"f1": r1, "f2": null}}, "c2": null} becomes destination {"c1": {refA: {"f1":
            // copyOfR1}}}.
            modelDest.UnconsumedUpstreamDataForModelAssembly = new Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>>();

            //Outer level is component reference -> systemkeyAndFileId lookup 
            foreach (var idDoRefPair in modelSource.UnconsumedUpstreamDataForModelAssembly)
            {
                if (idDoRefPair.Value == null)
                {
                    continue;
                }
                // Add cannot hit a duplicate key here because the source keys are unique and the
                // destination table is new.
                modelDest.UnconsumedUpstreamDataForModelAssembly.Add(idDoRefPair.Key, new Dictionary<DataContainerReference, Dictionary<string, DataReference>>());

                //2nd level is  container reference (i.e. system container reference) -> fileId_DORef lookup
                foreach (var containerRefDataDictPair in idDoRefPair.Value)
                {
                    if (containerRefDataDictPair.Value == null)
                    {
                        continue;
                    }
                    modelDest.UnconsumedUpstreamDataForModelAssembly[idDoRefPair.Key].Add(containerRefDataDictPair.Key, new Dictionary<string, DataReference>());

                    //Innermost level is fileId_DORef lookup 
                    foreach (var idDataRefPair in containerRefDataDictPair.Value)
                    {
                        //fileid str -> DOref
                        if (idDataRefPair.Value == null)
                        {
                            continue;
                        }
                        DataReference dorepairDataReferenceSrc = idDataRefPair.Value;

                        UnconsumedModelAssemblyChanges unconsumedChangesSource = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.TryBind<UnconsumedModelAssemblyChanges>(_Context, dorepairDataReferenceSrc);
                        // Each inner reference gets its own new object in the destination model's
                        // container, so two keys that point to the same source object produce two
                        // separate copies.
                        UnconsumedModelAssemblyChanges unconsumedChangesDest = SimDataModelHelper.CreateDataObject<UnconsumedModelAssemblyChanges>(_Context, "UnconsumedModelAssemblyChanges", modelDest.Container);

                        //Copy the actual data in the Unconsumed changes object
                        CopyUnconsumedModelAssemblyChanges(unconsumedChangesDest, unconsumedChangesSource);

                        //Assigning refs to the newly copied data 
                        modelDest.UnconsumedUpstreamDataForModelAssembly[idDoRefPair.Key][containerRefDataDictPair.Key].Add(idDataRefPair.Key, unconsumedChangesDest.GetDataReference());
                    }
                }
            }
        }

        /// <summary>
        /// Copies every field, and rebuilds each nested collection and transform so the destination
        /// shares no mutable collection or Quantity instance with the source.
        /// </summary>
        protected static void CopyUnconsumedModelAssemblyChanges(UnconsumedModelAssemblyChanges unconsumedChangesDest,
                                                    UnconsumedModelAssemblyChanges unconsumedChangesSource)
        {
            unconsumedChangesDest.GeometryModified = unconsumedChangesSource.GeometryModified;
            unconsumedChangesDest.MeshModified = unconsumedChangesSource.MeshModified;
            unconsumedChangesDest.DatabaseModified = unconsumedChangesSource.DatabaseModified;

            // Cleared first so that a destination with data ends up null when the source has none.
            unconsumedChangesDest.ModifiedObjects = null;
            if (unconsumedChangesSource.ModifiedObjects != null)
            {
                unconsumedChangesDest.ModifiedObjects = new Dictionary<uint, Dictionary<uint, List<uint>>>();
                DeepCopy(unconsumedChangesSource.ModifiedObjects, unconsumedChangesDest.ModifiedObjects);
            }

            unconsumedChangesDest.PartsSuppressed = null;
            if (unconsumedChangesSource.PartsSuppressed != null)
            {
                // A copy-constructed dictionary is enough here because the keys and values are
                // value types.
                unconsumedChangesDest.PartsSuppressed = new Dictionary<uint, int>(unconsumedChangesSource.PartsSuppressed);
            }

            unconsumedChangesDest.NumberOfCopies = unconsumedChangesSource.NumberOfCopies;
            unconsumedChangesDest.MeshIdRenumbering = unconsumedChangesSource.MeshIdRenumbering;
            unconsumedChangesDest.NodeOffset = unconsumedChangesSource.NodeOffset;
            unconsumedChangesDest.ElementOffset = unconsumedChangesSource.ElementOffset;

            if (unconsumedChangesSource.RigidTransform != null)
            {
                // Each origin and angle becomes a new Quantity built from the source's Value and
                // Unit, while TransformOriginal is assigned directly.
                unconsumedChangesDest.RigidTransform = new RigidTransformOptionsForSimulation()
                {
                    TransformOriginal = unconsumedChangesSource.RigidTransform.TransformOriginal,
                    OriginX = new Quantity(unconsumedChangesSource.RigidTransform.OriginX.Value,
                                            unconsumedChangesSource.RigidTransform.OriginX.Unit),
                    OriginY = new Quantity(unconsumedChangesSource.RigidTransform.OriginY.Value,
                                            unconsumedChangesSource.RigidTransform.OriginY.Unit),
                    OriginZ = new Quantity(unconsumedChangesSource.RigidTransform.OriginZ.Value,
                                            unconsumedChangesSource.RigidTransform.OriginZ.Unit),

                    ThetaXY = new Quantity(unconsumedChangesSource.RigidTransform.ThetaXY.Value,
                                            unconsumedChangesSource.RigidTransform.ThetaXY.Unit),
                    ThetaYZ = new Quantity(unconsumedChangesSource.RigidTransform.ThetaYZ.Value,
                                            unconsumedChangesSource.RigidTransform.ThetaYZ.Unit),
                    ThetaZX = new Quantity(unconsumedChangesSource.RigidTransform.ThetaZX.Value,
                                            unconsumedChangesSource.RigidTransform.ThetaZX.Unit)
                };
            }
            else
            {
                unconsumedChangesDest.RigidTransform = null;
            }

            unconsumedChangesDest.LastAssemblyVersion = unconsumedChangesSource.LastAssemblyVersion;
        }

        /// <summary>
        /// Deep-copies <paramref name="source"/> in to <paramref name="target"/>, which is assumed to be empty.
        /// </summary>
        private static void DeepCopy(Dictionary<uint, Dictionary<uint, List<uint>>> source,
            Dictionary<uint, Dictionary<uint, List<uint>>> target)
        {
            foreach (var keyValuePair in source)
            {
                uint partId = keyValuePair.Key;
                if (!target.TryGetValue(partId, out var entityTypes))
                {
                    entityTypes = new Dictionary<uint, List<uint>>();
                    target.Add(partId, entityTypes);
                }
                foreach (var keyValuePair2 in keyValuePair.Value)
                {
                    uint entityType = keyValuePair2.Key;
                    if (!entityTypes.TryGetValue(entityType, out var entityIds))
                    {
                        entityIds = new List<uint>();
                        entityTypes.Add(entityType, entityIds);
                    }
                    entityIds.AddRange(keyValuePair2.Value);
                }
            }
        }

        /// <summary>
        /// Caption is the only value carried over from the source connection.
        /// </summary>
        protected override void CopySimulationConnectionData(SimulationConnection connectionDest, SimulationConnection connectionSource)
        {
            connectionDest.Caption = connectionSource.Caption;
        }

        /// <summary>
        /// Copies the source system's folder under the global MECH work directory into a folder
        /// named after the new unique system directory. Nothing happens when the source folder is
        /// missing or empty.
        /// </summary>
        protected void CopyModelRelatedFiles()
        {
            var sysIdOriginal = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
            var sysDirNewDestinationSystemDir = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
            var wbsysdir = _Context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            var sysPathOriginalpath = wbsysdir + Path.DirectorySeparatorChar + sysIdOriginal;

            if (Directory.Exists(sysPathOriginalpath) && !FileSystem.IsDirectoryEmpty(new DirectoryInfo(sysPathOriginalpath)))
            {
                var systemPath = wbsysdir + Path.DirectorySeparatorChar + sysDirNewDestinationSystemDir;

                List<string> copyList = new List<string>();
                //ignore previous model, due to caching issues, assembled model folder should not be copied
                var dirToIgnore = Path.Combine(sysPathOriginalpath, "AssembledModel");
                // The ignored path is built with Path.Combine on the same root that
                // Directory.GetDirectories later enumerates, so the exact-string match in
                // CopyFilesRecursively can find it.
                copyList.Add(dirToIgnore);

                CopyFilesRecursively(sysPathOriginalpath, systemPath, copyList);
                // Runs only after the copy, so HandleRegistrationOfCADMaterialsFile sees the files
                // already in the new system path.
                HandleRegistrationOfCADMaterialsFile(systemPath);
            }
        }

        /// <summary>
        /// For each part key, registers a new file for every source renumbering file. Each new
        /// file's Location is moved from the source system's active MECH directory to the copy's,
        /// and the file is associated with the destination container. Add throws if the destination
        /// already has the same part key.
        /// </summary>
        protected void CopyAcpRenumberingInformation(ModelLevelDataObject modelDest, ModelLevelDataObject modelSource)
        {
            foreach (var partRenumberingSourcePair in modelSource.AcpRenumberingInformation)
            {
                modelDest.AcpRenumberingInformation.Add(partRenumberingSourcePair.Key, new List<DataReference>());
                foreach (var sourceRenumberingPair in partRenumberingSourcePair.Value)
                {
                    var SourceLocationLookupStr = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(_Context, sourceRenumberingPair, "Location");
                    // move the location into the folder of the copy
                    var origWSSysId = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, modelSource.Container.ContainerReference);
                    var copyNewWSSysId = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
                    var wbsysdir = _Context.Project.FileManager.GetActiveAddinDirectoryPath(origWSSysId, "MECH");
                    var wbsysdirCopy = _Context.Project.FileManager.GetActiveAddinDirectoryPath(copyNewWSSysId, "MECH");
                    // Replace rewrites every occurrence of the source directory. For example,
                    // "<srcdir>/p1.map" becomes "<copydir>/p1.map". A location outside that
                    // directory is left unchanged, so the original path is what gets registered.
                    SourceLocationLookupStr = SourceLocationLookupStr.Replace(wbsysdir, wbsysdirCopy);

                    // Each rewritten path is registered under the file type named
                    // "MappingFileType".
                    var fileType = GetFileTypeQuery.InvokeAndWait(_Context, "MappingFileType");
                    var destinationRenumberingInfo = RegisterFileCommand.InvokeAndWait(_Context, SourceLocationLookupStr, null, fileType);


                    AssociateFileWithContainerCommand.InvokeAndWait(destinationRenumberingInfo, modelDest.Container.ContainerReference);
                    modelDest.AcpRenumberingInformation[partRenumberingSourcePair.Key].Add(destinationRenumberingInfo);
                }
            }
        }

        /// <summary>
        /// Mirrors a directory tree. A directory whose path exactly equals an entry in the ignore
        /// list is skipped together with everything below it; the destination folder is created on
        /// demand, and existing files are overwritten.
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

            foreach (string sourceFile in Directory.GetFiles(modelDirSource))
            {
                var fileName = Path.GetFileName(sourceFile);
                var modelDirDestFile = Path.Combine(modelDirDest, fileName);
                File.Copy(sourceFile, modelDirDestFile, true);
            }

            foreach (string subDir in Directory.GetDirectories(modelDirSource))
            {
                // Trimming a trailing separator first keeps the last-segment extraction from
                // producing an empty folder name.
                var subDirPath = subDir.TrimEnd(Path.DirectorySeparatorChar);
                subDirPath = subDirPath.Substring(subDirPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                string modelDirDestsubDir = Path.Combine(modelDirDest, subDirPath);
                CopyFilesRecursively(subDir, modelDirDestsubDir, directoriesToIgnore);
            }
        }
    }
}
