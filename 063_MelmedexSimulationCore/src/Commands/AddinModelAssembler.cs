/*
 * Refreshes a component that combines files from upstream containers. It gathers their output
 * files, decides whether assembly and mesh-to-geometry conversion are needed, builds per-file
 * option objects, sends them through the remote API on the connection object, and registers the
 * produced files with the project. The overridden AssemblyBase hooks share state through fields:
 * the transfer methods fill the reference maps and added/removed lists that the decision and
 * option-building methods read later. OpenConnection must run before Assemble or Convert, which
 * call through the connection it stores. The unconsumed-change records loaded at construction are
 * updated during option building and returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Units;
using Melviren.ModelConverter.RemoteLib;
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;
using Melviren.ModelConverter.RemoteLib.Exceptions;
using Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly;
using Melmedex.Simulation.Core.DataModel;
using Melviren.Simulation.RemoteItf;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using BaseModelAssemblyFile = Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly.BaseModelAssemblyFile;
using IContext = Melmedex.Core.IExecutionContext;
using Melmedex.Simulation.Core.Commands.Refresh;
using AssemblyOutput = Melviren.ModelConverter.RemoteLib.AddinWorkflow.AssemblyOutput;
using UnconsumedModelAssemblyChanges = Melmedex.Simulation.Core.DataModel.UnconsumedModelAssemblyChanges;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Assembler used by the add-in to assemble models of various types.
    /// </summary>
    public class AddinModelAssembler : AssemblyBase
    {
        #region Member variables

        /// <summary>
        /// Connection entity bound in OpenConnection and null until then. Assemble,
        /// AssembleGeometryAndMesh and Convert all call through its MechanicalApplicationApi, so
        /// OpenConnection has to come first.
        /// </summary>
        private Melmedex.Simulation.Core.DataModel.SimulationConnection _connectionObject;

        /// <summary>
        /// Passed unchanged to StartSimulationEditorInvoker when OpenConnection finds no remote
        /// API. Nothing else in this class reads it.
        /// </summary>
        private readonly bool _isBatchMode;

        /// <summary>
        /// The container being refresed
        /// </summary>
        protected readonly DataContainerReference CurrentContainer;

        /// <summary>
        /// The CAD Configuration being refreshed.
        /// </summary>
        protected readonly DataReference CurrentModelReference;

        /// <summary>
        /// <see cref="RefreshModel.GetAssemblyInputFilePathMap(IContext,Core.DataModel.ProjectSystem.DataContainerReference)"/>
        /// </summary>
        protected readonly Dictionary<string, Dictionary<DataContainerReference, List<string>>> AssemblyInputFilePathMap;

        /// <summary>
        /// Keeps the map for wb_mesh files(except external model mesh files).
        /// </summary>
        protected readonly Dictionary<string, Dictionary<DataContainerReference, List<string>>> Mesh2GeomInputFilePathMap;

        /// <summary>
        /// Map of the file references used by this assembler.
        /// </summary>
        protected Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>>
            AssemblyFileReferenceMap;

        /// <summary>
        /// Map of the file references used by this mesh to geometry converter.
        /// </summary>
        protected Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> Mesh2GeomFileReferenceMap;

        /// <summary>
        /// New file reference set to be removed
        /// </summary>
        protected List<string> ModelFilesRemoved;

        /// <summary>
        /// New file reference set to be added
        /// </summary>
        protected List<DataReference> ModelFilesAdded;

        /// <summary>
        /// Property files to which meshtogeom does not have ties. These need to be removed.
        /// </summary>
        protected List<string> MeshToGeometryFilesRemoved;

        /// <summary>
        /// Property files to which meshtogeom has ties. These are added. If the files are on disk,
        /// the assignment is complete.
        /// </summary>
        protected List<DataReference> MeshToGeometryFilesAdded;

        /// <summary>
        /// Unconsumed changes from upstream containers
        /// </summary>
        private readonly
            Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>>
            _allUnConsumedChanges;

        /// <summary>
        /// Boolean which determines whether a database and key/mesh files should be assembled
        /// </summary>
        private bool _assembleDatabase;
        #endregion Member variables

        #region Constructor

        /// <summary>
        /// Create instance of AddinModelAssembler.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="currentContainer">The container being refreshed.</param>
        /// <param name="currentModelReference"></param>
        /// <param name="assemblyInputFilePathMap">
        ///     A map of the FEM source information per container.
        ///     <see cref="RefreshModel.GetAssemblyInputFilePathMap(IContext,Core.DataModel.ProjectSystem.DataContainerReference)"/>
        /// </param>
        /// <param name="mesh2GeomInputFilePathMap">
        ///     A map of the mesh input sources and file paths for this assembler.
        /// </param>
        /// <param name="assemblyOptionsProvider">
        /// <see cref="IAssemblyOptionsProvider"/>.
        /// An interface to accept assembly options.
        /// </param>
        /// <param name="meshToGeometryOptionsProvider">
        /// <see cref="IMeshToGeometryOptionsProvider"/> 
        /// An interface to accept mesh to geometry conversion options.
        /// </param>
        /// <param name="isBatchMode">
        /// Whether running in Mechanical batch mode or not.
        /// </param>
        public AddinModelAssembler(IQueryContext context,
            DataContainerReference currentContainer,
            DataReference currentModelReference,
            Dictionary<string, Dictionary<DataContainerReference, List<string>>> assemblyInputFilePathMap,
            Dictionary<string, Dictionary<DataContainerReference, List<string>>> mesh2GeomInputFilePathMap,
            IAssemblyOptionsProvider assemblyOptionsProvider,
            IMeshToGeometryOptionsProvider meshToGeometryOptionsProvider,
            bool isBatchMode)
            : base(assemblyOptionsProvider, meshToGeometryOptionsProvider)
        {
            // The maps are stored by reference, not copied, so later changes made by the caller
            // are visible here. The assembly map feeds TransferModelFiles and the mesh map feeds
            // TransferMeshToGeometryFiles.
            AssemblyInputFilePathMap = assemblyInputFilePathMap;
            Mesh2GeomInputFilePathMap = mesh2GeomInputFilePathMap;
            CurrentContainer = currentContainer;
            CurrentModelReference = currentModelReference;
            // Upstream change records are read once, here, three levels deep: transfer type, then
            // container, then a string key. The same dictionary is then updated by the option
            // builders and finally handed out through AddinAssemblyOutput.AllUnConsumedChanges.
            _allUnConsumedChanges = ModelSourceHelper.GetAllUnconsumedUpstreamChanges(context,
                CurrentModelReference);
            _isBatchMode = isBatchMode;

            // _assembleDatabase starts false and is only ever set to true, by ShouldAssemble and
            // ShouldConvert. Assemble reports it, so the database can be flagged for rebuilding
            // even when assembly itself is skipped.
            _assembleDatabase = false;
        }

        /// <summary>
        /// Starts a connection with the assembler. Uses a <see cref="SimulationConnection"/> to
        /// assemble and upgrade the assembly files. Waits for the simulation editor start when
        /// SimulationEditor option is selected but Mechanical is not started because SimulationEditor
        /// condition decides whether to try create a new Mechanical or reuse the one created by
        /// Workbench connection.
        /// </summary>
        /// <param name="context">Context for extension operations.</param>
        protected override void OpenConnection(IFullContext context)
        {
            // Looks up the current container's "SimulationConnection" entity and binds it to a
            // connection object. When that object has no remote API yet, the editor is launched
            // and the call blocks until it is up, so the later remote calls have a target.
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference connectionReference = helper.GetEntity(CurrentContainer, "SimulationConnection");
            // Get the connection object and store it in the member variable _connectionObject
            _connectionObject = Addin.GetSimulationConnectionObject(context, connectionReference);

            // If remote Mechanical has not been started
            if (_connectionObject.MechanicalApplicationApi == null)
                StartSimulationEditorInvoker.InvokeAndWait(context, CurrentContainer, _isBatchMode, true, false);
        }

        /// <summary>
        /// Assembles the cad file using <see cref="AssemblyBase"/>
        /// </summary>
        /// <param name="context">Full context</param>
        /// <returns></returns>
        public AddinAssemblyOutput Assemble(IFullContext context)
        {
            // Runs AssemblyBase's workflow and copies its result into an AddinAssemblyOutput,
            // which also carries the unconsumed-change dictionary gathered at construction.
            var assemblyOutput = base.Assemble(context);

            // AssembleDatabase is true when the base result succeeded or when ShouldAssemble or
            // ShouldConvert set _assembleDatabase. For example, a run that skipped assembly
            // (Success false) but found DatabaseModified on a file option still reports true.
            var outPut = new AddinAssemblyOutput
            {
                Success = assemblyOutput.Success,
                ModelAssemblyOutput = assemblyOutput.ModelAssemblyOutput,
                ModelAssemblyFileOptions = assemblyOutput.ModelAssemblyFileOptions,
                AssemblyOptions = assemblyOutput.AssemblyOptions,
                AllUnConsumedChanges = _allUnConsumedChanges,
                AssembleDatabase = assemblyOutput.Success || _assembleDatabase
            };

            return outPut;
        }
        #endregion Constructor

        #region Override methods
        /// <summary>
        /// Gets all different source containers from the model's graph edges
        /// and then transfers files to mechanical using the <see cref="AssemblyInputFilePathMap"/>
        /// from those different sources. The files to be transfered are then added to the
        /// <see cref="AssemblyFileReferenceMap"/>
        /// </summary>
        /// <param name="context">
        /// Context for extension operations.
        /// </param>
        /// <returns>True if assembling should occur false otherwise.</returns>
        protected override bool TransferModelFiles(IFullContext context)
        {
            // These source types and the ".mechdb" extension are passed to
            // RefreshModel.HandleFiles. It returns the per-type, per-container file map and fills
            // ModelFilesAdded and ModelFilesRemoved, which AnyFileRemoved and ShouldAssemble read
            // later. GenerateAssemblyFileOptions uses an identical pair of sets when it looks up
            // transfer directories, so keep the two in step.
            Set<string> handleExtensions = new Set<string> { ".mechdb" };
            Set<string> handleTypes = new Set<string>() {
                "SimulationModelGeneratedMesh",
                "Modeler",
                "AIMGeometryMeshOutputProvider",
                "AIMMechanicalPhysicsDefinitionOutputProvider",
                "SimulationSolutionOutputProvider"
            };

            AssemblyFileReferenceMap = RefreshModel.HandleFiles(context, CurrentContainer, CurrentModelReference, AssemblyInputFilePathMap,
                handleTypes, handleExtensions,
                out ModelFilesAdded, out ModelFilesRemoved, _allUnConsumedChanges);

            // Values.Count counts container entries, not files. hasData is true once any transfer
            // type has at least one container entry, even if that entry's file list is empty.
            bool hasData = AssemblyFileReferenceMap.Values.Any(containerFiles => containerFiles.Values.Count > 0);
            // Null lists count as no change. Example: a container with files but nothing added or
            // removed returns false, while a single added file makes the result true.
            return hasData &&
                    ((ModelFilesAdded != null && ModelFilesAdded.Count != 0)
                    || (ModelFilesRemoved != null && ModelFilesRemoved.Count != 0));
        }

        /// <summary>
        /// Gets all different source containers from the meshtogeometry's graph edges
        /// and then transfers files to mechanical using the <see cref="Mesh2GeomInputFilePathMap"/>
        /// from those different sources. The files to be transfered are then added to the
        /// <see cref="Mesh2GeomFileReferenceMap"/>
        /// </summary>
        /// <param name="context">Context for extension operations.</param>
        /// <returns>True if conversion should occur false otherwise.</returns>
        protected override bool TransferMeshToGeometryFiles(IFullContext context)
        {
            // Same scheme as TransferModelFiles, but for the mesh-to-geometry inputs. It uses a
            // different set of transfer types and the same ".mechdb" filter. The results go to
            // Mesh2GeomFileReferenceMap and to the MeshToGeometry added/removed lists, which
            // AnyFileRemoved also reads.
            Set<string> handleTypes = new Set<string> { "InputFile",
                                                        "ExternalModelOutputProvider",
                                                        "SimulationSolutionOutputProvider",
                                                        "SimulationModelGeneratedMesh",
                                                        "MeshingAssemblyTransferType"};
            Set<string> handleExtensions = new Set<string>();
            handleExtensions.Add(".mechdb");

            Mesh2GeomFileReferenceMap = RefreshModel.HandleFiles(context, CurrentContainer, CurrentModelReference, Mesh2GeomInputFilePathMap,
                handleTypes, handleExtensions,
                out MeshToGeometryFilesAdded, out MeshToGeometryFilesRemoved, _allUnConsumedChanges);

            // As above, this counts container entries. The result is true only when there is data
            // and at least one mesh-side file was added or removed.
            bool hasData = Mesh2GeomFileReferenceMap.Values.Any(containerFiles => containerFiles.Values.Count > 0);

            return hasData
                    && ((MeshToGeometryFilesAdded != null && MeshToGeometryFilesAdded.Count != 0)
                    || (MeshToGeometryFilesRemoved != null && MeshToGeometryFilesRemoved.Count != 0));
        }


        /// <summary>
        /// Returns true if the files should be transferred using the assembler.
        /// </summary>
        /// <returns></returns>
        protected override bool ShouldAssemble(IFullContext context,
            bool sourcesModified,
            ModelAssemblyFileOptions modelAssemblyFileOptions,
            out bool bAssembleGeometry,
            out bool bAssembleMesh)
        {
            // Both out flags start false, so every early return reports no geometry work and no
            // mesh work.
            bAssembleGeometry = false;
            bAssembleMesh = false;

            // The cell flag marks a change made through model assembly properties. A missing cell
            // counts as unchanged.
            DataReference cell = ProjectHierarchyHelpers.GetCellReference(context,
                                                                          CurrentContainer,
                                                                          null);
            var geomChanged = cell != null &&
                DataModelHelper.GetProperty<bool>(context, cell,
                                                  "IsModifiedDueToModelAssemblyPropertyChange");

            // bPreview comes from the first "GeneralModelAssemblyProperties" entity, if there is
            // one. A previous preview run sends the decision into the full re-assembly branch
            // below.
            var assemblyOptionReference =
                ProjectSchematicHelper.GetDataReferencesByType(context,
                                                               CurrentContainer,
                                                               "GeneralModelAssemblyProperties")
                                      .TryFirst();
            bool bPreview = assemblyOptionReference != null &&
                DataModelHelper.GetProperty<bool>(context,
                                                  assemblyOptionReference,
                                                  "LastAssemblyWasPreview");

            // Nothing has changed and it is not the first run.
            if (!sourcesModified && !geomChanged && !bPreview)
                return false;

            // Without file options there is nothing to assemble, even if something changed.
            if (modelAssemblyFileOptions == null ||
                modelAssemblyFileOptions.AssemblyFileOptions == null)
                return false;

            // Assembler will delete the pmdb, mechpmdb, pmdb.xml and mechanical.mech
            if ((bPreview || AnyFileRemoved(context)) &&
                (modelAssemblyFileOptions.AssemblyFileOptions.Any(fileOption => fileOption.UnconsumedChanges == null ||
                    fileOption.UnconsumedChanges.NeedToAssembleGeometry(fileOption)) ||
                    modelAssemblyFileOptions.AssemblyFileOptions.Any(fileOption => fileOption.UnconsumedChanges == null ||
                    fileOption.UnconsumedChanges.NeedToAssembleMesh(fileOption))))
            {
                // Full branch: it is taken after a preview or when a file really disappeared, and
                // some option needs geometry or mesh. An option without a change record counts as
                // needing both, and all three flags are set together. Example: ModelFilesRemoved
                // holds one path that no added file replaces, and one option has UnconsumedChanges
                // null, so geometry, mesh and database are all assembled.
                bAssembleGeometry = bAssembleMesh = _assembleDatabase = true;
                // true so that db files could be removed even nodes don't exist
                return true;
            }

            // Apply the changes to PMDB
            // if geometry is not modified, but mesh is modified, we should still call assemble to calculate mass and cog
            bAssembleGeometry = modelAssemblyFileOptions.AssemblyFileOptions.Any(fileOption =>
                                                                                 fileOption.UnconsumedChanges == null 
                                                                                 || fileOption.UnconsumedChanges.NeedToAssembleGeometry(fileOption));
            // Otherwise the two flags are computed separately. The mesh check here passes an extra
            // false argument, unlike the one-argument call in the full branch above, and again an
            // option without a change record counts as needing work.
            bAssembleMesh = modelAssemblyFileOptions.AssemblyFileOptions.Any(fileOption =>
                                                                             fileOption.UnconsumedChanges == null || 
                                                                             fileOption.UnconsumedChanges.NeedToAssembleMesh(fileOption, false));

            // Either flag means assembly runs and the database flag is set.
            if (bAssembleGeometry || bAssembleMesh)
            {
                _assembleDatabase = true;
                return true;
            }

            // Pmdb shouldn't be assembled if nothing is changed for bound files
            if (modelAssemblyFileOptions.AssemblyFileOptions.Any(fileOption => fileOption.UnconsumedChanges == null || fileOption.UnconsumedChanges.DatabaseModified))
            {
                // Database-only case: no option needs geometry or mesh, but some option has no
                // change record or reports a modified database. The database flag is set while
                // false is returned, and Assemble later reports the flag through AssembleDatabase.
                _assembleDatabase = true;
                return false;
            }
             
            return false;
        }

        private bool AnyFileRemoved(IFullContext context)
        {
            // Collects every removed path from both transfers, then subtracts the Location of each
            // live added reference. A path that was removed and added back at the same location is
            // therefore not counted. The result is true only if some removed path remains.
            var allRemovedFiles = new HashSet<string>();

            if(ModelFilesRemoved != null)
                allRemovedFiles.UnionWith(ModelFilesRemoved);

            if (MeshToGeometryFilesRemoved != null)
                allRemovedFiles.UnionWith(MeshToGeometryFilesRemoved);

            if (ModelFilesAdded != null)
            {
                // Null or dead references are skipped before their Location property is read.
                foreach (var dataReference in ModelFilesAdded.Where(dataReference => dataReference != null && dataReference.IsAlive))
                {
                    allRemovedFiles.Remove(DataModelHelper.GetProperty<string>(context, dataReference, "Location"));
                }
            }

            if (MeshToGeometryFilesAdded != null)
            {
                foreach (var dataReference in MeshToGeometryFilesAdded.Where(dataReference => dataReference != null && dataReference.IsAlive))
                {
                    allRemovedFiles.Remove(DataModelHelper.GetProperty<string>(context, dataReference, "Location"));
                }
            }

            return allRemovedFiles.Count > 0; 
        }

        /// <summary>
        /// Decide whether conversion should be executed.
        /// </summary>
        /// <returns></returns>
        protected override bool ShouldConvert(IFullContext context, bool sourcesModified, MeshFileOptions meshToGeometryFileOptions)
        {
            // A cell flagged by an external model property change forces conversion regardless of
            // the options. Otherwise conversion runs only when some mesh file option has Convert
            // set, and those flags are the ones AddMeshFileOption assigned while the options were
            // generated.
            DataReference cell = ProjectHierarchyHelpers.GetCellReference(context,
                                                                          CurrentContainer,
                                                                          null);
            var externalModelGeomChanged = cell != null &&
                DataModelHelper.GetProperty<bool>(context, cell,
                                                  "IsModifiedDueToExternalModelPropertyChange");

            // Nothing has changed in the sources, and it isn't the first run of the component
            if (!sourcesModified && !externalModelGeomChanged)
                return false;

            // This check comes before the null test on the options. A property change therefore
            // returns true and sets the database flag even when there are no mesh file options.
            if (externalModelGeomChanged)
            {
                _assembleDatabase = true;
                return true;
            }

            if (meshToGeometryFileOptions == null || meshToGeometryFileOptions.MeshFileOptionList == null)
                return false;

            if (meshToGeometryFileOptions.MeshFileOptionList.Any(fileOption => fileOption.Convert))
            {
                _assembleDatabase = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates instance of <see cref="ModelAssemblyFileOptions"/>
        /// that can be sent to MechanicalEditor to trigger assembly.
        /// </summary>
        /// <returns></returns>
        protected override ModelAssemblyFileOptions GenerateAssemblyFileOptions(IFullContext context)
        {
            // Builds the assembly request in two passes over AssemblyFileReferenceMap. The first
            // pass makes one option per transfer type and container, for every type except the
            // physics-definition provider, and remembers each in tempParentChildAssemblyOptions.
            // The second pass makes one generic option per physics container, linked to the option
            // the first pass built for its upstream model. The second pass therefore depends on
            // the first having filled the temporary map.
            var modelAssemblyFileOptions = new ModelAssemblyFileOptions();
            Set<string> handleExtensions = new Set<string> { ".mechdb" };
            Set<string> handleTypes = new Set<string>() {
                "SimulationModelGeneratedMesh",
                "Modeler",
                "AIMGeometryMeshOutputProvider",
                "AIMMechanicalPhysicsDefinitionOutputProvider",
                "SimulationSolutionOutputProvider"
            };

            // Transfer directories are indexed by source type, then container, then position. They
            // are found with the same type and extension sets that TransferModelFiles used.
            var allTransferDirectories = RefreshModel.GetTransferFilesDirectoryForCachedFiles(context,
                                            CurrentContainer,
                                            CurrentModelReference,
                                            handleTypes,
                                            handleExtensions);

            var tempParentChildAssemblyOptions = new Dictionary<string, Dictionary<DataContainerReference, BaseModelAssemblyFile>>();

            // Determining child files
            foreach (var containerFileKeyValue in AssemblyFileReferenceMap)
            {
                string sourceType = containerFileKeyValue.Key;
                // Physics-definition sources are left for the second pass.
                if (sourceType == "AIMMechanicalPhysicsDefinitionOutputProvider")
                    continue;
                Dictionary<DataContainerReference, BaseModelAssemblyFile> containerToFileOptionMap;
                // The per-type container map is created on first use and kept for the parent
                // lookup in the second pass.
                if (!tempParentChildAssemblyOptions.TryGetValue(sourceType, out containerToFileOptionMap))
                {
                    containerToFileOptionMap = new Dictionary<DataContainerReference, BaseModelAssemblyFile>();
                    tempParentChildAssemblyOptions.Add(sourceType, containerToFileOptionMap);
                }

                foreach (var containerFileListKeyValue in containerFileKeyValue.Value)
                {
                    BaseModelAssemblyFile assemblyFileOption =
                        GetAssemblyFileOptionForMechanicalModelFile(context,
                                                                    containerFileListKeyValue.Key,
                                                                    containerFileListKeyValue.Value);
                    // A container with neither a pmdb/acmo pair nor a mechdb file yields null and
                    // contributes no option.
                    if (assemblyFileOption == null)
                        continue;

                    // Add would throw on a repeated container, but each container appears only
                    // once per source type because the keys come from a dictionary.
                    containerToFileOptionMap.Add(containerFileListKeyValue.Key, assemblyFileOption);
                    // one modeltype container only has one directory
                    assemblyFileOption.TransferDirectory = allTransferDirectories[sourceType][containerFileListKeyValue.Key][0];

                    // Should refresh as long as it exists even it is not touched, otherwise child1/child2 will be removed
                    UnconsumedModelAssemblyChanges changesObject;
                    bool shouldRefresh;
                    // The first lookup searches for an existing change record with no file path
                    // and a final argument of false. If one is found, its stored path is replaced
                    // with this option's path, and that call's result decides the refresh.
                    // Otherwise a second lookup by the option's path, with a final argument of
                    // true, supplies both the decision and the record.
                    if (ModelSourceHelper.GetUnconsumedModelAssemblyChanges(context,
                                                                        sourceType,
                                                                        containerFileListKeyValue.Key,
                                                                        null,
                                                                        _allUnConsumedChanges,
                                                                        CurrentModelReference,
                                                                        false,
                                                                        out changesObject))
                    {
                        shouldRefresh = ModelSourceHelper.ReplaceUnconsumedModelAssemblyChangesFilePath(context,
                            _allUnConsumedChanges,
                            changesObject.GetDataReference(),
                            assemblyFileOption.FilePath);
                    }
                    else
                    {
                        shouldRefresh = ModelSourceHelper.GetUnconsumedModelAssemblyChanges(context,
                                    sourceType,
                                    containerFileListKeyValue.Key,
                                    assemblyFileOption.FilePath,
                                    _allUnConsumedChanges,
                                    CurrentModelReference,
                                    true,
                                    out changesObject);
                    }

                    // When a refresh is due, the record is snapshotted into the remote-library
                    // change type. The option's concrete class picks the generic argument, and any
                    // other class is rejected with InvalidCastException.
                    if (shouldRefresh)
                    {
                        if (assemblyFileOption is PmdbAcmoFileOption)
                        {
                            assemblyFileOption.UnconsumedChanges = BuildFileOptionUnconsumedChanges<PmdbAcmoFileOption>(changesObject);
                        }
                        else if (assemblyFileOption is MechdbFileOption)
                        {
                            assemblyFileOption.UnconsumedChanges = BuildFileOptionUnconsumedChanges<MechdbFileOption>(changesObject);
                        }
                        else
                        {
                            throw new InvalidCastException(string.Format("Invalid object type : {0}", assemblyFileOption.GetType()));
                        }
                    }

                    // Recording the option on the change record lets the internal
                    // ResetUnconsumedModelAssemblyChanges later copy these assembled settings back
                    // into it.
                    changesObject.LastAssemblyOptions = assemblyFileOption;
                    modelAssemblyFileOptions.AssemblyFileOptions.Add(assemblyFileOption);
                }
            }
            // Determining parent files
            foreach (var containerFileKeyValue in AssemblyFileReferenceMap)
            {
                string sourceType = containerFileKeyValue.Key;
                if (sourceType != "AIMMechanicalPhysicsDefinitionOutputProvider")
                    continue;
                foreach (var containerFileListKeyValue in containerFileKeyValue.Value)
                {
                    // physics can only connect with model, get upstream model connection
                    var slaveConnection =
                        ModelSourceHelper.GetSlaveConnectionFromAIMPhysics(context, CurrentModelReference.Container, containerFileListKeyValue.Key);

                    // get delta file option of model
                    Dictionary<DataContainerReference, BaseModelAssemblyFile> parentOptionMap;
                    BaseModelAssemblyFile parentAssemblyFileOption = null;
                    // The parent is found by the connection's data type and the upstream entity's
                    // container. When there is no match, the physics container is skipped.
                    if (tempParentChildAssemblyOptions.TryGetValue(slaveConnection.dataType, out parentOptionMap))
                        parentOptionMap.TryGetValue(slaveConnection.upstreamEntity.Container, out parentAssemblyFileOption);

                    if (parentAssemblyFileOption == null)
                        continue;

                    // assume one physics container has one important .mechdb/.model
                    var childrenFileList = containerFileListKeyValue.Value;
                    // Only the first file whose Location contains ".model" as a substring is used.
                    // A container with no such file is skipped.
                    DataReference childFileReference = childrenFileList.Where(fileReference =>
                        DataModelHelper.GetProperty<string>(context, fileReference, "Location").Contains(".model"))
                                              .FirstOrDefault();
                    if (childFileReference == null)
                        continue;

                    var sourceParameters = ParseInputOptionsForSource(context, containerFileListKeyValue.Key);

                    string location = DataModelHelper.GetProperty<string>(context, childFileReference, "Location");
                    // The generic child copies its identifier, CAD source, transform, copy count,
                    // renumbering and offsets from the parent, so its placement follows the model
                    // it belongs to. Only the name, hash, location and source type are its own.
                    var childAssemblyFileOption = new GenericModelAssemblyFileOption(containerFileListKeyValue.Key.Name,
                        sourceParameters.SourceModelHash,
                        location,
                        parentAssemblyFileOption.FileIdentifier,
                        parentAssemblyFileOption.CADSource,
                        parentAssemblyFileOption.TransformProperties,
                        parentAssemblyFileOption.NumberOfCopies,
                        parentAssemblyFileOption.TransformOriginal,
                        parentAssemblyFileOption.MeshIdRenumbering,
                        ModelAssemblyInputSourceType.ExternalMechanicalPhysics,
                        parentAssemblyFileOption.NodeOffset,
                        parentAssemblyFileOption.ElementOffset);

                    // The parent's source type gains the physics flag by bitwise OR and keeps its
                    // own flag. For example, Mechanical becomes Mechanical |
                    // ExternalMechanicalPhysics.
                    parentAssemblyFileOption.SourceType = parentAssemblyFileOption.SourceType | ModelAssemblyInputSourceType.ExternalMechanicalPhysics;

                    // Only the child points to the parent. Both end up in the request list: the
                    // parent from the first pass and the child here.
                    childAssemblyFileOption.SlaveModelAssemblyFileOption = parentAssemblyFileOption;

                    // add generic file option to options list
                    modelAssemblyFileOptions.AssemblyFileOptions.Add(childAssemblyFileOption);
                }
            }

            return modelAssemblyFileOptions;
        }

        /// <summary>
        /// Creates instance of <see cref="MeshFileOptions"/> used by conversion process.
        /// </summary>
        /// <param name="context">Context for command execution.</param>
        /// <returns>A <see cref="MeshFileOptions"/> instance.</returns>
        protected override MeshFileOptions GenerateMeshToGeometryFileOptions(IFullContext context)
        {
            // An empty map returns an empty option set without touching the associativity map.
            MeshFileOptions meshToGeometryFileOptions = new MeshFileOptions();
            if (Mesh2GeomFileReferenceMap.Count <= 0)
                return meshToGeometryFileOptions;

            // Migration runs first, so the associativity lookups inside AddMeshFileOption see
            // relative keys for files that were stored under absolute paths.
            MigrateConversionAssociativityMap(context);

            foreach (var split in Mesh2GeomFileReferenceMap)
            {
                var transferType = split.Key;
                foreach (var dataSplit in split.Value)
                {
                    var upStreamContainer = dataSplit.Key;

                    // The upstream container's type picks the option builder and the file
                    // extension accepted below.
                    var type = context.Project.GetContainerType(upStreamContainer);
                    // Holds file properties parsed from an upstream XML description, keyed by that
                    // file's Location attribute. It is rebuilt for each container.
                    var filesPropertyDict = new Dictionary<string, Dictionary<string, object>>();
                    foreach (var dataReference in dataSplit.Value)
                    {
                        if (dataReference == null || !dataReference.IsAlive)
                            continue;

                        var filePath = DataModelHelper.GetProperty<string>(context, dataReference, "Location");
                        // FileInfo is used only for its Name, Extension and FullName; constructing
                        // it does not require the file to exist.
                        FileInfo info = new FileInfo(filePath);
                        MeshFileOption meshFileOption;
                        switch (type)
                        {
                            case "Melmedex.Simulation.Core.Addin:SimulationResults":
                            case "Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup":
                                // For result and external-model containers, an XML file fills
                                // filesPropertyDict. A non-.inc data file becomes an option only
                                // if its bare file name was already a Location in an XML read
                                // earlier in this container's list. Example: after an XML with
                                // Location "part.cdb" has been read, the reference for "part.cdb"
                                // is handled, while "part.inc" is passed over.
                                if (info.Extension.ToLowerInvariant() == ".xml")
                                {
                                    LoadExternalModelInput(upStreamContainer, filePath, filesPropertyDict);
                                }
                                else if (filesPropertyDict.ContainsKey(info.Name) && info.Extension.ToLowerInvariant() != ".inc")
                                {
                                    // Conversion options come from the current container and are
                                    // fetched again for each matching file.
                                    var meshConversionOptions = Addin.GetMeshConversionOptions(context, CurrentContainer);
                                    meshFileOption = GetMeshFileOptionForExternalModelFile(context, info.FullName, filesPropertyDict[info.Name], upStreamContainer, meshConversionOptions);
                                    AddMeshFileOption(context, transferType, upStreamContainer, meshFileOption, meshToGeometryFileOptions);
                                }

                                break;
                            // Here continue skips to the next file reference rather than just
                            // leaving the switch. Only .cdb files are handled for this container
                            // type.
                            case "ACP.Addin:SetupContainer":
                                if (info.Extension.ToLowerInvariant() != ".cdb")
                                    continue;

                                meshFileOption = GetMeshFileOptionForACPFile(context, upStreamContainer, info.FullName);
                                AddMeshFileOption(context, transferType, upStreamContainer, meshFileOption, meshToGeometryFileOptions);
                                break;
                            // Solution containers also accept only .cdb files, and their options
                            // read settings from the solution output link.
                            case "Melmedex.Simulation.Core.Addin:SimulationSolution":
                                if (info.Extension.ToLowerInvariant() != ".cdb")
                                    continue;
                                meshFileOption = GetMeshFileOptionForMechanicalSolutionFile(context, upStreamContainer, info.FullName);
                                AddMeshFileOption(context, transferType, upStreamContainer, meshFileOption, meshToGeometryFileOptions);
                                break;
                            // This meshing container type accepts only .uns files.
                            case "Melmedex.ICEMCFD.Addin:MeshingContainer":
                                if (info.Extension.ToLowerInvariant() != ".uns")
                                    continue;
                                meshFileOption = GetMeshFileOptionForICEMCFDFile(context, upStreamContainer, info.FullName);
                                AddMeshFileOption(context, transferType, upStreamContainer, meshFileOption, meshToGeometryFileOptions);
                                break;
                            // Any other upstream type is treated as a model source and accepts
                            // only .cdb files.
                            default:
                                if (info.Extension.ToLowerInvariant() != ".cdb")
                                    continue;
                                meshFileOption = GetMeshFileOptionForMechanicalModelFile(context, upStreamContainer, info.FullName);

                                AddMeshFileOption(context, transferType, upStreamContainer, meshFileOption, meshToGeometryFileOptions);
                                break;
                        }
                    }
                }
            }
            return meshToGeometryFileOptions;
        }

        /// <summary>
        /// Calls the assembler to execute the request and saves the results.
        /// </summary>
        /// <param name="context">Context for extension operations.</param>
        /// <param name="modelAssemblyFileOptions">The assembly options instance.
        /// <see cref="ModelAssemblyFileOptions"/> and <see cref="BaseModelAssemblyFile"/>
        /// </param>
        /// <param name="assemblyOptionProvider">
        /// <see cref="IAssemblyOptionsProvider"/>.
        /// An interface to accept assembly options.
        /// </param>
        protected override AssemblyOutput Assemble(IFullContext context, ModelAssemblyFileOptions modelAssemblyFileOptions, IAssemblyOptionsProvider assemblyOptionProvider)
        {
            // Copies the provider's settings into a fresh AssemblyOptions. That object is passed
            // by reference to the remote call, and the returned Success flag is read from it
            // afterwards.
            var assemblyOptions = new AssemblyOptions()
            {
                TargetUnitSystem = assemblyOptionProvider.TargetUnitSystem,
                Preview = assemblyOptionProvider.Preview,
                GroupObjectsBySource = assemblyOptionProvider.GroupObjectsBySource,
                OutputPmdbFilePath = assemblyOptionProvider.OutputPmdbFilePath,
                OutputMeshFilePath = assemblyOptionProvider.OutputMeshFilePath,
                AssembleGeometry = assemblyOptionProvider.AssembleGeometry,
                AssembleMesh = assemblyOptionProvider.AssembleMesh
            };
            ModelAssemblyOutput modelAssemblyOutput = null;

            // when the Mesh needs to be assembled, we should backup the FEModel directory regardless the schema version
            if (assemblyOptions.AssembleGeometry || assemblyOptions.AssembleMesh)
            {
                // Geometry or mesh work goes through the backup, output-check and registration
                // steps in AssembleGeometryAndMesh.
                modelAssemblyOutput = AssembleGeometryAndMesh(context, ref modelAssemblyFileOptions, ref assemblyOptions);
            }
            else
            {
                try
                {
                    // With neither flag set, the remote assembler is still called, but without
                    // backups or output checks. Any failure is rethrown as
                    // ModelTransferFailedException with the original as its inner exception.
                    modelAssemblyOutput = _connectionObject.MechanicalApplicationApi.Assemble(ref modelAssemblyFileOptions, ref assemblyOptions);
                }
                catch (Exception e)
                {
                    throw new ModelTransferFailedException(e.Message, e);
                }
            }
            // Success reflects only whether geometry or mesh assembly was requested. A
            // database-only call returns Success false even when the remote call completed.
            return new AssemblyOutput()
            {
                Success = assemblyOptions.AssembleGeometry || assemblyOptions.AssembleMesh,
                ModelAssemblyOutput = modelAssemblyOutput,
                ModelAssemblyFileOptions = modelAssemblyFileOptions,
                AssemblyOptions = assemblyOptions
            };
        }

        /// <summary>
        /// Calls the conversion engine with a list of files to convert and saves the results.
        /// </summary>
        /// <param name="context">Context for extension operations.</param>
        /// <param name="meshFileOptions">A collection of information about the files to convert.</param>
        /// <param name="meshToGeometryOptionsProvider">
        /// <see cref="IMeshToGeometryOptionsProvider"/>
        /// An interface to accept meshtogeometry conversion options.
        /// </param>
        protected override ModelAssemblyFileOptions Convert(IFullContext context, MeshFileOptions meshFileOptions,
            IMeshToGeometryOptionsProvider meshToGeometryOptionsProvider)
        {
            // Copies every conversion setting from the provider. AnalysisType is also cast by
            // numeric value to the data model's GeometryAttachType for the check below.
            var convertOptions = new ConversionOptions
            {
                TargetUnitSystem = meshToGeometryOptionsProvider.TargetUnitSystem,
                ToleranceAngle = meshToGeometryOptionsProvider.ToleranceAngle,
                CreateGeometryFaceComponents = meshToGeometryOptionsProvider.CreateGeometryFaceComponents,
                CreateGeometryEdgeComponents = meshToGeometryOptionsProvider.CreateGeometryEdgeComponents,
                CreateGeometryVertexComponents = meshToGeometryOptionsProvider.CreateGeometryVertexComponents,
                NodalComponentKey = meshToGeometryOptionsProvider.NodalComponentKey,
                AnalysisType = meshToGeometryOptionsProvider.AnalysisType,
                ProcessLineBodies = meshToGeometryOptionsProvider.ProcessLineBodies,
                CreateGeometry = meshToGeometryOptionsProvider.CreateGeometry,
                VertexInsertionAngle = meshToGeometryOptionsProvider.VertexInsertionAngle
            };

            // Switching between 2D and 3D after the first attach is refused before any file is
            // touched.
            if (RefreshModel.GeometryAttachTypeChanged(context, CurrentModelReference,
                                                       (DataModel.GeometryAttachType)convertOptions.AnalysisType))
            {
                throw new ModelTransferFailedException(
                    Message.Format("The Analysis Type (2D/3D) cannot be changed after the first attach."));
            }
            
            // Outputs of files marked for conversion are moved to backup before the remote
            // conversion is called.
            BackupAndCleanupConversionFiles(context, meshFileOptions);
            
            try
            {
                var modelAssemblyOutputForGeomFiles = _connectionObject.MechanicalApplicationApi.Convert(meshFileOptions, convertOptions);

                // Warnings returned by the conversion are published one by one and do not stop the
                // refresh.
                if (modelAssemblyOutputForGeomFiles.WarningMessages != null 
                    && modelAssemblyOutputForGeomFiles.WarningMessages.Any())
                {
                    foreach (var message in modelAssemblyOutputForGeomFiles.WarningMessages)
                    {
                        ErrorHelper.PublishWarningMessage(message);
                    }
                }

                return modelAssemblyOutputForGeomFiles;
            }
            catch (Exception e)
            {
                // Any failure from the remote call is rethrown as ModelTransferFailedException,
                // keeping the original as the inner exception.
                throw new ModelTransferFailedException(e.Message, e);
            }
        }
        #endregion Override methods

        #region private methods

        /// <summary>
        /// Backup MECH and MESH_CONV directory without copying again.
        ///
        /// Keep as few files as possible in MESH_CONV and MECH folder.
        /// So we remove component level directory, and don't backup-all.
        /// Currently, all conversion records are put in either MECH or MESH_CONV folder.
        /// So backup-all happens to these two folders.
        ///
        /// </summary>
        /// <param name="context"></param>
        /// <param name="meshFileOptions"></param>
        private void BackupAndCleanupConversionFiles(IFullContext context, MeshFileOptions meshFileOptions)
        {
            // For each option marked Convert, fetches the auxiliary file-name patterns for its
            // file under "ExternalModelOutputProvider" and moves every match in the file's own
            // directory to backup. Options not marked Convert, paths without a directory, and
            // directories that do not exist are skipped.
            foreach(var meshFileOption in meshFileOptions.MeshFileOptionList)
            {
                // only backup converted model file otherwise precious files will be removed!!!!
                if(meshFileOption.Convert)
                {
                    var directoryPath = Path.GetDirectoryName(meshFileOption.FilePath);
                    if (!string.IsNullOrEmpty(directoryPath) && Directory.Exists(directoryPath))
                    {
                        var allOutputFiles = ModelSourceHelper.GetAuxillaryFileNamesForSource(context,
                                                                         meshFileOption.FilePath,
                                                                         "ExternalModelOutputProvider");
                        foreach (var filePattern in allOutputFiles)
                        {
                            foreach (var filePath in Directory.GetFiles(directoryPath, filePattern))
                            {
                                // The delete after MoveFileToBackup acts only if the file is still
                                // present. Either way, no file matching the pattern remains in the
                                // directory.
                                context.Project.FileManager.MoveFileToBackup(filePath);
                                if (File.Exists(filePath))
                                    File.Delete(filePath);
                            }
                        }
                    }
                }
            }
        }

        private void BackupAndCleanupAssemblyFiles(IFullContext context, ModelAssemblyFileOptions modelAssemblyFileOptions)
        {
            // Same backup-then-delete scheme as for conversion files. Here the directory is the
            // option's TransferDirectory, and the patterns come from the generated-file lookup for
            // "SimulationModelGeneratedMesh". Options with an empty or missing directory are
            // skipped.
            foreach (var fileOption in modelAssemblyFileOptions.AssemblyFileOptions)
            {
                var directory = fileOption.TransferDirectory;
                if (!string.IsNullOrEmpty(directory) && Directory.Exists(directory))
                {
                    var allOutputFiles = ModelSourceHelper.GetGeneratedAuxillaryFileNamesForSource(context,
                                                                                 fileOption.FilePath,
                                                                                 "SimulationModelGeneratedMesh");
                    foreach (var filePattern in allOutputFiles)
                    {
                        foreach (var filePath in Directory.GetFiles(directory, filePattern))
                        {
                            context.Project.FileManager.MoveFileToBackup(filePath);
                            if (File.Exists(filePath))
                                File.Delete(filePath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Order matters. Outputs are backed up, the assembly directory is copied to backup, and
        /// for geometry runs old generated files are removed, all before the remote call.
        /// Afterwards the outputs are checked and registered. Example: the output "model.pmdb"
        /// gives the side file "model.pmdb.xml".
        /// </summary>
        private ModelAssemblyOutput AssembleGeometryAndMesh(IFullContext context, ref ModelAssemblyFileOptions modelAssemblyFileOptions, ref AssemblyOptions assemblyOptions)
        {
            // second output file name -> .pmdb.xml
            var secondOutputFileName = assemblyOptions.OutputPmdbFilePath + ".xml";

            var backupMoveHelper = new BackupMoveHelper(context, CurrentContainer);

            // backup output files
            var filesToBackup = new List<string>() { assemblyOptions.OutputMeshFilePath, secondOutputFileName };
            // The pmdb is backed up only when geometry is assembled; in a mesh-only run it stays
            // in place.
            if (assemblyOptions.AssembleGeometry)
                filesToBackup.Add(assemblyOptions.OutputPmdbFilePath);

            backupMoveHelper.BackupFiles(filesToBackup);

            // backup the folder, and ask assembler to save new meshes in that temp folder.
            BackupCopyHelper backupCopyHelper = new BackupCopyHelper(context, CurrentContainer, null);
            backupCopyHelper.BackupAssemblyDirectoryFiles();

            // when geometry is required, we cleanup conversion files.
            if (assemblyOptions.AssembleGeometry)
            {
                // Generated auxiliary files are cleared only for geometry runs.
                BackupAndCleanupAssemblyFiles(context, modelAssemblyFileOptions);
            }
            // When conversion has been applied, or the nodal/elemental properties of the geometry have been modified
            // or the distribution type is changed from fast to scalable
            // assembler will distribute the mesh file of today, and avoid to mess up with the one of yesterday.
            ModelAssemblyOutput modelAssemblyOutput = null;
            try
            {
                // Failures from the remote assembler are rethrown as ModelTransferFailedException
                // with the original as inner exception.
                modelAssemblyOutput = _connectionObject.MechanicalApplicationApi.Assemble(ref modelAssemblyFileOptions, ref assemblyOptions);
            }
            catch (Exception e)
            {
                throw new ModelTransferFailedException(e.Message, e);
            }
          
            // Both checks are skipped when the remote call returns null. A missing pmdb is
            // accepted only when the output reports a part manager. Otherwise the refresh fails
            // with a user-readable message shown at info level without a call stack.
            if (modelAssemblyOutput != null &&
                !File.Exists(assemblyOptions.OutputPmdbFilePath) && !modelAssemblyOutput.HasPartManager)
            {
                throw new UserReadableFailureException(
                    Message.Format("Cannot refresh {0}.  Assembler does not produce : {1}",
                                   FormatUtilities.FormatComponentDisplayName(CurrentContainer),
                                   assemblyOptions.OutputPmdbFilePath))
                    .SetIncludeCallStack(false)
                    .OverrideVisibility(MessageType.Info);
            }

            // The mesh file is not required for previews. Outside a preview, a missing mesh file
            // is accepted only when the output reports an assembly mesh.
            if (modelAssemblyOutput != null &&
                !assemblyOptions.Preview && !File.Exists(assemblyOptions.OutputMeshFilePath) && !modelAssemblyOutput.HasAssemblyMesh)
                throw new InvalidOperationException(
                    Message.Format("Cannot refresh {0}.  File does not exist: {1}", 
                                   FormatUtilities.FormatComponentDisplayName(CurrentContainer),
                                   assemblyOptions.OutputMeshFilePath));

            // Each output is registered with the project and associated with the current container
            // only if no registration exists yet, so repeated refreshes reuse the same file entry.
            DataReference outputFileReference =
                GetRegisteredFileQuery.InvokeAndWait(context, assemblyOptions.OutputPmdbFilePath);

            if (outputFileReference == null)
            {
                outputFileReference = RegisterFileCommand.InvokeAndWait(context, assemblyOptions.OutputPmdbFilePath);
                AssociateFileWithContainerCommand.InvokeAndWait(context, outputFileReference, CurrentContainer);
            }

            // The mesh file is registered only outside a preview, matching the existence check
            // above.
            if (!assemblyOptions.Preview)
            {
                DataReference secondOutputReference =
                    GetRegisteredFileQuery.InvokeAndWait(context, assemblyOptions.OutputMeshFilePath);
                if (secondOutputReference == null)
                {
                    secondOutputReference = RegisterFileCommand.InvokeAndWait(context, assemblyOptions.OutputMeshFilePath);
                    AssociateFileWithContainerCommand.InvokeAndWait(context, secondOutputReference, CurrentContainer);
                }
            }

            // mechanical may not generate xml file if there's no CATPart
            if (File.Exists(secondOutputFileName))
            {
                // The .pmdb.xml side file is looked up and registered only when it is on disk.
                DataReference thirdOutputReference = GetRegisteredFileQuery.InvokeAndWait(context,
                    secondOutputFileName);
                if (thirdOutputReference == null)
                {

                    thirdOutputReference = RegisterFileCommand.InvokeAndWait(context,
                        secondOutputFileName);
                    AssociateFileWithContainerCommand.InvokeAndWait(context,
                        thirdOutputReference, CurrentContainer);
                }
            }

            return modelAssemblyOutput;
        }

        /// <summary>
        /// Pmdb assembly options with ACMO files and stuff.
        /// </summary>
        /// <returns></returns>
        private BaseModelAssemblyFile GetAssemblyFileOptionForMechanicalModelFile(IFullContext context,
            DataContainerReference upStreamContainer,
            List<DataReference> fileRefs)
        {
            // Builds the option for one upstream container from its file references. A pmdb/acmo
            // pair is preferred over a mechdb file, and null is returned when neither exists.
            // Files are picked by substring match on Location, taking the first match of each
            // kind.
            var outFileOption = ParseInputOptionsForSource(context, upStreamContainer);

            // simulationType is "ACP" only when the source's container type is
            // "ACP.Addin:SetupContainer". Every other source gets an empty string.
            var simulationType = context.Project.GetContainerType(outFileOption.Source.Container) ==
            "ACP.Addin:SetupContainer"
            ? "ACP"
            : string.Empty;
            BaseModelAssemblyFile assemblyFileOption = null;

            DataReference pmdbFileReference = fileRefs.Where(fileReference =>
                    DataModelHelper.GetProperty<string>(context, fileReference, "Location").Contains(".pmdb"))
                .FirstOrDefault();
            DataReference acmoFileReference = fileRefs.Where(fileReference =>
                    DataModelHelper.GetProperty<string>(context, fileReference, "Location").Contains(".acmo"))
                .FirstOrDefault();

            if (pmdbFileReference != null && acmoFileReference != null)
            {
                // pmdb/acmo
                var pmdbFileName = DataModelHelper.GetProperty<string>(context, pmdbFileReference, "Location");
                var acmoFileName = DataModelHelper.GetProperty<string>(context, acmoFileReference, "Location");
                var fileIdentifier = DataModelHelper.GetProperty<string>(context, pmdbFileReference, "FileIdentifier");

                // FromMechanical chooses the input source type, Mechanical or Atp. All other
                // constructor arguments are the same in both branches.
                if (outFileOption.FromMechanical)
                {
                    assemblyFileOption = new PmdbAcmoFileOption(
                        outFileOption.Source.Container.Name,
                        outFileOption.SourceModelHash,
                        pmdbFileName,
                        acmoFileName,
                        fileIdentifier,
                        simulationType,
                        outFileOption.PropertiesDictionary,
                        outFileOption.NumberOfCopies,
                        outFileOption.TransformOriginal,
                        outFileOption.AddinMeshIdRenumbering,
                        ModelAssemblyInputSourceType.Mechanical);
                }
                else
                {
                    assemblyFileOption = new PmdbAcmoFileOption(
                        outFileOption.Source.Container.Name,
                        outFileOption.SourceModelHash,
                        pmdbFileName,
                        acmoFileName,
                        fileIdentifier,
                        simulationType,
                        outFileOption.PropertiesDictionary,
                        outFileOption.NumberOfCopies,
                        outFileOption.TransformOriginal,
                        outFileOption.AddinMeshIdRenumbering,
                        ModelAssemblyInputSourceType.Atp);
                }
                // The unit system comes from the upstream container. An empty or unknown name maps
                // to WBUST_Undefined.
                assemblyFileOption.UnitSystem = ConvertToWBUnitSystemType(GetUnitSystem(context, upStreamContainer));
                return assemblyFileOption;
            }

            DataReference mechdbFileReference = fileRefs.Where(fileReference =>
                    DataModelHelper.GetProperty<string>(context, fileReference, "Location").Contains(".mechdb"))
                .FirstOrDefault();

            // mechdb options also carry LastAssemblyVersion from the input options, which the
            // pmdb/acmo options do not.
            if (mechdbFileReference != null)
            {
                // mechdb
                var mechdbFileName = DataModelHelper.GetProperty<string>(context, mechdbFileReference, "Location");

                assemblyFileOption = new MechdbFileOption(outFileOption.Source.Container.Name,
                    outFileOption.SourceModelHash,
                    mechdbFileName,
                    simulationType,
                    outFileOption.PropertiesDictionary,
                    outFileOption.NumberOfCopies,
                    outFileOption.TransformOriginal,
                    outFileOption.AddinMeshIdRenumbering,
                    outFileOption.LastAssemblyVersion);

                assemblyFileOption.UnitSystem = ConvertToWBUnitSystemType(GetUnitSystem(context, upStreamContainer));
            }
            // This is null when the container has neither file kind, and the caller then skips the
            // container.
            return assemblyFileOption;
        }

        /// <summary>
        /// mesh dblock assembly options with files
        /// </summary>
        /// <param name="context"></param>
        /// <param name="filePath"></param>
        /// <param name="fileProperties"></param>
        /// <param name="upStreamContainer"></param>
        /// <param name="meshConversionOptions"></param>
        /// <returns></returns>
        private MeshFileOption GetMeshFileOptionForExternalModelFile(IFullContext context, string filePath,
            Dictionary<string, object> fileProperties, DataContainerReference upStreamContainer, MeshConversionOptions meshConversionOptions)
        {
            // Builds an external-model option from the properties parsed out of the upstream XML
            // for this file. Settings absent from that dictionary keep the defaults assigned
            // before each TryGetValue.
            bool createGeometryWithoutExteriorCells = false;

            var bodyGrouping = meshConversionOptions.BodyGroupingType;

            // Only with this feature enabled does the option ask for geometry without exterior
            // cells, and then exactly when CreateGeometry is off.
            if (Melmedex.Utilities.Features.Current.GetFeatureState("Mechanical.ExternalModelNoGrouping").IsEnabled)
            {
                createGeometryWithoutExteriorCells = !meshConversionOptions.CreateGeometry;
            }

            var assemblyBodyGrouping = MeshImportBodyGrouping.Blank;
            var assemblyPartGrouping = default(MeshImportPartGrouping);

            // MaterialNumber gives Region bodies, and MaterialNumberAndThickness gives
            // RegionShellRealConstant bodies, both with Blank parts. Any other value keeps Blank
            // bodies and the enum's default part grouping.
            switch (bodyGrouping)
            {
                case BodyGroupingType.MaterialNumber:
                    assemblyBodyGrouping = MeshImportBodyGrouping.Region;
                    assemblyPartGrouping = MeshImportPartGrouping.Blank;
                    break;
                case BodyGroupingType.MaterialNumberAndThickness:
                    assemblyBodyGrouping = MeshImportBodyGrouping.RegionShellRealConstant;
                    assemblyPartGrouping = MeshImportPartGrouping.Blank;
                    break;
            }

            // Offsets stay 0 unless NodeElementId renumbering survives the single-file check
            // below.
            int nodeOffset = 0, elementOffset = 0;
            var meshRenumberingType = AddinMeshRenumberingType.Tet;
            // Renumbering defaults to Tet. NodeElementId is downgraded to Tet, with an info
            // message, when GetAssemblyFileCount finds exactly one file in the whole refresh.
            // Offsets are read only when NodeElementId survives. Example: a single .cdb with no
            // pmdb or mechdb files counts 1, so any NodeOffset in the XML is ignored.
            TryGetValue(fileProperties, "NodeAndElementRenumberingMethod", ref meshRenumberingType);
            if (meshRenumberingType == AddinMeshRenumberingType.NodeElementId &&
                GetAssemblyFileCount(context) == 1)
            {
                ErrorHelper.PublishInfoMessage(Message.Format("A mesh node and element offset can not be applied when transferring exactly one file, the offset will be ignored."));
                meshRenumberingType = AddinMeshRenumberingType.Tet;
            }
            else if (meshRenumberingType == AddinMeshRenumberingType.NodeElementId)
            {
                TryGetValue(fileProperties, "NodeOffset", ref nodeOffset);
                TryGetValue(fileProperties, "ElementOffset", ref elementOffset);
            }

            bool processModelData = false;
            // Each flag or key stays false or empty unless the XML supplied it. TryGetValue casts
            // the stored object directly, so the parsed type must match, as with the bool stored
            // for ProcessModelData.
            TryGetValue(fileProperties, "ProcessModelData",
                        ref processModelData);
            bool processMesh200FromCdb = false;
            TryGetValue(fileProperties, "ProcessMesh200FromCdb",
                        ref processMesh200FromCdb);
            bool processElementComponents = false;
            TryGetValue(fileProperties, "ProcessElementComponents",
                        ref processElementComponents);
            string elementComponentKey = string.Empty;
            TryGetValue(fileProperties, "ElementComponentKey", ref elementComponentKey);
            bool processNodalComponents = false;
            TryGetValue(fileProperties, "ProcessNodalComponents", ref processNodalComponents);
            string nodalComponentKey = string.Empty;
            TryGetValue(fileProperties, "NodalComponentKey", ref nodalComponentKey);
            bool processFaceComponents = false;
            TryGetValue(fileProperties, "ProcessFaceComponents", ref processFaceComponents);
            string faceComponentKey = string.Empty;
            TryGetValue(fileProperties, "FaceComponentKey", ref faceComponentKey);
            // persistenceId stays null when the XML has no Id. AddMeshFileOption then keys this
            // file by its path.
            string persistenceId = null;
            TryGetValue(fileProperties, "Id", ref persistenceId);
            // FileIdentifier is read with the indexer, so it must be present.
            // LoadExternalModelInput always adds it, falling back to a positional name.
            var fileIdentifier = fileProperties["FileIdentifier"].ToString();
            var unitSystem = string.Empty;
            // Without an explicit UnitSystem, the unit system is derived from LengthUnit, which
            // must then be present. For example, "mm" gives "NMM_STANDARD".
            if (!TryGetValue(fileProperties, "UnitSystem", ref unitSystem))
            {
                unitSystem =
                    GetUnitSystemFromLengthUnit((string)fileProperties["LengthUnit"]);
            }

            // Support files map relative paths to locations. LoadExternalModelInput stores an
            // empty map when the XML lists none.
            var supportFiles = new Dictionary<string, string>();
            TryGetValue(fileProperties, "SupportFiles", ref supportFiles);

            // Existing ids are kept, and GenerateSdtComponents and ProcessThicknessData are always
            // on. The transform properties are the whole parsed dictionary for this file.
            MeshFileOption meshFileOption =
                new MeshFileOption()
                {
                    Id = upStreamContainer.Name,
                    FilePath = filePath,
                    ComponentId = upStreamContainer.Name,
                    FileIdentifier = fileIdentifier,
                    FilePersistanceId = persistenceId,
                    TransformProperties = fileProperties,
                    IdHandling = MeshImportIdHandling.ExistingIds,
                    MeshBodyGrouping = assemblyBodyGrouping,
                    MeshPartGrouping = assemblyPartGrouping,
                    GenerateSdtComponents = true,
                    CreateGeometryWithoutExteriorCells = createGeometryWithoutExteriorCells,
                    UnitSystem = unitSystem,
                    MeshIdRenumbering = meshRenumberingType,
                    NodeOffset = nodeOffset,
                    ElementOffset = elementOffset,
                    ProcessModelData = processModelData,
                    ProcessMesh200FromCdb = processMesh200FromCdb,
                    ProcessThicknessData = true,
                    ProcessElementComponents = processElementComponents,
                    ElementComponentKey = elementComponentKey,
                    ProcessNodalComponents = processNodalComponents,
                    NodalComponentKey = nodalComponentKey,
                    ProcessFaceComponents = processFaceComponents,
                    FaceComponentKey = faceComponentKey,

                    Source = "External Model",
                    InputSourceType = ModelAssemblyInputSourceType.ExternalModel,
                    SupportFiles = supportFiles
                };
            return meshFileOption;
        }

        private MeshFileOption GetMeshFileOptionForACPFile(IFullContext context, DataContainerReference upStreamContainer, string filePath)
        {
            // Falls back to "MKS_STANDARD" when the container reports no unit system. Only ids,
            // grouping, renumbering and units are set; every processing flag is off and the file
            // identifier is empty.
            var unitSystem = GetUnitSystem(context, upStreamContainer);
            if (string.IsNullOrEmpty(unitSystem))
                unitSystem = "MKS_STANDARD";
            var simImportOptions =
                    ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(context, CurrentContainer, upStreamContainer);
            var renumberMeshElements = simImportOptions == null || DataModelHelper.GetProperty<bool>(context, simImportOptions, "RenumberMeshElementsAutomatically");
            // As in the model and ICEM CFD cases, renumbering is the default when the options
            // are missing.
            var meshRenumberingType = renumberMeshElements ? AddinMeshRenumberingType.Tet : AddinMeshRenumberingType.None;
            MeshFileOption meshFileOption =
                new MeshFileOption()
                {
                    Id = upStreamContainer.Name,
                    FilePath = filePath,
                    GenerateSdtComponents = false,
                    CreateGeometryWithoutExteriorCells = false,
                    IdHandling = MeshImportIdHandling.ExistingIds,
                    MeshBodyGrouping = MeshImportBodyGrouping.Blank,
                    MeshPartGrouping = MeshImportPartGrouping.Blank,
                    MeshIdRenumbering = meshRenumberingType,
                    UnitSystem = unitSystem,
                    ComponentId = upStreamContainer.Name,
                    ProcessModelData = false,
                    ProcessMesh200FromCdb = false,
                    ProcessThicknessData = false,
                    ProcessElementComponents = false,
                    ProcessNodalComponents = false,
                    ProcessFaceComponents = false,
                    FileIdentifier = string.Empty,
                    Source = "ACP"
                };

            return meshFileOption;
        }

        private MeshFileOption GetMeshFileOptionForMechanicalSolutionFile(IFullContext context, DataContainerReference upStreamContainer, string filePath)
        {
            // Transform settings come from the input options. TransformOriginal and NumberOfCopies
            // are added into the properties dictionary so they travel with the rest, and Add
            // throws if either key is already there.
            var transferProperties = ParseInputOptionsForSource(context, upStreamContainer);
            transferProperties.PropertiesDictionary.Add("TransformOriginal", transferProperties.TransformOriginal);
            transferProperties.PropertiesDictionary.Add("NumberOfCopies", transferProperties.NumberOfCopies);

            // Defaults used when the solution output link or its transfer object is absent: model
            // data and all component kinds are processed, keys are empty and units are
            // MKS_STANDARD.
            bool processModelData = true;
            bool processMesh200FromCdb = false;
            bool processElementComponents = true;
            string elementComponentKey = string.Empty;
            bool processNodalComponents = true;
            string nodalComponentKey = string.Empty;
            bool processFaceComponents = true;
            string faceComponentKey = string.Empty;

            var unitSystem = "MKS_STANDARD";

            // When the source binds to a solution output provider, the connection whose downstream
            // container is this one supplies the transfer object. Its length unit and processing
            // flags then replace the defaults.
            var solutionOutputProvider = context.Project.TryBind<SimulationSolutionOutputProvider>(transferProperties.Source);
            if (solutionOutputProvider != null) // link exists
            {
                var keyValuePair = solutionOutputProvider.DataConnections.FirstOrDefault(connection => connection.Value.DownstreamContainer == CurrentContainer);
                if (keyValuePair.Value.TransferObject != null)
                {
                    var parameters =
                        context.Project.TryBind<SimulationSolutionOutput>(keyValuePair.Value.TransferObject);
                    // Example: a LengthUnit of "in" becomes "BIN_STANDARD", and an unrecognised
                    // unit becomes "WBUST_Undefined".
                    unitSystem = GetUnitSystemFromLengthUnit(parameters.LengthUnit);
                    processModelData = parameters.ProcessModelData;
                    processMesh200FromCdb = parameters.ProcessMesh200FromCdb;
                    processElementComponents = parameters.ProcessElementComponents;
                    elementComponentKey = parameters.ElementComponentKey;
                    processNodalComponents = parameters.ProcessNodalComponents;
                    nodalComponentKey = parameters.NodalComponentKey;
                    processFaceComponents = parameters.ProcessFaceComponents;
                    faceComponentKey = parameters.FaceComponentKey;
                }
            }

            MeshFileOption meshFileOption =
                new MeshFileOption()
                {
                    Id = upStreamContainer.Name,
                    FilePath = filePath,
                    ComponentId = upStreamContainer.Name,
                    TransformProperties = transferProperties.PropertiesDictionary,
                    GenerateSdtComponents = false,
                    CreateGeometryWithoutExteriorCells = false,
                    IdHandling = MeshImportIdHandling.ExistingIds,
                    // special option for Geomechanics - model and deformed mesh on top of each other
                    MeshBodyGrouping = MeshImportBodyGrouping.Region,
                    MeshPartGrouping = MeshImportPartGrouping.Blank,
                    MeshIdRenumbering = transferProperties.AddinMeshIdRenumbering,
                    UnitSystem = unitSystem,
                    ProcessModelData = processModelData,
                    ProcessMesh200FromCdb = processMesh200FromCdb,
                    ProcessThicknessData = true,
                    ProcessElementComponents = processElementComponents,
                    ElementComponentKey = elementComponentKey,
                    ProcessNodalComponents = processNodalComponents,
                    NodalComponentKey = nodalComponentKey,
                    ProcessFaceComponents = processFaceComponents,
                    FaceComponentKey = faceComponentKey,
                    Source = "Deformed Mesh"
                };
            return meshFileOption;
        }

        private MeshFileOption GetMeshFileOptionForMechanicalModelFile(IFullContext context, DataContainerReference upStreamContainer, string filePath)
        {
            // Same unit fallback and renumbering rule as the ACP builder. This one differs by
            // using Region body grouping, turning GenerateSdtComponents on, and leaving the
            // component flags at their defaults.
            var unitSystem = GetUnitSystem(context, upStreamContainer);
            if (string.IsNullOrEmpty(unitSystem))
                unitSystem = "MKS_STANDARD";
            var simImportOptions =
                    ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(context, CurrentContainer, upStreamContainer);
            var renumberMeshElements = simImportOptions == null || DataModelHelper.GetProperty<bool>(context, simImportOptions, "RenumberMeshElementsAutomatically");
            var meshRenumberingType = renumberMeshElements ? AddinMeshRenumberingType.Tet : AddinMeshRenumberingType.None;
            MeshFileOption meshFileOption =
                new MeshFileOption()
                {
                    Id = upStreamContainer.Name,
                    FilePath = filePath,
                    ComponentId = upStreamContainer.Name,
                    FileIdentifier = string.Empty,
                    GenerateSdtComponents = true,
                    CreateGeometryWithoutExteriorCells = false,
                    IdHandling = MeshImportIdHandling.ExistingIds,
                    MeshBodyGrouping = MeshImportBodyGrouping.Region,
                    MeshPartGrouping = MeshImportPartGrouping.Blank,
                    MeshIdRenumbering = meshRenumberingType,
                    UnitSystem = unitSystem,
                    ProcessModelData = false,
                    ProcessMesh200FromCdb = false,
                    ProcessThicknessData = false,
                    Source = "Model"
                };
            return meshFileOption;
        }

        private MeshFileOption GetMeshFileOptionForICEMCFDFile(IFullContext context, DataContainerReference upStreamContainer, string filePath)
        {
            // Unlike the other builders, this one requests new ids rather than existing ones. It
            // uses a fixed MKS_STANDARD unit system and turns element, nodal and face component
            // processing on.
            var simImportOptions =
                    ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(context, CurrentContainer, upStreamContainer);
            var renumberMeshElements = simImportOptions == null || DataModelHelper.GetProperty<bool>(context, simImportOptions, "RenumberMeshElementsAutomatically");

            var meshRenumberingType = renumberMeshElements ? AddinMeshRenumberingType.Tet : AddinMeshRenumberingType.None;
            var unitSystem = "MKS_STANDARD";

            MeshFileOption meshFileOption =
                new MeshFileOption()
                {
                    Id = upStreamContainer.Name,
                    FilePath = filePath,
                    ComponentId = upStreamContainer.Name,
                    FileIdentifier = string.Empty,
                    GenerateSdtComponents = true,
                    CreateGeometryWithoutExteriorCells = false,
                    IdHandling = MeshImportIdHandling.NewIds,
                    MeshBodyGrouping = MeshImportBodyGrouping.Region,
                    MeshPartGrouping = MeshImportPartGrouping.Blank,
                    MeshIdRenumbering = meshRenumberingType,
                    UnitSystem = unitSystem,
                    ProcessModelData = false,
                    ProcessMesh200FromCdb = false,
                    ProcessThicknessData = false,
                    ProcessElementComponents = true,
                    ProcessNodalComponents = true,
                    ProcessFaceComponents = true,
                    Source = "ICEM CFD"
                };

            return meshFileOption;
        }

            /// <summary>
            /// Decides whether one mesh file is converted, assigns its conversion id and appends it
            /// to the option list. The file is keyed by its persistence id when it has one, and
            /// otherwise by its path.
            /// </summary>
            private void AddMeshFileOption(IFullContext context, string transferType, DataContainerReference upStreamContainer,
            MeshFileOption meshFileOption, MeshFileOptions meshFileOptions)
        {
            var shouldConvert = true;

            var persistentIdOrFilePath = string.IsNullOrEmpty(meshFileOption.FilePersistanceId) ? 
                meshFileOption.FilePath : meshFileOption.FilePersistanceId;

            UnconsumedModelAssemblyChanges changesObject;
            // With a change record, conversion follows NeedToConvert for the current analysis
            // type. Without one, shouldConvert stays true.
            if (ModelSourceHelper.GetUnconsumedModelAssemblyChanges(context,
                    transferType,
                    upStreamContainer,
                    persistentIdOrFilePath,
                    _allUnConsumedChanges,
                    CurrentModelReference,
                    true,
                    out changesObject))
            {
                meshFileOption.UnconsumedChanges = BuildFileOptionUnconsumedChanges<PmdbAcmoFileOption>(changesObject);
                shouldConvert = meshFileOption.UnconsumedChanges.NeedToConvert(meshFileOption, _meshToGeometryOptionsProvider.AnalysisType);
            }

            // Conversion is also forced when the associativity map lacks the file or when either
            // output file is missing. For example, NeedToConvert returning false with a deleted
            // output mesh still gives true.
            shouldConvert = shouldConvert
                            || (ShouldConvertFile(context, persistentIdOrFilePath)
                                || !OutputsExist(meshFileOption));

            meshFileOption.Convert = shouldConvert;
            // GetConversionIdForFile reuses the stored id when nothing is converted and issues a
            // new GUID otherwise, writing the map back. A file without its own persistence id
            // adopts that id.
            meshFileOption.PersistanceId = GetConversionIdForFile(context, persistentIdOrFilePath, shouldConvert);
            if(string.IsNullOrEmpty(meshFileOption.FilePersistanceId))
            {
                meshFileOption.FilePersistanceId = meshFileOption.PersistanceId;
            }

            // The option is recorded on the change record so the internal reset can copy its
            // conversion settings back later.
            changesObject.LastConversionOptions = meshFileOption;
            meshFileOptions.MeshFileOptionList.Add(meshFileOption);
        }

        private PmdbAcmoFileOption BuildPmdbAcmoOption(MeshFileOption meshFileOption)
        {
            var numberOfCopies = 0;
            TryGetValue(meshFileOption.TransformProperties, "NumberOfCopies", ref numberOfCopies);
            var transformOriginal = false;
            TryGetValue(meshFileOption.TransformProperties, "TransformOriginal", ref transformOriginal);

            var meshFileOptionForPmdbAcmo = new PmdbAcmoFileOption(
                meshFileOption.Id,
                meshFileOption.PersistanceId,
                Path.ChangeExtension(meshFileOption.FilePath, "pmdb"),
                Path.ChangeExtension(meshFileOption.FilePath, "acmo"),
                meshFileOption.FileIdentifier,
                meshFileOption.Source,
                meshFileOption.TransformProperties,
                numberOfCopies,
                transformOriginal,
                meshFileOption.MeshIdRenumbering,
                meshFileOption.InputSourceType,
                meshFileOption.NodeOffset,
                meshFileOption.ElementOffset);
            return meshFileOptionForPmdbAcmo;
        }

        private Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly.UnconsumedModelAssemblyChanges BuildFileOptionUnconsumedChanges<T>(UnconsumedModelAssemblyChanges unconsumedChanges)
            where T: BaseModelAssemblyFile
        {
            // Translates a data-model change record into the remote-library change type used on
            // file options. A null record gives null.
            if (unconsumedChanges == null)
                return null;
            var unconsumedOptionChanges = new Dictionary<string, object>();
            // The transform becomes six value entries plus six matching unit entries, for example
            // "OriginX" and "OriginXUnit". ResetUnconsumedModelAssemblyChanges reads the same key
            // names back.
            unconsumedOptionChanges["OriginX"] = unconsumedChanges.RigidTransform.OriginX.Value;
            unconsumedOptionChanges["OriginY"] = unconsumedChanges.RigidTransform.OriginY.Value;
            unconsumedOptionChanges["OriginZ"] = unconsumedChanges.RigidTransform.OriginZ.Value;
            unconsumedOptionChanges["ThetaXY"] = unconsumedChanges.RigidTransform.ThetaXY.Value;
            unconsumedOptionChanges["ThetaYZ"] = unconsumedChanges.RigidTransform.ThetaYZ.Value;
            unconsumedOptionChanges["ThetaZX"] = unconsumedChanges.RigidTransform.ThetaZX.Value;
            unconsumedOptionChanges["OriginXUnit"] = unconsumedChanges.RigidTransform.OriginX.Unit;
            unconsumedOptionChanges["OriginYUnit"] = unconsumedChanges.RigidTransform.OriginY.Unit;
            unconsumedOptionChanges["OriginZUnit"] = unconsumedChanges.RigidTransform.OriginZ.Unit;
            unconsumedOptionChanges["ThetaXYUnit"] = unconsumedChanges.RigidTransform.ThetaXY.Unit;
            unconsumedOptionChanges["ThetaYZUnit"] = unconsumedChanges.RigidTransform.ThetaYZ.Unit;
            unconsumedOptionChanges["ThetaZXUnit"] = unconsumedChanges.RigidTransform.ThetaZX.Unit;

            unconsumedOptionChanges["NumberOfCopies"] = unconsumedChanges.NumberOfCopies;
            unconsumedOptionChanges["TransformOriginal"] = unconsumedChanges.RigidTransform.TransformOriginal;

            var unconsumedModelAssemblyChanges = new Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly.UnconsumedModelAssemblyChanges();
            unconsumedModelAssemblyChanges.GeometryModified = unconsumedChanges.GeometryModified;
            unconsumedModelAssemblyChanges.MeshModified = unconsumedChanges.MeshModified;
            unconsumedModelAssemblyChanges.DatabaseModified = unconsumedChanges.DatabaseModified;
            // PartsSuppressed is copied into a new dictionary, so the remote object and the record
            // do not share one instance.
            unconsumedModelAssemblyChanges.PartsSuppressed = unconsumedChanges.PartsSuppressed == null ? null :
                new Dictionary<uint, int>(unconsumedChanges.PartsSuppressed);
            // T only selects which option class carries the last assembly settings. Names and
            // paths are null; only the transform, copy count, renumbering and offsets are filled,
            // plus LastAssemblyVersion for mechdb.
            if (typeof(T) == typeof(PmdbAcmoFileOption))
            {
                unconsumedModelAssemblyChanges.LastAssemblyOptions = new PmdbAcmoFileOption(null, null, null, null, null, null,
                    unconsumedOptionChanges, unconsumedChanges.NumberOfCopies, unconsumedChanges.RigidTransform.TransformOriginal,
                    unconsumedChanges.MeshIdRenumbering, ModelAssemblyInputSourceType.Mechanical,
                    unconsumedChanges.NodeOffset, unconsumedChanges.ElementOffset);
            }
            else
            {
                unconsumedModelAssemblyChanges.LastAssemblyOptions = new MechdbFileOption(null, null, null, null,
                    unconsumedOptionChanges, unconsumedChanges.NumberOfCopies, 
                    unconsumedChanges.RigidTransform.TransformOriginal,
                    unconsumedChanges.MeshIdRenumbering, unconsumedChanges.LastAssemblyVersion);
            }
            // The last conversion settings are rebuilt from the record's flags, keys, units and
            // support files. They share the same flattened transform dictionary.
            unconsumedModelAssemblyChanges.LastConversionOptions = new MeshFileOption()
            {
                UnitSystem = unconsumedChanges.UnitSystem,
                ProcessModelData = unconsumedChanges.ProcessModelData,
                ProcessMesh200FromCdb = unconsumedChanges.ProcessMesh200FromCdb,
                ProcessThicknessData = unconsumedChanges.ProcessThicknessData,
                ProcessElementComponents = unconsumedChanges.ProcessElementComponents,
                ElementComponentKey = unconsumedChanges.ElementComponentKey,
                ProcessNodalComponents = unconsumedChanges.ProcessNodalComponents,
                NodalComponentKey = unconsumedChanges.NodalComponentKey,
                ProcessFaceComponents = unconsumedChanges.ProcessFaceComponents,
                FaceComponentKey = unconsumedChanges.FaceComponentKey,
                TransformProperties = unconsumedOptionChanges,
                SupportFiles = unconsumedChanges.SupportFiles
            };
            return unconsumedModelAssemblyChanges;
        }

        private static void ResetUnconsumedModelAssemblyChanges(UnconsumedModelAssemblyChanges unconsumedChanges,
            BaseModelAssemblyFile fileOption)
        {
            // Clears the geometry and mesh flags and copies the assembled option's copy count,
            // renumbering, offsets, transform and version into the record.
            unconsumedChanges.GeometryModified = false;
            unconsumedChanges.MeshModified = false;

            unconsumedChanges.NumberOfCopies = fileOption.NumberOfCopies;
            unconsumedChanges.MeshIdRenumbering = fileOption.MeshIdRenumbering;

            unconsumedChanges.NodeOffset = fileOption.NodeOffset;
            unconsumedChanges.ElementOffset = fileOption.ElementOffset;

            if (fileOption.TransformProperties != null)
            {
                // Each coordinate and angle is rebuilt as a Quantity from its value and unit
                // entries, reversing the flattening in BuildFileOptionUnconsumedChanges. Each
                // value must be a boxed double and each unit a string, or the casts throw.
                unconsumedChanges.RigidTransform.OriginX = new Quantity((double)fileOption.TransformProperties["OriginX"],
                                                                        (string)fileOption.TransformProperties["OriginXUnit"]);
                unconsumedChanges.RigidTransform.OriginY = new Quantity((double)fileOption.TransformProperties["OriginY"],
                                                                        (string)fileOption.TransformProperties["OriginYUnit"]);
                unconsumedChanges.RigidTransform.OriginZ = new Quantity((double)fileOption.TransformProperties["OriginZ"],
                                                                        (string)fileOption.TransformProperties["OriginZUnit"]);
                unconsumedChanges.RigidTransform.ThetaXY = new Quantity((double)fileOption.TransformProperties["ThetaXY"],
                                                                        (string)fileOption.TransformProperties["ThetaXYUnit"]);
                unconsumedChanges.RigidTransform.ThetaYZ = new Quantity((double)fileOption.TransformProperties["ThetaYZ"],
                                                                        (string)fileOption.TransformProperties["ThetaYZUnit"]);
                unconsumedChanges.RigidTransform.ThetaZX = new Quantity((double)fileOption.TransformProperties["ThetaZX"],
                                                                        (string)fileOption.TransformProperties["ThetaZXUnit"]);
            }
            else
            {
                unconsumedChanges.RigidTransform.Reset();
            }
            unconsumedChanges.RigidTransform.TransformOriginal = fileOption.TransformOriginal;
            unconsumedChanges.LastAssemblyVersion = fileOption.LastAssemblyVersion;
            // Clearing LastAssemblyOptions means a later reset skips this step until a new option
            // is recorded.
            unconsumedChanges.LastAssemblyOptions = null;
        }

        private static void ResetUnconsumedModelAssemblyChanges(UnconsumedModelAssemblyChanges unconsumedChanges,
            MeshFileOption fileOption)
        {
            // Mesh-side reset. NumberOfCopies and TransformOriginal are taken from the transform
            // dictionary when present and otherwise left as they were. Without any dictionary, the
            // copy count becomes 0 and the transform is reset.
            unconsumedChanges.GeometryModified = false;
            unconsumedChanges.MeshModified = false;

            unconsumedChanges.MeshIdRenumbering = fileOption.MeshIdRenumbering;

            unconsumedChanges.NodeOffset = fileOption.NodeOffset;
            unconsumedChanges.ElementOffset = fileOption.ElementOffset;

            if (fileOption.TransformProperties != null)
            {
                TryGetValue(fileOption.TransformProperties, "NumberOfCopies", ref unconsumedChanges.NumberOfCopies);
                TryGetValue(fileOption.TransformProperties, "TransformOriginal", ref unconsumedChanges.RigidTransform.TransformOriginal);

                unconsumedChanges.RigidTransform.OriginX = new Quantity((double)fileOption.TransformProperties["OriginX"],
                                                                        (string)fileOption.TransformProperties["OriginXUnit"]);
                unconsumedChanges.RigidTransform.OriginY = new Quantity((double)fileOption.TransformProperties["OriginY"],
                                                                        (string)fileOption.TransformProperties["OriginYUnit"]);
                unconsumedChanges.RigidTransform.OriginZ = new Quantity((double)fileOption.TransformProperties["OriginZ"],
                                                                        (string)fileOption.TransformProperties["OriginZUnit"]);
                unconsumedChanges.RigidTransform.ThetaXY = new Quantity((double)fileOption.TransformProperties["ThetaXY"],
                                                                        (string)fileOption.TransformProperties["ThetaXYUnit"]);
                unconsumedChanges.RigidTransform.ThetaYZ = new Quantity((double)fileOption.TransformProperties["ThetaYZ"],
                                                                        (string)fileOption.TransformProperties["ThetaYZUnit"]);
                unconsumedChanges.RigidTransform.ThetaZX = new Quantity((double)fileOption.TransformProperties["ThetaZX"],
                                                                        (string)fileOption.TransformProperties["ThetaZXUnit"]);
            }
            else
            {
                unconsumedChanges.NumberOfCopies = 0;
                unconsumedChanges.RigidTransform.Reset();
            }

            // Conversion flags, keys and units are copied unconditionally. SupportFiles is copied
            // into a new dictionary, or set to an empty one when null.
            unconsumedChanges.UnitSystem = fileOption.UnitSystem;
            unconsumedChanges.ProcessModelData = fileOption.ProcessModelData;
            unconsumedChanges.ProcessMesh200FromCdb = fileOption.ProcessMesh200FromCdb;
            unconsumedChanges.ProcessThicknessData = fileOption.ProcessThicknessData;
            unconsumedChanges.ProcessNodalComponents = fileOption.ProcessNodalComponents;
            unconsumedChanges.NodalComponentKey = fileOption.NodalComponentKey;
            unconsumedChanges.ProcessElementComponents = fileOption.ProcessElementComponents;
            unconsumedChanges.ElementComponentKey = fileOption.ElementComponentKey;
            unconsumedChanges.ProcessFaceComponents = fileOption.ProcessFaceComponents;
            unconsumedChanges.FaceComponentKey = fileOption.FaceComponentKey;
            unconsumedChanges.SupportFiles = fileOption.SupportFiles != null ? new Dictionary<string, string>(fileOption.SupportFiles) : new Dictionary<string, string>();

            unconsumedChanges.LastConversionOptions = null;
        }

        internal static void ResetUnconsumedModelAssemblyChanges(UnconsumedModelAssemblyChanges unconsumedChanges,
            bool bMeshAssembled)
        {
            // Applies the assembly reset first, then the conversion reset. When both options are
            // recorded, fields written by both end with the conversion values: renumbering,
            // offsets, the transform and, if its dictionary has it, the copy count.
            if (unconsumedChanges.LastAssemblyOptions != null)
            {
                ResetUnconsumedModelAssemblyChanges(unconsumedChanges, unconsumedChanges.LastAssemblyOptions);
            }
            if (unconsumedChanges.LastConversionOptions != null)
            {
                ResetUnconsumedModelAssemblyChanges(unconsumedChanges, unconsumedChanges.LastConversionOptions);
            }

            // ModifiedObjects and DatabaseModified are always cleared. Suppressed parts are
            // cleared only after a mesh assembly.
            unconsumedChanges.ModifiedObjects.Clear();
            if (bMeshAssembled && unconsumedChanges.PartsSuppressed != null)
                unconsumedChanges.PartsSuppressed.Clear();
            unconsumedChanges.DatabaseModified = false;
        }

        /// <summary>
        /// Constructs a new instance of <see cref="InputOptionsProvider"/>
        /// to support easy reading of options from the project schematic.
        /// </summary>
        /// <param name="context">
        /// An <see cref="IExecutionContext"/> instance.
        /// </param>
        /// <param name="sourceDataContainer">
        /// <see cref="DataContainerReference"/> for a given source.
        /// </param>
        private InputOptionsProvider ParseInputOptionsForSource(IQueryContext context,
            DataContainerReference sourceDataContainer)
        {
            // A new provider is built on each call and reads the source's options as seen from the
            // current container.
            return new InputOptionsProvider(context, sourceDataContainer, CurrentContainer);
        }

        /// <summary>
        /// Loads mesh infos from the xml file.
        /// </summary>
        /// <param name="upStreamContainer"></param>
        /// <param name="filePath"></param>
        /// <param name="allFileProperties"></param>
        private void LoadExternalModelInput(DataContainerReference upStreamContainer,
            string filePath,
            Dictionary<string, Dictionary<string, object>> allFileProperties)
        {
            // Reads each FileData element of the XML into a property dictionary keyed by its
            // Location attribute. Only the first FileDataProperty is read, and a FileData without
            // one is skipped. XmlResolver is null, so external resources the document references
            // are not fetched while loading.
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);

            // A document with no root element adds nothing.
            if (doc.DocumentElement == null)
                return;

            // GetElementsByTagName searches all descendants, so FileData elements at any depth
            // under the root are read.
            var fileDataList = doc.DocumentElement.GetElementsByTagName("FileData");

            var fileCount = 0;
            foreach (XmlNode fileData in fileDataList)
            {
                // The counter rises for every FileData node, including skipped ones, so default
                // identifiers follow document position. For example, the third FileData without an
                // identifier becomes "File3".
                fileCount++;
                XmlElement node = fileData as XmlElement;
                if (node != null)
                {
                    var location = node.GetAttribute("Location");
                    // This is the same descendant search, inside each FileData; only index 0 of
                    // the result is used.
                    var fileDataPropertyList = node.GetElementsByTagName("FileDataProperty");

                    if (fileDataPropertyList.Count == 0)
                        continue;

                    var fileDataProperty = fileDataPropertyList[0] as XmlElement;
                    if (fileDataProperty == null)
                        continue;

                    var tempDict = new Dictionary<string, object>();

                    // ComponentId is always the upstream container's name.
                    tempDict.Add("ComponentId", upStreamContainer.Name);

                    if (!GetValue<string>(fileDataProperty, "FileIdentifier", tempDict))
                        tempDict.Add("FileIdentifier", "File" + fileCount);

                    GetValue<string>(fileDataProperty, "UnitSystem", tempDict);
                    GetValue<string>(fileDataProperty, "LengthUnit", tempDict);

                    // Each GetValue adds the attribute only when it is present, converting it to
                    // the requested type. A value that cannot be converted throws.
                    GetValue<double>(fileDataProperty, "OriginX", tempDict);
                    GetValue<double>(fileDataProperty, "OriginY", tempDict);
                    GetValue<double>(fileDataProperty, "OriginZ", tempDict);
                    GetValue<string>(fileDataProperty, "OriginXUnit", tempDict);
                    GetValue<string>(fileDataProperty, "OriginYUnit", tempDict);
                    GetValue<string>(fileDataProperty, "OriginZUnit", tempDict);

                    GetValue<double>(fileDataProperty, "ThetaXY", tempDict);
                    GetValue<double>(fileDataProperty, "ThetaYZ", tempDict);
                    GetValue<double>(fileDataProperty, "ThetaZX", tempDict);
                    GetValue<string>(fileDataProperty, "ThetaXYUnit", tempDict);
                    GetValue<string>(fileDataProperty, "ThetaYZUnit", tempDict);
                    GetValue<string>(fileDataProperty, "ThetaZXUnit", tempDict);

                    GetValue<int>(fileDataProperty, "NumberOfCopies", tempDict);
                    GetValue<bool>(fileDataProperty, "TransformOriginal", tempDict);

                    // Parsed into the enum with Enum.Parse.
                    GetValue<AddinMeshRenumberingType>(fileDataProperty, "NodeAndElementRenumberingMethod", tempDict);

                    GetValue<int>(fileDataProperty, "NodeOffset", tempDict);
                    GetValue<int>(fileDataProperty, "ElementOffset", tempDict);

                    // Support the old transfer file.
                    if (!GetValue<bool>(fileDataProperty, "ProcessModelData", tempDict))
                        GetValue<bool>(fileDataProperty, "ProcessCoordinateSystems",
                                       tempDict, "ProcessModelData");

                    GetValue<bool>(fileDataProperty, "ProcessMesh200FromCdb",
                                   tempDict, "ProcessMesh200FromCdb");

                    GetValue<bool>(fileDataProperty, "ProcessElementComponents", tempDict);
                    GetValue<string>(fileDataProperty, "ElementComponentKey", tempDict);
                    GetValue<bool>(fileDataProperty, "ProcessNodalComponents", tempDict);
                    GetValue<string>(fileDataProperty, "NodalComponentKey", tempDict);
                    GetValue<bool>(fileDataProperty, "ProcessFaceComponents", tempDict);
                    GetValue<string>(fileDataProperty, "FaceComponentKey", tempDict);
                    GetValue<string>(fileDataProperty, "Id", tempDict);

                    
                    // SupportFile elements map RelativePath to Location. A repeated RelativePath
                    // makes ToDictionary throw.
                    var supportFileList = node.GetElementsByTagName("SupportFile");

                    var supportFiles = supportFileList.Cast<XmlElement>().ToDictionary(supportFile => supportFile.GetAttribute("RelativePath"),
                                                                                         supportFile => supportFile.GetAttribute("Location"));
                    tempDict.Add("SupportFiles", supportFiles);


                    // A second FileData with the same Location makes Add throw ArgumentException.
                    allFileProperties.Add(location, tempDict);
                }
            }
        }

        private void PrepareForFileTransfer(IFullContext context, string dataTransferFilesDirectory,
            List<string> handleExtensions)
        {
            if (!Directory.Exists(dataTransferFilesDirectory))
            {
                Directory.CreateDirectory(dataTransferFilesDirectory);
            }
            else
            {
                var allFilesInDirectory = Directory.GetFiles(dataTransferFilesDirectory);
                foreach (
                    var filePath in allFilesInDirectory)
                    foreach (var extension in handleExtensions)
                        if (filePath.ToLower().EndsWith(extension))
                            context.Project.FileManager.BackupFile(filePath);
            }
        }

        /// <summary>
        /// Checks whether the local outputs already exist for the current setup file
        /// </summary>
        /// <param name="meshFileOption">
        /// object that holds the transfer information for a converted file
        /// </param>
        private bool OutputsExist(MeshFileOption meshFileOption)
        {
            // Both the output pmdb and the output mesh must exist. A null path counts as absent.
            bool outputsExist = File.Exists(meshFileOption.OutputPmdbFilePath) && File.Exists(meshFileOption.OutputMeshFilePath);

            return outputsExist;
        }

        private bool ShouldConvertFile(IQueryContext context, string persistentIdOrFilePath)
        {
            // Answers whether a file must be reconverted. It always must after an external-model
            // property change on the cell; otherwise it must when the associativity map exists and
            // has no entry for the file. A null map gives false.
            DataReference cell = ProjectHierarchyHelpers.GetCellReference(context,
                                                                          CurrentContainer,
                                                                          null);
            var extModelGeomChanged = cell != null &&
                DataModelHelper.GetProperty<bool>(context, cell,
                                                  "IsModifiedDueToExternalModelPropertyChange");
            // The Component has been changed (by editing the MechanicalModel and/or exiting the Cell Editor) since the last refresh,
            // and therefore the WB Mesh/geometry is not up to date, and the file should be converted.
            if (extModelGeomChanged)
                return true;

            Guid tempGuid;
            // Guid does not exist, which means the filePath either provided relative filepath,
            // or this case is for the backwards compatibility having fullfilepath in the association map
            // convert this filepath from absolute path to relative path

            if (!Guid.TryParse(persistentIdOrFilePath, out tempGuid))
            {
                // Get the folder path
                // For this case convert absolute to relative path
                string projectName = ProjectHierarchyHelpers.GetSystemIDForContainer(context, CurrentContainer);
                // Non-GUID keys are paths. They are made relative to the add-in's "MECH"
                // directory, matching how GetConversionIdForFile and
                // MigrateConversionAssociativityMap store keys.
                var outputDir = ((IContext)context).Project.FileManager.GetActiveAddinDirectoryPath(projectName,
                    "MECH");
                persistentIdOrFilePath = DirectoryHelper.GetRelativePath(persistentIdOrFilePath, outputDir);
            }

            Dictionary<string, string> associationMap =
                DataModelHelper.GetProperty<Dictionary<string, string>>(context, CurrentModelReference, "ModelConversionAssociativityMap");

            // True means the map is present but lacks the key.
            bool filePersistanceIdExists = (associationMap != null && !associationMap.ContainsKey(persistentIdOrFilePath));
            // previously converted file is not found, this file should be converted.
            if (filePersistanceIdExists)
                return true;

            return false;
        }

        private string GetConversionIdForFile(IFullContext context,
            string persistentIdOrFilePath, bool shouldConvert)
        {
            // Returns the file's conversion id from the model's associativity map, creating the
            // map if it is absent. An existing entry is returned unchanged when nothing is
            // converted. When converting, or when there is no entry, a fresh GUID is stored and
            // the whole map is written back. Example: an entry "setup.cdb" with shouldConvert
            // false returns its stored id and writes nothing.
            var associationMap =
                DataModelHelper.GetProperty<Dictionary<string, string>>(context, CurrentModelReference, "ModelConversionAssociativityMap") ??
                new Dictionary<string, string>();

            Guid tempGuid;
            if (!Guid.TryParse(persistentIdOrFilePath, out tempGuid))
            {
                // Guid does not exist for persistentIdOrFilePath,
                // which means the filePath provides relative filepath,
                // or for the backwards compatibility having fullfilepath in the association map
                // convert this filepath from absolute path to relative path
                string projectName = ProjectHierarchyHelpers.GetSystemIDForContainer(context, CurrentContainer);
                var outputDir = context.Project.FileManager.GetActiveAddinDirectoryPath(projectName,
                    "MECH");
                persistentIdOrFilePath = DirectoryHelper.GetRelativePath(persistentIdOrFilePath, outputDir);
            }

            // This uses the same relative-key rule as ShouldConvertFile, so both methods look up
            // the same entry.
            if (associationMap.ContainsKey(persistentIdOrFilePath))
            {
                if (shouldConvert)
                {
                    associationMap.Remove(persistentIdOrFilePath);
                }
                else
                {
                    return associationMap[persistentIdOrFilePath];
                }
            }

            // A new GUID is stored even when one was just removed for this key, so each conversion
            // gets a fresh id.
            var uuid = Guid.NewGuid().ToString();
            associationMap.Add(persistentIdOrFilePath, uuid);

            // update the map to save Guids to disk 
            DataModelHelper.SetProperty(context,
                                        CurrentModelReference,
                                        "ModelConversionAssociativityMap",
                                        associationMap);
            return uuid;
        }

        private void MigrateConversionAssociativityMap(IFullContext context)
        {
            // Rewrites keys stored as rooted paths into paths relative to the "MECH" add-in
            // directory, keeping their ids. Rooted keys are collected first because a dictionary
            // cannot change while it is being enumerated.
            var associationMap = DataModelHelper.GetProperty<Dictionary<string, string>>(context,
                CurrentModelReference, "ModelConversionAssociativityMap");

            if (associationMap == null || associationMap.Count == 0)
                return;

            string outputPath = null;
            var tempMap = new Dictionary<string, string>();
            foreach (var keyVal in associationMap)
            {
                if (Path.IsPathRooted(keyVal.Key))
                {
                    if (string.IsNullOrEmpty(outputPath))
                    {
                        string projectName = ProjectHierarchyHelpers.GetSystemIDForContainer(context,
                            CurrentContainer);
                        outputPath = context.Project.FileManager.GetActiveAddinDirectoryPath(projectName,
                            "MECH");
                    }
                    // The directory is looked up only once, on the first rooted key.
                    tempMap.Add(keyVal.Key, DirectoryHelper.GetRelativePath(keyVal.Key, outputPath));
                }
            }
            foreach (var keyValue in tempMap)
            {
                // e.g. { C:\temp\setup.cdb --> setup.cdb } should not be migrated, otherwise it throws an exception
                if (keyValue.Key == keyValue.Value)
                    continue;
                // A relative entry already present for the same path is overwritten with the
                // rooted entry's id.
                associationMap[keyValue.Value] = associationMap[keyValue.Key];
                associationMap.Remove(keyValue.Key);
            }
            // The map is saved whenever a rooted key was found, even if every one was skipped as
            // unchanged.
            if (tempMap.Count > 0)
                DataModelHelper.SetProperty(context,
                    CurrentModelReference, "ModelConversionAssociativityMap",
                    associationMap);
        }

        private int GetAssemblyFileCount(IQueryContext context)
        {
            // Counts pmdb and mechdb files in the assembly map plus every non-.xml file in the
            // mesh-to-geometry map. Example: one .xml description plus one .cdb and no assembly
            // files gives 1.
            var allFilesCount =
                AssemblyFileReferenceMap.Values.SelectMany(
                         connectionTypes => connectionTypes.Values)
                    .SelectMany(fileList => fileList)
                    .Select(fileReference => DataModelHelper.GetProperty<string>(context, fileReference, "Location"))
                    .Count(file => Path.GetExtension(file) == ".pmdb" ||
                                    Path.GetExtension(file) == ".mechdb");
            // The mesh side counts every file except .xml descriptions, whatever its data type.
            allFilesCount +=
                Mesh2GeomFileReferenceMap.Values.SelectMany(
                        connectionTypes => connectionTypes.Values)
                    .SelectMany(fileList => fileList)
                    .Select(fileReference => DataModelHelper.GetProperty<string>(context, fileReference, "Location"))
                    .Count(file => Path.GetExtension(file) != ".xml");

            return allFilesCount;
        }

        /// <summary>
        /// Merges the source map into the target map.
        /// </summary>
        private void DeepCopy(Dictionary<uint, Dictionary<uint, List<uint>>> source, Dictionary<uint, Dictionary<uint, List<uint>>> target)
        {
            foreach(var keyValue in source)
            {
                uint idFrom = keyValue.Key;
                Dictionary<uint, List<uint>> targetFromIdDict;
                if(!target.TryGetValue(idFrom, out targetFromIdDict))
                {
                    targetFromIdDict = new Dictionary<uint, List<uint>>();
                    target.Add(idFrom, targetFromIdDict);
                }

                foreach(var keyValue2 in keyValue.Value)
                {
                    uint idTo = keyValue2.Key;
                    List<uint> targetToIdList;
                    if(!targetFromIdDict.TryGetValue(idTo, out targetToIdList))
                    {
                        targetToIdList = new List<uint>();
                        targetFromIdDict.Add(idTo, targetToIdList);
                    }

                    targetToIdList.AddRange(keyValue2.Value);
                }
            }
        }

        /// <summary>
        /// Merges the source map into the target map.
        /// </summary>
        private void DeepCopy(Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> source,
            Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> target)
        {
            foreach (var keyValue in source)
            {
                string type = keyValue.Key;
                Dictionary<DataContainerReference, List<DataReference>> targetTypeDict;
                if (!target.TryGetValue(type, out targetTypeDict))
                {
                    targetTypeDict = new Dictionary<DataContainerReference, List<DataReference>>();
                    target.Add(type, targetTypeDict);
                }

                foreach (var fileSourceKeyValue in keyValue.Value)
                {
                    var container = fileSourceKeyValue.Key;
                    List<DataReference> targetfileReferenceList;
                    if (!targetTypeDict.TryGetValue(container, out targetfileReferenceList))
                    {
                        targetfileReferenceList = new List<DataReference>();
                        targetTypeDict.Add(container, targetfileReferenceList);
                    }

                    targetfileReferenceList.AddRange(fileSourceKeyValue.Value);
                }
            }
        }

        #endregion private methods

        #region static functions

        /// <summary>
        /// Converts from unit system string as used elsewhere in Simulation addin to
        /// the WB unit type enum using in assembler interop.
        /// </summary>
        /// <param name="unitSystem"></param>
        /// <returns></returns>
        public static WBUnitSystemType ConvertToWBUnitSystemType(string unitSystem)
        {
            // Maps several spellings of each unit system to one enum value. For example,
            // "DS_SOLV_NMM", "NMM_CONSISTENT" and "WBUST_ConsistentNMM" all give
            // WBUST_ConsistentNMM, and "SI" gives WBUST_StandardMKS. Null, empty or unknown names
            // give WBUST_Undefined.
            switch (unitSystem)
            {
                case "SI":
                case "MKS_STANDARD":
                case "WBUST_StandardMKS":
                    return WBUnitSystemType.WBUST_StandardMKS;
                case "CGS_STANDARD":
                case "WBUST_StandardCGS":
                    return WBUnitSystemType.WBUST_StandardCGS;
                case "NMM_STANDARD":
                case "WBUST_StandardNMM":
                    return WBUnitSystemType.WBUST_StandardNMM;
                case "NMMTON_STANDARD":
                case "WBUST_StandardNMMton":
                    return WBUnitSystemType.WBUST_StandardNMMtons;
                case "NMMDAT_STANDARD":
                case "WBUST_StandardNMMdat":
                    return WBUnitSystemType.WBUST_StandardNMMdats;
                case "BFT_STANDARD":
                case "WBUST_StandardBFT":
                    return WBUnitSystemType.WBUST_StandardBFT;
                case "BIN_STANDARD":
                case "WBUST_StandardBIN":
                    return WBUnitSystemType.WBUST_StandardBIN;
                case "UMKS_STANDARD":
                case "WBUST_StandardUMKS":
                    return WBUnitSystemType.WBUST_StandardUMKS;
                case "DS_SOLV_MKS":
                case "MKS_CONSISTENT":
                case "WBUST_ConsistentMKS":
                    return WBUnitSystemType.WBUST_ConsistentMKS;
                case "DS_SOLV_CGS":
                case "CGS_CONSISTENT":
                case "WBUST_ConsistentCGS":
                    return WBUnitSystemType.WBUST_ConsistentCGS;
                case "DS_SOLV_NMM":
                case "NMM_CONSISTENT":
                case "WBUST_ConsistentNMM":
                    return WBUnitSystemType.WBUST_ConsistentNMM;
                case "DS_SOLV_BFT":
                case "BFT_CONSISTENT":
                case "WBUST_ConsistentBFT":
                    return WBUnitSystemType.WBUST_ConsistentBFT;
                case "DS_SOLV_BIN":
                case "BIN_CONSISTENT":
                case "WBUST_ConsistentBIN":
                    return WBUnitSystemType.WBUST_ConsistentBIN;
                case "DS_SOLV_UMKS":
                case "UMKS_CONSISTENT":
                case "WBUST_ConsistentUMKS":
                    return WBUnitSystemType.WBUST_ConsistentUMKS;

                default:
                    return WBUnitSystemType.WBUST_Undefined;

            }
        }

        private static string GetUnitSystemFromLengthUnit(string unit)
        {
            // Maps a length unit to a standard system name. "ft"/"foot" and "um"/"micron" are
            // synonyms. Anything else returns "WBUST_Undefined", which ConvertToWBUnitSystemType
            // turns into WBUST_Undefined.
            switch (unit)
            {
                case "m":
                    return "MKS_STANDARD";
                case "cm":
                    return "CGS_STANDARD";
                case "mm":
                    return "NMM_STANDARD";
                case "ft":
                case "foot":
                    return "BFT_STANDARD";
                case "in":
                    return "BIN_STANDARD";
                case "um":
                case "micron":
                    return "UMKS_STANDARD";
                default:
                    return "WBUST_Undefined";
            }
        }

        private string GetUnitSystem(IFullContext context, DataContainerReference upStreamContainer)
        {
            // Only model containers and "ACP.Addin:SetupContainer" containers report a unit
            // system. Every other type returns an empty string, which the mesh builders replace
            // with MKS_STANDARD and ConvertToWBUnitSystemType maps to WBUST_Undefined.
            switch (upStreamContainer.Type)
            {
                case "Melmedex.Simulation.Core.Addin:SimulationModel":
                    return this.GetUnitSystemFromMechanical(context, upStreamContainer);
                case "ACP.Addin:SetupContainer":
                    return GetUnitSystemFromACP(context, upStreamContainer);
                default:

                    break;
            }
            return string.Empty;
        }

        private string GetUnitSystemFromMechanical(IFullContext context, DataContainerReference upStreamContainer)
        {
            // Scans the current container's connection sets for a "SimulationModelGeneratedMesh"
            // link from the given upstream container. It returns the UnitSystem of the first
            // match's transferred data, or an empty string when no link is found.
            var connectionReferences = ProjectSchematicHelper.GetDataReferencesByType(context, CurrentContainer,
                                        "ContainerConnections");

            foreach (var connectionReference in connectionReferences)
            {
                var containerConnections = DataModelHelper.TryBind<ContainerConnections>(context, connectionReference);
                foreach (var connection in containerConnections.BuildConnectionSet())
                {
                    if (connection.dataType.Equals("SimulationModelGeneratedMesh") &&
                        connection.upstreamEntity.Container == upStreamContainer)
                    {
                        DataReference transferData = TransferDataHelper.RetrieveData(context, connection.upstreamEntity,
                                                                                     connection.connectionGuid);
                        return DataModelHelper.GetProperty<string>(context, transferData,
                                                                   "UnitSystem");
                    }
                }
            }
            return string.Empty;
        }

        private static string GetUnitSystemFromACP(IFullContext context, DataContainerReference upStreamContainer)
        {
            // Get the unit system from the ACP Setup container
            var transformAngleUnitsSystem = new Output<string>();
            // Asks the setup container for its unit system through an output argument that the
            // invoked method fills.
            var setupArgs = new ArgumentDictionary { { "Setup", upStreamContainer }, { "UnitsSystem", transformAngleUnitsSystem } };
            try
            {
                context.InvokeMethodAndWait(upStreamContainer, "GetUnitsSystem", setupArgs);
            }
            catch (CommandFailedException e)
            {
                // If the failure wraps a user-readable failure tied to a model container,
                // "UpdateCADUnitSystem" is invoked on that container and the query is retried once
                // with fresh arguments. Every other failure is rethrown unchanged, and a failure
                // of the retry propagates.
                var addCADReference = true;
                if (e.InnerException != null && (e.InnerException is CommandFailedException))
                {
                    var failureException = e.InnerException.InnerException as UserReadableFailureException;
                    if (failureException != null && failureException.DataContainerReference != null)
                    {
                        if (failureException.DataContainerReference.Type == "Melmedex.Simulation.Core.Addin:SimulationModel")
                        {
                            addCADReference = false;
                            var args = new ArgumentDictionary { { "Container", failureException.DataContainerReference } };
                            context.InvokeMethodAndWait(failureException.DataContainerReference,
                                                        "UpdateCADUnitSystem", args);

                            // A fresh Output is needed so the retry's result is read, not the
                            // failed attempt's.
                            transformAngleUnitsSystem = new Output<string>();
                            setupArgs = new ArgumentDictionary { { "Setup", upStreamContainer }, { "UnitsSystem", transformAngleUnitsSystem } };
                            context.InvokeMethodAndWait(upStreamContainer, "GetUnitsSystem", setupArgs);
                        }
                    }
                }
                if (addCADReference)
                    throw;
            }

            return transformAngleUnitsSystem.Get();
        }

        private static bool GetValue<T>(XmlElement xmlElementFileDataProperty, string property, Dictionary<string, object> propertiesDict, string targetProperty = null)
        {
            // Adds one XML attribute to the dictionary under targetProperty, or under its own name
            // when none is given. Enums are parsed by name and other types go through
            // Convert.ChangeType. Returns whether the attribute existed; Add throws if the key is
            // already present.
            if (xmlElementFileDataProperty.HasAttribute(property))
            {
                if (string.IsNullOrEmpty(targetProperty))
                    targetProperty = property;
                propertiesDict.Add(targetProperty,
                                   typeof(T).IsEnum ? Enum.Parse(typeof(T), xmlElementFileDataProperty.GetAttribute(property)) :
                                   System.Convert.ChangeType(xmlElementFileDataProperty.GetAttribute(property), typeof(T)));
                return true;
            }

            return false;
        }

        private static bool GetValueAndRemoveProperty<T>(XmlElement xmlElementFileDataProperty, string property, Dictionary<string, object> propertiesDict)
        {
            if (xmlElementFileDataProperty.HasAttribute(property))
            {
                propertiesDict.Add(property,
                    System.Convert.ChangeType(xmlElementFileDataProperty.GetAttribute(property), typeof (T)));
                xmlElementFileDataProperty.RemoveAttribute(property);
                return true;
            }

            return false;
        }

        private static bool TryGetValue<T>(Dictionary<string, object> propertiesDict, string property, ref T value)
        {
            object tempValue;
            // Leaves value untouched when the key is missing. Otherwise the stored object is cast
            // directly, so a boxed int read as a double throws InvalidCastException.
            if(propertiesDict.TryGetValue(property, out tempValue))
            {
                value = (T)tempValue;
                return true;
            }
            return false;
        }
        #endregion static functions
    }
}
