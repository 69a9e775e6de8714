/*
 * Hooks the finite element modeler component into the host project framework. On Load it registers
 * commands, translations, file types, a component and system template, migration handlers,
 * preferences and an outputs listener. Unload kills running editors, drops editor connections,
 * detaches the listener and unregisters commands. The persistence hooks write each FEMSetup
 * container's two database files on project save, and after a container loads they rebind its data
 * objects so each can run its post-resume step. Static helpers that share process-wide state (the
 * command context, a keyed dictionary of editor connections and cached file-type references) look
 * up data references in a container by type, and convert file paths between project-relative and
 * absolute form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Melviren.FEModeler.RemoteItf;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Preferences;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.FEModeler.Core.Commands;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.FEModeler.Core.Queries;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.FEModeler.Core
{
    /// <summary>
    /// Persistable addin whose container type string is "Melmedex.FEModeler.Core.Addin:FEMSetup";
    /// that same literal is repeated in CreateContainer, the migration handlers, Save and the
    /// lookup helpers, so all of them must change together.
    /// </summary>
    public class Addin : PersistableAddinBase
    {
        /// <summary>
        /// Used as both the system type and the system type abbreviation in RegisterTemplates.
        /// </summary>
        public const string DefaultFEMFilenameWithoutExtension = "FEM";
        /// <summary>
        /// Static cache of file type references keyed by model type, filled lazily by
        /// GetFileReferenceForModelType and kept for the life of the process, across projects.
        /// </summary>
        private static Dictionary<ModelType, DataReference> modelFileReferences = new Dictionary<ModelType, DataReference>();
        /// <summary>
        /// Filled on first use by GetFEMFileTypeRef and then returned as is; null means not yet
        /// queried.
        /// </summary>
        private static DataReference _fedbFileRef;
        /// <summary>
        /// Filled on first use by GetRSXFileTypeRef, in the same way as the database file reference
        /// above.
        /// </summary>
        private static DataReference _rsxFileRef;
        /// <summary>
        /// Written only by SetCommandContext and read through Context; ClearEditorConnections and
        /// WorkbenchDisconnecting take write locks through it, so it must be set before they run.
        /// </summary>
        private static IFullContext _commandContext;
        /// <summary>
        /// Holds live editor connections keyed by CreateKey, i.e. "dp" + active design point name +
        /// ":" + model hash; reach it through EditorConnectionManager, which creates it on demand.
        /// </summary>
        private static Dictionary<string, EditorConnection> editorConnectionManager;
        private FrameworkEventHandler m_FrameworkEventHandler;
        /// <summary>
        /// Post-migration steps that Migrate runs; MigrationHandlers fills it, and only the
        /// r1201to1210 handler is added, even though five handlers are registered with the
        /// migration manager.
        /// </summary>
        private List<IPostMigrationStep> _migrationHandlers;
        private OutputsGeneratedListener outputsGeneratedListener;
        /// <summary>
        /// Lock object guarding _Unloading through the Unloading property.
        /// </summary>
        private static Object _SyncObject = new object();
        /// <summary>
        /// Set to true by Unload and never reset within this class.
        /// </summary>
        private static bool _Unloading = false;

        /// <summary>
        /// Tri-state cache for Installed: null means not checked yet, then true or false for the
        /// rest of the process.
        /// </summary>
        private static bool? _installed;
        /// <summary>
        /// Seven input type names that RegisterTemplates passes to Combiner to build the sets of
        /// required inputs for the component template.
        /// </summary>
        private static string[] m_InputTypes = new string[] {  "MechanicalSetup", "SimulationGeneratedMesh",  "MAPDLCdb", "FEMSetup",  "SolidSectionData", "CompositeEngineeringData", "SimulationEngineeringData"};

        /// <summary>
        /// Created in Load; null until Load has run, so PreferenceHandler returns null before then.
        /// </summary>
        private static PreferenceHandler prefHandler;
        /// <summary>
        /// Provides the Addin configuration
        /// </summary>
        public static PreferenceHandler PreferenceHandler
        {
            get
            {
                return prefHandler;
            }
        }



        /// <summary>
        /// Provides the CommandContext for the addin
        /// </summary>
        public static IFullContext Context
        {
            get { return _commandContext; }
        }

        /// <summary>
        /// Determines if the Addin has been successfully installed
        /// </summary>
        public static bool Installed
        {
            get
            {
               // The check runs only once. Its result, false included, is cached, so a file that
               // appears later is not seen in the same process.
               if (!_installed.HasValue)
               {
                  // Set to false before the path work, so if a Path.Combine call throws, later
                  // calls return the cached false instead of retrying.
                  _installed = false;
                  // The checked file is root/aisol/dll/<MELMEDEX_SYSDIR>/ plus the .so name on
                  // Unix, and root\aisol\bin\<MELMEDEX_SYSDIR>\ plus the .dll name elsewhere.
                  var appDir = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath;
                  appDir = Path.Combine(appDir, "aisol");
                  string fileToCheck;
                  if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
                  {
                     appDir = Path.Combine(appDir, "dll");
                     // Path.Combine throws if MELMEDEX_SYSDIR is not set, because
                     // GetEnvironmentVariable then returns null.
                     appDir = Path.Combine(appDir, Environment.GetEnvironmentVariable("MELMEDEX_SYSDIR"));
                     fileToCheck = Path.Combine(appDir, "libans.finiteelemmodeler.appletcom.so");
                  }
                  else
                  {
                     appDir = Path.Combine(appDir, "bin");
                     // Same environment variable as the Unix branch, so the null case described
                     // there throws here as well.
                     appDir = Path.Combine(appDir, Environment.GetEnvironmentVariable("MELMEDEX_SYSDIR"));
                     fileToCheck = Path.Combine(appDir, "Melviren.FiniteElemModeler.AppletCOM.dll");
                  }
                  // Existence of the single library file is the whole installation test; nothing
                  // about its contents is checked.
                  if (System.IO.File.Exists(fileToCheck))
                  {
                     _installed = true;
                  }
               }

               return _installed.Value;
            }
        }

        internal static Dictionary<string, EditorConnection> EditorConnectionManager
        {
            get
            {
                // Lazily created without a lock, unlike Unloading; the dictionary itself is not
                // synchronized either.
                if (editorConnectionManager == null)
                {
                    editorConnectionManager = new Dictionary<string, EditorConnection>();
                }
                return editorConnectionManager;
            }
        }

        internal static bool Unloading
        {
          get
          {
             // Both accessors lock _SyncObject so a flag set by Unload on one thread is read
             // consistently from another.
             lock (_SyncObject)
             {
                return _Unloading;
             }
          }
          private set
          {
             lock (_SyncObject)
             {
                _Unloading = value;
             }
          }
        }

        /// <summary>
        /// Intentionally empty; nothing is cleared for the given context.
        /// </summary>
        public void Clear(PersistenceContext context)
        {
            
        }

        // create newly created data containers
        public override IDataContainer CreateContainer(string typeToCreate)
        {
            // Logs "Load Called" even though this is container creation.
            Console.WriteLine("FEM: Melmedex.FEModeler.Core.Addin.IPersistableAddin: Load Called");
            // Only the FEMSetup container type is created here; any other type string throws, so a
            // new container type must be added to this test.
            if (typeToCreate == "Melmedex.FEModeler.Core.Addin:FEMSetup")
            {
                // Returns a plain DataObjectContainer of the requested type through the static
                // factory also used by the load mechanism.
                return Addin.CreateDataContainer(typeToCreate);
            }
            else
            {
                throw new Exception("Unknown Type " + typeToCreate);
            }
        }

        // Add containers to this function if you support saving
        //
        // This is a Project (Not a Design Point function) -- 
        // containers supporting design points are handled differently
        //
        // Return PersistenceScope.None if you need remove the container from the project, or change the scope to
        // Save the container
        // .Any is almost never appropriate here unless you really know what you are doing
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            // Returns Project for every container type, without looking at containerType.
            return PersistenceScope.Project;
        }

        // This method should Register Commands
        // and intialization for the remote API during Load.
        public override void Load(AddinLoadContext context)
        {
            bool listenerAdded = false;
            // Looks for an existing console trace listener so that reloading the addin does not
            // add a second one and duplicate every trace line.
            foreach (var item in Trace.Listeners)
            {
                if (item is ConsoleTraceListener)
                {
                    listenerAdded = true;
                    break;
                }
            }

            if (!listenerAdded)
            {
                Trace.Listeners.Add(new ConsoleTraceListener());
            }

            Console.WriteLine("FEM: Melmedex.FEModeler.Core: Load Started");

            // Set the AddinDirectoryName so it is loaded from the path where the addin is installed
            AddinDirectoryName = "FEModeler";

            // Translations are loaded before commands register, and LoadTimeInitializer then loads
            // its own translation after registering commands and queries.
            TranslationFile.LoadTranslation("Addins/FEModeler");
            // Registers every command in this assembly; Unload reverses this with
            // UnregisterAllFromExecutingAssembly.
            context.CommandManager.RegisterAllFromExecutingAssembly();
            LoadTimeInitializer.RegisterCommandsAndQueries(context);
            LoadTimeInitializer.LoadTranslation();
            // File types are registered before templates and before GetFileTypeQuery is called
            // with their names by the file reference helpers.
            RegisterFileTypes(context);
            RegisterTemplates(context);
            m_FrameworkEventHandler = new FrameworkEventHandler();
            // Legacy database migration uses a pre-callback and a post-callback on the static
            // migration manager, both handled by LegacyDatabaseMigrationHelper.
            Melmedex.WBDBMigrate.Addin.Manager.RegisterCallback(Melmedex.FEModeler.Core.Commands.LegacyDatabaseMigrationHelper.HandleFEDBMigration);
            Melmedex.WBDBMigrate.Addin.Manager.RegisterPostCallback(Melmedex.FEModeler.Core.Commands.LegacyDatabaseMigrationHelper.PostFEDBMigration);
            // Must run during Load because Migrate iterates _migrationHandlers, which this call
            // creates.
            MigrationHandlers(context);
            prefHandler = new PreferenceHandler();
            // The preference map is read from PreferenceMap.xml in the module root returned for
            // "Addins/FEModeler".
            string fullPrefFile = ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/FEModeler");
            fullPrefFile = Path.Combine(fullPrefFile, "PreferenceMap.xml");
            PreferenceHandler.Load(fullPrefFile);
            // Subscribed after Load so the handler can forward later preference changes to running
            // editors.
            PreferenceHandler.PreferencesChanged += WB2PreferencesChangedHandler;

             // Watches for SimulationGeneratedMesh outputs of the three listed mesh kinds for
             // FEMSetup containers; the subscription is kept so Unload can dispose it.
             outputsGeneratedListener = OutputsGeneratedListener.Subscribe(
                "SimulationGeneratedMesh", ListOperations.Create(
                    "CMDBMesh",
                    "FluentMesh",
                    "StandardMesh"),
                    "Melmedex.FEModeler.Core.Addin:FEMSetup"
              );

            Console.WriteLine("FEM: Melmedex.FEModeler.Core: Load Finished");
        }

        /// <summary>
        /// Storage is not read; the method only logs when loading at project scope, and other
        /// scopes do nothing.
        /// </summary>
        public override void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope)
        { 
     
              if (scope == PersistenceScope.Project)
              {
                 Console.WriteLine("FEM: Melmedex.FEModeler.Core.Addin.IPersistableAddin: Load Called");
              }
        }

        /// <summary>
        /// Registers five migration handlers with the migration manager, each named through
        /// Owned.By&lt;Addin&gt;. Three set both a persistable model version and a framework
        /// version, the custom data handler sets neither, and only r1201to1210 is also kept as a
        /// post-migration step.
        /// </summary>
        private void MigrationHandlers(AddinLoadContext context)
        {
            _migrationHandlers = new List<IPostMigrationStep>();

            R1200toR1201MigrationHandler r1200to1201 = new R1200toR1201MigrationHandler(Owned.By<Addin>("FE1200to1201"), "This migration handler refactors the data management from R12.0.0 to R12.0.1 to handle the change of internal structures for donstream connections.");
            // Target versions tell the migration manager which persisted model and framework
            // versions this handler brings data up to.
            r1200to1201.TargetPersistableModelVersion = new Version(1, 1);
            r1200to1201.TargetFrameworkVersion = new Version(12, 1, 50, 0);
            context.MigrationManager.RegisterMigrationHandler(r1200to1201);

            R1201toR1210MigrationHandler r1201to1210 = new R1201toR1210MigrationHandler(Owned.By<Addin>("FE1201to1210"), "This migration handler refactors the data management from R12.0.1 to R12.1.0 to handle the new multiple mesh import feature.");
            r1201to1210.TargetPersistableModelVersion = new Version(2, 0);
            r1201to1210.TargetFrameworkVersion = new Version(12, 1, 100, 0);
            context.MigrationManager.RegisterMigrationHandler(r1201to1210);
            // Also stored so Migrate can call it as a post-migration step at project scope.
            _migrationHandlers.Add(r1201to1210);

            // Entity type rename handler for FEMSetup containers at project scope, given the two
            // entity type names "FEMSetupObject" and "FEMSetup".
            MigrationHandlerForEntityTypeRename renameEntity = new MigrationHandlerForEntityTypeRename(Owned.By<Addin>("FEMSetup DataEntity"), PersistenceScope.Project, new List<string>() { "Melmedex.FEModeler.Core.Addin:FEMSetup" }, "FEMSetupObject", "FEMSetup");
            renameEntity.TargetPersistableModelVersion = new Version(12, 1, 1);
            renameEntity.TargetFrameworkVersion = new Version(12, 1, 106, 0);
            context.MigrationManager.RegisterMigrationHandler(renameEntity);

            // Registered without target versions, unlike the handlers around it.
            FEModelerMigrationHandlerForCustomData feModelerCustomDataHandler = new FEModelerMigrationHandlerForCustomData(
                    Owned.By<Addin>("FEMCustomData"),
                    "migrates custom data for the FEM product");
            context.MigrationManager.RegisterMigrationHandler(feModelerCustomDataHandler);

            // Deletes the two temporary database path properties from FEMModel entities in
            // FEMSetup containers; the null second argument is passed through as is.
            EntityPropertyMigrationHandler femMigrationHandler = new EntityPropertyMigrationHandler(Owned.By<Addin>("RemoveTemporaryFilePathProperties"),
                    (string)null,
                    PersistenceScope.Project,
                    new List<string>()
                    {
                        "Melmedex.FEModeler.Core.Addin:FEMSetup"
                    },
                    "FEMModel");
            femMigrationHandler.TargetFrameworkVersion = new Version(13, 0, 187, 0);
            // Matches the version returned by the Version property.
            femMigrationHandler.TargetPersistableModelVersion = new Version(13, 1, 2);
            femMigrationHandler.AddPropertyToDelete("TemporaryFEMDatabaseFilePath");
            femMigrationHandler.AddPropertyToDelete("TemporaryRSXDatabaseFilePath");
            context.MigrationManager.RegisterMigrationHandler(femMigrationHandler);
        }

        public override void Migrate(PersistenceContext context, PersistenceScope scope)
        {                 
            // Tests the Project bit with a mask, so a combined scope that includes Project still
            // runs the steps, while a scope without that bit skips them.
            if ((scope & PersistenceScope.Project) == PersistenceScope.Project)
            {
                // Runs in list order; as filled by MigrationHandlers the list holds just the
                // r1201to1210 handler.
                foreach (IPostMigrationStep handler in _migrationHandlers)
                {
                    handler.Migrate(context, scope, this, Internal.szMagicKey);
                }
            }
        }

        /// <summary>
        /// Builds one component template and one system template that contains it.
        /// </summary>
        private void RegisterTemplates(AddinLoadContext context)
        {
            List<string[]> arrays = new List<string[]>();
            List<string> requiredInputTypes = new List<string>();
            requiredInputTypes.AddRange(m_InputTypes);

            Combiner combiner = new Combiner();
            // Each list from Combiner becomes one accepted set of required input types for the
            // component.
            List<List<string>> combined = combiner.GenerateCombinations(requiredInputTypes);

            foreach (var list in combined)
            {
                arrays.Add(list.ToArray());
            }

            // An empty input set is added alongside the combinations of m_InputTypes.
            arrays.Add(new string[0]);

            // The component template binds the container lifecycle (create, delete, refresh,
            // update, reset, clean, duplicate, source list change) to command types, and sets its
            // status and transfer queries and output types.
            context.TemplateRepository
                .AddComponentTemplate("FESetupCellTemplate")
                .SetDisplayName(Message.Format("Model"))
                .SetCanUseTransferDataQuery(typeof(CanUseTransferDataForModelQuery))
                .SetCreatingCommand(typeof(CreateSetupContainerCommand))
                .SetDeletingCommand(typeof(DeleteSetupContainerCommand))
                .SetRefreshCommand(typeof(RefreshSetupCommand))
                .SetUpdateCommand(typeof(UpdateSetupCommand))
                .SetAboutToResetCommand(typeof(AboutToResetModelContainerCommand))
                .SetResetCommand(typeof(ResetSetupContainerCommand))
                .SetCleanCommand(typeof(CleanSetupContainerCommand))
                .SetComponentStatusQuery(typeof(SetupCellStatusQuery))
                .SetDuplicateContainerCommand(typeof(DuplicateSetupContainerCommand))
                .SetDataSourceListChangedCommand(typeof(SetupSourcesChangedCommand))
                .SetRequiredInputTypes(arrays.ToArray())
                .SetOutputTypes("FEMMesh", "FEMSetup", "Geometry")
                .SetComponentImageName("model")
                .SetComponentTypeAbbreviation("Model")
                .SetCreateAllProvidesConnectionsToNewSystem(true)
                .SetValidationCodes("10069")
                .SetIsShareable(false)
                .SetGetEnvironmentForRsmDpUpdateQueryName(typeof(GetEnvironmentForRsmDpUpdateQuery));


            // The system template adds the component by the name "FESetupCellTemplate", so that
            // string must match the AddComponentTemplate name above.
            context.TemplateRepository.AddSystemTemplate("Finite Element Model")
                     .SetToolboxGroup("Component Systems")
                     .SetToolboxDisplayText(Message.Format("Finite Element Modeler"))
                     .SetSystemTypeAbbreviation(DefaultFEMFilenameWithoutExtension)
                     .SetSystemType(DefaultFEMFilenameWithoutExtension)
                     .SetDefaultSystemName(Message.Format("Finite Element Modeler"))
                     .SetCategory("Vertical Systems")
                     .AddComponent(Message.Format("Model"), "FESetupCellTemplate")
                     .SetToolTipText(Message.Format("Use FEModeler to create a geometry out of a mesh"))
                     .SetSystemHelpId("wb2sb_FEMapp")
                     .SetImage("fe");
        }

        /// <summary>
        /// Registers file types and file type extensions
        /// </summary>
        /// <param name="context"></param>
        private static void RegisterFileTypes(AddinLoadContext context)
        {
               // Each file type name registered here is the string later passed to
               // GetFileTypeQuery by GetFileReferenceForModelType, GetFEMFileTypeRef and
               // GetRSXFileTypeRef, so names must stay in step; only this first type gets an
               // import command.
               context.FileTypeRepository.RegisterFileTypeTemplate("FEModelerFileType", null,
            Message.Format("FEModeler Database"), "fe.png",
            typeof(Melmedex.FEModeler.Core.Commands.ImportLegacyDatabase),
            "fedb");
            // The .rsx database type has no import command, unlike .fedb above.
            context.FileTypeRepository.RegisterFileTypeTemplate("ParaMeshFileType", null,
            Message.Format("Geometry Synthesis Database"), "rsx.png",
            null,
            "rsx");
            // Several templates share extensions such as "dat" and "inp", so an extension alone
            // does not identify one file type.
            context.FileTypeRepository.RegisterFileTypeTemplate("ABAQUSInput", null,
            "ABAQUS Input", "import_abaqus.png", null, "dat", "inp");
            context.FileTypeRepository.RegisterFileTypeTemplate("ACMOInput", null,
            "ACMO Input", "import_acmo.png", null, "acmo");
            context.FileTypeRepository.RegisterFileTypeTemplate("MechAPDLCDB", null,
            "Mechanical APDL Input", "import_ansyscdwrite.png", null, "dat", "inp", "cdb", "mac");
            context.FileTypeRepository.RegisterFileTypeTemplate("CFXInput", null,
            "CFX Input", "import_cfx.png", null, "def", "res");
            context.FileTypeRepository.RegisterFileTypeTemplate("CMDBInput", null,
            "Mesh Input", "import_meshing.png", null, "cmdb", "meshdat");
            context.FileTypeRepository.RegisterFileTypeTemplate("FluentInput", null,
            "Fluent Input", "import_fluent.png", null, "msh", "cas");
            context.FileTypeRepository.RegisterFileTypeTemplate("ICEMInput", null,
            "ICEM Input", "import_icem.png", null, "uns");
            context.FileTypeRepository.RegisterFileTypeTemplate("NASTRANBulkData", null,
            "NASTRAN Bulk Data Input", "import_nastran.png", null, "bdf", "dat", "nas");
            context.FileTypeRepository.RegisterFileTypeTemplate("SimulationSetupData", null,
            "Mechanical Input", "import_ds.png", null, "dsdb", "mechdat");
            context.FileTypeRepository.RegisterFileTypeTemplate("STLInput", null,
            "STL Input", "import_stl.png", null, "stl");
            context.FileTypeRepository.RegisterFileTypeTemplate("ABAQUSResults", null, 
            "ABAQUS Results", "import_acmo.png", null, "odb", "fil");
            context.FileTypeRepository.RegisterFileTypeTemplate("MechAPDLRST", null,
            "Mechanical APDL Results", "import_acmo.png", null, "rst");
            context.FileTypeRepository.RegisterFileTypeTemplate("NASTRANResults", null,
            "NASTRAN Results", "import_acmo.png", null, "op2");
            context.FileTypeRepository.RegisterFileTypeTemplate("SAMCEFResults", null,
            "SAMCEF Results", "import_acmo.png", null, "odb", "fil");
        }

        /// <summary>
        /// Re-keys the loaded container, collects its data references under a read lock, then binds
        /// each one to IFEMDataObject and calls PerformPostResumeStep.
        /// </summary>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            Console.WriteLine("FEM: Melmedex.FEModeler.Core.Addin.IPersistableAddin: OnContainerLoad Called");
            // Re-keying comes first, before any reads of the container below.
            context.ReKeyContainer(reference, Internal.szMagicKey);

            IEnumerable<DataReference> references = null;
            using (context.CommandContext.ContainerReadLock(reference))
            {
                 references = context.Project.GetAllDataReferences(reference);
            }
            IFEMDataObject obj;
            foreach (var r in references)
            {
                  obj = null;
                  // The read lock is held only for the bind, so PerformPostResumeStep runs with no
                  // lock held on the container.
                  using (context.CommandContext.ContainerReadLock(reference))
                  {
                     obj = (context.Project.TryBind<IFEMDataObject>(r));
                  }
                  // References that do not bind to IFEMDataObject leave obj null and are skipped.
                  if (obj != null)
                  {
                       obj.PerformPostResumeStep(context);
                  }
             }
        }

        // If you need the context to save in the future, you should persist it
        // here and use it later.
        public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
        {         
           // scope == project
           if (scope == PersistenceScope.Project)
           {       
              // For each FEMSetup container, builds the .fedb and .rsx paths under the active
              // addin directory and waits for SaveInvoker to finish before moving to the next
              // container; other scopes write nothing.
              foreach (var i in context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
              {
                  string fedbFilePath = GetFEMFilePath(context.CommandContext, i);
                  string rsxFilePath = GetRSXFilePath(context.CommandContext, i);
                 
                  Melmedex.FEModeler.Core.Commands.SaveInvoker.InvokeAndWait((IProtectedContext)context.CommandContext, i, fedbFilePath, rsxFilePath, null, null);
              }
              Console.WriteLine("FEM: Melmedex.FEModeler.Core.Addin.IPersistableAddin: Save Called");
           }
        }

        // This should unregister everything registered in Load
        public override void Unload(AddinUnloadContext context)
        {
            // Raised first so any code checking Unloading during teardown already sees it.
            Unloading = true;

            // Any exception inside is logged and swallowed, so unload does not fail, but the steps
            // after the failing one are skipped.
            try
            {
                Console.WriteLine("FEM: Melmedex.FEModeler.Core: Unload Started");
                IProtectedContext ctx = context.CommandManager.RootContext;
                // Running editors are killed through ExitInvoker and waited on before their
                // connections are cleared.
                foreach (EditorConnection con in EditorConnectionManager.Values)
                {
                    if (con.IsRunning)
                    {
                        ExitInvoker.InvokeAndWait(ctx, con.Container.ContainerReference, ExitCommand.ExitOptions.Kill);
                    }
                }

                // unsubscribes and closes connections
                ClearEditorConnections();

                // detach handler for any generated outputs
                if (outputsGeneratedListener != null)
                {
                    // Disposing detaches the outputs subscription made in Load; setting null keeps
                    // a second Unload from disposing it again.
                    outputsGeneratedListener.Dispose();
                    outputsGeneratedListener = null;
                }

                // Reverses RegisterAllFromExecutingAssembly from Load.
                context.CommandManager.UnregisterAllFromExecutingAssembly();
                Console.WriteLine("FEM: Melmedex.FEModeler.Core: Unload Finished");
            }
            catch (Exception e)
            {
                Console.WriteLine("FEM: (Unload) " + e.ToString());
            }
        }

        public override global::System.Version Version
        {
            get 
            {
                // Persistable model version of this addin, 13.1.2, the same value the last
                // migration handler targets.
                return new System.Version(13, 1, 2);
            }
        }

#region Support_Functions

        /// <summary>
        /// Does nothing when the container's model has no FEMFilePath value; otherwise backs up the
        /// addin's "FEModeler" files under the container's unique system directory.
        /// </summary>
        internal static void BackupFiles(IProtectedContext context, DataContainerReference container)
        {
            // Uses the container overload of GetFEMModel, which returns the first FEMModel
            // reference in the container.
            DataReference dataRef = GetFEMModel(context, container);           
            string fedbFilePath = GetPropertyForProjectFile(context, dataRef, "FEMFilePath");
            if (string.IsNullOrEmpty(fedbFilePath))
            {
                return;
            }
                      
            string uniqueFEMDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            context.Project.FileManager.BackupAddinFiles(uniqueFEMDir, "FEModeler");
        }

        //Used for the Load mechanism registered
        public static DataObjectContainer CreateDataContainer(string type)
        {
            // Shared by CreateContainer and the registered load mechanism.
            return new DataObjectContainer(type);
        }

        /// <summary>
        /// Returns the first FEMSetup container whose name equals the argument (ordinal,
        /// case-sensitive string comparison), or null if none matches.
        /// </summary>
        public static DataContainerReference GetFEMContainerByName(IProtectedContext context, string name)
        {
            foreach (DataContainerReference dcr in context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                if (dcr.Name == name)
                {
                    return dcr;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a path property and turns a relative value into an absolute one under the active
        /// design point directory; empty or missing values give null, and rooted values are logged
        /// and returned unchanged.
        /// </summary>
        internal static string GetPropertyForProjectFile(IProtectedContext context, DataReference reference, string property)
        {
           string pathValue = DataModelHelper.GetProperty<string>(context, reference, property);
           if(string.IsNullOrEmpty(pathValue)) 
           {
              return null;
           }

           if (!Path.IsPathRooted(pathValue))
           {
              // Separators are normalized before combining. For example, ".\FEM\FEM.fedb" under
              // design point directory D becomes D/./FEM/FEM.fedb, which GetFullPath then reduces
              // to D/FEM/FEM.fedb.
              pathValue = FileSystem.ConvertPathSeparator(pathValue);
              string dir = context.Project.FileManager.GetActiveDesignPointDirectoryPath();
              string combinedPath = Path.Combine(dir, pathValue);
              string fullPath = Path.GetFullPath(combinedPath);
              return fullPath;
           }
           Console.WriteLine("FEM: The value for property " + property + " is " + pathValue + " and it doesn't seem to be a relative File Path");
           return pathValue;
        }

        /// <summary>
        /// Inverse of GetPropertyForProjectFile. Every occurrence of the active design point
        /// directory is replaced with "." (case-sensitive), so D\FEM\x.fedb is stored as
        /// .\FEM\x.fedb. A path outside that directory stays absolute, and a null value throws at
        /// Replace.
        /// </summary>
        internal static void SetPropertyForProjectFile(IFullContext context, DataReference reference, string property, string value)
        {
            string activeDPPath = context.Project.FileManager.GetActiveDesignPointDirectoryPath();
            string pathValRelative = value.Replace(activeDPPath, ".");
            context.SetProperty<string>(reference, property, pathValRelative);
        }

        /// <summary>
        /// Returns the first reference of the given type in the container, or null; references are
        /// read under a read lock and filtered after it is released.
        /// </summary>
        internal static DataReference GetDataReference(IFullContext context, DataContainerReference femDataContainer, string entityType)
        {
            IEnumerable<DataReference> refs = null;

            using (context.ContainerReadLock(femDataContainer))
            {
                refs = context.Project.GetAllDataReferences(femDataContainer);
            }
           
            foreach (DataReference r in refs)
            {
                if (r.Type == entityType)
                {
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first FEMUpstreamConnections object. It throws when the type is absent or
        /// when the reference does not bind to UpstreamConnectionsObject, so callers get either an
        /// object or an exception, never null.
        /// </summary>
        public static UpstreamConnectionsObject GetUpstreamConnections(IQueryContext context, DataContainerReference femDataContainer)
        {
            IEnumerable<DataReference> refs = null;

            using (context.ContainerReadLock(femDataContainer))
            {
                refs = context.Project.GetAllDataReferences(femDataContainer);
            }

            foreach (DataReference r in refs)
            {
                if (r.Type == "FEMUpstreamConnections")
                {
                    UpstreamConnectionsObject obj = context.TryBind<UpstreamConnectionsObject>(r);
                    // Cast to object so the null test uses reference equality rather than any
                    // overloaded operator on the type.
                    if ((object)obj == null)
                    {
                        throw new Exception("The Upstream connections object does not implement the UpstreamConnectionsObject class");
                    }
                    return obj;
                }
            }

            throw new Exception("We could not find the UpstreamConnections data object in the container");
        }

        /// <summary>
        /// Counterpart of GetUpstreamConnections for FEMDownstreamConnections, with the same
        /// throw-instead-of-null rule.
        /// </summary>
        public static DownstreamConnectionsObject GetDownstreamConnections(IProtectedContext context, DataContainerReference femDataContainer)
        {
            IEnumerable<DataReference> refs = null;

            using (context.ContainerReadLock(femDataContainer))
            {
                refs = context.Project.GetAllDataReferences(femDataContainer);
            }

            foreach (DataReference r in refs)
            {
                if (r.Type == "FEMDownstreamConnections")
                {
                    DownstreamConnectionsObject obj = (context.TryBind<DownstreamConnectionsObject>(r));
                    if ((object)obj == null)
                    {
                        throw new Exception("The Upstream connections object does not implement the DownstreamConnectionsObject class");
                    }
                    return obj;
                }
            }

            throw new Exception("We could not find the DownstreamConnections data object in the container");
        }

        /// <summary>
        /// Queried once and cached statically; later calls return the cached reference even when
        /// called with a different context.
        /// </summary>
        public static DataReference GetFEMFileTypeRef(IFullContext context)
        {
            if (_fedbFileRef == null)
            {
                _fedbFileRef = GetFileTypeQuery.InvokeAndWait(context, "FEModelerFileType");
            }
            return _fedbFileRef;
        }

        /// <summary>
        /// Cached in the same way as GetFEMFileTypeRef, for the .rsx file type.
        /// </summary>
        public static DataReference GetRSXFileTypeRef(IFullContext context)
        {
            if (_rsxFileRef == null)
            {
                _rsxFileRef = GetFileTypeQuery.InvokeAndWait(context, "ParaMeshFileType");
            }
            return _rsxFileRef;
        }

        public static string GetFEMFilePath(IFullContext context, DataContainerReference container)
        {
            return GetFilePath(context, container, "FEM.fedb");
        }

        public static string GetRSXFilePath(IFullContext context, DataContainerReference container)
        {
            return GetFilePath(context, container, "FEM.rsx");
        }

        /// <summary>
        /// Result is &lt;active addin directory for the container's unique system directory and
        /// "FEModeler"&gt;/&lt;fileName&gt;, e.g. .../FEM.fedb; nothing checks that the file
        /// exists.
        /// </summary>
        private static string GetFilePath(IFullContext context, DataContainerReference container, string fileName)
        {
            string systemDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);

            string femFilePath = Path.Combine(context.Project.FileManager.GetActiveAddinDirectoryPath(systemDir, "FEModeler"), fileName);
                        
            return femFilePath;
        }

        /// <summary>
        /// Requires exactly one component for the container and throws otherwise; returns the
        /// DisplayText property of that component's system.
        /// </summary>
        public static string GetFESystemDisplayName(IQueryContext context, DataContainerReference container)
        {
            var components = GetComponentsForContainerQuery.InvokeAndWait(context, container, false);            

            if (components.Count != 1)
            {
                throw new InvalidOperationException("We should have one and only one cell for this FE Model Container");
            }

            var cell = ListOperations.First(components);
            var system = GetSystemForComponentQuery.InvokeAndWait(context, cell);
            string displayText = DataModelHelper.GetProperty<string>(context, system, "DisplayText");
            
            return displayText;
        }

        /// <summary>
        /// Unlike GetFESystemDisplayName, zero components returns null, while more than one still
        /// throws.
        /// </summary>
        public static DataReference GetSystemReferenceFromFEMContainerReference(IProtectedContext context, DataContainerReference cont)
        {
            var components = GetComponentsForContainerQuery.InvokeAndWait(context, cont, false);
            int count = ListOperations.Count(components);
            if (count == 0)
            {
                // This means that if has been a disconnection between the FE Modeler component and the system it belongs to
                return null;
            }
            else if (count > 1)
            {
                throw new InvalidOperationException("We shouldn't have more than one cell for a FE container");
            }

            var system = GetSystemForComponentQuery.InvokeAndWait(context, ListOperations.First(components));
            return system;
        }

        /// <summary>
        /// Looks in the container itself first and falls back to the first source container when no
        /// entity of that type is present.
        /// </summary>
        public static DataReference GetEntity(IProtectedContext context, DataContainerReference container, string entityType)
        {
            IEnumerable<DataReference> entityRefs = ProjectSchematicHelper.GetDataReferencesByType(context, container, entityType);
            if (ListOperations.IsEmpty(entityRefs))
            {
                return GetSourceEntity(context, container, entityType);
            }

            // Assume one simm file per container.
            // There will be no need for multi CAD capability for FE Model.
            return ListOperations.First(entityRefs);
        }

        /// <summary>
        /// Uses the first source container registered for the entity type; more than one is logged
        /// but not an error, and none returns null.
        /// </summary>
        public static DataReference GetSourceEntity(IProtectedContext context, DataContainerReference container, string entityType)
        {   
            var containersList = GetSourcesForContainerQuery.InvokeAndWait(context, container);
            List<DataContainerReference> cont;
            // TryGetValue leaves cont null when the type has no entry, which the next test
            // handles.
            containersList.TryGetValue(entityType, out cont);
            if (cont == null || cont.Count == 0)
            {
                Console.WriteLine("FEM: Source container for " + entityType + " not found.");
                return null;
            }
            if (cont.Count > 1)
            {
                Console.WriteLine("FEM: More than one source container for " + entityType + " exists.");
            }

            var entityRefs = ProjectSchematicHelper.GetDataReferencesByType(context, cont[0], entityType);
            return ListOperations.First(entityRefs);
        }

        /// <summary>
        /// Returns null when the reference does not bind to SystemEntity or when none of its
        /// containers has the given type; otherwise the first match.
        /// </summary>
        public static DataContainerReference GetContainerFromSystemAndType(string type, IProtectedContext context, DataReference system)
        {
            var systemEnt = context.TryBind<SystemEntity>(system);
            if ((object)systemEnt == null)
            {
                return null;
            }

            foreach (DataContainerReference dcr in systemEnt.ContainsContainers)
            {
                if (context.Project.GetContainerType(dcr) == type)
                {
                    return dcr;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps a model type to the file type name registered in RegisterFileTypes, then returns
        /// the cached reference for it. For example, ModelType.Fluent maps to "FluentInput", which
        /// is queried on the first call and served from modelFileReferences afterwards.
        /// </summary>
        public static DataReference GetFileReferenceForModelType(IProtectedContext context, ModelType modelType)
        {
            if (modelType == ModelType.Unknown)
            {
                // Unknown is rejected here; any other unmapped value reaches the default case and
                // throws as well.
                throw new InvalidOperationException("The given model type is unknown!");
            }

            string typeString = null;
            DataReference fileReference;

            switch (modelType)
            {
                case ModelType.Abaqus:
                        typeString = "ABAQUSInput";
                        break;
                case ModelType.AbaqusResults:
                        typeString = "ABAQUSResults";
                        break;
                case ModelType.ACMO:
                        typeString = "ACMOInput";
                        break;
                case ModelType.CFX:
                        typeString = "CFXInput";
                        break;
                case ModelType.CMDB:
                        typeString = "CMDBInput";
                        break;
                case ModelType.FEModeler:
                        typeString = "FEModelerFileType";
                        break;
                case ModelType.Fluent:
                        typeString = "FluentInput";
                        break;
                case ModelType.Icem:
                        typeString = "ICEMInput";
                        break;
                case ModelType.MechAPDLCDB:
                        typeString = "MechAPDLCDB";
                        break;
                case ModelType.MechAPDLRST:
                        typeString = "MechAPDLRST";
                        break;
                case ModelType.Nastran:
                        typeString = "NASTRANBulkData";
                        break;
                case ModelType.NastranResults:
                        typeString = "NASTRANResults";
                        break;
                case ModelType.SamcefResults:
                        typeString = "SAMCEFResults";
                        break;
                case ModelType.SimulationSetup:
                        typeString = "SimulationSetupData";
                        break;
                case ModelType.STL:
                        typeString = "STLInput";
                        break;
                default:
                        throw new InvalidOperationException("No file reference exists for this type!");
            }
            
            // The query runs only on a cache miss; the dictionary is not locked, so concurrent
            // first calls are not coordinated.
            if (!modelFileReferences.ContainsKey(modelType))
            {
                fileReference = GetFileTypeQuery.InvokeAndWait(context, typeString);
                modelFileReferences.Add(modelType, fileReference);
            }

            return modelFileReferences[modelType];
        }

        /// <summary>
        /// Get all FEM-related data objects.
        /// Used for regeneration of V2 of Model Data Object.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        internal static IEnumerable<DataReference> GetFEMDataObjects(IProtectedContext context, DataContainerReference container)
        {
            // Returns every data reference in the container, read under a read lock, with no
            // filtering by type.
            IEnumerable<DataReference> entityRefs = null;
            using (context.ContainerReadLock(container))
            {
                 entityRefs = context.Project.GetAllDataReferences(container);
            }

            return entityRefs;
        }

        /// <summary>
        /// Any exception from the lookup, including one raised when no entity of the type exists,
        /// is turned into a null result.
        /// </summary>
        public static DataReference GetFEMEntityFromContainerAndType(IProtectedContext context, string type, DataContainerReference container)
        {
            try
            {
                return ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(context, container, type));
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Queries in all FEM Container the reference of the model data object whose FEMHash property is the given value
        /// </summary>
        /// <param name="context"></param>
        /// <param name="femHash"></param>
        /// <returns></returns>
        internal static DataReference GetFEMModel(IQueryContext context, string femHash)
        {
            // Scans FEMModel references in every FEMSetup container of the project and returns the
            // first whose FEMHash equals the argument; when none matches it returns null.
            foreach (var container in context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                var dataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, container, "FEMModel");
                foreach (var dataReference in dataReferences)
                {
                    string storedFEMHash = DataModelHelper.GetProperty<string>(context, dataReference, "FEMHash");
                    if (storedFEMHash == femHash)
                    {
                        return dataReference;
                    }
                }
            }
            // We dont expect to not encounter the FEMHash we have, we can throw
            // an exception here if that is not valid in the future.
            new Exception("The Model Data Object which FemHash is " + femHash + " could not be found");
            return null;
        }

        /// <summary>
        /// Get the reference of ModelObject within a container
        /// </summary>
        /// <param name="context"></param>
        /// <param name="femDataContainer"></param>
        /// <returns></returns>
        public static DataReference GetFEMModel (IQueryContext context, DataContainerReference femDataContainer)
        {
            // GetFEMObject returns a list rather than null, so the first element is taken from
            // that list.
            var entityRefs = Addin.GetFEMObject(context, femDataContainer, "FEMModel");
            if (entityRefs != null)
            {
                return ListOperations.First(entityRefs);
            }
            return null;
        }

        /// <summary>
        /// Get the reference of InternalModelObject within a container
        /// </summary>
        /// <param name="context"></param>
        /// <param name="femDataContainer"></param>
        /// <returns></returns>
        public static DataReference GetFEMInternalModel(IQueryContext context, DataContainerReference femDataContainer)
        {
            var entityRefs = Addin.GetFEMObject(context, femDataContainer, "FEMInternalModel");
            if (entityRefs != null)
            {
                return ListOperations.First(entityRefs);
            }
            return null;
        }

        /// <summary>
        /// Collects references under a read lock, then filters by exact type outside it; the result
        /// keeps the order of GetAllDataReferences and may be empty.
        /// </summary>
        public static IEnumerable<DataReference> GetFEMObject(IQueryContext context, DataContainerReference femDataContainer, string objectType)
        {
            IEnumerable<DataReference> refs = null;
            using (context.ContainerReadLock(femDataContainer))
            {
                 refs  = context.Project.GetAllDataReferences(femDataContainer);
            }
            
            List<DataReference> res = new List<DataReference>();
            foreach (DataReference r in refs)
            {
                if (r.Type == objectType)
                {
                    res.Add(r);
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the first FEMParameterHandler reference bound to ParameterHandlerObject; a
        /// missing reference throws ArgumentException.
        /// </summary>
        internal static ParameterHandlerObject GetFEMParameterHandlerObj(IProtectedContext context, DataContainerReference femDataContainer)
        {
            IEnumerable<DataReference> refs = null;

            using (context.ContainerReadLock(femDataContainer))
            {
                refs = context.Project.GetAllDataReferences(femDataContainer);
            }

            DataReference parameterHandlerRef = null;

            foreach (DataReference r in refs)
            {
                if (r.Type == "FEMParameterHandler")
                {
                    parameterHandlerRef = r;
                    break;
                }
            }

            if (parameterHandlerRef == null)
            {
                throw new ArgumentException("Invalid Parameter Handler Data Referrence");
            }
          ParameterHandlerObject parameterHandler = context.TryBind<ParameterHandlerObject>(parameterHandlerRef);
          return parameterHandler;
        }

        public static IEnumerable<DataReference> GetFEMUserInputMeshes(IQueryContext context, DataContainerReference femDataContainer)
        {
            return GetFEMObject(context, femDataContainer, "FEMUserInputMesh");
        }

        /// <summary>
        /// True when the container's model object lists at least one input mesh.
        /// </summary>
        internal static bool HasAtLeastOneInputMesh(IQueryContext context, DataContainerReference container)
        {
            DataReference femReference = GetFEMModel(context, container);
            var femModel = context.TryBind<ModelObject>(femReference);
            List<DataReference> inputMeshes = femModel.InputMeshes;

            return !(0 == inputMeshes.Count);
        }      

        /// <summary>
        /// Returns true at the first input mesh implementing UpstreamInputMeshObject; each mesh is
        /// checked under a read lock on the mesh's own container, which is taken from the mesh
        /// reference itself.
        /// </summary>
        internal static bool HasAtLeastOneUpstreamInputMesh(IQueryContext context, DataContainerReference container)
        {
            DataReference femReference = GetFEMModel(context, container);
            var femModel = context.TryBind<ModelObject>(femReference);
            List<DataReference> inputMeshes = femModel.InputMeshes;

            foreach (DataReference mesh in inputMeshes)
            {
                bool isUpstreamMesh = false;
                using (context.ContainerReadLock(mesh.Container))
                {
                      isUpstreamMesh = context.Project.Implements<UpstreamInputMeshObject>(mesh);
                }
                if (isUpstreamMesh)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the container has an upstream input mesh and IncompatibleWithDPs is true;
        /// with no upstream mesh the property is read but ignored.
        /// </summary>
        internal static bool IsFEModelProblematicForUpdates(IProtectedContext context, DataContainerReference container)
        {
            DataReference interlModelRef = GetFEMInternalModel(context, container);

            bool isIncompWithDPs = DataModelHelper.GetProperty<bool>(context, interlModelRef, "IncompatibleWithDPs");
            bool hasAtLeastOneUpstreamMesh = HasAtLeastOneUpstreamInputMesh(context, container);

            // Not offering spatial and/or time mapping is unacceptable when there are mesh-based input data that..
            // .. are attached to this FE Modeler and the database for this FE Container is not compatible with design points
            if (hasAtLeastOneUpstreamMesh)
            {
                return isIncompWithDPs;
            }
            return false;
        }

        /// <summary>
        /// Key format is "dp" + active design point name + ":" + hash; a design point named "0" and
        /// hash "abc" give "dp0:abc", so the same model has a separate key per design point.
        /// </summary>
        internal static string CreateKey(IQueryContext context, string femHash)
        {
            DataReference dpDataReference = GetActiveDesignPointQuery.InvokeAndWait(context);
            string key = "dp" + dpDataReference.Name + ":" + femHash;
            return key;
        }

        internal static string CreateKey(IQueryContext context, DataReference femModel)
        {
            // Reads the model's FEMHash and builds the key from it, the same way
            // EditorConnectionManager keys are built.
            string FEMHash = DataModelHelper.GetProperty<string>(context, femModel, "FEMHash");
            return CreateKey(context, FEMHash);
        }

        /// <summary>
        /// Query if there is a EditorConnection for the given DPDependant FE Container and the current active design pont
        /// </summary>
        /// <param name="context"></param>
        /// <param name="femDataContainer"></param>
        /// <returns></returns>
        internal static EditorConnection GetFEMEditorConnection(IQueryContext context, DataContainerReference femDataContainer)
        {
            // Lookup uses the currently active design point, so a connection made under another
            // design point is not found here.
            DataReference femModel = GetFEMModel(context, femDataContainer);
            string key = CreateKey(context, femModel);

            if (EditorConnectionManager.ContainsKey(key))
            {
                return EditorConnectionManager[key];
            }
            return null;
        }

        internal static void SetCommandContext(IFullContext context)
        {
            // Sets the static context used by Context; it is replaced on each call.
            _commandContext = context;
        }

        /// <summary>
        /// converts upstream connections into mesh files.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        internal static void TransformUpstreamConnections(IFullContext context, DataContainerReference container)
        {
            // Replaces every upstream connection with a local mesh file input. It requires at
            // least one connection, and for each mesh it copies the transfer file into the cache,
            // adds it as a mesh file and removes the upstream mesh. It then restores
            // UserFileImported and signals a refresh.
            UpstreamConnectionsObject upstreamConnectionsObject = GetUpstreamConnections(context, container);
            if (upstreamConnectionsObject.ConnectionsCount == 0)
            {
                throw new InvalidOperationException("We should have at least one upstream connection here.");
            }
            DataReference interlModelRef = GetFEMInternalModel(context, container);
            // Read before the mesh commands run and written back after the loop, so whatever
            // status those commands set is replaced by this earlier value.
            ImportationStatus importationStatus = context.GetProperty<ImportationStatus>(interlModelRef, "UserFileImported");
            DataReference femModelRef = GetFEMModel(context, container);

            ModelObject femModelObject = context.TryBind<ModelObject>(femModelRef);
            // Keys are copied into a list first, so the loop runs over a fixed set while the add
            // and remove commands change the model.
            List<Guid> refs = new List<Guid>(upstreamConnectionsObject.RetrieveAllConnectionKeys(container));

            foreach (Guid connectionKey in refs)
            {
                Set<UpstreamInputMeshObject> upstreamInputMeshes = femModelObject.GetUpstreamInputMeshesFromKey(context, connectionKey);
                // A key with no matching meshes aborts the whole transformation; meshes converted
                // for earlier keys stay converted.
                if (upstreamInputMeshes == null || upstreamInputMeshes.Count == 0)
                {
                    throw new InvalidOperationException("We couldn't find the Upstream Input Mesh object which key is " + connectionKey);
                }
                foreach (UpstreamInputMeshObject upstreamInputMeshObject in upstreamInputMeshes)
                {
                    // Get the transfer file path from any upstream mesh
                    string transferFilePath = DataModelHelper.GetProperty<string>(context, upstreamInputMeshObject.FileReference, "Location");
                    // A missing or empty transfer path only skips that mesh with an info message.
                    if (string.IsNullOrEmpty(transferFilePath) || !File.Exists(transferFilePath))
                    {
                        ErrorHelper.PublishInfoMessage(Message.Format("The upstream connection \"{0}\" couldn't be converted to a classical Input Mesh file because its associated transfer file does not exist.", upstreamInputMeshObject.GetDisplayText()));
                        continue;
                    }
                    
                    // Copy the transfer file in the Model/InputMeshesCache folder. RemoveInputMeshCommand remove the file ref
                    // so we need to copy it to another place.
                    string uniqueFEMDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                    string dpSpecificCacheDir = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueFEMDir, "FEModeler");
                    string cacheDir = Path.Combine(dpSpecificCacheDir, "InputMeshesCache");
                    // The copy keeps only the file name, so two transfer files with the same name
                    // overwrite each other in InputMeshesCache.
                    string destFilePath = Path.Combine(cacheDir, Path.GetFileName(transferFilePath));
                    if (!Directory.Exists(Path.GetDirectoryName(destFilePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(destFilePath));
                    }
                    // The copy happens before the format check, so a mesh skipped for an unknown
                    // format still leaves its copied file in the cache.
                    File.Copy(transferFilePath, destFilePath, true);

                    // Create the container
                    if (upstreamInputMeshObject.FileFormat == ModelType.Unknown)
                    {
                        ErrorHelper.PublishInfoMessage(Message.Format("The upstream connection \"{0}\" couldn't be converted to a classical Input Mesh file because its model format is unknown.", upstreamInputMeshObject.GetDisplayText()));
                        continue;
                    }
                    // Adds the cached copy as a mesh file input, then removes the upstream mesh,
                    // whose file reference no longer matters once the copy exists.
                    AddMeshFileInvoker.InvokeAndWait(context, container, destFilePath, upstreamInputMeshObject.FileFormat, false, true);
                    RemoveInputMeshInvoker.InvokeAndWait(context, upstreamInputMeshObject.GetDataReference(), false);
                }

                // Published once per connection key, even if every mesh for that key was skipped.
                ErrorHelper.PublishInfoMessage(
                    Message.Format("The link to the upstream system of this FE Modeler system has been broken because the Components were " +
                    "modified or a Target Configuration has been created. In these two cases, the FE Modeler system is automatically unliked " +
                    "from any upstream system to prevent its internal data to be deleted if the upstream data comes to change. This connection " +
                    "has then been converted into a classical mesh file input and the associated file is now cached in the FE Modeler system " +
                    "directory. Therefore, the local data are now safe."
                ));
            }

            context.SetProperty(interlModelRef, "UserFileImported", importationStatus);
            // Refresh
            using (context.ContainerWriteLock(container))
            {
                 context.Project.SignalRefreshed(container);
            }
        }

        internal static void RegisterNewEventHandler(EditorConnection editorConnection)
        {
            // Subscribes to the disconnect event before starting event processing, so
            // WorkbenchDisconnecting is attached when the connection begins processing events.
            editorConnection.OnDisconnectingEditorConnection += WorkbenchDisconnecting;
            editorConnection.StartProcessEvents();
        }

        internal static void ClearEditorConnections()
        {
            // Handlers are detached before CloseEditor. If the disconnect event fired here,
            // WorkbenchDisconnecting would remove entries from the dictionary being enumerated,
            // which would break the loop.
            foreach (EditorConnection con in EditorConnectionManager.Values)
            {
                con.OnDisconnectingEditorConnection -= WorkbenchDisconnecting;

                con.CloseEditor(false); // Close connection

                // Each connection object is deleted from its container under a write lock taken
                // through the static Context.
                using (Context.ContainerWriteLock(con.Container.ContainerReference))
                {
                     con.Container.DeleteDataObject(con);
                }
            }

            // Cleared only after the loop, so no entry is removed while Values is being
            // enumerated.
            EditorConnectionManager.Clear();
        }

        /// <summary>
        /// Returns all the upstream input meshes that a given connection key points towards
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <param name="connectionKey"></param>
        /// <returns></returns>
        internal static IEnumerable<UpstreamInputMeshObject> FindAllMeshObjects(IQueryContext context, DataContainerReference container, Guid connectionKey)
        {
            // Takes the container's first FEMModel and asks its model object for the upstream
            // meshes stored under the connection key.
            DataReference femModelRef = GetFEMModel(context, container);
            ModelObject femModelObject = context.TryBind<ModelObject>(femModelRef);

            return femModelObject.GetUpstreamInputMeshesFromKey(context, connectionKey);
        }

        /// <summary>
        /// Pass on a callback event from the Framework settings to RST
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        internal static void WB2PreferencesChangedHandler(object sender, PreferencesChangedEventArgs args)
        {
            // Find all active RSTs:
            var dataContainers = args.Context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup");
            foreach (var dataContainer in dataContainers)
            {
                var connection = GetFEMEditorConnection(args.Context, dataContainer);
                if (connection != null && connection.IsRunning)
                {
                    // Update the settings
                    GlobalPreferencesUpdateEventArgs rstArgs = new GlobalPreferencesUpdateEventArgs();
                    foreach (KeyValuePair<string, object> entry in args.WB1Preferences)
                    {
                        rstArgs.Preferences.Add(entry.Key, entry.Value);
                    }

                    // Pass the message onwards.
                    connection.CallEditorMember("UpdateGlobalPreferences", new object[] { rstArgs });
                }
            }
        }

        internal static void WorkbenchDisconnecting(Object sender, EventArgs args)
        {
            // Sender is cast with as; a sender that is not an EditorConnection yields null here.
            EditorConnection connection = sender as EditorConnection;

            // It is no longer of any concern
            connection.OnDisconnectingEditorConnection -= WorkbenchDisconnecting;
            
            if (connection.Container != null)
            {
                // The connection is deleted from its container and the editor closed while the
                // write lock is held.
                using (Context.ContainerWriteLock(connection.Container.ContainerReference))
                {
                    connection.Container.DeleteDataObject(connection);

                    connection.CloseEditor(false);
                }
            }
            else
            {
                Console.WriteLine("FEM: While disconnecting the Workbench Editor to WB2, the EditorConnection.Container reference is null");
            }

            // The key is rebuilt from the connection's model hash and the currently active design
            // point, then removed from EditorConnectionManager; Remove does nothing if no entry
            // matches.
            string key = CreateKey(Context, connection.ModelHash);
            EditorConnectionManager.Remove(key);
        }
#endregion Support_Functions
    }
}
