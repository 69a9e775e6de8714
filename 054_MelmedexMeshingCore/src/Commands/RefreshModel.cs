/*
 * Refreshes a meshing simulation model container from the upstream cells that feed it, then
 * updates the container's state signals. Imported meshes take a short path: a re-import when the
 * requested repository file is the container's imported mesh, then signalling, then a return.
 * Otherwise ExecuteCommand collects the modified upstream containers and walks each container
 * connection. Geometry outputs are attached to the meshing application through AttachGeometry, and
 * FEM outputs also have their ACMO file copied in and attached as a mesh. Generated-mesh outputs
 * are validated and passed to HandleGeneratedMesh for assembly. After that, changed parameter
 * values are pushed, or the link between the model and the geometry is broken and rebuilt with the
 * new values. On success, and on most failures, a mechanical editor running in terminable batch
 * mode is saved and closed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Core.DataModel.ProjectSystem;
using Melviren.ModelConverter.RemoteLib;
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Meshing.Core.Commands.Refresh.MeshAssembly;
using Melviren.Meshing.RemoteItf;
using Melmedex.Addins.Infrastructure;
using System.IO;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using System.Collections.Concurrent;

namespace Melmedex.Meshing.Core.Commands
{
    [Command("RefreshModel", Exposure = ExposureLevel.Internal, Namespace = "Meshing")]
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "Refresh")]
    public partial class RefreshModel : CommandHelper
    {
        #region Command Parameters

        /// <summary>
        /// Target container of the refresh; ValidateArguments rejects it unless its container type
        /// is exactly "Melmedex.Meshing.Core.Addin:SimulationModel".
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Null by default. It is passed to RefreshHelper to decide whether every upstream
        /// container is being refreshed; when it is non-null, its design modeler geometry and FEM
        /// setup containers are also forced into the modified set.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh;

        /// <summary>
        /// Defaults to true and is forwarded to every simulation start call and to the parameter
        /// push, so it controls how the meshing application is launched during the refresh.
        /// </summary>
        [Parameter(IsOptional = true, Default = true)]
        public bool IsBatchMode;

        /// <summary>
        /// When true, the refresh skips RefreshGeometryUsingNewParameterValues after a parameter
        /// push, and NeedToHandleGeometryFileForPreferenceAndParameterValueChange never reports
        /// that the link must be broken.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool IsUpdateFromCADOnly;

        /// <summary>
        /// Read only on the imported-mesh path; only its first entry matters, and it must equal the
        /// container's imported mesh reference for a re-import to happen.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public ReadOnlyCollection<DataReference> RepositoryFilesToRefresh;

        /// <summary>
        /// Only IsPreRsmUpdate is read from it, to seed the batch-mode flag captured when
        /// ExecuteCommand starts.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public UpdateOptions UpdateOptions;
        /// <summary>
        /// Not a command parameter, so it keeps its default of false unless code sets it directly;
        /// Call never sets it. When true, assembly is marked as a preview and the assembled mesh
        /// file is not attached.
        /// </summary>
        public bool Preview;
        #endregion


        /// <summary>
        /// Runs the whole refresh in a fixed order: collect upstream changes, process every
        /// connection, assemble generated meshes, record assembly versions, handle parameter
        /// changes, then signal state. The batch-mode cleanup runs at the end only if no exception
        /// escaped.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // Captured once on entry and handed to IsMechanicalEditorInTerminableBatchMode at both
            // exits, so the save-and-close decision uses the value the caller supplied. It stays
            // false when UpdateOptions is null.
            bool isMechanicalEditorInTerminableBatchModeUponEntrance = false;
            if (UpdateOptions != null)
            {
                isMechanicalEditorInTerminableBatchModeUponEntrance = UpdateOptions.IsPreRsmUpdate;
            }

            // Trigger for Meshing EXT Refresh
            if (Addin.IsItAnImportedMesh(Container, context))
            {
                // Filled by the out parameter of GetImportedMesh, which runs only when the
                // repository list is non-empty because of short-circuit evaluation. It is then
                // passed to ImportRepositoryMesh.
                MeshFileType srcType = MeshFileType.Unknown;
                if (RepositoryFilesToRefresh != null && RepositoryFilesToRefresh.Count > 0 && RepositoryFilesToRefresh.First().Equals(Addin.GetImportedMesh(Container, context, out srcType)))
                {
                    // The repository file's "ExternalSource" property is taken as the import
                    // input; the as-cast yields null if the property holds anything other than a
                    // DataReference.
                    DataReference importInputRef = GetEntityPropertyQuery.InvokeAndWait(RepositoryFilesToRefresh.First(), "ExternalSource") as DataReference;
                    ImportRepositoryMesh.InvokeAndWait(context, Container, importInputRef, srcType);
                    // Files-refreshed is signalled only after an actual re-import.
                    StateSignaling.SignalFilesRefreshed(context, Container);
                }
                // Refreshed and outputs-generated are signalled for every imported-mesh container,
                // re-imported or not, and the early return skips the busy check and the batch-mode
                // cleanup.
                StateSignaling.SignalRefreshed(context, Container);
                StateSignaling.SignalOutputsGenerated(context, Container);
                return;
            }

            // Runs before the try block, so a busy exception reaches the caller unwrapped, and the
            // editor is not saved or closed.
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

            try
            {
                // Modified upstream containers are grouped by transfer data type. They are copied
                // into a plain dictionary so that forced containers can be added, then wrapped
                // back into a SourceContainerDictionary for the checks below.
                SourceContainerDictionary modifiedUpstreamContainers = ProjectSchematicHelper.GetModifiedUpstreamContainers(context, Container);
                Dictionary<string, List<DataContainerReference>> dictionary = new Dictionary<string, List<DataContainerReference>>(modifiedUpstreamContainers);
                if (UpstreamContainersToRefresh != null)
                {
                    AddForceRefreshContainers(context, dictionary);
                }
                modifiedUpstreamContainers = new SourceContainerDictionary(dictionary);

                List<DataReference> upstreamGeneratedMeshes = new List<DataReference>();

                // Upstream states are checked against the combined set before any connection is
                // processed, so an invalid upstream state stops the refresh before anything is
                // attached.
                RefreshHelper.VerifyUpstreamContainerStatesValidForRefresh(context, modifiedUpstreamContainers, UpstreamContainersToRefresh);

                // Assigned once for each geometry connection that has an existing file, so with
                // several geometry connections the last one decides. When true, parameter values
                // are applied later through HandlePreferenceAndParameterValueChange instead of the
                // normal push.
                bool breakAssociativityBetweenMechAndDM = false;
                // Holds the path from the most recent geometry connection and is later handed to
                // HandlePreferenceAndParameterValueChange.
                string geometryFilePath = null;
                // Maps each upstream generated-mesh container to its output version number; it is
                // used after assembly to set LastAssemblyVersion on the matching mesh import
                // options.
                Dictionary<DataContainerReference, int> generatedMeshVersions = new Dictionary<DataContainerReference, int>();
                IEnumerable<DataReference> containerConnectionRefs = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ContainerConnections");
                if (containerConnectionRefs != null)
                {
                    // Every container-connections object of this container is expanded into its
                    // individual connections.
                    foreach (DataReference dcr in containerConnectionRefs)
                    {
                        ContainerConnections containerConnectionObject = DataModelHelper.TryBind<ContainerConnections>(context, dcr);
                        foreach (Connection c in containerConnectionObject.BuildConnectionSet())
                        {
                            // A connection is processed only when its upstream container is in the
                            // modified set and the caller's refresh list allows it; all other
                            // connections are left untouched.
                            if (!(RefreshHelper.ContainerInModifiedList(c, modifiedUpstreamContainers) && RefreshHelper.ContainerRefreshRequested(c, UpstreamContainersToRefresh)))
                                continue;
                            // The upstream output is looked up by upstream entity and connection
                            // GUID; a null result leads to the branch that only checks whether
                            // geometry is already attached.
                            DataReference upstreamOutputObject = TransferDataHelper.RetrieveData(context, c.upstreamEntity, c.connectionGuid);
                            if (upstreamOutputObject != null)
                            {
                                // Two geometry output kinds are handled. A GeometryDataObject
                                // supplies both the file path and the plug-in name. An
                                // FEMGeometryDataObject supplies the location of its faceted
                                // geometry and leaves the plug-in name empty.
                                if (c.dataType.Equals("Geometry"))
                                {
                                    string plugInName = string.Empty;
                                    if (upstreamOutputObject.BaseName.Equals("GeometryDataObject"))
                                    {
                                        geometryFilePath = GetProperty<string>(context, upstreamOutputObject, "GeometryFilePath");
                                        plugInName = GetProperty<string>(context, upstreamOutputObject, "PlugInName");
                                    }
                                    else if (upstreamOutputObject.BaseName.Equals("FEMGeometryDataObject"))
                                    {
                                        DataReference facetedGeometryRef = GetProperty<DataReference>(context, upstreamOutputObject, "FacetedGeometry");
                                        geometryFilePath = GetProperty<string>(context, facetedGeometryRef, "Location");
                                    }

                                    if (!string.IsNullOrEmpty(geometryFilePath))
                                    {
                                        // Existence is asked of the Geometry command through
                                        // GeometryFileExists, not checked with File.Exists.
                                        if (GeometryFileExists(context, geometryFilePath))
                                        {
                                            // When the link to the geometry must be broken because
                                            // a CAD parameter changed, the normal attach is
                                            // skipped; the break is handled after the loop.
                                            breakAssociativityBetweenMechAndDM = NeedToHandleGeometryFileForPreferenceAndParameterValueChange(context, geometryFilePath);
                                            if (!breakAssociativityBetweenMechAndDM)
                                            {
                                                // Passes no assembly file options, which means a
                                                // plain geometry attach rather than an assembled
                                                // one.
                                                HandleGeometryFile(plugInName, geometryFilePath, context, null);
                                            }
                                        }
                                        else
                                        {
                                            String msg;
                                            if (string.IsNullOrEmpty(geometryFilePath))
                                            {
                                                msg = Message.Format("Cannot refresh Model cell.  Geometry file name is empty.");
                                            }
                                            else
                                            {
                                                msg = Message.Format("Cannot refresh Model cell.  Geometry file does not exist: {0}. Does an upstream cell need to be updated?", geometryFilePath);
                                            }

                                            // If a prototype is already attached (PrototypeId is
                                            // not -1), a missing geometry file only produces a
                                            // warning and processing continues. Otherwise the
                                            // refresh fails with the message.
                                            if (GeometryCurrentlyAttached(context))
                                            {
                                                ErrorHelper.PublishWarningMessage(msg);
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    // A best-effort attempt to close the simulation
                                                    // editor when no prototype exists. Any error here is
                                                    // swallowed so that the user-facing message thrown
                                                    // next is the one reported.
                                                    DataSourceHelper helper = new DataSourceHelper(context);
                                                    DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
                                                    if (modelRef != null)
                                                    {
                                                        int prototypeId = GetProperty<int>(context, modelRef, "PrototypeId");
                                                        if (prototypeId == -1)
                                                        {
                                                            DataReference connectionRef = helper.GetEntity(Container, "SimulationConnection");
                                                            Addin.GetSimulationConnectionObject(context, connectionRef);

                                                            ExternalProcessHandlers.CloseSimulationEditor(context, modelRef.Container);
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    //yes do nothing
                                                }

                                                throw new AddinUserException(msg);
                                            }
                                        }

                                        // Runs for FEM geometry even after the missing-file
                                        // warning path, so the ACMO file can still be attached
                                        // when geometry was already present.
                                        if (upstreamOutputObject.BaseName.Equals("FEMGeometryDataObject"))
                                        {
                                            DataReference acmoFileRef = GetProperty<DataReference>(context, upstreamOutputObject, "ACMOFile");
                                            string femFileLocation = GetProperty<string>(context, acmoFileRef, "Location");
                                            // Unlike the geometry file, the ACMO file is checked
                                            // directly on disk. A missing file raises
                                            // InvalidOperationException, which the outer handler
                                            // turns into an AddinUserException.
                                            if (File.Exists(femFileLocation))
                                            {
                                                HandleFemFile(context, femFileLocation);
                                            }
                                            else
                                            {
                                                throw new InvalidOperationException(Message.Format("Cannot refresh Model cell.  File does not exist: {0}", femFileLocation));
                                            }
                                        }
                                    }
                                }
                                else if (c.dataType.Equals("MeshingGeneratedMeshOutputProvider"))
                                {
                                    // The version is recorded before the files are validated.
                                    // Version 2 outputs need a single Mechdb file, and any other
                                    // version needs both an ACMO and a PMDB file.
                                    int generatedMeshVersion = GetProperty<int>(context, upstreamOutputObject, "VersionNumber");
                                    generatedMeshVersions.Add(upstreamOutputObject.Container, generatedMeshVersion);
                                    if (generatedMeshVersion == 2)
                                    {
                                        DataReference mechDataFileRef = GetProperty<DataReference>(context, upstreamOutputObject, "Mechdb");
                                        if (mechDataFileRef == null)
                                        {
                                            // Missing data-transfer references raise
                                            // RefreshFailedException naming both this container
                                            // and the upstream container the user should update.
                                            throw new RefreshFailedException(Message.Format("Cannot refresh '{0}'. Mesh Generated Data Transfer Files are not available: Please try update on '{1}'.",
                                                                                            FormatUtilities.FormatComponentDisplayName(Container),
                                                                                            FormatUtilities.FormatComponentDisplayName(upstreamOutputObject.Container)));
                                        }
                                        string dbFileLocation = GetProperty<string>(context, mechDataFileRef, "Location");
                                        if (!File.Exists(dbFileLocation))
                                        {
                                            // A reference that exists but points to a missing file
                                            // is reported as InvalidOperationException, which
                                            // becomes an AddinUserException at the outer catch.
                                            throw new InvalidOperationException(Message.Format("Cannot refresh '{0}'. MeshData file(s) does not exist", FormatUtilities.FormatComponentDisplayName(Container)));
                                        }
                                        // Only outputs whose files were all found are queued for
                                        // assembly.
                                        upstreamGeneratedMeshes.Add(upstreamOutputObject);
                                    }
                                    else
                                    {
                                        DataReference acmoFileRef = GetProperty<DataReference>(context, upstreamOutputObject, "ACMOFile");
                                        DataReference pmdbFileRef = GetProperty<DataReference>(context, upstreamOutputObject, "PMDBFile");
                                        if ((acmoFileRef == null) || (pmdbFileRef == null))
                                        {
                                            throw new RefreshFailedException(Message.Format("Cannot refresh '{0}'. Mesh Generated Data Transfer Files are not available: Please try update on '{1}'.",
                                                                                            FormatUtilities.FormatComponentDisplayName(Container),
                                                                                            FormatUtilities.FormatComponentDisplayName(upstreamOutputObject.Container)));
                                        }
                                        string acmoFileLocation = GetProperty<string>(context, acmoFileRef, "Location");
                                        string pmdbFileLocation = GetProperty<string>(context, pmdbFileRef, "Location");
                                        if (!File.Exists(acmoFileLocation) || !File.Exists(pmdbFileLocation))
                                        {
                                            throw new InvalidOperationException(Message.Format("Cannot refresh '{0}'. MeshData file(s) does not exist", FormatUtilities.FormatComponentDisplayName(Container)));
                                        }
                                        upstreamGeneratedMeshes.Add(upstreamOutputObject);
                                    }
                                }
                            }
                            else
                            {
                                // When an upstream output cannot be retrieved, a geometry
                                // connection fails the refresh only if nothing is attached yet; a
                                // mesh connection with no output is skipped.
                                if (c.dataType.Equals("Geometry"))
                                {
                                    if (!GeometryCurrentlyAttached(context))
                                    {
                                        throw new RefreshFailedException();
                                    }
                                }
                            }
                        }
                    }
                }

                // Called even when no generated meshes were collected; the assembler's Success
                // flag decides whether any attach or assembly follows.
                HandleGeneratedMesh(context, upstreamGeneratedMeshes, Preview);

                // Maps each recorded version to a 0/1 flag: version 1 or lower stores 0, anything
                // higher stores 1 (for example 2 → 1, 1 → 0). Sources without mesh import options
                // are skipped.
                foreach (KeyValuePair<DataContainerReference, int> kvp in generatedMeshVersions)
                {
                    DataReference meshImport = ProjectHierarchyHelpers.GetMeshImportOptionsBySource(context, Container, kvp.Key);
                    if (meshImport != null)
                    {
                        DataModelHelper.SetProperty<int>(context, meshImport, "LastAssemblyVersion", kvp.Value <= 1 ? 0 : 1);
                    }
                }
                if (!breakAssociativityBetweenMechAndDM)
                {
                    // Parameter values are pushed only when every upstream container is being
                    // refreshed, not on a partial refresh.
                    if (RefreshHelper.RefreshAllUpstreamContainers(UpstreamContainersToRefresh))
                    {
                        DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                        DataReference mechModelRef = dataSourceHelper.GetEntity(Container, "MechanicalModel");
                        // The scope marks any model change made during the parameter push as a
                        // design-point-zero-only data change.
                        using (new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(mechModelRef))
                        {
                            // The push runs first. Its result, or any parameter still flagged as
                            // modified, triggers a geometry update. The modified flags are cleared
                            // only when that update runs, so with IsUpdateFromCADOnly they stay
                            // set.
                            bool parametersModifiedInContainer = ParameterHelper.PushChangedParameterValuesToMechanical(context, Container, IsBatchMode);
                            if (parametersModifiedInContainer || ParameterHelper.AnyParameterValueModifiedInContainer(context, Container))
                            {
                                if (!IsUpdateFromCADOnly)
                                {
                                    RefreshGeometryUsingNewParameterValues(context, Container);
                                    ParameterHelper.SetNoParameterValuesModifiedInContainer(context, Container);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached only when a geometry connection reported that the link must be
                    // broken; the parameter push happens inside this call instead.
                    HandlePreferenceAndParameterValueChange(context, geometryFilePath);
                }

                // A full refresh signals the container as refreshed as a whole; a partial one
                // passes the list so that only those upstream containers are marked refreshed.
                if (RefreshHelper.RefreshAllUpstreamContainers(UpstreamContainersToRefresh))
                {
                    StateSignaling.SignalRefreshed(context, Container);
                }
                else
                {
                    StateSignaling.SignalRefreshed(context, Container, UpstreamContainersToRefresh);
                }
            }
            catch (InvalidOperationException invalidOperationException)
            {
                // An InvalidOperationException is rethrown as an AddinUserException carrying only
                // its message, and this path does not save or close a batch-mode editor.
                throw new AddinUserException(invalidOperationException.Message);
            }
            catch (Exception e)
            {
                // A licence failure closes the simulation editor without saving and rethrows
                // before the batch-mode check.
                if (e.Message.Contains(Addin.GetDoesntHaveValidLicenseErrorMessageSimple()))
                {
                    ExternalProcessHandlers.CloseSimulationEditor(context, Container);
                    throw;
                }

                // For other failures, an editor in terminable batch mode is saved and closed
                // before the original exception is rethrown.
                if (Addin.IsMechanicalEditorInTerminableBatchMode(context, Container, isMechanicalEditorInTerminableBatchModeUponEntrance))
                {
                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, Container);
                }

                throw;
            }

            // The same save-and-close as the failure path, run after a successful refresh.
            if (Addin.IsMechanicalEditorInTerminableBatchMode(context, Container, isMechanicalEditorInTerminableBatchModeUponEntrance))
            {
                ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, Container);
            }
        }

        /// <summary>
        /// Uses PrototypeId -1 as the sentinel for "nothing attached". A container with no
        /// MechanicalModel entity also counts as not attached.
        /// </summary>
        private bool GeometryCurrentlyAttached(IFullContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
            if (modelRef != null)
            {
                int prototypeId = GetProperty<int>(context, modelRef, "PrototypeId");
                if (prototypeId == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The check uses case-sensitive string equality and throws InvalidOperationException. Call
        /// does not itself run this check.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            string type = context.Project.GetContainerType(Container);
            if (!type.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        #region Handle assembly

        /// <summary>
        /// Data objects are created before assembly so that the model and connection entities used
        /// below exist. If assembly reports failure, the method returns with the preview flags,
        /// geometry and databases left unchanged.
        /// </summary>
        private void HandleGeneratedMesh(IFullContext context, List<DataReference> upstreamGeneratedMeshes, bool preview)
        {
            CreateModelContainer.CreateDataObjects(context, Container);
            // The preview flag passed here reaches the assembly options; the later branches read
            // the Preview field, which holds the same value when called from ExecuteCommand.
            AssemblyOptionsProvider provider = new AssemblyOptionsProvider(context, Container, preview);
            
            AddinMeshAssembler generatedMeshAssembler = new AddinMeshAssembler(Container, upstreamGeneratedMeshes, provider);
            AssemblyOutput generatedMeshOutputs = generatedMeshAssembler.Assemble(context);
            if (!generatedMeshOutputs.Success)
                return;
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
            DataReference generalMeshAssemblyPropertiesRef = ListOperations.TryFirst<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "GeneralMeshAssemblyProperties"));

            // A real assembly clears IsModifiedDueToModelAssemblyPropertyChange and
            // LastAssemblyWasPreview, while a preview sets both to true. Nothing is written when
            // the model entity is missing.
            if (modelRef != null && !Preview)
            {
                DataModelHelper.SetProperty<bool>(context, modelRef, "IsModifiedDueToModelAssemblyPropertyChange", false);
                if (generalMeshAssemblyPropertiesRef != null)
                {
                    DataModelHelper.SetProperty<bool>(context, generalMeshAssemblyPropertiesRef, "LastAssemblyWasPreview", false);
                }
            }
            else if (modelRef != null)
            {
                DataModelHelper.SetProperty<bool>(context, modelRef, "IsModifiedDueToModelAssemblyPropertyChange", true);
                if (generalMeshAssemblyPropertiesRef != null)
                {
                    DataModelHelper.SetProperty<bool>(context, generalMeshAssemblyPropertiesRef, "LastAssemblyWasPreview", true);
                }
            }
            //check if geometry has been modified. If it has breakassoc between Mech and DM
            bool instructLockWhenGeometryIsAttached;

            // The assembled PMDB is attached as geometry with an empty plug-in name, passing the
            // model assembly file options so that the meshing application attaches it as an
            // assembly.
            AttachGeometry(context, helper,
                            generatedMeshOutputs.AssemblyOptions.OutputPmdbFilePath,
                            string.Empty,
                            modelRef, generatedMeshAssembler.ConnectionRef,
                            generatedMeshAssembler.ConnectionObject, generatedMeshOutputs.ModelAssemblyFileOptions,
                            out instructLockWhenGeometryIsAttached);

            // The assembled mesh file is attached only for a real assembly, so a preview updates
            // geometry alone.
            if (!Preview)
            {
                AttachMeshFile(context, helper, modelRef, generatedMeshAssembler.ConnectionRef,
                               generatedMeshAssembler.ConnectionObject,
                               generatedMeshOutputs.AssemblyOptions.OutputMeshFilePath, "");
            }

            // Database assembly runs after every successful assembly, preview or not.
            HandleDatabaseAssembly(context, generatedMeshOutputs.ModelAssemblyFileOptions,
                                     generatedMeshOutputs.AssemblyOptions);
        }

        /// <summary>
        /// This method is used for handling changes to Geometry.
        /// 
        /// </summary>
        /// <param name="geometryFilePath"></param>
        /// <param name="context"></param>
        private void HandleGeometryFile(string plugInName, string geometryFilePath, IFullContext context, ModelAssemblyFileOptions modelAssemblyFileOptions)
        {
            // The simulation is started and its database opened before attaching, because
            // AttachGeometry needs a live MeshingApplicationApi. Called from ExecuteCommand,
            // modelAssemblyFileOptions is always null.
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference connectionRef = helper.GetEntity(Container, "SimulationConnection");
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            ExternalProcessHandlers.StartSimulationAndOpenDatabase(context, Container, IsBatchMode, true);

            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");

            // Now we know we are processing Geometry, so proceed.
            bool instructLockWhenGeometryIsAttached;

            AttachGeometry(context, helper, geometryFilePath, plugInName, modelRef, connectionRef,
                            connectionObject, modelAssemblyFileOptions, out instructLockWhenGeometryIsAttached);

            // When the meshing application reports that the link must be broken, a random GUID is
            // written as GeometryHash so that the stored hash no longer matches the geometry
            // source.
            if (instructLockWhenGeometryIsAttached == true)
            {
                //We should update the Mech.Model.GeometryHash to break the link between mech and DM with a new random guid.

                DataModelHelper.SetProperty<string>(context, modelRef, "GeometryHash", Guid.NewGuid().ToString());
            }
        }

        /// <summary>
        /// Copies an ACMO file into the MECH addin directory of this container's system and
        /// attaches the copy as a mesh. An empty path is ignored.
        /// </summary>
        private void HandleFemFile(IFullContext context, String acmoFileLocation)
        {
            if (string.IsNullOrEmpty(acmoFileLocation))
            {
                return;
            }

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference connectionRef = helper.GetEntity(Container, "SimulationConnection");
            string geometryID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, Container);
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            string destinationDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(geometryID, "MECH");
            string acmoFileDestinationFileName = Path.Combine(destinationDirectory, Path.GetFileName(acmoFileLocation));
            
            //If the ACMO file name is same as a file in the meshing sub-directory then the copy  to 
            //meshing directory will fail.  This ensures that the file is removed and backed up before 
            //trying to copy the new file.
            if (File.Exists(acmoFileDestinationFileName))
            {
                // File.Copy without overwrite throws when the target exists, so an existing file
                // is first moved to backup and deleted if it is still there.
                context.Project.FileManager.MoveFileToBackup(acmoFileDestinationFileName);
                if (File.Exists(acmoFileDestinationFileName))
                {
                    File.Delete(acmoFileDestinationFileName);
                }
            }
            File.Copy(acmoFileLocation, acmoFileDestinationFileName);

            // Now we know we are processing Femgeometry, so proceed.
            if (!connectionObject.IsRunning())
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Starting Meshing....");  //just left here for speed debugging
                ExternalProcessHandlers.StartSimulationAndOpenDatabase(context, Container, IsBatchMode, true);
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "...done starting Meshing");  //just left here for speed debugging
            }

            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
            // The copy in the addin directory, not the upstream file, is what the meshing
            // application attaches.
            AttachMeshFile(context, helper, modelRef, connectionRef, connectionObject, acmoFileDestinationFileName, "");
        }
        #endregion  

        /// <summary>
        /// Runs a refresh directly with only the listed settings. Preview stays false,
        /// RepositoryFilesToRefresh and UpdateOptions stay null, and so the batch-mode flag starts
        /// false.
        /// </summary>
        public static void Call(IFullContext context, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly)
        {
            new RefreshModel { Container = Container, UpstreamContainersToRefresh = UpstreamContainersToRefresh, IsBatchMode = IsBatchMode, IsUpdateFromCADOnly = IsUpdateFromCADOnly }.ExecuteCommand(context);
        }

        #region Private Helper Methods

        /// <summary>
        /// Only design modeler geometry and FEM setup containers are forced into the refresh set;
        /// every other type returns false.
        /// </summary>
        private bool ForceRefreshContainer(IFullContext context, DataContainerReference container)
        {
            if (context.Project.GetContainerType(container) == "Melmedex.DesignModeler.Core.Addin:Geometry")
            {
                //always force refresh the dm geometry cell.
                return true;
            }

            if (context.Project.GetContainerType(container) == "Melmedex.FEModeler.Core.Addin:FEMSetup")
            {
                //always force refresh the fem geometry cell.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gives the transfer data type used as the dictionary key for a forced container. It
        /// returns "Geometry" for exactly the two types ForceRefreshContainer accepts and null
        /// otherwise, so a null key is never added.
        /// </summary>
        private string ForceRefreshContainerTransferDataType(IFullContext context, DataContainerReference dcr)
        {
            if (context.Project.GetContainerType(dcr) == "Melmedex.DesignModeler.Core.Addin:Geometry")
            {
                return "Geometry";
            }

            if (context.Project.GetContainerType(dcr) == "Melmedex.FEModeler.Core.Addin:FEMSetup")
            {
                return "Geometry";
            }

            return null;
        }

        /// <summary>
        /// A forced container is added only when no list exists yet for its key. If "Geometry" is
        /// already modified, or a forced container was added earlier in the loop, later forced
        /// containers for that key are not appended. For example, with two geometry containers
        /// requested and none modified, only the first one is added.
        /// </summary>
        private void AddForceRefreshContainers(IFullContext context, Dictionary<string, List<DataContainerReference>> modifiedUpstreamContainers)
        {
            string key;
            foreach (var dc in UpstreamContainersToRefresh)
            {
                key = ForceRefreshContainerTransferDataType(context, dc);
                if (ForceRefreshContainer(context, dc))
                {
                    if (!modifiedUpstreamContainers.ContainsKey(key))
                    {
                        List<DataContainerReference> newList = new List<DataContainerReference>(1)
                                                                {
                                                                    dc
                                                                };
                        modifiedUpstreamContainers.Add(key, newList);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the meshing application to rebuild the model's geometry from the current simulation
        /// parameter values. It uses the model id and the latest geometry path from the upstream
        /// design modeler container, and starts the simulation first if the connection is not
        /// running.
        /// </summary>
        private void RefreshGeometryUsingNewParameterValues(IFullContext context, DataContainerReference container)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(container, "MechanicalModel");
            DataReference connectionRef = helper.GetEntity(modelRef.Container, "SimulationConnection");
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            int modelId = GetProperty<int>(context, modelRef, "ModelId");
            DataContainerReference upstreamGeometryContainer = helper.GetSourceContainer(modelRef.Container, "Melmedex.DesignModeler.Core.Addin:Geometry");
            string plugInName;
            string geometryFilePath = Addin.GetLatestGeometryFromDesignModeler(context, upstreamGeometryContainer, out plugInName);

            // Ensure that geometry is loaded in UPM
            if (!connectionObject.IsRunning())
                ExternalProcessHandlers.StartAndInitializeSimulation(context, modelRef.Container, IsBatchMode, true);

            // Push parameter values from the database to meshing
            connectionObject.MeshingApplicationApi.UpdateGeometryUsingSimulationParameters(modelId, false, geometryFilePath);
        }

        /// <summary>
        /// Attaches a geometry or assembled PMDB file to the meshing application and records the
        /// resulting prototype, model and mesh ids on the data model. breakAssoc starts false and
        /// stays false on the early return.
        /// </summary>
        private void AttachGeometry(IFullContext context, DataSourceHelper helper, String strGeometryFile, string plugInName,
                                    DataReference modelRef, DataReference connectionRef,
                                    SimulationConnection connectionObject, ModelAssemblyFileOptions modelAssemblyFileOptions, out bool breakAssoc)
        {
            breakAssoc = false;
            using (new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(modelRef))
            {
                //update the preferences
                Dictionary<string, object> prefs = Addin.PreferenceHandler.GetWB1Preferences(context);

                // Preferences are sent to the connection before the database opens and before the
                // attach, so that the attach sees the current import settings.
                PreferenceHelper.UpdatePreferences(context, connectionRef, prefs);
                PreferenceHelper.UpdateGeometryImportPreferences(context, connectionRef);

                DataContainerReference container = modelRef.Container;
                // A null API means the remote meshing application cannot be reached; this check
                // runs before any remote call.
                if (connectionObject.MeshingApplicationApi == null)
                    throw new InvalidOperationException("Error in remoting");

                ExternalProcessHandlers.OpenSimulationDatabase(context, modelRef, connectionRef, true);

                int prototypeId = GetProperty<int>(context, modelRef, "PrototypeId");

                GeometryAttachType attachType = RefreshHelper.GetAttachType(context, modelRef.Container);

                // For an already attached prototype, a change of attach type between the stored
                // value and the current selection returns without reattaching. In that case the
                // stored ids and AttachType are left as they were.
                if (prototypeId != -1)
                {
                    if (GeometryAttachTypeChanged(context, modelRef, attachType))
                    {
                        return;
                    }
                }

                DataContainerReference geomContainer = helper.GetSourceContainer(container, "Melmedex.DesignModeler.Core.Addin:Geometry");
                bool dmActivateStatus = false;

                // For design modeler files, the design modeler is activated and the plug-in name
                // passed in is replaced by the one it returns.
                if (IsDesignModelerGeometry(strGeometryFile))
                {
                    dmActivateStatus = ActivateDesignModeler(context, geomContainer, out plugInName);
                }

                DirectoryHelper.SetModelDirectory(context, modelRef, connectionObject);

                using (SimulationEventHandlers.CacheCellStateEventsHelper cacheCellStateEventsInstance = new SimulationEventHandlers.CacheCellStateEventsHelper(context, modelRef))
                {
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, String.Format("Attaching to geometry file {0} in design point {1}.", strGeometryFile, Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context)));
                    try
                    {
                        try
                        {
                            // On a first attach, every mechanical editor message is cached; the
                            // finally block switches caching off again.
                            if (prototypeId == -1)
                            {
                                //if this is the first time we are connecting to this geometry then lets pour all mechanical editor messages into the status monitor
                                connectionObject.ShouldCacheAllMechanicalEditorMessages = true;
                            }

                            Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);

                            // Cell state events are blocked while the attach runs. The returned id
                            // replaces the old prototypeId, and !Preview is passed on to the
                            // attach call.
                            using (new SimulationEventHandlers.BlockCellStateEventsHelper(context, modelRef.Container))
                            {
                                prototypeId = connectionObject.MeshingApplicationApi.AttachToGeometry(plugInName, strGeometryFile, prototypeId, !Preview, modelAssemblyFileOptions, out breakAssoc);
                            }

                            ParameterHelper.SetParameterVisibilityInMeshing(CurrentContext.AsQueryContext, connectionObject, geomContainer);
                        }
                        catch (SimulationCancelException)
                        {
                            // Queued batch-mode errors are published before rethrowing.
                            // prototypeId holds the new id only if the attach call itself had
                            // returned, so the editor is closed only when no prototype existed.
                            Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
                            //if we opened the simulation UI... we may need to close it, when we are done
                            if (prototypeId == -1)
                            {
                                ExternalProcessHandlers.CloseSimulationEditor(context, modelRef.Container);
                            }
                            throw;
                        }
                        catch (Exception)
                        {
                            Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
                            //if we opened the simulation UI... we may need to close it, when we are done
                            if (prototypeId == -1)
                            {
                                ExternalProcessHandlers.CloseSimulationEditor(context, modelRef.Container);
                            }
                            throw;
                        }
                    }
                    finally
                    {
                        // Runs on success and failure; the design modeler is deactivated only when
                        // this call started it.
                        connectionObject.ShouldCacheAllMechanicalEditorMessages = false;
                        if (dmActivateStatus)
                            DeactivateDesignModeler(context, geomContainer);
                    }

                    // set data model properties
                    DataModelHelper.SetProperty<GeometryAttachType>(context, modelRef, "AttachType", attachType);
                    // The ids are resolved in a chain, prototype to model to mesh, and each is
                    // registered against the model ref and stored on the matching entity
                    // (PrototypeId, ModelId, MeshingMesh.MeshId).
                    connectionObject.CellRegisterDSId(prototypeId, WB2CellType.DSCell, modelRef);
                    DataModelHelper.SetProperty<int>(context, modelRef, "PrototypeId", prototypeId);
                    int modelId = connectionObject.MeshingApplicationApi.GetModelId(prototypeId);
                    connectionObject.CellRegisterDSId(modelId, WB2CellType.DSCell, modelRef);
                    DataModelHelper.SetProperty<int>(context, modelRef, "ModelId", modelId);
                    int meshId = connectionObject.MeshingApplicationApi.GetMeshId(modelId);
                    connectionObject.CellRegisterDSId(meshId, WB2CellType.DSCell, modelRef);
                    DataReference meshRef = helper.GetEntity(modelRef.Container, "MeshingMesh");
                    DataModelHelper.SetProperty<int>(context, meshRef, "MeshId", meshId);
                    // Cell states are synchronised with the state the meshing application reports
                    // after the attach.
                    SyncAffectedCellStateswithMeshing(context, modelRef);
                }

                // The model directory is set again after the attach, in addition to the call
                // before it.
                DirectoryHelper.SetModelDirectory(context, modelRef, connectionObject);

                DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
                FilterAnalysisEvent analysisFilter = new FilterAnalysisEvent(context, systemRef);
                // Analysis filtering is re-run for the whole system containing this container once
                // the geometry has changed.
                analysisFilter.FilterAnalysis();
            }
        }

        /// <summary>
        /// Maps the mechanical cell state onto the model cell: Upstream_Changed marks it modified,
        /// Upstream_Attention marks it as needing attention, and Refreshed marks outputs generated.
        /// Any other state changes nothing.
        /// </summary>
        private static void SyncAffectedCellStateswithMeshing(IFullContext context, DataReference modelRef)
        {
            State mechCellState = StateHelper.GetCellStateFromMechanical(context, modelRef.Container);

            switch(mechCellState)
            {
                case State.Upstream_Changed:
                    StateHelper.SetCellModified(context, modelRef);
                    break;
                case State.Upstream_Attention:
                    StateHelper.SetCellAttentionRequired(context, modelRef);
                    break;
                case State.Refreshed :
                    StateHelper.SetCellOutputsGenerated(context, modelRef);
                    break;
            }
        }
        /// <summary>
        /// Checks whether a refresh should be done because the geometry attach type has changed
        /// based on the current geometry attach type in meshing vs. the selection in the user 
        /// interface
        /// </summary>
        /// <param name="modelRef"></param>
        /// <param name="currentAttachType"></param>
        /// <returns></returns>
        private bool GeometryAttachTypeChanged(IFullContext context, DataReference modelRef, GeometryAttachType currentAttachType)
        {
            // A stored AttachType of Unknown counts as no change, so a model that never recorded
            // an attach type is treated as matching the current selection.
            GeometryAttachType attachType = GetProperty<GeometryAttachType>(context, modelRef, "AttachType");
            if (attachType != GeometryAttachType.Unknown)
            {
                if (attachType != currentAttachType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Attaches a mesh file to the current prototype and stores the new prototype, model and
        /// mesh ids. It checks the remote API and opens the database before checking that the file
        /// exists, and returns the new model id.
        /// </summary>
        private int AttachMeshFile(IFullContext context, DataSourceHelper helper, DataReference modelRef, DataReference connectionRef,
                                    SimulationConnection connectionObject, string filePath, string plugInName)
        {
            if (connectionObject.MeshingApplicationApi == null)
                throw new InvalidOperationException("Error in remoting");

            ExternalProcessHandlers.OpenSimulationDatabase(context, modelRef, connectionRef, true);
            int modelId = GetProperty<int>(context, modelRef, "ModelId");

            if (!System.IO.File.Exists(filePath))
            {
                throw new Addins.Infrastructure.Exceptions.AddinUserException(Message.Format("File {0} does not exist.", filePath));
            }

            int prototypeId = GetProperty<int>(context, modelRef, "PrototypeId");

            using (new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(modelRef))
            {
                using (new SimulationEventHandlers.CacheCellStateEventsHelper(context, modelRef))
                {
                    Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);
                    prototypeId = connectionObject.MeshingApplicationApi.AttachMesh(filePath, prototypeId);
                    // The meshing application returns -1 on failure; queued batch-mode errors are
                    // published before the InvalidOperationException is thrown.
                    if (prototypeId == -1)
                    {
                        Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
                        throw new InvalidOperationException(Message.Format("AttachMesh Failed"));
                    }
                    DataModelHelper.SetProperty<int>(context, modelRef, "PrototypeId", prototypeId);
                    connectionObject.CellRegisterDSId(prototypeId, WB2CellType.DSCell, modelRef);
                    modelId = connectionObject.MeshingApplicationApi.GetModelId(prototypeId);
                    DataModelHelper.SetProperty<int>(context, modelRef, "ModelId", modelId);
                    connectionObject.CellRegisterDSId(modelId, WB2CellType.DSCell, modelRef);
                    int newMeshId = connectionObject.MeshingApplicationApi.GetMeshId(modelId);
                    DataReference meshRef = helper.GetEntity(modelRef.Container, "MeshingMesh");
                    DataModelHelper.SetProperty<int>(context, meshRef, "MeshId", newMeshId);
                    connectionObject.CellRegisterDSId(newMeshId, WB2CellType.DSCell, modelRef);
                }
            }

            DirectoryHelper.SetModelDirectory(context, modelRef, connectionObject);

            return modelId;
        }

        /// <summary>
        /// Merges the assembled databases in the meshing application, starting it first if needed,
        /// then re-syncs cell states and updates the model assembly data source ids.
        /// </summary>
        public void HandleDatabaseAssembly(IFullContext context, ModelAssemblyFileOptions ModelAssemblyFileOptions, AssemblyOptions assemblyOptions)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference connectionRef = helper.GetEntity(Container, "SimulationConnection");
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);

            // Ensure that geometry is loaded in UPM
            if (!connectionObject.IsRunning())
                ExternalProcessHandlers.StartAndInitializeSimulation(context, Container, IsBatchMode, true);

            DataReference GeneralMeshAssemblyPropertiesRef;
            // The GeneralMeshAssemblyProperties lookup is made under a container read lock.
            using (context.ContainerReadLock(Container))
            {
                GeneralMeshAssemblyPropertiesRef = context.Project.GetDataReferencesByType(Container, "GeneralMeshAssemblyProperties").TryFirst();
            }

            if (GeneralMeshAssemblyPropertiesRef != null)
            {
                // Grouping by source is turned on only when the container has several sources and
                // the user property is set. Without the properties entity, the value already held
                // in assemblyOptions is used.
                assemblyOptions.GroupObjectsBySource = MeshApplicabilityFilterEvaluator.HasMultipleSources(Container) && GetProperty<bool>(context, GeneralMeshAssemblyPropertiesRef, "GroupObjectsBySource");
            }

            connectionObject.MeshingApplicationApi.AssembleDatabases(ModelAssemblyFileOptions, assemblyOptions);

            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
            SyncAffectedCellStateswithMeshing(context, modelRef);
            ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(context, Container, null);
        }

        /// <summary>
        /// Detects whether the geometry is from DM
        /// </summary>
        private Boolean IsDesignModelerGeometry(String filename)
        {
            // The extension comparison is case-sensitive, so "part.agdb" and "part.scdoc" match
            // but "part.AGDB" does not. Any exception from Path.GetExtension is treated as not
            // design modeler geometry.
            try
            {
                bool dm15 = (Path.GetExtension(filename) == ".agdb");
                bool dm16 = (Path.GetExtension(filename) == ".scdoc");
                return dm15 || dm16;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This queries Geometry to see if the geometry file exists within the mechanical edit directory.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="geometryFilePath"></param>
        /// <returns></returns>
        private bool GeometryFileExists(IFullContext context, string geometryFilePath)
        {
            // A null or empty path returns false without invoking the Geometry command.
            if (string.IsNullOrEmpty(geometryFilePath))
            {
                return false;
            }

            // The Output<bool> is filled by the "Geometry.GeometryFileExists" command and read
            // after the invoke returns.
            ArgumentDictionary parameters = new ArgumentDictionary
                                            {
                                                {"FilePath", geometryFilePath}
                                            };
            Output<bool> exists = new Output<bool>();
            parameters.Add("Exists", exists);

            context.InvokeWithValidArgs("Geometry.GeometryFileExists", parameters);

            return exists.Get();
        }

        /// <summary>
        /// Runs "DesignModeler.ActivateDM" and blocks until it completes. It returns true only when
        /// the design modeler was not already running, meaning this call started it and the caller
        /// must deactivate it afterwards.
        /// </summary>
        public bool ActivateDesignModeler(IFullContext context, DataContainerReference geomContainer, out string plugInName)
        {
            ArgumentDictionary parameters = new ArgumentDictionary();
            parameters.Add("GeometryContainer", geomContainer);
            var pmPlugin = new Output<string>();
            parameters.Add("plugInName", pmPlugin);
            Output<bool> DesignModelerIsRunning = new Output<bool>();
            parameters.Add("DMIsRunning", DesignModelerIsRunning);
            CommandAsyncResult result = context.InvokeAsync("DesignModeler.ActivateDM", parameters);
            result.Wait();
            plugInName = pmPlugin.Get();

            // Did we start DM?  If so, return true
            return (!DesignModelerIsRunning.Get());
        }

        /// <summary>
        /// Runs "DesignModeler.DeActivateDM" for the geometry container and blocks until it
        /// completes.
        /// </summary>
        public void DeactivateDesignModeler(IFullContext context, DataContainerReference geomContainer)
        {
            ArgumentDictionary parameters = new ArgumentDictionary();
            parameters.Add("GeometryContainer", geomContainer);
            CommandAsyncResult result = context.InvokeAsync("DesignModeler.DeActivateDM", parameters);
            result.Wait();

        }

        /// <summary>
        /// Returns true only when all of these hold: the geometry file exists; the model has valid
        /// ModelId and PrototypeId values (not -1); the refresh is not CAD-only; every upstream
        /// container is being refreshed; and the model has a CAD parameter. Any failed check
        /// returns false, which leads to a normal attach.
        /// </summary>
        private bool NeedToHandleGeometryFileForPreferenceAndParameterValueChange(IFullContext context, string geomFileLocation)
        {
            //This is converted from GeometryOrFeatureChanged of wb1 - bool RefreshMeshFromGeometry(bool boolUseFeature, string TheGeomFileLocation)
            if (string.IsNullOrEmpty(geomFileLocation) || !GeometryFileExists(context, geomFileLocation))
            {
                return false;
            }

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
            if (modelRef == null)
            {
                return false;
            }
            int currentModelId = GetProperty<int>(context, modelRef, "ModelId");
            if (currentModelId == -1)
            {
                return false;
            }
            int currentPrototypeId = GetProperty<int>(context, modelRef, "PrototypeId");
            if (currentPrototypeId == -1)
            {
                return false;
            }

            if (!IsUpdateFromCADOnly && RefreshHelper.RefreshAllUpstreamContainers(UpstreamContainersToRefresh))
            {
                //if we have a refresh after changing the value displayed in the parameter manager (without the new value persisting to CAD parameters), we need to break association between Mech.Model and DM.
                if (HasCADParameter(context))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With no parameter ids, it returns false without starting the simulation. Otherwise the
        /// simulation is started if needed and the meshing application is asked whether any of
        /// those ids is a CAD parameter of the model.
        /// </summary>
        private bool HasCADParameter(IFullContext context)
        {
            List<string> apiParameterIDs = ParameterHelper.GetParameterIds(context, Container);
            if (apiParameterIDs.Count == 0)
            {
                return false;
            }

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
            DataReference connectionRef = helper.GetEntity(modelRef.Container, "SimulationConnection");
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            int modelId = GetProperty<int>(context, modelRef, "ModelId");
            // Ensure that geometry is loaded in UPM
            if (!connectionObject.IsRunning())
                ExternalProcessHandlers.StartAndInitializeSimulation(context, modelRef.Container, IsBatchMode, true);
            return connectionObject.MeshingApplicationApi.HasCADParameter(modelId, apiParameterIDs);
        }

        private void HandlePreferenceAndParameterValueChange(IFullContext context, string strGeometryFile)
        {
            //This is converted from Attach_To_Geometry(boolUseFeature, TheGeomFileLocation, true, true); in ProjectManager.vb of wb1
            //Attach_To_Geometry will ask Meshing to break any links between Meshing dsdb Model and DM. If you don't break the connection and update the Model, it will give you an error message. This is only valid for CAD files, not faceted geometry, and we want to call it when a parameter value has changed to force a break metween Meshing's Model and DM.
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference connectionRef = helper.GetEntity(Container, "SimulationConnection");
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
            using (new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(modelRef))
            {
                //update the preferences
                Dictionary<string, object> prefs = Addin.PreferenceHandler.GetWB1Preferences(context);

                PreferenceHelper.UpdatePreferences(context, connectionRef, prefs);
                PreferenceHelper.UpdateGeometryImportPreferences(context, connectionRef);

                DataContainerReference container = modelRef.Container;
                if (connectionObject.MeshingApplicationApi == null)
                    throw new InvalidOperationException("Error in remoting");

                GeometryAttachType attachType = RefreshHelper.GetAttachType(context, modelRef.Container);

                // If the attach type changed, the method returns before pushing parameters, so the
                // modified-parameter flags stay set.
                if (GeometryAttachTypeChanged(context, modelRef, attachType))
                {
                    return;
                }

                DataContainerReference geomContainer = helper.GetSourceContainer(container, "Melmedex.DesignModeler.Core.Addin:Geometry");
                bool dmActivateStatus = false;
                string pluginName;

                if (IsDesignModelerGeometry(strGeometryFile))
                {
                    dmActivateStatus = ActivateDesignModeler(context, geomContainer, out pluginName);
                }

                using (SimulationEventHandlers.CacheCellStateEventsHelper instance = new SimulationEventHandlers.CacheCellStateEventsHelper(context, modelRef))
                {
                    try
                    {
                        try
                        {
                            // Parameter values are pushed before the geometry rebuild, and the
                            // modified flags are cleared only after the rebuild succeeds.
                            Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);
                            ParameterHelper.PushChangedParameterValuesToMechanical(context, Container, IsBatchMode);
                            //Perform meshing update geometry relationship update, tell meshing recent changes to geometry in DS PMDB.
                            RefreshGeometryUsingNewParameterValues(context, Container);
                            ParameterHelper.SetNoParameterValuesModifiedInContainer(context, Container);

                            ParameterHelper.SetParameterVisibilityInMeshing(CurrentContext.AsQueryContext, connectionObject, geomContainer);
                        }
                        catch (SimulationCancelException)
                        {
                            // A cancellation is published and then swallowed here, so the refresh
                            // continues to signalling; any other failure is published and
                            // rethrown.
                            Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
                        }
                        catch (Exception)
                        {
                            Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
                            throw;
                        }
                    }
                    finally
                    {
                        // The design modeler is deactivated only when this call started it,
                        // whether or not the update succeeded.
                        if (dmActivateStatus)
                            DeactivateDesignModeler(context, geomContainer);
                    }
                }
                // Analysis filtering is re-run for the containing system after the
                // parameter-driven geometry update.
                DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
                FilterAnalysisEvent analysisFilter = new FilterAnalysisEvent(context, systemRef);
                analysisFilter.FilterAnalysis();

            }
        }
        #endregion
    }
}
