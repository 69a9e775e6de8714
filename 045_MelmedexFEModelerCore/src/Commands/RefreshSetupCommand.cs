/*
 * Refreshes an FE Modeler setup container by consuming the data of its upstream containers.
 * ExecuteCommand walks each upstream container returned by the schematic helper, grouped by
 * data-type key, and resolves the transferred entity through RetrieveData. Depending on the data
 * type and the file extension, it either updates the input mesh already tied to that connection
 * key (found by DoWeAddOrUpdate) or adds a new upstream connection. Composite section and
 * engineering data files are collected per container and then reconciled with the dictionaries
 * stored on the FE model by HandleCompositeSectionFiles, after which the input may be re-imported
 * and the container is signalled refreshed. m_UpstreamConnections must be assigned before
 * RetrieveData runs, and the static edit-context flag is shared by every instance of this command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melviren.FEModeler.RemoteItf;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.Utilities.Collections;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <userdoc>
    /// <summary>
    /// Refreshes the specified Container. This command is called when the User issues a Refresh GUI operation on an FE Model component.
    /// This causes the FE Model to consume every input mesh that has recently changed.
    /// </summary>
    /// </userdoc>
    /// <userdoc paramname="Container">The container to be refreshed.</userdoc>
    /// <userdoc paramname="EffectivelyImport">Always set this argument to True except when the model will be imported/edited later in the command/GUI operation chain.</userdoc>
    /// <userdoc paramname="Interactive">
    /// <![CDATA[An optional boolean (False by default) which indicates if the Editor must be launched in Interactive mode 
    /// (with a GUI so that the User can interact with it). If False, the Editor is run in Batch mode. 
    /// This boolean has no meaning if EffectivelyImport is False.]]>
    /// </userdoc>
    /// <userdoc paramname="LeaveEditorOpened">Set this argument to True if the Editor has to be left opened after the command execution.</userdoc>
    [Command("RefreshSetup", Namespace = "FEModeler", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "Refresh")]
    public class RefreshSetupCommand : FEMCommand
    {
        /// <summary>
        /// Target FEMSetup container; ValidateArguments rejects any container whose type string
        /// differs from the FEMSetup type name.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// When false, upstream links and files are still updated, but the final
        /// RefreshInputCommand step is skipped.
        /// </summary>
        [Parameter(IsOptional = true, Default = true)]
        public bool EffectivelyImport;
        /// <summary>
        /// Passed through to RefreshInputCommand; ExecuteCommand forces it to true whenever the
        /// edit-context flag is set.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool Interactive;
        /// <summary>
        /// Passed through to RefreshInputCommand; like Interactive, it is forced to true in edit
        /// context.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool LeaveEditorOpened;

        /// <summary>
        /// Assigned at the start of ExecuteCommand and read by RetrieveData, so RetrieveData can
        /// only be used after that assignment.
        /// </summary>
        private UpstreamConnectionsObject m_UpstreamConnections;
        /// <summary>
        /// Static, so its value is shared by all instances and stays set across executions until it
        /// is assigned again through EditContext.
        /// </summary>
        private static bool m_EditContext;


        /// <summary>
        /// While true, every execution overrides the caller's Interactive and LeaveEditorOpened
        /// values with true.
        /// </summary>
        public static bool EditContext
        {
            get { return m_EditContext; }
            set { m_EditContext = value; }
        }

        /// <summary>
        /// Order of work: busy check, edit-context override, processing of each upstream container,
        /// composite file reconciliation, optional re-import, then the refreshed signal under a
        /// write lock.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            CheckForEditorBusyness(context, Container);
            // This overrides whatever the caller passed, so in edit context a batch refresh cannot
            // be requested.
            if (m_EditContext)
            {
                Interactive = true;
                LeaveEditorOpened = true;
            }

            // Must come before the loop, because RetrieveData reads this field for every upstream
            // container.
            m_UpstreamConnections = Addin.GetUpstreamConnections(context, Container);
            // Keyed by data-type string (such as "MechanicalSetup" or "SolidSectionData"), each
            // key mapping to the upstream containers that provide that type.
            SourceContainerDictionary sourceContainers =
                ProjectSchematicHelper.GetModifiedUpstreamContainers(context, Container);
            // Filled by the CompositeEngineeringData and SimulationEngineeringData cases.
            // Dictionary.Add throws on a duplicate key, so a container listed under both keys
            // would stop the refresh.
            Dictionary<DataContainerReference, List<DataReference>> compositeEngineeringDataFilesPerContainer =
                new Dictionary<DataContainerReference, List<DataReference>>();
            // Filled only by the SolidSectionData case and reconciled against the FE model's
            // "CompositeDataFiles" after the loop.
            Dictionary<DataContainerReference, List<DataReference>> compositeDataFilesPerContainer =
                new Dictionary<DataContainerReference, List<DataReference>>();

            foreach (KeyValuePair<string, List<DataContainerReference>> pair in sourceContainers)
            {
                foreach (DataContainerReference upstreamContainer in pair.Value)
                {

                    DataReference refEntity;
                    string dataType;
                    Guid connectionKey;
                    // connectionKey identifies this particular link; it is what ties an existing
                    // input mesh to this upstream container.
                    RetrieveData(context, pair.Key, upstreamContainer, out refEntity, out dataType, out connectionKey);

                    // A null entity aborts the whole refresh, so containers later in the loop are
                    // not processed and the import and refreshed-signal steps never run.
                    if (refEntity == null)
                        throw new UserReadableFailureException(
                            Message.Format("Failed to refresh upstream data. You may need to update upstream cells."));

                    // Null means no input mesh carries this connection key yet, so each case below
                    // adds a connection instead of updating a file.
                    UpstreamInputMeshObject meshObject = DoWeAddOrUpdate(context, connectionKey);

                    // Most cases follow one pattern: read a file location from the entity, then
                    // update the existing mesh object in place or add a new connection with the
                    // matching ModelType.
                    switch (pair.Key)
                    {
                        case "MechanicalSetup":
                            // The setup's transfer file supplies the path that is stored as a
                            // SimulationSetup model.
                            DataReference setupFile = refEntity.GetProperty<DataReference>(context, "TransferFile");
                            string setupFilePath = setupFile.GetProperty<string>(context, "Location");
                            if (meshObject != null)
                            {
                                meshObject.UpdateFile(context, ModelType.SimulationSetup, setupFilePath, false);
                            }
                            else
                            {
                                AddUpstreamConnectionCommand.InvokeAndWait(context, Container, setupFilePath,
                                    ModelType.SimulationSetup, connectionKey);
                            }
                            break;
                        case "SimulationGeneratedMesh":
                            DataReference meshFile = refEntity.GetProperty<DataReference>(context, "TransferFile");
                            string fileLoc = meshFile.GetProperty<string>(context, "Location");
                            string extension = Path.GetExtension(fileLoc);
                            // The extension picks the model type: .acmo→ACMO, .cmdb/.meshdat→CMDB,
                            // .def/.res→CFX, .cas/.msh→Fluent, .uns→Icem. String switch comparison
                            // is case-sensitive, so "mesh.CAS" reaches the default branch.
                            switch (extension)
                            {
                                case ".acmo":
                                    if (meshObject != null)
                                    {
                                        meshObject.UpdateFile(context, ModelType.ACMO, fileLoc, false);
                                    }
                                    else
                                    {
                                        AddUpstreamConnectionCommand.InvokeAndWait(context, Container, fileLoc,
                                            ModelType.ACMO, connectionKey);
                                    }
                                    break;
                                case ".cmdb":
                                case ".meshdat":
                                    if (meshObject != null)
                                    {
                                        meshObject.UpdateFile(context, ModelType.CMDB, fileLoc, false);
                                    }
                                    else
                                    {
                                        AddUpstreamConnectionCommand.InvokeAndWait(context, Container, fileLoc,
                                            ModelType.CMDB, connectionKey);
                                    }
                                    break;
                                case ".def":
                                case ".res":
                                    if (meshObject != null)
                                    {
                                        meshObject.UpdateFile(context, ModelType.CFX, fileLoc, false);
                                    }
                                    else
                                    {
                                        AddUpstreamConnectionCommand.InvokeAndWait(context, Container, fileLoc,
                                            ModelType.CFX, connectionKey);
                                    }
                                    break;
                                case ".cas":
                                case ".msh":
                                    if (meshObject != null)
                                    {
                                        meshObject.UpdateFile(context, ModelType.Fluent, fileLoc, false);
                                    }
                                    else
                                    {
                                        AddUpstreamConnectionCommand.InvokeAndWait(context, Container, fileLoc,
                                            ModelType.Fluent, connectionKey);
                                    }
                                    break;
                                case ".uns":
                                    if (meshObject != null)
                                    {
                                        meshObject.UpdateFile(context, ModelType.Icem, fileLoc, false);
                                    }
                                    else
                                    {
                                        AddUpstreamConnectionCommand.InvokeAndWait(context, Container, fileLoc,
                                            ModelType.Icem, connectionKey);
                                    }
                                    break;
                                default:
                                    // Any other extension, including an empty one, stops the
                                    // refresh with a user-facing message that quotes the
                                    // extension.
                                    throw new AddinUserException(Message.Format(
                                        "You cannot link a FE Modeler system to this upstream system because its output file extension ({0}) is not readable by FE Modeler.",
                                        extension));
                            }

                            break;
                        case "MAPDLCdb":
                            DataReference meshfile_ = refEntity.GetProperty<DataReference>(context, "TransferFile");
                            // When no TransferFile exists, the internal model is marked
                            // CannotImport before throwing, so the import status records the
                            // failure.
                            if (meshfile_ == null)
                            {
                                var femInternalModel_ = Addin.GetFEMInternalModel(context, Container);
                                femInternalModel_.SetProperty(context, "UserFileImported",
                                    ImportationStatus.CannotImport);
                                throw new AddinUserException(Message.Format(
                                    "The upstream Mechanical APDL cell is not configured to produce a CDB file. FE Modeler can only read the CDB files (not the INP ones for instance). Please open Mechanical APDL, and in Preprocessor>Archive Model>Write, select \"DB All finite Element information\" in the appropriate combo box so that a valid CDB file will be generated for FE Modeler."));
                            }
                            string meshfile_Loc_ = meshfile_.GetProperty<string>(context, "Location");
                            if (meshObject != null)
                            {
                                meshObject.UpdateFile(context, ModelType.MechAPDLCDB, meshfile_Loc_, false);
                            }
                            else
                            {
                                AddUpstreamConnectionCommand.InvokeAndWait(context, Container, meshfile_Loc_,
                                    ModelType.MechAPDLCDB, connectionKey);
                            }

                            break;
                        case "FEMSetup":
                            string auxMeshFile = string.Empty;
                            // The entity is either a file reference whose Location is used
                            // directly, or an entity whose first AuxiliaryFiles entry gives the
                            // path.
                            if (refEntity.Type != "FileReference")
                            {
                                DataReferenceSet auxFiles =
                                    refEntity.GetProperty<DataReferenceSet>(context, "AuxiliaryFiles");
                                // If the set is null, auxMeshFile stays empty and that empty path
                                // is still passed on to the update or add call below.
                                if (auxFiles != null)
                                {
                                    auxMeshFile = auxFiles[0].GetProperty<string>(context,
                                        "Location"); //The FE Model can only store one auxiliary mesh file
                                }
                            }
                            else
                            {
                                auxMeshFile = refEntity.GetProperty<string>(context, "Location");
                            }
                            if (meshObject != null)
                            {
                                meshObject.UpdateFile(context, ModelType.FEModeler, auxMeshFile, false);
                            }
                            else
                            {
                                AddUpstreamConnectionCommand.InvokeAndWait(context, Container, auxMeshFile,
                                    ModelType.FEModeler, connectionKey);
                            }
                            break;
                        case "SolidSectionData":
                            DataReferenceSet files =
                                refEntity.GetProperty<DataReferenceSet>(context, "AuxiliaryFiles");
                            // An empty set marks the internal model CannotImport and throws, the
                            // same as the MAPDLCdb case without a CDB file.
                            if (files.Count <= 0)
                            {
                                var femInternalModelACP = Addin.GetFEMInternalModel(context, Container);
                                femInternalModelACP.SetProperty(context, "UserFileImported",
                                    ImportationStatus.CannotImport);
                                throw new AddinUserException(Message.Format(
                                    "The upstream ACP-Pre cell did not produce any valid solid models."));
                            }
                            // The unit system is read before the meshes are touched, and it may
                            // trigger a retry after a CAD unit update (see GetUnitSystemFromACP).
                            string unitSystem = GetUnitSystemFromACP(context, upstreamContainer);
                            // A copied snapshot of the mesh objects already tied to this
                            // connection key. Its indices stay fixed while meshes are removed or
                            // added below.
                            List<UpstreamInputMeshObject> meshObjectList =
                                new List<UpstreamInputMeshObject>(Addin.FindAllMeshObjects(context, Container,
                                    connectionKey));
                            List<string> linkedFiles = new List<string>();
                            // Only files whose extension is exactly ".cdb" are linked; other
                            // auxiliary files are ignored.
                            foreach (DataReference data in files)
                            {
                                string file = data.GetProperty<string>(context, "Location");
                                string ext = Path.GetExtension(file);
                                if (ext != null && ext.Equals(".cdb"))
                                    linkedFiles.Add(file);
                            }
                            // The meshes are matched with the files by position. With 3 meshes and
                            // 2 files, mesh[2] is removed and meshes 0 and 1 get files 0 and 1.
                            // With 1 mesh and 3 files, mesh 0 is updated and files 1 and 2 are
                            // added.
                            for (int i = linkedFiles.Count; i < meshObjectList.Count; i++)
                            {
                                RemoveInputMeshInvoker.InvokeAndWait(context, meshObjectList[i].GetDataReference(), true);
                            }
                            for (int i = 0; i < Math.Min(meshObjectList.Count, linkedFiles.Count); i++)
                            {
                                meshObjectList[i].UpdateFile(context, ModelType.MechAPDLCDB, linkedFiles[i], false);
                            }
                            for (int i = meshObjectList.Count; i < linkedFiles.Count; i++)
                            {
                                AddUpstreamConnectionCommand.InvokeAndWait(context, Container, linkedFiles[i],
                                    ModelType.MechAPDLCDB, connectionKey);
                            }
                            // A null or empty unit system leaves the unit settings of the mesh
                            // objects unchanged.
                            if (!String.IsNullOrEmpty(unitSystem))
                            {
                                // For example, "WBUST_StandardNMMton" becomes "NMM_STANDARD"; an
                                // unknown name becomes "WBUST_Undefined", and that value is still
                                // stored.
                                unitSystem = ConvertToStandardUnit(unitSystem);
                                // The meshes are queried again instead of reusing the snapshot, so
                                // connections added by the loop above also receive the unit
                                // system.
                                foreach (
                                    UpstreamInputMeshObject meshObject_ in
                                        Addin.FindAllMeshObjects(context, Container, connectionKey))
                                {
                                    // The unit system is stored as a one-element array, and the ID
                                    // handling is set to Managed on each mesh of this connection.
                                    meshObject_.GetDataReference().SetProperty(context, "UnitSystem",
                                        new[] { unitSystem });
                                    meshObject_.GetDataReference().SetProperty(context, "IDHandling", IDHandling.Managed);
                                }
                            }
                            
                            // Parse Composite Section Files
                            compositeDataFilesPerContainer.Add(upstreamContainer, new List<DataReference>());
                            // The container's list was created just before this line, so even an
                            // ACP cell with no composite section files is recorded and keeps its
                            // entry during reconciliation.
                            DataReferenceSet compositeFiles = refEntity.GetProperty<DataReferenceSet>(context, "CompositeSectionFiles");
                            foreach (var compositeFile in compositeFiles)
                            {
                                compositeDataFilesPerContainer[upstreamContainer].Add(compositeFile);
                            }
                            break;
                        case "CompositeEngineeringData":
                            // Composite engineering data contributes a single TransferFile, while
                            // simulation engineering data contributes every file in TransferFiles.
                            DataReference fileCC = refEntity.GetProperty<DataReference>(context, "TransferFile");
                            compositeEngineeringDataFilesPerContainer.Add(upstreamContainer,
                                new List<DataReference> {fileCC});
                            break;
                        case "SimulationEngineeringData":
                            DataReferenceSet filesCC = refEntity.GetProperty<DataReferenceSet>(context, "TransferFiles");
                            List<DataReference> children = new List<DataReference>();
                            children.AddRange(filesCC);
                            compositeEngineeringDataFilesPerContainer.Add(upstreamContainer, children);
                            break;
                        default:
                            // Unrecognised data types are only logged to the console and skipped;
                            // they do not fail the refresh.
                            System.Console.WriteLine("FEM: FEModeler does not care about the '" + pair.Key +
                                                     "' Data Type");
                            break;
                    }
                }
            }

            // These run after the loop so that every refreshed container's files have been
            // collected. Each call reconciles one FE model property against the upstream data
            // types that feed it.
            HandleCompositeSectionFiles(context, compositeEngineeringDataFilesPerContainer, "EngineeringDataFiles", new List<string>() { "CompositeEngineeringData", "SimulationEngineeringData" });
            HandleCompositeSectionFiles(context, compositeDataFilesPerContainer, "CompositeDataFiles", new List<string>() { "SolidSectionData" });

            // The status is read after the loop, so it reflects any CannotImport set during
            // processing only if that path did not throw.
            DataReference femInternalModel = Addin.GetFEMInternalModel(context, Container);
            var userFileImported =
                femInternalModel.GetProperty<ImportationStatus>(context, "UserFileImported");
            bool hasAtLeastOneUpstreamInputMesh = Addin.HasAtLeastOneUpstreamInputMesh(context, Container);
            // The input is re-imported when upstream meshes exist or the previous import is
            // missing or failed. With EffectivelyImport true, no upstream mesh and a successful
            // earlier import, this step is skipped.
            if (EffectivelyImport && (hasAtLeastOneUpstreamInputMesh || userFileImported == ImportationStatus.NotYetImported || userFileImported == ImportationStatus.ErrorOccured ))
            {
                // The status is reset to NotYetImported before RefreshInputCommand runs, so that
                // command starts from a not-imported state.
                femInternalModel.SetProperty(context, "UserFileImported", ImportationStatus.NotYetImported);
                RefreshInputCommand.InvokeAndWait(context, Container, Interactive, LeaveEditorOpened);
            }
            // Runs whether or not an import happened, and holds the container's write lock only
            // for the signal.
            using (context.ContainerWriteLock(Container)) { context.Project.SignalRefreshed(Container); }
        }

        /// <summary>
        /// Reconciles the container-to-files dictionary stored under the given FE model property
        /// with this refresh. It keeps entries of unchanged accepted upstream containers,
        /// disassociates and drops all other entries, then associates and stores the freshly
        /// collected files.
        /// </summary>
        private void HandleCompositeSectionFiles(IFullContext context, Dictionary<DataContainerReference, List<DataReference>> filesMap, string property, List<string> dataTypes)
        {
            //Add/remove links between SUB and accepted CC data for the composite section files management
            DataReference femModel = Addin.GetFEMModel(context, Container);
            // Starts with every upstream container whose data type is among the given ones,
            // whether or not it changed.
            List<DataContainerReference> acceptedContainers = new List<DataContainerReference>();
            var upstreamDatas = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
            foreach (KeyValuePair<string, List<DataContainerReference>> pair in upstreamDatas)
            {
                if (dataTypes.Contains(pair.Key))
                {
                    acceptedContainers.AddRange(pair.Value);
                }
            }
            // Containers refreshed in this run are removed from the accepted list, so their old
            // entries fall into the removal pass and are replaced by the new files.
            foreach (var mapKey in filesMap.Keys)
            {
                acceptedContainers.Remove(mapKey);
            }

            // This dictionary is changed in place and written back to the same property at the
            // end.
            Dictionary<DataContainerReference, List<DataReference>> upstreamFilesDictionary = femModel.GetProperty<Dictionary<DataContainerReference, List<DataReference>>>(context, property);
            List<DataContainerReference> toRemove = new List<DataContainerReference>();
            foreach (var pair in upstreamFilesDictionary)
            {
                DataContainerReference container = pair.Key;
                // A container that is not accepted is either no longer connected with one of these
                // data types or was just refreshed. In both cases its old files are disassociated.
                if (!acceptedContainers.Contains(container))
                {
                    List<DataReference> fileList = pair.Value;
                    foreach (DataReference file in fileList)
                    {
                        // Null or dead references are skipped but still dropped along with their
                        // container's entry.
                        if (file != null && file.IsAlive)
                        {
                            DisassociateFileWithContainerCommand.InvokeAndWait(context, file, Container);
                        }
                    }
                    toRemove.Add(container);
                }
            }
            // Removal is done after the loop because changing a Dictionary while enumerating it
            // throws.
            foreach (DataContainerReference remove in toRemove)
            {
                upstreamFilesDictionary.Remove(remove);
            }
            // No refreshed key is still present at this point, since all of them were removed
            // above, so Add does not collide.
            foreach (var pair in filesMap)
            {
                DataContainerReference container = pair.Key;
                upstreamFilesDictionary.Add(container, new List<DataReference>());
                foreach (DataReference file in pair.Value)
                {
                    // Each new file is associated with this container as it is recorded, in the
                    // same order as in filesMap.
                    AssociateFileWithContainerCommand.InvokeAndWait(context, file, Container);
                    upstreamFilesDictionary[container].Add(file);
                }

            }
            femModel.SetProperty(context, property, upstreamFilesDictionary);
        }

        /// <summary>
        /// Ordinal equality against the full FEMSetup type name; any other container type is
        /// rejected before execution.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Scans the FE model's InputMeshes in order and returns the first entry that binds as an
        /// upstream input mesh and has the given connection key, or null if there is none. Entries
        /// that do not bind are skipped.
        /// </summary>
        private UpstreamInputMeshObject DoWeAddOrUpdate(IFullContext context, Guid connectionKey)
        {
            DataReference femModel = Addin.GetFEMModel(context, Container);
            List<DataReference> existingInMeshes = DataModelHelper.GetProperty<List<DataReference>>(context, femModel, "InputMeshes");
            foreach (DataReference meshDataRef in existingInMeshes)
            {
                UpstreamInputMeshObject data = DataModelHelper.TryBind<UpstreamInputMeshObject>(context, meshDataRef);
                if (data != null)
                {
                    if (data.ConnectionKey == connectionKey)
                    {
                        return data;
                    }
                }
            }
            return null;
        }
       
        /// <summary>
        /// Looks up the upstream connection for the data type and container (which also gives the
        /// key and data type), then resolves the transferred entity for that key through
        /// TransferDataHelper.
        /// </summary>
        private void RetrieveData(IFullContext context, string type, DataContainerReference container, 
            out DataReference dataEntity, out string dataType, out Guid connectionKey)
        {
            DataReference upstreamData;
            m_UpstreamConnections.RetrieveConnection(type, container, out connectionKey, out upstreamData, out dataType);      
            dataEntity = TransferDataHelper.RetrieveData(context, upstreamData, connectionKey);
        }
        
        /// <summary>
        /// Asks the upstream setup for its unit system through an Output argument. If the call
        /// fails in the recognised way, it updates the CAD unit system of the SimulationModel
        /// container named in the exception and retries once. A failure in the retry propagates,
        /// because it is raised inside the catch block.
        /// </summary>
        private static string GetUnitSystemFromACP(IFullContext context, DataContainerReference upStreamContainer)
        {
            var unitSystemVariable = new Output<string>();
            ArgumentDictionary args = new ArgumentDictionary
                                          {
                                              {"Setup", upStreamContainer},
                                              {"UnitsSystem", unitSystemVariable}
                                          };

            try
            {
                upStreamContainer.InvokeMethodAndWait(context, "GetUnitsSystem", args);
            }
            catch (CommandFailedException e)
            {
                //Failure while retrieving the Unit System given by the Design Modeler
                //Try to update Design Modeler with the embedded units of the model
                bool noUnitWorkAround = true;
                // Only the exact nesting is recognised: an outer CommandFailedException wrapping a
                // CommandFailedException that wraps a UserReadableFailureException tied to a
                // "Melmedex.Simulation.Core.Addin:SimulationModel" container. Any other shape
                // rethrows the original exception.
                if (e.InnerException != null && e.InnerException is CommandFailedException)
                {
                    var exceptionVariable = e.InnerException.InnerException as UserReadableFailureException;
                    if (exceptionVariable != null
                        && exceptionVariable.DataContainerReference != null
                        && exceptionVariable.DataContainerReference.Type == "Melmedex.Simulation.Core.Addin:SimulationModel")
                    {
                        noUnitWorkAround = false;
                        // The update is invoked on the container carried by the exception, not on
                        // the upstream setup.
                        ArgumentDictionary unitSystemArgs = new ArgumentDictionary { {"Container", exceptionVariable.DataContainerReference}};
                        exceptionVariable.DataContainerReference.InvokeMethodAndWait(context, "UpdateCADUnitSystem", unitSystemArgs);
                        // A fresh Output and argument set are built for the retry, so the result
                        // is read from the second call.
                        unitSystemVariable = new Output<string>();
                        args = new ArgumentDictionary
                        {
                            {"Setup", upStreamContainer},
                            {"UnitsSystem", unitSystemVariable}
                        };
                        upStreamContainer.InvokeMethodAndWait(context, "GetUnitsSystem", args);
                    }
                }
                // The bare throw rethrows the original exception with its stack trace kept.
                if (noUnitWorkAround)
                    throw;
            }

            // Returns whatever value the invoked GetUnitsSystem method placed in the output.
            return unitSystemVariable.Get();
        }

        /// <summary>
        /// Maps each known unit-system name onto the standard name of its family. For example,
        /// "DS_SOLV_BIN" becomes "BIN_STANDARD", and the NMM tonne and dat variants both become
        /// "NMM_STANDARD". Matching is exact and case-sensitive, and any other name becomes
        /// "WBUST_Undefined".
        /// </summary>
        private static string ConvertToStandardUnit(string unitSystem)
        {
            string standardUnitSystem;
            switch (unitSystem)
            {
                case "MKS_STANDARD":
                case "DS_SOLV_MKS":
                case "WBUST_StandardMKS":
                case "WBUST_ConsistentMKS":
                    standardUnitSystem = "MKS_STANDARD";
                    break;
                case "CGS_STANDARD":
                case "DS_SOLV_CGS":
                case "WBUST_StandardCGS":
                case "WBUST_ConsistentCGS":
                    standardUnitSystem = "CGS_STANDARD";
                    break;
                case "NMM_STANDARD":
                case "NMMTON_STANDARD":
                case "NMMDAT_STANDARD":
                case "DS_SOLV_NMM":
                case "WBUST_StandardNMM":
                case "WBUST_ConsistentNMM":
                case "WBUST_StandardNMMton":
                case "WBUST_StandardNMMdat":
                    standardUnitSystem = "NMM_STANDARD";
                    break;
                case "BFT_STANDARD":
                case "DS_SOLV_BFT":
                case "WBUST_StandardBFT":
                case "WBUST_ConsistentBFT":
                    standardUnitSystem = "BFT_STANDARD";
                    break;
                case "BIN_STANDARD":
                case "DS_SOLV_BIN":
                case "WBUST_StandardBIN":
                case "WBUST_ConsistentBIN":
                    standardUnitSystem = "BIN_STANDARD";
                    break;
                case "DS_SOLV_UMKS":
                case "UMKS_STANDARD":
                case "WBUST_StandardUMKS":
                case "WBUST_ConsistentUMKS":
                    standardUnitSystem = "UMKS_STANDARD";
                    break;
                default:
                    standardUnitSystem = "WBUST_Undefined";
                    break;
            }
            return standardUnitSystem;
        }
    }
}
