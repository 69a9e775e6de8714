/*
 * Keeps the simulation models of a project in step with design point changes: the constructor
 * subscribes the handlers to framework and design point events, and each handler walks every
 * container of type "Melmedex.Meshing.Core.Addin:SimulationModel". When the design point changes,
 * the file references of each mechanical model are repointed to that design point's files, and
 * running editors are saved, closed or reopened as needed. Before a partial update deletes files,
 * references to those files are redirected to the base design point directory. The batch flag and
 * the design point counter are set when a foreground update starts and cleared when all updates
 * complete. Connection data registered through AddConnectionReference is reapplied to a connection
 * whenever RestoreConnectionIdentifier fetches it.
 */
namespace Melmedex.Meshing.Core.Commands
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Melmedex.Addins.Infrastructure.Events;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Preference.Queries;
    using Melmedex.Meshing.Core.DataModel;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.ProjectSchematic.Events;
    using Melmedex.Utilities;

    internal class DesignPointEventHandler
    {
        /// <summary>
        /// Counts design point changes since it was last zeroed. It is incremented in
        /// frameworkEvents_DesignPointChanged, and zeroed when a foreground update starts, when all
        /// updates complete, and at the next DesignPointAboutToChange while Reset is true.
        /// </summary>
        public int NumberOfDPsSinceLastMechanicalProcessRestart
        {
            get; set;
        }
        
        /// <summary>
        /// Null means no restart interval is in force, and while it is null the counter above does
        /// not advance. Otherwise it holds the interval preference read in
        /// frameworkEvents_AboutToUpdateDPsInForeground.
        /// </summary>
        public int? MaximumNumberOfDPsWithSingleMechanicalProcess
        {
            get; set;
        }

        /// <summary>
        /// When true, the next DesignPointAboutToChange zeroes the counter and clears this flag.
        /// AllUpdatesCompleted also clears it after a batch update.
        /// </summary>
        public bool Reset
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the latest MeshingProcessConnection registered for each model container.
        /// RestoreConnectionIdentifier reads it to put non-persisted connection data back onto a
        /// connection object.
        /// </summary>
        private Dictionary<DataContainerReference, MeshingProcessConnection> _modelConnectionInformation;
        /// <summary>
        /// True from the start of a foreground design point update until AllUpdatesCompleted. Its
        /// value is copied into each connection that RestoreConnectionIdentifier returns.
        /// </summary>
        private bool _isInForcedMechanicalBatchUpdate;

        public DesignPointEventHandler()
        {
            _modelConnectionInformation = new Dictionary<DataContainerReference, MeshingProcessConnection>();
            _isInForcedMechanicalBatchUpdate = false;
            this.MaximumNumberOfDPsWithSingleMechanicalProcess = null;
            this.NumberOfDPsSinceLastMechanicalProcessRestart = 0;
            this.Reset = false;

            // Each instance adds its own subscriptions, so every instance constructed makes each
            // handler run once per event.
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.DesignPointAboutToChange += frameworkEvents_DesignPointAboutToChange;
            frameworkEvents.DesignPointChanged += frameworkEvents_DesignPointChanged;
            frameworkEvents.AboutToDeleteDesignPointFilesFromPartialUpdate += frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate;
            DesignPointEventSource.GetEventSource().Update += handleDesignPointsAboutToUpdate;
            frameworkEvents.AboutToUpdateDPs += frameworkEvents_AboutToUpdateDPsInForeground;
            frameworkEvents.AllUpdatesCompleted += frameworkEvents_AllUpdatesCompleted;
        }

        /// <summary>
        /// Before a design point change, checks each simulation model except one named "Imported
        /// Mesh". The connection is searched in the model's container together with its sources,
        /// because the two-argument GetEntity is used here.
        /// </summary>
        private void frameworkEvents_DesignPointAboutToChange(object sender, FrameworkEventArgs e)
        {
            // The target design point is used only for the trace message.
            DataReference toDesignPoint = (DataReference)e.EventInformation.GetData("ToDesignPoint");
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, string.Format("Processing to DesignPointChangedEvent changing to {0}.", toDesignPoint));

            var helper = new DataSourceHelper(e.Context);
            foreach (DataContainerReference container in e.Context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                if (!container.BaseName.Equals("Imported Mesh"))
                {
                    DataReference mechModelRef = ListOperations.TryFirst<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(e.Context, container, "MechanicalModel"));
                    if (mechModelRef != null)
                    {
                        DataReference connectionRef = helper.GetEntity(mechModelRef.Container, "SimulationConnection");
                        if (connectionRef != null)
                        {
                            SimulationConnection connection = RestoreConnectionIdentifier(e.Context, mechModelRef.Container, connectionRef);
                            // The unboxing cast needs a boolean under "ChangeBaseDesignPoint".
                            // Because of short-circuiting, it is only read for a connection that
                            // is running, and the editor is saved and closed only when the base
                            // design point is changing.
                            if (connection != null && connection.IsRunning() && (bool)e.EventInformation.GetData("ChangeBaseDesignPoint"))
                            {
                                ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(e.Context, container);
                            }
                        }
                    }
                }
            }

            // The pending reset is applied after the editors are handled. This way a change
            // flagged for reset starts the count from zero again.
            if (this.Reset)
            {
                this.NumberOfDPsSinceLastMechanicalProcessRestart = 0;
                this.Reset = false;
            }
        }

        private void frameworkEvents_DesignPointChanged(object sender, FrameworkEventArgs e)
        {
            // The new design point comes from the active design point query rather than from the
            // event arguments.
            DataReference changedDesignPoint = GetActiveDesignPointQuery.InvokeAndWait(e.Context);
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, string.Format("Processing to DesignPointChangedEvent changing to {0}.", changedDesignPoint));

            var helper = new DataSourceHelper(e.Context);
            foreach (DataContainerReference container in e.Context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                if (!container.BaseName.Equals("Imported Mesh"))
                {
                    DataReference mechModel = ListOperations.TryFirst<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(e.Context, container, "MechanicalModel"));
                    if (mechModel != null)
                    {
                        // Each MechanicalMeshFile whose TransferFile is set gets that reference
                        // replaced with the design point specific file returned by
                        // GetDesignPointFileQuery.
                        IEnumerable<DataReference> meshFileRefs = ProjectSchematicHelper.GetDataReferencesByType(e.Context, mechModel.Container, "MechanicalMeshFile");
                        foreach (DataReference meshFileRef in meshFileRefs)
                        {
                            if (meshFileRef != null)
                            {
                                DataReference transferMeshFile = DataModelHelper.GetProperty<DataReference>(e.Context, meshFileRef, "TransferFile");
                                if (transferMeshFile != null)
                                {
                                    DataReference dataFile = GetDesignPointFileQuery.InvokeAndWait(e.Context, transferMeshFile);
                                    DataModelHelper.SetProperty<DataReference>(e.Context, meshFileRef, "TransferFile", dataFile);
                                }
                            }
                        }
                        var file = DataModelHelper.GetProperty<DataReference>(e.Context, mechModel, "File");
                        // A model without a File keeps its MeshFile unchanged and gets no reopen.
                        // The MeshFile update and the connection handling below depend on File
                        // being set.
                        if (file != null)
                        {
                            var dataFile = GetDesignPointFileQuery.InvokeAndWait(e.Context, file);
                            DataModelHelper.SetProperty<DataReference>(e.Context, mechModel, "File", dataFile);
                            var meshFile = DataModelHelper.GetProperty<DataReference>(e.Context, mechModel, "MeshFile");
                            if (meshFile != null)
                            {
                                var meshDataFile = GetDesignPointFileQuery.InvokeAndWait(e.Context, meshFile);
                                DataModelHelper.SetProperty<DataReference>(e.Context, mechModel, "MeshFile", meshDataFile);
                            }
                            DataReference connectionRef = helper.GetEntity(mechModel.Container, "SimulationConnection");
                            if (connectionRef != null)
                            {
                                SimulationConnection connection = RestoreConnectionIdentifier(e.Context, mechModel.Container, connectionRef);
                                // The database is reopened only for a running connection and only
                                // when a design point file was found for File.
                                if (connection != null && connection.IsRunning() && dataFile != null)
                                {
                                    // Reopen the database to prevent possibility that conservative migration takes a reference to the design point database.
                                    ExternalProcessHandlers.OpenSimulationDatabase(e.Context, mechModel, connectionRef, true);
                                }
                            }
                        }
                    }
                }
            }

            // track the number of DPs to determine whether we should restart the Simulation Editor
            // only count the DP change towards the limit of DPs per SimulationEditor if it is NOT the reset DP
            if (this.MaximumNumberOfDPsWithSingleMechanicalProcess != null && (changedDesignPoint != GetBaseDesignPointQuery.InvokeAndWait(e.Context)))
            {
                // For example, with an interval set, changes to DP1 and then DP2 raise the count
                // from 0 to 2. A following change back to the base design point leaves it at 2.
                NumberOfDPsSinceLastMechanicalProcessRestart += 1;
            }
        }
        
        /// <summary>
        /// This event handle all cases in order to ensure
        /// that the files references (paths) are consistent after the partial update
        /// </summary>
        private void frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate(object sender, FrameworkEventArgs e)
        {
            // AffectedFiles lists the files about to be deleted. Unlike the other handlers, this
            // loop does not skip "Imported Mesh" containers.
            ReadOnlyCollection<DataReference> files = e.EventInformation.GetData("AffectedFiles") as ReadOnlyCollection<DataReference>;

            foreach (DataContainerReference container in e.Context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                DataReference mechModel = ListOperations.TryFirst<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(e.Context, container, "MechanicalModel"));
                if (mechModel != null)
                {
                    DataReference fileRef = DataModelHelper.GetProperty<DataReference>(e.Context, mechModel, "File");
                    if (files.Contains(fileRef))
                    {
                        // This is the same lookup as in the design point change, but with the base
                        // design point directory named explicitly. A File about to be deleted is
                        // therefore replaced by its counterpart there.
                        var backupFile = GetDesignPointFileQuery.InvokeAndWait(e.Context, fileRef, e.Context.Project.FileManager.BaseDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(e.Context, mechModel, "File", backupFile);
                    }

                    DataReference meshFileRef = DataModelHelper.GetProperty<DataReference>(e.Context, mechModel, "MeshFile");
                    // MeshFile is checked on its own, so either reference, both or neither may be
                    // redirected.
                    if (files.Contains(meshFileRef))
                    {
                        var backupFile = GetDesignPointFileQuery.InvokeAndWait(e.Context, meshFileRef, e.Context.Project.FileManager.BaseDesignPointDirectoryName);
                        DataModelHelper.SetProperty<DataReference>(e.Context, mechModel, "MeshFile", backupFile);
                    }
                }
            }
        }

        /// <summary>
        /// On design points update (including RSM) any outstanding editors must either be shut down or left hanging.
        /// Users cannot be allowed to make changes to models during a DP update (especially an RSM).
        /// </summary>
        private void handleDesignPointsAboutToUpdate(object sender, UpdateEventArgs e)
        {
            // Only update-all design point updates and RSM project updates are handled; every
            // other update is ignored.
            if (UpdateEventHelper.IsUpdateAllDesignPointsUpdate(e) || UpdateEventHelper.IsProjectUpdateViaRsm(e))
            {
                if (e.ActionState == ActionState.Starting)
                {
                    // At Starting, a busy mechanical editor raises the busy exception before the
                    // update proceeds.
                    Addin.ThrowBusyExceptionIfAnyMechanicalEditorBusy(e.Context);
                }
                else if (e.ActionState == ActionState.Ending)
                {
                    // At Ending, only editors whose UI is running are saved and closed, through
                    // CloseAllOpenEditors.
                    CloseAllOpenEditors(e.Context);
                }
            }
        }

        /// <summary>
        /// Sets up book keeping in order to know when an update has been started in the foreground from the
        /// design point tab.
        /// It also checks if any mechanical editor is busy, which should be not, since the user cannot change anything
        /// during an update.
        /// </summary>
        private void frameworkEvents_AboutToUpdateDPsInForeground(object sender, FrameworkEventArgs e)
        {
            // The busy check comes first, so if it throws, neither the interval nor the batch flag
            // is changed.
            Addin.ThrowBusyExceptionIfAnyMechanicalEditorBusy(e.Context);
            // Both preference values are unboxed directly, so they must be stored as a bool and an
            // int.
            if ((bool)GetPreferenceValueQuery.InvokeAndWait(e.Context, "Meshing_RestartEditorDuringDesignPointUpdate"))
            {
                this.MaximumNumberOfDPsWithSingleMechanicalProcess = (int)GetPreferenceValueQuery.InvokeAndWait(e.Context, "Meshing_EditorDesignPointUpdateRestartInterval");
            }
            else
            {
                this.MaximumNumberOfDPsWithSingleMechanicalProcess = null;
            }

            var helper = new DataSourceHelper(e.Context);
            foreach (DataContainerReference containerRef in e.Context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                // Passing null for the sources limits the search to the container itself, as
                // ContainerSourceHelper.GetEntityWithoutSources does.
                DataReference connectionRef = helper.GetEntity(containerRef, "SimulationConnection", null);
                if (connectionRef != null)
                {
                    SimulationConnection connection = Addin.GetSimulationConnectionObject(e.Context, connectionRef);
                    connection.IsInDesignPointUpdate = true;
                }
            }

            // Setting the flag makes later RestoreConnectionIdentifier calls mark connections as
            // being in a design point update. Zeroing the counter starts the interval count for
            // this update.
            _isInForcedMechanicalBatchUpdate = true;
            this.NumberOfDPsSinceLastMechanicalProcessRestart = 0;
        }

        private void frameworkEvents_AllUpdatesCompleted(object sender, FrameworkEventArgs e)
        {
            // Outside a foreground design point update, completion of updates changes nothing
            // here.
            if (_isInForcedMechanicalBatchUpdate)
            {
                var helper = new DataSourceHelper(e.Context);
                foreach (DataContainerReference containerRef in e.Context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel"))
                {
                    DataReference connectionRef = helper.GetEntity(containerRef, "SimulationConnection", null);
                    if (connectionRef != null)
                    {
                        // This has to be done outside of the Mechanical Editor Thread
                        SimulationConnection connection = Addin.GetSimulationConnectionObject(e.Context, connectionRef);
                        connection.IsInDesignPointUpdate = false;
                    }

                    // The reason is read again for every container. Every simulation model
                    // container gets a close call, including one without a connection entity.
                    CommandCancellationStatus reasonForAllUpdatesComplete = (CommandCancellationStatus)e.EventInformation.GetData("CommandCancellationStatus");
                    // After a user cancel or an exception, the editor is closed without saving.
                    // Every other outcome saves the DSDB first.
                    if (reasonForAllUpdatesComplete == CommandCancellationStatus.UserCancelled || reasonForAllUpdatesComplete == CommandCancellationStatus.ExceptionHappened)
                    {
                        ExternalProcessHandlers.CloseSimulationEditor(e.Context, containerRef);
                    }
                    else
                    {
                        ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(e.Context, containerRef);
                    }
                }

                // This resets all batch state, so a later design point change outside an update
                // does not count towards or carry the old interval.
                _isInForcedMechanicalBatchUpdate = false;
                this.NumberOfDPsSinceLastMechanicalProcessRestart = 0;
                this.Reset = false;
            }
        }

        /// <summary>
        /// Adds a new connection to be tracked
        /// </summary>
        /// <param name="modelContainer">Model container associated with this connection</param>
        /// <param name="processConnection">MeshingProcessConnection associated with this connection</param>
        public void AddConnectionReference(DataContainerReference modelContainer, MeshingProcessConnection processConnection)
        {
            // add a new reference to the dictionary
            if (this._modelConnectionInformation.ContainsKey(modelContainer))
            {
                // Registering a container again replaces its entry, so each container keeps only
                // the newest process connection.
                _modelConnectionInformation[modelContainer] = processConnection;
            }
            else
            {
                _modelConnectionInformation.Add(modelContainer, processConnection);
            }
        }
                
        /// <summary>
        /// Removes all the references held by an connection
        /// </summary>
        /// <param name="modelContainer">Model container of the connection</param>
        public void RemoveConnectionReference(DataContainerReference modelContainer)
        {
            //remove the reference to the metadata
            if (this._modelConnectionInformation.ContainsKey(modelContainer))
            {
                // A container that was never registered is left alone, so removal is a no-op for
                // unknown keys.
                this._modelConnectionInformation.Remove(modelContainer);
            }
        }

        /// <summary>
        /// Returns null when no connection object exists for the reference. Otherwise it reapplies
        /// any registered process connection data and syncs IsInDesignPointUpdate with the batch
        /// flag before returning the object.
        /// </summary>
        private SimulationConnection RestoreConnectionIdentifier(IFullContext context, DataContainerReference modelContainer, DataReference connectionRef)
        {
            SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(context, connectionRef);
            if (simulationConnection != null)
            {
                // restores the local metadata in case the mechanical editor was closed outside 
                // the ational sequence (i.e. without unchecking topology or without refreshing RBDs for instance)
                MeshingProcessConnection processconnection;
                if (_modelConnectionInformation.TryGetValue(modelContainer, out processconnection))
                {
                    // The data is reapplied only when a process connection was registered for this
                    // container, and otherwise the connection is left as fetched.
                    simulationConnection.ChangeNonPersistedMechanicalConnectionData(context, processconnection);
                }

                simulationConnection.IsInDesignPointUpdate = _isInForcedMechanicalBatchUpdate;
                return simulationConnection;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Saves and closes editors only for connections whose UI is running. The connection is
        /// searched in each container alone, with no sources.
        /// </summary>
        private void CloseAllOpenEditors(IFullContext context)
        {
            DataSourceHelper _helper = new DataSourceHelper(context);
            foreach (DataContainerReference containerRef in context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                DataReference connectionRef = _helper.GetEntity(containerRef, "SimulationConnection", null);
                if (connectionRef != null)
                {
                    SimulationConnection connection = Addin.GetSimulationConnectionObject(context, connectionRef);
                    if (connection.IsRunningUI())
                    {
                        ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, containerRef);
                    }
                }
            }
        }
    }
}
