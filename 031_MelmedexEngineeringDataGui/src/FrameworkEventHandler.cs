/*
 * Routes framework notifications about entities, containers, design points, projects and the
 * active view to the Engineering Data components that have to react to them: the command add-in,
 * the GUI add-in, the library manager and the per-workspace detail, outline, library toolbox,
 * containers table and graphing models. The constructor attaches eighteen handlers to the shared
 * FrameworkEvents instance, and Dispose detaches the same eighteen. Each handler looks up its
 * targets at the moment the event arrives and skips any that are null, so a component that does
 * not exist yet is simply left out. The three entity handlers share one order: update the
 * validation cache, notify the GUI models and the library manager, refresh curve fit data, and
 * finish with ContainerUpToDate. The project "about to" handlers call ProjectAboutToOperation on
 * the GUI add-in, and the matching completion handlers call ProjectOperationHasCompleted.
 */
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Workspaces;
using System;
using System.Collections.ObjectModel;

namespace Melmedex.EngineeringData.Gui
{
    //
    // Summary:
    //     FrameworkEventHandler handles events fired by the framework related to Engineering Data.
    //     This maps framework events to specific Addin class operations.
    internal class FrameworkEventHandler : IDisposable
    {
        /// <summary>
        /// Subscribe to framework events.
        /// </summary>
        internal FrameworkEventHandler()
        {
            // Every handler is attached to the process-wide FrameworkEvents singleton, so the
            // framework keeps calling this object until Dispose removes the same delegates. If you
            // add an event here, remove it in Dispose as well.
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.UIEvents.ActiveViewChanged += UIEvents_ActiveViewChanged;
            frameworkEvents.SystemFullyCreated += frameworkEvents_SystemFullyCreated;
            frameworkEvents.ProjectAboutToReplace += frameworkEvents_ProjectAboutToReplace;
            frameworkEvents.ProjectAboutToUnarchive += frameworkEvents_ProjectAboutToUnarchive;
            frameworkEvents.ProjectAboutToRecover += frameworkEvents_ProjectAboutToRecover;
            frameworkEvents.ProjectAboutToRevert += frameworkEvents_ProjectAboutToRevert;
            frameworkEvents.ProjectAboutToSave += frameworkEvents_ProjectAboutToSave;
            frameworkEvents.ProjectReplaced += frameworkEvents_ProjectReplaced;
            frameworkEvents.ProjectUnarchived += frameworkEvents_ProjectUnarchived;
            frameworkEvents.ProjectRecovered += frameworkEvents_ProjectRecovered;
            frameworkEvents.ProjectReverted += frameworkEvents_ProjectReverted;
            frameworkEvents.AboutToDeleteDesignPointFilesFromPartialUpdate += frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate;
            frameworkEvents.DesignPointChanged += frameworkEvents_DesignPointChanged;
            frameworkEvents.DesignPointAboutToChange += frameworkEvents_DesignPointAboutToChange;
            frameworkEvents.ContainerDeleted += frameworkEvents_ContainerDeleted;
            frameworkEvents.EntitiesCreated += frameworkEvents_EntitiesCreated;
            frameworkEvents.EntityModified += frameworkEvents_EntityModified;
            frameworkEvents.EntitiesDeleted += frameworkEvents_EntitiesDeleted;
        }

        /// <summary>
        /// Handles newly created entities. Inside each workspace the detail, library toolbox and
        /// outline models are notified one after another before the loop moves to the next
        /// workspace. The non-GUI consumers run outside the interactive check, so they are also
        /// updated when no UI is running.
        /// </summary>
        private void frameworkEvents_EntitiesCreated(object sender, FrameworkEventArgs eventArgs)
        {
            // The timer measures the whole handler. It is disposed in the finally block, so the
            // measurement ends even when one of the callees throws.
            IDisposable timer = Performance.Timer("frameworkEvents_EntitiesCreated");
            try
            {
                // validation update
                if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                {
                    // Updating the validation cache is the first step in all three entity
                    // handlers. It gets only EventInformation, not the full event arguments.
                    Melmedex.EngineeringData.Commands.Addin.Instance.ValidationCacheUpdate(eventArgs.EventInformation);
                }
                if (UIManager.IsRunningInteractively && UIManager.Instance != null)
                {
                    // Each model's Instance lookup is per workspace and can return null for a
                    // workspace that has no such model. That is why every model is null-checked
                    // again inside the loop.
                    foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                    {
                        if (DetailModel.Instance(workspace) != null)
                        {
                            DetailModel.Instance(workspace).EntitiesCreated(eventArgs);
                        }
                        if (LibraryToolboxModel.Instance(workspace) != null)
                        {
                            LibraryToolboxModel.Instance(workspace).EntitiesCreated(eventArgs);
                        }
                        if (OutlineModel.Instance(workspace) != null)
                        {
                            // The outline model has one entry point, EntityEvent, for created,
                            // modified and deleted entities alike. The other models have separate
                            // methods for each kind of change.
                            OutlineModel.Instance(workspace).EntityEvent(eventArgs);
                        }
                    }
                }
                if (LibraryManager.Instance != null)
                {
                    // The library manager gets the same EventInformation in all three entity
                    // handlers and does not depend on the interactive UI.
                    LibraryManager.Instance.EntityEvents(eventArgs.EventInformation);
                }
                if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                {
                    Melmedex.EngineeringData.Commands.Addin.Instance.UpdateCurveFitData(eventArgs.EventInformation);
                }
                if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                {
                    // ContainerUpToDate comes after UpdateCurveFitData and is the last step in
                    // every entity handler, so it runs after all other consumers have seen the
                    // change.
                    Melmedex.EngineeringData.Commands.Addin.Instance.ContainerUpToDate(eventArgs.EventInformation);
                }
            }
            finally
            {
                if (timer != null)
                {
                    timer.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles modified entities. It reaches more consumers than the create and delete
        /// handlers: the containers table model, the graphing controllers and the command add-in's
        /// own EntityModified. Each stage is wrapped in its own Performance.Timer, so their costs
        /// can be read separately.
        /// </summary>
        private void frameworkEvents_EntityModified(object sender, FrameworkEventArgs eventArgs)
        {
            IDisposable timer = Performance.Timer("frameworkEvents_EntityModified");
            try
            {
                //validation update
                if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                {
                    using (Performance.Timer("Commands.Addin.Instance.ValidationCacheUpdate"))
                    {
                        Melmedex.EngineeringData.Commands.Addin.Instance.ValidationCacheUpdate(eventArgs.EventInformation);
                    }
                }
                // This timer encloses the interactive check, so a timing entry is recorded even
                // when nothing runs in a non-interactive session.
                using (IDisposable entityModifiedTimer = Performance.Timer("DetailModel.Instance.EntitiesModified"))
                {
                    if (UIManager.IsRunningInteractively && UIManager.Instance != null)
                    {
                        foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                        {
                            if (DetailModel.Instance(workspace) != null)
                            {
                                DetailModel.Instance(workspace).EntitiesModified(eventArgs);
                            }
                        }
                    }
                }

                if (LibraryManager.Instance != null)
                    {
                        using (Performance.Timer("LibraryManager.Instance.EntityEvents"))
                        {
                            LibraryManager.Instance.EntityEvents(eventArgs.EventInformation);
                        }
                    }
                    if (UIManager.IsRunningInteractively && UIManager.Instance != null)
                    {
                        // Unlike EntitiesCreated, each model gets its own loop over all
                        // workspaces. Every workspace's containers table is updated before any
                        // library toolbox is, then every outline, then every graphing controller.
                        using (IDisposable entityModifiedTimer = Performance.Timer("ContainersTableModel.Instance.EntityModified"))
                        {
                            foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                            {
                                if (ContainersTableModel.Instance(workspace) != null)
                                {
                                    ContainersTableModel.Instance(workspace).EntityModified(eventArgs);
                                }
                            }
                        }
                        using (IDisposable entityModifiedTimer = Performance.Timer("LibraryToolboxModel.Instance.EntitiesModified"))
                        {
                            foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                            {
                                if (LibraryToolboxModel.Instance(workspace) != null)
                                {
                                    LibraryToolboxModel.Instance(workspace).EntitiesModified(eventArgs);
                                }
                            }
                        }
                        using (IDisposable entityModifiedTimer = Performance.Timer("OutlineModel.Instance.EntityEvent"))
                        {
                            foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                            {
                                if (OutlineModel.Instance(workspace) != null)
                                {
                                    OutlineModel.Instance(workspace).EntityEvent(eventArgs);
                                }
                            }
                        }
                        using (IDisposable entityModifiedTimer = Performance.Timer("Gui.Addin.GraphingController.CoreEvents"))
                        {
                            foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                            {
                                // Inside the Melmedex.EngineeringData.Gui namespace, the
                                // unqualified Addin refers to the GUI add-in, not the command
                                // add-in. Its graphing controller is looked up per workspace and
                                // is given the raw EventInformation.
                                if (Addin.GraphingController(workspace) != null)
                                {
                                    Addin.GraphingController(workspace).CoreEvents(eventArgs.EventInformation);
                                }
                            }
                        }
                    }
                    if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                    {
                        using (Performance.Timer("Gui.Addin.GraphingController.CoreEvents"))
                        {
                            Melmedex.EngineeringData.Commands.Addin.Instance.UpdateCurveFitData(eventArgs.EventInformation);
                        }
                    }
                    if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                    {
                        using (Performance.Timer("Commands.Addin.Instance.HandleEntityModifiedEvent"))
                        {
                            // Only the modify handler passes the full FrameworkEventArgs to the
                            // command add-in. The create and delete paths do not call this method.
                            Melmedex.EngineeringData.Commands.Addin.Instance.EntityModified(eventArgs);
                        }
                    }
                    if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                    {
                        using (Performance.Timer("Commands.Addin.Instance.ContainerUpToDate"))
                        {
                            // This is the last step, as in the other entity handlers: the
                            // container is marked up to date after the curve fit data has been
                            // refreshed.
                            Melmedex.EngineeringData.Commands.Addin.Instance.ContainerUpToDate(eventArgs.EventInformation);
                        }
                    }
                }
            finally
            {
                if (timer != null)
                {
                    timer.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles deleted entities. It follows the same sequence as the modify handler, but
        /// without the containers table model, the graphing controllers and the command add-in's
        /// EntityModified. The detail, toolbox and outline models are each told about the deletion
        /// in their own loop over all workspaces.
        /// </summary>
        private void frameworkEvents_EntitiesDeleted(object sender, FrameworkEventArgs eventArgs)
        {
            IDisposable timer = Performance.Timer("frameworkEvents_EntititesDeleted");
            try
            {
                //validation update
                if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                {
                    using (Performance.Timer("Commands.Addin.Instance.ValidationCacheUpdate"))
                    {
                        Melmedex.EngineeringData.Commands.Addin.Instance.ValidationCacheUpdate(eventArgs.EventInformation);
                    }
                }
                // The detail model is informed before the library manager and the toolbox,
                // matching the order used for modifications.
                using (IDisposable entitiesDeletedTimer = Performance.Timer("DetailModel.Instance.EntitiesDeleted"))
                {
                    if (UIManager.IsRunningInteractively && UIManager.Instance != null)
                    {
                        foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                        {
                            if (DetailModel.Instance(workspace) != null)
                            {
                                DetailModel.Instance(workspace).EntitiesDeleted(eventArgs);
                            }
                        }
                    }
                }
                if (LibraryManager.Instance != null)
                {
                    using (Performance.Timer("LibraryManager.Instance.EntityEvents"))
                    {
                        LibraryManager.Instance.EntityEvents(eventArgs.EventInformation);
                    }
                }
                if (UIManager.IsRunningInteractively && UIManager.Instance != null)
                {
                    using (IDisposable entitiesDeletedTimer = Performance.Timer("LibraryToolboxModel.Instance.EntitiesDeleted"))
                    {
                        foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                        {
                            if (LibraryToolboxModel.Instance(workspace) != null)
                            {
                                LibraryToolboxModel.Instance(workspace).EntitiesDeleted(eventArgs);
                            }
                        }
                    }
                    using (IDisposable entitiesDeletedTimer = Performance.Timer("OutlineModel.Instance.EntityEvent"))
                    {
                        foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                        {
                            if (OutlineModel.Instance(workspace) != null)
                            {
                                OutlineModel.Instance(workspace).EntityEvent(eventArgs);
                            }
                        }
                    }
                }
                // Curve fit data is refreshed after all GUI models have processed the deletion,
                // and ContainerUpToDate follows it.
                if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                {
                    using (Performance.Timer("UpdateCurveFitData"))
                    {
                        Melmedex.EngineeringData.Commands.Addin.Instance.UpdateCurveFitData(eventArgs.EventInformation);
                    }
                }
                if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                {
                    using (Performance.Timer("ContainerUpToDate"))
                    {
                        Melmedex.EngineeringData.Commands.Addin.Instance.ContainerUpToDate(eventArgs.EventInformation);
                    }
                }
            }
            finally
            {
                if (timer != null)
                {
                    timer.Dispose();
                }
            }
        }

        /// <summary>
        /// Reacts only when Util.IsStandardEventForEDContainer accepts the event as an Engineering
        /// Data container event, passing false as its third argument. All other container deletions
        /// are ignored. Nothing happens outside an interactive session.
        /// </summary>
        private void frameworkEvents_ContainerDeleted(object sender, FrameworkEventArgs eventArgs)
        {
            StandardDataEvent edEvent;
            if (Util.IsStandardEventForEDContainer(eventArgs.EventInformation, out edEvent, false))
            {
                edEvent.GetData("Container");
                if (UIManager.IsRunningInteractively && UIManager.Instance != null)
                {
                    // Inside each workspace the library toolbox, the containers table and the
                    // outline model each receive the full event arguments, one after another,
                    // before the loop moves to the next workspace.
                    foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                    {
                        if (LibraryToolboxModel.Instance(workspace) != null)
                        {
                            LibraryToolboxModel.Instance(workspace).ContainerDeleted(eventArgs);
                        }
                        if (ContainersTableModel.Instance(workspace) != null)
                        {
                            ContainersTableModel.Instance(workspace).ContainerDeleted(eventArgs);
                        }
                        if (OutlineModel.Instance(workspace) != null)
                        {
                            OutlineModel.Instance(workspace).ContainerDeleted(eventArgs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The unqualified Addin here resolves to the GUI add-in. Revert, recover and unarchive all
        /// call ProjectAboutToOperation, which is paired with the ProjectOperationHasCompleted
        /// calls in the matching "completed" handlers below.
        /// </summary>
        private void frameworkEvents_ProjectAboutToRevert(object sender, FrameworkEventArgs eventArgs)
        {
            if (Addin.Instance != null)
            {
                Addin.Instance.ProjectAboutToOperation();
            }
        }

        private void frameworkEvents_ProjectAboutToRecover(object sender, FrameworkEventArgs eventArgs)
        {
            if (Addin.Instance != null)
            {
                Addin.Instance.ProjectAboutToOperation();
            }
        }

        private void frameworkEvents_ProjectAboutToUnarchive(object sender, FrameworkEventArgs eventArgs)
        {
            if (Addin.Instance != null)
            {
                Addin.Instance.ProjectAboutToOperation();
            }
        }

        /// <summary>
        /// Does nothing until the GUI add-in reports HasInitialized. After that, the data provider
        /// manager is reset before each design point change.
        /// </summary>
        private void frameworkEvents_DesignPointAboutToChange(object sender, FrameworkEventArgs eventArgs)
        {
            if (!Addin.HasInitialized)
            {
                return;
            }
            //Clear Data Provider cache
            ReadOnlyCollection<DataContainerReference> edContainers = eventArgs.Context.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data");
            // A read lock is taken on all of these containers together and held while the data
            // provider manager resets. The using block releases the lock even if ResetManager
            // throws.
            using (LockHelper.MultiContainerReadLock(eventArgs.Context, edContainers))
            {
                DataProvider.DataProviderManager.ResetManager();
            }
        }

        /// <summary>
        /// The user session information is saved before it is reset against the event's context, so
        /// the outgoing project's session data is kept. The GUI add-in is then told that a project
        /// operation is starting.
        /// </summary>
        private void frameworkEvents_ProjectAboutToReplace(object sender, FrameworkEventArgs eventArgs)
        {
            if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Commands.Addin.Instance.SaveUserSessionInformation();
            }
            if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Commands.Addin.Instance.ResetSessionInformation(eventArgs.Context);
            }
            if (Melmedex.EngineeringData.Gui.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Gui.Addin.Instance.ProjectAboutToOperation();
            }
        }

        /// <summary>
        /// Saving only stores the session information. Unlike replace, it neither resets the
        /// session nor calls ProjectAboutToOperation.
        /// </summary>
        private void frameworkEvents_ProjectAboutToSave(object sender, FrameworkEventArgs eventArgs)
        {
            if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Commands.Addin.Instance.SaveUserSessionInformation();
            }
        }

        /// <summary>
        /// Closes the operation started in the revert "about to" handler.
        /// </summary>
        private void frameworkEvents_ProjectReverted(object sender, FrameworkEventArgs eventArgs)
        {
            if (Melmedex.EngineeringData.Gui.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Gui.Addin.Instance.ProjectOperationHasCompleted();
            }
        }

        private void frameworkEvents_ProjectRecovered(object sender, FrameworkEventArgs eventArgs)
        {
            if (Melmedex.EngineeringData.Gui.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Gui.Addin.Instance.ProjectOperationHasCompleted();
            }
        }

        private void frameworkEvents_ProjectUnarchived(object sender, FrameworkEventArgs eventArgs)
        {
            if (Melmedex.EngineeringData.Gui.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Gui.Addin.Instance.ProjectOperationHasCompleted();
            }
        }

        /// <summary>
        /// After a project has been replaced, the containers tables in all workspaces are refreshed
        /// and the GUI add-in is told that the operation has completed.
        /// </summary>
        private void frameworkEvents_ProjectReplaced(object sender, FrameworkEventArgs eventArgs)
        {
            // This is done here as the workspaces aren't created at loadproject time, and we need to store a reference to the engineering data tab
            // We can't use the application customization framework since we only need to do this when eng data addin is installed
            if (UIManager.IsRunningInteractively && UIManager.Instance != null)
            {
                foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                {
                    if (ContainersTableModel.Instance(workspace) != null)
                    {
                        ContainersTableModel.Instance(workspace).ProjectReplaced();
                    }
                }
            }
            if (Melmedex.EngineeringData.Gui.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Gui.Addin.Instance.ProjectOperationHasCompleted();
            }
            // The migration handlers run one after another on the new project's context, outside
            // the interactive check, so they also run without a UI. Their order here is the order
            // in which the project state is updated.
            MigrationHandler_14_0_0_334.UpdateProjectForAnandMigration(eventArgs.Context);
            MigrationHandler_14_5_7_496.UpdateProjectState(eventArgs.Context);
            MigrationHandler_15_0_0_118.UpdateProjectState(eventArgs.Context);
            MigrationHandler_16_0_0_190.UpdateProjectState(eventArgs.Context);
            MigrationHandler_16_0_0_200.UpdateProjectState(eventArgs.Context);
        }

        /// <summary>
        /// Before the files of a partial-update design point are deleted, the file references of
        /// every container are remapped to the base design point directory. This happens only while
        /// the command add-in exists.
        /// </summary>
        private void frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate(object sender, FrameworkEventArgs eventArgs)
        {
            if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Commands.Addin.Instance.RemapFileReferencesForEachContainer(eventArgs.EventInformation, eventArgs.Context.Project.FileManager.BaseDesignPointDirectoryName);
            }
        }

        private void frameworkEvents_DesignPointChanged(object sender, FrameworkEventArgs eventArgs)
        {
            if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
            {
                // The context comes from the event's "CommandContext" data, not from
                // eventArgs.Context, and is cast to IFullContext. References are then remapped to
                // the design point work directory.
                IFullContext context = (IFullContext)eventArgs.EventInformation.GetData("CommandContext");
                Melmedex.EngineeringData.Commands.Addin.Instance.RemapFileReferencesForEachContainer(eventArgs.EventInformation, context.Project.FileManager.DesignPointWorkDirectoryName);
            }

            // The conditions short-circuit left to right, so "ChangeBaseDesignPoint" is only read
            // and unboxed as a bool when the command add-in exists. The workspaces are only
            // visited when the UI is interactive.
            if (Melmedex.EngineeringData.Commands.Addin.Instance != null && (bool)eventArgs.EventInformation.GetData("ChangeBaseDesignPoint") && UIManager.IsRunningInteractively && UIManager.Instance != null && UIManager.Instance.AllWorkspaces != null)
            {
                foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                {
                    // Only workspaces whose current tab is labelled exactly "Engineering Data" are
                    // affected. For those, editing is ended and started again on the container
                    // that the tab shows, in the same active view.
                    if (workspace.CurrentTab.Label == "Engineering Data")
                    {
                        EditEngineeringData.EndEdit(workspace.ActiveView);
                        EditEngineeringData.BeginEdit(workspace.ActiveView, (DataContainerReference)workspace.CurrentTab.Source);
                    }
                }
            }
        }

        private void frameworkEvents_SystemFullyCreated(object sender, FrameworkEventArgs eventArgs)
        {
            // CreateSystemEvent is sent only when the system came from one of these two command
            // sources. A system created through any other source skips it, but the GUI add-in
            // below is notified in every case.
            if (eventArgs.EventInformation.Source == "Project.CreateSystemCommand" || eventArgs.EventInformation.Source == "Project.CreateSystemFromTemplateCommand")
            {
                if (Melmedex.EngineeringData.Commands.Addin.Instance != null)
                {
                    Melmedex.EngineeringData.Commands.Addin.Instance.CreateSystemEvent(eventArgs.EventInformation);
                }
            }
            if (Melmedex.EngineeringData.Gui.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Gui.Addin.Instance.SystemFullyCreated(eventArgs);
            }
        }

        /// <summary>
        /// Active view change updates list pane name to view engineering data 
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="eventArgs">Framework event arguments</param>
        private void UIEvents_ActiveViewChanged(object sender, FrameworkEventArgs eventArgs)
        {
            // The as-cast yields null for event information that is not an ActiveViewChangedEvent.
            // In that case the outline update is skipped, but the GUI add-in is still notified.
            ActiveViewChangedEvent activeViewChangeArgs = eventArgs.EventInformation as ActiveViewChangedEvent;
            if (activeViewChangeArgs != null)
            {
                // Update the Outline Model in the Outline Panel
                if (OutlineModel.Instance(activeViewChangeArgs.Workspace) != null)
                {
                    // Only the outline model of the workspace named in the event is updated, not
                    // those of all workspaces.
                    OutlineModel.Instance(activeViewChangeArgs.Workspace).ActiveViewChanged(eventArgs);
                }
            }
            if (Melmedex.EngineeringData.Gui.Addin.Instance != null)
            {
                Melmedex.EngineeringData.Gui.Addin.Instance.ActiveViewChanged(eventArgs);
            }
        }

        /// <summary>
        /// Unsubscribe event handlers
        /// </summary>
        public void Dispose()
        {
            // Removes exactly the eighteen delegates added in the constructor, from the same
            // FrameworkEvents instance. After this, no further framework events reach this object.
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.UIEvents.ActiveViewChanged -= UIEvents_ActiveViewChanged;
            frameworkEvents.SystemFullyCreated -= frameworkEvents_SystemFullyCreated;
            frameworkEvents.ProjectAboutToReplace -= frameworkEvents_ProjectAboutToReplace;
            frameworkEvents.ProjectAboutToUnarchive -= frameworkEvents_ProjectAboutToUnarchive;
            frameworkEvents.ProjectAboutToRecover -= frameworkEvents_ProjectAboutToRecover;
            frameworkEvents.ProjectAboutToRevert -= frameworkEvents_ProjectAboutToRevert;
            frameworkEvents.ProjectAboutToSave -= frameworkEvents_ProjectAboutToSave;
            frameworkEvents.ProjectReplaced -= frameworkEvents_ProjectReplaced;
            frameworkEvents.ProjectUnarchived -= frameworkEvents_ProjectUnarchived;
            frameworkEvents.ProjectRecovered -= frameworkEvents_ProjectRecovered;
            frameworkEvents.ProjectReverted -= frameworkEvents_ProjectReverted;
            frameworkEvents.AboutToDeleteDesignPointFilesFromPartialUpdate -= frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate;
            frameworkEvents.DesignPointChanged -= frameworkEvents_DesignPointChanged;
            frameworkEvents.DesignPointAboutToChange -= frameworkEvents_DesignPointAboutToChange;
            frameworkEvents.ContainerDeleted -= frameworkEvents_ContainerDeleted;
            frameworkEvents.EntitiesCreated -= frameworkEvents_EntitiesCreated;
            frameworkEvents.EntityModified -= frameworkEvents_EntityModified;
            frameworkEvents.EntitiesDeleted -= frameworkEvents_EntitiesDeleted;
        }
    }
}
