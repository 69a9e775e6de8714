using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.ApplicationManager;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ParameterManager;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melviren.Simulation.RemoteItf;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// External process handlers
    /// </summary>
    internal static partial class ExternalProcessHandlers
    {
        internal static void CloseSimulationEditor(IProtectedContext context, DataContainerReference modelContainer)
        {
            CloseSimulationEditor(context, modelContainer, false);
        }

        /// <summary>
        /// Close the simulation editor.
        /// </summary>
        /// <param name="context">Context invoking the command.</param>
        /// <param name="modelContainer">Model container virtually representing Mechanical.</param>
        /// <param name="shouldKillProcess">Indicates whether client shutdown failed and we should kill the process.</param>
        internal static void CloseSimulationEditor(IProtectedContext context, DataContainerReference modelContainer, bool shouldKillProcess)
        {
            // When either the connection or the model data object is missing, nothing is closed
            // and no error is raised.
            DataReference simulationConnectionReference =
                ListOperations.TryFirst(context.GetDataReferencesByType(modelContainer, StandardDataObjectNames.SimulationConnection));
            if (simulationConnectionReference != null)
            {
                var connectionObject = Addin.GetSimulationConnectionObject(context, simulationConnectionReference);
                DataReference simulationModelReference =
                    ListOperations.TryFirst(context.GetDataReferencesByType(modelContainer, StandardDataObjectNames.MechanicalModel));
                if (simulationModelReference != null)
                {
                    CloseSimulationEditor(context, modelContainer, connectionObject, shouldKillProcess);
                }
            }
        }


        /// <summary>
        /// Close the simulation editor.
        /// </summary>
        /// <param name="connectionObject">Connection project object.</param>
        /// <param name="context">Context invoking the command.</param>
        /// <param name="modelContainer">Model container virtually representing Mechanical.</param>
        internal static void CloseSimulationEditor(IProtectedContext context, DataContainerReference modelContainer, SimulationConnection connectionObject)
        {
            CloseSimulationEditor(context, modelContainer, connectionObject, false);
        }

        /// <summary>
        /// Close the simulation editor.
        /// </summary>
        /// <param name="connectionObject">Connection project object.</param>
        /// <param name="context">Context invoking the command.</param>
        /// <param name="modelContainer">Model container virtually representing Mechanical.</param>
        /// <param name="shouldKillProcess">Indicates whether client shutdown failed and we should kill the process.</param>
        internal static void CloseSimulationEditor(IProtectedContext context, DataContainerReference modelContainer, SimulationConnection connectionObject, bool shouldKillProcess)
        {
            //Cleanup started DSApplications
            if (connectionObject.IsConnectionHandledByApplicationManager)
            {
                Addin.StaticHelper.ApplicationManager.StopApplication(modelContainer, shouldKillProcess);
            }
            else
            {
                // True selects the bounded 30-second client shutdown in CloseConnection.
                CloseConnection(context, connectionObject, true /* use timespan */, modelContainer);
                // The process connection is disposed after the client was asked to close, so the
                // kill flag only forces what did not end on its own.
                connectionObject.DisposeProcessConnection(shouldKillProcess);
                JournalExit(modelContainer);

                if (Addin.StaticHelper._modelToParentContext.ContainsKey(modelContainer))
                {
                    Addin.StaticHelper._modelToParentContext.Remove(modelContainer);
                }
            }
        }

        /// <summary>
        /// Close the process if it isn't attached on system delete.
        /// Is trying to keep process only for existing Mechanical system,
        /// all "orphan" ones should be killed on delete
        /// context - Context invoking the command.
        /// Container - Container
        /// bForReset - for Project resest
        /// </summary>
        internal static void CloseOpenInstancesOfSimulationOnDelete(IFullContext context, DataContainerReference Container, bool bForReset)
        {
            if (Addin.IsMechanicalModel(context, Container))
            {
                if (context.Project.GetContainerType(Container).Equals(StandardDataModelObjectNames.SimulationModelContainerType))
                {
                    CloseMechanicalOnSystemDeleteIfNecessary(context, Container, bForReset);
                }
            }
            else
            {   //has context menu delete Environment
                if (context.Project.GetContainerType(Container).Equals(StandardDataModelObjectNames.SimulationModelContainerType))
                {
                    CloseMechanicalOnSystemDeleteIfNecessary(context, Container, bForReset);
                }
                else if (context.Project.GetContainerType(Container).Equals(StandardDataModelObjectNames.SimulationSetupContainerType))
                {//for the setup deleting, while there is more cells pointing at same model, need to delete environments here
                    int envid;
                    IEnumerable<DataReference> DataRef;
                    using (context.ContainerReadLock(Container))
                    {
                        DataRef = context.Project.GetAllDataReferences(Container);
                    }
                    foreach (DataReference DRef in DataRef)
                    {
                        // Only the first setup object that belongs to this container is handled.
                        // Both branches below break, so at most one environment is closed or
                        // deleted per call.
                        if (DRef.Name.Contains("SetupObject") && DRef.Container.Equals(Container))
                        {
                            envid = DataModelHelper.GetProperty<int>(context, DRef, "EnvironmentId");
                            var myDataSourceHelper = new DataSourceHelper(context);
                            var systemDataRefer = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
                            var modelContainerReference = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType(StandardDataModelObjectNames.SimulationModelContainerType, context, systemDataRefer);
                            // Reset is passed as false here regardless of the caller's flag. True
                            // means the whole process was closed, so there is no environment left
                            // to delete.
                            if (CloseMechanicalOnSystemDeleteIfNecessary(context, Container, false))
                            {//The only cell for current MechanicalModel, CloseMechanical
                                break;
                            }
                            else
                            {//there are more than yet one cell
                                // Other cells still share the model, so only this setup's
                                // environment is removed from the running editor.
                                DeleteEnvironmentInMechanical(envid, context, modelContainerReference);
                                break;
                            }
                        }
                    }
                }            
            }
        }

        /// <summary>
        /// This method will save data model before close DS Mechanical database without dialog window to the user.
        /// </summary>
        /// <param name="context">Context invoking the command.</param>
        /// <param name="modelContainer">Model container virtually representing Mechanical.</param>
        public static void SaveDSDBAndCloseSimulationEditor(IFullContext context, DataContainerReference modelContainer)
        {
            var locator = new Output<DataReference>();
            // The model is saved before closing so that closing the editor loses no changes.
            SaveInvoker.InvokeAndWait(context, modelContainer, string.Empty /* directory-path*/, false /* relative path*/, locator);
            CloseSimulationEditor(context, modelContainer);
            
        }

        /// <summary>
        /// This method will save data model before close DS Mechanical database without dialog window to the user.
        /// Set shouldKillProcess to true.This mechanism will be adopted when this mechanical editor will be removed for new parameters update
        /// </summary>
        /// <param name="context">Context invoking the command.</param>
        /// <param name="modelContainer">Model container virtually representing Mechanical.</param>
        public static void SaveDSDBAndCloseSimulationEditorForDPChanged(IFullContext context, DataContainerReference modelContainer)
        {
            var locator = new Output<DataReference>();
            SaveInvoker.InvokeAndWait(context, modelContainer, string.Empty /* directory-path*/, false /* relative path*/, locator);
            // True forces the process to be killed if client shutdown does not end it.
            CloseSimulationEditor(context, modelContainer, true);
        }

        /// <summary>
        /// This method invokes Mechanical as DS Application via ApplicationManager
        /// </summary>
        /// <param name="context">Execution context for the command.</param>
        /// <param name="container">Container where the command is invoked.</param>
        internal static void StartSimulationViaApplicationManager(IFullContext context, DataContainerReference container, MechanicalApplicationSettings mechanicalApplicationSettings)
        {
            DataContainerReference modelContainer = GetModelContainer(context, container);
            var mechanicalConnection = Addin.GetSimulationConnectionObject(context, modelContainer);
            // A new process is requested only when no UI client is up or a hide is in progress. A
            // plain running batch process is saved and closed first, so only one process serves
            // the model.
            if (!mechanicalConnection.IsRunningUI() || mechanicalConnection.HideInProgress)
            {
                if (mechanicalConnection.IsRunning() && !mechanicalConnection.HideInProgress)
                {
                    SaveDSDBAndCloseSimulationEditor(context, modelContainer);
                }
                Addin.StaticHelper.ApplicationManager.StartApplication(modelContainer, mechanicalApplicationSettings);
            }
            // The client mode is applied even when no new process was started, so an existing
            // process is switched to the requested mode.
            if (mechanicalApplicationSettings.IsBatchMode)
            {
                mechanicalConnection.AddinToApplicationConnection.SetClientBatch();
            }
            else
            {
                mechanicalConnection.AddinToApplicationConnection.SetClientUI();
            }
        }

        /// <summary>
        /// This method invokes Mechanical as DS Application via ApplicationManager
        /// </summary>
        /// <param name="context">Execution context for the command.</param>
        /// <param name="container">Container where the command is invoked.</param>
        internal static void StartAndInitializeSimulationViaApplicationManager(IFullContext context, DataContainerReference container, MechanicalApplicationSettings mechanicalApplicationSettings)
        {
            StartSimulationViaApplicationManager(context, container, mechanicalApplicationSettings);
            DataContainerReference modelContainer = GetModelContainer(context, container);
            // If in batch mode, we don't need to init branches
            if ((!mechanicalApplicationSettings.IsBatchMode) && (System.Environment.GetEnvironmentVariable("MELVIREN_2STAGE_ATTACH") != "1"))
            {
                AddSimulationBranches.Call(context, modelContainer);
            }
        }

        /// <summary>
        /// This method invokes Mechanical as DS application and takes care of connection all the way upto solver and then opens
        /// a database. Basically all it needs to do in once a mechanical model is associated with a connection is to invoke connection.
        /// </summary>
        public static void StartAndInitializeSimulationWithSettings(IFullContext context, DataContainerReference modelContainer, bool bIsBatchMode, bool bRequireLicense, UpdateOptions updateOptions)
        {
             StartSimulationAndOpenDatabaseWithSettings(context, modelContainer, bIsBatchMode, bRequireLicense, updateOptions);

             // Only the exact value "1" suppresses branch creation.
             if (System.Environment.GetEnvironmentVariable("MELVIREN_2STAGE_ATTACH") != "1")
            {
                AddSimulationBranches.Call(context, modelContainer);
            }
        }

        /// <summary>
        /// This method invokes Mechanical as DS application and takes care of connection all the way upto solver and then opens
        /// a database. Basically all it needs to do in once a mechanical model is associated with a connection is to invoke connection.
        /// </summary>
        public static void StartAndInitializeSimulation(IFullContext context, DataContainerReference modelContainer, bool bIsBatchMode, bool bRequireLicense, bool isHiddenMode, bool startReadOnly, bool forceGui = false)
        {
            StartSimulationAndOpenDatabase(context, modelContainer, bIsBatchMode, bRequireLicense, isHiddenMode, null, startReadOnly, forceGui);

            if (System.Environment.GetEnvironmentVariable("MELVIREN_2STAGE_ATTACH") != "1")
            {
                AddSimulationBranches.Call(context, modelContainer);
            }
        }

        /// <summary>
        /// This method invokes Mechanical as DS application and takes care of connection all the way upto solver and then opens
        /// a database.
        /// </summary>
        public static void StartSimulationAndOpenDatabaseWithSettings(IFullContext context, DataContainerReference modelContainer, bool bIsBatchMode, bool bRequireLicense, UpdateOptions updateOptions)
        {
            MechanicalApplicationSettings mechanicalApplicationSettings = null;
            if (updateOptions != null)
            {
                // Without update options the settings stay null, and the callee decides how to
                // start.
                mechanicalApplicationSettings = new MechanicalApplicationSettings(bIsBatchMode, false, true, updateOptions.HeldLicenseId, updateOptions.LicenseStatsId, null);
            }
            StartSimulationAndOpenDatabase(context, modelContainer, bIsBatchMode, bRequireLicense, false, mechanicalApplicationSettings, false);
        }

        /// <summary>
        /// This method invokes Mechanical as DS application and takes care of connection all the way upto solver and then opens
        /// a database.
        /// </summary>
        internal static void StartSimulationAndOpenDatabase(IFullContext context, DataContainerReference container, bool bIsBatchMode, bool bRequireLicense, bool isHiddenMode, MechanicalApplicationSettings mechanicalApplicationSettings, bool startReadOnly, bool forceGui = false)
        {
            // Ensure that data objects exist.
            CreateModelContainer.CreateDataObjects(context, container);

            // Because Mechanical runs with no schematic, no updates are ever started there, so no DS connection is established between containers.
            // We must establish one manually here before invoking the Mechanical process.
            var myDataSourceHelper = new DataSourceHelper(context);
            DataReference modelReference = myDataSourceHelper.GetEntity(container, StandardDataObjectNames.MechanicalModel);
            if (modelReference == null)
            {
                // The data objects were just created, so a missing model or connection here means
                // creation did not yield them.
                throw new InvalidOperationException(Message.Format("Unable to obtainer model reference."));
            }

            DataReference simulationConnectionReference = myDataSourceHelper.GetEntity(container, StandardDataObjectNames.SimulationConnection);
            if (simulationConnectionReference == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to obtain addin collections manager reference."));
            }

            var connectionObject = Addin.GetSimulationConnectionObject(context, simulationConnectionReference);
            if (connectionObject == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to obtain addin collections manager object."));
            }

            StartSimulation(context, bIsBatchMode, modelReference, simulationConnectionReference, bRequireLicense, isHiddenMode, mechanicalApplicationSettings, startReadOnly, forceGui);
        }


        /// <summary>
        /// This method invokes Mechanical as DS application and takes care of connection all the way upto solver and then opens
        /// a database.
        /// </summary>
        internal static void StartSimulationAndOpenDatabase(IFullContext context, DataReference modelReference, SimulationConnection simulationConnectionObject, bool bIsBatchMode, bool bRequireLicense, DataContainerReference setupContainer, bool startReadOnly)
        {
            // Passing the setup container lets license capabilities be computed for that setup
            // only.
            MechanicalApplicationSettings mechanicalApplicationSettings = new MechanicalApplicationSettings(bIsBatchMode, false, bRequireLicense, null, null, setupContainer);
            StartSimulation(context, bIsBatchMode, modelReference, simulationConnectionObject.GetDataReference(), bRequireLicense, false, mechanicalApplicationSettings, startReadOnly);
        }

        /// <summary>
        /// This method invokes Mechanical as DS application and takes care of connection all the way upto solver and then opens
        /// a database.
        /// </summary>
        internal static void StartSimulationAndOpenDatabase(IFullContext context, DataReference modelReference, SimulationConnection simulationConnectionObject, bool bIsBatchMode, bool bRequireLicense = true, bool startReadOnly = false)
        {
            StartSimulation(context, bIsBatchMode, modelReference, simulationConnectionObject.GetDataReference(), bRequireLicense, false, null, startReadOnly);
        }

        /// <summary>
        /// This method invokes Mechanical as DS application and takes care of connection all the way upto solver and then opens
        /// a database.
        /// </summary>
        private static void StartSimulation(IFullContext context, bool bInBatch, DataReference modelReference, DataReference connectionRef, bool checkRequiredLicenseCapabilities, bool isHiddenMode, MechanicalApplicationSettings mechanicalApplicationSettings, bool startReadOnly, bool forceGui = false)
        {
            var connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);

            // Check to see if the Mechanical process is already running. If it is, we do not need to start a new one.
            if (bInBatch)
            {
                if (connectionObject.IsRunning())
                {
                    return;
                }
                else if (Addin.StaticHelper.ApplicationManager != null)
                {
                    if (mechanicalApplicationSettings == null)
                    {
                        mechanicalApplicationSettings = new MechanicalApplicationSettings(bInBatch, checkRequiredLicenseCapabilities, true, null, null, null);
                    }

                    StartAndInitializeSimulationViaApplicationManager(context, modelReference.Container, mechanicalApplicationSettings);
                    return;
                }
            }
            else
            {
                // In UI mode only a running UI client is reused. A batch-only process is saved and
                // closed so a UI one can replace it, unless a design point update holds it and no
                // GUI is forced.
                if (connectionObject.IsRunningUI())
                {
                    return;
                }
                else if (connectionObject.IsRunning())
                {
                    // if forceGui is true, it means that Mechanical should start in UI mode even in the presence of DPU
                    // if false (as in case of read only parameter case), Mechanical should not start in UI mode.
                    if (connectionObject.IsInDesignPointUpdate && !forceGui)
                    {
                        return;
                    }
                    SaveDSDBAndCloseSimulationEditor(context, modelReference.Container);
                }
            }

            // A setup container in the settings narrows the license capabilities to that setup,
            // and the same list is passed to the starter and to the remoting setup.
            List<string> requiredLicenseCapabilities = (mechanicalApplicationSettings != null && mechanicalApplicationSettings.SetupContainer != null)
                ? LicenseHelper.GetRequiredLicenseCapabilites(context, modelReference.Container, mechanicalApplicationSettings.SetupContainer)
                : LicenseHelper.GetRequiredLicenseCapabilites(context, modelReference.Container);

            // Start solver process and get connection to it
            var simulationProcessStarter = new SimulationProcessStarter(bInBatch ? SimulationStartMode.Batch : SimulationStartMode.UI,
                requiredLicenseCapabilities, isHiddenMode, startReadOnly, modelReference.Container);
            // The process runs from here on, so any failure below has to close it again.
            var simulationProcessConnection = simulationProcessStarter.Start();

            // Any failure after the process is launched tears it down before rethrowing. The
            // caller receives a user-readable exception carrying only the original message, not
            // the original exception type.
            try
            {
                simulationProcessConnection.SetupRemotingConnection(context, connectionObject, requiredLicenseCapabilities, null, checkRequiredLicenseCapabilities);

                // Start client and open database. We wait with the client start until here to avoid having to send it all parameter values.
                OpenSimulationDatabase(context, modelReference, connectionRef, checkRequiredLicenseCapabilities);
            }
            catch (Exception e)
            {
                // Close down as much as we can on exception
                CloseSimulationEditor(context, modelReference.Container, connectionObject);
                // This wraps the original failure text so the user sees why the database did not
                // open.
                throw new UserReadableFailureException(Message.Format("Mechanical failed to open the database: {0}", e.Message));
            }

        }
        /// <summary>
        /// Open the local database
        /// </summary>
        /// <param name="context">Context for command.</param>
        /// <param name="modelRef">Reference to the model.</param>
        /// <param name="connectionRef">Connection object for database to be opened.</param>
        /// <param name="bRequireLicense">true if license into Mechanical is not needed.</param>
        public static void OpenSimulationDatabase(IFullContext context, DataReference modelRef, DataReference connectionRef, bool bRequireLicense)
        {
            // Retrieve filename
            var dsDatabaseFileReference = DataModelHelper.GetProperty<DataReference>(context, modelRef, "File");
            string fileName = "";
            if (dsDatabaseFileReference != null)
            {
                fileName = DataModelHelper.GetProperty<string>(context, dsDatabaseFileReference, "Location");
            }

            // Add-ins are initialized before the file-name check, so they are set up even when
            // there is no database to open.
            var connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            if (connectionObject != null)
            {
                connectionObject.MechanicalApplicationApi.InitializeAddins();
            }

            // Nothing to open without a file name.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // A file name that points to nothing on disk is a user error, not a silent skip.
            if (File.Exists(fileName))
            {
                // If database is already open, we don't need to trigger opening it
                if (connectionObject != null && !connectionObject.MechanicalApplicationApi.IsDSDBOpen(fileName))
                {
                    // Cell state events are suppressed for the whole synchronization, and they
                    // resume when the helper is disposed, even if a step throws.
                    using (SimulationEventHandlers.BlockCellStateEventsHelper eventHelper = new SimulationEventHandlers.BlockCellStateEventsHelper(context, Addin.GetSimulationEventHandlers(modelRef.Container)))
                    {
                        AddinTracing.WriteIf(AddinTracing.MessageTracing.Info,
                            $"Opening Mechanical database {fileName} in design point {Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context)}.");
                        // Preferences are pushed before the database opens, so they are in effect
                        // when it loads.
                        Dictionary<string, object> wb1addinPreferences = Addin.PreferenceHandler.GetWB1Preferences(context);
                        PreferenceHelper.UpdatePreferences(context, connectionRef, wb1addinPreferences);
                        PreferenceHelper.UpdateGeometryImportPreferences(context, connectionRef);
                        connectionObject.MechanicalApplicationApi.OpenDSDB(fileName, FormatUtilities.FormatProjectAndDesignPointNameForRsm());
                        ParameterHelper.SetParameterVisibilityInMechanical(CurrentContext.AsQueryContext, connectionObject, modelRef);
                        // After a new database is set, the unit system in the database is overridden, so all values passed
                        // to the database must be set according to that unit system.
                        // Following the below procedures, the unit system remains stored on the model, but we also make sure it is retrieved from the database when
                        // saving to allow preview users to modify the unit system in the database.

                        // Update the file path after project is opened. This is required when running mechanical update during project open.
                        if (DataModelHelper.GetProperty<bool>(context, modelRef, "UpdateCADFilePathForProjectOpen"))
                        {
                            Addin.UpdateCADFilePath(context, connectionRef.Container);
                            DataModelHelper.SetProperty<bool>(context, modelRef, "UpdateCADFilePathForProjectOpen", false);
                        }

                        //Set all DP directories to Mechanical DB - especially used for reload file
                        DirectoryHelper.SetAllProjectDirectories(context, modelRef, connectionObject);


                        // If this is the first time we open the database, the unit system on the model will be empty. It means the database already has the value set
                        // from the CAD file or default. Reading the unit system from the database will work for this scenario too. This is done so that the value in
                        // database, also software default which could change over different version of Mechanical is now synchronized to Workbench. We use this value later when setting value in DB.
                        if (string.IsNullOrEmpty(DataModelHelper.GetProperty<string>(context, modelRef, "PrototypeUnitSystem")))
                        {
                            DataReference systemReference = ProjectHierarchyHelpers.GetSystemForContainer(context, modelRef.Container);
                            // Only update unit system if geometry is available
                            if (Addin.IsGeometryAttached(context, systemReference))
                            {
                                int modelId = DataModelHelper.GetProperty<int>(context, modelRef, "ModelId");
                                string unitSystem = connectionObject.MechanicalApplicationApi.GetCADUnitSystem(modelId);

                                // Update only model level which stores the unitsystem of the cad in db, not the project level unit system because of edge case with mapped residual parameters not being unit converted correctly otherwise
                                using (context.ContainerWriteLock(modelRef.Container))
                                {
                                    context.Project.Bind<ModelLevelDataObject>(modelRef).PrototypeUnitSystem = unitSystem;
                                }
                            }
                        }

                        // reset all physics created by MKS
                        MultiphysicsHelper.UpdateAllMechanicalPhysicsForModel(context, modelRef.Container);

                        // Update id sets based on current mapping.
                        // Sets the AssemblyDataSourcesIds on the Mechanical Model.
                        ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(context, modelRef.Container, null);

                        // Sets the DataSourcesIdSet on branches using Measurements.
                        ModelSourceHelper.UpdateDataSourcesIdSet(context, modelRef.Container, -1);
                    }
                }
            }
            else
            {
                throw new AddinUserException(Message.Format("The Mechanical database file does not exist: {0}", fileName));
            }

            // Verify all edit objects are licensed, throw if unlicensed object are found
            if (bRequireLicense)
            {
                if (!connectionObject.MechanicalApplicationApi.AllMechanicalEditorObjectsLicensed())
                {
                    throw new AddinUserException(Message.Format("The Mechanical database contains unlicensed objects."));
                }
            }

            // Analysis filtering runs after every successful path that had a file to open.
            var mySystemDataRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, modelRef.Container);
            var filterAnalysisEvent = new FilterAnalysisEvent(context, mySystemDataRef);
            filterAnalysisEvent.FilterAnalysis();
        }

        /// <summary>
        /// Save .cmdb file
        /// </summary>
        /// <param name="context">Context for command.</param>
        /// <param name="connectionRef">Connection object for database.</param>
        internal static string SaveCMDBFile(IFullContext context,DataReference connectionRef)            
        {
            string cmdbExtension = ".cmdb";

            //Created named according to the SystemID in the DPs directories
            String SystemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, connectionRef.Container);
            string directory = context.Project.FileManager.GetActiveAddinDirectoryPath(SystemID, "MECH");
            string filename = Path.Combine(directory, SystemID);
            int i = 1;
            string FileToSave = null;

            //Check if file already exists, make a new nonexisting name for it
            if (File.Exists(filename + cmdbExtension))
            {
                while (File.Exists(filename + i + cmdbExtension)) i++;

                FileToSave = filename + i + cmdbExtension;
            }
            else
            {
                FileToSave = filename + cmdbExtension;
            }

            var connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            connectionObject.MechanicalApplicationApi.SaveDSDBAs(FileToSave);

            // The caller gets an empty string, not an exception, when the editor did not produce
            // the file.
            return (File.Exists(FileToSave) ? FileToSave : String.Empty);
        }

        /// <summary>
        /// Call method in Mechanical to Delete the environment of given envId
        /// </summary>
        /// <param name="envId">The environment id to be deleted</param>
        /// <param name="context">Context for command</param>
        /// <param name="modelContainer">Container for the Mechanical Model</param>
        private static void DeleteEnvironmentInMechanical(int envId, IFullContext context, DataContainerReference modelContainer)
        {
            var myDataSourceHelper = new DataSourceHelper(context);
            DataReference SimulationConnectionReference1 = myDataSourceHelper.GetEntity(modelContainer, StandardDataObjectNames.SimulationConnection);
            var connectionObject = Addin.GetSimulationConnectionObject(context, SimulationConnectionReference1);

            // An environment id of -1 means there is nothing to delete.
            if (connectionObject != null && envId != -1)
            {
                // Mechanical is started in batch mode if needed and closed again on exit only if
                // it was started here. False means no save is made on that close.
                using (var batchMode = new StartAndInitializeSimulationBatchModeHelper(context, modelContainer, false))
                {
                    // The editor is locked only around the delete call itself.
                    using (new EditorLocker(context, modelContainer))
                    {
                        connectionObject.MechanicalApplicationApi.DeleteEnvironment(envId);
                    }
                    // For a shared model every cell is removed anyway, so unregistering is needed
                    // only for an unshared one.
                    if (!Addin.IsSharedModelContainer(context,modelContainer))
                    { // No need to unregister the DS Id if the data model is shared because all it's cells will be removed.
                        DataReference modelReference = myDataSourceHelper.GetEntity(modelContainer, StandardDataObjectNames.MechanicalModel);
                        connectionObject.CellUnRegisterDSId(modelReference);
                    }
                }
            }
        }

        /// <summary>
        /// Get the model container for a given Analysis Setup.
        /// We cannot use GetModelDataReferenceFromSimulationSetup for that because systems without an attached model
        /// will result in a null model reference here.
        /// We can however be certain that the Mechanical Model is connected to the Simulation setup, so use that.
        /// Since this handler is only used for Simulation schematic commands, we know that the setup is connected
        /// either through another Mechanical Model, or through a Mechanical cell.
        /// </summary>
        /// <param name="context">Context for command</param>
        /// <param name="container">Container</param>
        private static DataContainerReference GetModelContainer(IFullContext context, DataContainerReference container)
        {
            var myDataSourceHelper = new DataSourceHelper(context);
            // False is passed as the last lookup argument.
            return myDataSourceHelper.GetSourceContainer(container, StandardDataModelObjectNames.SimulationModelContainerType, false);
        }

        /// <summary>
        /// Close the process if it isn't attached on system delete.
        /// Context - context invoking the command
        /// Container - Container
        /// bForReset - for Project resest
        /// </summary>
        private static bool CloseMechanicalOnSystemDeleteIfNecessary(IFullContext context, DataContainerReference Container, bool bForReset)
        {
            var systemDataRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
            DataContainerReference modelContainerReference;

            Boolean isSharedModel = false;
            // A model container passed directly is treated as shared, which changes the cell-count
            // limits below.
            if (context.Project.GetContainerType(Container).Equals(StandardDataModelObjectNames.SimulationModelContainerType))
            {
                modelContainerReference = Container;
                isSharedModel = true;
            }
            else
            {
                modelContainerReference = ProjectHierarchyHelpers.GetSimulationDataContainerReferenceByDataObjectType(StandardDataObjectNames.MechanicalModel, context, systemDataRef);
            }
            var cells = ProjectHierarchyHelpers.GetCellsForContainer(context, modelContainerReference, false);
            // Since && binds tighter than ||, a container of setup type closes the process when
            // its model has at most one cell left. A model container passed directly closes it
            // only when no cells remain, or on reset with at most one. True means the process was
            // treated as the last user.
            if (!isSharedModel && (cells.Count <= 1) || (isSharedModel && cells.Count<=0) || (isSharedModel && bForReset==true && cells.Count<=1))
            {
                // This is the last Mechanical System in the project, so close the Mechanical process
                var connectionObject = Addin.GetSimulationConnectionObject(context, systemDataRef, Container);
                // The connection is closed only if its process is still running, but true is
                // returned either way, so the caller treats the system as the last user.
                if ((connectionObject != null) && connectionObject.IsRunning())
                {
                    CloseSimulationEditor(context, modelContainerReference);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Set the cache mode to browse mode for all live mechanical editors.
        /// Context - context invoking the command
        /// modelContainer - Container for the Mechanical Model
        /// This method sets the editors to browse mode if the analysis for which anything changes is currently being viewed in another editor.
        /// A message box will be shown to the user to guide him toward using the PUR5 completely new method of updating designpoints.
        /// </summary>
        internal static void SetBrowseModeInOtherMechanicalEditorsIfNecessary(IFullContext context, DataContainerReference modelContainer)
        {
            // Every other model is checked, and the model being changed is excluded.
            var allMechanicalModels = context.Project.GetContainersByType(StandardDataModelObjectNames.SimulationModelContainerType);
            if (allMechanicalModels != null)
            {
                foreach (var modelRef in allMechanicalModels)
                {
                    //Flip to browse mode all analyses connected to current system
                    if (modelRef != modelContainer)
                    {
                        SetBrowseModeInMechanicalEditorIfNecessary(context, modelRef);
                    }
                }
            }
        }

        /// <summary>
        /// Set the cache mode to browse mode for live mechanical editor.
        /// Context - context invoking the command
        /// modelContainer - Container for the Mechanical Model
        /// This method sets the editor to browse mode if the analysis for which anything changes is currently being viewed in another editor.
        /// A message box will be shown to the user to guide him toward using the PUR5 completely new method of updating designpoints.
        /// </summary>
        private static void SetBrowseModeInMechanicalEditorIfNecessary(IFullContext context, DataContainerReference modelContainer)
        {
            var myDataSourceHelper = new DataSourceHelper(context);
            DataReference SimulationConnectionReference = myDataSourceHelper.GetEntity(modelContainer, StandardDataObjectNames.SimulationConnection);
            if (SimulationConnectionReference != null)
            {
                SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, SimulationConnectionReference);

                // Check to see if the process is already running. 
                if ((connectionObject != null) && connectionObject.IsRunningUI())
                {
                    connectionObject.MechanicalApplicationApi.CheckIfAcleIsAvailable();
                }
            }
        }

        /// <summary>
        /// Close a connection by shutting Mechanical down
        /// </summary>
        /// <param name="context">Context for command.</param>
        /// <param name="connectionObject">Connection object for database being closed.</param>
        private static void CloseConnection(IProtectedContext context, SimulationConnection connectionObject, bool bUseTimeSpan, DataContainerReference Container)
        {
            // Add-ins are cleaned while the remote API is still reachable, which is before the
            // client is closed.
            if (connectionObject != null && connectionObject.MechanicalApplicationApi != null)
            {
                connectionObject.MechanicalApplicationApi.CleanAddins();
            }

            // Cell UI entries are removed even when no process is running.
            DoCleanupForMechanicalClose(context, Container);

            if ((connectionObject != null) && connectionObject.IsRunning())
            {
                if (bUseTimeSpan)
                {
                    if (connectionObject.AddinToApplicationConnection != null)
                    {
                        // A bounded wait keeps a hung client from blocking the close.
                        connectionObject.AddinToApplicationConnection.CloseClientAndDisconnect(new TimeSpan(0, 0, 30)); // 30s should be plenty
                    }
                }
                else
                {
                    // Without a time span, the call waits for the client, and the underlying IPC
                    // connection is then closed explicitly.
                    connectionObject.AddinToApplicationConnection.CloseClientAndDisconnect();
                    ((Melviren.IPC.Remoting.Common.IConnection)connectionObject.AddinToApplicationConnection).Close();
                }
            }
        }

        /// <summary>
        /// Perform additional clean up tasks after Mechanical has been closed
        /// context - Context invoking the command.
        /// Container - Container
        /// </summary>
        internal static void DoCleanupForMechanicalClose(IProtectedContext context, DataContainerReference Container)
        {
            // Cleanup failures are swallowed so that closing Mechanical always continues.
            try
            {
                if (context != null)
                {
                    DataContainerReference ModelContainer = null;
                    DataReference systemDataRef;

                    if (context.Project.GetContainerType(Container).Equals(StandardDataModelObjectNames.SimulationModelContainerType))
                    {
                        ModelContainer = Container;
                    }
                    else
                    {
                        systemDataRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
                        ModelContainer = ProjectHierarchyHelpers.GetSimulationDataContainerReferenceByDataObjectType(StandardDataObjectNames.MechanicalModel,
                                                                                                context, systemDataRef);
                    }

                    // This gathers every cell that points at the model, which also covers shared
                    // models used by several systems.
                    var cellList = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, ModelContainer, true);

                    foreach (DataReference cellref in cellList)
                    {
                        DataReference cellDataRef = Addin.GetSystemFromCell(context, cellref);
                        var components = DataModelHelper.GetProperty<IEnumerable<DataReference>>(context, cellDataRef, "Components");
                        foreach (DataReference addincomponent in components)
                        {
                            DataContainerReference container = DataModelHelper.GetProperty<DataContainerReference>(context, addincomponent, "DataContainer");
                            string containerType = context.Project.GetContainerType(container);

                            // Only model, setup and solution containers carry cell ids to remove,
                            // and other component containers are skipped.
                            if (containerType == StandardDataModelObjectNames.SimulationModelContainerType)
                            {
                                CellUIDisplayHelper.RemoveCellID(container);
                            }
                            else if (containerType == StandardDataModelObjectNames.SimulationSetupContainerType)
                            {
                                CellUIDisplayHelper.RemoveCellID(container);
                            }
                            else if (containerType == StandardDataModelObjectNames.SimulationSolutionContainerType)
                            {
                                CellUIDisplayHelper.RemoveCellID(container);
                            }
                        }
                    }
                }
                else
                {
                    // Without a context the container type cannot be resolved, so only the given
                    // container's id is removed.
                    CellUIDisplayHelper.RemoveCellID(Container);
                }
            }
            catch (Exception)
            {
                // Do not throw for these calls.
            }

        }

        /// <summary>
        /// Exit Project editor after Mechanical has been closed
        /// modelContainer - Model Container
        /// </summary>
        internal static void JournalExit(DataContainerReference modelContainer)
        {
            // The exit is journaled only for models that still have a recorded parent context, and
            // the entry is then removed so the exit is not journaled twice.
            if (Addin.StaticHelper._modelToParentContext.ContainsKey(modelContainer))
            {
                var parentcontext = Addin.StaticHelper._modelToParentContext[modelContainer];
                if (parentcontext != null)
                {
                    var command = new ExitSimulationEditor();
                    command.Container = modelContainer;
                    // The journaled exit records a save, so replaying it saves the database.
                    command.SaveDatabase = true;

                    parentcontext.PretendToInvoke(command);
                    Addin.StaticHelper._modelToParentContext.Remove(modelContainer);
                }
            }
        }

        /// <summary>
        /// Helper class to ensure Mechanical has been started in batch mode and to stop if it we started it.
        /// </summary>
        internal class StartAndInitializeSimulationBatchModeHelper : IDisposable
        {
            IFullContext _context;
            DataContainerReference _modelContainer;
            DataReference _connectionRef;
            bool _startedMechanical = false;
            bool _disposed = false;
            bool _bSaveWhileExit;

            /// <summary>
            /// Start Mechanical in batch mode, if it isn't already started, and open DSDB.
            /// </summary>
            /// <param name="context">Context for command.</param>
            /// <param name="container">Container.</param>
            /// <param name="bRequireLicense">true if license into Mechanical is not needed.</param>
            public StartAndInitializeSimulationBatchModeHelper(IFullContext context, DataContainerReference container, bool bRequireLicense)
                : this(context, container, bRequireLicense, true)
            { }

            /// <summary>
            /// Start Mechanical in batch mode, if it isn't already started, and open DSDB.
            /// </summary>
            /// <param name="context">Context for command.</param>
            /// <param name="container">Container.</param>
            /// <param name="bRequireLicense">true if license into Mechanical is not needed.</param>
            /// <param name="bSaveWhileExit">save database when close the helper</param>
            public StartAndInitializeSimulationBatchModeHelper(IFullContext context, DataContainerReference container, bool bRequireLicense, bool bSaveWhileExit)
            {
                _disposed = false;
                _context = context;
                _startedMechanical = false;
                _bSaveWhileExit = bSaveWhileExit;

                var myDataSourceHelper = new DataSourceHelper(context);
                // A model container is used as given, and any other container is resolved to its
                // source model container.
                if (_context.Project.GetContainerType(container) == StandardDataModelObjectNames.SimulationModelContainerType)
                {
                    _modelContainer = container;
                }
                else
                {
                    _modelContainer = myDataSourceHelper.GetSourceContainer(container, StandardDataModelObjectNames.SimulationModelContainerType, false);
                }
                
                if (_modelContainer != null)
                {
                    _connectionRef = myDataSourceHelper.GetEntity(_modelContainer, StandardDataObjectNames.SimulationConnection);
                }

                if (_connectionRef != null)
                {
                    var connectionObject = Addin.GetSimulationConnectionObject(_context, _connectionRef);
                    // This must be read before the start call below, because afterwards the
                    // process would always report as running and the helper would never close what
                    // it launched.
                    _startedMechanical = !connectionObject.IsRunning();
                    ExternalProcessHandlers.StartAndInitializeSimulation(_context, _modelContainer, true, bRequireLicense, false, false);
                }
                else
                {
                    // Without a connection, nothing is started, the helper will not close anything
                    // on dispose, and only a warning is published.
                    ErrorHelper.PublishWarningMessage(Message.Format("Unable to start Mechanical editor in batch mode."));
                }
            }

            /// <summary>
            /// Destructor
            /// </summary>
            ~StartAndInitializeSimulationBatchModeHelper()
            {
                Dispose(false);
            }

            /// <summary>
            /// Public interface for disposal
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Implementation of the disposable pattern
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (!_disposed)
                {
                    // Cleanup runs only from an explicit Dispose and only if this helper launched
                    // the process. A process that was already running is left open, and the
                    // finalizer path never touches the editor.
                    if (disposing && _startedMechanical)
                    {
                        if (_bSaveWhileExit)
                        {
                            SaveDSDBAndCloseSimulationEditor(_context, _modelContainer);
                        }
                        else
                        {
                            CloseSimulationEditor(_context, _modelContainer);
                        }
                        // The flag is set only after a close, so a Dispose on a helper that
                        // started nothing leaves it false and simply repeats the no-op.
                        _disposed = true;
                    }
                }
            }
        }
    }
}
