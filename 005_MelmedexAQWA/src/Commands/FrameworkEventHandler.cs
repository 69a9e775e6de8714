/*
 * Reacts to framework lifecycle events for the model, setup, solution and results containers of
 * each project system. The constructor subscribes every handler to the FrameworkEvents singleton.
 * The pre-update handler records, for each model container, whether the editor was running, and
 * the all-updates-completed handler reads that record and then empties it, so the two handlers
 * work as a pair around each update. The design point handlers remap the model's database and mesh
 * file references through UpdateFileReference and pass new paths to connection managers found in
 * CoreAddin._addinConMgrDic by ModelHash. Replace, save and exit throw ApplicationBusyException
 * when EditorStatusQuery reports a busy editor, and shared CoreAddin flags are set and cleared
 * under their locks.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.AQWA.DataModel.Parameters;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.AQWA.Commands
{
    // This class provides a means to receive generic framework events from the AQWA Core Add-In.
    internal class FrameworkEventHandler
    {
        /// <summary>
        /// Maps each model container to whether its editor was running when a project or design
        /// point update began. It is filled by frameworkEvents_AboutToUpdateProjectOrDPs and read
        /// and then emptied by frameworkEvents_AllUpdatesCompleted. A container with no entry is
        /// left untouched after the update, because the exit check needs a recorded false value.
        /// </summary>
        private Dictionary <DataContainerReference, bool> aqwaEditorRunningBeforeUpdate;

        /// <summary>
        /// Wires each handler to FrameworkEvents.Instance. The event's invocation list holds a
        /// delegate to this object, so the singleton keeps the instance reachable for as long as
        /// the subscriptions stay in place.
        /// </summary>
        internal FrameworkEventHandler()
        {
            aqwaEditorRunningBeforeUpdate =
                new Dictionary<DataContainerReference, bool>();

            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            // ContainerOutputsGenerated is routed to frameworkEvents_ContainerUpdated, so the
            // handler name does not match the event name.
            frameworkEvents.ContainerOutputsGenerated +=
                frameworkEvents_ContainerUpdated;

            frameworkEvents.EntityModified +=
                frameworkEvents_EntityModified;

            frameworkEvents.ProjectAboutToReplace +=
                frameworkEvents_ProjectAboutToReplace;

            frameworkEvents.ProjectAboutToSave +=
                frameworkEvents_ProjectAboutToSave;

            frameworkEvents.ProjectSaved +=
                frameworkEvents_ProjectSaved;

            frameworkEvents.SessionExiting +=
                frameworkEvents_SessionExiting;

            frameworkEvents.SystemFullyCreated +=
                frameworkEvents_SystemFullyCreated;

            frameworkEvents.RequestACLERelease +=
                frameworkEvents_RequestACLERelease;

            // Project updates and design point updates share one start handler. Either kind of
            // update therefore records editor state and sets the update-in-progress flag that
            // frameworkEvents_AllUpdatesCompleted clears.
            frameworkEvents.AboutToUpdateProject +=
                frameworkEvents_AboutToUpdateProjectOrDPs;

            frameworkEvents.AboutToUpdateDPs +=
                frameworkEvents_AboutToUpdateProjectOrDPs;

            frameworkEvents.AllUpdatesCompleted +=
                frameworkEvents_AllUpdatesCompleted;

            frameworkEvents.DesignPointChanged +=
                frameworkEvents_DesignPointChanged;

            frameworkEvents.AboutToDeleteDesignPointFilesFromPartialUpdate +=
                frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate;
            frameworkEvents.DesignPointAboutToChange +=
            frameworkEvents_DesignPointAboutToChange;
        }

        /// <summary>
        /// Runs after a system is created or copied and branches on the event's Source string. It
        /// returns quietly when the event, its CommandContext or its System reference is missing.
        /// Only two Source values are acted on, and since Source is a single string, at most one
        /// branch runs for each event.
        /// </summary>
        private void frameworkEvents_SystemFullyCreated(object sender, FrameworkEventArgs e)
        {
            SystemFullyCreatedEvent standardEvent =
                            e.EventInformation as SystemFullyCreatedEvent;
            if (standardEvent == null)
                return;

            IFullContext commandContext = standardEvent.GetData("CommandContext")
                as IFullContext;
            if (commandContext == null)
                return;

            DataReference systemReference = standardEvent.GetData("System")
                as DataReference;
            if (systemReference == null)
                return;

            // One helper bound to the command context serves the entity lookups in both branches.
            DataSourceHelper dataS = new DataSourceHelper(commandContext);

            // Create branch: copies the new system's DisplayText into the model's ProjectName,
            // then initialises each setup container in the system and checks its upstream model
            // for newer geometry.
            if (standardEvent.Source == "Project.CreateSystemCommand")
            {
                string projectName =
                    DataModelHelper.GetProperty<string>(commandContext, systemReference,
                    "DisplayText");
                DataReference modelReference = null;
                SystemEntity systemEntity = null;
                // The read lock covers only the binding of the system and the scan of its
                // containers. If the system holds more than one model container, the last one
                // scanned supplies modelReference.
                using (e.Context.ContainerReadLock(systemReference.Container))
                {
                    if (e.Context.Project.Implements<SystemEntity>(systemReference))
                    {
                        systemEntity = e.Context.Project.Bind<SystemEntity>(systemReference);
                        foreach (DataContainerReference containerRef in
                            systemEntity.ContainsContainers)
                        {
                            if (e.Context.Project.GetContainerType(containerRef) ==
                                "Melmedex.AQWA.CoreAddin:AqwaModel")
                            {
                                modelReference =
                                    ContainerHelper.
                                    GetModelObjectDataReference(commandContext, containerRef);
                            }
                        }
                    }
                }

                // systemEntity is non-null whenever modelReference is set here, because
                // modelReference is only assigned after the bind succeeds.
                if (modelReference != null)
                {
                    DataModelHelper.SetProperty(e.Context, modelReference, "ProjectName",
                                         projectName);

                    foreach (DataContainerReference containerRef in
                            systemEntity.ContainsContainers)
                    {
                        if (commandContext.Project.GetContainerType(containerRef) ==
                                "Melmedex.AQWA.CoreAddin:AqwaSetup")
                        {
                            // The setup is initialised before its sources are queried. The
                            // geometry check that follows therefore sees the setup's source links
                            // in their initialised form.
                            NewSetupInvoker.InvokeAndWait(commandContext, containerRef);

                            // Looks through the setup's upstream sources. If a model container
                            // feeds the setup, modelReference is replaced by that container's
                            // AqwaModel entity. Otherwise it keeps the model found in the system
                            // itself.
                            SourceContainerDictionary
                                sources = GetSourcesForContainerQuery.InvokeAndWait(e.Context,
                                containerRef);
                            foreach (KeyValuePair<string, List<DataContainerReference>>
                                dict in sources)
                            {
                                foreach (DataContainerReference dataRef in dict.Value)
                                {
                                    if (e.Context.Project.GetContainerType(dataRef) ==
                                    "Melmedex.AQWA.CoreAddin:AqwaModel")
                                    {
                                        modelReference = dataS.GetEntity(dataRef
                                            , "AqwaModel");
                                    }
                                }
                            }

                            if (modelReference != null)
                            {
                                DataReference sysRef =
                                    ContainerHelper.GetSystemReferenceFromAQWAContainerReference
                                    (e.Context, containerRef);
                                DataReference sysRef1 =
                                    ContainerHelper.GetSystemReferenceFromAQWAContainerReference
                                    (e.Context, modelReference.Container);

                                // Continues only when the setup and the chosen model map to the
                                // same system reference, as compared with ==. A model that is
                                // shared in from another system is skipped.
                                if (sysRef == sysRef1)
                                {
                                    Output<SourceContainerDictionary> output =
                                        new Output<SourceContainerDictionary>();
                                    // The query writes the modified upstream containers into
                                    // output, which output.Get() then returns.
                                    GetModifiedUpstreamContainersQuery.InvokeAndWait(commandContext, containerRef, output);

                                    SourceContainerDictionary contDict = output.Get();
                                    foreach (KeyValuePair<string, List<DataContainerReference>> dict in
                                                 contDict)
                                    { }

                                    // The geometry entity is looked up in the model's own
                                    // container.
                                    DataReference geomRef = dataS.GetEntity(modelReference.Container,
                                        "Geometry");
                                    string error = null;
                                    // GetLatestGeometryFromDesignModeler returns a name, and the
                                    // error text comes back through the out parameter. A non-empty
                                    // name marks the model container EngineeringDataModified. For
                                    // example, "g1" sets the state, while "" leaves the state
                                    // unchanged.
                                    string latestName = CoreAddin.GetLatestGeometryFromDesignModeler(e.Context, geomRef, out error);
                                    if (latestName.Length > 0)
                                    {
                                        StateHelper.SetModelState(e.Context, Melmedex.ProjectSchematic.State.EngineeringDataModified, modelReference.Container);
                                    }
                                }
                            }
                        }
                    }

                }
            }

            // Copy branch: runs three passes over the copied system's containers. The first finds
            // the geometry, the second duplicates the model's files and realigns its geometry
            // stamps, and the third either clears stable hashes or removes transfer connections,
            // after which setups may be re-initialised.
            if (standardEvent.Source == "Project.CopySystemCommand")
            {
                // tempHashRef is never assigned, so null is passed as the last argument of every
                // RegisterFileCommand call below.
                DataReference tempHashRef = null;
                DataReference modelRef = null;
                bool leaveHashes = false;
                string directory = "";
                string suffix = "";
                DataReference mdbRef = null;
                DataReference geomRef = null;
                SystemEntity systemEntity = null;
                // The read lock only guards the bind. The later passes read the system's
                // containers without it.
                using (commandContext.ContainerReadLock(systemReference.Container))
                {
                    if (commandContext.Project.Implements<SystemEntity>(systemReference))
                        systemEntity = commandContext.Project.Bind<SystemEntity>(systemReference);
                }

                if (systemEntity != null)
                {
                    // First pass: takes the Geometry entity from either of the two geometry
                    // container types. If both types are present, the container that comes later
                    // in ContainsContainers wins.
                    foreach (DataContainerReference containerRef in
                            systemEntity.ContainsContainers)
                    {
                        if (commandContext.Project.GetContainerType(containerRef) ==
                            "Melmedex.Simulation.DataModel.Addin:Geometry")
                        {
                            geomRef = dataS.GetEntity(containerRef, "Geometry");
                        }
                        if (commandContext.Project.GetContainerType(containerRef) ==
                            "Melmedex.DesignModeler.Core.Addin:Geometry")
                        {
                            geomRef = dataS.GetEntity(containerRef, "Geometry");
                        }
                    }

                    // Second pass: handles each model container. The geometry reference must
                    // already be known, which is why this pass is separate from the first.
                    foreach (DataContainerReference containerRef in
                            systemEntity.ContainsContainers)
                    {
                        if (commandContext.Project.GetContainerType(containerRef) ==
                            "Melmedex.AQWA.CoreAddin:AqwaModel")
                        {
                            modelRef = dataS.GetEntity(containerRef
                                , "AqwaModel");

                            // The geometry container's modification time is read here and used
                            // below to realign GeomUpdate and GeomUsedUpdate. It needs geomRef to
                            // be non-null; a system without its own geometry container keeps its stamps.
                            long geomUpdate = geomRef != null ? commandContext.Project.GetLastModificationTime(geomRef.Container) : 0;
                            // DuplicateFiles holds the path of the source database file, and an
                            // empty string means nothing is copied. For example, with aqDB =
                            // D:\s\m.db, dbPath becomes D:\s\AQ, and each subfolder D:\s\AQ\x is
                            // copied into <directory>\AQ\x.
                            string aqDB = DataModelHelper.GetProperty<string>(commandContext, modelRef, "DuplicateFiles");
                            // leaveHashes keeps the value read for the last model container, and
                            // the third pass and the final re-initialisation use it.
                            leaveHashes = DataModelHelper.GetProperty<bool>(commandContext, modelRef, "LeaveHashes");
                            if (aqDB.Length > 0)
                            {
                                //Select a new .AQ directory and change all paths
                                GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(e.Context, containerRef);

                                // The unique directory query is invoked just before this line.
                                // originalPath is the model's current file path, and its folder
                                // becomes the destination directory for every copy below.
                                string originalPath = CoreAddin.GetAQWAFilePath(commandContext, containerRef, null);
                                directory = Path.GetDirectoryName(originalPath);
                                string destPath = directory;
                                suffix = "";
                                string search = "AQ";

                                //Full path to database directory
                                string dbPath = Path.GetDirectoryName(aqDB);
                                // Paths are joined with a literal backslash rather than
                                // Path.Combine, so they follow Windows separators.
                                dbPath = dbPath + "\\" + search;

                                //Copy the database folder contents
                                if (Directory.Exists(dbPath))
                                {
                                    // Only one level of subfolders is copied. Files sitting
                                    // directly in the AQ folder, and folders nested below the
                                    // first level, are not visited.
                                    var restuls = Directory.GetDirectories(dbPath);
                                    foreach (var dir in restuls)
                                    {
                                        var fles = Directory.GetFiles(dir);
                                        destPath = directory;
                                        if (!Directory.Exists(destPath))
                                            Directory.CreateDirectory(destPath);
                                        destPath = destPath + "\\" + search;
                                        if (!Directory.Exists(destPath))
                                            Directory.CreateDirectory(destPath);
                                        destPath = destPath + "\\" + Path.GetFileName(dir);
                                        if (!Directory.Exists(destPath))
                                            Directory.CreateDirectory(destPath);
                                        // suffix is reused as scratch space for each file name.
                                        // Copies overwrite existing files because the overwrite
                                        // flag is true.
                                        foreach (string file in fles)
                                        {
                                            suffix = Path.GetFileName(file);
                                            string destination = destPath;
                                            destination = destination + "\\" + suffix;
                                            File.Copy(file, destination, true);
                                        }
                                    }
                                }

                                // The mesh file sits beside the database with ".mesh" appended. It
                                // is copied to <directory>\<original file name>.mesh. For example,
                                // D:\s\m.db.mesh goes to <directory>\n.db.mesh when originalPath
                                // ends in n.db.
                                string mdb = aqDB + ".mesh";
                                if (File.Exists(mdb))
                                {
                                    suffix = Path.GetFileName(originalPath);
                                    suffix += ".mesh";
                                    destPath = directory;
                                    if (!Directory.Exists(directory))
                                        Directory.CreateDirectory(directory);
                                    destPath = destPath + "\\" + suffix;
                                    File.Copy(mdb, destPath, true);
                                }
                                // When the mesh copy did not run, destPath still names a folder
                                // (directory, or directory\AQ\x). File.Exists returns false for a
                                // folder, so no mesh file is registered in that case.
                                if (File.Exists(destPath))
                                {
                                    // The copied mesh is registered with the project, associated
                                    // with the model container, and stored in FileReferenceMesh.
                                    mdbRef = RegisterFileCommand.
                                        InvokeAndWait(commandContext, destPath
                                        , null, tempHashRef);
                                    AssociateFileWithContainerCommand.
                                        InvokeAndWait(commandContext, mdbRef, containerRef);
                                    DataModelHelper.SetProperty<DataReference>
                                        (commandContext, modelRef,"FileReferenceMesh",
                                        mdbRef);
                                }

                                // The database is copied to directory plus the original file name.
                                // That path is built from the two parts of originalPath, so it is
                                // the same location as originalPath.
                                suffix = Path.GetFileName(originalPath);
                                destPath = directory;
                                destPath = destPath + "\\" + suffix;
                                if (File.Exists(aqDB))
                                {
                                    if (!Directory.Exists(directory))
                                        Directory.CreateDirectory(directory);
                                    File.Copy(aqDB, destPath, true);
                                }
                                // Because the destination and originalPath are the same path, this
                                // check confirms that the copied database is in place. It is then
                                // registered, associated and stored in FileReference.
                                // DuplicateFiles is emptied afterwards so that the length check
                                // above skips the copy next time.
                                if (File.Exists(originalPath))
                                {
                                    DataReference dbRef = RegisterFileCommand.
                                        InvokeAndWait(commandContext, destPath, null,
                                        tempHashRef);
                                    AssociateFileWithContainerCommand.
                                        InvokeAndWait(commandContext, dbRef,
                                        containerRef);
                                    DataModelHelper.SetProperty<DataReference>(commandContext, modelRef,
                                        "FileReference", dbRef);
                                    DataModelHelper.SetProperty(commandContext, modelRef,
                                        "AQDBDatabaseFilesWritten", true);
                                    DataModelHelper.SetProperty(commandContext, modelRef,
                                        "Directory", directory);
                                    DataModelHelper.SetProperty(commandContext, modelRef,
                                        "DuplicateFiles", "");
                                }

                            }

                            // If GeomUsedUpdate equals GeomUpdate, both are set to the copy's
                            // geometry modification time, so they stay equal. For example, 5 and 5
                            // with a geometry time of 9 become 9 and 9. Unequal stamps, such as 5
                            // and 7, are kept as they are.
                            if (modelRef != null)
                            {
                                long geomUpdate1 =
                                    DataModelHelper.GetProperty<long>(commandContext, modelRef,
                                    "GeomUsedUpdate");
                                long geomUpdate2 =
                                    DataModelHelper.GetProperty<long>(commandContext, modelRef,
                                    "GeomUpdate");
                                if (geomRef != null && geomUpdate1 == geomUpdate2)
                                {
                                    DataModelHelper.SetProperty<long>(commandContext, modelRef, "GeomUpdate",
                                        geomUpdate);
                                    DataModelHelper.SetProperty<long>(commandContext, modelRef, "GeomUsedUpdate",
                                        geomUpdate);
                                }
                            }
                        }
                    }

                    // Third pass: does nothing unless a model was found. With leaveHashes false it
                    // clears OldStableHash on every setup, solution and results container. With
                    // leaveHashes true it removes transfer connections into the copied setups.
                    foreach (DataContainerReference containerRef in
                            systemEntity.ContainsContainers)
                    {
                        if (modelRef != null)
                        {
                            // Setting OldStableHash to an empty string on all three container
                            // kinds happens before the final pass re-initialises the setups with
                            // NewSetupInvoker.
                            if (leaveHashes == false)
                            {
                                if (commandContext.Project.GetContainerType(containerRef) ==
                                "Melmedex.AQWA.CoreAddin:AqwaSetup")
                                {
                                    DataReference setRef = dataS.GetEntity(containerRef
                                        , "AqwaSetup");
                                    DataModelHelper.SetProperty<string>(commandContext, setRef,
                                        "OldStableHash", "");
                                }
                                if (commandContext.Project.GetContainerType(containerRef) ==
                                "Melmedex.AQWA.CoreAddin:AqwaSolution")
                                {
                                    DataReference solRef = dataS.GetEntity(containerRef,
                                        "AqwaSolution");
                                    DataModelHelper.SetProperty<string>(commandContext, solRef,
                                        "OldStableHash", "");
                                }
                                if (commandContext.Project.GetContainerType(containerRef) ==
                                "Melmedex.AQWA.CoreAddin:AqwaResults")
                                {
                                    DataReference resRef = dataS.GetEntity(containerRef,
                                        "AqwaResults");
                                    DataModelHelper.SetProperty<string>(commandContext, resRef,
                                        "OldStableHash", "");
                                }
                            }
                            else
                            {
                                // LeaveHashes is reset on the model for every container in this
                                // pass. The local leaveHashes was read earlier and does not
                                // change, so every iteration still takes this branch.
                                DataModelHelper.SetProperty<bool>(commandContext, modelRef,
                                    "LeaveHashes", false);
                                if (commandContext.Project.GetContainerType(containerRef) ==
                                "Melmedex.AQWA.CoreAddin:AqwaSetup")
                                {
                                    // For each setup, looks at upstream solution containers. It
                                    // takes the Components of the solution's system (sysRef) and
                                    // of the setup's system (sysRef1), then deletes each transfer
                                    // connection from a solution component to a setup component.
                                    SourceContainerDictionary
                                        sources = GetSourcesForContainerQuery.InvokeAndWait(commandContext,
                                        containerRef);
                                    foreach (KeyValuePair<string, List<DataContainerReference>>
                                        dict in sources)
                                    {
                                        foreach (DataContainerReference dataRef in dict.Value)
                                        {
                                            if (commandContext.Project.GetContainerType(dataRef) ==
                                            "Melmedex.AQWA.CoreAddin:AqwaSolution")
                                            {
                                                DataReference sysRef =
                                                    ContainerHelper.
                                                    GetSystemReferenceFromAQWAContainerReference
                                                    (commandContext, dataRef);
                                                DataReference sysRef1 =
                                                    ContainerHelper.
                                                    GetSystemReferenceFromAQWAContainerReference
                                                    (commandContext, containerRef);
                                                List<DataReference> components =
                                                    DataModelHelper.GetProperty<List<DataReference>>(commandContext, sysRef, "Components");

                                                List<DataReference> components1 = DataModelHelper.GetProperty<List<DataReference>>(commandContext, sysRef1, "Components");

                                                foreach (DataReference reference in components)
                                                {
                                                    DataContainerReference firstContainer
                                                       = DataModelHelper.GetProperty<DataContainerReference>(commandContext, reference
                                                       , "DataContainer");
                                                    string firstType = commandContext.Project.
                                                        GetContainerType(firstContainer);
                                                    if (firstType ==
                                                        "Melmedex.AQWA.CoreAddin:AqwaSolution")
                                                    {
                                                        foreach (DataReference reference1 in
                                                            components1)
                                                        {
                                                            DataContainerReference
                                                            secondContainer
                                                           = DataModelHelper.
                                                           GetProperty<DataContainerReference>
                                                           (commandContext, reference1
                                                           , "DataContainer");

                                                            string secondType =
                                                                commandContext.Project.
                                                                GetContainerType(secondContainer);

                                                            if (secondType ==
                                                                "Melmedex.AQWA.CoreAddin:AqwaSetup")
                                                            {
                                                                // For example, if the source system has solution
                                                                // component S and the copy has setup component T,
                                                                // DeleteTransferConnectionCommand(S, T) removes the
                                                                // S to T link. Every solution and setup pair is
                                                                // tried, because both loops run in full.
                                                                DeleteTransferConnectionCommand.
                                                                InvokeAndWait(commandContext,
                                                                reference, reference1);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }


                    // Setups are only re-initialised when the hashes were cleared. When
                    // connections were removed instead, setups are left as they are.
                    if (leaveHashes == false)
                    {
                        foreach (DataContainerReference containerRef in
                                systemEntity.ContainsContainers)
                        {
                            if (commandContext.Project.GetContainerType(containerRef) ==
                                "Melmedex.AQWA.CoreAddin:AqwaSetup")
                            {
                                NewSetupInvoker.InvokeAndWait(commandContext, containerRef);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles ContainerOutputsGenerated for containers whose BaseName is "Geometry". Each
        /// model container downstream of that geometry within the same system gets SavedState set
        /// to EngineeringDataModified and an adjusted RefreshChanges counter.
        /// </summary>
        private void frameworkEvents_ContainerUpdated(object sender, FrameworkEventArgs e)
        {
            StandardDataEvent standardEvent = e.EventInformation as StandardDataEvent;
            if (standardEvent == null)
                return;

            // This is a direct cast, so a null value passes through to the check below, while data
            // of another type throws InvalidCastException.
            DataContainerReference topologyContainerRef =
                (DataContainerReference)standardEvent.GetData("Container");
            if (topologyContainerRef == null)
                return;

            if (topologyContainerRef.BaseName != "Geometry")
                return;

            DataSourceHelper dataS = new DataSourceHelper(e.Context);
            // The geometry container's system is resolved first, and the system's own model
            // container is then used as the reference point for the downstream search.
            DataReference sysRef =
                ContainerHelper.GetSystemReferenceFromAQWAContainerReference(e.Context, topologyContainerRef);
            if (sysRef != null)
            {
                DataContainerReference modelContRef =
                    ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", e.Context, sysRef);

                if (modelContRef != null)
                {
                    List<DataContainerReference> downstreams =
                        ContainerHelper.GetDownstreamReferencingAQWAContainers(
                                               e.Context,
                                               topologyContainerRef,
                                               modelContRef);

                    foreach (DataContainerReference contRef in downstreams)
                    {
                        DataReference aqwaRef = dataS.GetEntity(contRef, "AqwaModel");
                        DataModelHelper.SetProperty<State>(e.Context, aqwaRef, "SavedState",
                            State.EngineeringDataModified);
                        // RefreshChanges moves only from 0 to -1 and from 2 to 0. Any other value,
                        // such as 1 or -1, is left unchanged. The value is read once, so a 0 that
                        // becomes -1 is not then tested against 2.
                        int count = DataModelHelper.GetProperty<int>(e.Context, aqwaRef, "RefreshChanges");
                        if (count == 0)
                            DataModelHelper.SetProperty<int>(e.Context, aqwaRef, "RefreshChanges", -1);
                        if (count == 2)
                            DataModelHelper.SetProperty<int>(e.Context, aqwaRef, "RefreshChanges", 0);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when PropertyChangeUsages lists "Value" with a usage other than
        /// SpecUsage.Hidden. Missing change data, or a Value entry marked Hidden, gives false. The
        /// data is cast directly, so data of another type throws.
        /// </summary>
        private bool ParameterValueChanged(FrameworkEventArgs e,DataReference dref)
        {
            Melmedex.Utilities.Collections.ReadOnlyDictionary<string,SpecUsage> changedProperties= 
                (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, SpecUsage>)e.EventInformation.GetData("PropertyChangeUsages");
            if (changedProperties != null && changedProperties.ContainsKey("Value")&&changedProperties["Value"]!= SpecUsage.Hidden)
                return true;
            return false;
        }

        /// <summary>
        /// Handles two kinds of modified entity. The first is parameter adapters whose value
        /// changed, which mark the owning object modified. The second is System entities whose
        /// DisplayText changed, which is copied into the model's ProjectName. Any other entity is
        /// ignored.
        /// </summary>
        private void frameworkEvents_EntityModified(object sender, FrameworkEventArgs e)
        {

            StandardDataEvent standardEvent = e.EventInformation as StandardDataEvent;
            if (standardEvent == null)
                return;

            DataReference userDataReference =
                standardEvent.GetData("Entity") as DataReference;
            if (userDataReference == null)
                return;
            
            // Matches any entity type name that contains "ParameterAdapter". The branch always
            // returns at its end, so adapters never fall through to the System check, even when
            // the value did not change.
            if (userDataReference.Type.Contains("ParameterAdapter"))
            {
                var valueChanged = ParameterValueChanged(e, userDataReference);
                if (valueChanged)
                {
                    DataSourceHelper dataS = new DataSourceHelper(e.Context);

                    DataReference paramEntityRef = userDataReference;

                    if (paramEntityRef != null)
                    {
                        // Only parameters with access eAQWAParameterInput are processed. Other
                        // access kinds are left without IsParameterValueModified and without any
                        // state change.
                        if (DataModelHelper.GetProperty<ParameterAccess>(e.Context, paramEntityRef, "Access") ==
                        ParameterAccess.eAQWAParameterInput)
                        {
                            DataModelHelper.SetProperty<Boolean>(e.Context, paramEntityRef, "IsParameterValueModified", true);
                            DataReference reference = null;
                        
                            // The type of the parameter's container decides which object reference
                            // is fetched and which state setter runs. A container of any other
                            // type leaves reference null, so nothing is marked at the step below.
                            string type = e.Context.Project.GetContainerType(paramEntityRef.Container);

                            if (type == "Melmedex.AQWA.CoreAddin:AqwaModel")
                            {
                                reference = ContainerHelper.GetModelObjectDataReference(
                                    e.Context,
                                    paramEntityRef.Container);
                                StateHelper.SetModelState(e.Context,
                                  State.EngineeringDataModified, paramEntityRef.Container);                                
                             }
                            #region Setup
                            else if (type == "Melmedex.AQWA.CoreAddin:AqwaSetup")
                            {
                                reference = ContainerHelper.GetSetupObjectDataReference(
                                    e.Context,
                                    paramEntityRef.Container);
                                StateHelper.SetSetupState(e.Context,
                                    State.EngineeringDataModified, paramEntityRef.Container);
                            }
                            #endregion
                            #region Results
                            else if (type == "Melmedex.AQWA.CoreAddin:AqwaResults")
                            {
                                reference = ContainerHelper.GetResultObjectDataReference(
                                    e.Context,
                                    paramEntityRef.Container);
                                StateHelper.SetResultState(e.Context,
                                    State.EngineeringDataModified, paramEntityRef.Container);
                            }
                            #endregion

                            // The owning object gets ParameterValueModified. Then the model in the
                            // same system has its output parameter values marked out of date, so
                            // an input edited in the setup or results container also invalidates
                            // outputs held by the model.
                            if (reference != null)
                            {
                                DataModelHelper.SetProperty<Boolean>(e.Context, reference, "ParameterValueModified", true);
                                DataReference sysRef =
                                ContainerHelper.GetSystemReferenceFromAQWAContainerReference(e.Context, reference.Container);
                                if (sysRef != null)
                                {
                                    DataContainerReference modelContRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", e.Context, sysRef);
                                    // dataS.GetEntity may return null for a system without a model
                                    // container, which the check below handles.
                                    DataReference modelRef = dataS.GetEntity(modelContRef, "AqwaModel");
                                    if (modelRef != null)
                                    {
                                        ParameterHelper.SetOutputValuesOutofDate(e.Context, modelRef);
                                    }
                                }
                            }

                        }
                    }
                }
                return;
            }

            if (userDataReference.Type != "System")
                return;

            ReadOnlyCollection<string> properties =
                standardEvent.GetData("Properties")
                as ReadOnlyCollection<string>;

            // The rename path continues only when "DisplayText" appears among the changed property
            // names. For example, a change to ["Notes"] returns here.
            bool match = false;
            foreach (string property in properties)
            {
                if (property == "DisplayText")
                {
                    match = true;
                    break;
                }
            }

            if (!match)
            {
                return;
            }

            string projectName =
                DataModelHelper.GetProperty<string>(e.Context, userDataReference,
                "DisplayText");
            DataContainerReference modelContainerRef = null;
            DataReference modelReference = null;
            SystemEntity systemEntity = null;
            // The read lock covers the bind and the container scan. If the system holds several
            // model containers, the last one scanned is used.
            using (e.Context.ContainerReadLock(userDataReference.Container))
            {
                if (e.Context.Project.Implements<SystemEntity>(userDataReference))
                {
                    systemEntity = e.Context.Project.Bind<SystemEntity>(userDataReference);
                    foreach (DataContainerReference containerRef in
                        systemEntity.ContainsContainers)
                    {
                        if (e.Context.Project.GetContainerType(containerRef) ==
                             "Melmedex.AQWA.CoreAddin:AqwaModel")
                        {
                            modelContainerRef = containerRef;
                            modelReference = ContainerHelper.GetModelObjectDataReference
                                (e.Context, modelContainerRef);
                        }
                    }
                }
            }

            if (modelReference != null)
            {
                DataReference sysRef =
                    ContainerHelper.GetSystemReferenceFromAQWAContainerReference(e.Context, modelContainerRef);
                // The model container's system must be the renamed system itself. Equals compares
                // it with the bound entity's own data reference before ProjectName is overwritten.
                if (sysRef.Equals(systemEntity.GetDataReference()))
                {
                    DataModelHelper.SetProperty<string>(e.Context, modelReference, "ProjectName",
                        projectName);

                    //update the FileName of all open AQWA editors for this container

                    Output<Boolean> OutputContainerHasFile =
                       new Output<Boolean>();
                    Output<Boolean> ContainerBusy =
                       new Output<Boolean>();
                    Output<Boolean> ContainerOwnerDataVaultLocked =
                       new Output<Boolean>();

                    // EditorStatusQuery fills three outputs. Only "container has file" is used
                    // here, and when it is true, SetSaveDirectoryInvoker is run for the model
                    // container.
                    EditorStatusQuery.InvokeAndWait(e.Context, modelReference.Container, OutputContainerHasFile, ContainerBusy, ContainerOwnerDataVaultLocked);

                    if (OutputContainerHasFile.Get())
                    {
                        SetSaveDirectoryInvoker.InvokeAndWait(e.Context, modelReference.Container);
                    }
                }
            }
        }

        /// <summary>
        /// Before a project is replaced, each model container's editor is closed with ExitCommand
        /// if it has a file. A busy editor throws ApplicationBusyException. Containers visited
        /// earlier have already been exited, and later containers are not visited.
        /// </summary>
        private void frameworkEvents_ProjectAboutToReplace(object sender, FrameworkEventArgs e)
        {
            //foreach AQWA container
            foreach (DataContainerReference containerRef in
                 e.Context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {
                // A new helper is built for every container, but it always wraps the same
                // e.Context.
                DataSourceHelper dataS = new DataSourceHelper(e.Context);
                DataReference modelRef = dataS.GetEntity(containerRef, "AqwaModel");

                Output<Boolean> OutputContainerHasFile =
                    new Output<Boolean>();
                Output<Boolean> ContainerBusy =
                    new Output<Boolean>();
                Output<Boolean> ContainerOwnerDataVaultLocked =
                    new Output<Boolean>();

                EditorStatusQuery.InvokeAndWait(e.Context, modelRef.Container, OutputContainerHasFile, ContainerBusy, ContainerOwnerDataVaultLocked);

                if (OutputContainerHasFile.Get())
                {
                    if (ContainerBusy.Get())
                    {
                        throw new ApplicationBusyException("Workbench cannot close the AQWA editor because it's busy.");
                    }
                    else
                    {
                        ExitCommand.
                        InvokeAndWait(e.Context, modelRef.Container);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike replace and exit, save only checks and never closes an editor. The first model
        /// container whose editor has a file and is busy throws, and that ends the scan.
        /// </summary>
        private void frameworkEvents_ProjectAboutToSave(object sender, FrameworkEventArgs e)
        {
            DataSourceHelper dataS = new DataSourceHelper(e.Context);
            //foreach AQWA container
            foreach (DataContainerReference containerRef in
                 e.Context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {
                Output<Boolean> OutputContainerHasFile =
                    new Output<Boolean>();
                Output<Boolean> ContainerBusy =
                    new Output<Boolean>();
                Output<Boolean> ContainerOwnerDataVaultLocked =
                    new Output<Boolean>();
                DataReference modelRef = dataS.GetEntity(containerRef, "AqwaModel");
                EditorStatusQuery.InvokeAndWait(e.Context, modelRef.Container, OutputContainerHasFile, ContainerBusy, ContainerOwnerDataVaultLocked);

                if (OutputContainerHasFile.Get() && ContainerBusy.Get())
                {
                    throw new ApplicationBusyException("Workbench cannot save because AQWA editor is busy.");
                }
            }
        }

        /// <summary>
        /// After a save, BackupAQWAProjectInvoker runs once for each model container, in the order
        /// GetContainersByType returns them.
        /// </summary>
        private void frameworkEvents_ProjectSaved(object sender, FrameworkEventArgs e)
        {
            //foreach AQWA container
            foreach (DataContainerReference containerRef in
                 e.Context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {
                BackupAQWAProjectInvoker
                    .InvokeAndWait(e.Context, containerRef);
            }
        }

        /// <summary>
        /// Sets CoreAddin._IsDPUpdateGoingOn under its lock, then records for each model container
        /// whether CoreAddin.IsAqwaEditorRunning is true. The flag is cleared only in
        /// frameworkEvents_AllUpdatesCompleted, so it stays set until that handler runs.
        /// </summary>
        private void frameworkEvents_AboutToUpdateProjectOrDPs(object sender, FrameworkEventArgs e)
        {
            new DataSourceHelper(e.Context);

            bool isBusyBeforeUpdate;

            lock (CoreAddin._IsDPUpdateGoingOnFlagLock)
	        {
                CoreAddin._IsDPUpdateGoingOn = true;
	        }

            //  foreach AQWA container (if one is in the state "editor running" it should be in this state
            // after updates as well)
            foreach (DataContainerReference aqwaContainerRef in
                e.Context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {
                isBusyBeforeUpdate = CoreAddin.IsAqwaEditorRunning(e.Context, aqwaContainerRef); 
    
                // An existing entry is overwritten by the new reading. Entries for containers that
                // are no longer in the project remain until the completion handler clears the
                // dictionary.
                if (this.aqwaEditorRunningBeforeUpdate.ContainsKey(aqwaContainerRef))
                {
                    this.aqwaEditorRunningBeforeUpdate[aqwaContainerRef] =
                        isBusyBeforeUpdate;
                }
                else
                {
                    this.aqwaEditorRunningBeforeUpdate.Add(aqwaContainerRef, isBusyBeforeUpdate);
                }
            }
        }

        /// <summary>
        /// Restores editor state after updates and then clears the update flag. The flag is cleared
        /// even if anything above throws.
        /// </summary>
        private void frameworkEvents_AllUpdatesCompleted(object sender, FrameworkEventArgs e)
        {
            // Everything after this line sits inside the try, so the dictionary and flag reset in
            // finally also happens when a design point name fails to convert or a command throws.
            new DataSourceHelper(e.Context);		

            try
            {
            //  foreach AQWA container
            foreach (DataContainerReference aqwaContainerRef in
                e.Context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {
                // The active design point's Name is converted with Convert.ToInt32, which throws
                // FormatException for a non-numeric name. For example, "0" gives 0 and takes the
                // restart branch, while "3" skips it.
                DataReference dpRef = ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(e.Context);
                String currentDPName = DataModelHelper.GetProperty<String>(e.Context, dpRef, "Name");
                Int32 currentDPIndex = Convert.ToInt32(currentDPName);
                // On design point 0, a model whose editor is running has its setup's smart editor
                // started through SmartEditorStartInvoker.
                if (currentDPIndex == 0)
                {
                    DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(e.Context, aqwaContainerRef);
                    DataContainerReference setupContainerRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", e.Context, systemRef);
                    if (CoreAddin.IsAqwaEditorRunning(e.Context, aqwaContainerRef))
                    {
                        SmartEditorStartInvoker.InvokeAndWait(e.Context, setupContainerRef);
                    }
                }
                // Only containers recorded as not running are checked. If such an editor is
                // running now, it is exited, so the editor state from before the update is
                // restored. Containers recorded as running, or missing from the dictionary, are
                // left as they are.
                if (aqwaEditorRunningBeforeUpdate.ContainsKey(aqwaContainerRef) &&
                    !aqwaEditorRunningBeforeUpdate[aqwaContainerRef]) // Editor wasn't running, but is now, exit it again.
                {
                    if (CoreAddin.IsAqwaEditorRunning(e.Context, aqwaContainerRef))
                    {
                        ExitCommand.InvokeAndWait(e.Context, aqwaContainerRef);
                    }
                }
            }
            }
            finally
            {
            // The dictionary is emptied so that the next update starts with a fresh record.
            aqwaEditorRunningBeforeUpdate.Clear();

			lock (CoreAddin._IsDPUpdateGoingOnFlagLock)
	        {
                CoreAddin._IsDPUpdateGoingOn = false;
	        }
            }
        }

        /// <summary>
        /// Subscribed in the constructor but takes no action.
        /// </summary>
        private void frameworkEvents_DesignPointAboutToChange(object sender, FrameworkEventArgs e)
        {
        }
        /// <summary>
        /// While CoreAddin._ignoreStateEvents is set, each model that has parameters is moved to
        /// the active design point. Its database and mesh references are remapped to the design
        /// point work directory, and a started editor is given the new model root, name, model name
        /// and analysis directories, then exited again.
        /// </summary>
        private void frameworkEvents_DesignPointChanged(object sender, FrameworkEventArgs e)
        {
            lock (CoreAddin._stateEventFlagLock)
            {
                CoreAddin._ignoreStateEvents = true;
            }
            try
            {

                // The active design point reference is fetched before the loop, but the loop body
                // does not read dpRef.
                DataReference dpRef = ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(e.Context);

            DataSourceHelper dataS = new DataSourceHelper(e.Context);

            //  foreach AQWA container
            foreach (DataContainerReference aqwaContainerRef in
                e.Context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {
                // TryFirst yields the container's first AqwaModel entity, or null when there is
                // none, and null skips the container.
                DataReference modelRef =
                    ListOperations.TryFirst<DataReference>(
                    ProjectSchematicHelper.GetDataReferencesByType(e.Context, aqwaContainerRef, "AqwaModel"));
                if (modelRef == null)
                    continue;
                IEnumerable<DataReference> aqwaParams = ParameterHelper.FindAQWAParametersList(e.Context, modelRef);
                if (aqwaParams == null)
                    continue;
                // Only models with at least one parameter are remapped. A null or empty parameter
                // list moves on to the next container.
                if (!aqwaParams.Any())
                    continue;
                //Now need to reset the directory to the new DP file system
                UpdateFileReference(e, modelRef, "FileReference", null, e.Context.Project.FileManager.DesignPointWorkDirectoryName);
                // Passing null as the remap list makes UpdateFileReference replace both references
                // without filtering. The database reference is updated before the mesh reference.
                UpdateFileReference(e, modelRef, "FileReferenceMesh", null, e.Context.Project.FileManager.DesignPointWorkDirectoryName);
                // The helper is disposed when the using block ends, including when a call inside
                // it throws.
                using (new CoreAddin.AddinConnectionManager.BlockCellStateEventsHelper(e.Context, modelRef.Container))
                {
                    DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(e.Context, modelRef.Container);
                    DataContainerReference setupContainerRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", e.Context, systemRef);
                    // The smart editor is started on the system's setup container before the
                    // connection manager is looked up, and ExitCommand at the end of the block
                    // closes it again.
                    SmartEditorStartInvoker.InvokeAndWait(e.Context, setupContainerRef);
                    String targetFilePath = CoreAddin.GetAQWAFilePath(e.Context, modelRef.Container, null);
                    String targetDir = Path.GetDirectoryName(targetFilePath);
                    String ModelHash = DataModelHelper.GetProperty<string>(e.Context, modelRef, "ModelHash");
                    CoreAddin.AddinConnectionManager addinConMgr;
                    // The connection manager is found in CoreAddin._addinConMgrDic using the
                    // model's ModelHash as the key. The model root is the folder of the model's
                    // file path, and the model name is that file's name without its extension.
                    CoreAddin._addinConMgrDic.TryGetValue(ModelHash, out addinConMgr);
                    addinConMgr._melvirenHelper.WB2PutModelRoot(targetDir);
                    String DPname = DataModelHelper.GetProperty<string>(e.Context, modelRef, "ProjectName");
                    addinConMgr._melvirenHelper.WB2SetName(DPname);
                    addinConMgr._melvirenHelper.WB2SetModelName(Path.GetFileNameWithoutExtension(targetFilePath));
                    //Set new paths
                    List<DataContainerReference> childContainerRefs;
                    // Each setup container downstream of the model is given its own analysis
                    // directory. The directory is keyed by the setup's StableHash and resolved
                    // through the file manager with the container's system ID and "AQW".
                    childContainerRefs = ContainerHelper.GetDownstreamReferencingAQWAContainers(e.Context, modelRef.Container, setupContainerRef);
                    foreach (DataContainerReference containerRef1 in childContainerRefs)
                    {
                        DataReference setupRef = dataS.GetEntity(containerRef1, "AqwaSetup");
                        String stableHash = DataModelHelper.GetProperty<string>(e.Context, setupRef, "StableHash");
                        String analysisSysID = CoreAddin.GetSystemIDForContainer(e.Context, containerRef1);
                        String targetDir1 = e.Context.Project.FileManager.GetActiveAddinDirectoryPath(analysisSysID, "AQW");
                        addinConMgr._melvirenHelper.WB2SetAnalysisDir(stableHash, targetDir1);
                    }
                    // This overload takes only the setup container, with no context argument.
                    ExitCommand.InvokeAndWait(setupContainerRef);
                }//using (new AddinConnectionManager.BlockCellStateEventsHelper(e.Context, modelRef.Container))
            }

            }
            finally
            {
            lock (CoreAddin._stateEventFlagLock)
            {
                // This reset also runs when anything above throws.
                CoreAddin._ignoreStateEvents = false;
            }
            }
        }

        /// <summary>
        /// Before files of a partial update are deleted, any database or mesh reference of a
        /// parameterised model that appears among AffectedFiles is remapped to its copy in the base
        /// design point directory. If AffectedFiles is absent, the as cast yields null and both
        /// references are remapped.
        /// </summary>
        private void frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate(object sender, FrameworkEventArgs e)
        {
            ReadOnlyCollection<DataReference> selectedFilesToBeDeleted =
                e.EventInformation.GetData("AffectedFiles")
                as ReadOnlyCollection<DataReference>;

            //  foreach AQWA container
            foreach (DataContainerReference containerRef in
                e.Context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {
                // Models without an AqwaModel entity, or without parameters, are skipped in the
                // same way as in frameworkEvents_DesignPointChanged.
                DataReference modelRef =
                    ListOperations.TryFirst<DataReference>(
                    ProjectSchematicHelper.GetDataReferencesByType(e.Context, containerRef, "AqwaModel"));
                if (modelRef == null)
                    continue;
                IEnumerable<DataReference> aqwaParams = ParameterHelper.FindAQWAParametersList(e.Context, modelRef);
                if (aqwaParams == null)
                    continue;
                if (!aqwaParams.Any())
                    continue;
                UpdateFileReference(e, modelRef, "FileReference", selectedFilesToBeDeleted, e.Context.Project.FileManager.BaseDesignPointDirectoryName);
                UpdateFileReference(e, modelRef, "FileReferenceMesh", selectedFilesToBeDeleted, e.Context.Project.FileManager.BaseDesignPointDirectoryName);
            }
        }

        /// <summary>
        /// Reads the file reference stored under FileReferencePropertyName. When the remap list is
        /// null, or contains that reference, the handler asks GetDesignPointFileQuery for the
        /// matching file under targetDesingPointDirectoryName and writes the result back to the
        /// same property. A reference that is not in the list is left unchanged.
        /// </summary>
        private void UpdateFileReference(FrameworkEventArgs e, DataReference modelRef, string FileReferencePropertyName, ReadOnlyCollection<DataReference> fileReferencesToRemap, string targetDesingPointDirectoryName)
        {
            DataReference fileReference = DataModelHelper.GetProperty<DataReference>
                (e.Context, modelRef, FileReferencePropertyName);

            if (fileReferencesToRemap == null || fileReferencesToRemap.Contains(fileReference))
            {
                // query for new DP version of the mesh/database file reference
					DataReference dpFileRef =
						GetDesignPointFileQuery.InvokeAndWait(
						e.Context, fileReference, targetDesingPointDirectoryName);

						DataModelHelper.SetProperty<DataReference>(e.Context, modelRef,
															FileReferencePropertyName, dpFileRef);

            }
        }

        /// <summary>
        /// Asks idle editors to release their license through WB2ReleaseAcle. Without a
        /// CommandContext, every registered connection manager releases, but only for a
        /// "RequestACLERelease" event on the "License" topic whose Source is not "AQWA". With a
        /// context, each model is checked against the AQWAModelHash carried by the event.
        /// </summary>
        private void frameworkEvents_RequestACLERelease(object sender,
            FrameworkEventArgs e)
        {
            IProtectedContext commandContext = e.EventInformation.GetData("CommandContext") as IProtectedContext;
            if (commandContext == null)
            {
                if (e.EventInformation.Name.Equals("RequestACLERelease") &&
                e.EventInformation.Topic.Equals("License") && // no context available
                !e.EventInformation.Source.Equals("AQWA"))
                {
                    // Null entries in CoreAddin._addinConMgrDic are skipped. The method returns
                    // after this block whether or not the name, topic and source matched.
                    foreach (KeyValuePair<string, CoreAddin.AddinConnectionManager> item in CoreAddin._addinConMgrDic)
                    {
                        CoreAddin.AddinConnectionManager addinConMgr = item.Value;
                        if (addinConMgr != null)
                        {
                            addinConMgr._melvirenHelper.WB2ReleaseAcle();
                        }
                    }
                }
                return;
            }
            DataSourceHelper dataS = new DataSourceHelper(e.Context);
            DataContainerReference refUp = null;
            StandardEvent standardEvent = e.EventInformation as StandardEvent;
            if (commandContext != null)                
            {
                string hashReceived = e.EventInformation.GetData("AQWAModelHash") as string;
                // Every project container is scanned, and only the AqwaModel type is acted on.
                // refUp and dataS are reassigned on each match.
                foreach (DataContainerReference containerRef in commandContext.Project.GetContainers())
                {
                    if (commandContext.Project.GetContainerType(containerRef) == "Melmedex.AQWA.CoreAddin:AqwaModel")
                    {
                    refUp = containerRef;
                    dataS = new DataSourceHelper(e.Context);
                    DataReference modelRef = dataS.GetEntity(refUp, "AqwaModel");
                    string ModelHash = DataModelHelper.GetProperty<string>(e.Context, modelRef, "ModelHash");
                    // Decides whether this model releases. With no hash and a Source other than
                    // "AQWA", every model qualifies. With a hash such as "h1", models whose
                    // ModelHash is "h2" qualify, and the model whose hash is "h1" is skipped.
                    if ((((hashReceived == null) &&
                         (!standardEvent.Source.Equals("AQWA")))) ||
                        ((hashReceived != null) && (!hashReceived.Equals(ModelHash))))
                    {
                        Output<bool> OutputContainerHasFile = new Output<bool>();
                        Output<bool> ContainerBusy = new Output<bool>();
                        Output<bool> ContainerOwnerDataVaultLocked = new Output<bool>();
                     
                            EditorStatusQuery.InvokeAndWait(e.Context, modelRef.Container, OutputContainerHasFile, ContainerBusy, ContainerOwnerDataVaultLocked);
                        // Only an editor that has a file and is not busy releases. A busy editor
                        // is passed over without an exception, unlike in the replace, save and
                        // exit handlers.
                        if (OutputContainerHasFile.Get() && (!ContainerBusy.Get()))
                        {
                            CoreAddin.AddinConnectionManager addinConMgr;
                            CoreAddin._addinConMgrDic.TryGetValue(ModelHash, out addinConMgr);
                            addinConMgr._melvirenHelper.WB2ReleaseAcle();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Before the session exits, every model editor that has a file is closed with ExitCommand,
        /// and a busy editor throws ApplicationBusyException, which ends the scan. If the event
        /// carries no CommandContext, the handler does nothing.
        /// </summary>
        private void frameworkEvents_SessionExiting(object sender, FrameworkEventArgs e)
        {
            IProtectedContext commandContext = e.EventInformation.GetData("CommandContext") as IProtectedContext;
            if (commandContext == null)
                return;

            //foreach AQWA container
            foreach (DataContainerReference containerRef in
                 commandContext.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {
                // Queries here use the event's CommandContext rather than e.Context, as does the
                // exit command below.
                DataSourceHelper dataS = new DataSourceHelper(commandContext);
                DataReference modelRef = dataS.GetEntity(containerRef, "AqwaModel");
                Output<Boolean> OutputContainerHasFile =
                   new Output<Boolean>();
                Output<Boolean> ContainerBusy =
                   new Output<Boolean>();
                Output<Boolean> ContainerOwnerDataVaultLocked =
                   new Output<Boolean>();

                EditorStatusQuery.InvokeAndWait(commandContext, modelRef.Container, OutputContainerHasFile, ContainerBusy, ContainerOwnerDataVaultLocked);

                if (OutputContainerHasFile.Get())
                {
                    if (ContainerBusy.Get())
                    {
                        // The message is passed through Message.Format, while the replace handler
                        // passes the same text straight to the exception.
                        throw new ApplicationBusyException(Message.Format
                            ("Workbench cannot close the AQWA editor because it's busy."));
                    }
                    else
                    {
                        ExitCommand.
                        InvokeAndWait(commandContext, modelRef.Container);
                    }
                }
            }
        }


    }
}
