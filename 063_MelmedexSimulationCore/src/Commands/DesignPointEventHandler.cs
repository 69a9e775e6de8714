namespace Melmedex.Simulation.Core.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using Melmedex.Addins.Infrastructure.Events;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Preference.Queries;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Events;
    using Melmedex.Simulation.Core.DataModel;
    using Melmedex.Utilities;
    using Solution = Melmedex.Simulation.Core.DataModel.StringConstants.SimulationStringConstants;

    /// <summary>
    /// Event handler when a design point change occurs. Changes done to the opening Mechanical instance are propagated accordingly.
    /// </summary>
    internal class DesignPointEventHandler
    {
        /// <summary>
        /// A dictionary of information about the connection.
        /// </summary>
        /// <remarks>This is used to persist the information across document loads.</remarks>
        private Dictionary<DataContainerReference, SimulationProcessConnection> _modelConnectionInformation;

        /// <summary>
        /// Indicates whether forced mechanical editor instance is doing a DPU update.
        /// </summary>
        /// <remarks>This is to check whether to forcibly save and close the mechanical instance at the end of DPU.</remarks>
        private bool _isInForcedMechanicalBatchUpdate;

        /// <summary>
        /// Gets or sets the maximum number of design point updates to use a mechanical process instance before recreating a new instance.
        /// </summary>
        /// <remarks>
        /// This value is dependent on the preference Mechanical_RestartEditorDuringDesignPointUpdate. If the preference is on, the value is set
        /// with the value specified in the preference Mechanical_EditorDesignPointUpdateRestartInterval, else it is null.
        /// </remarks>
        public int? MaximumNumberOfDPsWithSingleMechanicalProcess { get; set; }

        /// <summary>
        /// Gets or sets the number of design points occured since the last time a mechanical process instance is restarted.
        /// </summary>
        public int NumberOfDPsSinceLastMechanicalProcessRestart { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether reset values should be applied.
        /// </summary>
        public bool Reset { get; set; }

        /// <summary>
        /// Initializes a new instance of the Melmedex.Simulation.Core.Commands.DesignPointEventHandler class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "FrameworkEvents instance is expected and is not user provided")]
        public DesignPointEventHandler()
        {
            // Keyed by model container, so each model keeps at most one process connection.
            _modelConnectionInformation = new Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, SimulationProcessConnection>();
            _isInForcedMechanicalBatchUpdate = false;
            // Null means there is no restart interval. It is set at the start of each foreground
            // design point update.
            MaximumNumberOfDPsWithSingleMechanicalProcess = null;
            NumberOfDPsSinceLastMechanicalProcessRestart = 0;
            Reset = false;
            // Subscribe to framework events that trigger DP switches.
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            // The handler subscribes in its constructor and never unsubscribes. Each instance
            // stays attached to the shared event sources for the whole session.
            frameworkEvents.DesignPointAboutToChange += frameworkEvents_DesignPointAboutToChange;
            frameworkEvents.DesignPointChanged += frameworkEvents_DesignPointChanged;
            // When the delete/move of design point files occurs, the mechanical model must update appropriately.
            frameworkEvents.AboutToDeleteDesignPointFilesFromPartialUpdate += frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate;
            // Subscribe to other important relevant events
            DesignPointEventSource.GetEventSource().Update += this.HandleDesignPointsAboutToUpdate;
            frameworkEvents.AboutToUpdateDPs += this.frameworkEvents_AboutToUpdateDPsInForeground;
            frameworkEvents.AllUpdatesCompleted += this.frameworkEvents_AllUpdatesCompleted;
        }

        /// <summary>
        /// Handles the DesignPointAboutToChanged event.
        /// </summary>
        /// <param name="sender">The sender that triggers the event.</param>
        /// <param name="e">Framework event arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "Args are not expected to be null")]
        private void frameworkEvents_DesignPointAboutToChange(object sender, FrameworkEventArgs e)
        {
            DataReference oldDesignPoint = (DataReference)e.EventInformation.GetData("FromDesignPoint");
            DataReference newDesignPoint = (DataReference)e.EventInformation.GetData("ToDesignPoint");
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                string.Format("Processing DesignPointAboutToChangedEvent, changing from {0} to {1}.", oldDesignPoint, newDesignPoint));
            DataSourceHelper dataHelper = new DataSourceHelper(e.Context);
            // Check if any models are open in mechanical.
            foreach (DataContainerReference modelContainer in e.Context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                // Get the model for a container
                DataReference mechanicalModel = ProjectSchematicHelper.GetDataReferencesByType(e.Context, modelContainer, "MechanicalModel").TryFirst();
                if (mechanicalModel != null)
                {
                    // Get the connection for that model.
                    DataReference connectionIdentifierReference = dataHelper.GetEntity(mechanicalModel.Container, "SimulationConnection");
                    if (connectionIdentifierReference != null)
                    {
                        SimulationConnection connectionIdentifier = this.RestoreConnectionIdentifier(e.Context, mechanicalModel.Container, connectionIdentifierReference);

                        // Check if connection exists.
                        // This call is done BEFORE the DP switch so that the mechanical batch will close using stuff from the previous DP.
                        // Also check that the event requires base DP to change.
                        if (connectionIdentifier != null && connectionIdentifier.IsRunning() && (bool)e.EventInformation.GetData("ChangeBaseDesignPoint"))
                        {
                            // save mechanical database and close the mechanical batch
                            ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditorForDPChanged(e.Context, modelContainer);
                        }
                    }
                }
            }

            // Reset restart counter if DPU is complete.
            if (Reset)
            {
                this.NumberOfDPsSinceLastMechanicalProcessRestart = 0;
                this.Reset = false;
            }
        }

        /// <summary>
        /// Handles DesignPointChanged event on switching design points.
        /// </summary>
        /// <param name="sender">The sender that triggers the event.</param>
        /// <param name="e">Framework event arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "Args are not expected to be null")]
        private void frameworkEvents_DesignPointChanged(object sender, FrameworkEventArgs e)
        {
            DataReference currentDesignPoint = GetActiveDesignPointQuery.InvokeAndWait(e.Context);
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, string.Format("Processing to DesignPointChangedEvent changing to {0}.", currentDesignPoint));
            DataSourceHelper dataHelper = new DataSourceHelper(e.Context);
            foreach (DataContainerReference modelContainer in e.Context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                // A failure on one model becomes a warning, and the loop goes on with the
                // remaining models. One broken system therefore does not stop the others from
                // switching, or stop the task cleanup below.
                try
                {
                    // Refresh all the cached sources for the current run.  This is needed to resolve file references.
                    DataReference mechanicalModel = ProjectSchematicHelper.GetDataReferencesByType(e.Context, modelContainer, "MechanicalModel").TryFirst();
                    if (mechanicalModel != null)
                    {
                        // Update the mechanical model's source file references.
                        ModelSourceHelper.UpdateAllCachedSources(e.Context, mechanicalModel);

                        // Update sources for anything that might refer to a source file.  We do this BEFORE we update the
                        // actual DataReference in the Mechanical model.
                        this.UpdateFileReferencesInTheGeneratedOuputsDuringDesignPointChange(e.Context, modelContainer);

                        // Update the Mechanical Model data reference properties to the next active design point,
                        // the 'File' and 'MeshFile' properties.
                        DataReference cachedFileReference = DataModelHelper.GetProperty<DataReference>(e.Context, mechanicalModel, "File");
                        if (cachedFileReference != null)
                        {
                            // Maps the cached model file to its copy in the now-active design
                            // point. The result is written back even if it is null.
                            DataReference dpFileReference = GetDesignPointFileQuery.InvokeAndWait(e.Context, cachedFileReference);
                            DataModelHelper.SetProperty(e.Context, mechanicalModel, "File", dpFileReference);

                            // The mesh file does not always exist, if it does, then update it.
                            DataReference cachedMeshReference = DataModelHelper.GetProperty<DataReference>(e.Context, mechanicalModel, "MeshFile");
                            if (cachedMeshReference != null)
                            {
                                // Get the DP version of the mesh file, aka the current design point.
                                DataReference dpMeshReference = GetDesignPointFileQuery.InvokeAndWait(e.Context, cachedMeshReference);
                                DataModelHelper.SetProperty(e.Context, mechanicalModel, "MeshFile", dpMeshReference);
                            }

                            // Check if connection exists.
                            DataReference connectionIdentifierReference = dataHelper.GetEntity(mechanicalModel.Container, "SimulationConnection");
                            if (connectionIdentifierReference != null)
                            {
                                SimulationConnection connectionIdentifier = this.RestoreConnectionIdentifier(e.Context, mechanicalModel.Container, connectionIdentifierReference);

                                // Swap out Mechanical databases after the restoration of the connection.
                                // Stuff is actually switched in the Mechanical process here, we must be restored for this to work.
                                if (connectionIdentifier != null && connectionIdentifier.IsRunning() && dpFileReference != null)
                                {
                                    ExternalProcessHandlers.OpenSimulationDatabase(e.Context, mechanicalModel, connectionIdentifierReference, true);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Add warning message
                    string message = this.FormatDesignPointSwitchErrorMessage(e.Context, modelContainer);
                    ErrorHelper.PublishWarningMessage(message);
                }
            }

            // Count design points for forced restarts of the mechanical process due to DPU.
            if (this.MaximumNumberOfDPsWithSingleMechanicalProcess.HasValue && currentDesignPoint != GetBaseDesignPointQuery.InvokeAndWait(e.Context))
            {
                this.NumberOfDPsSinceLastMechanicalProcessRestart += 1;
            }

            // Check all solutions in the entire project and delete rsm solution tasks that
            // are not for the current active design point.
            foreach (DataContainerReference solutionContainer in e.Context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSolution"))
            {
                DataObjectContainer domodel = (DataObjectContainer)e.Context.Project.GetContainerObject(solutionContainer, Solution.szMagicKey);
                IEnumerable<DataReference> rsmSolutions = ProjectSchematicHelper.GetDataReferencesByType(e.Context, solutionContainer, "SolutionRSMTask");
                foreach (DataReference rsmTaskDataReference in rsmSolutions)
                {
                    SolutionRSMTask rsmTaskObject = e.Context.Project.TryBind<SolutionRSMTask>(rsmTaskDataReference);
                    // Tasks whose tagged design point differs from the active one are removed.
                    // Tasks tagged with the active design point are kept so their remote solve can
                    // still be matched.
                    if (rsmTaskObject.TaggedDesignPoint != currentDesignPoint)
                    {
                        // Deleting from the container requires its write lock. The lock is taken
                        // per deletion and released before the next task is examined.
                        using (((IWriteLockContainer)e.Context).ContainerWriteLock(domodel.ContainerReference))
                        {
                            domodel.DeleteDataObject(rsmTaskObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update file references in the generated outputs during the design point change.
        /// </summary>
        /// <param name="context">The full command context.</param>
        /// <param name="containerReference">The model container.</param>
        private void UpdateFileReferencesInTheGeneratedOuputsDuringDesignPointChange(IFullContext context, DataContainerReference containerReference)
        {
            DataObjectContainer domodel = (DataObjectContainer)context.Project.GetContainerObject(containerReference, Solution.szMagicKey);
            foreach (DataObject dataObject in domodel.GetAllDataObjects())
            {
                // Only data objects that implement the interface are updated. All others in the
                // container are skipped.
                IUpdateFileReferenceDuringDesignPointChange generatedOuput = dataObject as IUpdateFileReferenceDuringDesignPointChange;
                if (generatedOuput != null)
                {
                    generatedOuput.Update(context);
                }
            }
        }

        /// <summary>
        /// Handle event when files belonging to a design point are about to be updated.
        /// </summary>
        /// <param name="sender">The sender that triggers the event.</param>
        /// <param name="e">Framework event arguments.</param>
        private void frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate(object sender, FrameworkEventArgs e)
        {
            ReadOnlyCollection<DataReference> filesAboutToDelete = e.EventInformation.GetData("AffectedFiles") as ReadOnlyCollection<DataReference>;

            foreach (DataContainerReference modelContainer in e.Context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                // Refresh all the cached sources for the current run.  This is needed to resolve file references
                // AFTER the file move.
                DataReference mechanicalModel = ProjectSchematicHelper.GetDataReferencesByType(e.Context, modelContainer, "MechanicalModel").TryFirst();
                if (mechanicalModel != null)
                {
                    // Update the mechanical model's source file references and delete the reference to the base design point if it was passed.
                    ModelSourceHelper.UpdateAllCachedSources(e.Context, mechanicalModel, filesAboutToDelete, e.Context.Project.FileManager.BaseDesignPointDirectoryName);

                    // Update the Mechanical Model data reference properties to return the base design point file if it was deleted,
                    // the 'File' and 'MeshFile' properties.
                    DataReference cachedFileReference = DataModelHelper.GetProperty<DataReference>(e.Context, mechanicalModel, "File");
                    if (filesAboutToDelete.Contains(cachedFileReference))
                    {
                        // The file is about to be deleted, so the property is pointed at the copy
                        // in the base design point directory instead.
                        DataReference currentFileReference = GetDesignPointFileQuery.InvokeAndWait(e.Context, cachedFileReference, e.Context.Project.FileManager.BaseDesignPointDirectoryName);
                        DataModelHelper.SetProperty(e.Context, mechanicalModel, "File", currentFileReference);
                    }

                    // The mesh file does not always exist, if it does, then update it along with the above file property.
                    DataReference cachedMeshReference = DataModelHelper.GetProperty<DataReference>(e.Context, mechanicalModel, "MeshFile");
                    // The mesh property may be null. Then nothing is replaced unless null is among
                    // the affected files.
                    if (filesAboutToDelete.Contains(cachedMeshReference))
                    {
                        DataReference designPointMeshReference = GetDesignPointFileQuery.InvokeAndWait(e.Context, cachedMeshReference, e.Context.Project.FileManager.BaseDesignPointDirectoryName);
                        DataModelHelper.SetProperty(e.Context, mechanicalModel, "MeshFile", designPointMeshReference);
                    }
                }
            }
        }

        /// <summary>
        /// Formats the design point switch error message.
        /// </summary>
        /// <param name="context">The full command context.</param>
        /// <param name="dcref">The db container ref for the selected design point system.</param>
        /// <returns>The error message formatted.</returns>
        private string FormatDesignPointSwitchErrorMessage(IFullContext context, DataContainerReference dcref)
        {
            string displayText = null;
            DataReference componentDataReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, dcref);
            if (componentDataReference != null)
            {
                displayText = DataModelHelper.GetProperty<string>(context, componentDataReference, "DisplayText");
            }

            // Drops the first two characters of the work directory name and keeps the rest as the
            // design point label. A remainder of "0" selects the wording for the Current design
            // point, and any other remainder, such as "12", is shown as the design point number.
            string designPointDirectory = context.Project.FileManager.DesignPointWorkDirectoryName.Substring(2);
            if (displayText != null)
            {
                return designPointDirectory != "0" ?
                    Message.Format("Unable to switch to design point {0} for system {1}.  Results may be incorrect.", designPointDirectory, displayText) :
                    Message.Format("Unable to switch to Current design point for system {0}.  Results may be incorrect.", displayText);
            }

            return designPointDirectory != "0" ?
                Message.Format("Unable to switch to design point {0}.  Results may be incorrect.", designPointDirectory) :
                Message.Format("Unable to switch to Current design point.  Results may be incorrect.");
        }

        /// <summary>
        /// Handles the update event for a project.
        /// </summary>
        /// <remarks>The purpose of this code is to inform the Mechanical editor that it is no longer is use.</remarks>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Update event arguments.</param>
        private void HandleDesignPointsAboutToUpdate(object sender, Melmedex.ProjectSchematic.Events.UpdateEventArgs e)
        {
            // Only reacts when all design points are updated, or when the project is updated
            // through the remote solve manager. Other updates leave the editors alone.
            if (Melmedex.Addins.Infrastructure.StaticHelpers.UpdateEventHelper.IsUpdateAllDesignPointsUpdate(e) ||
                Melmedex.Addins.Infrastructure.StaticHelpers.UpdateEventHelper.IsProjectUpdateViaRsm(e))
            {
                // Pre and Post are handled separately. Before the update, a busy editor aborts the
                // update with an exception. After it, open editors are saved and closed. Other
                // action states are ignored.
                if (e.ActionState == ActionState.Pre)
                {
                    // Throw exception if any Mechanical editors are busy
                    Addin.ThrowBusyExceptionIfAnyMechanicalEditorBusy(((CommandContextEventArgs)e).Context);
                }
                else if (e.ActionState == ActionState.Post)
                {
                    // Close open mechanical editors.
                    this.CloseAllOpenEditors(((CommandContextEventArgs)e).Context);
                }
            }
        }

        /// <summary>
        /// Handles the AboutToUpdateDPs event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Framework event arguments.</param>
        private void frameworkEvents_AboutToUpdateDPsInForeground(object sender, FrameworkEventArgs e)
        {
            // Throw exception if any Mechanical editors are busy
            Addin.ThrowBusyExceptionIfAnyMechanicalEditorBusy(e.Context);

            // Get the number of DP updates allowed as per the preference.
            bool isPreferenceOn = (bool)GetPreferenceValueQuery.InvokeAndWait(e.Context, "Mechanical_RestartEditorDuringDesignPointUpdate");
            // When the preference is off, the interval is null. That disables both the counting in
            // the design point changed handler and any forced restart.
            if (isPreferenceOn)
            {
                this.MaximumNumberOfDPsWithSingleMechanicalProcess = (int)GetPreferenceValueQuery.InvokeAndWait(e.Context, "Mechanical_EditorDesignPointUpdateRestartInterval");
            }
            else
            {
                this.MaximumNumberOfDPsWithSingleMechanicalProcess = null;
            }

            // Set up for the forced editor save prior to update
            DataSourceHelper dataHelper = new DataSourceHelper(e.Context);
            foreach (DataContainerReference modelContainer in e.Context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                // Go from Model container to Connection container.
                DataReference connectionRef = dataHelper.GetEntity(modelContainer, "SimulationConnection", null);
                if (connectionRef != null)
                {
                    SimulationConnection connection = Addin.GetSimulationConnectionObject(e.Context, connectionRef);
                    // Each connection is marked as taking part in a design point update.
                    // RestoreConnectionIdentifier later reapplies the same flag from the handler's
                    // batch state.
                    connection.IsInDesignPointUpdate = true;
                }
            }

            // Flag variable
            this._isInForcedMechanicalBatchUpdate = true;
            this.NumberOfDPsSinceLastMechanicalProcessRestart = 0;
        }

        /// <summary>
        /// Handles the AllUpdatesCompleted event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Framework event arguments.</param>
        private void frameworkEvents_AllUpdatesCompleted(object sender, FrameworkEventArgs e)
        {
            // Only used when batch update is in the foreground, the user left Mechanical open.
            if (this._isInForcedMechanicalBatchUpdate)
            {
                // save off the Mechanical database
                DataSourceHelper dataHelper = new DataSourceHelper(e.Context);
                foreach (DataContainerReference modelContainer in e.Context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
                {
                    // Read once per model container, although the value comes from the event and
                    // is the same for every one.
                    CommandCancellationStatus cancellationStatus = (CommandCancellationStatus)e.EventInformation.GetData("CommandCancellationStatus");

                    // Go from Model container to Connection container.
                    DataReference connectionRef = dataHelper.GetEntity(modelContainer, "SimulationConnection", null);
                    if (connectionRef != null)
                    {
                        SimulationConnection connection = Addin.GetSimulationConnectionObject(e.Context, connectionRef);
                        connection.IsInDesignPointUpdate = false;
                    }

                    // On a cancel, only close the editor, otherwise save and close it.
                    if (cancellationStatus == CommandCancellationStatus.CancelComplete || cancellationStatus == CommandCancellationStatus.CancelInProgress)
                    {
                        ExternalProcessHandlers.CloseSimulationEditor(e.Context, modelContainer);
                    }
                    else
                    {
                        ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(e.Context, modelContainer);
                    }
                }

                // All batch state is cleared together, so the next update starts with the flag
                // down and the counter and Reset at zero.
                this._isInForcedMechanicalBatchUpdate = false;
                this.NumberOfDPsSinceLastMechanicalProcessRestart = 0;
                this.Reset = false;
            }
        }

        /// <summary>
        /// Adds reference information about the connection to the dictionary.
        /// </summary>
        /// <param name="modelContainer">The model container.</param>
        /// <param name="processConnection">The process connection.</param>
        public void AddConnectionReference(DataContainerReference modelContainer, SimulationProcessConnection processConnection)
        {
            // Adding the same model container again replaces its stored connection, so each
            // container holds at most one entry.
            if (_modelConnectionInformation.ContainsKey(modelContainer))
            {
                _modelConnectionInformation[modelContainer] = processConnection;
            }
            else
            {
                _modelConnectionInformation.Add(modelContainer, processConnection);
            }
        }

        /// <summary>
        /// Removes reference information about the connection from the dictionary.
        /// </summary>
        /// <param name="modelContainer">The model container.</param>
        public void RemoveConnectionReference(DataContainerReference modelContainer)
        {
            // Removing a container that is not stored does nothing.
            if (_modelConnectionInformation.ContainsKey(modelContainer))
            {
                _modelConnectionInformation.Remove(modelContainer);
            }
        }

        /// <summary>
        /// Restores the connection information.
        /// </summary>
        /// <remarks>The connection information does not persist through a save, so this method
        /// restores the information after a load from the data model objects.</remarks>
        /// <param name="context">The commands context.</param>
        /// <param name="modelContainer">The model container.</param>
        /// <param name="connectionRef">The connection data reference.</param>
        /// <returns>The connection information.</returns>
        private SimulationConnection RestoreConnectionIdentifier(IFullContext context, DataContainerReference modelContainer, DataReference connectionRef)
        {
            SimulationProcessConnection processConnection;

            // Get the object reference.
            SimulationConnection connection = Addin.GetSimulationConnectionObject(context, connectionRef);
            if (connection != null)
            {
                // If connection is open, then restore the connection information.
                if (_modelConnectionInformation.TryGetValue(modelContainer, out processConnection))
                {
                    connection.ChangeNonPersistedMechanicalConnectionData(context, processConnection);
                }

                // The connection always takes on the handler's batch state, so connections
                // restored during a batch know they are inside a design point update.
                connection.IsInDesignPointUpdate = this._isInForcedMechanicalBatchUpdate;
                return connection;
            }

            // Callers treat null as "no connection" and skip the editor actions.
            return null;
        }

        /// <summary>
        /// Close all open mechanical editors.
        /// </summary>
        /// <param name="context">The commands context.</param>
        private void CloseAllOpenEditors(IFullContext context)
        {
            DataSourceHelper dataHelper = new DataSourceHelper(context);
            foreach (DataContainerReference modelContainer in context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                // Go from Model container to Connection container.
                DataReference connectionRef = dataHelper.GetEntity(modelContainer, "SimulationConnection", null);
                if (connectionRef != null)
                {
                    SimulationConnection connection = Addin.GetSimulationConnectionObject(context, connectionRef);
                    // Only editors whose user interface is running are saved and closed.
                    // Connections without a running interface are left as they are.
                    if (connection.IsRunningUI())
                    {
                        ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, modelContainer);
                    }
                }
            }
        }
    }
}
