using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.ApplicationManager;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.Components;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.Commands;
using static Melmedex.Meshing.Core.Commands.SimulationEventHandlers;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.WBDBMigrate;
using Melviren.IPC.Remoting.Client;
using Melviren.IPC.Remoting.Common;
using System.IO;


namespace Melmedex.Meshing.Core
{
    internal static class ExternalProcessHandlers
    {
        #region Handlers for logon / logoff

        /// <summary>
        /// Method to close simulation editor
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="modelContainer">Refernce to the model container</param>
        internal static void CloseSimulationEditor(IProtectedContext context, DataContainerReference modelContainer)
        {
            // The editor is closed only when the container holds both a connection entity and a
            // model entity. Otherwise nothing happens.
            DataReference ConnectionRef = ProjectSchematicHelper.GetDataReferencesByType(context, modelContainer, StringLiterals.SimulationConnection).TryFirst();
            if (ConnectionRef != null)
            {
                SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, ConnectionRef);

                DataReference modelRef = ProjectSchematicHelper.GetDataReferencesByType(context, modelContainer, "MechanicalModel").TryFirst();
                if (modelRef != null)
                {
                    CloseSimulationEditor(context, modelContainer, connectionObject);
                }
            }
        }

        /// <summary>
        /// Method to close simulation editor
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="modelContainer">Refernce to the model container</param>
        /// <param name="connectionObject">The connection object</param>
        internal static void CloseSimulationEditor(IProtectedContext context, DataContainerReference modelContainer, SimulationConnection connectionObject)
        {
            // When the application manager owns the connection, stopping the application replaces
            // the connection close, dispose and journal steps in the else branch.
            if (connectionObject.IsConnectionHandledByApplicationManager)
            {
                Addin.StaticHelper.ApplicationManager.StopApplication(modelContainer, false);
            }
            else
            {
                // Add-ins are cleaned and cell captions removed before the process connection is
                // disposed. Those steps still need the live connection object.
                CloseConnection(context, connectionObject, true, modelContainer);

                connectionObject.DisposeProcessConnection();

                JournalExit(modelContainer);

                if (Addin.StaticHelper._modelToParentContext.ContainsKey(modelContainer))
                {
                    Addin.StaticHelper._modelToParentContext.Remove(modelContainer);
                }
            }
        }

        /// <summary>
        /// Method used to save the dsdb file and stop Mechanical.
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="modelContainer">Refernce to the model container</param>
        public static void SaveDSDBAndCloseSimulationEditor(IFullContext context, DataContainerReference modelContainer)
        {
            Output<DataReference> cmdb = new Output<DataReference>();
            // Saves with an empty path argument and no cmdb output request, and only then closes.
            // This way the editor's current database reaches disk before the process stops.
            Melmedex.Meshing.Core.Commands.Save.InvokeAndWait(context, modelContainer, "", false, cmdb);

            CloseSimulationEditor(context, modelContainer);
        }
        #endregion

        #region Handlers for starting and initializing simulation

        /// <summary>
        /// Starts the mechanical editor and sets up the remoting connection
        /// </summary>
        /// <param name="context">The run time context</param>
        /// <param name="modelContainer">The container that has the mechanical connection</param>
        /// <param name="bIsBatchMode">True if should be started in batch mode</param>
        public static void StartAndInitializeSimulation(IFullContext context, DataContainerReference modelContainer, bool bIsBatchMode, bool bRequireLicense)
        {
            // Initialize the service entities.  This has to be done first, as the rest of the code depends on these entities existing.
            Melmedex.Meshing.Core.Commands.CreateModelContainer.CreateDataObjects(context, modelContainer);


            // create the remoting connection between Workbench and Mechanical
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            // The connection entity is looked up in the model's own container, which may differ
            // from the container passed in.
            DataReference modelRef = dataSourceHelper.GetEntity(modelContainer, "MechanicalModel");
            DataReference connectionRef = dataSourceHelper.GetEntity(modelRef.Container, StringLiterals.SimulationConnection);
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);

            if (connectionObject == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to obtain addin collections manager object."));
            }

            // Captured before StartSimulation so EnforceMeshingLicensing can tell whether this
            // call launched the editor. Only an editor launched here is closed when the license
            // check fails; one the user already had open is left running.
            bool bMechanicalWasAlreadyRunning = connectionObject.IsRunning();

            // Starts the editor, or relaunches it in UI mode, only as needed. After a license
            // failure the editor may not be running, so initialization is skipped.
            StartSimulation(context, bIsBatchMode, modelRef.Container, connectionRef, true);
            EnforceMeshingLicensing(context, modelRef.Container, connectionObject, bRequireLicense, bMechanicalWasAlreadyRunning);

            // Initialize events / filter history.
            if (connectionObject.IsRunning())
            {
                InitializeSimulation(context, modelContainer, modelRef, connectionRef, bRequireLicense);
            }
        }

        internal static void StartAndInitializeSimulationViaApplicationManager(IFullContext context, DataContainerReference container)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            // The editor belongs to the simulation model container that is the source of the given
            // container. All later steps use that source container.
            DataContainerReference simulationContainer = dataSourceHelper.GetSourceContainer(container, "Melmedex.Meshing.Core.Addin:SimulationModel");
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, simulationContainer);

            // With no UI running, or while a hide is in progress, the application manager is asked
            // to start the UI. A running hidden editor is saved and closed first, but not while a
            // hide is in progress, because that editor is already on its way out.
            if (!connectionObject.IsRunningUI() || connectionObject.HideInProgress)
            {
                // Mechanical UI is not running. In the event Mechanical is running in hidden mode (i.e. batch mode), save, shutdown, and relaunch in UI mode.
                if (connectionObject.IsRunning() && !connectionObject.HideInProgress)
                {
                    SaveDSDBAndCloseSimulationEditor(context, simulationContainer);
                }

                Addin.StaticHelper.ApplicationManager.StartApplication(simulationContainer, null);
            }

            // Branches are added even when the editor was already running with UI.
            Melmedex.Meshing.Core.Commands.AddSimulationBranches.Call(context, simulationContainer);
        }

        /// <summary>
        /// Starts the mechanical editor and sets up the remoting connection
        /// </summary>
        /// <param name="context">The run time context</param>
        /// <param name="container">The container that has the mechanical connection</param>
        /// <param name="bIsBatchMode">True if should be started in batch mode</param>
        internal static void StartSimulationAndOpenDatabase(IFullContext context, DataContainerReference container, bool bIsBatchMode, bool bRequireLicense)
        {
            // Initialize the service entities.  This has to be done first, as the rest of the code depends on these entities existing.
            Melmedex.Meshing.Core.Commands.CreateModelContainer.CreateDataObjects(context, container);

            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference modelRef = dataSourceHelper.GetEntity(container, "MechanicalModel");
            if (modelRef == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to obtainer model reference."));
            }

            DataReference connectionRef = dataSourceHelper.GetEntity(container, StringLiterals.SimulationConnection);
            if (connectionRef == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to obtain addin collections manager reference."));
            }

            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            if (connectionObject == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to obtain addin collections manager object."));
            }

            // Read before StartSimulation for the same reason: a failed license check must close
            // only an editor that this call started.
            bool bMechanicalWasAlreadyRunning = connectionObject.IsRunning();

            StartSimulation(context, bIsBatchMode, modelRef.Container, connectionRef, true);
            EnforceMeshingLicensing(context, modelRef.Container, connectionObject, bRequireLicense, bMechanicalWasAlreadyRunning);

            // Initialize events / filter history.
            if (connectionObject.IsRunning())
            {
                OpenSimulationDatabase(context, modelRef, connectionRef, bRequireLicense);
            }
            else
            {
                // Unlike StartAndInitializeSimulation, this method throws when the editor is not
                // running after start.
                throw new AddinUserException(Message.Format("ID_UnableToStartMeshing"));
            }
        }

        internal static void StartSimulationAndOpenDatabase(IFullContext context, DataReference modelReference, SimulationConnection simulationConnectionObject, bool bIsBatchMode, bool bRequireLicense)
        {
            // An editor that is already running is left untouched, and no database is opened or
            // licensed by this overload.
            if (simulationConnectionObject.IsRunning())
            {
                return;
            }

            StartSimulation(context, bIsBatchMode, modelReference.Container, simulationConnectionObject.GetDataReference(), false);

            // This overload returns early when the editor is already running, so reaching here
            // means this call started it. A missing license therefore always closes it, with no
            // earlier running-state check needed.
            if (bRequireLicense && !simulationConnectionObject.MeshingApplicationApi.MechanicalHasLicense) // if does not have a license, need to close
            {
                CloseSimulationEditor(context, modelReference.Container);
                throw new AddinUserException(Addin.GetDoesntHaveValidLicenseErrorMessage());
            }

            OpenSimulationDatabase(context, modelReference, simulationConnectionObject.GetDataReference(), bRequireLicense);
        }

        /// <summary>
        /// Starts the mechanical editor or sets up the remoting connection to start mechanical editor
        /// </summary>
        /// <param name="context">The run time context</param>
        /// <param name="bInBatch">True if should be started in batch mode</param>
        /// <param name="modelContainer">The container with the mechanical connection</param>
        private static void StartSimulation(IFullContext context, bool bInBatch, DataContainerReference modelContainer, DataReference connectionRef, bool checkRequiredLicenseCapabilities)
        {
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);

            if (bInBatch)
            {
                // If Mechanical is already running, nothing to do.  Currently, a running Mechanical instance can't be attached to as a hidden instance.
                if (connectionObject.IsRunning())
                {
                    return;
                }
            }
            else
            {
                // If Mechanical is already running with UI, nothing to do.
                if (connectionObject.IsRunningUI())
                {
                    return;
                }

                // If running in hidden mode, save and close, so can relaunch in non-hidden mode.
                if (connectionObject.IsRunning())
                {
                    // During a design point update a hidden editor is not torn down to relaunch
                    // with UI. The call returns, and the editor stays hidden and connected.
                    if (connectionObject.IsInDesignPointUpdate)
                    {
                        return;
                    }

                    // A hidden editor cannot be switched to UI mode, so the database is saved and
                    // the editor closed before a UI instance is launched below.
                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, modelContainer);
                }
            }

            List<string> requiredLicenseCapabilities = new List<string>();
            if (checkRequiredLicenseCapabilities)
            {
                requiredLicenseCapabilities = LicenseHelper.GetRequiredLicenseCapabilites(context, modelContainer);
            }

            // Batch starts use the Shortcut mode and interactive starts use Default. The
            // capability list stays empty when checkRequiredLicenseCapabilities is false.
            MeshingProcessStarter meshingStarter = new MeshingProcessStarter(bInBatch ? MeshingStartMode.BatchMode : MeshingStartMode.Normal, requiredLicenseCapabilities);
            MeshingProcessConnection processConnection = meshingStarter.Start();

            SetupSimulationRemotingConnection(context.CreateCallbackContext(), connectionObject, processConnection, bInBatch);
            // The license result is cached on the API object after every start.
            // EnforceMeshingLicensing and the second StartSimulationAndOpenDatabase overload read
            // this cached flag instead of asking the editor again.
            connectionObject.MeshingApplicationApi.MechanicalHasLicense = connectionObject.MeshingApplicationApi.MechanicalEditorHasLicense();
        }

        /// <summary>
        /// Sets up the remoting connection
        /// </summary>
        /// <param name="callbackContext">The run time context</param>
        /// <param name="connectionObject">The simulation connection object with the mechanical connection</param>
        /// <param name="processConnection">The remoting connection object</param>
        /// <param name="bInBatch">True if in batch mode</param>
        internal static void SetupSimulationRemotingConnection(IFullContext callbackContext, SimulationConnection connectionObject, MeshingProcessConnection processConnection, bool bInBatch)
        {
            processConnection.melvirenHelper.InitializeApplicationEventHandlers();

            connectionObject.SetMechanicalConnectionData(callbackContext, processConnection);

            // Locking applies only to a UI editor. A batch editor is never locked here.
            if (connectionObject.ShouldLockEditorOnStartup && connectionObject.IsRunningUI())
            {
                connectionObject.MeshingApplicationApi.LockEditor();
            }

            // Set the cell state events to have the correct processing behavior
            SetStateEventsSynchronousBehavior(bInBatch, connectionObject);

            Addin.StaticHelper._designPointEvtHandler.AddConnectionReference(connectionObject.Container.ContainerReference, processConnection);
        }

        /// <summary>
        /// Opens the simulation database.
        /// </summary>
        /// <param name="context">The run-time context</param>
        /// <param name="modelContainer">The mechanical model container</param>
        /// <param name="modelRef">The mechanical model reference</param>
        /// <param name="connectionRef">The mechanical connector reference</param>
        private static void InitializeSimulation(IFullContext context, DataContainerReference modelContainer, DataReference modelRef, DataReference connectionRef,
                                                bool bRequireLicense)
        {
            OpenSimulationDatabase(context, modelRef, connectionRef, bRequireLicense);

            // Code for automatically adding branches
            Melmedex.Meshing.Core.Commands.AddSimulationBranches.Call(context, modelContainer);
        }

        public static void OpenSimulationDatabase(IFullContext context, DataReference modelRef, DataReference connectionRef,
                                                bool bRequireLicense)
        {
            // Get the file to open the database of
            DataReference fileRef = DataModelHelper.GetProperty<DataReference>(context, modelRef, StringLiterals.File);
            string dsdbFilePath = "";
            if (fileRef != null)
            {
                dsdbFilePath = DataModelHelper.GetProperty<string>(context, fileRef, StringLiterals.Location);
            }

            // Get the application manager object to open the Simulation database with
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            if (connectionObject != null)
            {
                connectionObject.MeshingApplicationApi.InitializeAddins();
            }

            // The simulation database is not yet saved on disk
            if (string.IsNullOrEmpty(dsdbFilePath))
            {
                return;
            }

            // Attempt to open the database file
            if (File.Exists(dsdbFilePath))
            {
                if (connectionObject != null)
                {
                    if (!connectionObject.MeshingApplicationApi.IsDSDBOpen(dsdbFilePath))
                    {
                        // Cell state events are blocked for the whole open and setup sequence. The
                        // using block releases the block even if one of these steps throws.
                        using (BlockCellStateEventsHelper helper = new BlockCellStateEventsHelper(context, modelRef.Container))
                        {
                            // if not already in the database already, open it
                            AddinTracing.WriteIf(AddinTracing.MessageTracing.Info, string.Format("Opening Mechanical database {0} in design point {1}.", dsdbFilePath, GetActiveDesignPointQuery.InvokeAndWait(context)));

                            connectionObject.MeshingApplicationApi.OpenDSDB(dsdbFilePath);

                            ParameterHelper.SetParameterVisibilityInMeshing(CurrentContext.AsQueryContext, connectionObject, modelRef);

                            Dictionary<string, object> prefs = Addin.PreferenceHandler.GetWB1Preferences(context);
                            PreferenceHelper.UpdatePreferences(context, connectionRef, prefs);

                            PreferenceHelper.UpdateGeometryImportPreferences(context, connectionRef);

                            // Overwrite the CAD path when requested, then clear the request
                            if (DataModelHelper.GetProperty<bool>(context, modelRef, StringLiterals.UpdateCADFilePathForProjectOpen))
                            {
                                Addin.UpdateCADFilePath(context, connectionRef.Container);
                                DataModelHelper.SetProperty<bool>(context, modelRef, StringLiterals.UpdateCADFilePathForProjectOpen, false);
                            }

                            DirectoryHelper.SetAllProjectDirectories(context, modelRef, connectionObject);

                            ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(context, modelRef.Container);
                        }

                        // When no license is required, unlicensed objects only raise a warning,
                        // and only when the database was opened by this call.
                        if (!bRequireLicense && !connectionObject.MeshingApplicationApi.AllMechanicalEditorObjectsLicensed())
                        {
                            ErrorHelper.PublishWarningMessage(Message.Format("The Meshing database contains unlicensed objects."));
                        }
                    }
                    // else the database is already open in mechanical
                }
                // else the remote connection is gone somehow
            }
            else
            {
                // A file reference whose location is missing on disk is treated as a user error
                // instead of starting with an empty database.
                throw new AddinUserException(Message.Format("The Meshing database file does not exist: {0}", dsdbFilePath));
            }

            // When a license is required, unlicensed objects abort the open. This check also runs
            // when the database was already open in the editor.
            if (bRequireLicense && !connectionObject.MeshingApplicationApi.AllMechanicalEditorObjectsLicensed())
            {
                throw new AddinUserException(Message.Format("The Meshing database contains unlicensed objects."));
            }

            DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, modelRef.Container);
            FilterAnalysisEvent filterObject = new FilterAnalysisEvent(context, systemRef);
            // Filtering runs after every successful open, including when the database was already
            // open.
            filterObject.FilterAnalysis();
        }
        #endregion

        #region Helper methods for starting and initializing simulation

        /// <summary>
        /// Batch mode makes all cell state events synchronous. Interactive mode makes them
        /// asynchronous.
        /// </summary>
        private static void SetStateEventsSynchronousBehavior(bool bInBatch, SimulationConnection connectionObject)
        {

            if (bInBatch)
            {
                connectionObject.MeshingApplicationApi.SetAllStateEventsSynchronous(true); // events should execute "Synchrously" in Batch mode
            }
            else
            {
                connectionObject.MeshingApplicationApi.SetAllStateEventsSynchronous(false); // events should execute "Asynchrously" in non Batch mode
            }
        }
        #endregion

        #region Helper methods for saving the CMDB

        /// <summary>
        /// Save a CMDB file to a place that Workbench knows
        /// </summary>
        /// <param name="context">The run-time context</param>
        /// <param name="connectionRef">The mechanical connector reference</param>
        /// <returns>The path of the file that is used for saving, or an empty string if the file was not written.</returns>
        internal static string SaveCMDBFile(IFullContext context, DataReference connectionRef)
        {
            // Name the file the least likely to conflict with another file.
            string extension = ".cmdb";

            string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, connectionRef.Container);
            string activeModelDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, StringLiterals.MECH);
            string baseFilePath = Path.Combine(activeModelDir, systemId);

            // Now get a unique name.
            int i = 1;
            string finalFilePath = null;
            // The plain name is used when it is free. Otherwise numbering starts at 1. For
            // example, with systemId "S1", if S1.cmdb and S11.cmdb both exist, the file becomes
            // S12.cmdb.
            if (File.Exists(baseFilePath + extension))
            {
                while (File.Exists( baseFilePath + i + extension))
                {
                    i = i + 1;
                }
                finalFilePath = baseFilePath + i + extension;
            }
            else
            {
                finalFilePath = baseFilePath + extension;
            }

            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            connectionObject.MeshingApplicationApi.SaveDSDBAs(finalFilePath);

            // Returns an empty string when SaveDSDBAs produced no file, so callers can detect a
            // failed write.
            if (File.Exists(finalFilePath))
            {
                return finalFilePath;
            }

            return string.Empty;
        }
        #endregion

        #region Helper methods for closing down simulation

        /// <summary>
        /// Closes the currently open instance of a simulation, if one is running
        /// </summary>
        /// <param name="context">The run time context</param>
        /// <param name="Container">The container subject to close</param>
        /// <param name="bForReset">True if being closed for reset operation</param>
        internal static void CloseOpenInstancesOfSimulation(IFullContext context, DataContainerReference Container, bool bForReset)
        {
            // Now check to see if we should close the Mechanical
            if (context.Project.GetContainerType(Container).Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                CloseMechanicalOnSystemDeleteIfNecessary(context, Container, bForReset);
            }
        }

        /// <summary>
        /// Returns true when the model is no longer referenced and closing was attempted, even if
        /// the editor was not running. Returns false when other cells still use the model.
        /// </summary>
        private static bool CloseMechanicalOnSystemDeleteIfNecessary(IFullContext context, DataContainerReference Container, bool bForReset)
        {
            // find if the model is still in use by some cell in workbench
            // if not we can close it - check that there are no other cells in this upstream container or that we are reseting and the containers are reset through
            // and since reset is going through the reference count will be one greater than what we get as IsLastReference flag.
            DataReference modelReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
            ReadOnlyCollection<DataReference> cells = ProjectHierarchyHelpers.GetCellsForContainer(context, Container, false);
            // With no referencing cells the editor is closed. During a reset the cell being reset
            // still counts, so one remaining cell also qualifies. For example, a count of 1 closes
            // on reset and keeps the editor open otherwise.
            if (cells.Count <= 0 || (bForReset && cells.Count <= 1)) // a reset also closes the editor
            {
                // then there are no systems referencing this model, so should close
                SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, modelReference, Container);

                if ( connectionObject != null && connectionObject.IsRunning() )
                {
                    CloseSimulationEditor(context, Container);
                }

                return true;
            }

            return false;
        }

        private static void CloseConnection(IProtectedContext context, SimulationConnection connectionObject,
                                            bool bUseTimeSpan, DataContainerReference Container)
        {
            if (connectionObject != null && connectionObject.MeshingApplicationApi != null)
            {
                connectionObject.MeshingApplicationApi.CleanAddins();
            }

            DoCleanupForMechanicalClose(context, Container);

            if (connectionObject != null && connectionObject.IsRunning())
            {
                if (bUseTimeSpan)
                {
                    // Waits at most 30 seconds for the client to close before disconnecting.
                    connectionObject.AddinToApplicationConnection.CloseClientAndDisconnect(new TimeSpan(0, 0, 30));
                    ((IConnection)connectionObject.AddinToApplicationConnection).Close();
                }
                else
                {
                    connectionObject.AddinToApplicationConnection.CloseClientAndDisconnect();
                    ((IConnection)connectionObject.AddinToApplicationConnection).Close();
                }
            }
        }

        internal static void DoCleanupForMechanicalClose(IProtectedContext context, DataContainerReference Container)
        {
            // Any exception during cleanup is swallowed, so closing the connection continues
            // regardless.
            try
            {
                // Without a context the project cannot be queried, so only the given container's
                // caption and cell ID are removed.
                if (context != null)
                {
                    DataContainerReference modelContainer = null;

                    // A non-model container is resolved to its model container through the system
                    // it belongs to.
                    if (context.Project.GetContainerType(Container).Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
                    {
                        modelContainer = Container;
                    }
                    else
                    {
                        DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);

                        modelContainer = ProjectHierarchyHelpers.GetSimulationDataContainerReferenceByDataObjectType("MechanicalModel", context, systemRef);
                    }

                    ReadOnlyCollection<DataReference> cells = GetComponentsForContainerQuery.InvokeAndWait(context, modelContainer, true);
                    foreach (DataReference cell in cells)
                    {
                        DataReference systemReference = Addin.GetSystemFromCell(context, cell);
                        IEnumerable<DataReference> systemComponents = DataModelHelper.GetProperty<IEnumerable<DataReference>>(context, systemReference, StringLiterals.Components);

                        foreach (DataReference component in systemComponents)
                        {
                            DataContainerReference dataContainerReference = DataModelHelper.GetProperty<DataContainerReference>(context, component, StringLiterals.DataContainer);
                            string type = context.Project.GetContainerType(dataContainerReference);
                            // Only components backed by a simulation model container lose their
                            // caption and cell ID. Other components of the same system keep
                            // theirs.
                            if (type == "Melmedex.Meshing.Core.Addin:SimulationModel")
                            {
                                // remove caption
                                Melmedex.Meshing.Core.CellUIDisplayHelper.RemoveCaption(dataContainerReference);
                                Melmedex.Meshing.Core.CellUIDisplayHelper.RemoveCellID(dataContainerReference);
                            }
                        }
                    }
                }
                else
                {
                    Melmedex.Meshing.Core.CellUIDisplayHelper.RemoveCaption(Container);
                    Melmedex.Meshing.Core.CellUIDisplayHelper.RemoveCellID(Container);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Method to journal exit when the mechanical is closed
        /// </summary>
        /// <param name="modelContainer">Reference to the model container</param>
        internal static void JournalExit(DataContainerReference modelContainer)
        {
            // Journal out of the set context. This "closes" the record
            if (Addin.StaticHelper._modelToParentContext.ContainsKey(modelContainer))
            {
                IProtectedContext context = Addin.StaticHelper._modelToParentContext[modelContainer];
                if (context != null)
                {
                    ExitMeshingEditor exitEditor = new ExitMeshingEditor();
                    exitEditor.Container = modelContainer;
                    exitEditor.SaveDatabase = true;
                    context.PretendToInvoke(exitEditor);

                    Addin.StaticHelper._modelToParentContext.Remove(modelContainer);
                }
            }
        }

        internal static void SetBrowseModeInOtherMechanicalEditorsIfNecessary(IFullContext context, DataContainerReference modelContainer)
        {
            IEnumerable<DataContainerReference> containers = context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel");
            if (containers != null)
            {
                foreach (DataContainerReference container in containers)
                {
                    // The container passed in is skipped. Only the other model editors are
                    // updated.
                    if (container != modelContainer)
                    {
                        SetBrowseModeInMechanicalEditorIfNecessary(context, container);
                    }
                }
            }
        }

        internal static void EnforceMeshingLicensing(IFullContext context, DataContainerReference modelContainer, SimulationConnection connectionObject, bool requireLicense, bool wasMechanicalRunningPreviously)
        {
            // Rules: with no license and a license required, an editor started by this call is
            // closed and the call always throws. With no license and no license required, a
            // warning is published only if the editor was just started.
            if (!connectionObject.MeshingApplicationApi.MechanicalHasLicense) // if does not have a license, need to close
            {
                if (requireLicense)
                {
                    if (!wasMechanicalRunningPreviously) // Close mechanical if we had started it
                    {
                        CloseSimulationEditor(context, modelContainer);
                    }

                    throw new AddinUserException(Addin.GetDoesntHaveValidLicenseErrorMessage());
                }
                else
                {
                    if (!wasMechanicalRunningPreviously) // Warn that this version of Mechanical was not running
                    {
                        ErrorHelper.PublishWarningMessage(Addin.GetDoesntHaveValidLicenseErrorMessage());
                    }
                }
            }
        }

        private static void SetBrowseModeInMechanicalEditorIfNecessary(IFullContext context, DataContainerReference modelContainer)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference connectionRef = dataSourceHelper.GetEntity(modelContainer, StringLiterals.SimulationConnection, null);
            if (connectionRef != null)
            {
                SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
                // Only editors running with UI are asked to check. Hidden editors are left as they
                // are.
                if (connectionObject != null && connectionObject.IsRunningUI())
                {
                    connectionObject.MeshingApplicationApi.CheckIfAcleIsAvailable();
                }
            }
        }

        /// <summary>
        /// Helper class used when simulation should only be in batch mode
        /// </summary>
        internal class StartAndInitializeSimulationBatchModeHelper : IDisposable
        {
            private IFullContext _context;
            private DataContainerReference _modelContainer;
            private DataReference _connectionRef;
            private bool _startedMechanical;
            private bool _disposed;
            private bool _bSaveWhileExit;

            /// <summary>
            /// Defaults to saving the database when the helper closes the editor.
            /// </summary>
            public StartAndInitializeSimulationBatchModeHelper(IFullContext context, DataContainerReference container, bool bRequireLicense)
                : this(context, container, bRequireLicense, true)
            {
            }

            public StartAndInitializeSimulationBatchModeHelper(IFullContext context, DataContainerReference container, bool bRequireLicense, bool bSaveWhileExit)
            {
                _disposed = false;
                _context = context;
                _startedMechanical = false;
                _bSaveWhileExit = bSaveWhileExit;
                DataSourceHelper dataSourceHelper = new DataSourceHelper(_context);
                // Accepts either a simulation model container or a container whose source is one.
                if (_context.Project.GetContainerType(container) == "Melmedex.Meshing.Core.Addin:SimulationModel")
                {
                    _modelContainer = container;
                }
                else
                {
                    _modelContainer = dataSourceHelper.GetSourceContainer(container, "Melmedex.Meshing.Core.Addin:SimulationModel");
                }

                if (_modelContainer != null)
                {
                    _connectionRef = dataSourceHelper.GetEntity(_modelContainer, StringLiterals.SimulationConnection, null);
                }

                if (_connectionRef != null)
                {
                    SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(_context, _connectionRef);
                    // Remembers whether this helper launched the editor, so Dispose closes only an
                    // instance it started. An editor that was already running is left open.
                    _startedMechanical = !connectionObject.IsRunning();

                    ExternalProcessHandlers.StartAndInitializeSimulation(_context, _modelContainer, true, bRequireLicense);
                }
                else
                {
                    // Without a connection entity nothing is started, and Dispose later has
                    // nothing to close.
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to start Meshing editor in batch mode."));
                }
            }

            ~StartAndInitializeSimulationBatchModeHelper()
            {
                // The finalizer passes false, so it never talks to the editor.
                Dispose(false);
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (!_disposed)
                {
                    // Closing runs only on an explicit Dispose, where the context and container
                    // are still usable.
                    if (disposing)
                    {
                        if (_startedMechanical)
                        {
                            if (_bSaveWhileExit)
                            {
                                ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(_context, _modelContainer);
                            }
                            else
                            {
                                ExternalProcessHandlers.CloseSimulationEditor(_context, _modelContainer);
                            }
                            _disposed = true;
                        }
                    }
                }
            }
        }
    }
}
