/*
 * Keeps the add-in's solver data in step with project-level framework events. The constructor
 * subscribes private handlers to the framework event singleton and to the design-point update
 * source. Each handler pulls the command context and containers out of the event payload and
 * returns early when a piece is missing, then acts on containers whose type string marks them as
 * solution, results or remap containers. The save, unarchive, rename and duplicate handlers
 * rewrite stored directory and file properties and push the new path or name to any open solver
 * session, while the delete, exit, replace and design-point handlers invalidate states or close
 * editors. The two static fields are set from outside through
 * SetCallbackContextForRunningAUTODYNApplications and SetCaller and are read by the
 * release-request handler, which clears the caller after it runs; Suspend and Resume detach and
 * reattach only that handler.
 */
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.ProjectSchematic.Data;
using System.Collections.Generic;
using Melmedex.Utilities;
using System.Collections.ObjectModel;
using ProjectSchematicEvents = Melmedex.ProjectSchematic.Events;
using AddinInfrastructure = Melmedex.Addins.Infrastructure;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;
using System;
using System.Reflection;
using Melmedex.Core.Messaging;

namespace Melmedex.AUTODYN.Commands
{
    class FrameworkEventHandler
    {
        /// <summary>
        /// Static callback context shared by every instance; while it is null the release-request
        /// handler returns at once without touching any session.
        /// </summary>
        internal static IFullContext callbackContextForRunningAUTODYNApplications = null;
        /// <summary>
        /// Solution container that made the current release request; the release handler skips the
        /// container whose Name equals this one's and then sets this field back to null.
        /// </summary>
        internal static DataContainerReference caller = null;

        /// <summary>
        /// Subscribes to ten framework events plus the design-point update event; the only handler
        /// that is ever removed is the release-request one, by Suspend.
        /// </summary>
        internal FrameworkEventHandler()
        {
            AddinInfrastructure.Events.FrameworkEvents frameworkEvents = AddinInfrastructure.Events.FrameworkEvents.Instance;
            frameworkEvents.ProjectAboutToReplace += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_ProjectAboutToReplace);
            frameworkEvents.RequestACLERelease += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_RequestACLERelease);
            frameworkEvents.EntityModified += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_EntityModified);
            frameworkEvents.SystemFullyCreated += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_SystemFullyCreated);
            frameworkEvents.ProjectUnarchived += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_ProjectUnarchived);
            frameworkEvents.ProjectAboutToSave += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_ProjectAboutToSave);
            frameworkEvents.ProjectSaved += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_ProjectSaved);
            frameworkEvents.SessionExiting += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_SessionExiting);
            frameworkEvents.SystemAboutToDelete += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_SystemAboutToDelete);
            frameworkEvents.DesignPointAboutToChange += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_DesignPointAboutToChange);
            
            // Design-point updates come from a separate event source whose args carry an
            // ActionState, so their handler has a different signature from the others.
            ProjectSchematicEvents.DesignPointEventSource.GetEventSource().Update += new EventHandler<ProjectSchematic.Events.UpdateEventArgs>
                (frameworkEvents_HandleDesignPointsAboutToUpdate);

        }

        /// <summary>
        /// On system deletion, each container being removed is dispatched by its type string to the
        /// matching Clear method; containers of any other type are ignored.
        /// </summary>
        private void frameworkEvents_SystemAboutToDelete(object sender, AddinInfrastructure.Events.FrameworkEventArgs e)
        {
            // The payload must be a StandardEvent carrying a CommandContext and a DataContainers
            // list; if any of the three casts yields null, the handler does nothing.
            StandardEvent deleteEvent = e.EventInformation as StandardEvent;
            if (deleteEvent == null)
            {
                return;
            }

            IFullContext context = deleteEvent.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }

            ReadOnlyCollection<DataContainerReference> systemContainers = deleteEvent.GetData("DataContainers") as ReadOnlyCollection<DataContainerReference>;
            if (systemContainers == null)
            {
                return;
            }
            foreach (DataContainerReference container in systemContainers)
            {
                // Only exact type-string matches count, so a solution container reaches
                // ClearSolution and none of the other branches.
                if (context.Project.GetContainerType(container) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution")
                {
                    ClearSolution(context, container);
                }
                else if (context.Project.GetContainerType(container) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results")
                {
                    ClearResults(context, container);
                }
                else if (context.Project.GetContainerType(container) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Remap")
                {
                    ClearRemap(context, container);
                }
            }
        }

        /// <summary>
        /// Leaving the session closes all solver editors; the same call is made on project replace,
        /// on a base design point change and after an update-all.
        /// </summary>
        private void frameworkEvents_SessionExiting(object sender, AddinInfrastructure.Events.FrameworkEventArgs e)
        {
            Addin.CloseAllEditors();
        }

        private void frameworkEvents_DesignPointAboutToChange(object sender, AddinInfrastructure.Events.FrameworkEventArgs e)
        {
            // The unboxing cast expects a bool under ChangeBaseDesignPoint; a change to any design
            // point other than the base one returns without closing editors.
            bool isBaseDesignPoint = (bool)e.EventInformation.GetData("ChangeBaseDesignPoint");
            if(!isBaseDesignPoint)
            {
                return;
            }
            Addin.CloseAllEditors();
        }

        /// <summary>
        /// Reacts only to update-all-design-points or remote project updates; every other update
        /// passes through untouched.
        /// </summary>
        private void frameworkEvents_HandleDesignPointsAboutToUpdate(object sender, ProjectSchematic.Events.UpdateEventArgs e)
        {
            if (AddinInfrastructure.StaticHelpers.UpdateEventHelper.IsUpdateAllDesignPointsUpdate(e) ||
                AddinInfrastructure.StaticHelpers.UpdateEventHelper.IsProjectUpdateViaRsm(e))
            {
                // In the Before phase, any solution whose bIsRunning flag is set makes the handler
                // throw ApplicationBusyException, which propagates back to the code raising the
                // update event.
                if (e.ActionState == ProjectSchematic.Events.ActionState.Before)
                {
                    ReadOnlyCollection<DataContainerReference> containers = e.Context.Project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");
                    foreach (DataContainerReference container in containers)
                    {
                        AUTODYNSolutionDataObject solutionData = Utilities.GetSolutionDataObjectFromContainerRef(e.Context.Project, container);
                        if (solutionData.bIsRunning)
                        {
                            throw new ApplicationBusyException();
                        }
                    }
                }
                else if (e.ActionState == ProjectSchematic.Events.ActionState.After)
                {
                    //Close any open AUTODYN apps
                    Addin.CloseAllEditors();
                }
            }
        }

        /// <summary>
        /// After a save, each solution container's directory is recomputed and stored on its data
        /// object, then the path is sent to the solver session if one exists.
        /// </summary>
        private void frameworkEvents_ProjectSaved(object sender, AddinInfrastructure.Events.FrameworkEventArgs e)
        {
            StandardEvent saveProjectEvent = e.EventInformation as StandardEvent;
            if (saveProjectEvent == null)
            {
                return;
            }

            IFullContext context = saveProjectEvent.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }

            ReadOnlyCollection<DataContainerReference> containers = context.Project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");
            foreach (DataContainerReference container in containers)
            {
                AUTODYNSolutionDataObject solutionData = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, container);
                // ipcManager may be null when no session is tied to this solution; both later uses
                // test for that.
                AUTODYNIPC ipcManager = Addin.GetIPCForReference(context, solutionData.GetDataReference());

                string uniqueDescriptor = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                // The path is computed from the container's unique directory name rather than read
                // back from the data object, so it follows the folder of the project as just
                // saved.
                string contPath = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueDescriptor, "ATD");

                // Writing Directory needs the container write lock; the using block releases it
                // before any messaging starts.
                using (((IWriteLockContainer)context).ContainerWriteLock(solutionData.Container.ContainerReference))
                {
                    solutionData.Directory = contPath;
                }
                // The guard checks ipcManager for null before reading its interface, so a system
                // with no solver session is skipped here.
                if (ipcManager != null && ipcManager._ipcinter != null)
                {
                    ipcManager.SetCWD(contPath);
                }

                // The CWD message is sent whenever a manager exists, even when the interface check
                // above skipped SetCWD.
                string channel = "CWD";
                if (ipcManager != null)
                    ipcManager.SendMessageToAd(channel, contPath);
            }
        }

        /// <summary>
        /// Before saving, the Autodyn.SaveSetup command runs once per solution container, with the
        /// container as its only argument.
        /// </summary>
        private void frameworkEvents_ProjectAboutToSave(object sender, AddinInfrastructure.Events.FrameworkEventArgs e)
        {
            StandardEvent saveProjectEvent = e.EventInformation as StandardEvent;
            if (saveProjectEvent == null)
            {
                return;
            }

            IFullContext context = saveProjectEvent.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }

            ReadOnlyCollection<DataContainerReference> containers = context.Project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");
            foreach (DataContainerReference container in containers)
            {
                ArgumentDictionary parameters = new ArgumentDictionary();
                parameters.Add("Container", container);
                // Wait blocks on each command in turn, so all setups are saved one after another
                // before this handler returns.
                context.InvokeAsync("Autodyn.SaveSetup", parameters).Wait();
            }
        }

        private void frameworkEvents_ProjectUnarchived(object sender, AddinInfrastructure.Events.FrameworkEventArgs e)
        {
            StandardEvent unarchiveProjectEvent = e.EventInformation as StandardEvent;
            if (unarchiveProjectEvent == null)
            {
                return;
            }

            IFullContext context = unarchiveProjectEvent.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }
            // After unarchiving, each solution object is asked to update its file location against
            // the new context.
            IEnumerable<DataContainerReference> solutionContainers = context.Project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");
            foreach (DataContainerReference container in solutionContainers)
            {
                AUTODYNSolutionDataObject solutionData = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, container);
                solutionData.UpdateFileLocation(context);
            }
        }

        /// <summary>
        /// Acts only on systems made by the copy-system command. It finds the copied solution and
        /// results containers, gives the copied setup its own directory, copies the input file
        /// there and re-registers it, resets flags and states, then copies the source file's folder
        /// for results.
        /// </summary>
        private void frameworkEvents_SystemFullyCreated(object sender, AddinInfrastructure.Events.FrameworkEventArgs e)
        {
            // oldSource stays empty unless an input file is copied, and the results step checks
            // it, so results are copied only when the setup also had a registered input file.
            string uniqueDescriptor = "", contPath = "", oldSource = "";
            SystemFullyCreatedEvent systemCreatedEvent = e.EventInformation as SystemFullyCreatedEvent;
            if (systemCreatedEvent == null)
            {
                return;
            }

            IFullContext context = systemCreatedEvent.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }
            DataReference system = systemCreatedEvent.GetData("System") as DataReference;
            if (system == null)
            {
                return;
            }
            DataSourceHelper helper = new DataSourceHelper(context);
            // The Source string is how a duplication is recognised; systems created any other way
            // leave this handler without changes.
            if (systemCreatedEvent.Source == "Project.CopySystemCommand")
            {
                // The copy's display text is stored later as the setup's SystemName.
                string displayText = StaticHelpers.DataModelHelper.GetProperty<string>(context, system, "DisplayText");
                DataReference autoDynSetupReference = null;
                DataReference autoDynResultsReference = null;
                SystemEntity systemEntity = null;

                // Binding the system entity needs a read lock on its container; systemEntity stays
                // null when the reference does not implement SystemEntity, and then nothing
                // further happens.
                using (((IReadLockContainer)context).ContainerReadLock(system.Container))
                {
                    if (((IProtectedContext)context).Project.Implements<SystemEntity>(system))
                        systemEntity = ((IProtectedContext)context).Project.Bind<SystemEntity>(system);
                }

                if (systemEntity != null)
                {
                    // Each matching container overwrites the reference found so far, so with
                    // several containers of one type the last one scanned wins, taking the first
                    // data reference of the requested type.
                    foreach (DataContainerReference container in systemEntity.ContainsContainers)
                    {
                        if (context.Project.GetContainerType(container) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution")
                        {
                            using (((IReadLockContainer)context).ContainerReadLock(container))
                            {
                                autoDynSetupReference = ListOperations.First(context.Project.GetDataReferencesByType(
                                    container, "AutodynSetup"));
                            }
                        }
                        else if (context.Project.GetContainerType(container) ==
                            "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results")
                        {
                            using (((IReadLockContainer)context).ContainerReadLock(container))
                            {
                                autoDynResultsReference = ListOperations.First(context.Project.GetDataReferencesByType(
                                    container, "AutodynAnalysis"));
                            }
                        }
                    }

                    if (autoDynSetupReference != null)
                    {
                        // The unique descriptor comes from the setup's own container, so the
                        // folder path follows the copied container rather than the source one.
                        uniqueDescriptor = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(
                            context, autoDynSetupReference.Container);
                        contPath = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueDescriptor, "ATD");

                        // Directory.CreateDirectory also succeeds when the folder already exists,
                        // so this check only skips a needless call.
                        if (!System.IO.Directory.Exists(contPath))
                        {
                            System.IO.Directory.CreateDirectory(contPath);
                        }

                        StaticHelpers.DataModelHelper.SetProperty<string>(context, autoDynSetupReference,
                            "SystemName", displayText);
                        StaticHelpers.DataModelHelper.SetProperty<string>(context, autoDynSetupReference,
                            "Directory", contPath);

                        DataReference autoDynFileReference = StaticHelpers.DataModelHelper.
                            GetProperty<DataReference>(context, autoDynSetupReference,
                            "FileReference");

                        DataReference CAERepReference = StaticHelpers.DataModelHelper.
                            GetProperty<DataReference>(context, autoDynSetupReference,
                            "CAERepReference");

                        string fileName = StaticHelpers.DataModelHelper.GetProperty<string>(context, autoDynSetupReference, "FileName");
                        string fileLocation, fileShortName, newFilePath;

                        //Copy across the AUTODYN input file and reregister it
                        if (autoDynFileReference != null)
                        {
                            // Location is the registered file's full path. For example,
                            // C:\a\b\in.ad gives fileShortName in.ad and oldSource C:\a\b, and
                            // with contPath C:\p\d the copy goes to C:\p\d\in.ad.
                            fileLocation = StaticHelpers.DataModelHelper.GetProperty<string>(context, autoDynFileReference,
                            "Location");
                            fileShortName = System.IO.Path.GetFileName(fileLocation);
                            oldSource = System.IO.Path.GetDirectoryName(fileLocation);
                            newFilePath = contPath + @"\" + fileShortName;

                            // Overwrite is true, so a leftover file of the same name in the new
                            // folder is replaced instead of causing an exception.
                            System.IO.File.Copy(fileLocation, newFilePath, true);

                            // The copy is registered as a new project file, and FileName and
                            // FileReference are pointed at it, so the duplicate no longer refers
                            // to the source system's file.
                            DataReference newAutodynFileRef =
                                RegisterFileCommand.InvokeAndWait(context, newFilePath, null, null);

                            StaticHelpers.DataModelHelper.SetProperty<string>(context, autoDynSetupReference,
                                "FileName", newFilePath);
                            StaticHelpers.DataModelHelper.SetProperty<DataReference>(context, autoDynSetupReference,
                                "FileReference", newAutodynFileRef);

                            // Marking the solution state up to date here is what the state read
                            // below picks up; without an input file, the state that came with the
                            // copy is kept.
                            StaticHelpers.DataModelHelper.SetProperty<ProjectSchematic.Queries.ComponentState>
                                (context, autoDynSetupReference, "_solutionState",
                                new ProjectSchematic.Queries.ComponentState(ProjectSchematic.State.UpToDate, ""));
                        }

                        // bDuplicating is cleared whether or not a file was copied.
                        StaticHelpers.DataModelHelper.SetProperty(context, autoDynSetupReference,
                            "bDuplicating", false);

                        //Set the container state 
                        ProjectSchematic.Queries.ComponentState solutionState = StaticHelpers.DataModelHelper.
                            GetProperty<ProjectSchematic.Queries.ComponentState>(
                                context, autoDynSetupReference,
                                "_solutionState");

                        // The state read back from the setup is applied as the container's
                        // solution state before the individual item states are refreshed.
                        Addin.SetSolutionState(context, SolutionStateType.eSolutionState,
                            solutionState.State, autoDynSetupReference.Container);

                        //The project will have been set to be stale by the duplication process
                        //Set the individual items to be up to date
                        Utilities.SetStatesUpdated(context, autoDynSetupReference.Container);
                    }

                    //Process the results container if present
                    if (autoDynResultsReference != null)
                    {
                        // Results are copied from the source input file's folder into the new
                        // folder, including subfolders.
                        if (oldSource != "")
                        {
                            ProcessDirectoryForDuplication(context, oldSource, contPath);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Handles a rename of an Autodyn system: it rejects names containing path-illegal
        /// characters, stores the name on the solution object and pushes it to an open solver
        /// session.
        /// </summary>
        private void frameworkEvents_EntityModified(object sender, AddinInfrastructure.Events.FrameworkEventArgs e)
        {
            StandardDataEvent modifiedEvent = e.EventInformation as StandardDataEvent;
            if (modifiedEvent == null)
            {
                return;
            }
            DataReference changedEntity = modifiedEvent.GetData("Entity") as DataReference;
            if (changedEntity == null)
            {
                return;
            }

            // Only System entities are considered; SystemType is then read under a read lock on
            // the system's container to keep only Autodyn systems.
            if (changedEntity.Type != "System")
                return;

            using (((IReadLockContainer)e.Context).ContainerReadLock(changedEntity.Container))
            {
                if ((string)e.Context.Project.GetProperty(changedEntity, "SystemType") != "Autodyn")
                {
                    return;
                }
            }

            // Properties lists the names that changed; the loop stops at the first DisplayText,
            // and without one the handler returns.
            ReadOnlyCollection<string> strList = modifiedEvent.GetData("Properties") as ReadOnlyCollection<string>;
            bool bResume = false;

            foreach (string str in strList)
            {
                if (str == "DisplayText")
                {
                    bResume = true;
                    break;
                }
            } 
            
            if (!bResume)
                return;

            string displayText = StaticHelpers.DataModelHelper.GetProperty<string>(e.Context, changedEntity, "DisplayText");
            
            // These are the characters that Windows file names cannot contain; the name is later
            // sent to the solver alongside a folder path.
            if (displayText.Contains(@"\") || displayText.Contains(@"/") ||
                displayText.Contains(":") || displayText.Contains("*") || displayText.Contains("?") || displayText.Contains("\"") ||
                displayText.Contains("<") || displayText.Contains(">") || displayText.Contains("|"))
            {
                // An error message is published and waited on, then the display text is reset to
                // AUTODYN in the model and locally, so the rest of the method uses the replacement
                // name.
                StandardMessageEvent msgEvt = new StandardMessageEvent(MessageType.Error, "Illegal Ident", "AUTODYN", "Illegal Characters in system name.\n The characters \\/:*?\"<>| are not allowed in an AUTODYN system name.", null);
                EventManager.FrameworkInstance.PublishAndWait(msgEvt);
                StaticHelpers.DataModelHelper.SetProperty<string>(e.Context, changedEntity, "DisplayText", "AUTODYN");
                displayText = "AUTODYN";
            }

            DataContainerReference containerRef = null;
            using (((IReadLockContainer)e.Context).ContainerReadLock(changedEntity.Container))
            {
                // Containers are enumerated under the system container's read lock, and each
                // solution container found is updated in turn.
                if (e.Context.Project.Implements<SystemEntity>(changedEntity))
                {
                    SystemEntity systemEntity = e.Context.Project.Bind<SystemEntity>(changedEntity);
                    foreach (DataContainerReference container in systemEntity.ContainsContainers)
                    {
                        if (e.Context.Project.GetContainerType(container) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution")
                        {
                            containerRef = container;
                            AUTODYNSolutionDataObject solutionDataObject =
                                Utilities.GetSolutionDataObjectFromContainerRef(e.Context.Project, containerRef);

                            AUTODYNIPC ipcManager = Addin.GetIPCForReference(e.Context, solutionDataObject.GetDataReference());

                            // The solution container's write lock is taken while the system
                            // container's read lock is still held.
                            using (((IWriteLockContainer)e.Context).ContainerWriteLock(solutionDataObject.Container.ContainerReference))
                            {
                                solutionDataObject.SystemName = displayText;
                            }

                            // Only an open session is sent the new window title and the NAME
                            // message.
                            if (ipcManager.IsIPCOpen())
                            {
                                Utilities.SendWindowTitle(ipcManager, displayText);

                                string uniqueDescriptor = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(e.Context, containerRef);
                                string contPath = e.Context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueDescriptor, "ATD");

                                string channel = "NAME";
                                // The message is the lower-cased name and the folder path, each in
                                // braces: the name Blast Test with path C:\p\d gives {blast
                                // test}{C:\p\d}.
                                string msg = "{" + displayText.ToLower() + "}{" + contPath + "}";
                                ipcManager.SendMessageToAd(channel, msg);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Invalidates the remap state of the given container, then refreshes item states on the
        /// first solution container in the project, which need not be the one tied to this remap.
        /// </summary>
        internal static void ClearRemap(IFullContext context, DataContainerReference container)
        {
            DataContainerReference solutionContainer = null;
            // The order returned by GetContainers decides which solution container is taken when
            // the project holds several.
            foreach (DataContainerReference cont in context.Project.GetContainers())
            {
                if (context.Project.GetContainerType(cont) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution")
                {
                    solutionContainer = cont;
                    break;
                }
            }

            AUTODYNSolutionDataObject solutionData = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, solutionContainer);

            // The remap state is set on the container passed in, while the state refresh below
            // uses the solution container found above.
            Addin.SetSolutionState(context, SolutionStateType.eRemapState, ProjectSchematic.State.Invalidated, container);
            Utilities.SetStatesUpdated(context, solutionContainer);

        }

        /// <summary>
        /// Detaches a solution whose system is being deleted: it unregisters the input file, clears
        /// the remap when material conditions were exposed, and nulls file references and resets
        /// Precision and strUserExecutable, then invalidates the solution state.
        /// </summary>
        internal static void ClearSolution(IFullContext context, DataContainerReference container)
        {
            AUTODYNSolutionDataObject solutionData = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, container);
            if (solutionData != null)
            {
                // An empty FileName means no input file was set, so no unregistering takes place.
                if (solutionData.FileName != "")
                {
                    // The file is first unregistered through its stored reference; the file list
                    // is then searched for a case-insensitive path match, and the first match is
                    // unregistered as well.
                    UnregisterFileCommand.InvokeAndWait(context, solutionData.FileReference, true, false);
                    ReadOnlyCollection<DataReference> files = null;
                    // CurrentFiles is read under the file manager's container lock, and the loop
                    // runs after that lock is released.
                    using (((IReadLockContainer)context).ContainerReadLock(context.Project.FileManager.ContainerReference))
                    {
                        files = context.Project.FileManager.CurrentFiles;
                    }
                    foreach (DataReference file in files)
                    {
                        string location = StaticHelpers.DataModelHelper.GetProperty<string>(
                            context, file, "Location");
                        if (location != null && location != "" && solutionData.FileName.ToLower().Equals(location.ToLower()))
                        {
                            UnregisterFileCommand.InvokeAndWait(context, file, true, false);
                            break;
                        }
                    }
                }
                // As in ClearRemap, the remap container used is the first of its type in the
                // project, not one linked to this solution.
                if (solutionData.bHasExposedMaterialConditions)
                {
                    DataContainerReference double_mat_Ref = null;
                    foreach (DataContainerReference cont in context.Project.GetContainers())
                    {
                        if (context.Project.GetContainerType(cont) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Remap")
                        {
                            double_mat_Ref = cont;
                            break;
                        }
                    }
                    ClearRemap(context, double_mat_Ref);
                    solutionData.MaterialConditionsReference = null;
                }
                solutionData.CAERepReference = null;
                solutionData.FileReference = null;
                // Precision is reset to a one-element array holding Single.
                solutionData.Precision = new string[] { "Single" };
                solutionData.strUserExecutable = "";
            }

            Addin.SetSolutionState(context, SolutionStateType.eSolutionState,
                ProjectSchematic.State.Invalidated, container);
            // The stored state is reset only when a solution object was found.
            if (solutionData != null)
                solutionData._solutionState.State = ProjectSchematic.State.Invalidated;
            Utilities.SetStatesUpdated(context, container);
        }

        /// <summary>
        /// Before invalidating the results state, unregisters each current file whose Location no
        /// longer exists on disk, but only when the file manager reports files to repair.
        /// </summary>
        internal static void ClearResults(IFullContext context, DataContainerReference container)
        {
            if (context.Project.FileManager.HasFilesToRepair())
            {
                ReadOnlyCollection<DataReference> files = null;
                using (((IReadLockContainer)context).ContainerReadLock(context.Project.FileManager.ContainerReference))
                {
                    files = context.Project.FileManager.CurrentFiles;
                }
                foreach (DataReference file in files)
                {
                    string location = StaticHelpers.DataModelHelper.GetProperty<string>(
                        context, file, "Location");
                    // Null or empty locations are skipped, so File.Exists is only asked about real
                    // paths; every missing file is unregistered, not just the first one found.
                    if (location != null && location != "" && !System.IO.File.Exists(location))
                    {
                        UnregisterFileCommand.InvokeAndWait(context, file, true, false);
                    }
                }
            }

            Addin.SetSolutionState(context, SolutionStateType.eResultsState,
                ProjectSchematic.State.Invalidated, container);
            Utilities.SetStatesUpdated(context, container);
        }

        /// <summary>
        /// Sends the RACL message "now" to each other open solver session when the request comes
        /// from the add-in itself or from MECH, skipping the caller's container, and afterwards
        /// clears caller.
        /// </summary>
        private void frameworkEvents_RequestACLERelease(object sender, AddinInfrastructure.Events.FrameworkEventArgs e)
        {
            if (callbackContextForRunningAUTODYNApplications == null)
            {
                return;
            }
            DataContainerReference containerRef = null;

            StandardEvent standardEvent = e.EventInformation as StandardEvent;
            // The event information is used as a StandardEvent here; its Source selects the two
            // accepted origins, and any other source returns without change.
            string eventSource = standardEvent.Source;
            if (eventSource != "Melmedex.AUTODYN" && eventSource != @"MECH")
            {
                return;
            }

            // The stored callback context is used instead of the event's own context, both to list
            // containers and to find sessions.
            foreach (DataContainerReference container in callbackContextForRunningAUTODYNApplications.Project.GetContainers())
                {
                    if (callbackContextForRunningAUTODYNApplications.Project.GetContainerType(container) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution")
                    {
                        containerRef = container;
                        // Containers are compared by Name with the stored caller, so caller must
                        // be set through SetCaller before a request reaches this loop, and the
                        // requesting solution is not messaged.
                        if (containerRef.Name == caller.Name)
						{
							continue;
						}
						AUTODYNSolutionDataObject solutionDataObject = Utilities.GetSolutionDataObjectFromContainerRef(callbackContextForRunningAUTODYNApplications.Project, containerRef);
						if (solutionDataObject != null)
						{
							AUTODYNIPC ipcManager = Addin.GetIPCForReference(callbackContextForRunningAUTODYNApplications, solutionDataObject.GetDataReference());
							if (ipcManager.IsIPCOpen())
							{
								string channel = "RACL";
								string msg = "now";
								ipcManager.SendMessageToAd(channel, msg);
							}
						}
					}
				}
				// Clearing caller means the next request needs a fresh SetCaller call.
				caller = null;
        }
		/// <summary>
		/// Suspend the framework events handler
		/// </summary>
		public void Suspend()
        {
            AddinInfrastructure.Events.FrameworkEvents frameworkEvents = AddinInfrastructure.Events.FrameworkEvents.Instance;
            // A new delegate for the same instance and method compares equal to the one added in
            // the constructor, so this removes that subscription; all other handlers stay
            // attached.
            frameworkEvents.RequestACLERelease -= new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_RequestACLERelease);
        }
        /// <summary>
        /// Resume the framework events handler
        /// </summary>
        public void Resume()
        {
            AddinInfrastructure.Events.FrameworkEvents frameworkEvents = AddinInfrastructure.Events.FrameworkEvents.Instance;
            // Re-adds the release-request handler that Suspend removed.
            frameworkEvents.RequestACLERelease += new EventHandler<AddinInfrastructure.Events.FrameworkEventArgs>(frameworkEvents_RequestACLERelease);
        }

		/// <summary>
		/// Set context for callback
		/// </summary>
		/// <param name="context">current context</param>
		public void SetCallbackContextForRunningAUTODYNApplications(IFullContext context)
        {
            // A callback context is created from the given context and kept in the static field,
            // so the release handler can reach the project when a later request arrives.
            callbackContextForRunningAUTODYNApplications = context.CreateCallbackContext();
        }

		/// <summary>
		/// Set Caller
		/// </summary>
		/// <param name="reference">current data container reference</param>
		public void SetCaller(DataContainerReference reference)
        {
            // Stores the container that the next release request skips.
            caller = reference;
        }

        /// <summary>
        /// Replacing the project closes all solver editors before the replacement happens.
        /// </summary>
        private void frameworkEvents_ProjectAboutToReplace(object sender, AddinInfrastructure.Events.FrameworkEventArgs e)
        {
            Addin.CloseAllEditors();
        }

        /// <summary>
        /// Returns true when the container's sources include a MechanicalSetup or a
        /// SimulationGeneratedMesh key, and false otherwise.
        /// </summary>
        private bool ConnectedToSimulation(IFullContext context, DataContainerReference Container)
        {
            SourceContainerDictionary matches = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
            if (matches.ContainsKey("MechanicalSetup") || matches.ContainsKey("SimulationGeneratedMesh"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method used during Duplication of projects to move the result files
        /// The directory of results is copied to the new project
        /// Complicated by the fact that the results directory may have nested directories
        /// Files in the sub directories need to be moved to the correct place
        /// </summary>
        /// <param name="ctx">The context needed to perform the operation</param>
        /// <param name="InputDir">The directory containing the original results</param>
        /// <param name="OutputDir">The directory which the output should be written to</param>
        private void ProcessDirectoryForDuplication(IFullContext ctx, string InputDir, string OutputDir)
        {
            //First process any files within the path specified by InputDir
            string[] files = System.IO.Directory.GetFiles(InputDir, "*.*");

            // Files at this level are copied, with overwrite, into OutputDir under their own
            // names.
            foreach (string file in files)
            {
                string new_file = OutputDir + @"\" + System.IO.Path.GetFileName(file);
                System.IO.File.Copy(file, new_file, true);
            }

            //Now process any sub directories
            string[] subdirs = System.IO.Directory.GetDirectories(InputDir);
            foreach (string subdir in subdirs)
            {
                // The substring starts at the last backslash, so it keeps the separator: subdir
                // C:\src\run1 gives \run1, and the output folder becomes OutputDir\run1.
                int pos = subdir.LastIndexOf('\\');
                string new_subdir = subdir.Substring(pos);

                string tempOutputDir = OutputDir + new_subdir;
                System.IO.Directory.CreateDirectory(tempOutputDir);
                // The recursion copies nested folders to any depth, creating each output subfolder
                // before copying into it.
                ProcessDirectoryForDuplication(ctx, subdir, tempOutputDir);
            }
        }
    }

}
