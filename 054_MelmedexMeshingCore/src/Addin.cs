/*
 * Registers the meshing addin with the host framework and holds the process-wide state and the
 * static helpers that the addin's commands call. Load registers commands, translations, file
 * types, migration handlers, event handlers and preference handling. Migrate and the registered
 * migration handlers bring older project data up to the current entity layout. Save drives each
 * meshing system's save command under editor locks. Most helpers start from a container of the
 * SimulationModel type, find its SimulationConnection entity and bind it to reach the running
 * editor. Shared state lives in StaticHelper, and much of it is filled only by Load, so Load must
 * run before helpers that read it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Text;

using Melmedex.Meshing.Core.Commands;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.Components.Validation;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Preference.Commands;
using Melmedex.Core.Preference.Queries;
using System.Threading;
using Melmedex.ParameterManager.Queries;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.Preferences;
using Melmedex.Utilities;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.WBDBMigrate;
using Melmedex.Addins.Infrastructure.ApplicationManager;
using Melviren.Meshing.RemoteItf;

using IApplicationClient = Melmedex.Addins.Infrastructure.ApplicationManager.IApplicationClient;
using LoadTimeInitializer = Melmedex.Core.Addins.LoadTimeInitializer;

namespace Melmedex.Meshing.Core
{
    /// <summary>
    /// The framework creates instances of this class, and the constructor publishes each one in
    /// StaticHelper._addinInstance. Every helper below is static and reads shared state from
    /// StaticHelper rather than from an instance. Helpers that use the load context, preference
    /// handler, system handler or design point handler therefore depend on Load having completed
    /// first.
    /// </summary>
    public class Addin : PersistableAddinBase
    {
        #region StaticVariables / Members / Properties
        /// <summary>
        /// Defines StaticHelper Class
        /// </summary>
        internal class StaticHelper
        {
            /// <summary>
            /// StaticHelper holds state shared by the static helpers for the life of the process.
            /// Fields given values in InitStatics exist from the static constructor on. The load
            /// context, system handler, preference handler and design point handler stay null until
            /// Load assigns them. The collections are guarded by lock objects taken inside the
            /// methods that use them, not by this class.
            /// </summary>
            internal static TemplatesData _systemHandler;
            internal static PreferenceHandler prefHandler;
            internal static Addin _addinInstance;
            internal static AddinLoadContext _context;
            internal static DataReference _dsdbRef;
            /// <summary>
            /// Cached result of the MeshFileType lookup, filled on the first successful call of
            /// GetSimFileRef and returned from then on.
            /// </summary>
            internal static DataReference _mshRef;
            internal static DataReference _cadFileRef;
            internal static DataReference _externalLoadRef;
            /// <summary>
            /// The four imported-mesh references are filled lazily by their matching getters, one
            /// file type query each, and reused once a non-null value has been stored.
            /// </summary>
            internal static DataReference _importedCFX_MeshRef;
            internal static DataReference _importedICEM_CFD_MeshRef;
            internal static DataReference _importedFLUENT_MeshRef;
            internal static DataReference _importedPOLYFLOW_MeshRef;
            /// <summary>
            /// Created in Load. IsMechanicalEditorInTerminableBatchMode reads its design point
            /// counters and may set its Reset flag, so that method needs Load to have run.
            /// </summary>
            internal static DesignPointEventHandler _designPointEvtHandler;

            public static string MelmedexWBUCallstackFilePath;
            internal static Dictionary<string, DataContainerReference> _modelProjectDirectories;
            /// <summary>
            /// Starts false in InitStatics and is set true by OnContainerLoad whenever a meshing
            /// container is read back from storage.
            /// </summary>
            public static bool ProjectEverSaved;
            internal static object _mechanicalEditorMessageQueueLock;
            /// <summary>
            /// One queue of editor messages per active design point reference, read and written
            /// only while _mechanicalEditorMessageQueueLock is held.
            /// </summary>
            internal static Dictionary<DataReference, Queue<MechanicalEditorMessageInfo>> _mechanicalEditorMessageQueues;
            /// <summary>
            /// Save holds this lock for the whole time it locks editors and saves every meshing
            /// system.
            /// </summary>
            internal static object MeshingHideLock;
            internal static List<SimulationEventHandlers> ApplicationToAddinEventHandlers;

            /// <summary>
            /// Stores dt and forwards it as an integer argument to the simulation addin's command,
            /// but only when that addin is loaded; otherwise neither the local field nor the remote
            /// side changes. Wait blocks until the command completes, so on return both sides hold
            /// the same type.
            /// </summary>
            internal static void SetDuplicateType(IFullContext context, DuplicateType dt)
            {
                if (ProjectSchematicHelper.IsAddinLoaded(context, "Melmedex.Simulation.Core.Addin"))
                {
                    _DuplicateType = dt;
                    //Invoking query asynchronously to avoid timeOut exceptions.
                    ArgumentDictionary Arguments = new ArgumentDictionary();
                    // The argument sent carries dt as an integer, matching the local field.
                    Arguments.Add("DuplicateType", (int)dt);
                    CommandAsyncResult resultQuery = context.InvokeAsync("Simulation.SetNewDuplicateType", Arguments);
                    resultQuery.Wait();
                }
            }

            /// <summary>
            /// Maps each model container to the parent context last recorded by
            /// UpdateParentContextForJournal; a later call for the same model overwrites the
            /// earlier entry.
            /// </summary>
            internal static Dictionary<DataContainerReference, IProtectedContext> _modelToParentContext = new Dictionary<DataContainerReference, IProtectedContext>();
            public static bool _filteringUI = false;

            public static bool _deletingSolutionCell = false;
            /// <summary>
            /// Starts at None and changes only through SetDuplicateType, which requires the
            /// simulation addin to be loaded.
            /// </summary>
            internal static DuplicateType _DuplicateType = DuplicateType.None;
            internal static bool _DuplicateTypeSpecialMeshScenario = false;
            /// <summary>
            /// Set by HandleParameterDuplicate to the last export result that carried at least one
            /// parameter creation argument, and cleared to null otherwise.
            /// </summary>
            internal static WB2ExportDBResult _exportDBResult = null;
            /// <summary>
            /// Read and written through SetReplaceWithOccurred and HasReplaceWithOccurred.
            /// </summary>
            internal static bool _bReplaceOccured = false;
            internal static bool _bCachedDataDuringDuplicate = false;
            internal static Set<DataContainerReference> _projectDirectoriesToChange = new Set<DataContainerReference>();
            /// <summary>
            /// One AutoResetEvent per container and design point key. The dictionary itself is the
            /// lock object in the three download methods. An entry lives from
            /// PrepareDownloadResultsSynchronizer until WaitForResultsDownloadToComplete removes it
            /// after its wait ends.
            /// </summary>
            public static Dictionary<ResultsDownloadSynchronizerKey, AutoResetEvent> _downloadResultsSynchronizers = new Dictionary<ResultsDownloadSynchronizerKey, AutoResetEvent>();
            public static object FinishSolutionLock = new object();

            //initialize list of replacement parameters
            internal static System.Collections.Generic.List<CreateParameterArgs> _listCreateParamArgs = null;

            /// <summary>
            /// Cached preference value. Load reads it and each preference change refreshes it. It
            /// is also one of the three conditions in ShouldUseApplicationManager, so it is false
            /// before Load runs.
            /// </summary>
            public static bool ShowBetaOptions = false;
            // Should we cause mechanical to upgrade it's System Linking?
            internal static bool ShouldCauseMechanicalToUpgradeMechanicalSystemLinking = false;

            /// <summary>
            /// Created together with ApplicationClient by InitializeApplicationManager and cleared
            /// together by DisposeApplicationManager; null means no manager has been started.
            /// </summary>
            internal static ApplicationManagerService ApplicationManager = null;
            internal static MeshingApplicationClient ApplicationClient = null;
        }
        #endregion

        #region Load / Unload
        // Static Constructor, just to enable tracing begin process. Constructor to be executed only once in the lifetime of the program.
        static Addin()
        {
            DllConfiguration.Load();
            AddinTracing.SetTraceHandler();
            // The static constructor runs once, before the first instance or static member is
            // used, so InitStatics here gives the shared collections and locks their values before
            // Load or any helper touches them.
            InitStatics();
        }

        /// <summary>
        /// Gives the shared dictionaries, the handler list and both lock objects their first
        /// values, and sets ProjectEverSaved to false. The load context and the handler fields are
        /// not set here; Load fills them later.
        /// </summary>
        private static void InitStatics()
        {
            StaticHelper._modelProjectDirectories = new Dictionary<string, DataContainerReference>();
            StaticHelper._mechanicalEditorMessageQueueLock = new object();
            StaticHelper._mechanicalEditorMessageQueues = new Dictionary<DataReference, Queue<MechanicalEditorMessageInfo>>();
            StaticHelper.ApplicationToAddinEventHandlers = new List<SimulationEventHandlers>();
            StaticHelper.ProjectEverSaved = false;
            StaticHelper.MeshingHideLock = new object();
        }

        /// <summary>
        /// Initializes a new instance of the Addin class.
        /// </summary>
        public Addin()
        {
            // Each new instance replaces the stored one, so StaticHelper._addinInstance always
            // refers to the most recently constructed Addin.
            StaticHelper._addinInstance = this;
        }

        /// <summary>
        /// To Load the addin
        /// </summary>
        /// <param name="context">The addin load context</param>
        public override void Load(AddinLoadContext context)
        {
            AddinTracing.SetTraceHandler();
            using (var methodScope = new MethodTracer())
            {
                // Any exception raised while loading is traced and then rethrown unchanged by the
                // catch below. A failed load therefore still fails for the framework, and the
                // exception text is left in the trace.
                try
                {
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Verbose, "Melmedex.Meshing.Core.Commands: Load Started");

                    TranslationFile.LoadTranslation("Addins/Meshing");
                    // The load context must be stored here. FilesToSkipForProjectDuplication later
                    // reaches the project through its root command context, and other helpers
                    // reach the project through it as well.
                    StaticHelper._context = context;
                    context.CommandManager.RegisterAllFromExecutingAssembly();
                    LoadTimeInitializer.RegisterCommandsAndQueries(context);
                    LoadTimeInitializer.LoadTranslation();

                    // Registers the MeshApplicabilityFilterEvaluator type with the generic factory
                    // under the SimulationModel key, so that key resolves to this evaluator.
                    Factory<IApplicabilityEvaluator>.RegisterType(typeof(MeshApplicabilityFilterEvaluator), "Melmedex.Meshing.Core.Addin:SimulationModel");

                    // A project-scope migration handler for mesh systems, built with a localized
                    // description and the two version values shown.
                    context.MigrationManager.RegisterMigrationHandler(new MeshingMigrationHandler("Melmedex.Simulation.Core.Addin:Meshing Migration Handler", Message.Format("This migration handler is used for converting v120 Mesh systems to V121 Mesh systems"),
                                                                                                        PersistenceScope.Project, new System.Version(2, 0, 0, 0), new System.Version(12, 1, 30, 0)));

                    // File type templates are registered before any handler or preference work, so
                    // the file type lookups by name in this class can find them.
                    RegisterFileTypes(context);

                    // Create global static handlers for mechanical events from WB app
                    _entEvtHandler = new EntityEventHandler();
                    // The design point handler is kept in StaticHelper because static helpers read
                    // its counters. The entity, about-to, project-saved and session-exiting
                    // handlers are held in instance fields of this Addin.
                    StaticHelper._designPointEvtHandler = new DesignPointEventHandler();
                    _aboutToEvtHandler = new AboutToEventHandler();
                    _projectSavedEvtHandler = new ProjectSavedEventHandler();
                    _sessionExitingEvtHandler = new SessionExitingEventHandler();

                    // WBDBMigrate
                    _wbdbMigrateHandler = new WBDBMigrate();

                    // Migration handlers for entity type renaming
                    RegisterEntityTypeRenamingMigrationHandlers(context);
                    // The property, attribute and physics-type value renames are registered after
                    // the entity type renames and before the parameter and property-value handlers
                    // below.
                    RegisterPropertyRenameMigrationHandlers(context);
                    RegisterAttributeRenameMigrationHandlers(context);

                    //Migration : FLUENT needs to be renamed to ImportedFluids PhysicsType value
                    RenameFluidsToImportedFluidsInPhysicsType(context);

                    // Register migration handler to allow parameter type mesh size
                    context.MigrationManager.RegisterMigrationHandler(
                        new ParameterAccessAndTypeMigrationHandler(Owned.By<Addin>("ParameterAccessAndTypeMigration"), PersistenceScope.Project, ListOperations.Create(new[] { "Melmedex.Meshing.Core.Addin:SimulationModel" }), new System.Version(3, 0, 3, 0), new System.Version(13, 0, 189, 0)));
                    
                    // Properties and Values are paired by position. ObjectRenaming goes with
                    // ObjectRenamingTypeInMeshing.Off, and ObjectRenamingEnabled and
                    // GroupObjectsBySource each go with false. The two arrays must keep the same
                    // length and order.
                    context.MigrationManager.RegisterMigrationHandler(new MigrationHandlerToModifyEntityProperties(Owned.By<Addin>("MigrateGeneralModelAssemblyProperties"), PersistenceScope.Project, new System.Version(4, 0, 7, 0), new System.Version(16, 0, 20, 0))
                    {
                        ClassType = "GeneralMeshAssemblyProperties",
                        Properties = new string[] { "ObjectRenaming", "ObjectRenamingEnabled", "GroupObjectsBySource" },
                        Values = new object[] { GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing.Off, false, false }
                    });
                    // Registered with the same two version values as the
                    // GeneralMeshAssemblyProperties handler just above.
                    context.MigrationManager.RegisterMigrationHandler(new MigrationHandlerToRegroupRigidTransform(Owned.By<Addin>("RegroupRigidTransform"), PersistenceScope.Project, new System.Version(4, 0, 7, 0), new System.Version(16, 0, 20, 0))
                    {
                    });
                    // Register Migration Handler to handle AssembledModelVersioning
                    context.MigrationManager.RegisterMigrationHandler(new MigrationHandlerToModifyEntityProperties(Owned.By<Addin>("LastAssemblyVersion"),
                        PersistenceScope.Project, new System.Version(4, 0, 9, 0), new System.Version(16, 0, 50, 0))
                    {
                        ClassType = "MeshingImportOptions",
                        Properties = new string[] { "LastAssemblyVersion" },
                        Values = new object[] { 0 }
                    });

                    // Passes the doWBDBMigrate method of the WBDBMigrate instance created earlier
                    // in Load to the migration manager as its resume callback. That instance must
                    // exist before this line runs.
                    Melmedex.WBDBMigrate.Addin.Manager.RegisterCallback(new Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate(_wbdbMigrateHandler.doWBDBMigrate));

                    // load mechanical preferences relevant to workbench.
                    LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, "MeshingPreferences");

                    // Loads the system handler
                    StaticHelper._systemHandler = TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context, Path.Combine(ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/Meshing"), "AnalysisTemplates.xml"));

                    // Query for and cache the preference that controls whether future or sustainment features are shown
                    StaticHelper.ShowBetaOptions = (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsQueryContext, "ShowBetaOptions");

                    // Loads the preference handler
                    StaticHelper.prefHandler = new PreferenceHandler();
                    // The preference map is read from PreferenceMap.xml in the addin's module
                    // root, the same root from which AnalysisTemplates.xml was loaded above.
                    string moduleroot = ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/Meshing");
                    string pref = Path.Combine(moduleroot, "PreferenceMap.xml");
                    StaticHelper.prefHandler.Load(pref);

                    // The handler is attached only after the map has loaded. It pushes changed
                    // preferences into each running editor and refreshes ShowBetaOptions.
                    StaticHelper.prefHandler.PreferencesChanged += prefHandler_PreferencesChanged;

                    // Register for system renaming event for duplicate systems
                    _systemRenameEventObserver = new SystamRenameEventObserver();
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Verbose, "Melmedex.Meshing.Core.Commands: Load Finished");
                }
                catch (Exception e)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
                    throw;
                }
            }
        }

        /// <summary>
        /// Handler for the classes called during Migration
        /// </summary>
        /// <param name="context">The context of the addin migration</param>
        /// <param name="scope">The scope of migration</param>
        public override void Migrate(PersistenceContext context, PersistenceScope scope)
        {
            // For each meshing system read from file, creates any output provider, import options
            // or assembly properties objects that are missing, then copies ModelHash into
            // GeometryHash when only ModelHash was saved. Each step checks for an existing entity
            // first, so it skips objects that are already present.
            // MeshPropertyForMeshMigrationHandler then runs once over the whole project.
            var projectSystems = context.CommandContext.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel");
            foreach (var projectSystem in projectSystems)
            {
                //We'll need to add a MeshingGeneratedMeshOutputProvider if we reading back an old file.
                DataReference modelRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, projectSystem, "MechanicalModel"));
                DataReference generatedMeshOutputProviderRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, projectSystem, "MeshingGeneratedMeshOutputProvider"));
                // Only a system without a MeshingGeneratedMeshOutputProvider gets one, created in
                // the container object stored under MeshingStringConstants.szMagicKey.
                if (generatedMeshOutputProviderRef == null)
                {
                    DataObjectContainer systemContainer = context.CommandContext.Project.GetContainerObject(projectSystem, MeshingStringConstants.szMagicKey) as DataObjectContainer;
                    SimDataModelHelper.CreateDataObject<MeshingGeneratedMeshOutputProvider>(context.CommandContext, "MeshingGeneratedMeshOutputProvider", systemContainer);
                }
                // Same create-if-missing step for the second output provider type, in the same
                // container object.
                DataReference ACMOFileForModelGenerationRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, projectSystem, "GeneratedMeshOutputForAQWAModelProvider"));
                if (ACMOFileForModelGenerationRef == null)
                {
                    DataObjectContainer systemContainer = context.CommandContext.Project.GetContainerObject(projectSystem, MeshingStringConstants.szMagicKey) as DataObjectContainer;
                    SimDataModelHelper.CreateDataObject<Addins.Infrastructure.AssemblyMeshing.GeneratedMeshOutputForAQWAModelProvider>(context.CommandContext, "GeneratedMeshOutputForAQWAModelProvider", systemContainer);
                }
                //If this is an old V130 file, then we have to create a MeshingImportOptions, and the assembled meshing providers
                DataReference meshingImportOptions = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, projectSystem, "MeshingImportOptions"));
                //The "Generated Mesh" doesn't exist & and import option is not around.
                //This is a V130 system - we need to cache upgrade the new meshing objects
                if (meshingImportOptions == null)
                {
                    //First cache up the sources for systems that seem to have upstream "Meshing"
                    //systems.  This is easier to maintain than trying to match specific system types
                    foreach (KeyValuePair<string, List<DataContainerReference>> typeMap in ProjectHierarchyHelpers.GetSourcesForContainer(context.CommandContext, projectSystem))
                    {
                        // Only source entries keyed by MeshingGeneratedMeshOutputProvider are
                        // handled. For each source container in such an entry, one
                        // MeshingImportOptions is created. Its Source points at that source's
                        // provider, and LastAssemblyVersion starts at 0.
                        if (typeMap.Key == "MeshingGeneratedMeshOutputProvider") //must be a meshing system
                        {

                            foreach (DataContainerReference sourceContainer in typeMap.Value)
                            {
                                DataObjectContainer sourceContainerObject = null;
                                // The container object used for the new options is this system's
                                // own, fetched under a read lock on projectSystem.
                                using (context.CommandContext.ContainerReadLock(projectSystem))
                                {
                                    sourceContainerObject = context.Project.GetContainerObject(projectSystem, MeshingStringConstants.szMagicKey) as DataObjectContainer;
                                }
                                // TryFirst gives null when the source has no provider, in which
                                // case Source is set to null.
                                DataReference meshingMeshOutputProviderRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, sourceContainer, "MeshingGeneratedMeshOutputProvider"));
                                MeshingImportOptions newMeshImportOptions = SimDataModelHelper.CreateDataObject<MeshingImportOptions>(context.CommandContext, "MeshingImportOptions", sourceContainerObject);
                                DataModelHelper.SetProperty<DataReference>(context.CommandContext, newMeshImportOptions.GetDataReference(), "Source", meshingMeshOutputProviderRef);
                                DataModelHelper.SetProperty<int>(context.CommandContext, newMeshImportOptions.GetDataReference(), "LastAssemblyVersion", 0);
                            }
                        }
                    }
                    // GeneralMeshAssemblyProperties is created at most once per system. It is
                    // created only when none exists, and the loop breaks after the first source
                    // key that IsExternalConnectionWithImportedMesh accepts.
                    if (ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, projectSystem, "GeneralMeshAssemblyProperties")) == null)
                    {
                        foreach (KeyValuePair<string, List<DataContainerReference>> typeMap in ProjectHierarchyHelpers.GetSourcesForContainer(context.CommandContext, projectSystem))
                        {
                            if (DataTransferHelper.IsExternalConnectionWithImportedMesh(typeMap.Key))
                            {
                                DataObjectContainer containerObjectForSystem = context.CommandContext.Project.GetContainerObject(projectSystem, MeshingStringConstants.szMagicKey) as DataObjectContainer;
                                GeneralMeshAssemblyProperties generalMeshProperties = SimDataModelHelper.CreateDataObject<GeneralMeshAssemblyProperties>(context.CommandContext, "GeneralMeshAssemblyProperties", containerObjectForSystem);

                                // These properties are being set to the most pre-16.0 values for any part of the code that needs this info (and they are marked obsolete)
                                if (modelRef == null)
                                {
                                    // Without a model the new properties object keeps its default
                                    // LengthUnit, and the break still ends the search over
                                    // sources.
                                    break;
                                }
                                string lengthUnit = string.Empty;
                                string unitSystem = DataModelHelper.GetProperty<string>(context.CommandContext, modelRef, "PrototypeUnitSystem");
                                if (!string.IsNullOrEmpty(unitSystem))
                                {
                                    // A known unit system maps to its length unit. A missing or
                                    // unknown one leaves LengthUnit as an empty string, because
                                    // GetLengthUnitForUnitSystem returns an empty string for both
                                    // cases.
                                    lengthUnit = GetLengthUnitForUnitSystem(unitSystem);
                                }
                                DataModelHelper.SetProperty<string>(context.CommandContext, generalMeshProperties.GetDataReference(), "LengthUnit", lengthUnit);

                                break;
                            }
                        }
                    }
                }
                // If GeometryHash is empty and ModelHash is set, ModelHash is copied into
                // GeometryHash. An existing GeometryHash, or two empty values, leaves the model
                // unchanged.
                if (modelRef != null)
                {

                    string fromFileHash = DataModelHelper.GetProperty<string>(context.CommandContext, modelRef, "GeometryHash");
                    if (string.IsNullOrEmpty(fromFileHash))
                    {
                        fromFileHash = DataModelHelper.GetProperty<string>(context.CommandContext, modelRef, "ModelHash");
                        if (!string.IsNullOrEmpty(fromFileHash))
                        {
                            DataModelHelper.SetProperty<string>(context.CommandContext, modelRef, "GeometryHash", fromFileHash);
                        }
                    }
                }
            }
            // Runs once after every system has been handled, with this addin instance passed
            // along.
            MeshPropertyForMeshMigrationHandler.Migrate(context, this);
        }

        /// <summary>
        /// Called when the preference handler reports a change. Only systems whose first
        /// SimulationConnection binds and reports IsRunning receive the new preferences; the others
        /// get nothing here. ShowBetaOptions is read again at the end, whether or not any editor
        /// was running.
        /// </summary>
        void prefHandler_PreferencesChanged(object sender, Addins.Infrastructure.Preferences.PreferencesChangedEventArgs args)
        {
            //  Iterate over all projects systems.
            IEnumerable<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> meshingProjectSystems = args.Context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel");

            foreach (var system in meshingProjectSystems)
            {
                IEnumerable<DataReference> connectionList = ProjectSchematicHelper.GetDataReferencesByType(args.Context, system, "SimulationConnection");
                // Systems with no connection are skipped.
                DataReference connection = ListOperations.TryFirst(connectionList);
                if (connection == null)
                {
                    continue;
                }
                // Connections that cannot be bound are skipped as well.
                SimulationConnection connectionObject = GetSimulationConnectionObject(args.Context, connection);

                if (connectionObject != null && connectionObject.IsRunning())
                {
                    PreferenceHelper.UpdatePreferences(args.Context, connection, args.WB1Preferences);
                }
            }

            StaticHelper.ShowBetaOptions = (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(args.Context, "ShowBetaOptions");
        }

        /// <summary>
        /// To Register the file addin type
        /// </summary>
        /// <param name="context">The addin load context</param>
        private static void RegisterFileTypes(AddinLoadContext context)
        {
            // Mesh Database File
            context.FileTypeRepository.RegisterFileTypeTemplate("MeshFileType", null, Message.Format("Mesh Database File"), "mechanical", null, new string[] { "mshdb" });
            // Only this template passes a handler type, ImportLegacyDatabase, and only
            // MeshFileType above passes a non-null fourth argument. The other templates register a
            // display name and extensions alone.
            context.FileTypeRepository.RegisterFileTypeTemplate("LegacyMeshFileType", null, Message.Format("Importable Mesh File"), null, typeof(ImportLegacyDatabase), new string[] { "cmdb", "meshdat" });
            context.FileTypeRepository.RegisterFileTypeTemplate("MechanicalTransferFileType", null, Message.Format("Mechanical Data Transfer File"), null, null, new string[] { "mtf" });
            context.FileTypeRepository.RegisterFileTypeTemplate("Imported CFX Mesh File Type", null, Message.Format("Imported CFX Mesh File"), null, null, new string[] { "gtm", "cfx" });
            // Several extensions are listed under more than one template name: msh under four,
            // cfx, cdb and cmdb under two each, and poly and neu under three. Every lookup in this
            // class goes by the exact template name string, never by extension.
            context.FileTypeRepository.RegisterFileTypeTemplate("Imported ICEM CFD Mesh File Type", null, Message.Format("Imported ICEM CFD Mesh File"), null, null, new string[] { "cfx", "cfx5", "msh" });
            context.FileTypeRepository.RegisterFileTypeTemplate("Imported FLUENT Mesh File Type", null, Message.Format("Imported FLUENT Mesh File"), null, null, new string[] { "msh", "cas" });
            //*.neu is for *.msh meshes generated by gambit
            context.FileTypeRepository.RegisterFileTypeTemplate("Imported POLYFLOW Mesh File Type", null, Message.Format("Imported POLYFLOW Mesh File"), null, null, new string[] { "msh", "poly", "neu" });

            context.FileTypeRepository.RegisterFileTypeTemplate("MELMEDEXFileType", null, Message.Format("MELMEDEX Input File"), null, null, new string[] { "inp", "dat", "cdb", "mac", "anf" });

            // Simulation Result File for implicit Analysis type
            context.FileTypeRepository.RegisterFileTypeTemplate("MelmedexResultFileType", null, Message.Format("MELMEDEX Result File"),
                        null, null, new string[] { "rst" });

            // ACM Mesh File
            context.FileTypeRepository.RegisterFileTypeTemplate("StandardMeshFileType", null, Message.Format("ACMO Mesh File"), null,
                                   null, new string[] { "acmo" });
            // Fluent Mesh
            context.FileTypeRepository.RegisterFileTypeTemplate("FluentMeshFileType", null, Message.Format("Fluent Mesh File"), null,
                                    null, new string[] { "msh" });
            // MELMEDEX Mesh File
            context.FileTypeRepository.RegisterFileTypeTemplate("MelmedexMeshFileType", null, Message.Format("MELMEDEX Mesh File"), null,
                                      null, new string[] { "cdb" });
            // CAERepresentation Interface File
            context.FileTypeRepository.RegisterFileTypeTemplate("CAERepresentationFileType", null, Message.Format("CAERep File"), null,
                                      null, new string[] { "xml" });
            // CFX Mesh File
            context.FileTypeRepository.RegisterFileTypeTemplate("CMDBMeshFileType", null, Message.Format("CFX Mesh File"), null,
                                          null, new string[] { "cmdb" });
            // Polyflow Mesh File
            context.FileTypeRepository.RegisterFileTypeTemplate("PolyflowMeshFileType", null, Message.Format("POLYFLOW Mesh File"), null,
                                          null, new string[] { "poly", "neu" });

            // Same display name and extensions as PolyflowMeshFileType, registered under a name
            // spelled in capitals. Lookups must use the exact spelling of whichever of the two
            // names they need.
            context.FileTypeRepository.RegisterFileTypeTemplate("POLYFLOWMeshFileType", null, Message.Format("POLYFLOW Mesh File"), null, null, new string[] { "poly", "neu" });
        }

        /// <summary>
        /// Single method to hold all unload logic
        /// to avoid redundant code in dispose, etc.
        /// </summary>
        public override void Unload(AddinUnloadContext context)
        {
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Meshing.Core.Commands: Unload Started");

            // Errors while dropping the observer or unregistering commands are traced and
            // swallowed. Unload therefore always reaches its closing trace line and does not throw
            // from this block.
            try
            {
                _systemRenameEventObserver = null;
                context.CommandManager.UnregisterAllFromExecutingAssembly();
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }

            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Meshing.Core.Commands: Unload Finished");
        }
        #endregion // Load / Unload

        #region distributed GUI

        /// <summary>
        /// Builds the localized licence sentence, one space, and a second localized sentence naming
        /// the validator's log directory. The Simple variant below returns only the first sentence.
        /// </summary>
        internal static string GetDoesntHaveValidLicenseErrorMessage()
        {
            StringBuilder message = new StringBuilder(Message.Format("The Meshing editor does not have a valid license."));
            message.Append(" ");
            message.Append(Message.Format("Please refer the following directory for more information: {0}.", Validator.GetLogDirectoryPath()));
            return message.ToString();
        }

        internal static string GetDoesntHaveValidLicenseErrorMessageSimple()
        {
            return Message.Format("The Meshing editor does not have a valid license.");
        }

        /// <summary>
        /// Closes the editor for every MechanicalModel in every SimulationModel container. A null
        /// context does nothing. Any exception ends the whole loop and is only traced, so
        /// containers after the failing one are not visited.
        /// </summary>
        internal static void CloseAllSimulationWindows(IProtectedContext context)
        {
            try
            {
                if (context != null)
                {
                    IEnumerable<DataContainerReference> meshingContainers = context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel");
                    foreach (var container in meshingContainers)
                    {
                        var meshingModelContainers = ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalModel");
                        foreach (var meshingModel in meshingModelContainers)
                        {
                            ExternalProcessHandlers.CloseSimulationEditor(context, meshingModel.Container);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }
        #endregion

        #region Get_DataReference_AddIn_DataModel
        /// <summary>
        /// To Get the sim file reference
        /// </summary>
        /// <param name="context">The Protected context</param>
        /// <returns>The reference of sim file</returns>
        public static DataReference GetSimFileRef(IProtectedContext context)
        {
            // Looks up MeshFileType and caches it in StaticHelper._mshRef; the assignment
            // expression returns the stored value. A null result is stored as null, so the query
            // runs again on the next call.
            if (StaticHelper._mshRef == null)
                return StaticHelper._mshRef = GetFileTypeQuery.InvokeAndWait(context, "MeshFileType");
            else
                return StaticHelper._mshRef;
        }

        /// <summary>
        /// Unlike the other getters, StandardMeshFileType is queried on every call and never
        /// cached.
        /// </summary>
        public static DataReference GetSimMeshFileRef(IProtectedContext context)
        {
            return GetFileTypeQuery.InvokeAndWait(context, "StandardMeshFileType");
        }

        /// <summary>
        /// To get the imported CFX Mesh file reference
        /// </summary>
        /// <param name="context">The Protected context</param>
        /// <returns>The reference of imported CFX Mesh file</returns>
        public static DataReference GetImportedCFX_MeshFileRef(IProtectedContext context)
        {
            // Cached like GetSimFileRef: the query repeats until it returns a non-null reference,
            // which is then reused for the rest of the process. The ICEM CFD, FLUENT and POLYFLOW
            // getters below follow the same pattern.
            if (StaticHelper._importedCFX_MeshRef == null)
                StaticHelper._importedCFX_MeshRef = GetFileTypeQuery.InvokeAndWait(context, "Imported CFX Mesh File Type");
            return StaticHelper._importedCFX_MeshRef;
        }

        /// <summary>
        /// To get the imported ICEM CFD Mesh file reference
        /// </summary>
        /// <param name="context">The Protected context</param>
        /// <returns>The reference of imported ICEM CFD Mesh file</returns>
        public static DataReference GetImportedICEM_CFD_MeshFileRef(IProtectedContext context)
        {
            if (StaticHelper._importedICEM_CFD_MeshRef == null)
                StaticHelper._importedICEM_CFD_MeshRef = GetFileTypeQuery.InvokeAndWait(context, "Imported ICEM CFD Mesh File Type");
            return StaticHelper._importedICEM_CFD_MeshRef;
        }

        /// <summary>
        /// To get the imported FLUENT Mesh file reference
        /// </summary>
        /// <param name="context">The Protected context</param>
        /// <returns>The reference of imported FLUENT Mesh file</returns>
        public static DataReference GetImportedFLUENT_MeshFileRef(IProtectedContext context)
        {
            if (StaticHelper._importedFLUENT_MeshRef == null)
                StaticHelper._importedFLUENT_MeshRef = GetFileTypeQuery.InvokeAndWait(context, "Imported FLUENT Mesh File Type");
            return StaticHelper._importedFLUENT_MeshRef;
        }

        /// <summary>
        /// To get the imported Polyflow Mesh file reference
        /// </summary>
        /// <param name="context">The Protected context</param>
        /// <returns>The reference of imported Polyflow Mesh file</returns>
        public static DataReference GetImportedPOLYFLOW_MeshFileRef(IProtectedContext context)
        {

            if (StaticHelper._importedPOLYFLOW_MeshRef == null)
                StaticHelper._importedPOLYFLOW_MeshRef = GetFileTypeQuery.InvokeAndWait(context, "Imported POLYFLOW Mesh File Type");
            return StaticHelper._importedPOLYFLOW_MeshRef;
        }

        /// <summary>
        /// To Get the simulation connection object
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="systemRef">The The data reference of system</param>
        /// <param name="container">The reference of container in Project</param>
        /// <returns>The Simulation Connection object</returns>
        public static SimulationConnection GetSimulationConnectionObject(IQueryContext context, DataReference systemRef, DataContainerReference container)
        {
            // Returns null when the container is not of the SimulationModel type or holds no
            // SimulationConnection. Only a found reference is passed on to be bound.
            DataReference connectionRef = GetSimulationConnectionReference(context, systemRef, container);
            if (connectionRef != null)
            {
                return GetSimulationConnectionObject(context, connectionRef);
            }

            return null;
        }

        /// <summary>
        /// To Get the simulation connection object
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="connectionRef">The system connection reference</param>
        /// <returns>The Simulation Connection object</returns>
        public static SimulationConnection GetSimulationConnectionObject(IQueryContext context, DataReference connectionRef)
        {
            // A null reference throws InvalidOperationException instead of returning null, so
            // callers that may have no connection must test for null first, as the other overloads
            // here do. A reference that cannot be bound gives null from TryBind.
            if (connectionRef == null)
            {
                throw new InvalidOperationException(Message.Format("Invalid addin collections manager data reference."));
            }

            SimulationConnection connectionObject = DataModelHelper.TryBind<SimulationConnection>(context, connectionRef);
            return connectionObject;
        }

        /// <summary>
        /// To get the simulation connection object
        /// </summary>
        /// <param name="context">The protected context</param>
        /// <param name="container">The reference of container in Project</param>
        /// <returns>The Simulation Connection object</returns>
        public static SimulationConnection GetSimulationConnectionObject(IProtectedContext context, DataContainerReference container)
        {
            // Resolves the SimulationModel container that feeds the given container through
            // DataSourceHelper.GetSourceContainer, then that container's SimulationConnection
            // entity. A missing model container or a missing entity gives null.
            DataSourceHelper helper = new DataSourceHelper(context);
            DataContainerReference sourceModelContainer = helper.GetSourceContainer(container, "Melmedex.Meshing.Core.Addin:SimulationModel");
            if (sourceModelContainer != null)
            {
                DataReference connectionRef = helper.GetEntity(sourceModelContainer, "SimulationConnection", null);

                if (connectionRef != null)
                {
                    return GetSimulationConnectionObject(context, connectionRef);
                }
            }

            return null;
        }

        /// <summary>
        /// To Get the simulation connection reference
        /// </summary>
        /// <param name="context">The Query Context</param>
        /// <param name="systemRef">The The data reference of system</param>
        /// <param name="container">The reference of container in Project</param>
        /// <returns>The reference of simulation connection</returns>
        public static DataReference GetSimulationConnectionReference(IQueryContext context, DataReference systemRef, DataContainerReference container)
        {
            // Only a container that is itself of the SimulationModel type is searched; other
            // containers are not mapped to a source, unlike the container-only overload above. The
            // lookup runs under a read lock on the model container and returns the first
            // SimulationConnection found, or null.
            DataContainerReference sourceModelContainer = null;
            if (context.Project.GetContainerType(container) == "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                sourceModelContainer = container;
            }
            if (sourceModelContainer != null)
            {
                IEnumerable<DataReference> connectionList = null;
                using (context.ContainerReadLock(sourceModelContainer))
                {
                    connectionList = context.Project.GetDataReferencesByType(sourceModelContainer, "SimulationConnection");
                }

                if (connectionList != null)
                {
                    return ListOperations.TryFirst(connectionList);
                }
            }

            return null;
        }

        /// <summary>
        /// Get the event handler of the simulation
        /// </summary>
        /// <param name="modelContainer">The reference of container in Project</param>
        /// <returns>The simulation event handler</returns>
        public static SimulationEventHandlers GetSimulationEventHandlers(DataContainerReference modelContainer)
        {
            // Uses the current command context rather than one passed in, and returns the
            // connection's handlers only while the connection reports IsRunning; otherwise null.
            SimulationConnection conObj = GetSimulationConnectionObject(CurrentContext.AsCommandContext, modelContainer);

            if (conObj != null && conObj.IsRunning())
            {
                return conObj.ApplicationToAddinEventHandlers;
            }

            return null;
        }


        /// <summary>
        /// Must be called before the download starts. It creates an unsignalled event for this
        /// container and active design point, or resets an existing one. The reset means a signal
        /// left over from an earlier download cannot release the next wait.
        /// </summary>
        public static void PrepareDownloadResultsSynchronizer(IFullContext context, DataContainerReference container)
        {
            ResultsDownloadSynchronizerKey synchronizerKey = GetResultsDownloadSynchronizerKey(context, container);

            lock (StaticHelper._downloadResultsSynchronizers)
            {
                if (StaticHelper._downloadResultsSynchronizers.ContainsKey(synchronizerKey))
                {
                    StaticHelper._downloadResultsSynchronizers[synchronizerKey].Reset();
                }
                else
                {
                    StaticHelper._downloadResultsSynchronizers.Add(synchronizerKey, new AutoResetEvent(false));
                }
            }
        }

        /// <summary>
        /// Releases the waiter for the same container and active design point key. If no prepared
        /// event exists, or the container is null, the signal is dropped. A signal sent before
        /// anyone waits stays set on the AutoResetEvent until the next WaitOne consumes it.
        /// </summary>
        public static void SignalDownloadResultsComplete(IFullContext context, DataContainerReference container)
        {
            ResultsDownloadSynchronizerKey synchronizerKey = GetResultsDownloadSynchronizerKey(context, container);

            lock (StaticHelper._downloadResultsSynchronizers)
            {
                if (container != null && StaticHelper._downloadResultsSynchronizers.ContainsKey(synchronizerKey))
                {
                    StaticHelper._downloadResultsSynchronizers[synchronizerKey].Set();
                }
            }
        }

        /// <summary>
        /// Blocks until the matching signal arrives, then removes the entry, so the next download
        /// has to be prepared again. When there is no prepared entry, or the container is null, it
        /// returns at once without waiting.
        /// </summary>
        public static void WaitForResultsDownloadToComplete(IFullContext context, DataContainerReference container)
        {
            ResultsDownloadSynchronizerKey synchronizerKey = GetResultsDownloadSynchronizerKey(context, container);

            AutoResetEvent synchronizer = null;
            lock (StaticHelper._downloadResultsSynchronizers)
            {
                if (container != null && StaticHelper._downloadResultsSynchronizers.ContainsKey(synchronizerKey))
                {
                    synchronizer = StaticHelper._downloadResultsSynchronizers[synchronizerKey];
                }
            }
            if (synchronizer != null)
            {
                // The event is fetched under the dictionary lock, but WaitOne runs outside that
                // lock. This lets SignalDownloadResultsComplete take the same lock while this
                // thread waits; waiting inside the lock would block the signal.
                synchronizer.WaitOne();
                lock (StaticHelper._downloadResultsSynchronizers)
                {
                    StaticHelper._downloadResultsSynchronizers.Remove(synchronizerKey);
                }
            }
        }

        /// <summary>
        /// The key combines the container with the design point active at the time of the call.
        /// Prepare, signal and wait must therefore run while the same design point is active, or
        /// they will use different events.
        /// </summary>
        private static ResultsDownloadSynchronizerKey GetResultsDownloadSynchronizerKey(IFullContext context, DataContainerReference container)
        {
            DataReference activeDesignPoint = GetActiveDesignPointQuery.InvokeAndWait(context);
            ResultsDownloadSynchronizerKey synchronizerKey = new ResultsDownloadSynchronizerKey(container, activeDesignPoint);
            return synchronizerKey;
        }

        /// <summary>
        /// Get the GeometryHash of a Model data type
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="modelDataRef">The refence of Model data type</param>
        /// <returns>The GeometryHash value</returns>
        public static string GetGeometryHash(IProtectedContext context, DataReference modelDataRef)
        {
            return DataModelHelper.GetProperty<string>(context, modelDataRef, "GeometryHash");
        }

        /// <summary>
        /// Get the GeometryHash of a Model data type
        /// </summary>
        /// <param name="context">The protected context</param>
        /// <param name="modelContainer">The container reference of model</param>
        /// <returns>The GeometryHash value</returns>
        public static string GetGeometryHash(IProtectedContext context, DataContainerReference modelContainer)
        {
            // Finds the MechanicalModel entity for the container through DataSourceHelper and
            // returns its GeometryHash. When there is no model it returns an empty string; the
            // ModelHash pair below follows the same pattern.
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(modelContainer, "MechanicalModel");

            if (modelRef != null)
            {
                return DataModelHelper.GetProperty<string>(context, modelRef, "GeometryHash");
            }
            return string.Empty;
        }

        /// <summary>
        /// Get the ModelHash of a Model data type
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="modelDataRef">The refence of Model data type</param>
        /// <returns>The ModelHash value</returns>
        public static string GetModelHash(IProtectedContext context, DataReference modelDataRef)
        {
            return DataModelHelper.GetProperty<string>(context, modelDataRef, "ModelHash");
        }

        /// <summary>
        /// Get the ModelHash of a Model data type
        /// </summary>
        /// <param name="context">The protected context</param>
        /// <param name="modelContainer">The container reference of model</param>
        /// <returns>The ModelHash value</returns>
        public static string GetModelHash(IProtectedContext context, DataContainerReference modelContainer)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(modelContainer, "MechanicalModel");

            if (modelRef != null)
            {
                return DataModelHelper.GetProperty<string>(context, modelRef, "ModelHash");
            }
            return string.Empty;
        }

        /// <summary>
        /// Get the model hash
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="system">The reference of system</param>
        public static string GetModelHashFromDataRef(IFullContext context, DataReference system)
        {
            // Starts from a system reference instead of a container. When no MechanicalModel is
            // found it returns null rather than the empty string returned by GetModelHash.
            DataReference refData = ProjectHierarchyHelpers.GetSimulationDataReference("MechanicalModel", context, system);
            if (refData != null)
            {
                return DataModelHelper.GetProperty<string>(context, refData, "ModelHash");
            }
            return null;
        }


        /// <summary>
        /// Confirm if there is any upstream external data not consumed 
        /// </summary>
        /// <param name="context">The protected context</param>
        /// <param name="container">The reference of container in Project</param>
        public static bool UnconsumedUpstreamExternalDataExists(IProtectedContext context, DataContainerReference container)
        {
            // Returns true only when at least one upstream container is reported as modified and
            // the given container is itself of the SimulationModel type. An empty result gives
            // false without looking at the container type.
            SourceContainerDictionary readyUpstreamContainers = ProjectSchematicHelper.GetModifiedUpstreamContainers(context, container);

            if (readyUpstreamContainers.Count != 0)
            {
                DataSourceHelper helper = new DataSourceHelper(context);

                if (context.Project.GetContainerType(container) == "Melmedex.Meshing.Core.Addin:SimulationModel")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// To Get the latest geometry from the designModeler
        /// </summary>
        /// <param name="context">The Protected Context</param>
        /// <param name="geomContainer">The container reference of geomtry container</param>
        /// <param name="strPlugInName">The out string reference used for designModeler plugin name</param>
        /// <returns>The string contain path of latest geometry</returns>
        public static string GetLatestGeometryFromDesignModeler(IProtectedContext context, DataContainerReference geomContainer, out string strPlugInName)
        {
            // A null geometry container returns null both as the result and through the out
            // plug-in name, without invoking any command.
            if (geomContainer == null)
            {
                strPlugInName = null;
                return null;
            }

            // The command fills the two Output holders passed in its argument dictionary. Their
            // values are read only after Wait returns, so the method blocks until the command has
            // finished.
            Output<string> geometryFilePath = new Output<string>();
            Output<string> geometryPlugInName = new Output<string>();
            ArgumentDictionary Arguments = new ArgumentDictionary();
            Arguments.Add("Container", geomContainer);
            Arguments.Add("GeometryFilePath", geometryFilePath);
            Arguments.Add("GeometryPlugInName", geometryPlugInName);

            CommandAsyncResult _getGeometryFile = context.InvokeAsync("DesignModeler.GetGeometryFile", Arguments);
            _getGeometryFile.Wait();

            strPlugInName = geometryPlugInName.Get();
            return geometryFilePath.Get();
        }

        /// <summary>
        /// Generate simulation file name
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="modelRef">The data reference of model</param>
        /// <param name="systemId">The reference of system container</param>
        /// <returns>The string of sim file name</returns>
        internal static string GenerateSimFileName(IFullContext context, DataReference modelRef, string systemId)
        {
            // Always uses the .mshdb extension. For systemId "SYS" the result is the global MECH
            // work directory path, a directory separator and "SYS.mshdb", as built by
            // GetUniqueFileName.
            string simFileName = null;
            string extension = null;
            extension = ".mshdb";
            simFileName = GetUniqueFileName(context, modelRef.Container, systemId, extension);
            return simFileName;
        }

        /// <summary>
        /// Get simulation file name
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="modelRef">The data reference of model</param>
        /// <param name="systemId">The reference of system container</param>
        /// <returns>The string of sim file name</returns>
        internal static string GetSimFileName(IFullContext context, DataReference modelRef, string systemId)
        {
            // Prefers the Location stored on the model's File entity. A missing File entity or an
            // empty Location falls back to the generated name from GenerateSimFileName.
            string simFileName = "";

            DataReference simFileRef = DataModelHelper.GetProperty<DataReference>(context, modelRef, "File");
            if (simFileRef != null)
            {
                simFileName = DataModelHelper.GetProperty<string>(context, simFileRef, "Location");
            }

            if (string.IsNullOrEmpty(simFileName))
            {
                simFileName = GenerateSimFileName(context, modelRef, systemId);
            }
            return simFileName;
        }

        internal static string GetUniqueFileName(IFullContext context, DataContainerReference modelContainer, string systemId, string extension)
        {
            // An empty systemId is replaced by the container's system ID. If that lookup returns
            // null, the original systemId is used again. For example, systemId "SYS" with ".mshdb"
            // gives the MECH work directory, a separator and "SYS.mshdb".
            string tempSystemId = systemId;

            if (string.IsNullOrEmpty(systemId))
            {
                tempSystemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelContainer);
            }

            // To handle the cases where the systemId changes, but the client does not know about it.
            if (tempSystemId == null)
            {
                tempSystemId = systemId;
            }

            string _filename = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            string _uniqueFileName = _filename + Path.DirectorySeparatorChar + tempSystemId + extension;

            return _uniqueFileName;
        }
        #endregion // Addin - DataModel

        /// <summary>
        /// To Create the Data Container to add the entity types
        /// </summary>
        /// <param name="type">The string reference of type to be created</param>
        /// <returns>The Data container</returns>
        public static DataObjectContainer CreateDataContainer(string type)
        {
            // Builds an empty container of the given type and registers every entity type defined
            // in the assembly that holds OutputsGeneratedManager. This is the same setup that
            // CreateContainer uses for SimulationModel containers.
            DataObjectContainer Container = new DataObjectContainer(type);
            Container.AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(OutputsGeneratedManager)));
            return Container;
        }

        internal static bool IsRunningDesignPointUpdate(IQueryContext context, DataContainerReference container)
        {
            // Accepts either a SimulationModel container or any container of a system, which is
            // mapped to that system's SimulationModel container. The result is true only when the
            // first SimulationConnection binds and reports IsInDesignPointUpdate; every missing
            // step gives false.
            DataContainerReference sourceModelContainer = null;

            if (context.Project.GetContainerType(container) == "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                sourceModelContainer = container;
            }
            else
            {
                DataReference systemContainer = ProjectHierarchyHelpers.GetSystemForContainer(context, container);
                if (systemContainer != null)
                {
                    sourceModelContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Meshing.Core.Addin:SimulationModel", context, systemContainer);
                }
            }
            if (sourceModelContainer != null)
            {
                DataReference connectionRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, sourceModelContainer, "SimulationConnection"));
                if (connectionRef != null)
                {
                    SimulationConnection connection = GetSimulationConnectionObject(context, connectionRef);
                    return connection != null && connection.IsInDesignPointUpdate;
                }
            }
            return false;
        }

        internal static void ForceRefreshIfNotPreviouslyConsumed(IFullContext context, DataContainerReference dcr)
        {
            // Finds the SimulationModel container of the system that owns dcr. RefreshModel is
            // called only when that container's upstream data has not been consumed before. A
            // system without such a container is left alone.
            DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, dcr);

            DataContainerReference sourceModelRef = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Meshing.Core.Addin:SimulationModel", context, systemRef);

            if ((sourceModelRef != null) && !UIHelpers.IsUpstreamDataPreviouslyConsumed(context, sourceModelRef))
            {
                RefreshModel.Call(context, sourceModelRef, null, true, false);
            }
        }

        /// <summary>
        /// Returns the imported mesh file and its type only for a SimulationModel container whose
        /// SystemTypeObject has analysis type "Any" or null, physics type "ImportedFluids", and one
        /// of the four listed solver names, compared in upper case. In every other case it returns
        /// null, with type left at MeshFileType.Unknown.
        /// </summary>
        internal static DataReference GetImportedMesh(DataContainerReference model, IQueryContext context, out MeshFileType type)
        {
            type = MeshFileType.Unknown;
            if ((model == null) ||
                (context == null))
            {
                return null;
            }
            if (!context.Project.GetContainerType(model).Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                return null;
            }

            DataObjectContainer containerObject = null;
            try
            {
                containerObject = (DataObjectContainer)context.Project.GetContainerObject(model, MeshingStringConstants.szMagicKey);
            }
            catch (Exception)
            {
                // addin migration isn't always run the first time through, so this exception will not be relevant
            }
            if (containerObject == null)
            {
                return null;
            }
            // GetDataObject returns the first SystemTypeObject in enumeration order, so a
            // container holding several uses the first one found.
            SystemTypeObject analysisCombinationObject = GetDataObject<SystemTypeObject>(containerObject);
            if (analysisCombinationObject != null)
            {
                if (analysisCombinationObject.AnalysisType == "Any" || analysisCombinationObject.AnalysisType == null)
                {
                    if (analysisCombinationObject.PhysicsType == "ImportedFluids")
                    {
                        string solverType = analysisCombinationObject.SolverType.ToUpperInvariant();
                        if (solverType == "ANY" || solverType == "FLUENT" || solverType == "CFX" || solverType == "POLYFLOW")
                        {
                            IEnumerable<DataReference> meshingMeshList = null;
                            using (context.ContainerReadLock(model))
                            {
                                meshingMeshList = context.Project.GetDataReferencesByType(model, "MeshingMesh");
                            }
                            if (!ListOperations.IsEmpty(meshingMeshList))
                            {
                                // Only the first MeshingMesh entity is read. Its ImportedMeshFile
                                // must be set for a result, and only in that case is its
                                // ImportedMeshFileType copied to the out parameter.
                                DataReference meshingMeshRef = ListOperations.First(meshingMeshList);
                                if (meshingMeshRef != null)
                                {
                                    DataReference mesh = DataModelHelper.GetProperty<DataReference>(context, meshingMeshRef, "ImportedMeshFile");
                                    if (mesh != null)
                                    {
                                        type = DataModelHelper.GetProperty<Commands.MeshFileType>(context, meshingMeshRef, "ImportedMeshFileType");
                                        return mesh;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unregisters the ACMOFile and PMDBFile referenced by an output provider. Both references
        /// must be present, or nothing is done at all. Each file is then handled on its own, and
        /// only if its Location names a file that exists on disk.
        /// </summary>
        internal static void ClearModelAssemblyFiles(IFullContext context, DataObjectContainer containerObject, DataObject outputProvider)
        {
            // Nothing is done without an output provider.
            if (outputProvider == null)
            {
                return;
            }
            DataReference acmoFileRef = DataModelHelper.GetProperty<DataReference>(context, outputProvider.GetDataReference(), "ACMOFile");
            DataReference pmdbFileRef = DataModelHelper.GetProperty<DataReference>(context, outputProvider.GetDataReference(), "PMDBFile");
            if (acmoFileRef == null ||
                pmdbFileRef == null)
            {
                return;
            }
            //Unregister the ACMO file
            string pathForFile = DataModelHelper.GetProperty<string>(context, acmoFileRef, "Location");
            if (!string.IsNullOrEmpty(pathForFile) && File.Exists(pathForFile))
            {
                // The file is detached from the container, then unregistered, and only then is the
                // provider property set to null. The provider therefore stops pointing at the file
                // once the file is gone from the registry.
                DisassociateFileWithContainerCommand.InvokeAndWait(context, acmoFileRef, containerObject.ContainerReference);
                UnregisterFileCommand.InvokeAndWait(context, acmoFileRef, true, true);
                DataModelHelper.SetProperty<ValueType>(context, outputProvider.GetDataReference(), "ACMOFile", null);
            }
            //Unregister the PMDB file
            pathForFile = DataModelHelper.GetProperty<string>(context, pmdbFileRef, "Location");
            if (!string.IsNullOrEmpty(pathForFile) && File.Exists(pathForFile))
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, pmdbFileRef, containerObject.ContainerReference);
                UnregisterFileCommand.InvokeAndWait(context, pmdbFileRef, true, true);
                DataModelHelper.SetProperty<ValueType>(context, outputProvider.GetDataReference(), "PMDBFile", null);
            }
        }

        public static bool IsItAnImportedMesh(DataContainerReference model, IQueryContext context)
        {
            MeshFileType type = MeshFileType.Unknown;
            return (GetImportedMesh(model, context, out type) != null);
        }

        /// <summary>
        /// Returns false for a container that is not of the SimulationModel type, for one with no
        /// MechanicalModel, or when ModelId is -1. Any other ModelId counts as valid geometry.
        /// </summary>
        internal static bool HasValidGeometry(IFullContext context, DataContainerReference containerRef)
        {
            DataContainerReference sourceModelContainer = null;
            if (context.Project.GetContainerType(containerRef) == "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                sourceModelContainer = containerRef;
            }
            else
            {
                return false;
            }

            IEnumerable<DataReference> geometryModelList = ProjectSchematicHelper.GetDataReferencesByType(context, sourceModelContainer, "MechanicalModel");

            DataReference geometryModelRef = ListOperations.TryFirst(geometryModelList);
            if (geometryModelRef == null)
            {
                return false;
            }

            int meshModelId = DataModelHelper.GetProperty<int>(context, geometryModelRef, "ModelId");
            if (meshModelId == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts from a system reference and tests PrototypeId instead of ModelId. A missing
        /// model, or a PrototypeId of -1, gives false.
        /// </summary>
        internal static bool IsGeometryAttached(IProtectedContext context, DataReference system)
        {
            DataReference mechanicalModelRef = ProjectHierarchyHelpers.GetSimulationDataReference("MechanicalModel", context, system);
            return ((mechanicalModelRef != null) && (DataModelHelper.GetProperty<int>(context, mechanicalModelRef, "PrototypeId") != -1));
        }

        /// <summary>
        /// To Update the system caption in the model
        /// </summary>
        /// <param name="context">The protected context</param>
        /// <param name="eventInfo">The event information</param>
        public static void UpdateSystemCaption(IProtectedContext context, IEvent eventInfo)
        {
            // Expects a StandardDataEvent whose Entity data has a Components list. A null context,
            // another event type, or an entity without Components returns quietly. If several
            // components are SimulationModel containers, the last one in the list is kept, and
            // only its caption is updated.
            if (context == null)
            {
                return;
            }
            StandardDataEvent evInfo = eventInfo as StandardDataEvent;
            if (evInfo == (StandardEvent)null)
            {
                return;
            }
            DataReference cell = evInfo.GetData("Entity") as DataReference;
            DataContainerReference cellContainer = null;
            DataContainerReference sharedSystemContainer = null;
            List<DataReference> models = DataModelHelper.GetProperty<List<DataReference>>(context, cell, "Components");
            if (models == null)
            {
                return;
            }

            foreach (var model in models)
            {
                cellContainer = DataModelHelper.GetProperty<DataContainerReference>(context, model, "DataContainer");
                if (context.Project.GetContainerType(cellContainer) == "Melmedex.Meshing.Core.Addin:SimulationModel")
                {
                    sharedSystemContainer = cellContainer;
                }
            }

            if (sharedSystemContainer != null)
            {
                CellUIDisplayHelper.UpdateSystemCaptionInModel(context, sharedSystemContainer);
            }
        }

        /// <summary>
        /// To Get the data object from Data container
        /// </summary>
        /// <typeparam name="ObjectType">The object structure</typeparam>
        /// <param name="container">The data object container</param>
        public static ObjectType GetDataObject<ObjectType>(DataObjectContainer container) where ObjectType : DataObject
        {
            // Linear scan that returns the first object of the requested type in enumeration
            // order. default(ObjectType) is null for this class-constrained type, so no match
            // gives null.
            IEnumerable<DataObject> dataObjects = container.GetAllDataObjects();

            foreach (DataObject obj in dataObjects)
            {
                if (obj is ObjectType)
                {
                    return obj as ObjectType;
                }
            }
            return default(ObjectType);
        }

        /// <summary>
        /// To Get the data object from Data container
        /// </summary>
        /// <typeparam name="ObjectType">The object structure</typeparam>
        /// <param name="container">The data object container</param>
        /// <param name="strName">The name of object</param>
        public static ObjectType GetDataObject<ObjectType>(DataObjectContainer container, string strName) where ObjectType : DataObject
        {
            // Same scan, with an exact, case-sensitive match on Name as an extra condition.
            IEnumerable<DataObject> dataObjects = container.GetAllDataObjects();

            foreach (DataObject obj in dataObjects)
            {
                if (obj is ObjectType && obj.Name == strName)
                {
                    return obj as ObjectType;
                }
            }
            return default(ObjectType);
        }

        #region private VariableDeclations
        private EntityEventHandler _entEvtHandler;
        /// <summary>
        /// Created in Load and set back to null at the start of Unload.
        /// </summary>
        private SystamRenameEventObserver _systemRenameEventObserver;
        private AboutToEventHandler _aboutToEvtHandler;
        private ProjectSavedEventHandler _projectSavedEvtHandler;
        private SessionExitingEventHandler _sessionExitingEvtHandler;
        internal WBDBMigrate _wbdbMigrateHandler;
        #endregion

        internal static SystemClass GetSystemClass2(Melmedex.ProjectSchematic.SystemPropertyDictionary AllSystemProperties)
        {
            SystemClass systemClass = null;
            systemClass = TemplatePropertyRetriever.GetSystemClass(AllSystemProperties);
            return systemClass;
        }

        /// <summary>
        /// Copies the analysis, physics and solver types from systemClass and sets the entity type
        /// names to fixed values. Id receives name, while both SystemName and SystemID receive
        /// systemID. SystemTypeCombination comes from the template retriever, and the delimited
        /// form is stored as passed in.
        /// </summary>
        internal static void InitSystemTypeObject(IFullContext context, SystemClass systemClass, string delimitedSystemTypeCominbation, SystemTypeObject systemTypeObject, string name, string systemID)
        {
            string templateName = TemplatePropertyRetriever.GetSystemTypeCombination(systemClass);

            // Initilize:
            systemTypeObject.AnalysisType = systemClass.Property("AnalysisType");
            systemTypeObject.PhysicsType = systemClass.Property("PhysicsType");
            systemTypeObject.SolverType = systemClass.Property("SolverType");
            systemTypeObject.Id = name;
            systemTypeObject.SystemTypeCombination = templateName;
            systemTypeObject.DelimitedSystemTypeCominbation = delimitedSystemTypeCominbation;
            systemTypeObject.SetupEntityType = "SimulationSetup";
            systemTypeObject.SolutionEntityType = "SimulationSolution";
            systemTypeObject.ResultsEntityType = "SimulationResults";
            systemTypeObject.SetupDataEntityType = "MechanicalSetup";
            systemTypeObject.SolutionDataEntityType = "MechanicalSolution";
            systemTypeObject.ResultsDataEntityType = "MechanicalResults";
            systemTypeObject.SystemName = systemID;
            systemTypeObject.SystemID = systemID;
        }

        /// <summary>
        /// Finds the SimulationModel container for the given container, then goes through its
        /// Geometry connections and sends the first usable CAD path to the editor through
        /// MeshingApplicationApi. If resolving the source container throws, or no
        /// ContainerConnections entity binds, the method returns without any change.
        /// </summary>
        internal static void UpdateCADFilePath(IFullContext context, DataContainerReference containerRef)
        {
            DataContainerReference sourceModelContainer = null;
            if (context.Project.GetContainerType(containerRef) == "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                sourceModelContainer = containerRef;
            }
            else
            {
                try
                {
                    DataSourceHelper helper = new DataSourceHelper(context);
                    sourceModelContainer = helper.GetSourceContainer(containerRef, "Melmedex.Meshing.Core.Addin:SimulationModel");
                }
                catch (Exception)
                {
                    return;
                }
            }

            DataReference containerConnectionRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, sourceModelContainer, "ContainerConnections"));
            Melmedex.Meshing.Core.DataModel.ContainerConnections containerConnection = DataModelHelper.TryBind<Melmedex.Meshing.Core.DataModel.ContainerConnections>(context, containerConnectionRef);
            if (containerConnection == null)
            {
                return;
            }
            Set<Melmedex.Meshing.Core.DataModel.Connection> connectionSet = containerConnection.BuildConnectionSet();

            foreach (Melmedex.Meshing.Core.DataModel.Connection connection in connectionSet)
            {
                // Only Geometry connections are considered. The first one that produces a path
                // ends the method, so later connections are never visited.
                if (connection.dataType == "Geometry")
                {
                    DataSourceHelper helper = new DataSourceHelper(context);

                    // Get Connection Data Object (Target Object)
                    DataReference connectionRef = helper.GetEntity(containerRef, "SimulationConnection");

                    DataReference data = TransferDataHelper.RetrieveData(context, connection.upstreamEntity, connection.connectionGuid);
                    if (data.BaseName.Equals("GeometryDataObject"))
                    {
                        // After Replace with should always get the Geo lcoation from DM
                        string PlugInName;
                        string latestLocation = GetLatestGeometryFromDesignModeler(context, data.Container, out PlugInName);
                        // An empty path from GetLatestGeometryFromDesignModeler does not end the
                        // method; the loop moves on to the next connection.
                        if (String.IsNullOrEmpty(latestLocation))
                        {
                            continue;
                        }

                        SimulationConnection conObj = GetSimulationConnectionObject(context, connectionRef);
                        conObj.MeshingApplicationApi.UpdateCADFilePath(latestLocation, PlugInName);
                        return;
                    }
                    else if (data.BaseName.Equals("FEMGeometryDataObject"))
                    {
                        // For FEMGeometryDataObject data, the Location of the faceted geometry
                        // file is sent with an empty plug-in name, and only if that file exists on
                        // disk. Otherwise the loop continues.
                        DataReference facetedGeomRef = DataModelHelper.GetProperty<DataReference>(context, data, "FacetedGeometry");
                        string pathLocation = DataModelHelper.GetProperty<string>(context, facetedGeomRef, "Location");
                        if (File.Exists(pathLocation))
                        {
                            SimulationConnection conObj = GetSimulationConnectionObject(context, connectionRef);
                            conObj.MeshingApplicationApi.UpdateCADFilePath(pathLocation, String.Empty);
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Keeps the result only when it lists at least one parameter to create. A null result or
        /// an empty list clears the stored value, so StaticHelper._exportDBResult is either null or
        /// holds a result with arguments.
        /// </summary>
        internal static void HandleParameterDuplicate(WB2ExportDBResult result)
        {
            if (result != null
                && result.ListCreateParameterArgs.Count > 0)
            {
                StaticHelper._exportDBResult = result;
                return;
            }
            StaticHelper._exportDBResult = null;
            return;
        }

        #region Dependent Connections
        /// <summary>
        /// Method to get the data object of simulation connection from the model of source system
        /// </summary>
        /// <param name="context">The Command Context</param>
        /// <param name="UpstreamContainerMap">Upstream container of dependent containers</param>
        /// <returns>The simulation connection properties of source system</returns>
        internal static SimulationConnection GetConnectionObjectFromModel(IFullContext context,
            Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool bFromSource)
        {
            return GetConnectionObject(context, UpstreamContainerMap, "Melmedex.Meshing.Core.Addin:SimulationModel", bFromSource);
        }

        /// <summary>
        /// Method to get the data object of simulation connection
        /// </summary>
        /// <param name="context">The Command Context</param>
        /// <param name="UpstreamContainerMap">Upstream container of dependent containers</param>
        /// <param name="containerType">type of container to get to connection object</param>
        /// <returns>The simulation connection properties of source system</returns>
        private static SimulationConnection GetConnectionObject(IFullContext context, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, string containerType, bool bFromSource)
        {
            // bFromSource chooses the key side or the value side of each pair. The first container
            // whose type equals containerType decides the result, and dictionary enumeration order
            // decides which pair counts as first. No match gives null.
            foreach (KeyValuePair<DataContainerReference, DataContainerReference> connection in UpstreamContainerMap)
            {
                DataContainerReference container = null;
                if (bFromSource)
                {
                    container = connection.Key;
                }
                else
                {
                    container = connection.Value;
                }
                string curContainerType = context.Project.GetContainerType(container);
                if (containerType == curContainerType)
                {
                    DataSourceHelper helper = new DataSourceHelper(context);
                    DataReference connectionRef = helper.GetEntity(container, "SimulationConnection");
                    SimulationConnection sourceCon = GetSimulationConnectionObject(context, connectionRef);
                    return sourceCon;
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Reads the first value under PhysicsType and falls back to Physics when that key is
        /// missing or its list is empty; with neither, it returns an empty string. For example, a
        /// dictionary holding only Physics = ["Structural"] gives "Structural".
        /// </summary>
        internal static string GetPhysicsType(SystemPropertyDictionary AllSystemProperties)
        {
            if (AllSystemProperties.ContainsKey("PhysicsType") && !ListOperations.IsEmpty(AllSystemProperties["PhysicsType"]))
            {
                return AllSystemProperties["PhysicsType"][0];
            }
            else if (AllSystemProperties.ContainsKey("Physics") && !ListOperations.IsEmpty(AllSystemProperties["Physics"]))
            {
                return AllSystemProperties["Physics"][0];
            }
            return string.Empty;
        }

        internal static string GetAnalysisType(SystemPropertyDictionary AllSystemProperties)
        {
            if (AllSystemProperties.ContainsKey("AnalysisType") && !ListOperations.IsEmpty(AllSystemProperties["AnalysisType"]))
            {
                return AllSystemProperties["AnalysisType"][0];
            }
            return string.Empty;
        }

        /// <summary>
        /// Same pattern as GetPhysicsType, with SolverType first and Solver as the fallback key.
        /// </summary>
        internal static string GetSolverType(SystemPropertyDictionary AllSystemProperties)
        {
            if (AllSystemProperties.ContainsKey("SolverType") && !ListOperations.IsEmpty(AllSystemProperties["SolverType"]))
            {
                return AllSystemProperties["SolverType"][0];
            }
            else if (AllSystemProperties.ContainsKey("Solver") && !ListOperations.IsEmpty(AllSystemProperties["Solver"]))
            {
                return AllSystemProperties["Solver"][0];
            }
            return string.Empty;
        }

        /// <summary>
        /// Only one key is read here, with no fallback; a missing or empty list gives an empty
        /// string.
        /// </summary>
        internal static string GetUniqueSystemDir(SystemPropertyDictionary AllSystemProperties)
        {
            if (AllSystemProperties.ContainsKey("UniqueSystemDirectoryName") && !ListOperations.IsEmpty(AllSystemProperties["UniqueSystemDirectoryName"]))
                return AllSystemProperties["UniqueSystemDirectoryName"][0];
            return string.Empty;
        }

        /// <summary>
        /// With a context, it clears the caption and cell ID of every SimulationModel container
        /// that takes part in any system using the given model container; a non-model container
        /// returns early. Without a context, it clears only the given container. Every exception is
        /// swallowed, so the cleanup stops silently at the first failure.
        /// </summary>
        internal static void DoCleanupForMechanicalClose(IProtectedContext context, DataContainerReference Container)
        {
            try
            {
                if (context != null)
                {
                    DataContainerReference sourceModelContainer = null;
                    if (context.Project.GetContainerType(Container).Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
                    {
                        sourceModelContainer = Container;
                    }
                    else
                    {
                        return;
                    }
                    ReadOnlyCollection<DataReference> dependentSystems = GetComponentsForContainerQuery.InvokeAndWait(context, sourceModelContainer, true);

                    foreach (var systemParticipant in dependentSystems)
                    {
                        DataReference system = GetSystemFromCell(context, systemParticipant);
                        var participatingContainers = DataModelHelper.GetProperty<IEnumerable<DataReference>>(context, system, "Components");
                        foreach (var container in participatingContainers)
                        {
                            DataContainerReference containerRef = DataModelHelper.GetProperty<DataContainerReference>(context, container, "DataContainer");
                            string containerType = context.Project.GetContainerType(containerRef);
                            if (containerType == "Melmedex.Meshing.Core.Addin:SimulationModel")
                            {
                                //Clearing the Caption in model
                                CellUIDisplayHelper.RemoveCaption(containerRef);
                                //Clearing the Cell Id in model
                                CellUIDisplayHelper.RemoveCellID(containerRef);
                            }

                        }
                    }
                }
                else
                {
                    //Clearing the Caption in model
                    CellUIDisplayHelper.RemoveCaption(Container);
                    //Clearing the Cell Id in model
                    CellUIDisplayHelper.RemoveCellID(Container);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// To Get system data reference for containing the cell
        /// </summary>
        /// <param name="context">The Protected Context</param>
        /// <param name="cell">The data reference for cell</param>
        /// <returns>The Data reference of System</returns>
        public static DataReference GetSystemFromCell(IProtectedContext context, DataReference cell)
        {
            // Scans every System entity in the schematic's static container and returns the first
            // whose Components contain the cell, compared with Equals. A cell that belongs to no
            // system gives null.
            DataContainerReference sc = context.Project.GetStaticContainer(Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> systems = ProjectSchematicHelper.GetDataReferencesByType(context, sc, "System");
            foreach (var sys in systems)
            {
                IEnumerable<DataReference> cells = DataModelHelper.GetProperty<IEnumerable<DataReference>>(context, sys, "Components");
                foreach (var cell2 in cells)
                {
                    if (cell2.Equals(cell))
                    {

                        return sys;
                    }
                }
            }
            return null;
        }

        private void RegisterEntityTypeRenamingMigrationHandlers(AddinLoadContext context)
        {
            // Registers three project-scope entity type renames, all with the same target model
            // and framework versions: SimulationSystemType to MechanicalSystemType (in meshing and
            // geometry containers), SimulationModel to MechanicalModel, and SimulationGeneralMesh
            // to MechanicalMeshFile.
            const string meshingSystemEntityMigrationName = "Melmedex.Meshing.Core.Addin:MeshingSystemEntityMigration";
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandlerForEntityTypeRename(meshingSystemEntityMigrationName, PersistenceScope.Project,
                ListOperations.Create(new[] { "Melmedex.Meshing.Core.Addin:SimulationModel", "Melmedex.DesignModeler.Core.Addin:Geometry" }), "SimulationSystemType", "MechanicalSystemType")
            {
                TargetPersistableModelVersion = new Version(3, 0, 0, 0),
                TargetFrameworkVersion = new Version(12, 1, 106, 0)
            });

            const string meshingModelEntityMigrationName = "Melmedex.Meshing.Core.Addin:MeshingModelEntityMigration";
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandlerForEntityTypeRename(meshingModelEntityMigrationName, PersistenceScope.Project,
                ListOperations.Create(new[] { "Melmedex.Meshing.Core.Addin:SimulationModel" }), "SimulationModel", "MechanicalModel")
            {
                TargetPersistableModelVersion = new Version(3, 0, 0, 0),
                TargetFrameworkVersion = new Version(12, 1, 106, 0)
            });

            const string meshingMeshFileEntityMigrationName = "Melmedex.Meshing.Core.Addin:MeshingMeshFileEntityMigration";
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandlerForEntityTypeRename(meshingMeshFileEntityMigrationName, PersistenceScope.Project,
                ListOperations.Create(new[] { "Melmedex.Meshing.Core.Addin:SimulationModel" }), "SimulationGeneralMesh", "MechanicalMeshFile")
            {
                TargetPersistableModelVersion = new Version(3, 0, 0, 0),
                TargetFrameworkVersion = new Version(12, 1, 106, 0)
            });
        }

        private void RegisterPropertyRenameMigrationHandlers(AddinLoadContext context)
        {
            // Two property renames, each with its own target versions: MeshFile to TransferFile on
            // MechanicalMeshFile at project scope, and Name to Id on MechanicalSystemType at
            // document scope. Each handler has its rename added before it is registered.
            const string mshFileInMechanicalMeshFilePropertyHandler = "Melmedex.Meshing.Core.Addin:RenameMeshFileProperty";
            var migration = new EntityPropertyMigrationHandler(mshFileInMechanicalMeshFilePropertyHandler,
                                @"Rename the MeshFile property to TransferFile on the MechanicalMeshFile data entity", PersistenceScope.Project,
                                                    ListOperations.Create(new[] { "Melmedex.Meshing.Core.Addin:SimulationModel" }), "MechanicalMeshFile")
            {
                TargetPersistableModelVersion = new Version(3, 0, 2, 0),
                TargetFrameworkVersion = new Version(13, 0, 128, 0)
            };
            migration.AddPropertyToRename("MeshFile", "TransferFile");
            context.MigrationManager.RegisterMigrationHandler(migration);

            const string systemTypeObjectPropertyHandler = "Melmedex.Meshing.Core.Addin:RenameNameProperty";
            var systemTypeObjectMigration = new EntityPropertyMigrationHandler(systemTypeObjectPropertyHandler,
                                @"Rename the Name property to Id on the SystemTypeObject data entity", PersistenceScope.Document,
                                                    ListOperations.Create(new[] { "Melmedex.Meshing.Core.Addin:SimulationModel" }), "MechanicalSystemType")
            {
                TargetPersistableModelVersion = new Version(4, 0, 6, 0),
                TargetFrameworkVersion = new Version(16, 0, 20, 0)
            };
            systemTypeObjectMigration.AddPropertyToRename("Name", "Id");
            context.MigrationManager.RegisterMigrationHandler(systemTypeObjectMigration);
        }

        private void RegisterAttributeRenameMigrationHandlers(AddinLoadContext context)
        {
            // Rewrites the PhysicsType value Fluids to ImportedFluids on System entities of the
            // project schematic's default container, at document scope.
            // RenameFluidsToImportedFluidsInPhysicsType below does the same for
            // MechanicalSystemType entities in meshing containers, at project scope.
            var migration = new EntityPropertyValueMigrationHandler(Owned.By<Addin>("RegisterAttributeRenameMigrationHandlers"), PersistenceScope.Document,
                                        ListOperations.Create(new[] { "Melmedex.ProjectSchematic.ProjectSchematicAddin:Default" }), "System",
                                        "PhysicsType", "Fluids", "ImportedFluids")
            {
                TargetPersistableModelVersion = new Version(3, 0, 2, 0),
                TargetFrameworkVersion = new Version(13, 0, 150, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(migration);
        }

        private void RenameFluidsToImportedFluidsInPhysicsType(AddinLoadContext context)
        {
            var entityMeshUpgradeMigrationHandler = new EntityPropertyValueMigrationHandler(Owned.By<Addin>("RenameFluidsToImportedFluidsInPhysicsType"), PersistenceScope.Project,
                                                                       ListOperations.Create(new[] { "Melmedex.Meshing.Core.Addin:SimulationModel" }), "MechanicalSystemType",
                                                                       "PhysicsType", "Fluids",
                                                                       "ImportedFluids")
            {
                TargetPersistableModelVersion = new Version(3, 0, 2, 0),    // Version after the change
                TargetFrameworkVersion = new Version(13, 0, 150, 0)
            };
            context.MigrationManager.RegisterMigrationHandler(entityMeshUpgradeMigrationHandler);
        }

        /// <summary>
        /// Runs for each meshing container read from storage. It re-keys the container object to
        /// MeshingStringConstants.szMagicKey, which is the key every GetContainerObject call in
        /// this class uses. It also marks the project as saved before, makes sure an
        /// OutputsGeneratedManager object exists, and starts the application manager when
        /// ShouldUseApplicationManager allows it.
        /// </summary>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Addin.IPersistableAddin: OnContainerLoad Called");

            //rename the container object key to an internal key
            context.ReKeyContainer(reference, MeshingStringConstants.szMagicKey);

            StaticHelper.ProjectEverSaved = true;

            // Check to see if there are existing data objects and create one if there are not
            if (ListOperations.IsEmpty(container.GetDataEntitiesByType("OutputsGeneratedManagerDataEntityType")))
            {
                SimDataModelHelper.CreateDataObject<OutputsGeneratedManager>(context.CommandContext, "OutputsGeneratedManagerObject", (DataObjectContainer)container);
            }

            if (ShouldUseApplicationManager(context.CommandContext))
            {
                // Load the application manager service
                InitializeApplicationManager(context.CommandContext);
            }
        }

        /// <summary>
        /// Only the SimulationModel container type is supported; any other type string throws
        /// InvalidOperationException.
        /// </summary>
        public override IDataContainer CreateContainer(string typeToCreate)
        {
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Addin.IPersistableAddin: Load Called");

            // Return a container based on the type
            if (typeToCreate == "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                DataObjectContainer container = new DataObjectContainer(typeToCreate);
                container.AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(OutputsGeneratedManager)));
                return container;
            }

            throw new InvalidOperationException(Message.Format("Unknown Type {0}", typeToCreate));
        }

        /// <summary>
        /// Collects every file, recursively, under the active MECH addin directory of each meshing
        /// system. It reads StaticHelper._context, so it works only after Load. A directory that
        /// does not exist makes DirectoryInfo.GetFiles throw DirectoryNotFoundException.
        /// </summary>
        public IEnumerable<string> FilesToSkipForProjectDuplication
        {
            get
            {
                //Create a list to contain all the files that we will not want to copy
                List<string> filesToSkip = new List<string>();

                //First get all the systems of type Mechanical
                IEnumerable<DataContainerReference> meshingProjectSystems = StaticHelper._context.CommandManager.RootContext.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel");
                foreach (var system in meshingProjectSystems)
                {
                    string systemID = (ProjectHierarchyHelpers.GetSystemIDForContainer(StaticHelper._context.CommandManager.RootContext, system));

                    //Retrieve the local file path to the mechanical directory    
                    string filePath = StaticHelper._context.CommandManager.RootContext.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "MECH");
                    DirectoryInfo di = new DirectoryInfo(filePath);

                    //We will add all the files in the mechanical directory to the list of files that should be skipped during duplication
                    filesToSkip.AddRange(GetAllFileNamesInDirectory(di, true));
                }
                return filesToSkip;
            }
        }

        /// <summary>
        /// Any container type that starts with the meshing addin prefix is saved at project scope;
        /// every other type returns None.
        /// </summary>
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            if (containerType.StartsWith("Melmedex.Meshing.Core.Addin"))
                return PersistenceScope.Project;
            else
                return PersistenceScope.None;
        }

        public override Version Version
        {
            get { return new Version(18, 0, 0, 0); }
        }

        /// <summary>
        /// Maps the active design point's MECH work directory onto the named design point and lists
        /// the meshing files kept there. For example, with work directory proj/dp0/global/MECH,
        /// active dp0 and target dp3: dir becomes proj/dp0, basePath proj/, newPath proj/dp3, and
        /// the search path proj/dp3/global/MECH.
        /// </summary>
        public override IEnumerable<string> GetGlobalFilesToRetain(IQueryContext context, string designPointDirectoryName, IEnumerable<DataContainerReference> forContainers)
        {
            List<string> ret = new List<string>();
            if (String.IsNullOrEmpty(designPointDirectoryName))
            {
                return ret;
            }

            string addinWorkingDirectoryPath = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            string activeDesignPointDirectoryFullPath = context.Project.FileManager.GetActiveDesignPointDirectoryPath();
            if (String.IsNullOrEmpty(activeDesignPointDirectoryFullPath))
            {
                return ret;
            }

            string activeDesignPointDirectoryName = Path.GetFileName(activeDesignPointDirectoryFullPath);
            if (String.IsNullOrEmpty(activeDesignPointDirectoryName))
            {
                return ret;
            }

            string root = Directory.GetDirectoryRoot(addinWorkingDirectoryPath);
            string dir = addinWorkingDirectoryPath;
            // The assignment inside the condition moves dir up one level before each name test, so
            // the work directory itself is never compared. If the root is reached before a folder
            // with the active design point's name, the list is returned empty.
            while (Path.GetFileName((dir = Directory.GetParent(dir).FullName)) != activeDesignPointDirectoryName)
            {
                if (dir == root)
                {
                    return ret;
                }
            }

            string basePath = dir.Substring(0, dir.Length - activeDesignPointDirectoryName.Length);
            string newPath = basePath + designPointDirectoryName;
            string addinWorkingDirPathToFind = addinWorkingDirectoryPath.Replace(dir, newPath);

            // For each meshing container, the system's .mshdb and .mshdb.acmo files are added if
            // they exist, followed by every file under the system's own subdirectory. Other
            // container types are skipped.
            foreach (var container in forContainers)
            {
                if (context.Project.GetContainerType(container) != "Melmedex.Meshing.Core.Addin:SimulationModel")
                {
                    continue;
                }

                string systemid = context.Project.GetUniqueSystemDirectoryName(container);

                ret = AddFile(ret, addinWorkingDirPathToFind, systemid, ".mshdb");
                ret = AddFile(ret, addinWorkingDirPathToFind, systemid, ".mshdb.acmo");
                string subdir = Path.Combine(addinWorkingDirPathToFind, systemid);
                if (Directory.Exists(subdir))
                {
                    ret.AddRange(Directory.GetFiles(subdir, "*.*", SearchOption.AllDirectories));
                }                
            }
            return ret;
        }

        private static List<string> AddFile(List<string> files, string globalAddinPath, string systemId, string extension)
        {
            // Adds the path only when the file exists and is not already listed. It returns the
            // same list so callers can reassign the result.
            string path = Path.Combine(globalAddinPath, systemId + extension);
            if (File.Exists(path) && !files.Contains(path))
            {
                files.Add(path);
            }
            return files;
        }

        public override IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext context, string sourceRootDirectory)
        {
            // Returns an empty list, so no meshing file is excluded from design point duplication.
            List<string> filesToSkip = new List<string>();

            return filesToSkip;
        }

        public override IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext context,
                                                                            FileCategory fileKind,
                                                                            string sourceRootDirectory)
        {
            // Returns an empty list, so no meshing file is excluded from a project archive of any
            // file category.
            List<string> filesToSkip = new List<string>();
            return filesToSkip;
        }

        /// <summary>
        /// Keeps every .mshdb and .mshdb.acmo file found anywhere under the source root, in all
        /// subdirectories.
        /// </summary>
        public override IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(IQueryContext context, string sourceRootDirectory)
        {
            List<string> filesToRetain = new List<string>();
            filesToRetain.AddRange(Directory.GetFiles(sourceRootDirectory, "*.mshdb", SearchOption.AllDirectories));
            filesToRetain.AddRange(Directory.GetFiles(sourceRootDirectory, "*.mshdb.acmo", SearchOption.AllDirectories));
            return filesToRetain;
        }

        public override IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(IQueryContext context, string designPointDirectoryName, IEnumerable<DataContainerReference> forContainers)
        {
            // A null container list falls back to the directory-wide overload above. Otherwise
            // only each meshing system's own .mshdb file is searched for across all
            // subdirectories, without the .acmo companions, and duplicate paths are skipped.
            var sourceRootDirectory = context.Project.FileManager.GetDesignPointDirectoryPath(designPointDirectoryName, false);
            if (forContainers == null)
            {
                return GetFilesToRetainAfterPartialDesignPointUpdate(context, sourceRootDirectory);
            }

            List<string> filesToRetain = new List<string>();
            foreach (var container in forContainers)
            {
                if (container.Type != "Melmedex.Meshing.Core.Addin:SimulationModel")
                {
                    continue;
                }

                string systemid = context.Project.GetUniqueSystemDirectoryName(container);
                foreach (var path in Directory.GetFiles(sourceRootDirectory, systemid + ".mshdb", SearchOption.AllDirectories))
                {
                    if (!filesToRetain.Contains(path))
                    {
                        filesToRetain.Add(path);
                    }
                }
            }

            return filesToRetain;
        }

        /// <summary>
        /// Saves only at project scope. Under MeshingHideLock it takes an EditorLocker on every
        /// meshing system, then runs the meshing Save command for each MechanicalModel and waits
        /// for each to finish before the next. The finally block disposes every locker even if a
        /// save throws.
        /// </summary>
        public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
        {
            if (scope != PersistenceScope.Project)
                return;

            lock (StaticHelper.MeshingHideLock)
            {
                List<EditorLocker> locks = new List<EditorLocker>();
                try
                {
                    IEnumerable<DataContainerReference> meshingSystems = context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel");
                    foreach (var meshingSystem in meshingSystems)
                    {
                        // Every locker is taken before any save starts, so all meshing editors
                        // stay locked for the whole save loop.
                        EditorLocker locker = new EditorLocker(context.CommandContext, meshingSystem);
                        locks.Add(locker);
                    }

                    foreach (var meshingSystem in meshingSystems)
                    {
                        IEnumerable<DataReference> meshingModels = ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, meshingSystem, "MechanicalModel");
                        foreach (DataReference meshingModel in meshingModels)
                        {
                            string savePath = null;

                            DataReference fileRef = DataModelHelper.GetProperty<DataReference>(context.CommandContext, meshingModel, "File");
                            if (fileRef != null)
                            {
                                savePath = DataModelHelper.GetProperty<string>(context.CommandContext, fileRef, "Location");
                            }
                            Output<DataReference> outMeshingModel = new Output<DataReference>();
                            // The save path is the model file's Location, or an empty string when
                            // the model has no File entity. The output holder is filled by the
                            // command but not read here.
                            CommandAsyncResult result = Melmedex.Meshing.Core.Commands.Save.InvokeAsync(context.CommandContext, meshingSystem, savePath ?? string.Empty, false, outMeshingModel);
                            result.Wait();
                        }
                    }
                }
                finally
                {
                    foreach (var disposeLocker in locks)
                    {
                        disposeLocker.Dispose();
                    }
                }
            }

            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Addin.IPersistableAddin: Save Called");
        }

        /// <summary>
        /// Nothing is read from storage. At project scope this only writes a trace line.
        /// </summary>
        public override void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope)
        {
            if (scope != PersistenceScope.Project)
                return;

            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Addin.IPersistableAddin: Load Called");
        }

        public override void Clear(PersistenceContext context, PersistenceScope scope)
        {
            // Nothing to do
        }

        /// <summary>
        /// Recurses through the subdirectories of the root. A subdirectory whose full path is in
        /// addinWorkingDirectories has all its files added to filesToSkip and is not descended
        /// further; the others are searched in turn. Files lying directly in the root are never
        /// added.
        /// </summary>
        private void ProcessDirectory(string sourceRootDirectory, List<string> filesToSkip, List<string> addinWorkingDirectories)
        {
            //Retrieve references to all files in the parent directory. If a sub directory matches the directories we want to skip
            //then we shortcut the processing and add the all the files in that directory to the files to skip. Otherwise we keeping 
            //on processing the child directories
            DirectoryInfo rootDi = new DirectoryInfo(sourceRootDirectory);
            foreach (DirectoryInfo diSourceSubDired in rootDi.GetDirectories())
            {
                if (addinWorkingDirectories.Contains(diSourceSubDired.FullName))
                {
                    DirectoryInfo di = new DirectoryInfo(diSourceSubDired.FullName);
                    filesToSkip.AddRange(GetAllFileNamesInDirectory(di, true));
                }
                else
                {
                    ProcessDirectory(diSourceSubDired.FullName, filesToSkip, addinWorkingDirectories);
                }
            }
        }

        /// <summary>
        /// Lists the full paths of the directory's own files first, then, when bRecurse is true,
        /// those of each subdirectory depth-first. With false, only the top level is listed.
        /// </summary>
        private IEnumerable<string> GetAllFileNamesInDirectory(DirectoryInfo di, bool bRecurse)
        {
            List<string> filesInDirectory = new List<string>();

            //Add all files in the directory to the files in directory list
            foreach (FileInfo fi in di.GetFiles())
            {
                filesInDirectory.Add(fi.FullName);
            }

            //Add the files in the sub directories of the directory to the files in directory list
            if (bRecurse)
            {
                foreach (DirectoryInfo subdi in di.GetDirectories())
                {
                    filesInDirectory.AddRange(GetAllFileNamesInDirectory(subdi, bRecurse));
                }
            }

            return filesInDirectory;
        }

        /// <summary>
        /// Changes the system's physics type to ImportedFluids only when the system has exactly one
        /// component and that component's container holds an imported mesh as GetImportedMesh
        /// defines it. A null system, no Components, or any other component count returns without
        /// change.
        /// </summary>
        internal static void ChangePhysicsTypeForImportedMeshSystem(DataReference drSystem, IFullContext context)
        {
            //get cells of this container
            if (drSystem == null)
            {
                return;
            }

            var cells = DataModelHelper.GetProperty<IEnumerable<DataReference>>(context, drSystem, "Components");
            if (cells == null)
            {
                return;
            }

            int numberOfCells = ListOperations.Count(cells);

            if (numberOfCells != 1)
            {
                return;
            }

            var cellDataReference = ListOperations.TryFirst(cells);
            if (cellDataReference == null)
            {
                return;
            }

            var cellContainerReference = DataModelHelper.GetProperty<DataContainerReference>(context, cellDataReference, "DataContainer");
            if (cellContainerReference != null)
            {
                if (IsItAnImportedMesh(cellContainerReference, context))
                {
                    Melmedex.Meshing.Core.Commands.ImportMesh.ChangeSystemPhysicsType(context, drSystem, "ImportedFluids");
                }
            }
        }

        /// <summary>
        /// Null until Load has created and loaded the preference handler.
        /// </summary>
        public static PreferenceHandler PreferenceHandler
        {
            get { return StaticHelper.prefHandler; }
        }

        public static TemplatesData SystemHandler
        {
            get { return StaticHelper._systemHandler; }
        }

        /// <summary>
        /// True when the active design point reference equals the base design point reference
        /// returned by the query.
        /// </summary>
        internal static bool IsCurrentDesignPointFirstDesignPoint(IFullContext context)
        {
            return GetActiveDesignPointQuery.InvokeAndWait(context) == GetBaseDesignPointQuery.InvokeAndWait(context);
        }

        /// <summary>
        /// Queues a message under the design point active at call time, creating that design
        /// point's queue on first use. Nothing is published until
        /// PublishQueuedMechanicalEditorBatchModeExceptions runs while the same design point is
        /// active.
        /// </summary>
        internal static void AddMechanicalEditorBatchModeMessage(IFullContext context, string message, MessageLevel level)
        {
            DataReference activeDesignPoint = GetActiveDesignPointQuery.InvokeAndWait(context);
            lock (StaticHelper._mechanicalEditorMessageQueueLock)
            {
                if (!StaticHelper._mechanicalEditorMessageQueues.ContainsKey(activeDesignPoint))
                {
                    StaticHelper._mechanicalEditorMessageQueues.Add(activeDesignPoint, new Queue<MechanicalEditorMessageInfo>());
                }
                StaticHelper._mechanicalEditorMessageQueues[activeDesignPoint].Enqueue(new MechanicalEditorMessageInfo(message, level));
            }
        }

        /// <summary>
        /// Drains the active design point's queue in arrival order, sending Info, Warning and Error
        /// messages to the matching ErrorHelper call; a message with any other level is dequeued
        /// without being published. The emptied queue stays in the dictionary, and the lock is held
        /// while publishing.
        /// </summary>
        internal static void PublishQueuedMechanicalEditorBatchModeExceptions(IFullContext context)
        {
            DataReference activeDesignPoint = GetActiveDesignPointQuery.InvokeAndWait(context);
            lock (StaticHelper._mechanicalEditorMessageQueueLock)
            {
                if (StaticHelper._mechanicalEditorMessageQueues.ContainsKey(activeDesignPoint))
                {
                    while (StaticHelper._mechanicalEditorMessageQueues[activeDesignPoint].Count != 0)
                    {
                        MechanicalEditorMessageInfo next = StaticHelper._mechanicalEditorMessageQueues[activeDesignPoint].Dequeue();
                        if (next.Level == MessageLevel.Info)
                        {
                            ErrorHelper.PublishInfoMessage(next.Message, "BatchModeApplicationInformation", "MeshingEditor");
                        }
                        else if (next.Level == MessageLevel.Warning)
                        {
                            ErrorHelper.PublishWarningMessage(next.Message, "BatchModeApplicationWarning", "MeshingEditor");
                        }
                        else if (next.Level == MessageLevel.Error)
                        {
                            ErrorHelper.PublishErrorMessage(next.Message, "BatchModeApplicationError", "MeshingEditor");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties the active design point's queue without publishing anything. A design point with
        /// no queue is left as it is.
        /// </summary>
        internal static void ClearQueuedMechanicalEditorBatchModeExceptions(IFullContext context)
        {
            DataReference activeDesignPoint = GetActiveDesignPointQuery.InvokeAndWait(context);
            lock (StaticHelper._mechanicalEditorMessageQueueLock)
            {
                if (StaticHelper._mechanicalEditorMessageQueues.ContainsKey(activeDesignPoint))
                {
                    StaticHelper._mechanicalEditorMessageQueues[activeDesignPoint].Clear();
                }
            }
        }

        /// <summary>
        /// Builds the update error text from what is available: cell and system caption, system
        /// caption only, cell only, or the container name. Each form gets a design point suffix
        /// when the active design point is not the base one. Example: cell A, system B, work
        /// directory dp12 gives "Error updating cell A in system B for design point 12."
        /// </summary>
        internal static string FormatUpdateErrorMessage(IFullContext context, DataContainerReference container, bool isMechanicalRunningInUIMode)
        {
            string systemCaption = null;
            DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, container);
            if (systemRef != null)
            {
                systemCaption = DataModelHelper.GetProperty<string>(context, systemRef, "DisplayText");
            }

            string designPointNumber = null;
            DataReference activeDesignPoint = GetActiveDesignPointQuery.InvokeAndWait(context);
            if (activeDesignPoint != GetBaseDesignPointQuery.InvokeAndWait(context))
            {
                // The design point number is the work directory name without its first two
                // characters, so dp12 gives 12.
                designPointNumber = context.Project.FileManager.DesignPointWorkDirectoryName.Substring(2);
            }

            string cellType = ProjectHierarchyHelpers.GetCellDisplayText(context, container);

            string errorMessage = null;
            if (!string.IsNullOrEmpty(systemCaption) &&
                !string.IsNullOrEmpty(cellType))
            {
                if (UpdateIsInCurrentDesignPoint(designPointNumber))
                {
                    errorMessage = Message.Format("Error updating cell {0} in system {1}.", cellType, systemCaption);
                }
                else
                {
                    errorMessage = Message.Format("Error updating cell {0} in system {1} for design point {2}.", cellType, systemCaption, designPointNumber);
                }
            }
            else if (!string.IsNullOrEmpty(systemCaption))
            {
                if (UpdateIsInCurrentDesignPoint(designPointNumber))
                {
                    errorMessage = Message.Format("Error updating system {0}.", systemCaption);
                }
                else
                {
                    errorMessage = Message.Format("Error updating system {0} for design point {1}.", systemCaption, designPointNumber);
                }
            }
            else if (!string.IsNullOrEmpty(cellType))
            {
                if (UpdateIsInCurrentDesignPoint(designPointNumber))
                {
                    errorMessage = Message.Format("Error updating cell {0}.", cellType);
                }
                else
                {
                    errorMessage = Message.Format("Error updating cell {0} for design point {1}.", cellType, designPointNumber);
                }
            }
            else
            {
                if (UpdateIsInCurrentDesignPoint(designPointNumber))
                {
                    errorMessage = Message.Format("Error updating {0}.", container.Name);
                }
                else
                {
                    errorMessage = Message.Format("Error updating {0} for design point {1}.", container.Name, designPointNumber);
                }
            }
            
            // The hint to look in the editor is added only in UI mode and only when the update is
            // for the base design point.
            if (isMechanicalRunningInUIMode && UpdateIsInCurrentDesignPoint(designPointNumber))
            {
                errorMessage += " " + Message.Format("View the messages in the Meshing editor for more details.");
            }

            return errorMessage;
        }

        /// <summary>
        /// A null number means the base design point is active, because designPointNumber is set
        /// only when the active and base design points differ.
        /// </summary>
        private static bool UpdateIsInCurrentDesignPoint(string designPointNumber)
        {
            return (designPointNumber == null);
        }

        internal static bool CanShutdownBatchModeMechanicalEditor(IFullContext context, DataContainerReference container, ReadOnlyCollection<DataContainerReference> remainingDownstreamContainers)
        {
            return CanShutdownBatchModeMechanicalEditor(context, container, remainingDownstreamContainers, false);
        }

        /// <summary>
        /// Allows a shutdown only when the editor is in terminable batch mode and no remaining
        /// downstream meshing container resolves to the same source SimulationModel container as
        /// this one.
        /// </summary>
        internal static bool CanShutdownBatchModeMechanicalEditor(IFullContext context, DataContainerReference container, ReadOnlyCollection<DataContainerReference> remainingDownstreamContainers, bool isPreRsmForegroundUpdate)
        {
            if (!IsMechanicalEditorInTerminableBatchMode(context, container, isPreRsmForegroundUpdate))
            {
                return false;
            }

            DataSourceHelper helper = new DataSourceHelper(context);
            foreach (var remainingDownstreamContainer in remainingDownstreamContainers)
            {
                // Compares the source SimulationModel container of this container with that of
                // each remaining one. The first match returns false.
                if (context.Project.GetContainerType(remainingDownstreamContainer).StartsWith("Melmedex.Meshing.Core.Addin") &&
                    (helper.GetSourceContainer(container, "Melmedex.Meshing.Core.Addin:SimulationModel") == helper.GetSourceContainer(remainingDownstreamContainer, "Melmedex.Meshing.Core.Addin:SimulationModel")))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Looks up the container's SimulationConnection and decides whether its editor may be shut
        /// down. This can change shared state, because during a design point update it may set the
        /// design point handler's Reset flag. A container without a connection gives false.
        /// </summary>
        internal static bool IsMechanicalEditorInTerminableBatchMode(IFullContext context, DataContainerReference container, bool isPreRsmForegroundUpdate)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference connectionRef = helper.GetEntity(container, "SimulationConnection");

            if (connectionRef != null)
            {
                SimulationConnection conObj = GetSimulationConnectionObject(context, connectionRef);

                if (conObj != null && conObj.IsRunning() && conObj.IsInDesignPointUpdate)
                {
                    // Example: with a maximum of 5 and a count of 5, Reset is set, so a running
                    // non-UI editor gives true below. With a count of 4 and no earlier reset, the
                    // result is isPreRsmForegroundUpdate. A null maximum never sets Reset.
                    if (StaticHelper._designPointEvtHandler.MaximumNumberOfDPsWithSingleMechanicalProcess != null)
                    {
                        if (StaticHelper._designPointEvtHandler.NumberOfDPsSinceLastMechanicalProcessRestart >= StaticHelper._designPointEvtHandler.MaximumNumberOfDPsWithSingleMechanicalProcess)
                        {
                            StaticHelper._designPointEvtHandler.Reset = true;
                        }
                    }
                }

                // An unbound or UI editor is never terminable; in a design point update without
                // reset, the result is isPreRsmForegroundUpdate.
                if (conObj != null && !conObj.IsRunningUI())
                {
                    if (conObj.IsInDesignPointUpdate && !StaticHelper._designPointEvtHandler.Reset)
                    {
                        return isPreRsmForegroundUpdate;
                    }
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Checks the source SimulationModel container of each given container. The first busy
        /// editor's exception propagates, so later containers are not checked. A null context
        /// checks nothing.
        /// </summary>
        internal static void ThrowBusyExceptionIfAnyMechanicalEditorBusy(IProtectedContext context, ReadOnlyCollection<DataContainerReference> containers)
        {
            if (context != null)
            {
                var helper = new DataSourceHelper(context);
                foreach (var container in containers)
                {
                    DataContainerReference sourceModelContainer = helper.GetSourceContainer(container, "Melmedex.Meshing.Core.Addin:SimulationModel");
                    if (sourceModelContainer != null)
                    {
                        ThrowBusyExceptionIfMechanicalEditorBusy(context, helper, sourceModelContainer);
                    }
                }
            }
        }

        /// <summary>
        /// Same check over every SimulationModel container in the project, which are themselves
        /// model containers and need no source lookup.
        /// </summary>
        internal static void ThrowBusyExceptionIfAnyMechanicalEditorBusy(IProtectedContext context)
        {
            if (context != null)
            {
                IEnumerable<DataContainerReference> meshingContainers = context.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel");
                if (meshingContainers != null)
                {
                    var helper = new DataSourceHelper(context);
                    foreach (var container in meshingContainers)
                    {
                        ThrowBusyExceptionIfMechanicalEditorBusy(context, helper, container);
                    }
                }
            }
        }

        /// <summary>
        /// Single-container form: it resolves the source SimulationModel container, and does
        /// nothing when there is none or the context is null.
        /// </summary>
        internal static void ThrowBusyExceptionIfMechanicalEditorBusy(IProtectedContext context, DataContainerReference container)
        {
            if (context != null)
            {
                var helper = new DataSourceHelper(context);
                DataContainerReference sourceModelContainer = helper.GetSourceContainer(container, "Melmedex.Meshing.Core.Addin:SimulationModel");
                if (sourceModelContainer != null)
                {
                    ThrowBusyExceptionIfMechanicalEditorBusy(context, helper, sourceModelContainer);
                }
            }
        }

        /// <summary>
        /// Throws a busy exception if the meshing editor of the model container is running and busy
        /// </summary>
        /// <param name="context"></param>
        /// <param name="helper"></param>
        /// <param name="curModelContainer"></param>
        private static void ThrowBusyExceptionIfMechanicalEditorBusy(IProtectedContext context, DataSourceHelper helper, DataContainerReference curModelContainer)
        {
            DataReference connectionRef = helper.GetEntity(curModelContainer, "SimulationConnection", null);

            if (connectionRef != null)
            {
                SimulationConnection conObj = GetSimulationConnectionObject(context, connectionRef);

                // Only a bound, running editor is asked for its busy state.
                if (conObj != null && conObj.IsRunning())
                {
                    conObj.MeshingApplicationApi.ThrowBusyExceptionIfMechanicalEditorBusy();
                }

            }
        }

        /// <summary>
        /// A SimulationModel container counts as shared when more than one component takes part in
        /// it: two participants give true and one gives false. A null container, another container
        /// type, or a null participant list gives false.
        /// </summary>
        internal static bool IsSharedModelContainer(IFullContext context, DataContainerReference container)
        {
            if ((container != null) &&
                (context.Project.GetContainerType(container) == "Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                ReadOnlyCollection<DataReference> participants = GetComponentsForContainerQuery.InvokeAndWait(context, container, true);
                if (participants != null)
                {
                    return (participants.Count > 1);
                }
            }
            return false;
        }

        internal static void SetReplaceWithOccurred(bool bReplaceOccurred)
        {
            StaticHelper._bReplaceOccured = bReplaceOccurred;
        }

        internal static bool HasReplaceWithOccurred()
        {
            return StaticHelper._bReplaceOccured;
        }

        /// <summary>
        /// For each transfer entry of the container's GeneratedMeshDataObject, detaches and
        /// unregisters the TransferFile when it names an existing file, then clears the property. A
        /// null container or a missing data object returns early, before anything is reset.
        /// </summary>
        internal static void ClearMeshData(DataObjectContainer containerObject, IFullContext context)
        {
            if (containerObject == null)
            {
                return;
            }

            var generated = GetDataObject<GeneratedMeshDataObject>(containerObject);
            if (generated == null)
            {
                return;
            }

            foreach (KeyValuePair<string, TransferData> j in generated.transferDataMap)
            {
                DataReference data = j.Value.Data;
                if (data == null)
                    continue;

                DataReference meshFile = DataModelHelper.GetProperty<DataReference>(context, data, "TransferFile");

                if (meshFile != null)
                {
                    string pathForFile = DataModelHelper.GetProperty<string>(context, meshFile, "Location");
                    if (!String.IsNullOrEmpty(pathForFile) && File.Exists(pathForFile))
                    {
                        DisassociateFileWithContainerCommand.InvokeAndWait(context, meshFile, containerObject.ContainerReference);
                        UnregisterFileCommand.InvokeAndWait(context, meshFile, true, true);
                        DataModelHelper.SetProperty<DataReference>(context, data, "TransferFile", null);
                    }
                }
            }

            // The outputs reset is signalled while holding the container's write lock. The
            // internal-type signal after it runs outside the lock and is sent even when no file
            // was removed.
            using (context.ContainerWriteLock(containerObject.ContainerReference))
            {
                context.Project.SignalOutputsReset(containerObject.ContainerReference);
            }
            StateHelper.SignalOutputsGeneratedOnInternalTypes(context, containerObject.ContainerReference);
        }

        /// <summary>
        /// Undoes an imported mesh on a SimulationModel container, in this order: it renames the
        /// cell to the localized "Mesh", cleans the imported mesh, sets physics type to Any, clears
        /// the internally provided data types with an empty list, and recreates deleted components
        /// of its system. A null or other container returns at once.
        /// </summary>
        internal static void ResetImportedMesh(IFullContext context, DataContainerReference dcrModel)
        {
            if (dcrModel == null)
            {
                return;
            }
            if (context.Project.GetContainerType(dcrModel) != "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                return;
            }

            //update the name again (since wb changes it after changing it)
            ImportMesh.RenameCellForContainer(dcrModel, context, Message.Format("Mesh"));

            ImportMesh.CleanTheImportedMesh(dcrModel, context);

            ImportMesh.ChangeThePhysicsType(dcrModel, context, "Any");

            List<string> meshTypes = new List<string>();
            SetInternallyProvidedDataCommand.InvokeAndWait(context, dcrModel, meshTypes, false);

            DataReference meshingProjectSystem = ProjectHierarchyHelpers.GetSystemForContainer(context, dcrModel);
            RecreateDeletedComponentsCommand.InvokeAndWait(context, meshingProjectSystem);

        }

        /// <summary>
        /// Returns the container of the MechanicalModel entity that DataSourceHelper finds for the
        /// given container, or null when none is found.
        /// </summary>
        internal static DataContainerReference GetModelContainer(IFullContext context, DataContainerReference container)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(container, "MechanicalModel");
            if (modelRef != null)
            {
                return modelRef.Container;
            }
            return null;
        }

        /// <summary>
        /// Records the context's parent under the model container; a repeated call for the same
        /// model overwrites the stored context. A container with no model records nothing.
        /// </summary>
        internal static void UpdateParentContextForJournal(IFullContext context, DataContainerReference container)
        {
            DataContainerReference model = GetModelContainer(context, container);
            if (model != null)
            {
                if (StaticHelper._modelToParentContext.ContainsKey(model))
                {
                    StaticHelper._modelToParentContext[model] = context.ParentContext;
                }
                else
                {
                    StaticHelper._modelToParentContext.Add(model, context.ParentContext);
                }
            }
        }

        /// <summary>
        /// Prefers PhysicsTypeDisplayString and falls back to PhysicsType when it is empty. A
        /// resulting value of "Fluids" is shown as "CFD". For example, an empty display string with
        /// PhysicsType Fluids gives CFD.
        /// </summary>
        internal static string GetPhysicsTypeDisplayString(SystemClass systemClass)
        {
            string physicsType = systemClass.Property("PhysicsTypeDisplayString");
            if (String.IsNullOrEmpty(physicsType))
            {
                physicsType = systemClass.Property("PhysicsType");
            }
            else
            {
                physicsType = systemClass.Property("PhysicsTypeDisplayString");
            }

            if (physicsType == "Fluids")
            {
                physicsType = "CFD";
            }

            return physicsType;
        }

        /// <summary>
        /// All three conditions must hold: IsRunningAsRSMJob is false, ShowBetaOptions is on, and
        /// the Meshing_PreStartApplication preference is true. ShowBetaOptions starts false, so
        /// this returns false before Load has read it.
        /// </summary>
        internal static bool ShouldUseApplicationManager(IQueryContext context)
        {
            return !ApplicationConfiguration.DefaultConfiguration.IsRunningAsRSMJob &&
                   StaticHelper.ShowBetaOptions &&
                   (bool)GetPreferenceValueQuery.InvokeAndWait(context, "Meshing_PreStartApplication");
        }

        /// <summary>
        /// Creates the client and the manager only when no manager exists, so later calls do
        /// nothing and the client keeps the callback context from the first call.
        /// </summary>
        internal static void InitializeApplicationManager(IFullContext context)
        {
            if (StaticHelper.ApplicationManager == null)
            {
                StaticHelper.ApplicationClient = new MeshingApplicationClient(context.CreateCallbackContext());
                StaticHelper.ApplicationManager = new ApplicationManagerService();
                StaticHelper.ApplicationManager.InitializeApplication(StaticHelper.ApplicationClient, 1);
            }
        }

        /// <summary>
        /// Clears both references after disposing the manager, so a later
        /// InitializeApplicationManager creates a fresh pair.
        /// </summary>
        internal static void DisposeApplicationManager()
        {
            if (StaticHelper.ApplicationManager != null)
            {
                StaticHelper.ApplicationManager.Dispose();
                StaticHelper.ApplicationManager = null;
                StaticHelper.ApplicationClient = null;
            }
        }

        /// <summary>
        /// Needs the client created by InitializeApplicationManager. Before that call, or after
        /// DisposeApplicationManager, ApplicationClient is null and this throws
        /// NullReferenceException.
        /// </summary>
        internal static void MeshingWantsToHide(DataContainerReference containerReference)
        {
            StaticHelper.ApplicationClient.MeshingWantsToHide(containerReference);
        }

        /// <summary>
        /// Combines the active global MECH directory, the system ID and "AssembledModel". For
        /// system ID SYS this gives MECH/SYS/AssembledModel under that root. Only the path is
        /// built; nothing is created on disk.
        /// </summary>
        internal static string GetAssembledModelDirForSystemId(IFullContext context, string currentSystemId)
        {
            string globalAddinDir = context.Project.FileManager.GetActiveGlobalAddinDirectoryPath("MECH");
            string addinSystemDir = Path.Combine(globalAddinDir, currentSystemId);
            string assemblyDir = Path.Combine(addinSystemDir, "AssembledModel");
            return assemblyDir;
        }

        /// <summary>
        /// Dictionary lookup with an empty-string result for an empty or unknown unit system.
        /// GetUnitSystemForLengthUnit below does the reverse lookup the same way.
        /// </summary>
        internal static string GetLengthUnitForUnitSystem(string unitSystem)
        {
            if (!string.IsNullOrEmpty(unitSystem) && ApplicationUnits.unitSystemToLengthUnitMap.ContainsKey(unitSystem))
            {
                return ApplicationUnits.unitSystemToLengthUnitMap[unitSystem];
            }
            return string.Empty;
        }

        internal static string GetUnitSystemForLengthUnit(string lengthUnit)
        {
            if (!string.IsNullOrEmpty(lengthUnit) && ApplicationUnits.unitToUnitSystemMap.ContainsKey(lengthUnit))
            {
                return ApplicationUnits.unitToUnitSystemMap[lengthUnit];
            }
            return string.Empty;
        }

        #region Nested Type: Bundle
        /// <summary>
        /// Dictionary key pairing a container with a design point. It has no Equals or GetHashCode
        /// override, so keys compare by the default value-type equality of both fields.
        /// </summary>
        internal struct ResultsDownloadSynchronizerKey
        {
            private DataContainerReference _container;
            private DataReference _designPoint;

            public ResultsDownloadSynchronizerKey(DataContainerReference container, DataReference designPoint)
            {
                _container = container;
                _designPoint = designPoint;
            }
        }

        /// <summary>
        /// Read-only pair of message text and level, queued per design point and published or
        /// cleared later.
        /// </summary>
        internal struct MechanicalEditorMessageInfo
        {
            private string _message;
            private MessageLevel _level;

            public MechanicalEditorMessageInfo(string message, MessageLevel level)
            {
                _message = message;
                _level = level;
            }

            public string Message
            {
                get { return _message; }
            }

            public MessageLevel Level
            {
                get { return _level; }
            }
        }
        #endregion // Bundle
    }
}
