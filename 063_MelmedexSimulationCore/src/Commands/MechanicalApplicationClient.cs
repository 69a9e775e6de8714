/*
 * Manages Mechanical editor processes for an application manager, which starts them, shows them
 * for a SimulationModel container, hides them and exits them. StartProcess launches a process and
 * records its connection in startedProcesses, and the other methods later find that connection by
 * its client Process. Show connects a started process to a container: it creates the
 * MechanicalModel data objects if they are missing, works out license capabilities and opens the
 * simulation database. Hide cleans up the add-ins, closes the database and releases the license,
 * then either disposes the connection in batch mode or only hides the window. showHideLock makes
 * Show and Hide run one at a time, and processExitLock keeps event unsubscription from running
 * while an exit is being handled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Melmedex.Addins.Infrastructure.ApplicationManager;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel.StringConstants;

namespace Melmedex.Simulation.Core.Commands
{
    public class MechanicalApplicationClient : IApplicationClient
    {
        /// <summary>
        /// Context used for every project query and handed to each helper that Show, Hide and
        /// OnProcessExited call.
        /// </summary>
        private IFullContext callbackContext;
        private EventHandler<ShownApplicationWantsToHideEventArgs> shownApplicationWantsToHide;
        private EventHandler<ProcessExitedEventArgs> processExited;
        /// <summary>
        /// Only StartProcess adds to this list and only ExitProcess removes from it, so it holds
        /// the connections this client started and has not yet exited; none of its uses take a
        /// lock.
        /// </summary>
        private List<SimulationProcessConnection> startedProcesses = new List<SimulationProcessConnection>();
        private readonly object showHideLock = new object();
        /// <summary>
        /// Shared by OnProcessExited and the ProcessExited remove accessor.
        /// </summary>
        private readonly object processExitLock = new object();

        public MechanicalApplicationClient(IFullContext callbackContext)
        {
            this.callbackContext = callbackContext;
        }

        /// <summary>
        /// Does nothing if no one has subscribed; otherwise raises the event with a null sender and
        /// settings of not batch, not hidden and license required.
        /// </summary>
        public void MechanicalWantsToHide(DataContainerReference containerReference)
        {
            if (shownApplicationWantsToHide != null)
            {
                var args = new ShownApplicationWantsToHideEventArgs(containerReference, new MechanicalApplicationSettings(false, false, true));
                shownApplicationWantsToHide(null, args);
            }
        }

        /// <summary>
        /// A process counts as hidden when the application manager reports no container shown for
        /// it; waitForExit is passed through to ExitProcess, where true means a 30-second close
        /// timeout.
        /// </summary>
        public void CloseAllHiddenMechanicalEditors(bool waitForExit)
        {
            List<Process> hiddenProcesses = new List<Process>();

            // To close, we check the list of started process and check if it is a "hidden" one.
            foreach (SimulationProcessConnection connection in this.startedProcesses)
            {
                if (Addin.StaticHelper.ApplicationManager.GetContainerForShownProcess(connection.AddinToApplicationConnection.ClientProcess) == null)
                {
                    // It is an hidden process and can be closed.
                    hiddenProcesses.Add(connection.AddinToApplicationConnection.ClientProcess);
                }
            }

            // Exiting happens in a second loop because ExitProcess removes entries from
            // startedProcesses, and changing the list inside the first foreach would throw
            // InvalidOperationException.
            foreach (var process in hiddenProcesses)
            {
                ExitProcess(process, waitForExit);
            }
        }

        #region IApplicationClient implementation

        event EventHandler<ShownApplicationWantsToHideEventArgs> IApplicationClient.ShownApplicationWantsToHide
        {
            add { this.shownApplicationWantsToHide += value; }
            remove { this.shownApplicationWantsToHide -= value; }
        }

        event EventHandler<ProcessExitedEventArgs> IApplicationClient.ProcessExited
        {
            add { this.processExited += value; }
            // Removal takes processExitLock, so it waits until any OnProcessExited call in
            // progress has finished raising the event.
            remove
            {
                lock (processExitLock)
                {
                    this.processExited -= value;
                }
            }
        }

        /// <summary>
        /// Callers through the interface always get the waiting close, which is bounded by 30
        /// seconds.
        /// </summary>
        void IApplicationClient.ExitProcess(Process process)
        {
            this.ExitProcess(process, true);
        }

        void IApplicationClient.Hide(DataContainerReference containerReference, ApplicationSettings applicationSettings)
        {
            lock (showHideLock)
            {
                // The container type is compared with an exact, case-sensitive string match, and
                // the exception reports the actual type.
                if (callbackContext.Project.GetContainerType(containerReference) != "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    throw new InvalidOperationException(String.Format("The argument containerReference must be of type {0} but it is of type {1}.",
                                                                       "Melmedex.Simulation.Core.Addin:SimulationModel",
                                                                       callbackContext.Project.GetContainerType(containerReference)));
                }

                // Get SimulationConnection Object
                SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(callbackContext, containerReference);
                // The helper is disposed when this block ends, including when a step inside
                // throws.
                using (HideInProgressHelper hideInProgressHelper = new HideInProgressHelper(simulationConnection))
                {
                    if (simulationConnection != null && simulationConnection.MechanicalApplicationApi != null)
                    {
                        simulationConnection.MechanicalApplicationApi.CleanAddins();
                    }

                    // Cleanup runs whether or not the process is still running; only the database
                    // close and the license release depend on IsRunning.
                    ExternalProcessHandlers.DoCleanupForMechanicalClose(callbackContext, containerReference);
                    if (simulationConnection.IsRunning())
                    {
                        bool isBatchMode = false;
                        MechanicalApplicationSettings mechanicalApplicationSettings = null;
                        // This is a direct cast, so an ApplicationSettings of another subtype
                        // throws InvalidCastException; null settings leave isBatchMode false, and
                        // the window is then only hidden.
                        if (applicationSettings != null)
                        {
                            mechanicalApplicationSettings = (MechanicalApplicationSettings)applicationSettings;
                            isBatchMode = mechanicalApplicationSettings.IsBatchMode;
                        }

                        // The current context is set to callbackContext, and the container's event
                        // handlers are wrapped in BlockCellStateEventsHelper, while the database
                        // is closed before the license is released.
                        using (CurrentContext.Use(callbackContext))
                        using (new SimulationEventHandlers.BlockCellStateEventsHelper(callbackContext, Addin.GetSimulationEventHandlers(containerReference)))
                        {
                            simulationConnection.MechanicalApplicationApi.CloseDSDB();
                            simulationConnection.MechanicalApplicationApi.ReleaseLicense();
                        }
                        
                        // In batch mode the process connection is disposed and the container is
                        // dropped from _modelToParentContext; otherwise the process stays alive
                        // and only its window is hidden.
                        if (isBatchMode)
                        {
                            simulationConnection.DisposeProcessConnection(false);

                            if (Addin.StaticHelper._modelToParentContext.ContainsKey(containerReference))
                            {
                                Addin.StaticHelper._modelToParentContext.Remove(containerReference);
                            }
                        }
                        else
                        {
                            using (CurrentContext.Use(callbackContext))
                            using (new SimulationEventHandlers.BlockCellStateEventsHelper(callbackContext, Addin.GetSimulationEventHandlers(containerReference)))
                            {
                                simulationConnection.MechanicalApplicationApi.HideApplicationWindow();
                            }
                        }
                    }

                    // Journaling the exit and clearing the connection data run on both paths,
                    // after the running-process branch.
                    ExternalProcessHandlers.JournalExit(containerReference);

                    simulationConnection.ClearMechanicalProcessConnectionData();
                }
            }
        }

        void IApplicationClient.Show(Process process, DataContainerReference containerReference, ApplicationSettings applicationSettings)
        {
            lock (showHideLock)
            {
                if (callbackContext.Project.GetContainerType(containerReference) != "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    throw new InvalidOperationException(String.Format(
                        "The argument containerReference must be of type {0} but it is of type {1}.",
                        "Melmedex.Simulation.Core.Addin:SimulationModel",
                        callbackContext.Project.GetContainerType(containerReference)));
                }

                MechanicalApplicationSettings mechanicalApplicationSettings = null;
                if (applicationSettings != null)
                {
                    // Using as means a settings object of another type becomes null, and the
                    // defaults below then apply.
                    mechanicalApplicationSettings = applicationSettings as MechanicalApplicationSettings;
                }

                // GetConnection throws if the process was not started by this client, and this
                // happens before the connection is marked as handled by the application manager.
                var connection = GetConnection(process);
                SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(callbackContext, containerReference);
                simulationConnection.IsConnectionHandledByApplicationManager = true;
                var dataSourceHelper = new DataSourceHelper(callbackContext);

                DataReference dataReference = dataSourceHelper.GetEntity(containerReference, "MechanicalModel", null);

                // The second lookup relies on CreateDataObjects having created the MechanicalModel
                // entity in the container.
                if (dataReference == null)
                {
                    // There is no MechanicalModel DataObject yet, so we need to create it here.
                    var containerDataObject = (DataObjectContainer)callbackContext.Project.GetContainerObject(containerReference, SimulationStringConstants.szMagicKey);
                    CreateModelContainer.CreateDataObjects(callbackContext, containerDataObject);

                    dataReference = dataSourceHelper.GetEntity(containerReference, "MechanicalModel", null);
                }

                // Without Mechanical settings, no capabilities are requested and a license is
                // still required.
                var usedCapabilities = new List<string>();
                bool isLicenseRequired = true;
                if (mechanicalApplicationSettings != null)
                {
                    // When a SetupContainer is given, it is passed to the capability lookup
                    // alongside the model container.
                    if (mechanicalApplicationSettings.SetupContainer != null)
                    {
                        usedCapabilities = LicenseHelper.GetRequiredLicenseCapabilites(callbackContext,
                                                                                       dataReference.Container,
                                                                                       mechanicalApplicationSettings.SetupContainer);
                    }
                    else
                    {
                        usedCapabilities = LicenseHelper.GetRequiredLicenseCapabilites(callbackContext, dataReference.Container);
                    }

                    isLicenseRequired = mechanicalApplicationSettings.IsLicenseRequired;
                }

                // If either the remoting setup or the database open fails, the editor for the
                // container is closed, and only the original message is passed on in the
                // user-readable exception.
                try
                {
                    connection.SetupRemotingConnection(callbackContext, simulationConnection, usedCapabilities, mechanicalApplicationSettings, isLicenseRequired);
                    ExternalProcessHandlers.OpenSimulationDatabase(callbackContext, dataReference, simulationConnection.GetDataReference(), false);
                }
                catch (Exception e)
                {
                    ExternalProcessHandlers.CloseSimulationEditor(callbackContext, dataReference.Container);
                    throw new UserReadableFailureException(Message.Format("Mechanical failed to open the database: {0}", e.Message));
                }
            }
        }

        /// <summary>
        /// Each started process's Exited event is routed to OnProcessExited, and the Process object
        /// is returned so that Show and ExitProcess can find its connection again.
        /// </summary>
        Process IApplicationClient.StartProcess()
        {
            SimulationProcessStarter processStarter = new SimulationProcessStarter(SimulationStartMode.NinjaMode, null, false, false, null);
            var processConnection = processStarter.Start();
            this.startedProcesses.Add(processConnection);

            processConnection.AddinToApplicationConnection.ClientProcess.Exited += OnProcessExited;

            return processConnection.AddinToApplicationConnection.ClientProcess;
        }

        void IApplicationClient.StartProcessErrorOccurred(Exception errorDuringStartProcess)
        {
            // If the exception text equals the plain message, it is not appended, so the same
            // sentence is never shown twice.
            string displayString = Message.Format("Unable to start the Mechanical editor.");

            // Do not display exception message if it is the same as the displayed text
            if (displayString != errorDuringStartProcess.Message)
            {
                displayString = Message.Format("Unable to start the Mechanical editor: {0}",
                    errorDuringStartProcess.Message);
            }

            ErrorHelper.PublishErrorMessage(displayString);
        }

        #endregion

        /// <summary>
        /// Matches by Process reference with a linear scan; a process not found throws
        /// InvalidOperationException.
        /// </summary>
        private SimulationProcessConnection GetConnection(Process process)
        {
            foreach (var connection in this.startedProcesses)
            {
                if (connection.AddinToApplicationConnection.ClientProcess == process)
                {
                    return connection;
                }
            }

            throw new InvalidOperationException(string.Format("The process {0} was not found in the list of started processes.", process));
        }

        /// <summary>
        /// Raised when the process which Mechanical was running in ended. Either by the user terminating it
        /// through Task Manager or the program closed itself or by us terminating it when the project was closed.
        /// </summary>
        private void OnProcessExited(object sender, EventArgs e)
        {
            // Holds processExitLock while raising processExited, so no remove accessor can run
            // during the raise.
            lock (processExitLock)
            {
                try
                {
                    // With no subscribers, nothing is done, and the handler stays attached to the
                    // process.
                    if (this.processExited != null)
                    {
                        Process process = sender as Process;
                        process.Exited -= OnProcessExited;
                        DataContainerReference dataContainerReference = Addin.StaticHelper.ApplicationManager.GetContainerForShownProcess(process);
                        // Only a shown process has its SimulationConnection disposed; in both
                        // cases the entry stays in startedProcesses.
                        if (dataContainerReference != null)
                        {
                            // dataContainerReference is null if this close was for an hidden process.

                            SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(this.callbackContext,
                                                                                                       dataContainerReference);
                            simulationConnection.DisposeProcessConnection(false);
                        }

                        ProcessExitedEventArgs args = new ProcessExitedEventArgs(process);
                        this.processExited(null, args);
                    }
                }
                catch (Exception exc)
                {
                    // Errors are published rather than rethrown, because this runs as the
                    // process's Exited handler.
                    ErrorHelper.PublishExceptionMessage(Message.Format("An unexpected error occurred: {0}", exc.Message), exc);
                }

            }
        }

        /// <summary>
        /// Order: look up the connection (throws if unknown), drop it from the list, dispose the
        /// event handlers, close the client, then dispose the connection. waitForExit true passes a
        /// 30-second timeout, and false uses the overload without one.
        /// </summary>
        private void ExitProcess(Process process, bool waitForExit)
        {
            var connection = GetConnection(process);
            this.startedProcesses.Remove(connection);
            connection.ApplicationToAddinEventHandlers.Dispose();
            if (!waitForExit)
            {
                connection.AddinToApplicationConnection.CloseClientAndDisconnect();
            }
            else
            {
                connection.AddinToApplicationConnection.CloseClientAndDisconnect(new TimeSpan(0, 0, 0, 30));
            }

            connection.Dispose();
        }
    }
}
