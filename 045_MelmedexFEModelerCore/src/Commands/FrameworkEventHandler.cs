/*
 * Routes framework and project-schematic notifications to FE Modeler add-in actions over every
 * container of type Melmedex.FEModeler.Core.Addin:FEMSetup. The constructor attaches the handlers,
 * so nothing here reacts until an instance exists; the handlers keep no instance state and read
 * everything from the event arguments. Most handlers ask EditorStatusInvoker whether each system's
 * editor is valid and busy. They then either throw ApplicationBusyException to stop a save,
 * replace, delete or update, or close editors with or without saving. Design point events end in
 * RemapFileReferences, which repoints the stored file references of every FEM system at a target
 * design point directory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.Units.Queries;
using Melmedex.FEModeler.Core.Queries;
using Melmedex.FEModeler.Core.DataModel;

namespace Melmedex.FEModeler.Core.Commands
{
    // Helper class to handle framework events
    class FrameworkEventHandler
    {
        /// <summary>
        /// Subscribe to framework events.
        /// </summary>
        internal FrameworkEventHandler()
        {
            // FrameworkEvents is reached through its shared Instance; the EntitiesCreated handler
            // fetches the same Instance to detach itself, so subscribe and unsubscribe act on one
            // event source.
            Melmedex.Addins.Infrastructure.Events.FrameworkEvents fev = Melmedex.Addins.Infrastructure.Events.FrameworkEvents.Instance;

            // EntitiesCreated is detached again by its own handler after the first call, so the
            // command context is captured only once.
            fev.EntitiesCreated += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_EntitiesCreated);
            // EntityModified is routed to the handler named EntitiesModified; the names differ,
            // but it is the only subscriber to that event here.
            fev.EntityModified += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_EntitiesModified);
            fev.ProjectAboutToReplace += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_ProjectAboutToReplace);
            fev.ProjectAboutToSave += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_ProjectAboutToSave);
            fev.ProjectSaved += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_ProjectSaved);
            fev.ContainerDeleted += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_ContainerDeleted);
            fev.UnitSystemListChanged += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_UnitSystemListChanged);
            fev.SessionExiting += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_SessionExiting);
            fev.AboutToUpdateProject += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_AboutToUpdateProject);
            // Design point updates come from a separate ProjectSchematic event source with its own
            // UpdateEventArgs, not from FrameworkEvents; the handler reads ActionState to tell the
            // pending and completed phases apart.
            ProjectSchematic.Events.DesignPointEventSource.GetEventSource().Update += new EventHandler<ProjectSchematic.Events.UpdateEventArgs>(HandleAboutToUpdateDesignPoints);

            // DesignPointChanged and AboutToDeleteDesignPointFilesFromPartialUpdate both end in
            // RemapFileReferences, with different target directories and filters.
            fev.DesignPointChanged += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_DesignPointChanged);
            fev.AboutToDeleteDesignPointFilesFromPartialUpdate += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate);
            fev.SystemAboutToDelete += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_SystemAboutToDelete);
            fev.DesignPointAboutToChange += new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_DesignPointAboutToChange);
        }

        /// <summary>
        /// OnEntitiesCreated
        /// </summary>
        void frameworkEvents_EntitiesCreated(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // Once the project has finished loading, then we can capture the command context for
            // the add-in. If we had to access data from within OnLoad, then capturing the command
            // context would need to occur earlier.
            Addin.SetCommandContext(e.Context.CreateCallbackContext());

            // Unsubscribe from this event since we need it only on load
            Melmedex.Addins.Infrastructure.Events.FrameworkEvents fev = Melmedex.Addins.Infrastructure.Events.FrameworkEvents.Instance;
            // A new delegate built from the same instance method compares equal to the one added
            // in the constructor, so this removes that subscription.
            fev.EntitiesCreated -= new EventHandler<Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs>(frameworkEvents_EntitiesCreated);
        }

        /// <summary>
        /// OnEntitiesModified: Used to update the Databin Overviewer when a System's title is changed
        /// </summary>
        void frameworkEvents_EntitiesModified(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // Events without arguments or event information are ignored, so the GetData calls
            // below never run on null.
            if ((e == null) || (e.EventInformation == null)) { return; }

            // The "Entity" entry is read with as, so a missing entry or one of another type ends
            // the handler quietly.
            DataReference modifiedEntity = e.EventInformation.GetData("Entity") as DataReference;
            if (modifiedEntity == null) { return; }

            // Only two entity types are acted on. A System title change goes to the overviewer,
            // and an FEMModel analysis type change marks its container modified; any other type
            // falls through.
            if(modifiedEntity.Type == "System")
            {
                bool modified = false;
                // As in the FEMModel branch below, a System event without a "Properties" entry
                // is ignored.
                ReadOnlyCollection<string> modifiedPropertyNames = e.EventInformation.GetData("Properties") as ReadOnlyCollection<string>;
                if (modifiedPropertyNames == null) { return; }
                // The loop only looks for DisplayText and stops at the first match; an empty list
                // leaves modified false and returns.
                foreach (string property in modifiedPropertyNames)
                {
                    if (property == "DisplayText")
                    {
                        modified = true;
                        break;
                    }
                }
                if (!modified) { return; }

                // The new title is read back from the entity rather than from the event, then
                // passed with the entity Name to the overviewer.
                string newDisplayText =
                    DataModelHelper.GetProperty<string>(e.Context, modifiedEntity, "DisplayText");
                IDsOverviewer.UpdateTitle(e.Context, modifiedEntity.Name, newDisplayText);
            }
            else if (modifiedEntity.Type == "FEMModel")
            {
                // Containers with no significant data are skipped, so changes on an empty system
                // do not flag the project as modified.
                if (e.Context.Project.ContainsSignificantData(modifiedEntity.Container))
                {
                    ReadOnlyCollection<string> modifiedPropertyNames = e.EventInformation.GetData("Properties") as ReadOnlyCollection<string>;
                    if (modifiedPropertyNames == null)
                    {
                        return;
                    }

                    foreach (string property in modifiedPropertyNames)
                    {
                        switch (property)
                        {
                            // Only GeometryImportAnalysisType triggers the signal, and the handler
                            // returns right after it, so a second matching name in the list cannot
                            // signal twice.
                            case "GeometryImportAnalysisType":
                                // SignalModified runs under the container write lock, which the
                                // using block releases even if the call throws.
                                using (e.Context.ContainerWriteLock(modifiedEntity.Container))
                                    e.Context.Project.SignalModified(modifiedEntity.Container);
                                return;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Handles deletions of data containers that may be hosting a system; it verifies that
        /// the container is a system, checks if its associated editor is busy, and instructs
        /// the Overviewer of the deletion.
        /// </summary>
        void frameworkEvents_SystemAboutToDelete(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            if ((e == null) || (e.EventInformation == null)) { return; }

            ReadOnlyCollection<DataContainerReference> deletedContainers = e.EventInformation.GetData("DataContainers") as ReadOnlyCollection<DataContainerReference>;
            // Only the deletion of exactly one container is handled; zero or several containers
            // leave the editor and the overviewer untouched.
            if (deletedContainers == null || deletedContainers.Count != 1) { return; }
            DataContainerReference container = deletedContainers.First();

            // Containers of any other type are not FE Modeler systems and return here.
            if (e.Context.Project.GetContainerType(container) != "Melmedex.FEModeler.Core.Addin:FEMSetup") { return; }

            Output<bool> isValid = new Output<bool>();
            Output<bool> isBusy = new Output<bool>();
            // InvokeAndWait fills the two Output flags: isValid tells whether there is an editor
            // to ask, and isBusy tells whether it is working.
            EditorStatusInvoker.InvokeAndWait(e.Context, container, isValid, isBusy, null);
            if (isValid.Get() && isBusy.Get())
            {
                // Throwing from this about-to-delete handler is how the deletion is blocked; the
                // throw also skips the overviewer notice below.
                throw new ApplicationBusyException("Workbench cannot delete this System because the FEModeler Editor is busy.");
            }

            // Reached only when the editor is not valid or is idle.
            IDsOverviewer.ContainerDeleted(e.Context, container);
        }

        /// <summary>
        /// Event handler for project replace; it closes FEM editors that are open without saving, and
        /// then informs the Overviewer of the DataContainers belonging to this data type.
        /// </summary>
        void frameworkEvents_ProjectAboutToReplace(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // Each FEM system is handled in turn, so a busy editor throws partway through; systems
            // before it are already closed and removed from the overviewer.
            foreach (DataContainerReference container in e.Context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                Output<bool> isValid = new Output<bool>();
                Output<bool> isBusy = new Output<bool>();
                EditorStatusInvoker.InvokeAndWait(e.Context, container, isValid, isBusy, null);
                if (isValid.Get())
                {
                    if (isBusy.Get())
                    {
                        throw new ApplicationBusyException("Workbench cannot close the FEModeler Editor because it's busy.");
                    }
                    // Unsaved editor work is discarded, since the project is being replaced.
                    ExitInvoker.InvokeAndWait(e.Context, container, ExitCommand.ExitOptions.ExitWithoutSaving);
                }
                // Runs for every FEM container, including those without a valid editor, so the
                // overviewer drops all of them.
                IDsOverviewer.ContainerDeleted(e.Context, container);
            }
        }

        /// <summary>
        /// Checks for any systems that have busy editors and, if any exist, throws an exception 
        /// to stop the save.
        /// </summary>
        void frameworkEvents_ProjectAboutToSave(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // The first busy editor found throws and stops the save; systems with no valid editor
            // are passed over.
            foreach (DataContainerReference container in e.Context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                Output<bool> isValid = new Output<bool>();
                Output<bool> isBusy = new Output<bool>();
                EditorStatusInvoker.InvokeAndWait(e.Context, container, isValid, isBusy, null);
                if (isValid.Get() && isBusy.Get())
                {
                    throw new ApplicationBusyException("Workbench cannot save because the FEModeler Editor is busy.");
                }
            }
        }

        /// <summary>
        /// Make forced .wbdb backups of FE Modeler files after the Workbench project emit.
        /// </summary>
        void frameworkEvents_ProjectSaved(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // Runs after the project is written; only systems whose editor connection exists and
            // reports IsRunning get their files backed up.
            foreach (DataContainerReference systemContainer in e.Context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                Melmedex.FEModeler.Core.DataModel.EditorConnection editorConnection =
                    Addin.GetFEMEditorConnection(e.Context, systemContainer);
                if (editorConnection != null && editorConnection.IsRunning)
                {
                    Addin.BackupFiles(e.Context, systemContainer);
                }
            }
        }

        /// <summary>
        /// OnContainerDeleted
        /// </summary>
        void frameworkEvents_ContainerDeleted(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
        }

        /// <summary>
        /// Whenever the list of available unit systems changes, we need to update the unit list
        /// properties for all FEDL model objects
        /// </summary>
        void frameworkEvents_UnitSystemListChanged(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // Re-generate the local unit lists
            foreach (DataContainerReference systemContainer in e.Context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                // The model object is bound from the FEMModel reference so that its unit lists can
                // be rebuilt in place.
                ModelObject femModel = DataModelHelper.TryBind<ModelObject>(e.Context, Addin.GetFEMModel(e.Context, systemContainer));
                femModel.UpdateUnitLists();

                // User input meshes and upstream input meshes are two separate object types, so
                // each list is walked on its own.
                foreach (DataReference meshReference in Addin.GetFEMObject(e.Context, systemContainer, "FEMUserInputMesh"))
                {
                    InputMeshObject mesh = DataModelHelper.TryBind<InputMeshObject>(e.Context, meshReference);
                    mesh.UpdateUnitLists();
                }

                foreach (DataReference meshReference in Addin.GetFEMObject(e.Context, systemContainer, "FEMUpstreamInputMesh"))
                {
                    InputMeshObject mesh = DataModelHelper.TryBind<InputMeshObject>(e.Context, meshReference);
                    mesh.UpdateUnitLists();
                }
            }
        }

        /// <summary>
        /// Framework Event for when the Workbench Session closes
        /// OnSessionExiting. This handler is responsible for closing all FE Editors that are open
        /// IMPORTANT!!! This event exists because Workbench never destroys the command context for the
        /// Addin. The only place where we know for sure that Workbench has saved all is when the Session
        /// is exiting.
        /// </summary>
        void frameworkEvents_SessionExiting(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // The context comes from the event information rather than e.Context; without a
            // CommandContext entry nothing is closed.
            IProtectedContext context = e.EventInformation.GetData("CommandContext") as IProtectedContext;
            if (context == null) { return; }
            foreach (DataContainerReference systemContainer in context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                Output<bool> isValidContainer = new Output<bool>();
                Output<bool> isBusy = new Output<bool>();
                EditorStatusInvoker.InvokeAndWait(context, systemContainer, isValidContainer, isBusy, null);
                if (isValidContainer.Get())
                {
                    if (isBusy.Get())
                    {
                        // Unlike the save and replace handlers, a busy editor does not throw here.
                        // The session exit goes on, only an error message is published, and that
                        // editor stays open.
                        Melmedex.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishErrorMessage(Message.Format("Workbench cannot close the FEModeler Editor when the Session exists because it's busy."));
                    }
                    else
                    {
                        // Idle editors exit without saving; the summary above relies on Workbench
                        // having saved everything by this point.
                        ExitInvoker.InvokeAndWait(context, systemContainer, ExitCommand.ExitOptions.ExitWithoutSaving);
                    }
                }
            }
        }

        private void HandleAboutToUpdateDesignPoints(object sender, ProjectSchematic.Events.UpdateEventArgs e)
        {
            // Only update-all-design-points runs and project updates via RSM are handled; any
            // other update passes through untouched.
            if (UpdateEventHelper.IsUpdateAllDesignPointsUpdate(e) || UpdateEventHelper.IsProjectUpdateViaRsm(e))
            {
                // Pending is the point to stop the update before it runs; Completed comes after
                // it, when the editors are saved and closed.
                if (e.ActionState == ProjectSchematic.Events.ActionState.Pending)
                {
                    // Collects the systems the update will touch, so the second pass checks only
                    // those.
                    List<DataContainerReference> femSystems = new List<DataContainerReference>();
                    foreach (DataContainerReference systemContainer in e.Context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
                    {
                        // Busy editors are checked on every FEM system, even on ones the update
                        // will not touch.
                        if (EditorBusy(e.Context, systemContainer))
                        {
                            throw new ApplicationBusyException(Message.Format("Workbench cannot Update the Project or the Design Points because the FEModeler Editor is busy."));
                        }
                        if (ProjectSchematic.Queries.WillContainerBeUpdatedQuery.InvokeAndWait(e.Context, systemContainer))
                        {
                            femSystems.Add(systemContainer);
                        }
                    }

                    // The problem check runs only after every busy check has passed, so a busy
                    // editor is reported first.
                    foreach (var systemContainer in femSystems)
                    {
                        if (Addin.IsFEModelProblematicForUpdates(e.Context, systemContainer))
                        {
                            throw new ApplicationBusyException(Message.Format("Workbench cannot perform a Project Update or a Parametric Update because an FE Modeler System contains manual edit features while being connected to an upstream system."));
                        }
                    }
                }
                else if (e.ActionState == ProjectSchematic.Events.ActionState.Completed)
                {
                    CloseAllEditors(e.Context);
                }
            }
        }

        /// <summary>
        /// Every system with a valid editor is saved to its FEM and RSX file paths, and its editor
        /// then exits with SaveAndExit.
        /// </summary>
        void CloseAllEditors(IFullContext context)
        {
            foreach (DataContainerReference systemContainer in context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                Output<bool> isValidContainer = new Output<bool>();
                Output<bool> isBusy = new Output<bool>();
                EditorStatusInvoker.InvokeAndWait(context, systemContainer, isValidContainer, isBusy, null);
                if (isValidContainer.Get())
                {
                    // The file paths are read from the add-in for each system and passed to
                    // SaveInvoker along with two null arguments.
                    string femFilePathValue = Addin.GetFEMFilePath(context, systemContainer);
                    string rsxFilePathValue = Addin.GetRSXFilePath(context, systemContainer);
                    SaveInvoker.InvokeAndWait(context, systemContainer, femFilePathValue, rsxFilePathValue, null, null);
                    ExitInvoker.InvokeAndWait(context, systemContainer, ExitCommand.ExitOptions.SaveAndExit);
                }
            }
        }
        /// <summary>
        /// Runs the same busy and problem checks as the pending design point update, but first
        /// saves and exits every valid, idle editor.
        /// </summary>
        void frameworkEvents_AboutToUpdateProject(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            List<DataContainerReference> femSystems = new List<DataContainerReference>(); 
            foreach (DataContainerReference systemContainer in e.Context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                Output<bool> isValidContainer = new Output<bool>();
                Output<bool> isBusy = new Output<bool>();
                EditorStatusInvoker.InvokeAndWait(e.Context, systemContainer, isValidContainer, isBusy, null);
                if (isValidContainer.Get())
                {
                    if (isBusy.Get())
                    {
                        // A busy editor throws before its file paths are read, so that system is
                        // not saved; systems earlier in the loop are already saved and closed.
                        throw new ApplicationBusyException(Message.Format("Workbench cannot Update the Project or the Design Points because the FEModeler Editor is busy."));
                    }
                    // Update the project before update all the design points
                    string femFilePathValue = Addin.GetFEMFilePath(e.Context, systemContainer);
                    string rsxFilePathValue = Addin.GetRSXFilePath(e.Context, systemContainer);
                    SaveInvoker.InvokeAndWait(e.Context, systemContainer, femFilePathValue, rsxFilePathValue, null, null);
                    ExitInvoker.InvokeAndWait(e.Context, systemContainer, ExitCommand.ExitOptions.SaveAndExit);
                }
                // The will-be-updated query runs for every FEM system, whether or not it had a
                // valid editor.
                if (ProjectSchematic.Queries.WillContainerBeUpdatedQuery.InvokeAndWait(e.Context, systemContainer))
                {
                    femSystems.Add(systemContainer);
                }
            }
            // The problem check comes only after all editors are closed, so any exception here is
            // raised after the saves.
            foreach(var systemContainer in femSystems)
            {
                if(Addin.IsFEModelProblematicForUpdates(e.Context, systemContainer))
                {
                    throw new ApplicationBusyException(Message.Format("Workbench cannot perform a Project Update or a Parametric Update because an FE Modeler System contains manual edit features while being connected to an upstream system."));
                }
            }
        }

        /// <summary>
        /// Remaps the affected file references to the Base design point
        /// </summary>
        void frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // If AffectedFiles is missing or of another type, the as cast gives null, which
            // RemapFileReferences treats as remapping all references.
            ReadOnlyCollection<DataReference> affectedFiles = e.EventInformation.GetData("AffectedFiles") as ReadOnlyCollection<DataReference>;
            // The affected references are pointed back at the base design point directory before
            // this event's design point files are deleted.
            RemapFileReferences(e.Context, affectedFiles, e.Context.Project.FileManager.BaseDesignPointDirectoryName);
        }

        void frameworkEvents_DesignPointChanged(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {

            // Null means no filter, so every tracked file reference of every FEM system moves to
            // the current design point work directory.
            RemapFileReferences(e.Context, null, e.Context.Project.FileManager.DesignPointWorkDirectoryName);
        }

        /// <summary>
        /// Force exit without save editor. Because FE modeler editor is associated with bas design point. So when we change
        /// the base design point, we could not switch forth. So just exit the editor.
        /// </summary>
        void frameworkEvents_DesignPointAboutToChange(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // The flag is unboxed directly, so ChangeBaseDesignPoint must be present as a bool.
            bool changeBaseDesignPoint = (bool)e.EventInformation.GetData("ChangeBaseDesignPoint");
            // A design point change that keeps the same base design point leaves the editors open.
            if (!changeBaseDesignPoint) { return; }

            // Editors are saved and exited before the base design point changes.
            CloseAllEditors(e.Context);
        }

        #region Private methods

        /// <summary>
        /// For each FEM system, repoints up to nine file properties across the model, mesh, setup
        /// and geometry objects, then passes the same filter and directory on to the downstream
        /// connections. A null fileReferencesToRemap remaps every non-null reference; otherwise
        /// only references contained in it are remapped. Example: if the list holds only the
        /// model's RSXFile, the FEMFile check fails and is skipped, RSXFile is replaced and
        /// RSXFilePath rewritten, and every other reference stays as it is.
        /// </summary>
        private void RemapFileReferences(IFullContext context, ReadOnlyCollection<DataReference> fileReferencesToRemap, string targetDesignPointDirectoryName)
        {
            // Remap the cached file references to the target design point
            foreach (DataContainerReference systemContainer in context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                // FEMModel references
                DataReference modelReference = Addin.GetFEMModel(context, systemContainer);
                // Null properties are left alone, since there is no file to remap.
                DataReference fileReference = DataModelHelper.GetProperty<DataReference>(context, modelReference, "FEMFile");
                if (fileReference != null)
                {
                    if(fileReferencesToRemap == null || fileReferencesToRemap.Contains(fileReference))
                    {
                        // GetDesignPointFileQuery returns the reference for the same file under
                        // the target directory, and that reference replaces the stored one.
                        DataReference updatedReference = GetDesignPointFileQuery.InvokeAndWait(context, fileReference, targetDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(context, modelReference, "FEMFile", updatedReference);
                        // The model keeps a path string alongside the reference, so the path is
                        // refreshed from the new reference's Location.
                        string filePath = DataModelHelper.GetProperty<string>(context, updatedReference, "Location");
                        // Update the FEMFilePath property
                        Addin.SetPropertyForProjectFile(context, modelReference, "FEMFilePath", filePath);
                    }
                }
                // RSXFile follows the same steps as FEMFile, including the path property.
                fileReference = DataModelHelper.GetProperty<DataReference>(context, modelReference, "RSXFile");
                if (fileReference != null)
                {
                    if(fileReferencesToRemap == null || fileReferencesToRemap.Contains(fileReference))
                    {
                        DataReference updatedReference = GetDesignPointFileQuery.InvokeAndWait(context, fileReference, targetDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(context, modelReference, "RSXFile", updatedReference);
                        string rsxPath = DataModelHelper.GetProperty<string>(context, updatedReference, "Location");
                        // Update the RSXFilePath property
                        Addin.SetPropertyForProjectFile(context, modelReference, "RSXFilePath", rsxPath);
                    }
                }

                // FEMMesh references
                DataReference meshReference = Melmedex.Utilities.ListOperations.First(Addin.GetFEMObject(context, systemContainer, "FEMMesh"));
                // Only the first FEMMesh object of the system is remapped, and only its ACMOFile;
                // no path string is kept for it.
                fileReference = DataModelHelper.GetProperty<DataReference>(context, meshReference, "ACMOFile");
                if (fileReference != null)
                {
                    if(fileReferencesToRemap == null || fileReferencesToRemap.Contains(fileReference))
                    {
                        DataReference updatedReference = GetDesignPointFileQuery.InvokeAndWait(context, fileReference, targetDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(context, meshReference, "ACMOFile", updatedReference);
                    }
                }

                // FEMSetup references
                DataReference femSetupReference = Melmedex.Utilities.ListOperations.First(Addin.GetFEMObject(context, systemContainer, "FEMSetup"));

                // The setup object's four file properties use the same check and swap but, unlike
                // the model, keep no separate path string.
                fileReference = DataModelHelper.GetProperty<DataReference>(context, femSetupReference, "FEModelerFile");
                if (fileReference != null)
                {
                    if(fileReferencesToRemap == null || fileReferencesToRemap.Contains(fileReference))
                    {
                        DataReference updatedReference = GetDesignPointFileQuery.InvokeAndWait(context, fileReference, targetDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(context, femSetupReference, "FEModelerFile", updatedReference);
                    }
                }
                fileReference = DataModelHelper.GetProperty<DataReference>(context, femSetupReference, "MELMEDEXInputFile");
                if (fileReference != null)
                {
                    if(fileReferencesToRemap == null || fileReferencesToRemap.Contains(fileReference))
                    {
                        DataReference updatedReference = GetDesignPointFileQuery.InvokeAndWait(context, fileReference, targetDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(context, femSetupReference, "MELMEDEXInputFile", updatedReference);
                    }
                }
                fileReference = DataModelHelper.GetProperty<DataReference>(context, femSetupReference, "ParasolidFile");
                if (fileReference != null)
                {
                    if(fileReferencesToRemap == null || fileReferencesToRemap.Contains(fileReference))
                    {
                        DataReference updatedReference = GetDesignPointFileQuery.InvokeAndWait(context, fileReference, targetDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(context, femSetupReference, "ParasolidFile", updatedReference);
                    }
                }
                fileReference = DataModelHelper.GetProperty<DataReference>(context, femSetupReference, "FiniteElementModelMaterials");
                if (fileReference != null)
                {
                    if(fileReferencesToRemap == null || fileReferencesToRemap.Contains(fileReference))
                    {
                        DataReference updatedReference = GetDesignPointFileQuery.InvokeAndWait(context, fileReference, targetDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(context, femSetupReference, "FiniteElementModelMaterials", updatedReference);
                    }
                }

                // CAD Geometry references
                DataReference geoReference = Melmedex.Utilities.ListOperations.First(Addin.GetFEMObject(context, systemContainer, "Geometry"));
                // The geometry object's two references are handled like the setup's, taken from
                // the first Geometry object only.
                fileReference = DataModelHelper.GetProperty<DataReference>(context, geoReference, "ACMOFile");
                if (fileReference != null)
                {
                    if(fileReferencesToRemap == null || fileReferencesToRemap.Contains(fileReference))
                    {
                        DataReference updatedReference = GetDesignPointFileQuery.InvokeAndWait(context, fileReference, targetDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(context, geoReference, "ACMOFile", updatedReference);
                    }
                }

                fileReference = DataModelHelper.GetProperty<DataReference>(context, geoReference, "FacetedGeometry");
                if (fileReference != null)
                {
                    if(fileReferencesToRemap == null || fileReferencesToRemap.Contains(fileReference))
                    {
                        DataReference updatedReference = GetDesignPointFileQuery.InvokeAndWait(context, fileReference, targetDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(context, geoReference, "FacetedGeometry", updatedReference);
                    }
                }

                // Connections
                DownstreamConnectionsObject connections = Addin.GetDownstreamConnections(context, systemContainer);
                // Systems without downstream connections skip this step; otherwise the connections
                // apply the same filter and target directory themselves.
                if (connections != null)
                {
                    connections.UpdateFileReferences(context, fileReferencesToRemap, targetDesignPointDirectoryName);
                }
            }

        }

        /// <summary>
        /// Reduces the editor status query to one bool: true only when the editor is valid and
        /// busy, and false when there is no valid editor or it is idle.
        /// </summary>
        private bool EditorBusy(IProtectedContext context, DataContainerReference container)
        {
            Output<bool> isValidContainer = new Output<bool>();
            Output<bool> isBusy = new Output<bool>();
            EditorStatusInvoker.InvokeAndWait(context, container, isValidContainer, isBusy, null);
            if (isValidContainer.Get() && isBusy.Get())
                return true;
            else
                return false;
        }

        #endregion
    }
}
