/*
 * Hosts the IC engine addin. On load it registers commands, two component templates, a
 * seven-component system template, a migration handler, applicability evaluators and event
 * subscriptions; on GUI load it registers images and property edit actions. The system-created
 * handler fixes up each new system: it rewrites settings file paths, applies geometry, setup and
 * results defaults, and attaches entity and design-point handlers. Loaded containers are re-keyed
 * and get the same handlers again. Migrate only raises a static flag, which the persistence-state
 * handler reads on the next load to add the missing solver setup component to older six-component
 * systems. The static helpers resolve a system from one of its containers, invoke geometry and
 * mesh commands by name, and finish through ExitGeometry or ExitMesh.
 */
namespace Melmedex.ICEngine
{
    using Melmedex.Core;
    using Melmedex.Core.Addins;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.ICEngine.Commands;
    using Melmedex.ICEngine.Data;
    using Melmedex.ICEngine.GUI;
    using Melmedex.ICEngine.Queries;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.Addins.Infrastructure.Events;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.ProjectSchematic.Events;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.UI;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Toolkit;
    using Melmedex.Utilities;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Entry class for the ICEngine addin.
    /// </summary>
    public class Addin : PersistableAddinBase, IDefineGui
    {
        #region static fields
        /// <summary>
        /// Container type ID of the analysis container
        /// </summary>
        public const string ICEContainerName = "Melmedex.ICEngine.Addin:ICEContainer";

        /// <summary>
        /// Passed to ReKeyContainer in OnContainerLoad and to GetContainerObject in
        /// iceRef_EntityModified. Both calls must use this same instance for the lookup to address
        /// the re-keyed container, and nothing in this class reassigns it.
        /// </summary>
        internal static object key = new object();
        internal static string ContainerName = "Melmedex.ICEngine.Addin:ICEContainer";
        /// <summary>
        /// Holds the same text as the FieldMesh constant, which CreateTemplates gives to the setup
        /// template's required inputs with a count of 20.
        /// </summary>
        internal const string ICESetupTransferDataType = "SimulationGeneratedMesh";
        /// <summary>
        /// Container type string used in two places below. Load uses it as the registration key for
        /// the setup applicability evaluator, and IsICESetupContainerSelected compares each
        /// selected container's type against it.
        /// </summary>
        internal const string ICESetupContainerName = "Melmedex.ICEngine.Addin:ICESetupContainer";
        /// <summary>
        /// Both hold "ICE". AddinDirName becomes the base class AddinDirectoryName during Load.
        /// AddinName is the addin segment passed to GetAddinDirectoryPath when the temp and backup
        /// folders are located, and the subfolder in which settings file paths are rebuilt when a
        /// system is created.
        /// </summary>
        internal static string AddinDirName = "ICE";
        internal static string AddinName = "ICE";
        /// <summary>
        /// Empty until Load fills it with the CustomizationFiles folder resolved from the assembly
        /// location, so anything reading it before Load sees an empty string.
        /// </summary>
        internal static string CustomizationFileFolderLocation = "";
        internal static string ICTempLocation = "";
        /// <summary>
        /// Raised by Migrate and cleared by EventSource_PersistenceStateChanged on the next Load
        /// action, before that handler starts migrating. As a result, one Migrate call leads to at
        /// most one run of the migration steps, even when a step throws.
        /// </summary>
        internal static bool migrationRequired = false;
        #endregion

        /// <summary>
        /// Fluent Mesh Data containerType
        /// </summary>
        public const string FluentMeshType = "FluentMesh";

        /// <summary>
        /// General Mesh Data Containertype
        /// </summary>
        public const string GeneralMeshType = "SimulationGeneralMesh";

        /// <summary>
        /// Field Mesh Type
        /// </summary>
        public const string FieldMesh = "SimulationGeneratedMesh";

        /// <summary>
        /// Fluent Mesh Type
        /// </summary>
        public const string TGridMeshType = "FluentTGridMesh";

        /// <summary>
        /// Forte SMG Mesh Type
        /// </summary>
        public const string ForteSMG = "ForteSMGData";

        /// <summary>
        /// Gets the version of the application or addin.
        /// </summary>
        public override Version Version
        {
            // The same 2.3 is the first version passed to the migration handler registered in
            // Load; the two are kept as separate literals.
            get { return new Version(2, 3); }
        }
        #region Load/Unload

        /// <summary>
        /// Handles the loading of the ICEngine addin and creates systems and components needed
        /// </summary>
        /// <param name="context">Context object with the Infrastructure services needed</param>
        public override void Load(AddinLoadContext context)
        {
            // Console markers at the start and end of Load show whether loading ran to its end; an
            // exception in between leaves only the start marker.
            Console.WriteLine("Melmedex.ICEngine: Load Started");

            // Loaded before CreateTemplates, which passes each component name of the system
            // template through Message.Format.
            TranslationFile.LoadTranslation("Addins/ICEngine");

            AddinDirectoryName = AddinDirName;
            // Registers every command type in this assembly before CreateTemplates names command
            // types such as CreateICEComponentCommand in the template records.
            context.CommandManager.RegisterAllFromExecutingAssembly();
            this.CreateTemplates(context);

            // Climbs three directory levels from the assembly file and appends CustomizationFiles.
            // For an assembly at C:\root\a\b\c\x.dll the three GetDirectoryName calls give
            // C:\root\a\b\c, C:\root\a\b and C:\root\a, so the result is
            // C:\root\a\CustomizationFiles.
            CustomizationFileFolderLocation = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))), "CustomizationFiles");

            // Every completed system creation reaches Addin_SystemFullyCreated, which itself
            // ignores systems whose name lacks "ICE".
            SchematicEventSource.GetEventSource().SystemFullyCreated += Addin_SystemFullyCreated;

            // The handler is registered under an owner name for both project and user-preference
            // storage, with versions 2.3 and 16.0.20.0. The local exists only for the registration
            // on the next line.
            MigrationHandlerKeyGrid mgrationObj = new MigrationHandlerKeyGrid(Owned.By<Addin>("MigrateGeneralModelAssemblyProperties"), PersistenceScope.ProjectStorage | PersistenceScope.UserPreferenceStorage, new Version(2, 3), new Version(16, 0, 20, 0));
            context.MigrationManager.RegisterMigrationHandler(mgrationObj);
            // Project persistence events all go through EventSource_PersistenceStateChanged: the
            // deferred migration and per-load repairs on Load, and the ICE file backup on Save.
            context.CommandManager.RootContext.Project.EventSource.PersistenceStateChanged += EventSource_PersistenceStateChanged;
            // Each evaluator type is registered under a container type name, the setup evaluator
            // for ICESetupContainerName and the data evaluator for ICEContainerName, so the
            // factory can pick one by container type.
            Melmedex.Utilities.Factory<IApplicabilityEvaluator>.RegisterType(typeof(Melmedex.ICEngine.GUI.ICESetupApplicabilityEvaluator), Addin.ICESetupContainerName);
            Melmedex.Utilities.Factory<IApplicabilityEvaluator>.RegisterType(typeof(Melmedex.ICEngine.GUI.ICEDataApplicabilityEvaluator), Addin.ICEContainerName);

            // Subscribed to the about-to-delete event so System_Deleted can still read the
            // system's setup data and its pair system before they are removed.
            FrameworkEvents.Instance.SystemAboutToDelete += new EventHandler<FrameworkEventArgs>(this.System_Deleted);
            Console.WriteLine("Melmedex.ICEngine: Load Finished");
        }

        /// <summary>
        /// Handles deletion of a system that started a key-grid pair. It finds the system from the
        /// first container in the event, requires "ICE" in both its UserId and its name, and reads
        /// the key-grid type from its ICE Solver Setup data. Only the StartFromSystem type leads to
        /// a Yes/No prompt. On Yes, and when the pair system is still alive, a KeyGridUpdater
        /// copies mesh details to the pair and the pair's setup is detached from the key grid.
        /// Every other path returns without changes.
        /// </summary>
        private void System_Deleted(object sender, FrameworkEventArgs e)
        {
            ReadOnlyCollection<DataContainerReference> containers = new ReadOnlyCollection<DataContainerReference>(new List<DataContainerReference>());
            // The empty collection created above is replaced here. When the event data is missing
            // or of another type, the as-cast yields null, which the check below turns into an
            // early return.
            containers = e.EventInformation.GetData("DataContainers") as ReadOnlyCollection<DataContainerReference>;
            IProtectedContext context = e.EventInformation.GetData("CommandContext") as IProtectedContext;
            if (containers == null || containers.Count < 1)
                return;
            // Only the first container is used to find the system; the event's other containers
            // are not examined.
            DataReference systemRef = Addin.GetSystemReferenceFromContainerReference(context, containers[0]);
            string userid = "";
            // The UserId is read inside a read lock scoped to this using block, so the lock is
            // released before any command below runs.
            using (context.ContainerReadLock(systemRef.Container))
            {
                userid = (string)context.Project.GetProperty(systemRef, "UserId");
            }

            // Both filters are substring checks and both must pass: a system whose UserId contains
            // "ICE" but whose name is, say, "Flow 1" still returns at the second check.
            if (!userid.Contains("ICE"))
                return;

            if (systemRef.Name.IndexOf("ICE") < 0)
                return;

            // Finds the ICE Solver Setup container of the deleted system and takes the first
            // ICESetupData entity in it; all key-grid properties below are read from that entity.
            DataContainerReference iceSetupContRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, systemRef, "ICE Solver Setup");
            DataReference iceSetupRef;
            using (context.ContainerReadLock(iceSetupContRef))
            {
                iceSetupRef = context.Project.GetDataReferencesByType(iceSetupContRef, "ICESetupData")[0];
            }
            int keyGridSystemType = (int)GetEntityPropertyQuery.InvokeAndWait(iceSetupRef, ICESetupPropertyNames.KeyGridSytemType);
            // Any key-grid type other than StartFromSystem, including NotInKeyGrid and
            // KeyGridSlave, leaves the handler without a prompt.
            if (keyGridSystemType != (int)KeyGridProps.StartFromSystem)
                return;
            string message = "Deleting slave system will delete all KeyGrid related data.\n Do you want merge KeyGrid data to master system ?";
            // Modal prompt on the active frame window with Yes as the default button; any answer
            // except Yes returns before any data is touched.
            DialogResult result = MessageBox.Show(((FrameWindow)UIManager.Instance.ActiveWindow).Window, message, "Set Default", MessageBoxType.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
            if (result != DialogResult.Yes)
                return;
            // PairSystem on this setup names the system the mesh details are copied to; a pair
            // that is no longer alive ends the handler.
            DataReference pairSystemRef = (DataReference)GetEntityPropertyQuery.InvokeAndWait(context, iceSetupRef, ICESetupPropertyNames.PairSystem);
            if (!pairSystemRef.IsAlive)
                return;
            KeyGridUpdater updater;
            // The updater is created for this system's setup container, used for one copy, and
            // then clearUpdaters is called with its id. The copy happens before the pair's setup
            // is changed below.
            KeyGridUpdater.CreateUpdaterAsync(iceSetupContRef, context, out updater, false);
            updater.CopyMeshDetailsFromSlaveToMaster();
            KeyGridUpdater.clearUpdaters(updater.GetUpdaterId());
            // The pair system's setup is located the same way as this system's, by component name
            // and the first ICESetupData entity.
            DataContainerReference masterIceSetupContRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, pairSystemRef, "ICE Solver Setup");
            DataReference masterIceSetupRef;
            using (context.ContainerReadLock(masterIceSetupContRef))
            {
                masterIceSetupRef = context.Project.GetDataReferencesByType(masterIceSetupContRef, "ICESetupData")[0];
            }
            // After the copy the pair's setup is detached from the key grid: KeyGridSytemType
            // becomes NotInKeyGrid and IsDuplicateSystem false. ICUtility.setICESetupComponent is
            // then called on its container.
            SetEntityPropertyCommand.InvokeAndWait(masterIceSetupRef, ICESetupPropertyNames.KeyGridSytemType, (int)KeyGridProps.NotInKeyGrid);
            SetEntityPropertyCommand.InvokeAndWait(masterIceSetupRef, ICESetupPropertyNames.IsDuplicateSystem, false);
            ICUtility.setICESetupComponent(masterIceSetupContRef);
        }

        /// <summary>
        /// Runs up to three independent parts per persistence action. On Load after a Migrate, it
        /// adds an ICE Solver Setup component to each ICE system still in the six-component layout
        /// and copies journal and settings properties for every ICE system. On Save, it backs up
        /// ICE files. On every Load, it reconnects the mesh as the source of any unconnected ICE
        /// Solver Setup, re-signals components that were generated, and makes sure the ICETempFiles
        /// folder exists.
        /// </summary>
        private void EventSource_PersistenceStateChanged(object sender, PersistenceActionsEventArgs e)
        {
            if (e.Action == PersistenceActions.Load && migrationRequired)
            {
                // Cleared before any work, so a failing step does not cause the migration to run
                // again on a later load.
                migrationRequired = false;
                IFullContext context = e.Context;
                DataReferenceSet allSystems = GetAllSystemsQuery.InvokeAndWait();
                List<DataReference> iceSystems = new List<DataReference>();
                List<DataReference> systemsToMigrate = new List<DataReference>();
                // ICE systems are recognised by their UserId property containing "ICE", read under
                // a short read lock per system.
                foreach (DataReference system in allSystems)
                {
                    string userid = "";
                    using (context.ContainerReadLock(system.Container))
                    {
                        userid = (string)context.Project.GetProperty(system, "UserId");
                    }
                    if (userid.Contains("ICE"))
                        iceSystems.Add(system);
                }
                foreach (DataReference system in iceSystems)
                {
                    bool hasOldLayout = false;
                    using (context.ContainerReadLock(system.Container))
                    {
                        List<DataReference> components = (List<DataReference>)context.Project.GetProperty(system, "Components");
                        // A system with exactly six components counts as the older layout. The
                        // system template in CreateTemplates lists seven, and the missing one is
                        // ICE Solver Setup, which the next loop creates. Systems with any other
                        // count are left alone.
                        hasOldLayout = components.Count == 6;
                    }
                    if (hasOldLayout)
                        systemsToMigrate.Add(system);
                }
                foreach (DataReference system in systemsToMigrate)
                {
                    // The template is looked up by name once per migrated system. The new
                    // component takes the mesh as its only source and uses the system properties
                    // of the mesh container.
                    DataReference setupTemplate = GetComponentTemplateByNameQuery.InvokeAndWait("ICESetupComponentTemplate");
                    DataReference meshComponent = GetComponentQuery.InvokeAndWait(system, "Mesh");
                    DataReference setupComponent = GetComponentQuery.InvokeAndWait(system, "Setup");
                    DataContainerReference meshCont = GetContainerForComponentQuery.InvokeAndWait(meshComponent);
                    // environments stays null and is passed as the output argument of the
                    // properties query.
                    Output<ReadOnlyCollection<SystemEnvironmentInformation>> environments = null;
                    SystemPropertyDictionary systemProperties = GetSystemPropertiesForContainerQuery.InvokeAndWait(meshCont, environments);
                    Output<DataReference> createdComponent = new Output<DataReference>();
                    // Creates the component under the name "ICE Solver Setup", the same name the
                    // other methods later pass to GetComponentQuery and
                    // GetContainerForSystemComponentQuery to find it.
                    CreateComponentFromTemplateCommand.InvokeAndWait(setupTemplate, "ICE Solver Setup", system, new DataReference[] { meshComponent }, systemProperties, createdComponent);
                    DataReference iceSetupComponent = createdComponent.Get();
                    DataContainerReference iceSetupCont = GetContainerForComponentQuery.InvokeAndWait(context, iceSetupComponent);
                    // When the mesh is already Generated, the new setup container is signalled as
                    // having generated outputs, so its state follows that of its source.
                    State meshState = GetComponentStateQuery.InvokeAndWait(context, meshComponent).State;
                    if (meshState == State.Generated)
                    {
                        using (context.ContainerWriteLock(iceSetupCont))
                        {
                            context.Project.SignalOutputsGenerated(iceSetupCont);
                        }
                    }
                    // Adds the new component to the system, passing the existing Setup component
                    // as the third argument.
                    AddComponentToSystemCommand.InvokeAndWait(iceSetupComponent, system, setupComponent);
                }
                foreach (DataReference system in iceSystems)
                {
                    // Runs for every ICE system, not only the migrated ones, copying four
                    // file-related properties from ICE data to ICE setup data through
                    // CopyJournalFiles.
                    CopyJournalFiles(system, context);
                }
            }
            else if (e.Action == PersistenceActions.Save)
            {
                IFullContext context = e.Context;
                // On Save every ICE system's files are backed up through CallBackupFileFunction.
                // This branch excludes the migration branch above, but the per-load part below is
                // a separate check.
                CallBackupFileFunction(context);
            }

            // Runs on every Load, after the migration branch when that one ran, so systems just
            // migrated are also checked here.
            if (e.Action == PersistenceActions.Load)
            {
                DataReferenceSet systems = GetAllSystemsQuery.InvokeAndWait();
                // tempLocation is the out target of CheckOrCreateWorkableDirectory and is
                // overwritten for each matching system.
                string tempLocation = null;
                foreach (DataReference system in systems)
                {
                    IFullContext context = e.Context;
                    string userid = "";
                    using (context.ContainerReadLock(system.Container))
                    {
                        userid = (string)context.Project.GetProperty(system, "UserId");
                    }
                    if (!userid.Contains("ICE"))
                        continue;
                    string systemType = "";
                    using (context.ContainerReadLock(system.Container))
                    {
                        systemType = (string)context.Project.GetProperty(system, "SystemType");
                    }
                    // Systems whose SystemType equals the template name compared here are skipped,
                    // as are systems whose name lacks "ICE". Only the remaining systems get source
                    // repair and the temp folder.
                    if (systemType != "ICEComponentSystemTemplateForte" && system.Name.IndexOf("ICE") >= 0)
                    {
                        DataReference meshComponent = GetComponentQuery.InvokeAndWait(system, "Mesh");
                        DataReference iceSetupComponent = GetComponentQuery.InvokeAndWait(system, "ICE Solver Setup");
                        DataContainerReference iceSetupCont = GetContainerForComponentQuery.InvokeAndWait(context, iceSetupComponent);
                        // An ICE Solver Setup with no sources is reconnected to the Mesh
                        // component; one that already has any source is left as it is.
                        SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, iceSetupCont);
                        if (sources.Count <= 0)
                        {
                            DataReference setupComponent = GetComponentQuery.InvokeAndWait(system, "Setup");
                            DataReference solutionComponent = GetComponentQuery.InvokeAndWait(system, "Solution");
                            DataReference resultsComponent = GetComponentQuery.InvokeAndWait(system, "Results");
                            // The four states are captured before the source is added, so the
                            // checks below use the states from before the reconnection.
                            State iceSetupState = GetComponentStateQuery.InvokeAndWait(context, iceSetupComponent).State;
                            State setupState = GetComponentStateQuery.InvokeAndWait(context, setupComponent).State;
                            State solutionState = GetComponentStateQuery.InvokeAndWait(context, solutionComponent).State;
                            State resultsState = GetComponentStateQuery.InvokeAndWait(context, resultsComponent).State;
                            // Any exception from reconnecting or re-signalling is swallowed. Later
                            // components in this system are then left un-signalled, but the loop
                            // goes on to the next system.
                            try
                            {
                                AddSourceToComponentCommand.InvokeAndWait(meshComponent, iceSetupComponent);
                                if (iceSetupState == State.Generated)
                                {
                                    DataContainerReference cont = GetContainerForComponentQuery.InvokeAndWait(context, iceSetupComponent);
                                    // Each previously Generated component is first signalled
                                    // refreshed and then signalled outputs generated, each in its
                                    // own write-lock scope. The same two steps repeat for setup,
                                    // solution and results below.
                                    using (context.ContainerWriteLock(cont))
                                    {
                                        context.Project.SignalRefreshed(cont);
                                    }
                                    using (context.ContainerWriteLock(cont))
                                    {
                                        context.Project.SignalOutputsGenerated(cont);
                                    }
                                }
                                if (setupState == State.Generated)
                                {
                                    DataContainerReference cont = GetContainerForComponentQuery.InvokeAndWait(context, setupComponent);
                                    using (context.ContainerWriteLock(cont))
                                    {
                                        context.Project.SignalRefreshed(cont);
                                    }
                                    using (context.ContainerWriteLock(cont))
                                    {
                                        context.Project.SignalOutputsGenerated(cont);
                                    }
                                }
                                if (solutionState == State.Generated)
                                {
                                    DataContainerReference cont = GetContainerForComponentQuery.InvokeAndWait(context, solutionComponent);
                                    using (context.ContainerWriteLock(cont))
                                    {
                                        context.Project.SignalRefreshed(cont);
                                    }
                                    using (context.ContainerWriteLock(cont))
                                    {
                                        context.Project.SignalOutputsGenerated(cont);
                                    }
                                }
                                if (resultsState == State.Generated)
                                {
                                    DataContainerReference cont = GetContainerForComponentQuery.InvokeAndWait(context, resultsComponent);
                                    using (context.ContainerWriteLock(cont))
                                    {
                                        context.Project.SignalRefreshed(cont);
                                    }
                                    using (context.ContainerWriteLock(cont))
                                    {
                                        context.Project.SignalOutputsGenerated(cont);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        // The first container in ContainsContainers is taken as the ICE container.
                        // It names the unique system folder under which ICETempFiles is created
                        // for the current design point.
                        List<DataContainerReference> containers = (List<DataContainerReference>)GetEntityPropertyQuery.InvokeAndWait(context, system, "ContainsContainers");
                        DataContainerReference iceCont = containers[0];
                        string parentDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, iceCont);
                        string currentDesignPoint = context.Project.FileManager.DesignPointWorkDirectoryName;
                        string iDirPath = context.Project.FileManager.GetAddinDirectoryPath(currentDesignPoint, parentDir, Addin.AddinName, true);
                        string iTempDirPath = Path.Combine(iDirPath, "ICETempFiles");
                        Melmedex.Core.FileManagement.FileManager.CheckOrCreateWorkableDirectory(iTempDirPath, out tempLocation);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a newly created system whose name contains "ICE"; other systems are ignored. It
        /// rewrites the four settings and profile file paths of the ICE data, and the user settings
        /// path of the ICE setup data, so they sit in the system's ICE folder. It sets the solver
        /// type from the system type and connects the master system's Mesh to its ICE Solver Setup.
        /// It then applies defaults and registers the entity and design-point handlers for all of
        /// the system's components.
        /// </summary>
        private void Addin_SystemFullyCreated(object sender, SystemFullyCreatedEventArgs e)
        {
            DataReference system = e.System;
            IFullContext context = e.Context;
            // The customization path is only a starting value; inside the branch below,
            // fullFilePath is overwritten by each property read before it is used.
            string fullFilePath = Path.Combine(CustomizationFileFolderLocation, "icSettings.par");
            if (system.Name.IndexOf("ICE") >= 0)
            {
                string system_type = "";
                using (context.ContainerReadLock(system.Container))
                {
                    system_type = (string)context.Project.GetProperty(system, "SystemType");
                }
                // Indices 0 and 3 match the positions of ICE and ICE Solver Setup in the component
                // order of the system template built in CreateTemplates. A list with fewer than
                // four containers throws ArgumentOutOfRangeException here.
                var containers = (List<DataContainerReference>)GetEntityPropertyQuery.InvokeAndWait(context, system, "ContainsContainers");
                DataContainerReference contIceRef = containers[0];
                DataContainerReference contIceSetupRef = containers[3];

                if (contIceRef != null)
                {
                    DataReference iceRef;
                    DataReference iceSetupRef;
                    using (context.ContainerReadLock(contIceRef))
                    {
                        // The first ICEData entity and the first ICESetupData entity are taken
                        // from their containers, each read under its own read lock.
                        iceRef = context.Project.GetDataReferencesByType(contIceRef, ICDataProperties.ICEData)[0];
                    }
                    using (context.ContainerReadLock(contIceSetupRef))
                    {
                        iceSetupRef = context.Project.GetDataReferencesByType(contIceSetupRef, ICESetupPropertyNames.ICESetupData)[0];
                    }

                    if (iceRef != null && iceSetupRef != null)
                    {
                        string iParFileDir;
                        // Folder creation and the ICE data path rewrites share one write lock on
                        // the ICE container.
                        using (context.ContainerWriteLock(contIceRef))
                        {
                            string parentDir = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, contIceRef);
                            // iParFileDir is parentDir followed by the ICE subfolder, and each
                            // rewritten path keeps only the file name of the old one. For
                            // parentDir sys1 and an old path C:\cfg\dym.par, the property becomes
                            // sys1\ICE\dym.par.
                            iParFileDir = Path.Combine(parentDir, Addin.AddinName);
                            string currentDesignPoint = context.Project.FileManager.DesignPointWorkDirectoryName;
                            string iDirPath = context.Project.FileManager.GetAddinDirectoryPath(currentDesignPoint, parentDir, Addin.AddinName, true);
                            string iTempDir = "ICETempFiles";
                            string iTempDirPath = Path.Combine(iDirPath, iTempDir);
                            string tempLocation = null;
                            // Makes sure the ICETempFiles folder exists under the addin folder of
                            // the current design point.
                            Melmedex.Core.FileManagement.FileManager.CheckOrCreateWorkableDirectory(iTempDirPath, out tempLocation);

                            string iGlobalDir = Melmedex.Core.FileManagement.FileManager.GetGlobalDesignPointDirectoryName();
                            string globlaIParFileDilDir = context.Project.FileManager.GetGlobalAddinDirectoryPath(iGlobalDir, Addin.AddinName, true);

                            fullFilePath = (string)context.Project.GetProperty(iceRef, "DyMSettingsFilePath");
                            string iParFile = Path.Combine(iParFileDir, Path.GetFileName(fullFilePath));
                            context.Project.SetProperty(iceRef, "DyMSettingsFilePath", iParFile);

                            fullFilePath = (string)context.Project.GetProperty(iceRef, "BcSettingsFilePath");
                            iParFile = Path.Combine(iParFileDir, Path.GetFileName(fullFilePath));
                            context.Project.SetProperty(iceRef, "BcSettingsFilePath", iParFile);

                            fullFilePath = (string)context.Project.GetProperty(iceRef, "UserSettingsFilePath");
                            iParFile = Path.Combine(iParFileDir, Path.GetFileName(fullFilePath));
                            context.Project.SetProperty(iceRef, "UserSettingsFilePath", iParFile);

                            fullFilePath = (string)context.Project.GetProperty(iceRef, "IcEngineProfileFile");
                            iParFile = Path.Combine(iParFileDir, Path.GetFileName(fullFilePath));
                            context.Project.SetProperty(iceRef, "IcEngineProfileFile", iParFile);

                            // The default solver value is stored unless SystemType equals the
                            // template name compared on the next line, in which case the other
                            // enum value is stored.
                            ICESolverType solverType = ICESolverType.eFluent;
                            if (system_type == "ICEComponentSystemTemplateForte")
                                solverType = ICESolverType.eForte;

                            context.Project.SetProperty(iceRef, ICDataProperties.ICSolver, solverType);
                        }
                        // The setup's user settings path is rewritten the same way into the same
                        // ICE folder, under a separate write lock on the setup container.
                        using (context.ContainerWriteLock(contIceSetupRef))
                        {
                            fullFilePath = (string)context.Project.GetProperty(iceSetupRef, "UserSettingsFilePath");
                            string iParFile = Path.Combine(iParFileDir, Path.GetFileName(fullFilePath));
                            context.Project.SetProperty(iceSetupRef, "UserSettingsFilePath", iParFile);
                        }

                        // The Mesh and ICE Solver Setup components are taken from the system of
                        // the setup container's master component. A failure to connect them is
                        // ignored, and the defaults below still run.
                        DataReference masterRef = GetMasterComponentForContainerQuery.InvokeAndWait(contIceSetupRef);
                        DataReference masterSystem = GetSystemForComponentQuery.InvokeAndWait(masterRef);
                        DataReference meshComponent = GetComponentQuery.InvokeAndWait(masterSystem, "Mesh");
                        DataReference setupComponent = GetComponentQuery.InvokeAndWait(masterSystem, "ICE Solver Setup");
                        try
                        {
                            AddSourceToComponentCommand.InvokeAndWait(meshComponent, setupComponent);
                        }
                        catch
                        {
                        }
                    }
                }
                // Components are read after the source change above. The same list feeds both the
                // defaults and the handler registration, in that order.
                List<DataReference> components;
                using (context.ContainerReadLock(system.Container))
                {
                    components = (List<DataReference>)context.Project.GetProperty(system, "Components");
                }
                this.SetICEngineSystemDefaults(components, context);
                this.RegisterICEngineSystemCallbacks(components, context);
            }
        }
        /// <summary>
        /// Attaches change handlers by component name. The component named exactly "ICE" gets
        /// iceRef_EntityModified on its ICEData entity. Any name containing "Geometry" gets
        /// geomRef_EntityModified on its Geometry entity. Any name containing "Results" gets
        /// resultcont_EntityCreated on its container's EntitiesCreated event. The design-point
        /// handler is attached after the loop.
        /// </summary>
        internal void RegisterICEngineSystemCallbacks(List<DataReference> components, IFullContext context)
        {
            foreach (DataReference component in components)
            {
                // Equals rather than Contains, so "ICE Solver Setup" does not match here even
                // though it contains "ICE".
                if (component.Name.Equals("ICE"))
                {
                    DataContainerReference iceCont = GetContainerForComponentQuery.InvokeAndWait(context, component);
                    DataReference dataRef;
                    using (context.ContainerReadLock(iceCont))
                    {
                        dataRef = context.Project.GetDataReferencesByType(iceCont, ICDataProperties.ICEData)[0];
                    }
                    dataRef.EntityModified += new EventHandler<EntityModifiedEventArgs>(this.iceRef_EntityModified);
                }
                if (component.Name.Contains("Geometry"))
                {
                    DataContainerReference geomCont = GetContainerForComponentQuery.InvokeAndWait(context, component);
                    DataReference dataRef;
                    using (context.ContainerReadLock(geomCont))
                    {
                        dataRef = context.Project.GetDataReferencesByType(geomCont, "Geometry")[0];
                    }
                    dataRef.EntityModified += new EventHandler<EntityModifiedEventArgs>(this.geomRef_EntityModified);
                }
                if (component.Name.Contains("Results"))
                {
                    DataContainerReference resultsCont = GetContainerForComponentQuery.InvokeAndWait(context, component);
                    DataReference dataRef;
                    using (context.ContainerReadLock(resultsCont))
                    {
                        dataRef = context.Project.GetDataReferencesByType(resultsCont, "CFDResults")[0];
                    }
                    // The subscription is on the container, not on the CFDResults entity read
                    // above. resultcont_EntityCreated therefore receives the container as sender
                    // and searches the created entities itself.
                    resultsCont.EntitiesCreated += new EventHandler<EntitiesCreatedEventArgs>(this.resultcont_EntityCreated);
                }
            }

            DesignPointEventSource designPointEventSource = DesignPointEventSource.GetEventSource();
            // Removed before it is added. Since every subscription goes through this pair,
            // repeated calls from system creation and container load leave a single subscription
            // of this instance.
            designPointEventSource.DesignPointChanged -= this.ICE_DesignPointChangedHandler;
            designPointEventSource.DesignPointChanged += this.ICE_DesignPointChangedHandler;
        }

        /// <summary>
        /// Applies default properties by component name. Geometry components get import defaults;
        /// Setup components that are not ICE ones get launcher defaults on their launcher settings
        /// entity; Results components get the report script and the report flag. Each branch reads
        /// the first entity of the named type under a read lock, then writes under the write lock
        /// taken by the reset method.
        /// </summary>
        internal void SetICEngineSystemDefaults(List<DataReference> components, IFullContext context)
        {
            foreach (DataReference component in components)
            {
                if (component.Name.Contains("Geometry"))
                {
                    DataContainerReference geomCont = GetContainerForComponentQuery.InvokeAndWait(context, component);
                    DataReference geomRef;
                    using (context.ContainerReadLock(geomCont))
                    {
                        geomRef = context.Project.GetDataReferencesByType(geomCont, "Geometry")[0];
                    }
                    this.ResetICEngineGeometryProperties(geomRef, context);
                }
                // The ICE exclusion keeps "ICE Solver Setup", which also contains "Setup", out of
                // this branch.
                if (component.Name.Contains("Setup") && !component.Name.Contains("ICE"))
                {
                    DataContainerReference setupCont = GetContainerForComponentQuery.InvokeAndWait(context, component);
                    DataReference setupRef;
                    using (context.ContainerReadLock(setupCont))
                    {
                        setupRef = context.Project.GetDataReferencesByType(setupCont, "FluentLauncherSettings")[0];
                    }
                    this.ResetICEngineSetupProperties(setupRef, context);
                }
                if (component.Name.Contains("Results"))
                {
                    DataContainerReference resultsCont = GetContainerForComponentQuery.InvokeAndWait(context, component);
                    DataReference resultsRef;
                    using (context.ContainerReadLock(resultsCont))
                    {
                        resultsRef = context.Project.GetDataReferencesByType(resultsCont, "CFDResults")[0];
                    }
                    this.ResetICEngineResultsProperties(resultsRef, context);
                }
            }
        }
        /// <summary>
        /// Copies the report script from the install tree into the project's user files folder and
        /// points the results entity at it. The source is the install root joined with Addins,
        /// ICEngine, CustomizationFiles and WbIceReport.cse, so for root R on Windows it is
        /// R\Addins\ICEngine\CustomizationFiles\WbIceReport.cse. Copy failures are swallowed, and
        /// StateInitializationFile and GenerateReport are set afterwards either way.
        /// </summary>
        internal void ResetICEngineResultsProperties(DataReference resultsRef, IFullContext context)
        {
            using (context.ContainerWriteLock(resultsRef.Container))
            {
                string defaultFileName = "WbIceReport.cse";
                string legacyDir = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath;
                // legacyDir is built by separator concatenation and ends up holding the full
                // source file path, not a folder.
                legacyDir = legacyDir + Path.DirectorySeparatorChar + "Addins" + Path.DirectorySeparatorChar + "ICEngine" + Path.DirectorySeparatorChar + "CustomizationFiles" + Path.DirectorySeparatorChar + defaultFileName;
                string userArea = "";
                userArea = context.Project.FileManager.GetUserFilesDirectoryPath();
                // With an empty user files path, no destination name is built, File.Exists returns
                // false for the empty string, and the copy is skipped.
                if (userArea != "")
                    userArea = Path.Combine(userArea, defaultFileName);
                try
                {
                    // An existing copy is deleted first and the copy also uses the Replace policy,
                    // so any earlier file of that name in the user area is overwritten.
                    if (File.Exists(userArea))
                        File.Delete(userArea);
                    if (userArea != "")
                        FileSystem.CopyFile(legacyDir, userArea, DuplicateFileResolvePolicy.Replace);
                }
                catch
                {
                }


                // StateInitializationFile receives the bare file name, which sits in the user
                // files folder once the copy above has succeeded.
                context.Project.SetProperty(resultsRef, "StateInitializationFile", defaultFileName);
                context.Project.SetProperty(resultsRef, "GenerateReport", true);
            }
        }
        /// <summary>
        /// Performs the same copy as ResetICEngineResultsProperties but leaves the results
        /// properties unchanged. OnContainerLoad uses it, so a loaded project gets a fresh copy of
        /// the script while its report settings stay as saved.
        /// </summary>
        internal void CopyICEngineResultsScript(DataReference resultsRef, IFullContext context)
        {
            using (context.ContainerWriteLock(resultsRef.Container))
            {
                string defaultFileName = "WbIceReport.cse";
                string legacyDir = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath;
                legacyDir = legacyDir + Path.DirectorySeparatorChar + "Addins" + Path.DirectorySeparatorChar + "ICEngine" + Path.DirectorySeparatorChar + "CustomizationFiles" + Path.DirectorySeparatorChar + defaultFileName;
                string userArea = "";
                userArea = context.Project.FileManager.GetUserFilesDirectoryPath();
                if (userArea != "")
                    userArea = Path.Combine(userArea, defaultFileName);
                try
                {
                    if (File.Exists(userArea))
                        File.Delete(userArea);
                    if (userArea != "")
                        FileSystem.CopyFile(legacyDir, userArea, DuplicateFileResolvePolicy.Replace);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Backs up files for every system whose UserId contains "ICE", passing
        /// ICUtility.BackupICEFiles the ICE container and the ICE component reference. The system
        /// list is collected first, and the backups run in a second loop without holding a lock.
        /// </summary>
        internal void CallBackupFileFunction(Melmedex.Core.Commands.IFullContext context)
        {
            DataReferenceSet allSystems = GetAllSystemsQuery.InvokeAndWait();
            List<DataReference> systemRefList = new List<DataReference>();
            foreach (DataReference system in allSystems)
            {
                string userid = "";
                using (context.ContainerReadLock(system.Container))
                {
                    userid = (string)context.Project.GetProperty(system, "UserId");
                }
                if (userid.Contains("ICE"))
                    systemRefList.Add(system);
            }
            foreach (DataReference system in systemRefList)
            {
                DataReference iceComponent = GetComponentQuery.InvokeAndWait(system, "ICE");
                DataContainerReference iceContRef = GetContainerForComponentQuery.InvokeAndWait(context, iceComponent);
                ICUtility.BackupICEFiles(context, iceContRef, iceComponent);
            }
        }
        /// <summary>
        /// Overwrites the launcher settings with double precision, a parallel run, four processors
        /// and solver-controlled initialisation, replacing whatever values the component had.
        /// </summary>
        internal void ResetICEngineSetupProperties(DataReference setupRef, IFullContext context)
        {
            using (context.ContainerWriteLock(setupRef.Container))
            {
                CasePrecision precision = CasePrecision.Double;
                context.Project.SetProperty(setupRef, "Precision", precision);
                context.Project.SetProperty(setupRef, "RunParallel", true);
                context.Project.SetProperty(setupRef, "NumberOfProcessors", 4);
                context.Project.SetProperty(setupRef, "Initialization", InitializationMethods.SolverControlled);
            }
        }
        /// <summary>
        /// Turns on import of named selections, CAD attributes and coordinate systems, and sets two
        /// semicolon-separated filters. geomRef_EntityModified later keeps the attributes and
        /// coordinate-system flags on and "ICEngine" in the attributes filter.
        /// </summary>
        internal void ResetICEngineGeometryProperties(DataReference geomRef, IFullContext context)
        {
            using (context.ContainerWriteLock(geomRef.Container))
            {
                context.Project.SetProperty(geomRef, "GeometryImportNamedSelections", true);
                context.Project.SetProperty(geomRef, "GeometryImportNamedSelectionsFilter", "intf-;invalve;exvalve;piston;fluid-;cyl-;int-;interior-;ice-inlet;ice-outlet;symm-");
                context.Project.SetProperty(geomRef, "GeometryImportCadAttributes", true);
                context.Project.SetProperty(geomRef, "GeometryImportCoordinateSystems", true);
                context.Project.SetProperty(geomRef, "GeometryImportCadAttributesFilter", "SDFEA;DDM;ICEngine");
            }
        }

        /// <summary>
        /// Picks the first created entity of type CFDResults and hands it, with the container, to
        /// resetCFDPostCell. When no created entity has that type, the reference stays null and
        /// nothing happens.
        /// </summary>
        private void resultcont_EntityCreated(object sender, EntitiesCreatedEventArgs e)
        {
            IFullContext context = e.Context;
            DataContainerReference resultsCont = (DataContainerReference)sender;
            DataReferenceSet ents = e.Entities;
            DataReference resultsRef = null;
            foreach (DataReference ent in ents)
            {
                if (ent.Type.Equals("CFDResults"))
                {
                    resultsRef = ent;
                    break;
                }
            }

            resetCFDPostCell(context, resultsRef, resultsCont);
        }
        /// <summary>
        /// Same copy as ResetICEngineResultsProperties, with three differences: the file work runs
        /// without a container lock, it is skipped entirely when the user files path is empty, and
        /// only the two property writes run under a write lock on contRef. A null resultsRef makes
        /// the whole method do nothing.
        /// </summary>
        public static void resetCFDPostCell(IFullContext context, DataReference resultsRef, DataContainerReference contRef)
        {
            if (resultsRef != null)
            {
                string defaultFileName = "WbIceReport.cse";
                string legacyDir = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath;
                legacyDir = legacyDir + Path.DirectorySeparatorChar + "Addins" + Path.DirectorySeparatorChar + "ICEngine" + Path.DirectorySeparatorChar + "CustomizationFiles" + Path.DirectorySeparatorChar + defaultFileName;
                string userArea = "";
                userArea = context.Project.FileManager.GetUserFilesDirectoryPath();
                if (userArea != "")
                    userArea = Path.Combine(userArea, defaultFileName);
                if (userArea != "")
                {
                    try
                    {
                        if (File.Exists(userArea))
                            File.Delete(userArea);
                        FileSystem.CopyFile(legacyDir, userArea, DuplicateFileResolvePolicy.Replace);
                    }
                    catch
                    {
                    }
                }

                using (context.ContainerWriteLock(contRef))
                {
                    context.Project.SetProperty(resultsRef, "StateInitializationFile", defaultFileName);
                    context.Project.SetProperty(resultsRef, "GenerateReport", true);
                }
            }

        }

        /// <summary>
        /// Reacts only to changes of LiftCurvePath or ICSimulationType. When the ICE component
        /// status is Generated, it signals outputs generated on the container object again, under a
        /// write lock. The check runs once per matching property, so an event that changes both
        /// properties signals twice.
        /// </summary>
        private void iceRef_EntityModified(object sender, EntityModifiedEventArgs e)
        {
            IFullContext context = e.Context;
            DataReference iceRef = (DataReference)sender;
            ReadOnlyCollection<string> properties = e.Properties;
            ReadOnlyCollection<PropertyChangeUsages> usages = e.PropertyChangeUsages;
            ReadOnlyCollection<string> memberPaths = e.MemberPaths;
            ReadOnlyCollection<MemberPathChangeUsages> pathChangeUsages = e.MemberPathChangeUsages;
            // The container object is fetched with Addin.key, the same key OnContainerLoad passes
            // to ReKeyContainer.
            DataObjectContainer cont = (DataObjectContainer)context.Project.GetContainerObject(iceRef.Container, Addin.key);
            foreach (string prop in properties)
            {
                if (prop == ICDataProperties.LiftCurvePath || prop == ICDataProperties.ICSimulationType)
                {
                    ComponentState oldState = GetICEComponentStatusQuery.InvokeAndWait(context, cont.ContainerReference);
                    if (oldState.State == State.Generated)
                    {
                        using (context.ContainerWriteLock(iceRef.Container))
                        {
                            cont.SignalOutputsGenerated();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps three geometry import settings from being turned off. Switching CAD attributes or
        /// coordinate systems off sets them back to true. A CAD attributes filter without
        /// "ICEngine" gets ";ICEngine" appended, so "SDFEA;DDM" becomes "SDFEA;DDM;ICEngine". The
        /// test is a substring test, so any filter text containing that word is accepted.
        /// </summary>
        private void geomRef_EntityModified(object sender, EntityModifiedEventArgs e)
        {
            IFullContext context = e.Context;
            DataReference geomRef = (DataReference)sender;
            ReadOnlyCollection<string> properties = e.Properties;
            ReadOnlyCollection<PropertyChangeUsages> usages = e.PropertyChangeUsages;
            ReadOnlyCollection<string> memberPaths = e.MemberPaths;
            ReadOnlyCollection<MemberPathChangeUsages> pathChangeUsages = e.MemberPathChangeUsages;
            foreach (string prop in properties)
            {
                // A write lock is taken for each changed property in turn. If a write here raises
                // this event again, the value now passes its check and no further write follows.
                using (context.ContainerWriteLock(geomRef.Container))
                {
                    if (prop == Geom.GeometryImportCadAttributes)
                    {
                        if (!(bool)context.Project.GetProperty(geomRef, Geom.GeometryImportCadAttributes))
                            context.Project.SetProperty(geomRef, Geom.GeometryImportCadAttributes, true);
                    }
                    if (prop == Geom.GeometryImportCadAttributesFilter)
                    {
                        string val = (string)context.Project.GetProperty(geomRef, Geom.GeometryImportCadAttributesFilter);
                        if (!val.Contains("ICEngine"))
                        {
                            val = val + ";ICEngine";
                            context.Project.SetProperty(geomRef, Geom.GeometryImportCadAttributesFilter, val);
                        }
                    }
                    if (prop == Geom.GeometryImportCoordinateSystems)
                    {
                        if (!(bool)context.Project.GetProperty(geomRef, Geom.GeometryImportCoordinateSystems))
                            context.Project.SetProperty(geomRef, Geom.GeometryImportCoordinateSystems, true);
                    }
                }
            }
        }

        /// <summary>
        /// Forces StateInitializationFile to the full install path of WbIceReport.cse whenever that
        /// property changes; the comparison avoids a write when the value already matches. This
        /// differs from the bare file name set by ResetICEngineResultsProperties.
        /// </summary>
        private void resultsRef_EntityModified(object sender, EntityModifiedEventArgs e)
        {

            IFullContext context = e.Context;
            DataReference resultRef = (DataReference)sender;
            string defaultFileName = "WbIceReport.cse";
            string legacyDir = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath;
            legacyDir = legacyDir + Path.DirectorySeparatorChar + "Addins" + Path.DirectorySeparatorChar + "ICEngine" + Path.DirectorySeparatorChar + "CustomizationFiles" + Path.DirectorySeparatorChar + defaultFileName;
            ReadOnlyCollection<string> properties = e.Properties;
            ReadOnlyCollection<PropertyChangeUsages> usages = e.PropertyChangeUsages;
            ReadOnlyCollection<string> memberPaths = e.MemberPaths;
            ReadOnlyCollection<MemberPathChangeUsages> pathChangeUsages = e.MemberPathChangeUsages;
            foreach (string prop in properties)
            {
                if (prop == "StateInitializationFile")
                {

                    using (context.ContainerWriteLock(resultRef.Container))
                    {
                        if ((string)context.Project.GetProperty(resultRef, "StateInitializationFile") != legacyDir)
                        {
                            context.Project.SetProperty(resultRef, "StateInitializationFile", legacyDir);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies key-grid files into the base design point when the design point changes. It acts
        /// only on a Changed action in a write context, with at least one ICE container and an
        /// active design point not named "0". The folder prefix is "DP" plus the design point name,
        /// followed by "-DisplayText-Value" for each non-output parameter; for design point 3 with
        /// one input Speed of 2000 it is DP3-Speed-2000. Each ICE container of simulation type
        /// eICSimulationPortFLow then has its MECH files copied into a KeyGrids folder, with each
        /// copy logged in ICEKeyGridInfo.info. Any exception is printed to the console.
        /// </summary>
        public void ICE_DesignPointChangedHandler(object sender, DesignPointChangedEventArgs args)
        {
            try
            {
                if (args.ActionState == ActionState.Changed)
                {
                    {
                        {
                            {
                                IFullContext ICcontext = null;
                                // Without a write context, ICcontext stays null and the handler
                                // does nothing.
                                if (CurrentContext.IsWriteContext)
                                {
                                    ICcontext = CurrentContext.AsWriteContext;
                                }
                                if (ICcontext != null)
                                {
                                    IDataModel project = ICcontext.Project;
                                    ReadOnlyCollection<DataContainerReference> IceContianerReference = ICcontext.Project.GetContainersByType(ICEContainerName);
                                    if (IceContianerReference.Count < 1)
                                    {
                                        return;
                                    }
                                    string folderName = "DP";
                                    DataReference activeDesignPointQueryReference = GetActiveDesignPointQuery.InvokeAndWait();
                                    // A design point named "0" ends the handler before any folder
                                    // name or file is built.
                                    if (activeDesignPointQueryReference.Name == "0")
                                    {
                                        return;
                                    }
                                    folderName = folderName + activeDesignPointQueryReference.Name;
                                    IEnumerable<DataReference> parametersList = GetAllParametersQuery.InvokeAndWait(ICcontext);
                                    string rpm = "";
                                    string rpmName = "";
                                    // folderName accumulates all non-output parameters, while rpm
                                    // and rpmName end up holding the value and display text of the
                                    // last one visited. With no input parameters both stay empty,
                                    // and the prefix is just DP plus the name.
                                    foreach (DataReference propRef in parametersList)
                                    {
                                        using (ICcontext.ContainerReadLock(propRef.Container))
                                        {
                                            if (!((bool)ICcontext.Project.GetProperty(propRef, "IsOutput")))
                                            {
                                                folderName = folderName + "-" + (string)ICcontext.Project.GetProperty(propRef, "DisplayText");
                                                object val = ICcontext.Project.GetProperty(propRef, "Value");
                                                folderName = folderName + "-" + val.ToString();
                                                rpm = val.ToString();
                                                rpmName = (string)ICcontext.Project.GetProperty(propRef, "DisplayText");
                                            }
                                        }
                                    }
                                    foreach (DataContainerReference IceContRef in ICcontext.Project.GetContainersByType(ICEContainerName))
                                    {
                                        enumICSimulationType SimType = enumICSimulationType.eICSimulationPortFLow;
                                        using (ICcontext.ContainerReadLock(IceContRef))
                                        {
                                            DataReference IceDataRef = ICcontext.Project.GetDataReferencesByType(IceContRef, ICDataProperties.ICEData)[0];
                                            SimType = (enumICSimulationType)ICcontext.Project.GetProperty(IceDataRef, ICDataProperties.ICSimulationType);
                                        }
                                        // Containers of other simulation types are skipped; only
                                        // this type has files copied.
                                        if (SimType == enumICSimulationType.eICSimulationPortFLow)
                                        {
                                            DataReference parentSystemRef = GetSystemReferenceFromContainerReference(ICcontext, IceContRef);
                                            string currentDesignPoint = CurrentContext.AsWriteContext.Project.FileManager.DesignPointWorkDirectoryName;
                                            string parentSystemDirPath = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(CurrentContext.AsWriteContext, IceContRef);
                                            string mechDirPath = CurrentContext.AsWriteContext.Project.FileManager.GetAddinDirectoryPath(currentDesignPoint, parentSystemDirPath, "MECH", false);
                                            // The current design point's MECH files are compared
                                            // against the base design point's MECH files, both
                                            // listed through GetFilesWithoutError.
                                            string[] currentDPFiles = FileSystem.GetFilesWithoutError(mechDirPath);
                                            string baseDirPath = CurrentContext.AsWriteContext.Project.FileManager.GetAddinDirectoryPath(ICcontext.Project.FileManager.BaseDesignPointDirectoryName, parentSystemDirPath, "MECH", false);
                                            string[] baseDPFiles = FileSystem.GetFilesWithoutError(baseDirPath);
                                            // The KeyGrids folder and its info file always live
                                            // under the base design point's ICE folder, whichever
                                            // design point is active.
                                            string iceDirPath = CurrentContext.AsWriteContext.Project.FileManager.GetAddinDirectoryPath(ICcontext.Project.FileManager.BaseDesignPointDirectoryName, parentSystemDirPath, "ICE", true);
                                            iceDirPath = System.IO.Path.Combine(iceDirPath, "KeyGrids");
                                            if (!Directory.Exists(iceDirPath))
                                            {
                                                Directory.CreateDirectory(iceDirPath);
                                            }
                                            string infoFile = "ICEKeyGridInfo.info";
                                            infoFile = Path.Combine(iceDirPath, infoFile);

                                            // File.Create is closed at once, so the empty file's
                                            // handle is released before AppendAllText opens it
                                            // below.
                                            if (!File.Exists(infoFile))
                                            {
                                                File.Create(infoFile).Close();
                                            }
                                            // These labels, including dpParamVale as spelled, are
                                            // written literally into each info record.
                                            string dpNameText = "DPName", dpFileName = "FileName", dpParamVale = "ParamVale", dpParamName = "ParamName";

                                            foreach (string currentFile in currentDPFiles)
                                            {
                                                string fileName = Path.GetFileName(currentFile);
                                                string keyGridFile = folderName + "-" + fileName;
                                                string destFile = Path.Combine(iceDirPath, folderName + "-" + fileName);
                                                System.IO.FileInfo currentFileInfo = FileSystem.GetFileInfo(currentFile);
                                                bool copyFile = false;
                                                foreach (string baseFile in baseDPFiles)
                                                {
                                                    System.IO.FileInfo baseFileInfo = FileSystem.GetFileInfo(baseFile);
                                                    {
                                                        // A current file is skipped when any base file has
                                                        // exactly the same last write time, whatever its
                                                        // name; only files with no timestamp match are
                                                        // copied. With base times T1 and T2, a current file
                                                        // stamped T2 is not copied and one stamped T3 is.
                                                        if (currentFileInfo.LastWriteTime == baseFileInfo.LastWriteTime)
                                                        {
                                                            copyFile = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (!copyFile)
                                                {
                                                    // The copy is named prefix-filename, for example
                                                    // DP3-Speed-2000-mesh.dat, and replaces any earlier
                                                    // copy of that name.
                                                    FileSystem.CopyFile(currentFile, destFile, DuplicateFileResolvePolicy.Replace);

                                                    // Each record is appended with no line break, so
                                                    // records follow one another on one line. For the
                                                    // example above it reads ( ( DPName, DP3 ) (
                                                    // FileName, DP3-Speed-2000-mesh.dat ) ( ParamVale,
                                                    // 2000 ) ( ParamName, Speed )  ).
                                                    string textToWrite = "( " + "( " + dpNameText + ", DP" + activeDesignPointQueryReference.Name + " ) " + "( " + dpFileName + ", " + keyGridFile + " ) " + "( " + dpParamVale + ", " + rpm + " ) " + "( " + dpParamName + ", " + rpmName + " ) ";
                                                    textToWrite += " )";
                                                    File.AppendAllText(infoFile, textToWrite);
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
            catch (System.Exception excep)
            {
                System.Console.WriteLine(excep.ToString());
            }
        }
        /// <summary>
        /// Unloads the I.C. Engine RST addin
        /// </summary>
        /// <param name="context">Context object with the Infrastructure services needed</param>
        public override void Unload(AddinUnloadContext context)
        {
        }
        #endregion

        #region GUI
        /// <summary>
        /// Loads the GUI parts of the addin
        /// </summary>
        /// <param name="context">The gui define context</param>
        public void Load(GuiDefineContext context)
        {
            // Registers all GUI items in this assembly, then an image folder, then three property
            // edit actions.
            context.RegisterAllFromExecutingAssembly();

            // The image folder is first looked for three levels above the assembly, as
            // C:\root\a\Images for C:\root\a\b\c\x.dll. If that does not exist, it is looked for
            // one level higher, as C:\root\Images. When neither exists, the first path is still
            // registered.
            string directoryName = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location))), "Images");
            if (!Directory.Exists(directoryName))
            {
                if (Directory.Exists(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(directoryName)), "Images")))
                {
                    directoryName = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(directoryName)), "Images");
                }
            }

            context.RegisterImageDirectory(directoryName);

            // Edit actions are bound by entity type and property name. The setup's
            // CrankAngleSelector and SolverSettingEditor properties open dialogs, and the ICE
            // data's SetSolverProp property runs a solver operation, all on body activation.
            PropertyEditActionRegistry.RegisterAction("ICESetupData", "CrankAngleSelector", typeof(DisplayCrankAngleSelectionDialogOperation), PropertyEditActionRegistry.ActivationMode.BodyActivate);
            PropertyEditActionRegistry.RegisterAction("ICESetupData", "SolverSettingEditor", typeof(DisplaySolverSettingDialogOperation), PropertyEditActionRegistry.ActivationMode.BodyActivate);
            PropertyEditActionRegistry.RegisterAction("ICEData", "SetSolverProp", typeof(SetICESolverGuiOperation), PropertyEditActionRegistry.ActivationMode.BodyActivate);
        }

        #endregion

        /// <summary>
        /// Builds the required-input lists, the ICE and ICE setup component templates, and the ICE
        /// system template. The ICE template takes no sources. The setup template is given four
        /// input lists: general mesh, field mesh, ForteSMG and no sources, with the counts written
        /// into each RequiredInput.
        /// </summary>
        internal void CreateTemplates(AddinLoadContext context)
        {
            List<RequiredInput> noSources = new List<RequiredInput>();
            List<RequiredInput> meshNeeded = new List<RequiredInput>(new RequiredInput[] { new RequiredInput(Addin.GeneralMeshType, 1) });
            List<RequiredInput> fluenttGridMeshNeeded = new List<RequiredInput>(new RequiredInput[] { new RequiredInput(Addin.TGridMeshType, 1) });
            List<RequiredInput> fluentMaxForeMeshNeeded = new List<RequiredInput>(new RequiredInput[] { new RequiredInput(Addin.FieldMesh, 20) });
            List<RequiredInput> fluentForteSMGMeshNeeded = new List<RequiredInput>(new RequiredInput[] { new RequiredInput(Addin.ForteSMG, 1) });

            // Each lifecycle hook is a command or query type from this assembly. The ICE component
            // outputs ICEData, uses the "ice" image, can be deleted and is not shareable.
            ComponentTemplateRecord iceComponent = context.TemplateRepository.AddComponentTemplate("ICEComponentTemplate").SetRequiredInputTypes(new IEnumerable<RequiredInput>[] { noSources }).SetCreatingCommand(typeof(CreateICEComponentCommand)).SetUpdateCommand(typeof(UpdateICEComponentCommand)).SetComponentPropertyDataQuery(typeof(GetICEComponentPropertiesQuery)).SetComponentStatusQuery(typeof(GetICEComponentStatusQuery)).SetDataSourceListChangedCommand(typeof(ICESourcesChangedCommand)).SetCreateAllProvidesConnectionsToNewSystem(true).SetCanUseTransferDataQuery(typeof(CanTransferICEDataQuery)).SetRefreshCommand(typeof(RefreshICEComponentCommand)).SetDuplicateContainerCommand(typeof(DuplicateICEComponentCommand)).SetResetCommand(typeof(ResetICEComponentCommand)).SetDeletingCommand(typeof(DeleteICEComponentCommand));
            iceComponent.SetOutputTypes(new string[] { "ICEData" }).SetComponentImageName("ice").SetDisplayName("ICE").SetIsDeletable(true).SetIsShareable(false);

            ComponentTemplateRecord icesetupComponent = context.TemplateRepository.AddComponentTemplate("ICESetupComponentTemplate").SetRequiredInputTypes(new IEnumerable<RequiredInput>[] { meshNeeded, fluentMaxForeMeshNeeded, fluentForteSMGMeshNeeded, noSources }).SetCreatingCommand(typeof(CreateICESetupComponentCommand)).SetUpdateCommand(typeof(UpdateICESetupComponentCommand)).SetComponentPropertyDataQuery(typeof(GetICESetupComponentPropertiesQuery)).SetComponentStatusQuery(typeof(GetICESetupComponentStatusQuery)).SetDataSourceListChangedCommand(typeof(ICESetupSourcesChangedCommand)).SetRefreshCommand(typeof(RefreshICESetupComponentCommand)).SetDuplicateContainerCommand(typeof(DuplicateICESetupComponentCommand)).SetResetCommand(typeof(ResetICESetupComponentCommand)).SetDeletingCommand(typeof(DeleteICESetupComponentCommand));
            icesetupComponent.SetOutputTypes(new string[] { "ICESetupData" }).SetComponentImageName("ice").SetDisplayName("ICE Setup").SetIsDeletable(true).SetIsShareable(false);
            // The seven components are added in this order: ICE, Geometry, Mesh, ICE Solver Setup,
            // Setup, Solution, Results. Addin_SystemFullyCreated relies on ICE and ICE Solver
            // Setup sitting at container positions 0 and 3, and the migration treats six
            // components as the older layout.
            context.TemplateRepository.AddSystemTemplate("ICEComponentSystemTemplate").SetToolboxGroup("Analysis Systems").AddComponent(Message.Format("ICE"), "ICEComponentTemplate").AddComponent(Message.Format("Geometry"), "GeometryCellTemplate").AddComponent(Message.Format("Mesh"), "SimulationMeshingModelCellTemplate").AddComponent(Message.Format("ICE Solver Setup"), "ICESetupComponentTemplate").AddComponent(Message.Format("Setup"), "FluentSetupCellTemplate").AddComponent(Message.Format("Solution"), "FluentResultsCellTemplate").AddComponent(Message.Format("Results"), "CFDPostTemplate").SetSystemTypeAbbreviation("ICE").SetDefaultSystemName("ICE").SetToolboxDisplayText("IC Engine (Fluent)").SetImage("ice").SetSystemHelpId("wb2sb_icengineAN");
        }

        #region IPersistencProvider
        /// <summary>
        /// Saves the data to the storage using the scope
        /// </summary>
        /// <param name="storage">The container to store the data</param>
        /// <param name="context">The persistence context</param>
        /// <param name="scope">The persistence scope</param>
        public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
        {
            base.Save(storage, context, scope);
        }

        /// <summary>
        /// Gets the persistence scope for the specified container type
        /// </summary>
        /// <param name="containerType">Type of the container</param>
        /// <returns>Returns the scope for containers to be used</returns>
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            // Every container type gets project storage; the containerType argument is not
            // consulted.
            return PersistenceScope.ProjectStorage;

        }

        /// <summary>
        /// Called when [container load].
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="context">The context.</param>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            // Re-keys the container with Addin.key first. Then, for a system whose name contains
            // "ICE", it copies the report script for Results components, backs up ICE files for
            // the ICE Solver Setup component, and registers the change handlers. The system work
            // keys off the container's system, so it repeats for each container of the same system
            // passed to this method.
            context.ReKeyContainer(reference, key);

            // A container without a master component gives a null system and skips everything
            // after the re-key.
            DataReference systemRef = GetSystemReferenceFromContainerReference(context.CommandContext, reference);

            if (systemRef != null && systemRef.Name.Contains("ICE"))
            {
                List<DataReference> components;
                using (context.CommandContext.ContainerReadLock(systemRef.Container))
                {
                    components = (List<DataReference>)context.Project.GetProperty(systemRef, "Components");
                }
                foreach (DataReference component in components)
                {
                    if (component.Name.Contains("Results"))
                    {
                        DataContainerReference resultsCont = GetContainerForComponentQuery.InvokeAndWait(context.CommandContext, component);
                        DataReference resultsRef;
                        using (context.CommandContext.ContainerReadLock(resultsCont))
                        {
                            resultsRef = context.Project.GetDataReferencesByType(resultsCont, "CFDResults")[0];
                        }
                        CopyICEngineResultsScript(resultsRef, context.CommandContext);
                    }
                    else if (component.Name.Contains("ICE Solver Setup"))
                    {
                        DataContainerReference iceSetupCont = GetContainerForComponentQuery.InvokeAndWait(context.CommandContext, component);
                        DataReference iceSetupRef;
                        using (context.CommandContext.ContainerReadLock(iceSetupCont))
                        {
                            iceSetupRef = context.Project.GetDataReferencesByType(iceSetupCont, ICESetupPropertyNames.ICESetupData)[0];
                            // Here the setup data entity is passed and the backup runs inside the
                            // read lock, unlike CallBackupFileFunction, which passes the ICE
                            // component outside any lock.
                            ICUtility.BackupICEFiles(context.CommandContext, iceSetupCont, iceSetupRef);
                        }
                    }
                }
                this.RegisterICEngineSystemCallbacks(components, context.CommandContext);
            }
            return;
        }

        /// <summary>
        /// Creates the container.
        /// </summary>
        /// <param name="containerType">Type of the container.</param>
        /// <returns></returns>
        public override IDataContainer CreateContainer(string containerType)
        {
            // Every container type is created as a DataObjectContainer, which is the type
            // iceRef_EntityModified casts the container object to.
            return new DataObjectContainer(containerType);
        }

        /// <summary>
        /// Migrates the content of the containers from an older version of the addin to a newer version
        /// </summary>
        /// <param name="context">The persistence context</param>
        /// <param name="scope">The persistence scope</param>
        public override void Migrate(PersistenceContext context, PersistenceScope scope)
        {
            // Only the flag is set here; the actual changes run in
            // EventSource_PersistenceStateChanged when the Load action arrives.
            base.Migrate(context, scope);
            migrationRequired = true;
        }
        #endregion
        /// <summary>
        /// Removes every parameter bound to any property of the entity. The property names are read
        /// under a read lock; then each parameter of each parameterised property is disassociated
        /// and deleted. A failure on one parameter is swallowed and the loop continues with the
        /// next.
        /// </summary>
        public static void clearExistingParameters(IFullContext context, DataReference ICEDataObjectRef, DataContainerReference container)
        {
            DataReference reference = ICEDataObjectRef;
            ICollection<string> properties;
            using (context.ContainerReadLock(container))
            {
                // GetProperties must return this ReadOnlyDictionary type; any other non-null
                // result throws InvalidCastException here.
                properties = ((Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>)context.Project.GetProperties(reference)).Keys;
            }
            foreach (string property in properties)
            {
                if (IsEntityPropertyParameterizedQuery.InvokeAndWait(context, reference, property))
                {
                    DataReferenceSet parameters = GetParametersForEntityPropertyQuery.InvokeAndWait(context, reference, property);
                    foreach (DataReference parameter in parameters)
                    {
                        try
                        {
                            DisassociateParameterCommand.InvokeAndWait(context, parameter, reference, property);
                            DeleteParameterCommand.InvokeAndWait(context, parameter);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the setup entity. First deleteSlaveSystem breaks up a key grid in which this
        /// setup is the slave. Then every listed property is set to an empty collection, 0.0 or an
        /// empty string. Finally the static KeyGridUpdater fields and three ICUtility flags are
        /// reset.
        /// </summary>
        public static void resetICESetupProperties(IFullContext context, DataReference ICEDataObjectRef, DataContainerReference container)
        {
            Dictionary<double, double> dictionary = new Dictionary<double, double>();
            Dictionary<double, int> emptyAngleToModelId = new Dictionary<double, int>();
            Dictionary<double, string> emptyAngleToText = new Dictionary<double, string>();
            Dictionary<string, string> emptyNameToText = new Dictionary<string, string>();
            Dictionary<string, List<double>> emptyNameToValues = new Dictionary<string, List<double>>();
            List<string> list = new List<string>();
            List<double> emptyAngles = new List<double>();
            double num = 0.0;
            // Reads the key-grid type and pair system from the ICESetupData in container, not from
            // ICEDataObjectRef; neither property is among those cleared below.
            deleteSlaveSystem(context, ICEDataObjectRef, container);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.SelectedCrankAngles, emptyAngles);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.UnUsedCrankAngles, emptyAngles);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.CADescription, emptyAngleToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.CAMeshStatus, emptyAngleToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.CAMeshZoneList, emptyAngleToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.CAMeshTopoType, emptyAngleToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.CAMeshSettings, emptyAngleToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.CASkewness, dictionary);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.CAModelId, emptyAngleToModelId);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.CANumElements, dictionary);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.CAMeshFile, emptyAngleToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.DefaultAngle, num);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.BoundaryConditions, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.MonitorSettings, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.PostPlaneImages, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.Injections, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.Sparks, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.BasicSettings, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.SolutionControl, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.PatchSettings, list);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.SpciesData, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.SpeciesModelSettings, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.InitSettings, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.AdditionalQuanities, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.Profiles, list);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.TransientTableFileNames, list);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.ProfileFileNames, list);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.ProfileData, emptyNameToValues);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.UserBCProfileFile, "");
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.IsoSurfaces, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.BasicSettingsForte, "");
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.BoundaryConditionsForte, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.MonitorSettingsForte, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.InjectionSettingsForte, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.SparkSettingsForte, emptyNameToText);
            SetEntityPropertyCommand.InvokeAndWait(ICEDataObjectRef, ICESetupPropertyNames.InitSettingsForte, emptyNameToText);
            // These fields are static, so this reset applies regardless of which system the setup
            // belongs to.
            KeyGridUpdater._isUpdteActive = false;
            KeyGridUpdater._updaterActive = null;
            ICUtility.setbcFileSaved(false);
            ICUtility.setEqnChFlag(false);
            ICUtility.setTimeStepChFlag(false);
        }
        /// <summary>
        /// Acts only when this container's setup is KeyGridSlave and its pair system is alive. The
        /// pair's setup is set to NotInKeyGrid, then the pair system is deleted, and finally this
        /// setup becomes NotInKeyGrid and not duplicate. The pair's property is changed before its
        /// system is deleted.
        /// </summary>
        public static void deleteSlaveSystem(IFullContext context, DataReference ICEDataObjectRef, DataContainerReference container)
        {
            DataReference iceSetupRef;
            using (context.ContainerReadLock(container))
            {
                iceSetupRef = context.Project.GetDataReferencesByType(container, "ICESetupData")[0];
            }
            int keyGridSystemType = (int)GetEntityPropertyQuery.InvokeAndWait(iceSetupRef, ICESetupPropertyNames.KeyGridSytemType);
            if (keyGridSystemType != (int)KeyGridProps.KeyGridSlave)
                return;
            DataReference pairSystemRef = (DataReference)GetEntityPropertyQuery.InvokeAndWait(context, iceSetupRef, ICESetupPropertyNames.PairSystem);
            if (!pairSystemRef.IsAlive)
                return;
            DataContainerReference masterIceSetupContRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, pairSystemRef, "ICE Solver Setup");
            DataReference masterIceSetupRef;
            using (context.ContainerReadLock(masterIceSetupContRef))
            {
                masterIceSetupRef = context.Project.GetDataReferencesByType(masterIceSetupContRef, "ICESetupData")[0];
            }
            SetEntityPropertyCommand.InvokeAndWait(masterIceSetupRef, ICESetupPropertyNames.KeyGridSytemType, (int)KeyGridProps.NotInKeyGrid);
            DeleteSystemCommand.InvokeAndWait(context, pairSystemRef);
            SetEntityPropertyCommand.InvokeAndWait(iceSetupRef, ICESetupPropertyNames.KeyGridSytemType, (int)KeyGridProps.NotInKeyGrid);
            SetEntityPropertyCommand.InvokeAndWait(iceSetupRef, ICESetupPropertyNames.IsDuplicateSystem, false);
        }
        /// <summary>
        /// Deletes the ICE files of the system that owns container. That covers the BackupFiles
        /// folder contents under the base design point's ICE folder, the key-grid folder contents,
        /// the profile file, and every file named in TransientTableFileNames and ProfileFileNames
        /// of the system's ICE Solver Setup.
        /// </summary>
        public static void clearICESetupFiles(IFullContext context, DataReference ICEDataObjectRef, DataContainerReference container)
        {
            DataReference system = GetSystemReferenceFromContainerReference(context, container);
            string parentDir = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            DataContainerReference iceContRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, system, "ICE");
            string parIFilePath = Path.Combine(parentDir, container.BaseName);
            string currentDesignPoint = context.Project.FileManager.DesignPointWorkDirectoryName;
            string globalPath = context.Project.FileManager.GetActiveGlobalAddinDirectoryPath("MECH");
            string iDirPath = context.Project.FileManager.GetAddinDirectoryPath(context.Project.FileManager.BaseDesignPointDirectoryName, parentDir, Addin.AddinName, true);
            string iTempDir = "BackupFiles";
            string iTempDirPath = Path.Combine(iDirPath, iTempDir);
            // Failures on single backup files or subfolders are ignored, and the rest are still
            // removed.
            if (Directory.Exists(iTempDirPath))
            {
                DirectoryInfo d = new DirectoryInfo(iTempDirPath);
                foreach (System.IO.FileInfo file in d.GetFiles())
                {
                    try
                    {
                        file.Delete();
                    }
                    catch
                    {
                    }
                }
                foreach (DirectoryInfo directory in d.GetDirectories())
                {
                    try
                    {
                        directory.Delete(true);
                    }
                    catch
                    {
                    }
                }
            }
            string dirPath = "";
            // The key-grid folder comes from ICUtility.getKeyGridDirectorty. Here a failed delete
            // throws to the caller, unlike the backup loop above, and the remaining steps do not
            // run.
            ICUtility.getKeyGridDirectorty(ref dirPath, context);

            if (Directory.Exists(dirPath))
            {
                DirectoryInfo d = new DirectoryInfo(dirPath);
                foreach (System.IO.FileInfo file in d.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo directory in d.GetDirectories())
                {
                    directory.Delete(true);
                }
            }

            string profileFile = ICUtility.GetProfileFilePath();
            if (File.Exists(profileFile))
                File.Delete(profileFile);

            DataContainerReference containerRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, system, "ICE Solver Setup");
            DataReference refObj;
            using (context.ContainerReadLock(containerRef))
            {
                refObj = context.Project.GetDataReferencesByType(containerRef, ICESetupPropertyNames.ICESetupData)[0];
            }

            List<string> paramList = new List<string>();
            paramList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(refObj, ICESetupPropertyNames.TransientTableFileNames);
            for (int i = 0; i < paramList.Count; i++)
            {
                // Only the file name of each stored path is kept and resolved in the ICE folder,
                // so a stored C:\old\table1.csv is deleted as table1.csv in that folder when
                // present.
                string filePath = ICUtility.GetICEFolderFilePath(Path.GetFileName(paramList[i]));
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            List<string> profileNamesList = new List<string>();
            profileNamesList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(refObj, ICESetupPropertyNames.ProfileFileNames);
            for (int i = 0; i < profileNamesList.Count; i++)
            {
                string filePath = ICUtility.GetICEFolderFilePath(Path.GetFileName(profileNamesList[i]));
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
        }
        /// <summary>
        /// Goes from a container to its master component and then to that component's system; a
        /// container without a master component yields null.
        /// </summary>
        internal static DataReference GetSystemReferenceFromContainerReference(IQueryContext context, DataContainerReference cont)
        {
            DataReference system = null;
            DataReference meshRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, cont);
            if (meshRef != null)
            {
                system = GetSystemForComponentQuery.InvokeAndWait(context, meshRef);
            }
            return system;
        }

        /// <summary>
        /// Returns the container of the first component whose name contains contType, or null if
        /// none does, using the current query context. The match is a substring test in component
        /// order: with the template order, contType "Setup" returns the ICE Solver Setup container,
        /// since it comes before Setup.
        /// </summary>
        internal static DataContainerReference GetContainerReferenceFromSystem(DataReference iSystemRef, string contType)
        {
            DataContainerReference containerReference = null;
            List<DataReference> componentsList;
            using (Melmedex.Core.Commands.CurrentContext.AsQueryContext.ContainerReadLock(iSystemRef.Container))
            {
                componentsList = (List<DataReference>)Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetProperty(iSystemRef, "Components");
            }
            foreach (DataReference component in componentsList)
            {
                if (component.Name.Contains(contType))
                {
                    containerReference = ProjectSchematic.Queries.GetContainerForComponentQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, component);
                    break;
                }
            }

            return containerReference;
        }
        /// <summary>
        /// Falls back to the current command context when none is given, and does nothing if that
        /// is also null. Otherwise it sends the mesh update command with crank angle, mesh option
        /// and settings, then runs ExitGeometry.
        /// </summary>
        internal static void UpdateMeshComponent(DataContainerReference containerRef, string settings, int MeshOption, double iCrankAngle, IProtectedContext context = null)
        {
            if (context == null)
            {
                context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            }
            if (context != null)
            {
                ICESendUpdateCommnadToMesh.InvokeAndWait(context, containerRef, iCrankAngle, MeshOption, settings);
                ExitGeometry(containerRef, context);
            }
        }
        /// <summary>
        /// Finds the system's Geometry container and, when there is one, invokes the geometry
        /// update command by name and waits for it. ExitGeometry runs afterwards in either case,
        /// and exceptions from the update are not caught here.
        /// </summary>
        internal static void UpdateGeomComponent(DataContainerReference containerRef, IProtectedContext context = null)
        {
            if (context == null)
            {
                context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            }
            if (context != null)
            {
                DataReference systemRef = null;
                DataContainerReference geomComponent = null;
                systemRef = GetSystemReferenceFromContainerReference(context, containerRef);
                if (systemRef != null)
                {
                    geomComponent = GetContainerForSystemComponentQuery.InvokeAndWait(context, systemRef, "Geometry");
                }
                ArgumentDictionary dictionary = new ArgumentDictionary();
                dictionary.Add("Container", geomComponent);
                if (geomComponent != null)
                {
                    context.InvokeAsync("DesignModeler.UpdateGeometry", dictionary).Wait();
                }
                ExitGeometry(containerRef, context);
            }
        }
        /// <summary>
        /// Copies UserSettingsFilePath, PreIterationJournal, PostIterationJournal and
        /// UserBCProfileFile from the system's ICEData to its ICESetupData, one query and one
        /// command per property, overwriting the setup's values.
        /// </summary>
        internal void CopyJournalFiles(DataReference systemcontainer, IFullContext context)
        {
            DataContainerReference iceSetupContainer = GetContainerForSystemComponentQuery.InvokeAndWait(context, systemcontainer, "ICE Solver Setup");
            DataContainerReference icefluentContainer = GetContainerForSystemComponentQuery.InvokeAndWait(context, systemcontainer, "ICE");
            DataReference iceData;
            using (context.ContainerReadLock(icefluentContainer))
            {
                iceData = context.Project.GetDataReferencesByType(icefluentContainer, "ICEData")[0];
            }
            DataReference iceSetupData;
            using (context.ContainerReadLock(iceSetupContainer))
            {
                iceSetupData = context.Project.GetDataReferencesByType(iceSetupContainer, "ICESetupData")[0];
            }
            string iSettings = (string)GetEntityPropertyQuery.InvokeAndWait(iceData, "UserSettingsFilePath");
            string iPreJournalFile = (string)GetEntityPropertyQuery.InvokeAndWait(iceData, "PreIterationJournal");
            string iPostJournalFile = (string)GetEntityPropertyQuery.InvokeAndWait(iceData, "PostIterationJournal");
            string iBCFile = (string)GetEntityPropertyQuery.InvokeAndWait(iceData, "UserBCProfileFile");
            SetEntityPropertyCommand.InvokeAndWait(iceSetupData, "UserSettingsFilePath", iSettings);
            SetEntityPropertyCommand.InvokeAndWait(iceSetupData, "PreIterationJournal", iPreJournalFile);
            SetEntityPropertyCommand.InvokeAndWait(iceSetupData, "PostIterationJournal", iPostJournalFile);
            SetEntityPropertyCommand.InvokeAndWait(iceSetupData, "UserBCProfileFile", iBCFile);
        }
        /// <summary>
        /// Same lookup and exit as UpdateGeomComponent, but invokes the parameter update command
        /// with QuantityName DecompCrankAngle and the given angle as QuantityValue.
        /// </summary>
        internal static void UpdateICManagerCA(DataContainerReference containerRef, double iceCA, IProtectedContext context = null)
        {
            if (context == null)
            {
                context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            }
            if (context != null)
            {
                DataReference systemRef = null;
                DataContainerReference geomComponent = null;
                systemRef = GetSystemReferenceFromContainerReference(context, containerRef);
                if (systemRef != null)
                {
                    geomComponent = GetContainerForSystemComponentQuery.InvokeAndWait(context, systemRef, "Geometry");
                }
                ArgumentDictionary dictionary = new ArgumentDictionary();
                dictionary.Add("Container", geomComponent);
                dictionary.Add("QuantityName", "DecompCrankAngle");
                dictionary.Add("QuantityValue", iceCA);
                if (geomComponent != null)
                {
                    context.InvokeAsync("DesignModeler.UpdateICManagerParam", dictionary).Wait();
                }
                ExitGeometry(containerRef, context);
            }
        }
        /// <summary>
        /// Sends ICEDecompGeom with the crank angle and topology type for the container, then runs
        /// ExitGeometry; with no context available nothing happens.
        /// </summary>
        internal static void RedecomposeCA(DataContainerReference containerRef, double iceCA, string iTopoType, IProtectedContext context = null)
        {
            if (context == null)
            {
                context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            }
            if (context != null)
            {
                ICEDecompGeom.InvokeAndWait(context, containerRef, iceCA, iTopoType);
                ExitGeometry(containerRef, context);
            }
        }
        /// <summary>
        /// Invokes the geometry exit command, passing the geometry container under the
        /// GeometryContainer key rather than the Container key the other calls use. Any failure is
        /// swallowed, and without a system or Geometry container nothing is invoked.
        /// </summary>
        internal static void ExitGeometry(DataContainerReference containerRef, IProtectedContext context = null)
        {
            DataReference systemRef = null;
            DataContainerReference geomComponent = null;
            if (context == null)
            {
                context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            }
            if (context != null)
            {
                systemRef = GetSystemReferenceFromContainerReference(context, containerRef);
                if (systemRef != null)
                {
                    geomComponent = GetContainerForSystemComponentQuery.InvokeAndWait(context, systemRef, "Geometry");
                }
                ArgumentDictionary dictionary = new ArgumentDictionary();
                dictionary.Add("GeometryContainer", geomComponent);
                try
                {
                    if (geomComponent != null)
                    {
                        context.InvokeAsync("DesignModeler.Exit", dictionary).Wait();
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Invokes the meshing editor exit command on the system's Mesh container with SaveDatabase
        /// set to true. Failures are swallowed, and nothing runs when no Mesh container is found.
        /// </summary>
        internal static void ExitMesh(DataContainerReference containerRef, IProtectedContext context = null)
        {
            if (context == null)
            {
                context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            }
            if (context != null)
            {
                DataReference systemRef = null;
                DataContainerReference meshComponent = null;
                systemRef = GetSystemReferenceFromContainerReference(context, containerRef);
                if (systemRef != null)
                {
                    meshComponent = GetContainerForSystemComponentQuery.InvokeAndWait(context, systemRef, "Mesh");
                }
                ReadOnlyCollection<DataContainerReference> currentsystemcontainers = new ReadOnlyCollection<DataContainerReference>(new List<DataContainerReference>());
                ArgumentDictionary dictionary = new ArgumentDictionary();
                bool savedatabase = true;
                dictionary.Add("Container", meshComponent);
                dictionary.Add("SaveDatabase", savedatabase);
                try
                {
                    if (meshComponent != null)
                    {
                        context.InvokeAsync("Meshing.ExitMeshingEditor", dictionary).Wait();
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// True only when the selection holds at least one container and every one is of the ICE
        /// setup container type. An empty selection, the first container of another type, or an
        /// exception while reading a type gives false at once.
        /// </summary>
        internal static bool IsICESetupContainerSelected(Melmedex.UI.Views.View view, IReadDataModel project)
        {
            bool selected = false;
            foreach (DataContainerReference item in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(item) == ICESetupContainerName)
                    {
                        selected = true;
                    }
                    else
                    {
                        selected = false;
                        break;
                    }
                }
                catch (System.Exception excep)
                {
                    System.Console.WriteLine(excep.ToString());
                    selected = false;
                    break;
                }
            }
            return selected;
        }
        /// <summary>
        /// True only when TESTBENCH_RUN parses as the integer 1. An empty value returns false
        /// early. A missing variable reaches Convert.ToInt32 as null, which yields 0. Non-numeric
        /// text throws and is caught. Both of the last two cases give false.
        /// </summary>
        internal static bool isTestBench()
        {
            bool isTestBench = false;
            string test_bench_name = System.Environment.GetEnvironmentVariable("TESTBENCH_RUN");
            if (test_bench_name == "")
                return false;
            try
            {
                int test_bench_name_value = System.Convert.ToInt32(test_bench_name);
                if (test_bench_name_value == 1)
                    isTestBench = true;
            }
            catch
            {

            }
            return isTestBench;
        }

    }
}
