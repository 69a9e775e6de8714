/*
 * Refreshes an AQWA model cell from upstream cells whose data has changed, attaching either a
 * geometry file or a generated mesh to the running AQWA editor. Execute walks the model
 * container's incoming connections and keeps only those whose upstream container is in the
 * modified set. A geometry file is attached straight away through HandleGeometryFile, while mesh
 * transfer objects are checked, collected and handled as a batch afterwards by
 * HandleGeneratedMesh. Both paths go through DetermineGeometryAttachType and, for a first attach,
 * SetupInitialAnalysis, before AttachGeometry. Execute then pushes changed parameters to the
 * model, setup, solution and results containers and signals the cell as refreshed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melviren.AQWA.RemoteItf;
using Melmedex.AQWA.DataModel;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure.Utilities;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Refresh upstream data for the AQWA Model.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "Refresh")]
    [Command("RefreshModel", Namespace = "AQWA", Exposure = ExposureLevel.Internal)]
    public partial class RefreshModelCommand : ICommand
    {
        /// <summary>
        /// Model container to refresh.
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;

        /// <summary>
        /// Runs the whole refresh in order: the busy check, the flag reset, attaching changed
        /// upstream data, pushing parameters and signalling state. An exception thrown while
        /// handling a mesh stops the refresh before parameters are pushed or the cell is marked
        /// refreshed.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Check that no Aqwa editor is busy
            CoreAddin.ThrowExceptionIfAqwaEditorBusy(context, Container);

            // The model cell's "AqwaModel" entity holds the refresh flags, the attach state and
            // the hash that the helper methods read back later.
            DataSourceHelper aggregationHelper = new DataSourceHelper(context);
            DataReference modelCellDataEntity = aggregationHelper.GetEntity(Container, "AqwaModel");
            // RefreshChanges stays at ClearOutput unless AttachGeometry runs and resets it to
            // None. A refresh with no changed upstream data therefore leaves ClearOutput set.
            DataModelHelper.SetProperty(context, modelCellDataEntity, "RefreshChanges", (int)RefreshType.ClearOutput);

            // Wraps the modified upstream containers in a lookup keyed by upstream entity type.
            // ContainerInModifiedList uses it to skip connections whose source has not changed.
            var modifiedUpstreamContainers = new SourceContainerDictionary(ProjectSchematicHelper.GetModifiedUpstreamContainers(context, Container));
            List<DataReference> upstreamGeneratedMeshes = new List<DataReference>();

            // A null result means the model has no container links, so nothing is attached, but
            // parameters are still pushed and the cell is still signalled.
            var upstreamContainerLink = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ContainerConnections");
            if (upstreamContainerLink != null)
            {
                foreach (var upstreamContainerLinkReference in upstreamContainerLink)
                {
                    var upstreamContainerLinkCollection = DataModelHelper.TryBind<ContainerConnections>(context, upstreamContainerLinkReference);

                    // Each connection carries the upstream entity, the connection GUID, the data
                    // type and the upstream container, and these drive which branch runs below.
                    foreach (var upstreamContainerLinkData in upstreamContainerLinkCollection.BuildConnectionSet())
                    {
                        if (ContainerInModifiedList(upstreamContainerLinkData, modifiedUpstreamContainers))
                        {
                            // The transfer object is looked up by upstream entity and connection
                            // GUID. A null result quietly skips this connection.
                            var transferData = TransferDataHelper.RetrieveData(context, upstreamContainerLinkData.UpstreamEntity,
                                                                               upstreamContainerLinkData.ConnectionGuid);
                            if (transferData != null)
                            {
                                // The mesh branch below pairs with this DataType check, not with
                                // the BaseName check. So it runs for any non-Geometry connection
                                // whose transfer object has the mesh-provider BaseName, and a
                                // Geometry connection with another BaseName does nothing.
                                if (upstreamContainerLinkData.DataType.Equals("Geometry"))
                                {
                                    // Handle Geometry
                                    if (transferData.BaseName.Equals("GeometryDataObject"))
                                    {
                                        // Handle Geometry file
                                        var fileLocation = DataModelHelper.GetProperty<string>(context, transferData, "GeometryFilePath");
                                        // The plug-in name may later be replaced by
                                        // ActivateDesignModeler when the file has a DesignModeler
                                        // extension.
                                        var plugInName = DataModelHelper.GetProperty<string>(context, transferData, "PlugInName");

                                        if (!String.IsNullOrEmpty(fileLocation))
                                        {
                                            // Existence is checked through the
                                            // Geometry.GeometryFileExists command rather than the
                                            // local file system.
                                            if (GeometryFileExists(context, fileLocation))
                                            {
                                                // Geometry is attached immediately inside the loop,
                                                // one attach per changed geometry connection, before
                                                // any generated mesh is handled.
                                                HandleGeometryFile(context, upstreamContainerLinkData.Container, transferData, plugInName, fileLocation);
                                            }
                                            else
                                            {
                                                string msg;
                                                if (String.IsNullOrEmpty(fileLocation))
                                                    msg = Message.Format("Cannot refresh Model cell.  Geometry file name is empty.");
                                                else
                                                    msg = Message.Format("Cannot refresh Model cell.  Geometry file does not exist: {0}. Does an upstream cell need to be updated?", fileLocation);
                                                // A missing geometry file only publishes a warning.
                                                // The loop goes on and the refresh still completes.
                                                ErrorHelper.PublishWarningMessage(msg);
                                            }
                                        }
                                    }
                                }
                                else if (transferData.BaseName.Equals("GeneratedMeshOutputForAQWAModelProvider"))
                                {
                                    // Handle Mesh
                                    DataReference generatedAcmoFile = DataModelHelper.GetProperty<DataReference>(context, transferData, "ACMOFile");
                                    DataReference generatedPmdbFile = DataModelHelper.GetProperty<DataReference>(context, transferData, "PMDBFile");
                                    // Both file references must be present. A missing one stops
                                    // the whole refresh and names the upstream component to
                                    // update.
                                    if (generatedAcmoFile == null || generatedPmdbFile == null)
                                    {
                                        throw new InvalidOperationException(Message.Format(
                                            "Cannot refresh '{0}'. Mesh Generated Data Transfer Files are not available: Please try update on '{1}'.",
                                            FormatUtilities.FormatComponentDisplayName(Container),
                                            FormatUtilities.FormatComponentDisplayName(transferData.Container)));
                                    }
                                    string acmoPath = DataModelHelper.GetProperty<string>(context, generatedAcmoFile, "Location");
                                    string pmdbPath = DataModelHelper.GetProperty<string>(context, generatedPmdbFile, "Location");

                                    // Both files must exist on disk now, because
                                    // CopyGeneratedMeshFiles copies them from these locations
                                    // later without checking again.
                                    if (!File.Exists(acmoPath) || !File.Exists(pmdbPath))
                                    {
                                        throw new InvalidOperationException(Message.Format("Cannot refresh '{0}'. MeshData file(s) does not exist",
                                            FormatUtilities.FormatComponentDisplayName(Container)));
                                    }

                                    // Only the transfer object is kept. CopyGeneratedMeshFiles
                                    // reads the ACMO and PMDB references from it again.
                                    upstreamGeneratedMeshes.Add(transferData);
                                }
                            }
                        }
                    }
                }
            }

            // Runs after every connection has been visited, so any geometry attach from this
            // refresh has already happened. It returns at once when no mesh was collected.
            HandleGeneratedMesh(context, upstreamGeneratedMeshes);

            // Setup, solution and results are found through the model's system reference, so they
            // belong to the same system as this model cell.
            DataReference AQWASystemReference = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);
            DataContainerReference setupContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, AQWASystemReference);
            DataContainerReference solContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, AQWASystemReference);
            DataContainerReference resultsContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaResults", context, AQWASystemReference);

            // Before returning from the refresh, make sure that all the parameters are up-to-date with the backend
            // for this cell and all dependent cells
            ParameterHelper.PushChangedParameterValuesToAQWA(context, Container, false);
            // The pushes run in chain order (model, setup, solution, results), each with the same
            // false argument.
            ParameterHelper.PushChangedParameterValuesToAQWA(context, setupContainer, false);
            ParameterHelper.PushChangedParameterValuesToAQWA(context, solContainer, false);
            ParameterHelper.PushChangedParameterValuesToAQWA(context, resultsContainer, false);

            // Mark the cell as refreshed
            StateSignaling.SignalRefreshed(context, Container);

            // Issued after SignalRefreshed, so the state request sees the refreshed cell.
            SendStateRequest.InvokeAndWait(context, Container);
        }

        /// <summary>
        /// Rejects any container whose type string is not exactly the AQWA model container type.
        /// The comparison is ordinal and case-sensitive.
        /// </summary>
        public void ValidateArguments(IFullContext context)
        {
            var containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.AQWA.CoreAddin:AqwaModel"))
                throw new InvalidOperationException(Message.Format(
                                "Invalid Parameter Argument: The container type does not match the expected type."));
        }

        /// <summary>
        /// This is for data transfered outside of our solver. Our components generate meshes straight into the project directory structure so they
        /// do not use this method of handling meshes.
        /// </summary>
        private bool HandleGeneratedMesh(IFullContext context, List<DataReference> upstreamGeneratedMeshes)
        {
            // Returns false without starting the editor when no mesh was collected. Execute
            // ignores the return value.
            if (upstreamGeneratedMeshes.Count == 0)
            {
                return false;
            }

            string systemID = ProjectHierarchyHelper.GetSystemIdForContainer(context, Container);
            // Starts empty and nothing adds to it here, so BuildUniqueFileNameToCopy keeps the
            // plain directory and file name for each mesh file.
            var preserveFiles = new List<string>();
            // Mesh files are copied under the active AQWA addin directory for this model's system,
            // in one subfolder per upstream container.
            string addinDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "AQWA");

            // Copy the mesh files over to the addin directory
            List<Tuple<string, string>> acmoPmdpPaths =
                                           CopyGeneratedMeshFiles(context, addinDir, preserveFiles, upstreamGeneratedMeshes, true);

            // Can only be empty if the input list was empty, because each mesh adds exactly one
            // pair.
            if (acmoPmdpPaths.Count == 0)
            {
                return false;
            }

            // Pairs are stored as (pmdb, acmo), so Item1 is the PMDB path. Only the first pair is
            // attached; later meshes are copied and registered but not attached.
            string pmdb = acmoPmdpPaths[0].Item1;
            string acmo = acmoPmdpPaths[0].Item2;

            // The attach type must be decided before attaching, because AttachGeometry sets
            // GeometryAttached to true, which would change the result.
            AttachTypes attachType = DetermineGeometryAttachType(context);

            DataReference AQWASystemReference = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);
            DataContainerReference setupContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, AQWASystemReference);
            // The setup cell's editor is started and then connected to before any call on the
            // connection manager.
            SmartEditorStartInvoker.InvokeAndWait(context, setupContainer);
            CoreAddin.AddinConnectionManager addinConnectionManager = CoreAddin.StartAndConnectToAQWA(context, Container);

            // Only a first attach (GeometryAttached false) creates the analyses for the downstream
            // setup cells.
            if (attachType == AttachTypes.Attach)
                SetupInitialAnalysis(context, addinConnectionManager);

            // Null geometry arguments and non-null mesh paths make AttachGeometry take its
            // generated-mesh branch.
            AttachGeometry(context, addinConnectionManager,
                                null, null, null, pmdb, acmo,
                                attachType);
            return true;
        }

        /// <summary>
        /// Readies a target folder. It creates the folder if it is missing; otherwise it moves
        /// files with the listed extensions to backup.
        /// </summary>
        private static void PrepareForFileTransfer(IFullContext context, string dataTransferFilesDirectory,
         List<string> handleExtensions)
        {
            if (!Directory.Exists(dataTransferFilesDirectory))
                Directory.CreateDirectory(dataTransferFilesDirectory);
            else
            {
                // Move the handled files to the backup location.
                var files = Directory.GetFiles(dataTransferFilesDirectory);
                foreach (var file in files)
                {
                    var ext = Path.GetExtension(file);
                    // Path.GetExtension includes the dot, and List.Contains compares
                    // case-sensitively, so ".ACMO" would not match ".acmo" and would stay in
                    // place.
                    if (handleExtensions.Contains(ext))
                    {
                        // A file still present after the backup move is deleted, so the copy below
                        // writes into a folder free of old mesh files.
                        context.Project.FileManager.MoveFileToBackup(file);
                        if (File.Exists(file))
                            File.Delete(file);
                    }
                }
            }
        }

        /// <summary>
        /// Returns one (pmdb, acmo) pair per mesh, in input order. With copyFiles false it only
        /// computes target paths and touches no files.
        /// </summary>
        private List<Tuple<string, string>> CopyGeneratedMeshFiles(IFullContext context, string workingDir, List<string> doNotOverridePaths,
                                                                  List<DataReference> upstreamGeneratedMeshes, bool copyFiles)
        {
            // Pairs of (pmdb, acmo)
            var acmoPmdbPaths = new List<Tuple<string, string>>();

            foreach (var meshData in upstreamGeneratedMeshes)
            {
                // The folder is named after the upstream container, e.g. addinDir\MeshCell for a
                // container named MeshCell.
                string localWorkDir = Path.Combine(workingDir, meshData.Container.Name);

                // Extract all of the pertinent information from the mesh data object
                var acmoDataRef = DataModelHelper.GetProperty<DataReference>(context, meshData, "ACMOFile");
                string originalAcmoPath = DataModelHelper.GetProperty<string>(context, acmoDataRef, "Location");
                var pmdbDataRef = DataModelHelper.GetProperty<DataReference>(context, meshData, "PMDBFile");
                string originalPmdbPath = DataModelHelper.GetProperty<string>(context, pmdbDataRef, "Location");

                // Determine new paths for files and remember them to copy the files to afterward
                string acmoPath = BuildUniqueFileNameToCopy(localWorkDir, originalAcmoPath, doNotOverridePaths);
                // With an empty protected list both paths are just the folder plus the original
                // file names, e.g. MeshCell\body.acmo and MeshCell\body.pmdb.
                string pmdbPath = BuildUniqueFileNameToCopy(localWorkDir, originalPmdbPath, doNotOverridePaths);

                // The backup step runs before the copies, so the fresh files are not swept into
                // backup by it.
                if (copyFiles)
                {
                    // Move any existing files in this directory to the backup location
                    PrepareForFileTransfer(context, localWorkDir, new List<string>() {
                        ".acmo",
                        ".pmdb",
                        ".xml"});

                    DataReference fileType = null;

                    // Copy the ACMO file to the working directory
                    File.Copy(originalAcmoPath, acmoPath, true);

                    // Register the ACMO file
                    fileType = GetFileTypeQuery.InvokeAndWait(context, "StandardMeshFileType");

                    // The ACMO is registered as a standard mesh file, and the PMDB copy below as a
                    // geometry file. File.Copy overwrites any file left at the target path.
                    RegisterFileCommand.InvokeAndWait(context, acmoPath, null, fileType);

                    // Copy the PMDB file to the working directory
                    File.Copy(originalPmdbPath, pmdbPath, true);

                    // Register the PMDB file
                    fileType = GetFileTypeQuery.InvokeAndWait(context, "GeometryFileType");

                    RegisterFileCommand.InvokeAndWait(context, pmdbPath, null, fileType);
                }

                // And remember the location of the new mesh file
                acmoPmdbPaths.Add(new Tuple<string, string>(pmdbPath, acmoPath));
            }

            return acmoPmdbPaths;
        }

        /// <summary>
        /// Builds a unique file name based on the provided file path. It combines the provided data transfer file directory
        /// with the source path's file name.
        /// </summary>
        internal static string BuildUniqueFileNameToCopy(IFullContext context, string systemId, DataContainerReference upstreamContainer,
                                                         string sourceFilePath, List<string> doNotOverridePaths)
        {
            // Resolves the same per-container folder that CopyGeneratedMeshFiles uses, then
            // delegates to the overload below.
            string dir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "AQWA");
            string upstreamContainerPath = Path.Combine(dir, upstreamContainer.Name);
            return BuildUniqueFileNameToCopy(upstreamContainerPath, sourceFilePath, doNotOverridePaths);
        }

        /// <summary>
        /// Builds a unique file name based on the provided file path. It combines the provided data transfer file directory
        /// with the source path's file name.
        /// </summary>
        internal static string BuildUniqueFileNameToCopy(string dataTransferFilesDirectory, string sourceFilePath, List<string> doNotOverridePaths)
        {
            // Candidate names keep the original extension and insert an index before it, e.g.
            // mesh.pmdb becomes mesh.1.pmdb, then mesh.2.pmdb.
            string ext = Path.GetExtension(sourceFilePath);
            string tempPath = Path.Combine(dataTransferFilesDirectory, Path.GetFileNameWithoutExtension(sourceFilePath));
            string path = tempPath + ext;
            // The counter only rises, so the indices tried are 1, 2, 3 and so on.
            int counter = 1;
            // These files are not unique, make them so by adding an index to the end
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // On Unix paths compare case-sensitively and the loop repeats until the candidate
                // is not protected. If mesh.acmo and mesh.1.acmo are both protected, the result is
                // mesh.2.acmo.
                while (doNotOverridePaths.Contains(path))
                {
                    path = tempPath + "." + counter++ + ext;
                }
            }
            else
            {
                // Elsewhere the list is read once in order, with case-insensitive comparison. Each
                // entry equal to the current candidate advances it: protected [MESH.acmo,
                // mesh.1.acmo] turns mesh.acmo into mesh.1.acmo and then mesh.2.acmo.
                foreach (var protectedPath in doNotOverridePaths)
                {
                    // Can't override a file being used by AQWA.
                    if (String.Compare(protectedPath, path, true) == 0)
                    {
                        path = tempPath + "." + counter++ + ext;
                    }
                }
            }

            return path;
        }

        /// <summary>
        /// Attaches one upstream geometry file. It starts the setup editor, connects to AQWA,
        /// creates analyses on a first attach, and then attaches with the file location and plug-in
        /// and no mesh paths.
        /// </summary>
        private void HandleGeometryFile(IFullContext context, DataContainerReference geometryContainer, DataReference transferDataReference,
                                        string geometryPlugInName, string geometryFileLocation)
        {
            DataSourceHelper aggregationHelper = new DataSourceHelper(context);
            // Get ModelCell transfer object
            DataReference modelCellDataEntity = aggregationHelper.GetEntity(Container, "AqwaModel");

            DataReference AQWASystemReference = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);
            DataContainerReference setupContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, AQWASystemReference);

            // Computed before AttachGeometry marks the model as attached, for the same reason as
            // in HandleGeneratedMesh.
            AttachTypes attachType = DetermineGeometryAttachType(context);

            // Launch the editor
            bool isEditorAlreadyRunning = CoreAddin.IsAqwaEditorRunning(context, Container);
            SmartEditorStartInvoker.InvokeAndWait(context, setupContainer);
            CoreAddin.AddinConnectionManager addinConnectionManager = CoreAddin.StartAndConnectToAQWA(context, Container);

            if (attachType == AttachTypes.Attach)
                SetupInitialAnalysis(context, addinConnectionManager);

            AttachGeometry(context, addinConnectionManager,
                                geometryContainer, geometryPlugInName, geometryFileLocation,
                                null, null,
                                attachType);
        }

        /// <summary>
        /// Prepares AQWA for a first attach. It sets the working directory, sends the model's
        /// stable hash, sets the model coordinate and creates an analysis for each downstream setup
        /// cell.
        /// </summary>
        private void SetupInitialAnalysis(IFullContext context, CoreAddin.AddinConnectionManager addinConnectionManager)
        {
            DataSourceHelper aggregationHelper = new DataSourceHelper(context);
            // Get ModelCell transfer object
            DataReference modelCellDataEntity = aggregationHelper.GetEntity(Container, "AqwaModel");

            // Every time we attach we need to always explicity define the directory we want to work in
            string systemID = CoreAddin.GetSystemIDForContainer(context, Container);
            // The directory is stored on the model entity before the hash and coordinate are sent
            // to AQWA.
            string addinDire = context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "AQW");
            DataModelHelper.SetProperty(context, modelCellDataEntity, "Directory", addinDire);

            string hash = DataModelHelper.GetProperty<string>(context, modelCellDataEntity, "StableHash");
            // The same StableHash is passed again to AttachToGeometry, tying the attach to this
            // model.
            addinConnectionManager._melvirenHelper.WB2PutModelHash(hash);

            var modelCorrdinateX = 1;
            var modelCoordinateString = DataModelHelper.GetProperty<string>(context, modelCellDataEntity, "coordinate");
            // Sends the fixed value 1 together with the model entity's "coordinate" string.
            SetModelCoordinateInvoker.InvokeAndWait(context, modelCellDataEntity.Container, modelCorrdinateX, modelCoordinateString);

            // Create the analysis for every setup cell downstream of the model cell
            var downstreamSetupContainers = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, modelCellDataEntity.Container,
                                                                            "Melmedex.AQWA.CoreAddin:AqwaSetup");
            // Each downstream setup cell resolves its own system, so every system that references
            // this model gets its setup, solution and results analysis created.
            foreach(var setupContainer in downstreamSetupContainers)
            {
                DataReference AQWASystemReference2 = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, setupContainer);
                DataContainerReference setupContainer2 = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, AQWASystemReference2);
                DataContainerReference solContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, AQWASystemReference2);
                DataContainerReference resultsContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaResults", context, AQWASystemReference2);

                CreateAnalysisHelper.CreateNewAnalysis(context, addinConnectionManager, setupContainer2, solContainer, resultsContainer);
            }
        }

        /// <summary>
        /// Chooses between two attach modes. It uses the generated-mesh mode when both output paths
        /// are non-null and otherwise the geometry-file mode, which reads the geometry container's
        /// import options.
        /// </summary>
        private void AttachGeometry(IFullContext context, CoreAddin.AddinConnectionManager addinConnectionManager,
            DataContainerReference geometryContainer, string geometryPlugInName, string geometryFileLocation,
            string outputPmdbFilePath, string outputAcmoFilePath,
            AttachTypes attachType)
        {
            DataSourceHelper aggregationHelper = new DataSourceHelper(context);
            // Get ModelCell transfer object
            DataReference modelCellDataEntity = aggregationHelper.GetEntity(Container, "AqwaModel");
            // Reset any flags first
            DataModelHelper.SetProperty(context, modelCellDataEntity, "RefreshChanges", (int)RefreshType.None);

            // Handle generated mesh
            if (outputPmdbFilePath != null && outputAcmoFilePath != null)
            {
                var systemHash = DataModelHelper.GetProperty<string>(context, modelCellDataEntity, "StableHash");
                // The geometry file and plug-in are null in this mode, and the attach type is
                // passed as its integer value.
                addinConnectionManager._melvirenHelper.AttachToGeometry(null, null, systemHash, outputPmdbFilePath, outputAcmoFilePath, (int)attachType);

                // Update ModelCell Attached bit
                DataModelHelper.SetProperty(context, modelCellDataEntity, "GeometryAttached", true);
            }
            else
            {   // Handle geometry file
                var geometryEntity = aggregationHelper.GetEntity(geometryContainer, "Geometry");

                // The three import flags are read from the upstream "Geometry" entity and passed
                // to AQWA in solid, surface, line order.
                var plugIn = DataModelHelper.GetProperty<bool>(context, geometryEntity, "GeometryImportLineBodies");
                var sldBod = DataModelHelper.GetProperty<bool>(context, geometryEntity, "GeometryImportSolidBodies");
                var surBod = DataModelHelper.GetProperty<bool>(context, geometryEntity, "GeometryImportSurfaceBodies");

                addinConnectionManager._melvirenHelper.SetGeometryImportOptions(sldBod, surBod, plugIn);

                bool dmConNeedsToBeDeactivated = false;
                // Only .agdb and .scdoc files, matched case-sensitively, go through DesignModeler
                // activation.
                if (IsDesignModelerGeometry(geometryFileLocation))
                {
                    // Replaces the plug-in name taken from the transfer data with the one reported
                    // by DesignModeler, and records whether this call started it.
                    dmConNeedsToBeDeactivated = ActivateDesignModeler(context, geometryContainer, out geometryPlugInName);
                }

                var systemHash = DataModelHelper.GetProperty<string>(context, modelCellDataEntity, "StableHash");
                // Uses the same StableHash as in SetupInitialAnalysis. The mesh paths are null in
                // this mode.
                addinConnectionManager._melvirenHelper.AttachToGeometry(geometryFileLocation, geometryPlugInName, systemHash, null, null, (int)attachType);

                // Update ModelCell Attached bit
                DataModelHelper.SetProperty(context, modelCellDataEntity, "GeometryAttached", true);

                // DesignModeler is deactivated only if it was not already running, so a session
                // opened elsewhere is left open.
                if (dmConNeedsToBeDeactivated)
                {
                    DeactivateDesignModeler(context, geometryContainer);
                }
            }

            // Set the outputs as generated within the SES which cause the input port on the ports state to go to Defined If they were marked as undefined.
            StateHelper.SignalOutputsGeneratedOnInternalTypes(context, Container);
        }

        /// <summary>
        /// Helper method to determine if the container has changed and thus we need to update the Aqwa Analysis.
        /// </summary>
        /// <param name="c">The connection to check</param>
        /// <param name="modifiedUpstreamContainers">The modified upstream containers.</param>
        private bool ContainerInModifiedList(Connection c, SourceContainerDictionary modifiedUpstreamContainers)
        {
            // True only when the upstream entity's type is a key and its container is listed under
            // that key. The ContainsKey check keeps the indexer from being reached for a missing
            // key.
            return modifiedUpstreamContainers.ContainsKey(c.UpstreamEntity.Type) &&
                              modifiedUpstreamContainers[c.UpstreamEntity.Type].Contains(c.Container);
        }

        /// <summary>
        /// Returns Attach when the model has never been attached. Otherwise it returns
        /// UpdateforDesignPoint during a design-point update, or Update.
        /// </summary>
        private AttachTypes DetermineGeometryAttachType(IFullContext context)
        {
            DataSourceHelper aggregationHelper = new DataSourceHelper(context);
            // Get ModelCell transfer object
            DataReference modelCellDataEntity = aggregationHelper.GetEntity(Container, "AqwaModel");

            AttachTypes attachType = AttachTypes.Update;
            // The shared design-point flag is read under its lock, because other code can change
            // it.
            lock (CoreAddin._IsDPUpdateGoingOnFlagLock)
            {
                if (CoreAddin._IsDPUpdateGoingOn)
                {
                    attachType = AttachTypes.UpdateforDesignPoint;
                }
            }

            // Checked last so that a first attach wins even while a design-point update is
            // running.
            if (!DataModelHelper.GetProperty<bool>(context, modelCellDataEntity, "GeometryAttached"))
            {
                attachType = AttachTypes.Attach;
            }

            return attachType;
        }

        private bool GeometryFileExists(IFullContext context, string geometryFilePath)
        {
            // Null or empty paths return false without invoking the command.
            if (String.IsNullOrEmpty(geometryFilePath))
                return false;

            ArgumentDictionary argumentDictionary = new ArgumentDictionary();
            argumentDictionary.Add("FilePath", geometryFilePath);
            Output<bool> exists = new Output<bool>();
            argumentDictionary.Add("Exists", exists);

            // The command fills the Output placed under "Exists", which is read after the call
            // returns.
            context.InvokeWithValidArgs("Geometry.GeometryFileExists", argumentDictionary);
            return exists.Get();
        }

        /// <summary>
        /// Matches the extension exactly and case-sensitively. A null name gives a null extension
        /// and returns false.
        /// </summary>
        private static bool IsDesignModelerGeometry(string filename)
        {
            try
            {
                bool isAgdbFile = Path.GetExtension(filename) == ".agdb";
                bool isScdocFile = Path.GetExtension(filename) == ".scdoc";
                return isAgdbFile || isScdocFile;
            }
            catch (Exception)
            {
                // Any exception from reading the extension is treated as "not DesignModeler
                // geometry".
                return false;
            }
        }

        /// <summary>
        /// Activates DesignModeler for the geometry container and blocks until the command
        /// finishes. It returns true when DesignModeler reports it was not already running, which
        /// tells AttachGeometry to deactivate it afterwards.
        /// </summary>
        public bool ActivateDesignModeler(IFullContext context, DataContainerReference geomContainer, out string plugInName)
        {
            //Argument
            var argumentDM = new ArgumentDictionary()
            {
                {"GeometryContainer", geomContainer}
            };

            //Output
            var geomPlugIn = new Output<string>();
            argumentDM.Add("plugInName", geomPlugIn);
            var dMIsRunning = new Output<bool>();
            argumentDM.Add("DMIsRunning", dMIsRunning);

            // The command runs asynchronously, but Wait blocks here, so both outputs are filled
            // before they are read.
            var result = context.InvokeAsync("DesignModeler.ActivateDM", argumentDM);
            result.Wait();
            plugInName = geomPlugIn.Get();

            return !dMIsRunning.Get();
        }
        /// <summary>
        /// Deactivates DesignModeler for the geometry container and waits for the command to
        /// finish. AttachGeometry calls it only when ActivateDesignModeler returned true.
        /// </summary>
        public void DeactivateDesignModeler(IFullContext context, DataContainerReference geomContainer)
        {
            //Argument
            var argumentDM = new ArgumentDictionary()
            {
                {"GeometryContainer", geomContainer}
            };

            //The result
            var result = context.InvokeAsync("DesignModeler.DeActivateDM", argumentDM);
            result.Wait();
        }
    }
}
