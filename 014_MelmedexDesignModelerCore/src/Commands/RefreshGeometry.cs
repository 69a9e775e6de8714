/*
 * Refreshes a geometry container from its upstream sources and ends by signalling the project that
 * the container was refreshed. Execute first resolves the container's geometry data object and
 * re-imports the registered repository file if one is requested. It then pushes out-of-date
 * parameters to the geometry editor and pulls engine data from modified upstream containers. Next
 * it walks the recorded upstream connections, handling each by its data type, and queues turbo
 * imports into two maps that are applied after the editor is started and cells are generated.
 * Finally it adjusts the component state, reports failed imports, and sends refresh signals under
 * a write lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Units;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.DesignModeler.Core.Commands;

/// <summary>
/// <para>Refresh command refreshes the input data in a geometry component by consuming all
/// changed data from upstream (source) components. This command also updates the modified
/// parameters in the geometry editor. </para>
/// <para>After succesful execution of this command, the geometry component goes into "update
/// required" state.</para>
/// </summary>
[Command("RefreshGeometry", Namespace = "DesignModeler")]
[DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Refresh")]
public class RefreshGeometry : ICommand
{
    /// <summary>The Geometry Container data reference</summary>
    [Parameter]
    public DataContainerReference Container;

    /// <summary>Registered Repository files</summary>
    [Parameter(IsOptional = true, Default = null)]
    public ReadOnlyCollection<DataReference> RepositoryFilesToRefresh;

    /// <summary>
    /// Read only when Execute builds its disposer, so it must be set before Execute runs to have
    /// any effect on that run.
    /// </summary>
    private bool _leaveDMOpenIfLaunched; //i.e Standalone mode

    /// <summary>
    /// Callers that want the editor kept open call this before Execute; nothing on this type clears
    /// the flag again.
    /// </summary>
    public void LeaveDMOpenIfLaunched()
    {
        _leaveDMOpenIfLaunched = true;
    }

    /// <summary>
    /// Several steps start the editor through EditGeometry and check IsRunning afterwards; a return
    /// from those checks ends the whole command early, while failures are reported as
    /// UserReadableFailureException.
    /// </summary>
    public void Execute(IFullContext context)
    {
        DataReference geomDataRef = Addin.GetDataReferenceFromContainer(context, Container, "Geometry");
        GeometryDataObject gdo = Addin.GetGeometryDataObject(context, geomDataRef);
        bool isSpaceClaimGeometry = gdo.IsSpaceClaimGeometry;
        // Created before the refresh steps, so whatever cleanup the disposer performs runs on
        // every later exit from Execute, including early returns and thrown exceptions.
        using var cleanup = new RefreshGeometryCommandDisposer(context, geomDataRef, _leaveDMOpenIfLaunched);
        // A null list and an empty list behave the same here; the list entries themselves are not
        // read, only this container's own GeomRepositoryFileReference is refreshed.
        if (RepositoryFilesToRefresh is not null &&
            RepositoryFilesToRefresh.Count > 0)
        {
            DataReference geomRepositoryFileReference =
                DataModelHelper.GetProperty<DataReference>(context, geomDataRef, "GeomRepositoryFileReference");
            string geomRepositoryFilePath = DataModelHelper.GetProperty<string>(context,
                geomRepositoryFileReference, "Location");

            // The editor is started before the feature refresh calls below, since those go through
            // gdo.GeometryEditor.
            EditGeometry.InvokeAndWait(context, Container, false, isSpaceClaimGeometry, "");

            gdo.GeometryEditor.RefreshImportFeature(geomRepositoryFilePath,
                context.Project.FileManager.ProjectFilesDirectoryPath);
            // Attach is refreshed after import with the same repository path, passing true as the
            // last argument.
            gdo.GeometryEditor.RefreshAttachFeature(geomRepositoryFilePath,
                context.Project.FileManager.ProjectFilesDirectoryPath, true);
        }

        // Both flags are read from the data model rather than from gdo, so they reflect the stored
        // state at this point.
        bool areParametersOutOfDate = DataModelHelper.GetProperty<bool>(context, geomDataRef,
            "AreParametersOutOfDate");

        bool isRunning = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsRunning");

        // Out-of-date parameters require a running editor, because the push below goes to the
        // editor; the start is skipped when the data model already reports it running.
        if (areParametersOutOfDate)
        {
            if (!isRunning)
            {
                EditGeometry.InvokeAndWait(context, Container, false, gdo.IsSpaceClaimGeometry, "");
                // If starting the editor did not leave it running, the command stops here with the
                // generic RefreshFailed message.
                if (!gdo.IsRunning)
                    throw new UserReadableFailureException(Message.Format("RefreshFailed"));
                gdo.GeometryEditor.SetGeometryCellRefreshing(true);
            }

            // The result is checked at once; on success the command continues with the upstream
            // sources.
            Addin.ParameterUpdateResult paramsGeometry = Addin.PushParametersToGeometryEditor(context, geomDataRef);
            if (!paramsGeometry.ParameterUpdateSucceeded)
            {
                // The State property is set to eAttentionRequired before the throw, so the
                // container is marked even though the command fails.
                Addin.SetState(context, geomDataRef, Melmedex.ProjectSchematic.State.eAttentionRequired, "State");

                // throwing a new type of exception that contains a warningtype
                string details = Message.Format("RefreshFailed") +
                                 Message.Format("  The parameter update failed for design point {0}",
                                     Addin.StaticHelper._currentDPDirectory);
                // Severity depends only on whether TESTBENCH_RUN exists in the environment: Error
                // when it does, Warning otherwise.
                throw new UserReadableFailureException(details).OverrideVisibility(IsTestBenchRun()
                    ? MessageType.Error
                    : MessageType.Warning);
            }
        }

        // if upstream sources are modified, pull ICE data first
        var sources = GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container, null);
        // The sources list is reused in the connection loop below to skip connections whose
        // container is not modified, so it also acts as that loop's filter.
        foreach (var sourceContainer in sources)
        {
            // Only modified sources that expose an ICEData reference get engine parameters pushed;
            // the others pass through without action.
            var iceData = Addin.GetDataReferenceFromContainer(context, sourceContainer, "ICEData");
            if (iceData != null)
                RefreshICEngineData(context, iceData);
        }

        // Maps each upstream data reference to the connection id that
        // TransferDataHelper.RetrieveData needs to fetch it.
        var upstreamDRsToConnectionId =
            DataModelHelper.GetProperty<Dictionary<DataReference, Guid>>(context, gdo.GetDataReference(),
                "UpstreamConnections");

        // Maps data references to the plug-in names of features already imported into the editor;
        // new successful imports are added to it and it is written back to the data model.
        var drsToImportedFeatures = DataModelHelper.GetProperty<Dictionary<DataReference, string>>(context,
            gdo.GetDataReference(), "ImportedFeatures");

        // Turbo sources with no imported feature yet; each option map is passed to ImportBGD after
        // the loop.
        Dictionary<DataReference, Dictionary<string, string>> NewDRsToOptions = new Dictionary<DataReference, Dictionary<string, string>>();
        // Turbo sources that already have an imported feature, plus imported features whose
        // connection is gone; they are refreshed together through RefreshImportBGDFeatures.
        Dictionary<DataReference, Dictionary<string, string>> NewBGDs = new Dictionary<DataReference, Dictionary<string, string>>();

        // A running editor with no geometry file means the editor holds data that a transfer would
        // replace, so the command stops before touching any connection.
        if (upstreamDRsToConnectionId.Count > 0 && gdo.IsRunning && String.IsNullOrEmpty(gdo.GeometryFilePath))
        {
            string details = Message.Format("RefreshFailed") + Message.Format(" Cannot initiate a data transfer while the downstream geometry system is running. This action will replace the current geometry editor data.");
            throw new UserReadableFailureException(details).OverrideVisibility(IsTestBenchRun() ? MessageType.Error : MessageType.Warning);
        }
        foreach (var DRstoConnectionId in upstreamDRsToConnectionId)
        {
            // refresh only dirty sources
            if (!sources.Contains(DRstoConnectionId.Key.Container))
                continue;

            // Types not listed below fall to the default case and are ignored.
            switch (DRstoConnectionId.Key.Type)
            {
                case "Geometry":

                    // Fetches the upstream geometry object over this connection; its
                    // GeomFileReference gives the file location used by both scenarios.
                    DataReference upstreamGeomDataref = TransferDataHelper.RetrieveData(context, DRstoConnectionId.Key,
                        DRstoConnectionId.Value);

                    DataReference upstreamFileReference = DataModelHelper.GetProperty<DataReference>
                        (context, upstreamGeomDataref, "GeomFileReference");
                    string upstreamGeomFilePath = DataModelHelper.GetProperty<string>(context,
                        upstreamFileReference, "Location");

                    // Binding gives typed access to the upstream object, so its running state and
                    // IsSpaceClaimGeometry flag can be compared with this one.
                    var upstreamGeomBoundData = context.Project.Bind<GeometryDataObject>(upstreamGeomDataref);

                    //Scenario 1: this geometry system was connected very first time - Apply all but geom file of upstream geom data
                    if (String.IsNullOrEmpty(gdo.GeometryFilePath))
                    {
                        // An empty GeometryFilePath means nothing has been pulled yet. The
                        // upstream file path and plug-in details are copied instead of refreshing
                        // features, and after this the path is set, so later refreshes take
                        // Scenario 2.
                        CopyDataProperties(gdo, context, upstreamFileReference, upstreamGeomDataref);

                        //maintain a map of geom repositorydr <-> geom data ref for future updates
                        var registeredFileInfo =
                            DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context,
                                upstreamGeomDataref, "RegisteredExternalFilesInfo");
                        // The upstream object keeps a map from each downstream geometry reference
                        // to its file info. Scenario 2 reads it back with
                        // registeredFileInfo[geomDataRef], so this entry must exist before that
                        // lookup.
                        var registeredInfo = new RegisteredFileInfo(upstreamGeomFilePath);
                        registeredFileInfo[geomDataRef] = registeredInfo;
                        // The updated map is written back through SetProperty so the upstream
                        // object stores the new entry.
                        DataModelHelper.SetProperty(context, upstreamGeomDataref, "RegisteredExternalFilesInfo", registeredFileInfo);

                        Addin.UpdateGeometryDataObjectProperties(context, Container, upstreamGeomFilePath, string.Empty,
                            upstreamFileReference);
                        Addin.UpdateGeometryDataObjectIcon(context, Container, upstreamFileReference);

                        // Skips the break at the end of the case; properties and icon for this
                        // connection are already set.
                        continue; //just proceed to next item
                    }

                    //Scenario 2: these geometry systems are already connected to consume parametric updates or design connection updates
                    else
                    {
                        // if downstream is agdb / SCDOC / pmdb file then execute refresh parameters
                        if (Addin.IsGeometryEditorFile(gdo.GeometryFilePath) ||
                            upstreamGeomBoundData.IsRunning) //upstream is agdb file
                        {
                            // Reads the same Location property of the same reference as
                            // upstreamGeomFilePath above.
                            string upstreamGeomAgdbFilePath = DataModelHelper.GetProperty<string>(context,
                                upstreamFileReference, "Location");
                            // Upstream files that cannot be imported are skipped without any
                            // message.
                            if (!Addin.IsGeometryImportable(upstreamGeomFilePath))
                                continue;

                            // When this geometry has IsSpaceClaimGeometry set and the upstream
                            // does not, a RefreshIgnored event of Error type is published and only
                            // this connection is skipped; the remaining connections still run.
                            if (gdo.IsSpaceClaimGeometry &&
                                !(upstreamGeomBoundData.IsSpaceClaimGeometry))
                            {
                                // Warn that the geometry was not loaded. And continue with other geometry loads to GUI.
                                string warningmessage = Message.Format("RefreshIgnored");
                                StandardMessageEvent smwarningevent =
                                    new StandardMessageEvent(MessageType.Error, "RefreshIgnored",
                                        "DMAddin",
                                        warningmessage, null, warningmessage, null);
                                EventManager.FrameworkInstance.PublishAndWait(smwarningevent);

                                continue;
                            }

                            // The editor is started only if needed, because the repair and attach
                            // calls below go through it.
                            bool isAlreadyRunning = gdo.IsRunning;
                            if (!isAlreadyRunning)
                            {
                                EditGeometry.InvokeAndWait(context, Container, false, gdo.IsSpaceClaimGeometry, "");
                            }

                            // This return ends the whole command, not just this connection: later
                            // connections, queued imports and the refresh signals are all skipped,
                            // though the disposer still runs.
                            if (!gdo.IsRunning)
                                return;

                            //fetch file path for this geom repository file from downstream DM
                            Dictionary<DataReference, RegisteredFileInfo> registeredFileInfo =
                                DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context,
                                    upstreamGeomDataref, "RegisteredExternalFilesInfo");
                            // Path the upstream file was given inside this editor's project, as
                            // registered in Scenario 1; the dictionary indexer throws
                            // KeyNotFoundException if no entry exists for geomDataRef.
                            string upstreamGeomFilePathInDownstreamDMProject = registeredFileInfo[geomDataRef].FilePathInDM;

                            gdo.GeometryEditor.SetGeometryCellRefreshing(true);
                            // Repair repoints the feature source from the registered in-project
                            // path to the current upstream location before attach is refreshed
                            // from that location, here with false as the last argument.
                            gdo.GeometryEditor.RepairImportAttachFeatureSource(upstreamGeomFilePathInDownstreamDMProject,
                                upstreamGeomAgdbFilePath, true);
                            gdo.GeometryEditor.RefreshAttachFeature(upstreamGeomAgdbFilePath,
                                context.Project.FileManager.ProjectFilesDirectoryPath, false);

                            gdo.GeometryEditor.RefreshGUI();
                        }

                        //upstream is CAD file
                        else
                        {
                            // For a CAD upstream where the downstream file is not an editor file,
                            // only the stored path is replaced and the editor is not involved.
                            gdo.GeometryFilePath = upstreamGeomFilePath;
                        }
                    }

                    break;

                case "FEMSetup":
                case "PrirezaCADObject":
                case "SimulationModelGeneratedPMDB":
                case "MechanicalResults":

                    // These are filled inside the try so that any retrieval or registration
                    // failure becomes one RefreshFailedOnRetrieve error in place of the original
                    // exception.
                    DataReference trFileReference = null;
                    string filepathInDownstreamDM = string.Empty;
                    string upstreamDMFilePath = null;

                    try
                    {
                        // A PrirezaCADObject is first registered as a file reference under this
                        // container, using the Location of the retrieved upstream object; other
                        // types return a file reference directly.
                        if (DRstoConnectionId.Key.Type == "PrirezaCADObject")
                        {
                            var upstreamACObjdataRef = TransferDataHelper.RetrieveData(context, DRstoConnectionId.Key,
                                DRstoConnectionId.Value);
                            upstreamDMFilePath = DataModelHelper.GetProperty<string>(context, upstreamACObjdataRef,
                                "Location");

                            trFileReference = PrirezaTransferUtility.RegisterFileReference(context, Container,
                                upstreamACObjdataRef, upstreamDMFilePath);
                        }

                        //PMDB or SimCode
                        else
                        {
                            trFileReference = TransferDataHelper.RetrieveData(context, DRstoConnectionId.Key,
                                DRstoConnectionId.Value);
                        }
                        filepathInDownstreamDM = Addin.GetFilePathFromDataReference(context, trFileReference);

                        // For these two types the upstream path equals the downstream path. For
                        // PrirezaCADObject it keeps the upstream Location, and for FEMSetup it
                        // stays null, which is safe because the later uses are limited to the
                        // other three types.
                        if (DRstoConnectionId.Key.Type == "SimulationModelGeneratedPMDB" ||
                            DRstoConnectionId.Key.Type == "MechanicalResults")
                            upstreamDMFilePath = filepathInDownstreamDM;
                    }
                    catch (Exception)
                    {
                        throw new UserReadableFailureException(Message.Format("RefreshFailedOnRetrieve"));
                    }


                    // On a first pull only the properties and icon are set; no editor call is
                    // made.
                    if (String.IsNullOrEmpty(gdo.GeometryFilePath))
                    {
                        Addin.UpdateGeometryDataObjectProperties(context, Container, filepathInDownstreamDM,
                            string.Empty
                            , trFileReference);
                        Addin.UpdateGeometryDataObjectIcon(context, Container, trFileReference);
                    }
                    else
                    {
                        //Case 1: Upstream is already pulled; just execute refresh parameters
                        if (gdo.GeometryFilePath == filepathInDownstreamDM)
                        {
                            // When the editor is not running, this connection is skipped; unlike
                            // the flip branch below, the editor is not started here.
                            if (!gdo.IsRunning)
                                continue;
                            gdo.GeometryEditor.SetGeometryCellRefreshing(true);
                            gdo.GeometryEditor.RefreshImportFeature(filepathInDownstreamDM,
                                context.Project.FileManager.ProjectFilesDirectoryPath);

                            // FEMSetup gets only the import refresh; the other three types also
                            // refresh their attach feature.
                            if (DRstoConnectionId.Key.Type == "SimulationModelGeneratedPMDB" ||
                                DRstoConnectionId.Key.Type == "MechanicalResults" ||
                                DRstoConnectionId.Key.Type == "PrirezaCADObject")
                            {
                                gdo.GeometryEditor.RefreshAttachFeature(filepathInDownstreamDM,
                                    context.Project.FileManager.ProjectFilesDirectoryPath, true);
                            }
                        }

                        //Case 2: Upstream file path must have been updated from JT to PMDB or SCDOC to BGD (flip)
                        //INTERNAL REQUIREMENT :: ALL THIS LOGIC BY ASSUMING ON ONE IMPORT FEATURE MAP TO ONLY ONE PMDB/BGD
                        else
                        {
                            //only a geometry editor AGDB file can flip
                            if (Addin.IsDMAddinFile(context, gdo.GeometryFilePath) &&
                                Addin.GetFileSuffix(gdo.GeometryFilePath) == "AGDB")
                            {
                                //bug FIX 417856: 2016 R1 regression: Prireza Flip from PMDB to CAD (BPP 520)
                                if (!Addin.IsGeometryImportable(filepathInDownstreamDM))
                                    continue;

                                bool isAlreadyRunning = gdo.IsRunning;
                                if (!isAlreadyRunning)
                                {
                                    // The editor is started with false for the
                                    // IsSpaceClaimGeometry argument, whatever gdo reports.
                                    EditGeometry.InvokeAndWait(context, Container, false, false, "");
                                }

                                if (!gdo.IsRunning)
                                    return;

                                gdo.GeometryEditor.SetGeometryCellRefreshing(true);
                                gdo.GeometryEditor.RefreshImportFeature(filepathInDownstreamDM,
                                    context.Project.FileManager.ProjectFilesDirectoryPath);
                                if (DRstoConnectionId.Key.Type == "SimulationModelGeneratedPMDB" ||
                                    DRstoConnectionId.Key.Type == "MechanicalResults" ||
                                    DRstoConnectionId.Key.Type == "PrirezaCADObject")
                                {
                                    // Repair moves the attach source from the downstream path to
                                    // the upstream path, and attach is then refreshed from the
                                    // upstream path.
                                    gdo.GeometryEditor.RepairImportAttachFeatureSource(filepathInDownstreamDM,
                                        upstreamDMFilePath, true);
                                    gdo.GeometryEditor.RefreshAttachFeature(upstreamDMFilePath,
                                        context.Project.FileManager.ProjectFilesDirectoryPath, true);
                                }
                            }
                        }
                    }

                    break;

                case "TurboGeometry":

                    DataReference turboPropertyRef;

                    try
                    {
                        // As in the file-transfer case, any retrieval failure is replaced by
                        // RefreshFailedOnRetrieve.
                        turboPropertyRef = TransferDataHelper.RetrieveData(context, DRstoConnectionId.Key,
                            DRstoConnectionId.Value);
                    }
                    catch (Exception)
                    {
                        throw new UserReadableFailureException(Message.Format("RefreshFailedOnRetrieve"));
                    }

                    var importOptions =
                        DataModelHelper.GetProperty<Dictionary<string, string>>(context, turboPropertyRef,
                            "ImportOptions");
                    DataReference geomFilenameDataRef =
                        DataModelHelper.GetProperty<DataReference>(context, turboPropertyRef, "GeometryFilename");
                    string sGeomString =
                        DataModelHelper.GetProperty<string>(context, geomFilenameDataRef, "Location");
                    // An empty Location adds nothing to either map, so that connection causes no
                    // import work.
                    if (!string.IsNullOrEmpty(sGeomString))
                    {
                        // Name and Filename are set on the retrieved options map before it is
                        // queued in one of the two maps.
                        importOptions["Name"] = Addin.GetSystemDisplayName(context, turboPropertyRef.Container);
                        importOptions["Filename"] = sGeomString;
                        // Determine if the request is to import a new file versus update an existing imported file
                        if (!drsToImportedFeatures.ContainsKey(DRstoConnectionId.Key))
                            NewDRsToOptions[DRstoConnectionId.Key] = importOptions;
                        else
                            NewBGDs[DRstoConnectionId.Key] = importOptions;
                    }

                    break;

                default:
                    break;
            }
        }

        // Imported features whose connection is no longer recorded are queued for refresh with
        // only an empty Filename option.
        foreach (var importedFeature in drsToImportedFeatures)
        {
            if (!upstreamDRsToConnectionId.ContainsKey(importedFeature.Key))
            {
                Dictionary<string, string> newOptions = new Dictionary<string, string>();
                newOptions["Filename"] = string.Empty;
                NewBGDs[importedFeature.Key] = newOptions;
            }
        }

        //import/process remaining new geometry

        bool isRefreshSuccess = true;
        // The suffix of the current geometry file decides below whether editor work is needed even
        // when nothing is queued.
        string geometryFileSuffix = Addin.GetFileSuffix(gdo.GeometryFilePath);
        bool isBgdFile = geometryFileSuffix == "BGD" || geometryFileSuffix == "MCNP";
        bool isFacetFile = geometryFileSuffix == "STL" || geometryFileSuffix == "AMF" || geometryFileSuffix == "PLY" ||
                           geometryFileSuffix == "OBJ" || geometryFileSuffix == "ZIP";
        // Editor work runs when anything is queued or when the file is a BGD, MCNP or facet file.
        // For example, an STL geometry with no turbo connections still starts the editor and runs
        // GenerateInvoker.
        if ((NewBGDs.Count > 0) || (NewDRsToOptions.Count > 0) || isBgdFile || isFacetFile)
        {
            bool isGeomRunning;
            // The running state is read under the container's read lock.
            using (((IReadLockContainer)context).ContainerReadLock(gdo.Container.ContainerReference))
            {
                isGeomRunning = gdo.IsRunning;
                string importedFilePath = gdo.GeometryFilePath;
            }

            // An empty path starts the editor with the object's own IsSpaceClaimGeometry flag. A
            // non-empty path is only accepted for the listed file kinds.
            if (!isGeomRunning)
            {
                if (String.IsNullOrEmpty(gdo.GeometryFilePath))
                {
                    EditGeometry.InvokeAndWait(context, Container, false, gdo.IsSpaceClaimGeometry, "");
                }
                else
                {
                    if (Addin.IsGeometryFileAGDB(gdo.GeometryFilePath) || Addin.IsGeometryFileSCDOC(gdo.GeometryFilePath) || isBgdFile
                        || isFacetFile)
                    {
                        // Facet files are opened with the same flag value as SCDOC files.
                        bool isScDocGeomFile = Addin.IsGeometryFileSCDOC(gdo.GeometryFilePath) || isFacetFile;
                        EditGeometry.InvokeAndWait(context, Container, false, isScDocGeomFile, "");

                        if (!gdo.IsRunning)
                            return;
                    }
                    else
                    {
                        // Any other file type stops the command, asking for the geometry to be
                        // edited before refreshing.
                        throw new UserReadableFailureException(Message.Format("EditBeforeRefreshing"));
                    }
                }

                // After a start from an empty path there is no early return, so generation below
                // can run even if the editor did not start.
                if (gdo.IsRunning)
                {
                    gdo.GeometryEditor.SetGeometryCellRefreshing(true);
                }
            }

            // generate and run cells in DM
            GenerateInvoker.InvokeAndWait(context, Container);

            // Every key in NewBGDs came from a connection already present in drsToImportedFeatures
            // or from iterating that map, so the plug-in name lookup finds each key.
            if (NewBGDs.Count > 0)
            {
                Dictionary<string, Dictionary<string, string>> dmPlugIns =
                    new Dictionary<string, Dictionary<string, string>>();
                foreach (var importedFile in NewBGDs)
                {
                    string oldPlugInName = drsToImportedFeatures[importedFile.Key];
                    dmPlugIns[oldPlugInName] = importedFile.Value;
                }

                int errorCode;
                try
                {
                    // A nonzero error code only marks the refresh unsuccessful and processing
                    // continues with new imports; an exception stops the command with
                    // RefreshFailed.
                    errorCode = gdo.GeometryEditor.RefreshImportBGDFeatures(dmPlugIns);
                }
                catch (Exception e)
                {
                    e.ToString();
                    throw new UserReadableFailureException(Message.Format("RefreshFailed"));
                }

                if (errorCode != 0)
                {
                    isRefreshSuccess = false;
                }
            }

            if (NewDRsToOptions.Count > 0)
            {
                foreach (var importEntry in NewDRsToOptions)
                {
                    string plugInName = string.Empty;
                    try
                    {
                        plugInName = gdo.GeometryEditor.ImportBGD(importEntry.Value);
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                        throw new UserReadableFailureException(Message.Format("RefreshFailed"));
                    }

                    // An empty plug-in name counts as a failed import and stops the remaining
                    // imports. Entries imported earlier in this loop stay in drsToImportedFeatures
                    // and are still saved below.
                    if (plugInName == string.Empty)
                    {
                        isRefreshSuccess = false;
                        break;
                    }
                    else
                    {
                        drsToImportedFeatures[importEntry.Key] = plugInName; //adding new BGD data in the dictionary
                    }
                }

                // Saved even after a failed import, so successfully imported features are not
                // imported again on the next refresh.
                DataModelHelper.SetProperty(context, gdo.GetDataReference(), "ImportedFeatures", drsToImportedFeatures);
            }
        }

        //required for parametric DM for download/export, and design connection
        string geometryPath = DataModelHelper.GetProperty<string>(context, geomDataRef, "GeometryFilePath");
        // Both values are read again from the data model because the steps above may have changed
        // them.
        bool isEditorRunning = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsRunning");
        // State is adjusted only when there is a geometry file or a running editor; otherwise
        // ObjectState is marked eAttentionRequired.
        if (!String.IsNullOrEmpty(geometryPath) || isEditorRunning)
        {
            var geometryComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, Container);
            // Only a component in the Failed state is changed: ObjectState becomes
            // RefreshRequired. It is raised to UpToDate when GeomFileReference is set and the
            // suffix is ANSTSYS or PMDB; for example, a failed component whose path ends in PMDB
            // ends up UpToDate.
            if (GetComponentStateQuery.InvokeAndWait(context, geometryComponent).State ==
                Melmedex.ProjectSchematic.State.Failed)
            {
                Addin.SetState(context, geomDataRef, Melmedex.ProjectSchematic.State.RefreshRequired, "ObjectState");
                var upstreamDataRef = DataModelHelper.GetProperty<DataReference>(context,
                    gdo.GetDataReference(), "GeomFileReference");
                if (upstreamDataRef != null)
                {
                    bool isACT = Addin.GetFileSuffix(geometryPath) == "ANSTSYS";
                    bool isPMDB = Addin.GetFileSuffix(geometryPath) == "PMDB";
                    if (isACT || isPMDB)
                    {   //if upstream is fixed after failure, change downstream state accordingly
                        Addin.SetState(context, geomDataRef, Melmedex.ProjectSchematic.State.UpToDate, "ObjectState");
                    }
                }
            }
        }
        else
        {
            Addin.SetState(context, geomDataRef, Melmedex.ProjectSchematic.State.eAttentionRequired, "ObjectState");
        }

        // Import failures are reported only here, after the state update, as a warning event
        // followed by RefreshFailed, so the refresh signals below are not sent.
        if (!isRefreshSuccess) //failing import on refresh. send warning
        {
            StandardMessageEvent smreporterevent = new StandardMessageEvent(MessageType.Warning, "ExceptionTypeString",
                "DMAddin", Message.Format("BladeEditor is not available"),
                Message.Format("BladeEditorNotAvailableDetails"));
            EventManager.FrameworkInstance.PublishAndWait(smreporterevent);
            throw new UserReadableFailureException(Message.Format("RefreshFailed"));
        }
        //this call is to mark the geometry component's current design point as stale
        using (((IWriteLockContainer)context).ContainerWriteLock(Container))
        {
            context.Project.SignalRefreshed(Container);
        }

        // CASE 258941 :
        // BPP 910 -- Unable to Ensure Upload
        // Signal file refreshed to get the new filepath added.
        if (RepositoryFilesToRefresh is not null &&
            RepositoryFilesToRefresh.Count > 0)
        {
            DataReference geomRepositoryFileReference =
                DataModelHelper.GetProperty<DataReference>(context, geomDataRef, "GeomRepositoryFileReference");
            // Only the first listed repository file is compared with this container's repository
            // reference; further entries do not affect whether the files-refreshed signal is sent.
            if (RepositoryFilesToRefresh.First().Equals(geomRepositoryFileReference))
            {
                using (((IWriteLockContainer)context).ContainerWriteLock(Container))
                {
                    context.Project.SignalFilesRefreshed(Container);
                }
            }
        }
    }

    /// <summary>
    /// Converts the engine data's Quantity-typed user properties to doubles in fixed units:
    /// EngineSpeed in rev min^-1, IVC and EVO in degrees, and any other Quantity in mm. Properties
    /// of any other runtime type are dropped, because the check matches the exact type. The values
    /// go to the editor's engine feature. If the editor cannot be started, only this source is
    /// skipped and Execute continues.
    /// </summary>
    private void RefreshICEngineData(IFullContext context, DataReference iceDataRef)
    {
        if (iceDataRef is not null)
        {
            // The geometry reference is looked up again from Container rather than taken from the
            // caller.
            DataReference geomDataRef =
                Addin.GetDataReferenceFromContainer(context, Container, "Geometry");
            GeometryDataObject gdo = Addin.GetGeometryDataObject(context, geomDataRef);
            Dictionary<string, double> parameters = new Dictionary<string, double>();
            Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> properties =
                GetEntityUserPropertiesQuery.InvokeAndWait(context, iceDataRef);
            foreach (var prop in properties)
            {
                if (prop.Value.GetType() == typeof(Quantity))
                {
                    var q = (Quantity) prop.Value;
                    // Keys are unique in the source map, so Add cannot hit a duplicate here.
                    if ("EngineSpeed" == prop.Key)
                        parameters.Add(prop.Key, q.GetConvertedValue("rev min^-1"));
                    else if ("IVC" == prop.Key || "EVO" == prop.Key)
                        parameters.Add(prop.Key, q.GetConvertedValue("degree"));
                    else
                        parameters.Add(prop.Key, q.GetConvertedValue("mm"));
                }
            }

            bool isRunning = gdo.IsRunning;
            if (!isRunning)
            {
                // The editor is started with false for the IsSpaceClaimGeometry argument, whatever
                // gdo reports.
                EditGeometry.InvokeAndWait(context, Container, false, false, "");
            }

            if (!gdo.IsRunning)
                return;

            gdo.GeometryEditor.SetGeometryCellRefreshing(true);
            gdo.GeometryEditor.RefreshICEngineManagerFeature(parameters);
        }
    }

    /// <summary>
    /// Returns the key of the first registered file whose in-project path has the ANSTSYS suffix,
    /// in dictionary enumeration order, or null when none matches.
    /// </summary>
    private DataReference GetActivePrirezaFile(IFullContext context, DataReference geomDataRef)
    {
        Dictionary<DataReference, RegisteredFileInfo> registeredFileInfo =
            DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef,
                "RegisteredExternalFilesInfo");
        foreach (var registeredFile in registeredFileInfo)
        {
            if (Addin.GetFileSuffix(registeredFile.Value.FilePathInDM) == "ANSTSYS")
                return registeredFile.Key;
        }

        return null;
    }

    /// <summary>
    /// IsTestBenchRun determines whether the TESTBENCH_RUN environment variable is set.
    /// </summary>
    private bool IsTestBenchRun()
    {
        // Only whether the variable exists matters, not its value.
        return !(System.Environment.GetEnvironmentVariable("TESTBENCH_RUN") is null);
    }

    /// <summary>
    /// The file path, plug-in names, file reference and geometry flags come from the upstream
    /// objects. UpstreamConnections and ImportedFeatures are read from this object's own data
    /// reference, so the downstream keeps its own connection and import maps.
    /// </summary>
    private void CopyDataProperties(GeometryDataObject geomDataObj, IFullContext context,
        DataReference upstreamGeomFileReference, DataReference upstreamGeomDataObjRef)
    {
        geomDataObj.GeometryFilePath = DataModelHelper.GetProperty<string>(context, upstreamGeomFileReference, "Location");
        geomDataObj.PlugInName = DataModelHelper.GetProperty<string>(context, upstreamGeomDataObjRef, "PlugInName");
        geomDataObj.TemporaryPlugInName = DataModelHelper.GetProperty<string>(context, upstreamGeomDataObjRef,
            "TemporaryPlugInName");
        geomDataObj.GeomFileReference = upstreamGeomFileReference;
        geomDataObj.UpstreamConnections = DataModelHelper.GetProperty<Dictionary<DataReference, Guid>>(context, geomDataObj.GetDataReference(), "UpstreamConnections");
        geomDataObj.ImportedFeatures = DataModelHelper.GetProperty<Dictionary<DataReference, string>>(context, geomDataObj.GetDataReference(), "ImportedFeatures");
        geomDataObj.IsSpaceClaimGeometry = DataModelHelper.GetProperty<bool>(context, upstreamGeomDataObjRef, "IsSpaceClaimGeometry");
        geomDataObj.downConnectionsRefreshedInCurrentSession = DataModelHelper.GetProperty<bool>(context, upstreamGeomDataObjRef, "downConnectionsRefreshedInCurrentSession");
    }
}
