/*
 * Connects the geometry add-in to the host project framework. On Load it registers commands, a
 * geometry file type, preference handling, two property migration handlers and a legacy database
 * migration callback; on Save it writes each geometry container's model through the Save command.
 * Most other members are static helpers that start from a geometry container, find its "Geometry"
 * entity, bind it to a GeometryDataObject, and then read or write properties or drive the running
 * editor through GeometryEditor. Shared state lives in the nested StaticHelper class: connection
 * objects per editor GUID, cached contexts, the project files directory and the current
 * design-point directory name. Load must run before helpers that index those dictionaries, and the
 * cached directories must be current before target paths are built. Registered external files are
 * tracked in a per-geometry dictionary, and registration, repair and migration all read that
 * dictionary and write it back.
 */
namespace Melmedex.DesignModeler.Core
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Reflection;
	using System.IO;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Runtime.Remoting.Lifetime;
	using System.Runtime.Versioning;
	using System.Threading;
	using System.Text.RegularExpressions;
	using System.Xml;
	using Melmedex.Core;
	using Melmedex.Core.Locale;
	using Melmedex.Core.Commands;
	using Melmedex.Core.Commands.Standard;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.Addins;
	using Melmedex.Core.Events;
	using Melmedex.Core.FileManagement;
	using Melmedex.Core.FileManagement.Queries;
	using Melmedex.Core.FileManagement.Commands;
	using Melmedex.Core.Persistence;
	using Melmedex.Core.Persistence.Migration;
	using Melmedex.Core.Units;
	using Melmedex.Core.Preference.Commands;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.DesignModeler.Core.DataModel;
	using Melmedex.DesignModeler.Core.Commands;
	using Melmedex.DesignModeler.Core.Preferences;
	using Melmedex.ParameterManager;
	using Melmedex.ProjectSchematic;
	using Melmedex.ProjectSchematic.Commands;
	using Melmedex.ProjectSchematic.Data;
	using Melmedex.ProjectSchematic.Queries;
	using Melmedex.DesignModeler.Utilities.CAD;
	using Melmedex.Addins.Infrastructure.StaticHelpers;
	using Melmedex.Addins.Infrastructure.Preferences;
	using Melmedex.Utilities;
	using Melmedex.WBDBMigrate;
	using Melmedex.Common.Interop.MelvirenCoreObjects;
	using Melmedex.Common.Interop.DSPartMgr;
	using Melviren.ComponentSystem.Interop;
	using Melviren.DesignModeler.RemoteItf;
    
    
    /// <summary>
    /// Persistable add-in and lease sponsor. As ISponsor it answers remoting lease renewals, and as
    /// PersistableAddinBase it receives load, unload, save, migrate and container-load callbacks
    /// from the framework. Apart from the version, the preference handler, the framework event
    /// handler and the migration handler, all state is static, so every geometry container in the
    /// process shares it.
    /// </summary>
    public class Addin : PersistableAddinBase, ISponsor
    {
        /// <summary>
        /// Fixed in the constructor and returned by the Version override. It is the add-in's own
        /// version, separate from the target versions given to the migration handlers in Load.
        /// </summary>
        private readonly Version _DesignModelerAddinVersion;

        /// <summary>The add-in's identifier, the prefix of its container types, and the Geometry container type.</summary>
        public const string AddIn_ID = "Melmedex.DesignModeler.Core.Addin";
        /// <summary>
        /// Identifier and ComponentType are built from AddIn_ID by constant concatenation.
        /// ComponentType is therefore the AddIn_ID string followed by ":Geometry", the same
        /// container type string that the rest of the class writes out literally when it queries
        /// containers.
        /// </summary>
        public const string Identifier = AddIn_ID;
        public const string ComponentType = AddIn_ID + ":Geometry";

		#region Static Variables
		/// <summary>
		/// Created in Load, and its doWBDBMigrate method is registered there as the resume callback
		/// of the legacy database migration manager.
		/// </summary>
		internal WBDBAGDBMigrate _wbdbMigrateHandler;
		/// <summary>
		/// Modeler configuration read from an install-directory XML file by
		/// CacheSpaceClaimConfiguration. It starts as DirectModeler, and IsSCInAddinMode compares
		/// against it.
		/// </summary>
		private static eSpaceClaimConfiguration _spaceClaimConfigurationS = eSpaceClaimConfiguration.DirectModeler;
		/// <summary>
		/// Set in Load and exposed through the PreferenceHandler property. Its PreferencesChanged
		/// event pushes changed preferences to every running editor.
		/// </summary>
		private static PreferenceHandler _prefHandler;
        private Commands.FrameworkEventHandler _frameworkEventHandler;
        /// <summary>
        /// Outcome of the most recent PushParametersToGeometryEditor call, read and written through
        /// LastParameterUpdateSucceeded. It starts true, so a process that has pushed no parameters
        /// yet reports success.
        /// </summary>
        internal static bool _lastParameterUpdateSucceeded = true; 
        /// <summary>
        /// Lock object that serialises WriteLogMessage, so appends from several threads do not
        /// interleave inside the shared log file.
        /// </summary>
        private static Object _logFileLock = new Object(); 
        /// <summary>
        /// Process-wide state shared by the static helpers. The three dictionaries are created in
        /// Load and set to null in Unload, so helpers that index them, such as
        /// throwExceptionIfGeometryAppBusy or IsDMBusy, must run while the add-in is loaded.
        /// </summary>
        internal class StaticHelper
        {
            /// <summary>
            /// Connection objects keyed by the geometry object's Guid property. The busy flag on
            /// each entry is what throwExceptionIfGeometryAppBusy, SetGeometryEditorBusy and
            /// IsDMBusy read or set, and a missing entry reads as not busy.
            /// </summary>
            internal static Dictionary<Guid, GeometryApplicationConnectionObject> _GeometryApplicationConnectionObjects;
            internal static Dictionary<Guid, Commands.DesignModelerCallbackHelper> _DesignModelerCallbackHelpers;
            internal static Dictionary<Guid, Commands.SpaceClaimCallbackHelper> _SpaceClaimCallbackHelpers;
            /// <summary>
            /// Filled on first use by GetPluginMgr. It stays null on Unix or when creation fails,
            /// and Unload does not reset it.
            /// </summary>
            internal static IPmPlugInMgr _PlugInMgr;
            /// <summary>
            /// Filled on first use by GetDPUpdateMgr. If the constructor throws, the field stays
            /// null and the next call tries again.
            /// </summary>
            internal static DesignPointUpdateManager _dpUpdateMgr;
            /// <summary>
            /// Set through SetCommandContext and cleared in Unload. GetCommandContext returns
            /// whatever is stored here, which may be null.
            /// </summary>
            internal static IFullContext _commandContext = null;
            /// <summary>
            /// Root context captured near the end of Load.
            /// ThrowApplicationBusyExceptionIfAnyDMIsBusy uses it because it takes no context
            /// argument.
            /// </summary>
            internal static IProtectedContext RootContext = null;
            internal static Melmedex.UI.GuiOperationContext _guiOperationContext = null;
            /// <summary>
            /// Project files directory cached by UpdateCachedProjectFilesDirectoryPath.
            /// GetDMAddinWorkDirectory prefixes every editor work path with it, so it must be set
            /// before target paths are resolved.
            /// </summary>
            internal static String _projectFilesDirectory = null;
            /// <summary>
            /// Current design-point work directory name. It is "dp0" until
            /// UpdateCachedDesignPointDirectoryName replaces it, and it forms the second path
            /// segment in GetDMAddinWorkDirectory.
            /// </summary>
            internal static String _currentDPDirectory = "dp0";
            /// <summary>
            /// Filled by GetCadFileRef with the data reference of the registered "GeometryFileType"
            /// and reused afterwards without another query.
            /// </summary>
            internal static DataReference _cadFileRef = null;
            /// <summary>
            /// Files repaired before any container claimed them, keyed by file path and holding the
            /// file reference with its repaired path. When the same path is registered,
            /// RegisterGeometryFile takes the entry, removes it and reuses the stored reference
            /// instead of registering the file again.
            /// </summary>
            internal static Dictionary<String, Pair<DataReference, String>> unclaimedRepairedFiles = new Dictionary<String, Pair<DataReference, String>>();
        }
        #endregion

        #region ISponsor Members
        /// <summary>
        /// Specifies how long to maintain the lease.
        /// </summary>
        /// <param name="lease">The ILease implementation</param>
        /// <returns>Renewal time for the lease</returns>
        public TimeSpan Renewal(ILease lease)
        {
            // Returns a fixed five minutes each time the lease manager asks, so the lease keeps
            // being extended for as long as this sponsor stays registered.
            return TimeSpan.FromMinutes(5);
        }
        #endregion

        #region Constructors
        public Addin()
        {
            _DesignModelerAddinVersion = new Version(17, 1, 1, 0);
        }
        #endregion

        #region AddinBase Overrides
        public override Version Version
        {
            get { return _DesignModelerAddinVersion; }
        }

        /// <summary>
        /// Startup sequence, in order. Creates the shared connection dictionaries, registers every
        /// command type in this assembly, loads translations and registers the geometry file type.
        /// Then it loads stored preferences and the preference map, caches the project files
        /// directory, registers two migration handlers, stores the root context, registers the
        /// legacy migration callback and reads the modeler configuration file.
        /// </summary>
        public override void Load(AddinLoadContext context)
        {
            StaticHelper._GeometryApplicationConnectionObjects = new Dictionary<Guid, GeometryApplicationConnectionObject>();
            StaticHelper._DesignModelerCallbackHelpers = new Dictionary<Guid, Commands.DesignModelerCallbackHelper>();
            StaticHelper._SpaceClaimCallbackHelpers = new Dictionary<Guid, Commands.SpaceClaimCallbackHelper>();

            // Unload reverses this call with UnregisterAllFromExecutingAssembly.
            context.CommandManager.RegisterAllFromExecutingAssembly();
            TranslationFile.LoadTranslation("Addins/DesignModeler");

            //register CAD file type (this is a special file type not associated with the Geometry container per se)
            string cadFileLabel =  Message.Format("Geometry File");

            #region CadFileExtensions
            // Extensions accepted by the generic geometry file type. The two entries ending in "*"
            // are not literal extensions; extensionsWithRegexsMap below turns them into patterns.
            String[] cadFileExtensions = new String[]
            {
			    "sat",
			    "sab",
			    "anf",
			    "pmdb",
			    "agdb",
			    "model",
			    "exp",
			    "session",
			    "dlv",
			    "CATPart",
			    "CATProduct",
			    "3dxml",
			    "dbs",
			    "ipt",
			    "iam",
			    "jt",
			    "dwg",
			    "pkg",
			    "bdl",
			    "ses",
			    "sda",
			    "sdp",
			    "sdac",
			    "sdpc",
			    "x_t",
			    "xmt_txt",
			    "x_b",
			    "xmt_bin",
			    "par",
			    "asm*",
			    "psm",
			    "pwd",
			    "sldprt",
			    "sldasm",
			    "scdoc",
				"stp",
				"step",
				"stl",
				"prt*",
                "igs",
			    "iges",
			    "mcnp",
			    "fmdb",
			    "pmdb",
			    "3dm",
                "skp",
				"amf",
				"obj",
				"ply"
			};
            #endregion CadFileExtensions

            // Maps the wildcard entries to regular expressions. For "prt*", "prt" may be followed
            // by a dot and digits, so "prt", "prt.1" and "prt.12" match and "prt.a" does not.
            // "asm*" works the same way.
            Dictionary<string, string> extensionsWithRegexsMap = new Dictionary<string, string>();
            extensionsWithRegexsMap.Add("prt*", "prt(\\.\\d+)?");
            extensionsWithRegexsMap.Add("asm*", "asm(\\.\\d+)?");

            try
            {
                // Registers a template named "GeometryFileType" with the label, the extension list
                // and the wildcard patterns, tied to the ImportLegacyDMFile type. GetCadFileRef
                // and RegisterGeometryFile later look up this same name.
                context.FileTypeRepository.RegisterFileTypeTemplate("GeometryFileType", null, cadFileLabel,
                    "generic", typeof(ImportLegacyDMFile), cadFileExtensions, extensionsWithRegexsMap);
            }
            catch (ArgumentException)
            {
                // if the file type was already registered, stop loading the Design Modeler add-in because something went wrong
                throw;
            }

            GeometryImportEditorOptionUpdater.Register();

            //Load Preferences from last session
            LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, "DMPreferences");
            // The handler is created only after the stored "DMPreferences" have been loaded. It
            // then loads PreferenceMap.xml from the add-in's module root, and the change
            // subscription is attached after that load call.
            _prefHandler = new PreferenceHandler();
            string addinToolInDir = ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/DesignModeler");
            // The map path is joined with a forward slash on every platform. It points into the
            // module root that the default configuration returns for the add-in.
            string prefMapFile = addinToolInDir + @"/PreferenceMap.xml";
            _prefHandler.Load(prefMapFile);
            _prefHandler.PreferencesChanged += new EventHandler<PreferencesChangedEventArgs>(prefHandler_PreferencesChanged);

            _frameworkEventHandler = new FrameworkEventHandler();

            // Caches the project files directory at load time, so GetDMAddinWorkDirectory has a
            // prefix before the first save or project change.
            UpdateCachedProjectFilesDirectoryPath(context.CommandManager.RootContext);

            #region Register Migration handlers
            // First handler. For project-scope Geometry containers it renames the
            // GeometryExportData entity property File to TransferFile. The target model and
            // framework versions set below travel with the handler to the migration manager.
            EntityPropertyMigrationHandler migrationHandler = new EntityPropertyMigrationHandler(Owned.By<Addin>("GeometryExportDataObjectFileToTransferFileMigrationHandler"),
                "Rename the File property to TransferFile on the GeometryExportDataObject",
                PersistenceScope.Project, new[] { "Melmedex.DesignModeler.Core.Addin:Geometry" }, "GeometryExportData");
            migrationHandler.TargetPersistableModelVersion = new Version(2, 0, 1, 0);
            migrationHandler.TargetFrameworkVersion = new Version(13, 0, 128, 0);
            migrationHandler.AddPropertyToRename("File", "TransferFile");
            context.MigrationManager.RegisterMigrationHandler(migrationHandler);

            // Second handler. It rewrites stored GeometryImportParameters values from the old
            // boolean text to enum member names, one value at a time, through
            // getNewPropertyValueMigrationInfo.
            EntityPropertyValueProjectMigrationHandler migrationHandler2 = new EntityPropertyValueProjectMigrationHandler(Owned.By<Addin>("ParameterPreferenceMigrationHandler"),
                    "Modify the parameter preference from bool to enum",
                    PersistenceScope.Project, new[] { "Melmedex.DesignModeler.Core.Addin:Geometry" }, "Geometry");
            migrationHandler2.TargetPersistableModelVersion = new Version(17, 1, 1, 0);
            migrationHandler2.TargetFrameworkVersion = new Version(17, 1, 66, 0);
            // The delegate receives each stored value's migration info and returns it, possibly
            // rewritten, to the migration manager.
            migrationHandler2.RegisterPropertyValueChange("GeometryImportParameters", delegate(EntityPropertyValueMigrationInfo miginfo)
            {
                return getNewPropertyValueMigrationInfo(miginfo);
            });
            context.MigrationManager.RegisterMigrationHandler(migrationHandler2);
			#endregion

			// Stored after the registrations, so ThrowApplicationBusyExceptionIfAnyDMIsBusy can
			// enumerate containers without being handed a context.
			StaticHelper.RootContext = context.CommandManager.RootContext;

			_wbdbMigrateHandler = new WBDBAGDBMigrate();		

			// The legacy database migration manager calls doWBDBMigrate on the handler created
			// just above when it resumes a migration.
			WBDBMigrate.Addin.Manager.RegisterCallback(new WBDBMigrate.Manager.ResumeWBDBDelegate(_wbdbMigrateHandler.doWBDBMigrate));
			
			// Cache SpaceClaim Configuration
			CacheSpaceClaimConfiguration();
		}

        /// <summary>
        /// Converts the old boolean text to enum names: "True" becomes
        /// "CADImportParameterType_Independent" and "False" becomes "CADImportParameterType_None".
        /// Any other text, including a value already in the new form, passes through unchanged. The
        /// same info object is changed and returned.
        /// </summary>
        EntityPropertyValueMigrationInfo getNewPropertyValueMigrationInfo(EntityPropertyValueMigrationInfo oldInfo)
        {
            if (oldInfo.PropertyValue.Equals("True"))
                oldInfo.PropertyValue = "CADImportParameterType_Independent";
            else if (oldInfo.PropertyValue.Equals("False"))
                oldInfo.PropertyValue = "CADImportParameterType_None";

            return oldInfo;
        }

        /// <summary>
        /// Forwards changed preferences to running editors. For every Geometry container it binds
        /// the geometry object and calls UpdateAllWB2ToEditorPreferences only when the editor is
        /// running. The try block encloses the whole loop, so an exception from one container is
        /// swallowed and also ends the pass for the containers after it.
        /// </summary>
        void prefHandler_PreferencesChanged(object sender, PreferencesChangedEventArgs args)
        {
            try
            {
                foreach (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container in args.Context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry"))
                {
                    // Resolves to the container's own Geometry entity, or to the upstream source's
                    // entity when the container has none, through GetDataReferenceFromContainer.
                    DataReference dataObjRef = GetDataReferenceFromContainer(args.Context, container, "Geometry");
                    GeometryDataObject dmDataObj = args.Context.Project.Bind<GeometryDataObject>(dataObjRef);
                    if(dmDataObj.GeometryEditor.IsRunning())
                    {
                        dmDataObj.GeometryEditor.UpdateAllWB2ToEditorPreferences(args.Context, args.WB1Preferences);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reverses Load: unregisters the commands, drops the cached command context and nulls the
        /// three shared dictionaries. Helpers that index those dictionaries must not run after
        /// this. Any exception ends the method quietly and leaves the later steps undone.
        /// </summary>
        public override void Unload(AddinUnloadContext context)
        {
            try
            {
                context.CommandManager.UnregisterAllFromExecutingAssembly();
                if (StaticHelper._commandContext != null)
                {
                    StaticHelper._commandContext = null;
                }
                StaticHelper._GeometryApplicationConnectionObjects = null;
                StaticHelper._DesignModelerCallbackHelpers = null;
                StaticHelper._SpaceClaimCallbackHelpers = null;
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Design-point-wide version. It collects every "*.anf" file and every file named exactly
        /// "model" anywhere below sourceRootDirectory. Unlike the per-container overload it does
        /// not look at AGDB or SCDOC files, and it runs no duplicate check, since no path can match
        /// both patterns.
        /// </summary>
        public override IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(IQueryContext context, string sourceRootDirectory)
        {
            List<string> filesToKeep = new List<string>();
            string[] filePaths = null;

            #region GetANFFiles
            //.anfLocations
            filePaths = Directory.GetFiles(sourceRootDirectory, "*.anf", SearchOption.AllDirectories);
            foreach (string path in filePaths)
                filesToKeep.Add(path);
            #endregion ANG_GetANFFiles

            #region iceGetANFFiles
            // The pattern has no wildcard, so only files whose whole name is "model" match.
            // DetermineTargetFileName gives that fixed name to IceModelGeometry transfer files.
            filePaths = Directory.GetFiles(sourceRootDirectory, "model", SearchOption.AllDirectories);
            foreach (string path in filePaths)
                filesToKeep.Add(path);
            #endregion ice_GetANFFiles

            return filesToKeep;
        }

        //This api retrieves the list of files which need to be kept after deleting all the container specific files. It is called only when project
        //is in scratch, to retain files which are not associated with the container (some directly to project e.g. AGDB and some files may be directly
        //in data folder, hence cannot be associated with data container). This api would not be called when the project is saved.
        public override IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(IQueryContext context, string designPointDirectoryName, IEnumerable<DataContainerReference> forContainers)
        {
            // Resolves the design-point directory name to a full path before either branch runs.
            string sourceRootDirectory = context.Project.FileManager.GetDesignPointDirectoryPath(designPointDirectoryName, false);
            // A null container list scans the whole design point through the other overload. An
            // empty list runs no iterations and returns an empty list, so nothing is kept.
            if (forContainers == null)
            {
                return this.GetFilesToRetainAfterPartialDesignPointUpdate(context, sourceRootDirectory);
            }
            else
            {
                List<string> filesToKeep = new List<string>();
                // For each Geometry container it looks only inside <design point>/<unique system
                // dir>/DM and keeps that folder's AGDB, SCDOC, ANF and "model" files. For example,
                // design point path P with unique directory "SYS" is searched at P/SYS/DM. Each
                // path is added only once, even if two containers resolve to the same folder.
                foreach (DataContainerReference container in forContainers)
                {
                    // Containers of other types contribute no files.
                    if (container.Type != "Melmedex.DesignModeler.Core.Addin:Geometry")
                        continue;

                    // Uses the same unique system directory name that GetDMAddinWorkDirectory uses
                    // to lay out editor output, so the search lands in the folder the files were
                    // written to.
                    string uniqueSystemDirName = context.Project.GetUniqueSystemDirectoryName(container);
                    string directoryPath = Path.Combine(sourceRootDirectory, uniqueSystemDirName);
                    directoryPath = Path.Combine(directoryPath, "DM");
                    // A system that never wrote editor files has no DM folder, so the container is
                    // skipped.
                    if (!Directory.Exists(directoryPath))
                        continue;

                    foreach (string filePath in Directory.GetFiles(directoryPath, "*.agdb", SearchOption.AllDirectories))
                    {
                        if (!filesToKeep.Contains(filePath))
                            filesToKeep.Add(filePath);
                    }

                    foreach (string filePath in Directory.GetFiles(directoryPath, "*.scdoc", SearchOption.AllDirectories))
                    {
                        if (!filesToKeep.Contains(filePath))
                            filesToKeep.Add(filePath);
                    }

                    foreach (string filePath in Directory.GetFiles(directoryPath, "*.anf", SearchOption.AllDirectories))
                    {
                        if (!filesToKeep.Contains(filePath))
                            filesToKeep.Add(filePath);
                    }
                    
                    foreach (String filePath in Directory.GetFiles(directoryPath, "model", SearchOption.AllDirectories))
                    {
                         if (!filesToKeep.Contains(filePath))
                            filesToKeep.Add(filePath);
                    }
                }

                return filesToKeep;
            }
        }

        /// <summary>
        /// Every container this add-in creates is persisted with the project, whatever type string
        /// is passed.
        /// </summary>
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            return PersistenceScope.Project;
        }

        public override void Clear(PersistenceContext context, PersistenceScope scope)
        {
        }

        /// <summary>
        /// Containers are plain data-object containers tagged with the requested type string.
        /// </summary>
        public override IDataContainer CreateContainer(string typeToCreate)
        {
            return new Melmedex.Core.DataModel.DataObjects.DataObjectContainer(typeToCreate);
        }

        public override void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope)
        {
        }

        /// <summary>
        /// Runs for each container while a project opens, in three steps. Projects persisted before
        /// 4.0 get GeometryImportDecomposeDisjointFaces set to false. The container is re-keyed so
        /// later GetContainerObject calls with the same key work. Finally, the stored geometry file
        /// path is rewritten only if normalising its separators changed it.
        /// </summary>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            //When container is loaded (while opening a project), make sure the geometry file path uses the path separators
            //of the current OS.
            
            //For projects persisted before version 4.0, turn off decomposing disjoint faces.
            System.Version versionForNullGeomRefCheck = new System.Version("4.0");
			if (context.CommandContext.Project.PersistedVersion < versionForNullGeomRefCheck)
			{
                DataReference geometryDataRef = GetDataReferenceFromContainer(context.CommandContext, reference, "Geometry");
                DataModelHelper.SetProperty<bool>(context.CommandContext, geometryDataRef, "GeometryImportDecomposeDisjointFaces", false);
            }

            // GeometryEditorSignalUpdated and RemoveGeometryTransferData pass this same key to
            // GetContainerObject to reach the container object.
            context.ReKeyContainer(reference, "DesignModelerMagicKey");

            DataReference geomDataRef = GetDataReferenceFromContainer(context.CommandContext, reference, "Geometry");
            // May be null for a cell without a file. EnsureCorrectOSPathSeparators returns null
            // unchanged, so the comparison below sees no change and nothing is written.
            string geometryFilePathFromOldProject = DataModelHelper.GetProperty<String>(context.CommandContext, geomDataRef, "GeometryFilePath");

            // Ensure we are using the correct path separators for the file system of the current OS
            string correctGeometryFilePath = EnsureCorrectOSPathSeparators(geometryFilePathFromOldProject);

            // The property is written only when the path actually used the other platform's
            // separators.
            if (correctGeometryFilePath != geometryFilePathFromOldProject)
                DataModelHelper.SetProperty<String>(context.CommandContext, geomDataRef, "GeometryFilePath", correctGeometryFilePath);
        }

        /// <summary>
        /// First refreshes the cached project paths, because a save can move the project. Then, for
        /// project-scope saves only, each Geometry container saves its model to the path
        /// ResolveTargetFilePath builds:
        /// &lt;project&gt;/&lt;dp&gt;/&lt;system&gt;/DM/&lt;system&gt;.agdb or .scdoc.
        /// </summary>
        public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
        {
            // On Save we also get a new project unique ID, so we should do any housekeeping at this time as well.
            UpdateCachedProjectFilesDirectoryPath(context.CommandContext);

            // Saves of any other scope only refresh the cached paths.
            if (scope == PersistenceScope.Project)
            {
                // When the project is saved, enforce the root-level AGDB versions to match their corresponding systems.
                foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry"))
                {
                    // A null system name makes ResolveTargetFilePath look up the container's
                    // unique system directory, which is used both as folder and as file stem.
                    String containerTargetFilePath = ResolveTargetFilePath(context.CommandContext, container, "Geometry", null);
                    Commands.Save.InvokeAndWait(context.CommandContext, container, containerTargetFilePath);
                }
            }
        }

        /// <summary>
        /// Compares each registered file's repository location with the path the editor knows,
        /// FilePathInDM. When the two differ, the location is recorded as FilePathAfterRepair,
        /// which RepairAttachImportFileSource applies later. Entries whose location reads back null
        /// are left as they are. Afterwards the dictionary is assigned back through the bound
        /// geometry object.
        /// </summary>
        public static void UpdateRegisteredFiles(IFullContext context, DataReference geometryDataObjectRef)
        {
            // The dictionary read here is changed in place during the loop and only then assigned
            // back.
            var RegisteredExternalFilesInfo = DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geometryDataObjectRef, "RegisteredExternalFilesInfo");

            foreach (var item in RegisteredExternalFilesInfo)
            {
                DataReference fileRef = item.Key;
                
                string filePathFromRepository = DataModelHelper.GetProperty<string>(context, fileRef, "Location");
                
                // If filePathFromRepository is null, then the file can no longer be found.
                if (filePathFromRepository != null)
                {
                    RegisteredFileInfo fileInfo = item.Value;
                    
                    if (!FileSystem.ArePathsEqual(filePathFromRepository, fileInfo.FilePathInDM))
                        fileInfo.FilePathAfterRepair = filePathFromRepository;
                }
            }

            GeometryDataObject geomDataObject = context.Project.Bind<GeometryDataObject>(geometryDataObjectRef);
            geomDataObject.RegisteredExternalFilesInfo = RegisteredExternalFilesInfo;
        }

        /// <summary>
        /// This method is invoked when migration is triggered for project
        /// </summary>
        /// <param name="persistanceContext">PersistenceContext</param>
        /// <param name="scope">PersistenceScope</param>
        public override void Migrate(PersistenceContext persistanceContext, PersistenceScope scope)
        {
            IFullContext commandContext = persistanceContext.CommandContext;
            // Scope is tested as a flag, so a scope that combines Project with other flags still
            // migrates.
            if ((scope & PersistenceScope.Project) == PersistenceScope.Project)
            {
                IEnumerable<DataContainerReference> containersList = commandContext.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry");
                foreach (DataContainerReference container in containersList)
                {
                    #region RepairExternalFileDamage_HandleMigration
                    DataReference geomRef = GetDataReferenceFromContainer(commandContext, container, "Geometry");
                    var RegisteredExternalFilesInfo = DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(commandContext, geomRef, "RegisteredExternalFilesInfo");

                    if (RegisteredExternalFilesInfo.Count == 0)
                    {
                        // Now this code assumes in old projects, references to registered external files are stored in CachedDependencies
                        // The API is not directly available, however, provided in IQueryContext. So, have use IQeuryContext
                        DataReferenceSet setOfDataRefs = GetFilesForContainerQuery.InvokeAndWait(commandContext, container);

                        foreach (DataReference fileRef in setOfDataRefs)
                        {
                            string filePath = DataModelHelper.GetProperty<string>(commandContext, fileRef, "Location");
                            // Each entry is built from the file's current Location alone.
                            RegisteredExternalFilesInfo.Add(fileRef, new RegisteredFileInfo(filePath));
                        }

                        // Written back only when the rebuild found at least one file, so an empty
                        // dictionary is not stored again.
                        if (RegisteredExternalFilesInfo.Count > 0)
                        {
                            DataModelHelper.SetProperty<Dictionary<DataReference, RegisteredFileInfo>>(commandContext, geomRef, "RegisteredExternalFilesInfo", RegisteredExternalFilesInfo);
                        }
                    }
                    else
                    {
                        // Existing entries stay in place; updateSourceType is run on each of them.
                        foreach (var item in RegisteredExternalFilesInfo)
                            item.Value.updateSourceType();
                    }
                    #endregion RepairExternalFileDamage_HandleMigration
                }
            } 
        }

        /// <summary>
        /// Closes the editor of a running geometry object. With saveIfModified false, the editor's
        /// need-saving state is first set to ModelSaved and its callbacks are turned off before
        /// Exit. A geometry object that is not running is left untouched.
        /// </summary>
        internal static void CloseGeometryEditorIfOpen(IQueryContext context, DataReference geometryDataRef, bool saveIfModified)
        {
            GeometryDataObject geomData = context.Project.Bind<GeometryDataObject>(geometryDataRef);

            if (geomData.IsRunning)
            {
                if (!saveIfModified)
                {
                    geomData.GeometryEditor.SetNeedSaving((int)ModelState.eModelState_ModelSaved);
                    geomData.GeometryEditor.AllowCallbacks(false);
                }
                geomData.GeometryEditor.Exit();
                // Cleared after every exit through this method, whatever saveIfModified was.
                geomData.TemporaryPlugInName = "";
            }
        }

        /// <summary>
        /// Stores the context returned by GetCommandContext; Unload clears it.
        /// </summary>
        public static void SetCommandContext(IFullContext context)
        {
            StaticHelper._commandContext = context;
        }

		public static void SetGuiOperationContext(Melmedex.UI.GuiOperationContext context)
		{
			StaticHelper._guiOperationContext = context;
		}

        public static IFullContext GetCommandContext()
        {
            return StaticHelper._commandContext;
        }

        /// <summary>
        /// Creates the plug-in manager on first use through MiniCom and wraps the returned
        /// interface pointer as a managed object. On Unix nothing is created, so every call returns
        /// null, and a creation failure also leaves null so the next call tries again.
        /// GetIconFromFileName checks for null before using it.
        /// </summary>
        public static IPmPlugInMgr GetPluginMgr()
        {
            if (StaticHelper._PlugInMgr == null)
            {
                try
                {
                    if (!ApplicationConfiguration.DefaultConfiguration.IsUnix)
                        StaticHelper._PlugInMgr = Marshal.GetObjectForIUnknown(MiniCom.MelvirenCoCreateInstance(typeof(DSPlugInMgr), IntPtr.Zero)) as IPmPlugInMgr;
                }
                catch(Exception)
                {
                    StaticHelper._PlugInMgr = null;
                }
            }
            return (IPmPlugInMgr)StaticHelper._PlugInMgr;
        }

        /// <summary>
        /// Creates the design-point update manager on first use and reuses it afterwards. If the
        /// constructor throws, the field stays null and the next call tries again.
        /// </summary>
        public static DesignPointUpdateManager GetDPUpdateMgr()
        {
            if (StaticHelper._dpUpdateMgr == null)
            {
                try
                {
                    StaticHelper._dpUpdateMgr = new DesignPointUpdateManager();
                }
                catch(Exception)
                {
                    StaticHelper._dpUpdateMgr = null;
                }
            }
            return (DesignPointUpdateManager)StaticHelper._dpUpdateMgr;
        }

		public static Melmedex.UI.GuiOperationContext GetGuiOperationContext()
		{
            return StaticHelper._guiOperationContext;
		}
		#endregion

        /// <summary>
        /// Asks a running editor for the container to create a custom toolbar, passing 0. It does
        /// nothing when the editor is not running.
        /// </summary>
        public static void CreateICEngineTbr(IProtectedContext context, DataContainerReference container)
        {
            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
            GeometryDataObject dmGeomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);
            if (dmGeomDataObj.IsRunning)
            {
                dmGeomDataObj.GeometryEditor.CreateCustomToolbar(0);
            }
        }

        /// <summary>
        /// Walks the project unit system's quantities and returns the unit of the first one named
        /// "Length". It returns an empty string when no such quantity exists.
        /// </summary>
        public static string GetLengthUnit(IProtectedContext context)
        {
            DataReference projUnitSystemRef = Melmedex.Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(context);

            // The unit system holds only quantity references, so each one is bound separately in
            // the loop until a match ends it.
            var projectUnitSys = context.Project.Bind<Melmedex.Units.DataModel.UnitSystemEntity>(projUnitSystemRef);
            string unit = string.Empty;
            foreach (var quanRef in projectUnitSys.Quantities)
            {
                Melmedex.Units.DataModel.QuantityEntity quantity = context.Project.Bind<Melmedex.Units.DataModel.QuantityEntity>(quanRef);
                if (quantity.QuantityName == "Length")
                {
                    unit = quantity.Unit;
                    break;
                }
            }

            return unit;
        }


		/// <summary>
		/// Same search as GetLengthUnit, for the quantity named "Angle"; an empty string means none
		/// was found.
		/// </summary>
		public static string GetAngleUnit(IProtectedContext context)
		{
			DataReference projUnitSystemRef = Melmedex.Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(context);

			var projectUnitSys = context.Project.Bind<Melmedex.Units.DataModel.UnitSystemEntity>(projUnitSystemRef);
			string unit = string.Empty;
			foreach (var quanRef in projectUnitSys.Quantities)
			{
				Melmedex.Units.DataModel.QuantityEntity quantity = context.Project.Bind<Melmedex.Units.DataModel.QuantityEntity>(quanRef);
				if (quantity.QuantityName == "Angle")
				{
					unit = quantity.Unit;
					break;
				}
			}

			return unit;
		}


		/// <summary>
		/// Turns the editor's integer codes into unit strings. For UnitType 1 (length), codes 1, 3,
		/// 4, 6, 7 and 9 give m, cm, mm, in, ft and um, and other codes give an empty string. For
		/// UnitType 2 (angle), code 1 gives "radian" and any other code "degree". Any other
		/// UnitType gives an empty string. For example, (1, 4) gives "mm".
		/// </summary>
		public static string GetUnitString(int UnitType, int Unit)
        {
            string strUnit = string.Empty;

            if (UnitType == 1)
            {
                switch (Unit)
                {
                    case 1: strUnit = "m"; break;
                    case 3: strUnit = "cm"; break;
                    case 4: strUnit = "mm"; break;
                    case 6: strUnit = "in"; break;
                    case 7: strUnit = "ft"; break;
                    case 9: strUnit = "um"; break;
                    default: break;
                }
            }

            else if (UnitType == 2)
            {
                if (Unit == 1)
                    strUnit = "radian";
                else
                    strUnit = "degree";
            }

            return strUnit;
        }

        /// <summary>
        /// Turns a unit string into the integer the editor expects. Null, empty, "km" and "degree"
        /// give 0; "m" and "radian" give 1; dm, cm, mm, mi, in, ft, yd, um and nm give 2 through
        /// 10. Any unrecognised string also gives 0. For example, "ft" gives 7.
        /// </summary>
        public static int GetUnitInt(string unitString)
        {
            int nUnit = 0;
            if (unitString == null || unitString == "" || unitString == "km" || unitString == "degree")
            {
                nUnit = 0;
            }
            else if (unitString == "m" || unitString == "radian")
                nUnit = 1;
            else if (unitString == "dm")
                nUnit = 2;
            else if (unitString == "cm")
                nUnit = 3;
            else if (unitString == "mm")
                nUnit = 4;
            else if (unitString == "mi")
                nUnit = 5;
            else if (unitString == "in")
                nUnit = 6;
            else if (unitString == "ft")
                nUnit = 7;
            else if (unitString == "yd")
                nUnit = 8;
            else if (unitString == "um")
                nUnit = 9;
            else if (unitString == "nm")
                nUnit = 10;

            return nUnit;
        }

        #region Editor Calls
        /// <summary>
        /// Reads the owning system's DisplayText and sends it to the running editor. When the
        /// editor is not running, the name is read but not sent.
        /// </summary>
        public static void SetSystemName(IProtectedContext context, DataContainerReference container)
        {
            DataReference sysRef = GetSystemReferenceFromContainerReference(context, container);
            string displayText = DataModelHelper.GetProperty<string>(context, sysRef, "DisplayText");
            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
            GeometryDataObject dmGeomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);
            if (dmGeomDataObj.IsRunning)
            {
                dmGeomDataObj.GeometryEditor.SetSystemName(displayText);
            }
        }

        /// <summary>
        /// Sends the schematic label of the container to an interactive running editor and caches
        /// it as CachedCellID. Editors in batch mode are skipped. The GUI operation context must
        /// have been set through SetGuiOperationContext, because the coordinate map is read from
        /// its view.
        /// </summary>
        public static void SetSystemID(IProtectedContext context, DataContainerReference container)
        {
            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
            GeometryDataObject dmGeomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);

            if (dmGeomDataObj.IsRunning && !dmGeomDataObj.IsDMRunningInBatchMode)
            {
                List<Melmedex.UI.Coordinate> cols = new List<Melmedex.UI.Coordinate>();
                // On a miss, TryGetValue sets cols to null, which the check below relies on; the
                // list created on the line above is replaced either way.
                Addin.StaticHelper._guiOperationContext.View.CoordinateMap.TryGetValue(container, out cols);
                if (cols != null)
                {
                    // Only the container's first coordinate is used. Its alphabetic label has
                    // trailing digits removed, so a label "C3" would be sent as "C".
                    string newSystemIdString = StripNumber(Melmedex.UI.IDManager.GetAlphabeticLabelFromCoordinate(cols[0]));
                    dmGeomDataObj.GeometryEditor.SetSystemId(newSystemIdString);
                    dmGeomDataObj.CachedCellID = newSystemIdString;
                }
            }
        }

        /// <summary>
        /// Handles a system-level event. It returns early unless at least one Geometry editor is
        /// running. The event's "Entity" is then treated as a system. The first of its components
        /// that lies in a Geometry container, has an interactive running editor and does not use
        /// cached data sharing receives the system's DisplayText, and the loop stops there. Events
        /// that are not StandardDataEvent are ignored.
        /// </summary>
        public static void UpdateSystemName(IProtectedContext context, Melmedex.Core.Events.IEvent eventInfo)
        {
            if (context == null)
                return;

            bool atLeastOneGeomDataIsRunning = false;
            foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry"))
            {
                DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
                GeometryDataObject dmGeomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);
                if (dmGeomDataObj.IsRunning)
                {
                    atLeastOneGeomDataIsRunning = true;
                    break;
                }
            }
            if (atLeastOneGeomDataIsRunning)
            {
                StandardDataEvent entityCreatedEvent = eventInfo as StandardDataEvent;
                if (entityCreatedEvent == null)
                    return;

                DataReference sysRef = entityCreatedEvent.GetData("Entity") as DataReference;
                // A system with no component list reaches no editor.
                List<DataReference> cellrefs = DataModelHelper.GetProperty<List<DataReference>>(context, sysRef, "Components");
                if (cellrefs != null)
                {
                    foreach (var cellref in cellrefs)
                    {
                        DataContainerReference container = DataModelHelper.GetProperty<DataContainerReference>(context, cellref, "DataContainer");
                        // Components held in containers of other types are skipped.
                        if (context.Project.GetContainerType(container) == "Melmedex.DesignModeler.Core.Addin:Geometry")
                        {
                            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
                            GeometryDataObject dmGeomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);
                            if (dmGeomDataObj.IsRunning && !dmGeomDataObj.IsDMRunningInBatchMode)
                            {
                                ComponentShare cellDataShare = DataModelHelper.GetProperty<Melmedex.ProjectSchematic.Data.ComponentShare>(context, cellref, "DataSharing");
                                if (cellDataShare != ComponentShare.Cached)
                                {
                                    string newSysDispName = DataModelHelper.GetProperty<string>(context, sysRef, "DisplayText");
                                    dmGeomDataObj.GeometryEditor.SetSystemName(newSysDispName);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves a geometry object to state s. While AreParametersOutOfDate is set, requests for
        /// states ordered before eRequiresUpdate in the State enum are ignored. When the target
        /// code differs from the stored one, transfer data is signalled modified for
        /// eAttentionRequired or eRequiresUpdate, and then ObjectState is written. Except for
        /// eRequiresUpdate and ePending, the container is then told it was updated, counted as up
        /// to date only for eUpToDate.
        /// </summary>
        internal static void SetState(IFullContext context, DataReference geomDataObjRef, State s, String state_prop)
        {
            // Objects in containers of other types are left untouched.
            string containerType = context.Project.GetContainerType(geomDataObjRef.Container);
            if (containerType == "Melmedex.DesignModeler.Core.Addin:Geometry")
            {
                // PushParametersToGeometryEditor, clearExistingParameters and
                // ResetGeometryCellState clear this flag, after which every state is accepted
                // again.
                bool geoParamChangingInPart = DataModelHelper.GetProperty<bool>(context, geomDataObjRef, "AreParametersOutOfDate");
                if (geoParamChangingInPart == true && s < State.eRequiresUpdate)
                    return;


                GeometryDataObject geometryObject = null;
                if ((geometryObject = context.Project.Bind<GeometryDataObject>(geomDataObjRef)) != null)
                {
                    int currentState = geometryObject.ObjectState;
                    int desiredState = ConvertEnumState2IntObjectState(s);
                    // The comparison is on the stored integer, so asking for the current state
                    // sends no signals and writes nothing.
                    bool StateChanged = (currentState != desiredState);
                    if (StateChanged)
                    {
                        // Downstream transfer trackers are signalled before the new ObjectState is
                        // written.
                        if (s == State.eAttentionRequired || s == State.eRequiresUpdate)
                        {
                            SignalModifiedForTransferData(context, geomDataObjRef);
                        }
                        //setting the geometry cell immediately to modified when it's actually modified, instead of after 1 second
                        SetEntityPropertyCommand.InvokeAndWait(context, geomDataObjRef, "ObjectState", desiredState);

                        if (s != State.eRequiresUpdate && s != State.ePending)
                        {
                            bool bUUpToDate = (s == State.eUpToDate) ? true : false;
                            GeometryEditorSignalUpdated(context, geomDataObjRef.Container, bUUpToDate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls SignalModified on the transfer-data trackers of the six named transfer cells in
        /// the container: ANF, STEP, ice model, Modeler, blade profile and throughflow. Other
        /// transfer cells, and named cells whose Data link is unset, are skipped.
        /// </summary>
        internal static void SignalModifiedForTransferData(IFullContext context, DataReference geomDataObjRef)
        {
            IEnumerable<DataReference> cell_refs = ProjectSchematicHelper.GetDataReferencesByType(context, geomDataObjRef.Container, "TransferData");
            foreach (DataReference cell_ref in cell_refs)
            {
                if (cell_ref.Name != "ANFGeometry" && cell_ref.Name != "STEPGeometry" && cell_ref.Name != "IceModelGeometry" && cell_ref.Name != "Modeler"
                        && cell_ref.Name != "BladeProfileGeometry" && cell_ref.Name != "ThroughflowGeometry")
                    continue;

                // Each transfer cell holds its tracker through its Data link.
                DataReference dataRef = DataModelHelper.GetProperty<DataReference>(context, cell_ref, "Data");
                if (dataRef != null)
                {
                    ITransferDataStatusTracker trackerData = context.Project.Bind<ITransferDataStatusTracker>(dataRef);
                    trackerData.SignalModified();
                }
            }
        }


        /// <summary>
        /// When trackNonParametricChange is set on the geometry object, it marks every design point
        /// except the active one as stale in DesignPointAGDBFileStalenessStatus. Design points
        /// missing from the map are added, the active one as uptodate. An active design point
        /// already in the map keeps its value. The whole map is then written back.
        /// </summary>
        [Obsolete]
        internal static void UpdateDesignPointsAGDBStalenessStatus(IFullContext context, DataReference geomDataObjRef)
        {
            #region trackNonParametricChange_With_AGDBStaleness
            bool trackNonParametricChange = false;
            Dictionary<DataReference, agdbStatus> DP2agdbFileStatus_map = null;

            // Without this flag the staleness map is neither read nor written.
            trackNonParametricChange=DataModelHelper.GetProperty<bool>(context, geomDataObjRef, "trackNonParametricChange");

            if (trackNonParametricChange)
                DP2agdbFileStatus_map = DataModelHelper.GetProperty<Dictionary<DataReference, agdbStatus>>(context, geomDataObjRef, "DesignPointAGDBFileStalenessStatus");

            if (trackNonParametricChange)
            {
                /* Mark all non-current DPs as stale */
                DataReferenceSet geomDataObjRefSet = Melmedex.ParameterManager.Queries.GetAllDesignPointsQuery.InvokeAndWait(context);
                DataReference activeDPRef = Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context);
                foreach (DataReference DPRef in geomDataObjRefSet)
                {
                    if (!DP2agdbFileStatus_map.ContainsKey(DPRef))
                        DP2agdbFileStatus_map.Add(DPRef, DPRef.Equals(activeDPRef) ? agdbStatus.uptodate : agdbStatus.stale);
                    else if (!DPRef.Equals(activeDPRef))
                        DP2agdbFileStatus_map[DPRef] = agdbStatus.stale;
                }

                /* Save Changes */
                DataModelHelper.SetProperty<Dictionary<DataReference, agdbStatus>>(context, geomDataObjRef, "DesignPointAGDBFileStalenessStatus", DP2agdbFileStatus_map);
            }

            #endregion trackNonParametricChange_With_AGDBStaleness
        }

        /// <summary>
        /// Reads the updating and refreshing flags before taking the container write lock. Inside
        /// the lock, the else branch reaches the container object through the key set in
        /// OnContainerLoad and marks its outputs generated. That branch covers up-to-date results
        /// as well as stale ones that arrive mid-update or mid-refresh.
        /// </summary>
        public static void GeometryEditorSignalUpdated(IFullContext context, DataContainerReference container, bool bUpToDate)
        {
            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
            bool isGeomCellUpdating = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsGeomCellUpdating");
            bool isGeomCellRefreshing = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsGeomCellRefreshing");

            using (context.ContainerWriteLock(container))
            {
                //This condition is just treating the case where we get the state for Required for update and then
                //receive force-refresh from DM. 
                //If we are in the process of updating or refreshing, we do not need to signal modified because
                //the end result of those events will propagate to require update from non-upstream cells.
                if (!bUpToDate && !isGeomCellUpdating && !isGeomCellRefreshing)
                    context.Project.SignalModified(container);
                else
                {
                    DataObjectContainer dataObjContainer = context.Project.GetContainerObject(container, "DesignModelerMagicKey") as DataObjectContainer;
                    dataObjContainer.SignalOutputsGenerated();
                }
            }
        }

        #endregion Editor Calls

        #region internal methods
        /// <summary>
        /// Looks up the registered GeometryFileType once and returns the cached reference on later
        /// calls.
        /// </summary>
        public static DataReference GetCadFileRef(IFullContext context)
        {
            if (StaticHelper._cadFileRef == null)
            {
                StaticHelper._cadFileRef = GetFileTypeQuery.InvokeAndWait(context, "GeometryFileType");
            }
            return StaticHelper._cadFileRef;
        }

        
        /// <summary>
        /// This method is used to cache the project files directory path to static variable, this variable is used by
        /// common methods which needs project specific path information, e.g. whether a file is in DM Addin work directory, AddinSequence etc.
        /// Value is set when the addin is loaded, project is created, when the project path is changed (e.g. by importing or cut/copy/paste),
        /// when the project is loaded, when the project is saved...
        /// Additionally, this method will set the project disk name and project saved status.
        /// These values are cached, since they can be accessed even when the project isn't loaded and the QueryContext can't find them
        /// </summary>
        /// <param name="context"></param>
        public static void UpdateCachedProjectFilesDirectoryPath(IProtectedContext context)
        {
            StaticHelper._projectFilesDirectory = context.Project.FileManager.ProjectFilesDirectoryPath;
            DataReference dataRef = context.Project.FileManager.GetProjectFile();
            // Only the file name without extension is sent; a project file "wing.proj" would give
            // "wing".
            String projectFileName = Path.GetFileNameWithoutExtension(context.Project.FileManager.GetProjectFilePath());
            // The id of the framework process itself, handed to each running editor.
            int ourPID = Process.GetCurrentProcess().Id;

            foreach (var geometryContainerRef in context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry"))
            {
                try
                {
                    DataReference geometryReference = GetDataReferenceFromContainer(context, geometryContainerRef, "Geometry");
                    // This lookup throws when no unique system directory can be found; the catch
                    // below then skips the container.
                    String uniqueSystemDirectory = GetUniqueSystemDirectoryForContainer(context, geometryContainerRef);
                    GeometryDataObject geomDataObj = null;

                    geomDataObj = context.Project.Bind<GeometryDataObject>(geometryReference);

                    // Editors that are not running receive none of these values.
                    bool isRunning = DataModelHelper.GetProperty<bool>(context, geometryReference, "IsRunning");
                    if(isRunning == true)
                    {
                        // 1 when a project file reference exists, 0 when the project has not been
                        // saved yet.
                        int v = (dataRef == null) ? 0 : 1;
                        geomDataObj.GeometryEditor.SetProjectSaveStatus(v);
                        geomDataObj.GeometryEditor.SetProjectName(projectFileName);
                        geomDataObj.GeometryEditor.SetUniqueSystemName(uniqueSystemDirectory);
                        geomDataObj.GeometryEditor.SetFrameworkPID(ourPID);
                    }
                }
                catch(Exception)
                {}
            }
        }

        /// <summary>
        /// This method is used to cache the current multiple design points directory name to static variable, this variable is used by
        /// common methods which needs access to current or global child directories, e.g. whether a file is in DM Addin work directory...
        /// Values are set when the addin is loaded, project is created, when the project path is changed (e.g. by importing or cut/copy/paste),
        /// when the active design point name is changed (e.g. new dps, duplicate dp, switch active dp...)...
        /// </summary>
        /// <param name="context"></param>
        public static void UpdateCachedDesignPointDirectoryName(IFullContext context)
        {
            StaticHelper._currentDPDirectory = context.Project.FileManager.DesignPointWorkDirectoryName;
        }

        /// <summary>
        /// Stores the path, plug-in name and file reference together. Every overload first
        /// refreshes the cached project directory, so later path resolution uses the current
        /// location.
        /// </summary>
        internal static void UpdateGeometryDataObjectProperties(IFullContext context, DataContainerReference geometryContainerReference, String GeometryFilePath, String PlugInName, DataReference GeomFileReference )
        {
            UpdateCachedProjectFilesDirectoryPath(context);

            DataReference geometryDataReference = GetDataReferenceFromContainer(context, geometryContainerReference, "Geometry");

            DataModelHelper.SetProperty<String>(context, geometryDataReference, "GeometryFilePath", GeometryFilePath);

            DataModelHelper.SetProperty<string>(context, geometryDataReference, "PlugInName", PlugInName);

            DataModelHelper.SetProperty<DataReference>(context, geometryDataReference, "GeomFileReference", GeomFileReference);
        }
  
        /// <summary>
        /// Derives GeometryFilePath from the reference's Location. A null reference stores an empty
        /// path together with the null reference.
        /// </summary>
        internal static void UpdateGeometryDataObjectProperties(IFullContext context, DataContainerReference geometryContainer, DataReference geomFileReference)
        {
            UpdateCachedProjectFilesDirectoryPath(context);

            string geometryFilePath = String.Empty;
            if (geomFileReference != null)
            {
                geometryFilePath = DataModelHelper.GetProperty<string>(context, geomFileReference, "Location");
            }
            DataReference geometryDataReference = GetDataReferenceFromContainer(context, geometryContainer, "Geometry");

            DataModelHelper.SetProperty<String>(context, geometryDataReference, "GeometryFilePath", geometryFilePath);
            DataModelHelper.SetProperty<DataReference>(context, geometryDataReference, "GeomFileReference", geomFileReference);
        }

        /// <summary>
        /// Stores the path exactly as given next to the reference, without checking it against the
        /// reference's Location.
        /// </summary>
        internal static void UpdateGeometryDataObjectProperties(IFullContext context, DataContainerReference geometryContainer, String geometryFilePath, DataReference geomFileReference)
        {
            UpdateCachedProjectFilesDirectoryPath(context);

            DataReference geometryDataReference = GetDataReferenceFromContainer(context, geometryContainer, "Geometry");
                        
            DataModelHelper.SetProperty<String>(context, geometryDataReference, "GeometryFilePath", geometryFilePath);
            DataModelHelper.SetProperty<DataReference>(context, geometryDataReference, "GeomFileReference", geomFileReference);
        }

        /// <summary>
        /// Changes only the path; GeomFileReference and PlugInName keep their values.
        /// </summary>
        internal static void UpdateGeometryDataObjectProperties(IFullContext context, DataContainerReference geometryContainer, String geometryFilePath)
        {
            UpdateCachedProjectFilesDirectoryPath(context);
            DataReference geometryDataReference = GetDataReferenceFromContainer(context, geometryContainer, "Geometry");
            DataModelHelper.SetProperty<String>(context, geometryDataReference, "GeometryFilePath", geometryFilePath);
        }

        /// <summary>
        /// Chooses the container icon. With a null reference the stored GeomFileReference is used,
        /// and if that is also null nothing changes. A registered entry with a CAD source type gets
        /// its icon from getImageName, with "_missing" appended when the file is absent and its
        /// path is not special. Otherwise the icon comes from the file itself. An empty result
        /// leaves the icon as it was.
        /// </summary>
        internal static void UpdateGeometryDataObjectIcon(IFullContext context, DataContainerReference geometryContainer, DataReference geomFileReference)
        {
            if (geomFileReference == null)
            {
                DataReference geometryDataReference = GetDataReferenceFromContainer(context, geometryContainer, "Geometry");
                geomFileReference = DataModelHelper.GetProperty<DataReference>(context, geometryDataReference, "GeomFileReference");
            }

			if (geomFileReference != null)
            {
                string iconName = String.Empty;
                DataReference geometryDataReference = GetDataReferenceFromContainer(context, geometryContainer, "Geometry");
                // Only files recorded in this dictionary carry a CAD source type; for any other
                // file the name-based lookup below is used.
                Dictionary<DataReference, RegisteredFileInfo> externalFilesInfoMap = DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geometryDataReference, "RegisteredExternalFilesInfo");

                RegisteredFileInfo fileInfo = null;
                if (externalFilesInfoMap.TryGetValue(geomFileReference, out fileInfo))
                {
                    string CADSourceType = fileInfo.CadSourceType;
                    if (!string.IsNullOrEmpty(CADSourceType))
                    {
                        // The bracketed suffix is removed before mapping: a source type "Iges[1]"
                        // becomes "iges" and then "cad_generic", and a missing local file turns
                        // that into "cad_generic_missing".
                        iconName = getImageName(CADSourceType);

                        if (!string.IsNullOrEmpty(iconName))
                        {
                            string GeomFilePathLocation = DataModelHelper.GetProperty<string>(context, geomFileReference, "Location");
                            // A null or empty location counts as a missing file.
                            bool fileExists = !string.IsNullOrEmpty(GeomFilePathLocation) && File.Exists(GeomFilePathLocation);
                            if (!fileExists && !IsFilePathSpecial(GeomFilePathLocation))
                                iconName += "_missing";
                        }
                    }
                }

                if (string.IsNullOrEmpty(iconName))
                {
                    iconName = GetIconFromFileReference(context, geomFileReference, false);
                }
				
                // An empty name, for example from an unreadable path, leaves the current icon in
                // place.
                if(!string.IsNullOrEmpty(iconName))
                    SetIconForContainerCommand.InvokeAndWait(context, geometryContainer, iconName);
			}
        }

        public static DataObjectContainer CreateDataContainer(string type)
        {
            return new DataObjectContainer(type);
        }

        /// <summary>
        /// Goes from the container to its master component and from there to the system. Returns
        /// null when the container has no master component.
        /// </summary>
        internal static DataReference GetSystemReferenceFromContainerReference(IQueryContext context, DataContainerReference cont)
        {
            DataReference sysRef = null;
            DataReference cellRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, cont);

            if (cellRef != null)
            {
                sysRef = GetSystemForComponentQuery.InvokeAndWait(context, cellRef);
            }

            return sysRef;
        }


        #endregion internal methods

        #region public methods

        /// <summary>
        /// Returns the system's DisplayText, or null when no system is found.
        /// </summary>
        internal static string GetSystemDisplayName(IQueryContext context, DataContainerReference contRef)
        {
            DataReference sysRef = GetSystemReferenceFromContainerReference(context, contRef);

            string systemDisplayName = null;

            if (sysRef != null)
            {
                systemDisplayName = DataModelHelper.GetProperty<String>(context, sysRef, "DisplayText");
           }

            return systemDisplayName;
	    }

		/// <summary>
		/// This method return the single selected container, if it is a DesignModeler container. If not, return null.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static DataContainerReference GetGeometryDataContainer(Melmedex.UI.GuiOperationContext context)
		{
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();

			// The null check comes first, so the container type query never receives a missing
			// selection.
			if (selectedContainer != null && context.CommandContext.Project.GetContainerType(selectedContainer) == "Melmedex.DesignModeler.Core.Addin:Geometry")
			{
				return selectedContainer;
			}

			return null;
		}
		
        /// <summary>
		/// This method return the single selected container, if it is a DesignModeler container. If not, return null.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static DataContainerReference GetGeometryDataContainer(Melmedex.UI.GuiInformationContext context)
		{
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();

			// Same test as the GuiOperationContext overload, but the type is read through the
			// information context's query context.
			if (selectedContainer != null && context.QueryContext.Project.GetContainerType(selectedContainer) == "Melmedex.DesignModeler.Core.Addin:Geometry")
			{
				return selectedContainer;
			}

			return null;
		}

        /// <summary>
        /// Throws on a null reference. Otherwise it binds under the container read lock and returns
        /// null when the reference does not implement GeometryDataObject.
        /// </summary>
        public static GeometryDataObject GetGeometryDataObject(IProtectedContext context, DataReference dr)
        {
            if (dr == null)
            {
                // A null argument throws instead of returning null; a null result means only that
                // the reference is not a geometry object.
                throw new Exception("Invalid data reference to geometry object.");
            }

            //load the GeometryDataObject
            GeometryDataObject gdo = null;
            // Only the bind happens under the read lock; the returned object is used by the caller
            // after the lock is released.
            using (context.ContainerReadLock(dr.Container))
            {
                if (context.Project.Implements<GeometryDataObject>(dr))
                {
                    gdo = context.Project.Bind<GeometryDataObject>(dr);
                }
            }
            return gdo;
        }

        /// <summary>
        /// To be called from the Validation delegate ONLY. Do not call from Main Refresh.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="containerReference"></param>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public static DataReference GetDataReferenceFromContainer(IQueryContext context, DataContainerReference containerReference, string entityType)
        {
            IEnumerable<DataReference> dataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, containerReference, entityType);   
			
			if (ListOperations.IsEmpty<DataReference>(dataReferences))
            {
                return GetSourceEntity(context, containerReference, entityType);
            }
            return ListOperations.First<DataReference>(dataReferences);
        }

        /// <summary>
        /// Looks up the source containers that feed this container for entityType and returns the
        /// first entity of that type in the first source. More than one source only trips the debug
        /// assertion; release builds still take sources[0].
        /// </summary>
        internal static DataReference GetSourceEntity(IQueryContext context, DataContainerReference container, string entityType)
        {
            SourceContainerDictionary allSources = GetSourcesForContainerQuery.InvokeAndWait(context, container);
            List<DataContainerReference> sources = null;
            allSources.TryGetValue(entityType, out sources);
            if ((sources == null) || (sources.Count == 0))
            {
                // This is what caused the "The Conditions Editor cannot connect to the geometry engine." error that occurred when launching the
                // Conditions Editor from Mechanical.
                return null;
            }

            int sourceSize = sources.Count;
            Debug.Assert(sourceSize == 1);
            DataReference dr = ListOperations.First<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(context, sources[0], entityType));
            return dr;
        }

        internal static void RefreshCellState(IFullContext context, DataReference colMgrRef)
        {
        }

        /// <summary>
        /// This function should be called whenever you are executing a command that could cause damage to the 
        /// geometry file. Only have one read and one write operation going at once. Operations cannot be concurrent
        /// i.e. no read concurrent with write.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="geomDataRef"></param>
        internal static void throwExceptionIfGeometryAppBusy(IProtectedContext context, DataReference geomDataRef)
        {
            bool isRunning = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsRunning");
            if (isRunning)
            {
                // The Guid is stored as a string on the geometry object and parsed on each call to
                // key the connection dictionary.
                Guid geomGuid = new Guid(DataModelHelper.GetProperty<string>(context, geomDataRef, "Guid"));
                GeometryApplicationConnectionObject geomAppConnObj = null;
                if (StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(geomGuid, out geomAppConnObj))
                {
                    if (geomAppConnObj != null && geomAppConnObj.IsGeometryAppBusy)
                    {
                        throw new ApplicationBusyException(Melmedex.Core.Locale.Message.Format("GeometryEditorBusy"));
                    }
                }
            }
        }

        /// <summary>
        /// Sets or clears the flag that throwExceptionIfGeometryAppBusy and IsDMBusy read. The call
        /// is ignored when the editor is not running or has no connection entry, so a busy flag can
        /// only be raised on a live connection.
        /// </summary>
        internal static void SetGeometryEditorBusy(IProtectedContext context, DataReference geomDataRef, bool isBusy)
        {
            bool isRunning = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsRunning");
            if (isRunning)
            {
                Guid geomGuid = new Guid(DataModelHelper.GetProperty<string>(context, geomDataRef, "Guid"));
                GeometryApplicationConnectionObject geomAppConnObj = null;
                if (StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(geomGuid, out geomAppConnObj))
                {
                    if (geomAppConnObj != null)
                    {
                        geomAppConnObj.IsGeometryAppBusy = isBusy;
                    }
                }
            }
        }

        /// <summary>
        /// This function should be called before any of our commands that alter DesignModeler's working directory e.g. cleararing
        /// the DM work directory as dp's are changed
        /// </summary>
        public static void ThrowApplicationBusyExceptionIfAnyDMIsBusy()
        {
            IProtectedContext context = StaticHelper.RootContext;
            foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry"))
            {
                DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
                throwExceptionIfGeometryAppBusy(context, geomDataRef);
            }
        }

        /// <summary>
        /// This function takes in a file name and duplicate container reference and translates it into a legal AGDB/SCDOC location for the
        /// duplicate container. We need to create a legal place within the project's DP folder to reference the AGDB/SCDOC file for this container.
        /// Here is an example with one DP:
        /// Consider we have geometry container A, which could have been created in any container. From Project we sent duped geom container B.
        /// We need to create AGDB/SCDOC locations for B in our DM folder. We should put those files in current DP/B_uniqueSystemId/DM/B.agdb/B.scdoc.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="duplicate"></param>
        /// <param name="systemName"></param>
        /// <param name="originalFileName"></param>
        /// <returns></returns>
        internal static string ResolveTargetFilePathForDuplicateGeometry(IFullContext context, DataContainerReference duplicate, string systemName, string originalFileName)
        {
            string targetFileExt = IsGeometryFileSCDOC(originalFileName) ? ".scdoc" : ".agdb";
            systemName = DetermineUniqueSystemDirectoryForContainer(context, duplicate, systemName);
            // The stem is the resolved directory name, never the original file's name.
            string bakedName = systemName + targetFileExt;

            return ResolveFullTargetFilePath(context, duplicate, systemName, bakedName);
        }

        /// <summary>
        /// Joins the work directory, which GetDMAddinWorkDirectory creates when needed, with the
        /// file name using the platform separator.
        /// </summary>
        private static string ResolveFullTargetFilePath(IFullContext context, DataContainerReference container, string systemName, string fileName)
        {
            string melviren_dm_work_dir = GetDMAddinWorkDirectory(context, container, systemName);
            return melviren_dm_work_dir + Path.DirectorySeparatorChar + fileName;
        }

        /// <summary>
        /// Determine a target file path to save a DM file to in the given container for the specified type.
        /// This is calling our fileType resolving method and then 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <param name="fileType"></param>
        /// <param name="systemName"></param>
        /// <param name="sourceExt"></param>
        /// <returns></returns>
        internal static string ResolveTargetFilePath(IFullContext context, DataContainerReference container, string fileType, string systemName, string sourceExt = null)
        {
            systemName = DetermineUniqueSystemDirectoryForContainer(context, container, systemName);
            return ResolveFullTargetFilePath(context, container, systemName, DetermineTargetFileName(context, container, fileType, systemName, sourceExt));
        }

        /// <summary>
        /// File name for each transfer type. Geometry is decided from the geometry object. ANF,
        /// STEP and Modeler use the system name with .anf, .stp and .amm, and IceModelGeometry
        /// always uses the fixed name "model". Any other type throws ArgumentException, so a new
        /// transfer type needs its own case here.
        /// </summary>
        private static string DetermineTargetFileName(IFullContext context, DataContainerReference container, string fileType, string systemName, string sourceExt = null)
        {
            switch (fileType)
            {
                case "Geometry":
                    {
                        return DetermineTargetFileNameForGeometryFileType(context, container, systemName, sourceExt);
                    }
                case "ANFGeometry":
                    {
                        return systemName + ".anf";
                    }
                case "STEPGeometry":
                    {
                        return systemName + ".stp";
                    }
                case "IceModelGeometry":
                    {
                        return "model";
                    }
                case "Modeler":
                    {
				        return systemName + ".amm";
                    }
                default:
                    throw new ArgumentException("Unknown file format", "fileType");
            }
		}

        /// <summary>
        /// The file type geometry is different from the other geometry fire types.
        /// It could be the geometry file of the main cell, the geometry file of the data transfer cell or the geometry file of the imported cell.
        /// </summary>
        private static string DetermineTargetFileNameForGeometryFileType(IFullContext context, DataContainerReference container, string systemName, string sourceExt = null)
        {
            DataReference geometryReference = GetDataReferenceFromContainer(context, container, "Geometry");
            GeometryDataObject geometryDataObject =
                context.Project.Bind<GeometryDataObject>(geometryReference);

            string fileExt = ".agdb";
            if (string.IsNullOrEmpty(geometryDataObject.GeometryFilePath) && !string.IsNullOrEmpty(sourceExt))
            {
                fileExt = "." + sourceExt;
            }
            else
            {

                fileExt = IsSpaceClaimGeometryCell(geometryDataObject) ? ".scdoc" : ".agdb";
            }

            return systemName + fileExt;
        }

        /// <summary>
        /// Counts as an SCDOC cell when the geometry object says so, or when its file ends in SCDOC
        /// and the plug-in name does not contain the editor's own name string.
        /// </summary>
        private static bool IsSpaceClaimGeometryCell(GeometryDataObject geometryDataObject)
        {
            return geometryDataObject.IsSpaceClaimGeometry ||
                (IsGeometryFileSCDOC(geometryDataObject.GeometryFilePath) && !geometryDataObject.PlugInName.Contains("DesignModeler"));
        }

        /// <summary>
        /// Builds &lt;cached project dir&gt;/&lt;cached dp dir&gt;/&lt;system dir&gt;/DM from the
        /// static caches and creates it when absent. An empty systemDir is replaced by the
        /// container's unique system directory. Both caches must be current, or the path lands in
        /// the wrong project or design point.
        /// </summary>
        internal static string GetDMAddinWorkDirectory(IFullContext context, DataContainerReference container, string systemDir)
        {
            string projectDirectory = StaticHelper._projectFilesDirectory;
            string designPointWorkDirectoryName = StaticHelper._currentDPDirectory;
            // Segments are joined with Path.DirectorySeparatorChar, so the path takes the running
            // platform's form.
            string path = projectDirectory + Path.DirectorySeparatorChar + designPointWorkDirectoryName;

            if (string.IsNullOrEmpty(systemDir))
            {
                systemDir = GetUniqueSystemDirectoryForContainer(context, container);
            }

            string transferFolder = "DM";
            // adding this as extra safe guard
            string fullPath = path + Path.DirectorySeparatorChar + systemDir + Path.DirectorySeparatorChar + transferFolder;

            // Directory.CreateDirectory also creates missing parent folders, so a fresh design
            // point gets the whole chain at once.
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }
            return fullPath;
        }

        /// <summary>
        /// Saves the running editor's model and returns the path used. An empty target defaults to
        /// the container's standard target, and a busy editor throws. When the editor has no model
        /// file, or the target is its current existing file, and the state is not eActionRequired,
        /// nothing is written. With bBackUp, an existing in-project file about to be overwritten is
        /// moved to backup first. On success, ObjectStateAtLastSave records the current
        /// ObjectState.
        /// </summary>
        internal static string saveModel(IFullContext context, DataReference geomRef, string targetFile, bool bBackUp)
        {
            // Read before the running check; it only affects the skip and backup decisions below.
            DataReference geomFileReference = DataModelHelper.GetProperty<DataReference>(context, geomRef, "GeomFileReference");

            bool isRunning = DataModelHelper.GetProperty<bool>(context, geomRef, "IsRunning");
            if (!isRunning)
            {
                // A stopped editor is treated as an error, not as a no-op.
                throw new Exception("DM is not running. Cannot save the model");
            }

            if (string.IsNullOrEmpty(targetFile))
            {
                targetFile = ResolveTargetFilePath(context, geomRef.Container, "Geometry", null);
            }

            // The busy check runs after the target is resolved and before the editor is asked for
            // anything.
            throwExceptionIfGeometryAppBusy(context, geomRef);
            GeometryDataObject geoDataObj = GetGeometryDataObject(context, geomRef);

            //Check that our cached modelFile is up-to-date
            //If not, it is likely from the user having saved in the editor
            string modelerFile = geoDataObj.GeometryEditor.GetModelFile();

            // True only when a file reference is stored and the editor's model file exists on
            // disk.
            bool geomFileReferenceExists = (geomFileReference != null && !string.IsNullOrEmpty(modelerFile) && File.Exists(modelerFile));
            // Special paths and files outside the DM work folders are never moved to backup below.
            bool geomFileIsOutsideOfProject = IsFilePathSpecial(modelerFile) || !IsDMAddinFile(context, modelerFile);

            //To maintain backwards compatability, continue
            // to support Geometries existing with no path and no reference to AGDB
            // in that case regardless of targetFile we need to save and return the save status.
            if (string.IsNullOrEmpty(modelerFile) || (targetFile == modelerFile && geomFileReferenceExists != false))
            {
                if (geoDataObj.GeometryEditor.GetNeedSaving() != (int)ModelState.eActionRequired)
                {
                    // Returns the editor's current path, which may be empty, without writing
                    // anything.
                    return modelerFile;
                }
            }

            //Base Requirement for 3.0 Relase is that never rename generic names used for geometry in DM.
            if (bBackUp)
            {
                if (geomFileReferenceExists && !geomFileIsOutsideOfProject && targetFile == modelerFile)
                {
                    context.Project.FileManager.MoveFileToBackup(modelerFile);
                }
            }

            int save_status = geoDataObj.GeometryEditor.Save(targetFile);
            if (save_status != 0)
            {
                // A nonzero save status leaves ObjectStateAtLastSave as it was.
                throw new Exception("Not able to save Editor model");
            }

            int objectState = DataModelHelper.GetProperty<int>(context, geomRef, "ObjectState");
            DataModelHelper.SetProperty<int>(context, geomRef, "ObjectStateAtLastSave", objectState);

            return targetFile;
        }


        /// <summary>
        /// Returns the user files directory with a trailing separator, creating the directory first
        /// when needed.
        /// </summary>
        internal static String GetUserFolderPath(IFullContext context)
        {
            String tempUserFoldrPath = context.Project.FileManager.GetUserFilesDirectoryPath();

            if (!Directory.Exists(tempUserFoldrPath))
                Directory.CreateDirectory(tempUserFoldrPath);

			return tempUserFoldrPath + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Returns the upper-cased extension and skips one numeric version suffix. "solid.agdb.1"
        /// gives "AGDB" and "part.prt.12" gives "PRT", while "model.3dm" stays "3DM" because 3DM
        /// and 3DXML are exempt. A name with no dot gives an empty string.
        /// </summary>
        internal static String GetFileSuffix(string filename)
        {
            // Get the file extension
            int index = filename.LastIndexOf('.');
            string suffix = "";
            if (index >= 0)
            {
                // Takes everything after the last dot, upper-cased, so "box.stp" gives "STP".
                suffix = filename.Substring(index + 1).ToUpper();
                if (suffix.Length > 0 && Char.IsDigit(suffix[0]) && (suffix != "3DM" && suffix != "3DXML"))
                {
                    /* Unfortunately we can't exclude 3DM becuaue we'll get fooled 
                     * by cases like "box3.dm."
                     * It's pointless to have to add new special cases for new
                     * suffixes that start with digits, so the only time we'll exclude
                     * one is if it's explicitly 3DM or 3DXML.
                     */

                    /* We recognized the extension as a number, so eliminate that
                     * piece, and see if the base filename ends in the base extension.
                     * So "solid.agdb.1" will return "AGDB".
                     */
                    string truncated = filename.Substring(0, index);
                    index = truncated.LastIndexOf('.');
                    if (index >= 0)
                    {
                        suffix = truncated.Substring(index + 1).ToUpper();
                    }
                }
            }
            return suffix;
        }

        /// <summary>
        /// Returns true when an editor is running, or when the stored path ends in the file type of
        /// the cell's flavour: SCDOC for SCDOC cells, AGDB for the others. Otherwise it returns
        /// false. With UpdateCAD, it first asks each component of the container to fetch CAD
        /// parameters through the simulation or meshing command.
        /// </summary>
        internal static bool DoesGeometryEditorNeedUpdated(IFullContext context, DataContainerReference Container, bool UpdateCAD)
        {
            bool bRet = false;

            DataReference geomDataRef = GetDataReferenceFromContainer(context, Container, "Geometry");
            GeometryDataObject geomData = context.Project.Bind<GeometryDataObject>(geomDataRef);

            String strGeometryFile = "";
            bool isRunning = false;

            strGeometryFile = DataModelHelper.GetProperty<string>(context, geomDataRef, "GeometryFilePath");
            isRunning = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsRunning");

            bool bNeedPart = false;
            bool bNeedSurface = false;

            if (isRunning)
                bNeedPart = true;
            else if (!string.IsNullOrEmpty(strGeometryFile))
            {
                if (geomData.IsSpaceClaimGeometry)
                {
                    // Suffixes come from GetFileSuffix, so versioned names such as "x.agdb.3"
                    // still count.
                    if (GetFileSuffix(strGeometryFile) == "SCDOC")
                        bNeedSurface = true;
                }
                else
                {
                    if (GetFileSuffix(strGeometryFile) == "AGDB")
                        bNeedPart = true;
                }
            }

            //The worst that can happen by not updating all the required stuff
            //is that they can't see the updated bounding box info in the details viewer. So we can get away with not updating that in the geometry cell
            //if the rest of its parameters are also up to date. So instead of looping through all these children cells and updating - which is expensive
            //because it requires extra round trips thst tip to the scheduler - we will just instead set the flag saying update is done.

            //If we need either part or surface - we should have the correct data.
            //Otherwise, we need to updated the CAD geometry.
            if (bNeedPart || bNeedSurface)
            {
                bool bBoundingBoxIsUpdated = false;

                bBoundingBoxIsUpdated = true;

                if (bBoundingBoxIsUpdated)
                {
                    bRet = true;
                }
            }
            else
            {
                if (UpdateCAD)
                {
                    //We should really only get into this case if a project is being opened, geometry isn't ACTUALLY running, but other systems are, and the systems were just hooked up. 
                    //Example: Even unopened projects with Mechanical in them sometimes open DesignModeler. 
                    //Look at Root DM and Mechanical are hooked up. 
                    //Open project in state hooked up but unsaved, make sure DM is NOT running. 
                    //Start Model in Mechanical. Notice it triggers refresh in DM first.
                    ReadOnlyCollection<DataReference> dataReferences = GetComponentsForContainerQuery.InvokeAndWait(context, Container, true);

                    foreach (var dataReference in dataReferences)
                    {
                        if (dataReference != null)
                        {
                            // Each component gets its own argument dictionary, with the cell
                            // stored under "GeometryCell".
                            ArgumentDictionary dictionary = new ArgumentDictionary();                            
                            dictionary.Add("GeometryCell", dataReference);

                            if (CellBelongsToMechanical(context, dataReference))
                            {
                                // Each command is started asynchronously but waited on, so the
                                // components are handled one after another.
                                context.InvokeAsync("Simulation.GetCADParameters", dictionary).Wait();
                            }
                            else if (CellBelongsToMeshing(context, dataReference))
                            {
                                context.InvokeAsync("Meshing.GetCADParameters", dictionary).Wait();
                            }
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Scans every system in the schematic's static container for one that lists this cell
        /// among its components. It then asks whether that system holds a simulation-model
        /// container. Only the first system that contains the cell is considered, and a cell in no
        /// system gives false.
        /// </summary>
        internal static bool CellBelongsToMechanical(IFullContext context, DataReference cell)
        {
            DataContainerReference schematicContRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> sysRefs = ProjectSchematicHelper.GetDataReferencesByType(context, schematicContRef, "System");
            foreach (DataReference sysRef in sysRefs)
            {
                var cellRefs = DataModelHelper.GetProperty<List<DataReference>>(context, sysRef, "Components");

                foreach (var cellRef in cellRefs)
                {
                    if (cellRef.Equals(cell))
                        return IsMechanical(context, sysRef);
                }
            }
            return false;
        }
        /// <summary>
        /// Same scan as CellBelongsToMechanical, ending in the meshing test for the first system
        /// that lists the cell.
        /// </summary>
        internal static bool CellBelongsToMeshing(IFullContext context, DataReference cell)
        {
            DataContainerReference schematicContRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> sysRefs = ProjectSchematicHelper.GetDataReferencesByType(context, schematicContRef, "System");
            foreach (DataReference sysRef in sysRefs)
            {
                var cellRefs = DataModelHelper.GetProperty<List<DataReference>>(context, sysRef, "Components");

                foreach (var cellRef in cellRefs)
                {
                    if (cellRef.Equals(cell))
                        return IsMeshing(context, sysRef);
                }
            }
            return false;
        }

        /// <summary>
        /// True when any component of the system lives in a container whose type equals the
        /// simulation-model type string checked here.
        /// </summary>
        internal static bool IsMechanical(IFullContext context, DataReference drSystem)
        {
            var cells = DataModelHelper.GetProperty<List<DataReference>>(context, drSystem, "Components");

            foreach (var cell in cells)
            {
                var containerRef = DataModelHelper.GetProperty<DataContainerReference>(context, cell, "DataContainer");
                string containerType = context.Project.GetContainerType(containerRef);
                if (containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same loop as IsMechanical, comparing against the meshing add-in's SimulationModel
        /// container type.
        /// </summary>
        internal static bool IsMeshing(IFullContext context, DataReference drSystem)
        {
            var cells = DataModelHelper.GetProperty<List<DataReference>>(context, drSystem, "Components");

            foreach (var cell in cells)
            {
                var containerRef = DataModelHelper.GetProperty<DataContainerReference>(context, cell, "DataContainer");
                string containerType = context.Project.GetContainerType(containerRef);
                if (containerType == "Melmedex.Meshing.Core.Addin:SimulationModel")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Holds the two outcomes of PushParametersToGeometryEditor: whether any value changed in
        /// the editor and whether the update succeeded.
        /// </summary>
        internal class ParameterUpdateResult
        {
            public bool ParameterValueChanged
            {
                get;
                set;
            }
            public bool ParameterUpdateSucceeded
            {
                get;
                set;
            }
            public ParameterUpdateResult(bool parameterValueChanged, bool parameterUpdateSucceeded)
            {
                ParameterValueChanged = parameterValueChanged;
                ParameterUpdateSucceeded = parameterUpdateSucceeded;
            }
        }

        /// <summary>
        /// The container's parameters by name: the parameter query as journals name it on the container.
        /// </summary>
        public static Dictionary<string, DataReference> GetParameters(IQueryContext context, DataContainerReference container)
        {
            return Queries.DesignModelerParameterQueryInvoker.InvokeAndWait(context, container, null);
        }

        /// <summary>
        /// Sends every container parameter to the editor as a name-to-value map plus a matching
        /// array of unit codes. AreParametersOutOfDate is cleared whatever the outcome. On success,
        /// unless the editor reports attention required or requires update, the cell is set up to
        /// date, and SCDOC editors are marked as needing a save. A failed update sets
        /// eNeedsAttention instead.
        /// </summary>
        internal static ParameterUpdateResult PushParametersToGeometryEditor(IFullContext context, DataReference geometryDataObjectRef)
        {
            DataContainerReference container = geometryDataObjectRef.Container;
            // The same query as GetParameters. An empty result still calls the editor, with empty
            // collections.
            Dictionary<string, DataReference> parameters = Queries.DesignModelerParameterQueryInvoker.InvokeAndWait(context, container, null);

            Dictionary<string, double> paramsDictionary = new Dictionary<string, double>();
			int i = 0;
            // paramsDimension[i] belongs to the i-th parameter in enumeration order, the same
            // order used to fill paramsDictionary, so the two line up only by that order.
            int[] paramsDimension = new int[parameters.Count];
            string ParamName = string.Empty;
            string unit = string.Empty;

            foreach (KeyValuePair<string, DataReference> param in parameters)
            {
                Melmedex.Core.Units.Quantity unitQuant = DataModelHelper.GetProperty<Melmedex.Core.Units.Quantity>(context, param.Value, "Value");
                // Only the numeric value goes into the map; the unit goes separately into
                // paramsDimension.
                paramsDictionary.Add(param.Key, unitQuant.Value);

                int unitInt = 0;
                // -1 separates a unitless value from km and degree, which GetUnitInt both codes as
                // 0. For example, a "mm" parameter gets 4.
                if (unitQuant.Unit == null || unitQuant.Unit == "")
                    unitInt = -1;
                else
                    unitInt = GetUnitInt(unitQuant.Unit);

                paramsDimension[i++] = unitInt;
            }

			GeometryDataObject geomDataObj = context.Project.Bind<GeometryDataObject>(geometryDataObjectRef);

			bool parameterUpdateSucceeded = true;
            bool paramValueChanged = false;
            geomDataObj.GeometryEditor.UpdateParameters(paramsDictionary, paramsDimension, out parameterUpdateSucceeded, out paramValueChanged);
            // Cleared right after the editor call, before success is checked, so a failed push
            // also lets SetState accept lower states again.
            DataModelHelper.SetProperty<bool>(context, geometryDataObjectRef, "AreParametersOutOfDate", false);

            // Also stored in the static flag, for callers that never see the result object.
            LastParameterUpdateSucceeded = parameterUpdateSucceeded;

            if (parameterUpdateSucceeded)
            {
                int modelerState = geomDataObj.GeometryEditor.GetModelerState();
                // The editor's state is compared as an integer against ModelingState members.
                if (modelerState != (int)ModelingState.eAttentionRequired &&
                    modelerState != (int)ModelingState.eRequiresUpdate)
                {
                    SetState(context, geometryDataObjectRef, State.eUpToDate, "ObjectState");

                    // Only SCDOC editors are flagged as needing a save after a successful push.
                    if (geomDataObj.IsSpaceClaimGeometry)
                    {
                       geomDataObj.GeometryEditor.SetNeedSaving((int)ModelState.eActionRequired);
                    }
                }
            }
            else
            {
                // A failed push marks the cell as needing attention, whatever state the editor
                // itself reports.
                SetState(context, geometryDataObjectRef, State.eNeedsAttention, "ObjectState");
            }

            return new ParameterUpdateResult(paramValueChanged, parameterUpdateSucceeded);
        }

        /// <summary>
        /// Clears AreParametersOutOfDate, then removes every parameter of the geometry object,
        /// pausing 250 ms before and after the removal.
        /// </summary>
        public static void clearExistingParameters(IFullContext context, DataReference geometryDataObjectRef)
        {
            DataModelHelper.SetProperty<bool>(context, geometryDataObjectRef, "AreParametersOutOfDate", false);

            //Without sleep operation, exception can occurr (trying to duplicate item in collection)
            //although item is already removed. Specific case is removing of options.
            Thread.Sleep(250);

            RemoveAllParametersInvoker.InvokeAndWait(context, geometryDataObjectRef);

            //Without sleep operation, exception can occurr (trying to duplicate item in collection)
            //although item is already removed. Specific case is removing of derived parameters.
            Thread.Sleep(250);
        }

        /// <summary>
        /// This function checks to see if the file passed in is one of our temp, transfer-type files in the project.
        /// They are of the following format:
        /// wbproj/dp0/geom...(SYS)../DM/*
        /// </summary>
        /// <param name="context"></param>
        /// <param name="strGeomFilePath"></param>
        /// <returns></returns>
        internal static bool IsDMAddinFile(IFullContext context, string strGeomFilePath)
        {
            if (IsDesignPointFile(context, strGeomFilePath))
            {
                String cachedGeoFilePath = strGeomFilePath;
                String cachedProjectPath = context.Project.FileManager.ProjectFilesDirectoryPath;
                //strip out project path
                cachedGeoFilePath = cachedGeoFilePath.Remove(0, cachedProjectPath.Length);
                //see if this file is a subpath of the MELMEDEX DM working file folder
                if (cachedGeoFilePath.Contains(Path.DirectorySeparatorChar + "DM" + Path.DirectorySeparatorChar))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true whenever GeomRepositoryFileReference is set on the geometry object, and
        /// false otherwise.
        /// </summary>
        internal static bool IsRepositoryFile(IFullContext context, DataReference geometryReference, string filePath)
        {
            //skip only if we have associated repository file and it equals the source
            DataReference repositoryFile = DataModelHelper.GetProperty<DataReference>(context, geometryReference, "GeomRepositoryFileReference");
            if(repositoryFile == null)
            {
                return false;
            }

            return true;
        }

        #region Clean Up Param Derived Param stuff

        /// <summary>
        /// Removes trailing digits. The loop counts back from the end until the first non-digit,
        /// and the substring keeps everything before the digits. "B12" gives "B", "ABC" stays
        /// "ABC", and a single character is returned as is. An all-digit string of two or more
        /// characters, such as "12", ends with uextInput 3 and gives an empty string.
        /// </summary>
        public static string StripNumber(string input)
        {
            int sizeOfString = input.Length;
            //look for least significant digits at the end of the 
            // string, and break out when you hit a non-digit.

            int uextInput = 1;
            if(sizeOfString > 1)
            {
                for (uextInput = 1; uextInput <= sizeOfString; uextInput++)
                {
                    int negUextInput = sizeOfString - uextInput;
                    String testInput = input.Substring(negUextInput, 1);
                    if ((testInput.CompareTo("0") < 0) || (testInput.CompareTo("9") > 0))
                    {
                        break;
                    }
                }
            }

            string output = input.Substring(0, (sizeOfString - uextInput + 1));
            return output;
        }

        /// <summary>
        /// Combines the two codes into one switch key, type times 10 plus unit. (1, 4) gives 14 and
        /// "mm", and (2, 1) gives 21 and "radian". Angle code 0 gives "degree". Any unlisted
        /// combination, including angle codes above 1, gives an empty string.
        /// </summary>
        public static string UnitInt2String(int nUnitType, int nUnit)
        {
            string unit = string.Empty;
            int i = nUnitType * 10 + nUnit;

            switch (i)
            {
                case 11:
                    unit = "m";
                    break;
                case 13:
                    unit = "cm";
                    break;
                case 14:
                    unit = "mm";
                    break;
                case 16:
                    unit = "in";
                    break;
                case 17:
                    unit = "ft";
                    break;
                case 19:
                    unit = "um";
                    break;
                case 20:
                    unit = "degree";
                    break;
                case 21:
                    unit = "radian";
                    break;
                default:
                    return unit;
            }
            return unit;
        }

        /// <summary>
        /// True when the container's current geometry file equals strGeometryFile under ordinal
        /// string equality, so separator or case differences count as different files.
        /// </summary>
        public static bool CompareGeometry(IProtectedContext context, DataContainerReference Container, string strGeometryFile)
        {
            String strGeomFile = GetGeometryFileInvoker.InvokeAndWait(context, Container);
            if (strGeometryFile == strGeomFile)
                return true;

            return false;
        }

        /// <summary>
        /// Asks the tracker of each of the six named transfer cells to refresh its transfer data,
        /// using the same name filter as SignalModifiedForTransferData.
        /// </summary>
        internal static void UpdateTransferData(IFullContext context, DataContainerReference container)
        {
            IEnumerable<DataReference> cell_refs = ProjectSchematicHelper.GetDataReferencesByType(context, container, "TransferData");
            foreach (DataReference cell_ref in cell_refs)
            {
                if (cell_ref.Name != "ANFGeometry" && cell_ref.Name != "STEPGeometry" && cell_ref.Name != "IceModelGeometry" && cell_ref.Name != "Modeler"
                        && cell_ref.Name != "BladeProfileGeometry" && cell_ref.Name != "ThroughflowGeometry")
                    continue;
                DataReference dataRef = DataModelHelper.GetProperty<DataReference>(context, cell_ref, "Data");
                if (dataRef != null)
                {
                    ITransferDataStatusTracker trackerData = context.Project.Bind<ITransferDataStatusTracker>(dataRef);
                    trackerData.UpdateTransferData(context);
                }
            }
        }

        //GeometryEditor's space claim mode.
        public static bool ValidEditor(IQueryContext context, DataContainerReference container, enumModeler preferredEditor)
        {
            if (context == null || container == null)
                return false;

            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
            GeometryDataObject geomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);

            // Connections are keyed by the upstream entity; only keys of type "Geometry" take part
            // in the decision.
            Dictionary<DataReference, Guid> upstreamConn = DataModelHelper.GetProperty<Dictionary<DataReference, Guid>>(context, geomDataRef, "UpstreamConnections");

            foreach (KeyValuePair<DataReference, Guid> entry in upstreamConn)
            {
                if (entry.Key.Type == "Geometry")
                {
                    String fileName = DataModelHelper.GetProperty<string>(context, entry.Key, "GeometryFilePath");
                    GeometryDataObject upstreamDataObj = context.Project.Bind<GeometryDataObject>(entry.Key);

                    // 3 is the code ConvertEnumState2IntObjectState gives for eRequiresUpdate.
                    if (geomDataObj.GeometryFilePath == "" && geomDataObj.ObjectState == 3)//if new geometry, then initialy it has empty GeometryPath and state is 3. (not up-to-date!)
                    {
                        return false;
                    }
                    else if (geomDataObj.IsRunning)
                    {
                        return false;
                    }
                    else if (upstreamDataObj.IsRunning && upstreamDataObj.IsSpaceClaimGeometry && (preferredEditor == enumModeler.eModeler_DesignModeler))
                    {
                        return true;
                    }
                    else if (upstreamDataObj.IsRunning && upstreamDataObj.IsSpaceClaimGeometry && (preferredEditor == enumModeler.eModeler_SpaceClaim))
                    {
                        return false;
                    }
                    else if (upstreamDataObj.IsRunning && !upstreamDataObj.IsSpaceClaimGeometry && (preferredEditor == enumModeler.eModeler_DesignModeler))
                    {
                        return false;
                    }
                    else if (upstreamDataObj.IsRunning && !upstreamDataObj.IsSpaceClaimGeometry && (preferredEditor == enumModeler.eModeler_SpaceClaim))
                    {
                        return true;
                    }
                    else if (preferredEditor == enumModeler.eModeler_DesignModeler)
                    {
                        return !IsGeometryFileAGDB(fileName);
                    }
                    else if (preferredEditor == enumModeler.eModeler_SpaceClaim)
                    {
                        return !IsGeometryFileSCDOC(fileName);
                    }
                }
            }
            //Make sure we are not receiving data from anyone else
            IEnumerable<DataContainerReference> containers = context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry");
            foreach (DataContainerReference c in containers)
            {
                DataReference geomRef = GetDataReferenceFromContainer(context, c, "Geometry");
                // Skips this cell's own entity by comparing data references.
                if (geomDataRef != geomRef)
                {
                    //Check all of its upstreams
                    upstreamConn = DataModelHelper.GetProperty<Dictionary<DataReference, Guid>>(context, geomRef, "UpstreamConnections");
                    foreach (KeyValuePair<DataReference, Guid> entry in upstreamConn)
                    {
                        if (entry.Key.Type == "Geometry")
                        {
                            GeometryDataObject upstreamDataObj = context.Project.Bind<GeometryDataObject>(entry.Key);
                            // Compares bound objects with ==, which finds another cell whose
                            // upstream is this geometry object.
                            if (upstreamDataObj == geomDataObj) //If someone else is using same upstream, then we need to follow them
                            {
                                GeometryDataObject dataObj = context.Project.Bind<GeometryDataObject>(geomRef);
                                String fileName = DataModelHelper.GetProperty<string>(context, geomRef, "GeometryFilePath");
                                if (dataObj.IsRunning && dataObj.IsSpaceClaimGeometry && (preferredEditor == enumModeler.eModeler_DesignModeler))
                                {
                                    return true;
                                }
                                else if (dataObj.IsRunning && dataObj.IsSpaceClaimGeometry && (preferredEditor == enumModeler.eModeler_SpaceClaim))
                                {
                                    return false;
                                }
                                else if (dataObj.IsRunning && !dataObj.IsSpaceClaimGeometry && (preferredEditor == enumModeler.eModeler_DesignModeler))
                                {
                                    return false;
                                }
                                else if (dataObj.IsRunning && !dataObj.IsSpaceClaimGeometry && (preferredEditor == enumModeler.eModeler_SpaceClaim))
                                {
                                    return true;
                                }
                                else if (preferredEditor == enumModeler.eModeler_DesignModeler)
                                {
                                    return !IsGeometryFileAGDB(fileName);
                                }
                                else if (preferredEditor == enumModeler.eModeler_SpaceClaim)
                                {
                                    return !IsGeometryFileSCDOC(fileName);
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true as soon as any upstream connection key has type "Geometry", and false when
        /// there is none.
        /// </summary>
        public static bool IsTransferredFromUpstreamGeometry(IQueryContext context, DataContainerReference container)
        {
            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
            GeometryDataObject geomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);

            Dictionary<DataReference, Guid> upstreamConn = DataModelHelper.GetProperty<Dictionary<DataReference, Guid>>(context, geomDataRef, "UpstreamConnections");
            foreach (KeyValuePair<DataReference, Guid> entry in upstreamConn)
            {
                if (entry.Key.Type == "Geometry")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tells whether the geometry cell is being sourced by a downstream geometry and is transferring its geometry to the
        /// downstream geometry.
        /// </summary>
        /// <param name="context">
        /// A <see cref="IQueryContext"/>
        /// </param>
        /// <param name="container">
        /// A <see cref="DataContainerReference"/>
        /// </param>
        /// <returns>
        /// A <see cref="System.Boolean"/>
        /// </returns>
        public static bool IsTransferredToDownstreamGeometry(IQueryContext context, DataContainerReference container)
        {
            DataReference  geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry" );
            GeometryDataObject geomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);

            // Make sure we are not feeding someone else
            IEnumerable<DataContainerReference> containers = context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry");
            foreach (DataContainerReference c in containers)
            {
                DataReference geomRef = GetDataReferenceFromContainer(context,c,"Geometry" );
                if(geomDataRef != geomRef)
                {
                    // Check all of its upstreams
                    Dictionary<DataReference, Guid> upstreamConn = DataModelHelper.GetProperty<Dictionary<DataReference, Guid>>(context, geomRef, "UpstreamConnections");
                    foreach(KeyValuePair<DataReference,Guid> entry in upstreamConn)
                    {
                        if (entry.Key.Type == "Geometry")
                        {
						    // Now bind to upstreamRef
	    					GeometryDataObject upstreamDataObj = context.Project.Bind<GeometryDataObject>(entry.Key);
						    if (upstreamDataObj == geomDataObj ) // If someone else is using same upstream, then we are not following them 
						    {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// An empty path counts as importable. Otherwise files whose extension is ANF or FEDB,
        /// after GetFileSuffix has removed a numeric version suffix, do not. Example: "mesh.anf.2"
        /// gives ANF and returns false.
        /// </summary>
        internal static bool IsGeometryImportable(string strGeometryFile)
        {
            if (!strGeometryFile.Equals(""))
            {
                string sExt = GetFileSuffix(strGeometryFile);

                if (sExt == "ANF" || sExt == "FEDB")
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the last four characters without regard to case and rejects names shorter than
        /// six characters. "a.agdb" passes and "agdb" does not. Unlike GetFileSuffix it keeps
        /// numeric suffixes, so "solid.agdb.1" is not treated as AGDB.
        /// </summary>
        internal static bool IsGeometryFileAGDB(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }
            int length = filename.Length;
            if (length < 6)
            {
                return false;
            }

            string fileSuffix = filename.Substring(length - 4).ToUpper();
            return (fileSuffix == "AGDB");
        }

        /// <summary>
        /// Tests for a "BGD" ending and needs at least five characters, such as "a.bgd".
        /// </summary>
        public static bool IsGeometryFileBGD(string filename)
        {
            int length = filename.Length;
            if (length < 5)
            {
                return false;
            }

            string fileSuffix = filename.Substring(length - 3).ToUpper();
            return (fileSuffix == "BGD");
        }

        internal static bool IsGeometryEditorFile(string filename)
        {
            return (IsGeometryFileAGDB(filename) || IsGeometryFileSCDOC(filename));
        }

        ///<summary>
        /// Special file paths are not <UNIQUE_KEY>*model, but look more like <FILE_LOCATION>*model
        /// ex. "%101*model" as geometry somehow targets cad files on a standard file path?
        ///</summary>
        public static bool IsFilePathSpecial(String specialFilePath)
        {   
            return !String.IsNullOrEmpty(specialFilePath) && (specialFilePath.StartsWith("%") ||specialFilePath.StartsWith("OSDM:") || specialFilePath.Contains("||") || 
            specialFilePath.StartsWith("wtws:", true, null) || specialFilePath.StartsWith("wtpub:", true, null) || 
            specialFilePath.StartsWith("ilcs:", true, null) || specialFilePath.StartsWith("ilws:", true, null) || 
            specialFilePath.StartsWith("wpp:", true, null) || specialFilePath.StartsWith("/Repository", true, null));
        }

        ///<summary>
        /// Returns true iff "filename" is a design point file belonging to the current project.
        /// Files like %personal folder%/... are not design point files, 
        /// and so for those specific DM raw file paths pasted in by the user in GeometryView, don't indent it.
        ///</summary>
        public static bool IsDesignPointFile(IQueryContext context, String specialFilePath)
        {
            if (String.IsNullOrEmpty(specialFilePath))
            {
                return false;
            }
            
            bool isFilePathSpecial = IsFilePathSpecial(specialFilePath);

            return !isFilePathSpecial && context.Project.FileManager.IsDesignPointFile(specialFilePath);
        }

        /// <summary>
        /// Lower-cases the whole name and compares it. bladegen, mcnp, stl, amf, obj, ply and zip
        /// require a refresh; every other name, hfss-ie included, does not.
        /// </summary>
        public static bool DoesGeometrySourceRequireRefresh(string strCADName)
        {
            string localcached = strCADName.ToLower();
            bool bRequireRefresh = false;

            switch (localcached)
            {
                case "bladegen":
				case "mcnp":
				case "stl":
				case "amf":
				case "obj":
				case "ply":
				case "zip":
                    bRequireRefresh = true;
                    break;
                case "hfss-ie":
                    bRequireRefresh = false;
                    break;
                default:
                    bRequireRefresh = false;
                    break;
            }
            return bRequireRefresh;
        }

        /// <summary>
        /// Turns a CAD source type into an icon name. A trailing bracketed integer is removed
        /// first, so "Iges[1]" and "iges[-2]" both become "iges". The lower-cased name then goes
        /// through the table: "iges" becomes "cad_generic" and "fem" becomes "fe". Any unlisted
        /// name becomes "cad_" followed by the lower-cased name, so "xyz" gives "cad_xyz".
        /// </summary>
        public static String getImageName(string strCADName)
        {
			// The pattern needs at least one character before the bracket, so a bare "[1]" is left
			// unchanged.
			Regex re = new Regex(@"(?<cadname>.+)\[-?\d+\]$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			MatchCollection matches = re.Matches(strCADName);
			if (matches.Count > 0)
			{
				Match match = matches[0];
                strCADName = match.Groups["cadname"].Value;
			}

            string localcached = strCADName.ToLower();

			switch (localcached)
            {
                case "bladegen":
                    localcached = "BladeGen";
                    break;
                case "solid edge":
                    localcached = "cad_solidedge";
                    break;
                case "autodesk":
                    localcached = "cad_mechanicaldesktop";
                    break;
                case "catia4":
                    localcached = "cad_catia";
                    break;
                case "catia5":
                    localcached = "cad_catia";
                    break;
                case "mcnp":
                    localcached = "cad_generic";
                    break;
                case "iges":
                    localcached = "cad_generic";
                    break;
                case "step":
                    localcached = "cad_generic";
                    break;
                case "hfss":
                    localcached = "cad_hfss";
                    break;
                case "hfss-ie":
                    localcached = "cad_hfie";
                    break;
                case "2d extractor":
                    localcached = "cad_q3d2d";
                    break;
                case "q3d extractor":
                    localcached = "cad_q3d3d";
                    break;
                case "maxwell 2d":
                    localcached = "cad_maxwell2d";
                    break;
                case "maxwell 3d":
                    localcached = "cad_maxwell3d";
                    break;
                case "xml":
                    localcached = "cad_generic";
                    break;
                case "fem":
                    localcached = "fe";
                    break;
                case "melmedex":
                    localcached = "MELMEDEX";
                    break;
                case "sketchup":
                    localcached = "cad_sketchup";
                    break;
                case "rhino":
                    localcached = "cad_rhino";
                    break;
				case "stl":
					localcached = "cad_generic";
					break;
				case "amf":
					localcached = "cad_generic";
					break;
				case "obj":
					localcached = "cad_generic";
					break;
				case "ply":
					localcached = "cad_generic";
					break;
				case "zip":
					localcached = "cad_generic";
					break;
				default:
					localcached = "cad_" + localcached;
					break;
			}

			return localcached;
		}

        /// <summary>
        /// Default invocation of register geometry with no parameters except for file path
        /// </summary>
        internal static DataReference RegisterGeometryFile(IFullContext context, DataContainerReference container, string filePath)
        {
            return RegisterGeometryFile(context, container, filePath, null);
        }

        /// <summary>
        /// This method registers a generic file or a file from the repository with a geometry container and creates 
        /// relationships with the underlying geometry data model
        /// </summary>
        /// <param name="context">Command context</param>
        /// <param name="container">Geometry container</param>
        /// <param name="filePath">The optional file path; used if the passed in repository DataRef is not supplied or is invalid</param>
        /// <param name="repositoryFile">The optional file from the repository</param>
        /// <returns>The file reference in the project</returns>
        internal static DataReference RegisterGeometryFile(IFullContext context, DataContainerReference container, string filePath, DataReference repositoryFile)
        {
            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
            // Fetched once and used both for the repaired-file shortcut and for the association
            // test further down.
            DataReferenceSet associatedFiles = GetFilesForContainerQuery.InvokeAndWait(context, container);

            Dictionary<DataReference, RegisteredFileInfo> RegisteredExternalFilesInfo = DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef, "RegisteredExternalFilesInfo");

            foreach (var item in RegisteredExternalFilesInfo)
            {
                // Repaired entries are matched by their editor-side path, so registering the old
                // path again reuses the existing reference.
                if (item.Value.IsFileRepaired && FileSystem.ArePathsEqual(filePath, item.Value.FilePathInDM))
                {
                    DataReference fileDataRef = item.Key;
                    if (!associatedFiles.Contains(fileDataRef))
                    {
                        // WB4 upgrade scenario
                        AssociateFileWithContainerCommand.InvokeAndWait(context, fileDataRef, container);
                    }
                    return fileDataRef;
                }
            }

            // So far, we only support one CAD file per geometry container, so if we already have one, skip this step.
            // If we don't have any, this files passed in will be the one we'll use later on.
            // In the case of ANF, even repository files become the geometry files.
            DataReference geometryFileDataRef = null;
            // Separates a lookup that threw, which registers nothing, from one that simply found
            // no file.
            bool bFileRefFetchFailed = false;

            try
            {
                geometryFileDataRef = GetRegisteredFileQuery.InvokeAndWait(context, filePath);
            }
            catch (Exception)
            {
                bFileRefFetchFailed = true;
            }

            if (!bFileRefFetchFailed)
            {
                if ((geometryFileDataRef == null) || (!associatedFiles.Contains(geometryFileDataRef)))
                {
                    // The file type is looked up again here on each registration instead of
                    // through GetCadFileRef's cache.
                    DataReference fileType = GetFileTypeQuery.InvokeAndWait(context, "GeometryFileType");
                    // A new entry starts from the path as given; a consumed repaired entry adds
                    // its repaired path below.
                    RegisteredFileInfo fileInfo = new RegisteredFileInfo(filePath);

                    if (Addin.StaticHelper.unclaimedRepairedFiles.ContainsKey(filePath))
                    {
                        Pair<DataReference, String> repairedInfo = Addin.StaticHelper.unclaimedRepairedFiles[filePath];
                        geometryFileDataRef = repairedInfo.First;
                        fileInfo.FilePathAfterRepair = repairedInfo.Second;

                        // The entry is removed once used, so each unclaimed repaired file goes to
                        // one container only.
                        Addin.StaticHelper.unclaimedRepairedFiles.Remove(filePath);
                    }
                    else if(repositoryFile != null)
                    {
                        // A repository file is registered by reference with no path; the branch
                        // below registers by path with no repository reference.
                        geometryFileDataRef = RegisterFileCommand.InvokeAndWait(context, null, repositoryFile, fileType);
                    }
                    else
                    {
                        geometryFileDataRef = RegisterFileCommand.InvokeAndWait(context, filePath, null, fileType);
                    }
                    // Association runs in every branch, including a reused repaired reference.
                    AssociateFileWithContainerCommand.InvokeAndWait(context, geometryFileDataRef, container);

                    // Indexer assignment replaces any earlier entry for the same reference instead
                    // of throwing on a duplicate key.
                    RegisteredExternalFilesInfo[geometryFileDataRef] = fileInfo;
                    DataModelHelper.SetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef, "RegisteredExternalFilesInfo", RegisteredExternalFilesInfo);

                    // Only repository registrations signal a files refresh, and they do so under
                    // the container write lock.
                    if(repositoryFile != null)
                    {
                        using (context.ContainerWriteLock(container))
                        {
                            context.Project.SignalFilesRefreshed(container);
                        }
                    }
                }
            }

            return geometryFileDataRef;
        }

        /// <summary>
        /// Returns at once for a reference that is no longer alive. A failed disassociation is
        /// ignored so the file is still unregistered, and isFileDeleteable is passed for both of
        /// UnregisterFileCommand's flags. The entry is then removed from
        /// RegisteredExternalFilesInfo, which is written back only if the entry was there.
        /// </summary>
        internal static void UnregisterGeometryFile(IFullContext context, DataContainerReference container, DataReference fileRef, bool isFileDeleteable)
        {

            if (!fileRef.IsAlive)
            {
				return;
			}

			try
			{
                DisassociateFileWithContainerCommand.InvokeAndWait(context, fileRef, container);
			}
			catch (Exception)
			{
			}


			UnregisterFileCommand.InvokeAndWait(context, fileRef, isFileDeleteable, isFileDeleteable);
            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
            Dictionary<DataReference, RegisteredFileInfo> RegisteredExternalFilesInfo = DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef, "RegisteredExternalFilesInfo");
            if (RegisteredExternalFilesInfo.ContainsKey(fileRef))
            {
                RegisteredExternalFilesInfo.Remove(fileRef);
                DataModelHelper.SetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef, "RegisteredExternalFilesInfo", RegisteredExternalFilesInfo);
            }
        }

        /// <summary>
        /// Applies recorded repairs to a running editor. Each repaired entry copies
        /// FilePathAfterRepair into FilePathInDM and clears IsFileRepaired, and the editor then
        /// receives every old and new path pair. The count covers only renames whose file names
        /// differ ignoring case: C:/a/Part.x_t to D:/b/part.X_T is not counted, but C:/a/Part.x_t
        /// to C:/a/Part2.x_t is. A stopped editor changes nothing, and the method returns 0.
        /// </summary>
        internal static int RepairAttachImportFileSource(IFullContext context, DataContainerReference container)
        {
            int numberOfFilesRenamedDuringRepair = 0;
            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
            GeometryDataObject dataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);
            bool isRunning = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsRunning");
            if (isRunning)
            {
                Dictionary<DataReference, RegisteredFileInfo> RegisteredExternalFilesInfo = DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef, "RegisteredExternalFilesInfo");
                bool updateRFEFInfo = false;
                RegisteredFileInfo fileInfo;
                List<string> oldList = new List<string>();
                List<string> newList = new List<string>();

                foreach (var item in RegisteredExternalFilesInfo)
                {
                    fileInfo = item.Value;

                    if (fileInfo.IsFileRepaired)
                    {
                        oldList.Add(fileInfo.FilePathInDM);
                        newList.Add(fileInfo.FilePathAfterRepair);
                        // The repaired path becomes the editor-side path, so a later
                        // UpdateRegisteredFiles compares against it.
                        fileInfo.FilePathInDM = fileInfo.FilePathAfterRepair;
                        fileInfo.IsFileRepaired = false;

                        updateRFEFInfo = true;
                    }
                }

                // The updated dictionary is assigned to the bound object before the editor is
                // notified of any pair.
                if(updateRFEFInfo)
                {
                    dataObj.RegisteredExternalFilesInfo = RegisteredExternalFilesInfo;

                    for (int i = 0, total = oldList.Count; i < total; i++)
                    {
                        // Following variables to be used only to determine if we want Prompt Dialogue for DM to show
                        // this really indicates that we are trying to check if the file we are renaming to already exists
                        string originalFileName = Path.GetFileName(oldList[i]); 
                        string renamedFileName = Path.GetFileName(newList[i]); 

                        bool originalAndRenamedFileNamesMatchIgnoringCase = originalFileName.Equals(renamedFileName, StringComparison.CurrentCultureIgnoreCase);

                        if(!originalAndRenamedFileNamesMatchIgnoringCase)
                        {
                            numberOfFilesRenamedDuringRepair++;
                        }

                        // The editor receives the old path, the new path and whether their file
                        // names match ignoring case.
                        dataObj.GeometryEditor.RepairImportAttachFeatureSource(oldList[i], newList[i], originalAndRenamedFileNamesMatchIgnoringCase);
                    }
                }
            }
            
            return numberOfFilesRenamedDuringRepair;
        }

        /// <summary>
        /// Unregisters every file associated with the container, then sets GeomFileReference and
        /// GeometryFilePath to null. The main geometry file stays registered when it exists inside
        /// a design point but outside the DM work folders. If it is a DM work file, it is
        /// unregistered with the deletable flag set. Other files, and a main file that is missing
        /// or outside the design points, are unregistered without that flag.
        /// </summary>
        internal static void UnregisterAllGeometryFiles(IFullContext context, DataContainerReference container)
        {
            // Unregister Geometry Files from company variables
            DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");

            // This is the geometry file, but not necessarily the geometry input file
            DataReference geomFileReference = DataModelHelper.GetProperty<DataReference>(context, geomDataRef, "GeomFileReference");

            DataReferenceSet drGeomFileList = GetFilesForContainerQuery.InvokeAndWait(context, container);
            foreach (DataReference drGeomFile in drGeomFileList)
            {
                bool isFilePhysicalFile = false;
                if (drGeomFile == geomFileReference)
                {
                    String path = DataModelHelper.GetProperty<String>(context, drGeomFile, "Location");
                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        bool isFileOutsideDesignPoint = !IsDesignPointFile(context, path);
                        bool isDMAddinFile = IsDMAddinFile(context, path);

                        //keep design point files that are not DM add-in files registered
                        if (!isFileOutsideDesignPoint && !isDMAddinFile)
                        {
                            continue;
                        }

                        //don't allow the container migration back to cader 3 to delete the actual file
                        //we don't want to break that cad file if it exists elsewhere
                        isFilePhysicalFile = isDMAddinFile;
                    }
                }
                UnregisterGeometryFile(context, container, drGeomFile, isFilePhysicalFile);
            }
            // Following statements have been added to "force" set these properties to null
            // in newer versions, there isn't just one file associated with a geometry cell,
            // so deal with it explicitly.
            DataModelHelper.SetProperty<object>(context, geomDataRef, "GeomFileReference", null);
            DataModelHelper.SetProperty<object>(context, geomDataRef, "GeometryFilePath", null);

        }

        /// <summary>
        /// Moves the top-level files of the container's DM folder in the global design-point
        /// directory to backup; subfolders are not visited. If the unique system directory cannot
        /// be determined, nothing happens.
        /// </summary>
        internal static void RemoveGeometryContainerGlobalFiles(IFullContext context, DataReference geomDataRef)
        {
            DataContainerReference container = geomDataRef.Container;

            string uniqueSystemDir = null;
            // A failure to resolve the directory is tolerated; the empty-name check below then
            // skips the clean-up.
            try
            {
                uniqueSystemDir = GetUniqueSystemDirectoryForContainer(context, container);
            }
            catch (Exception)
            { }

            if (!String.IsNullOrEmpty(uniqueSystemDir))
            {
                // The global design-point directory, then the unique system folder and DM, the
                // same layout used for each design point.
                string DM_path = context.Project.FileManager.GetDesignPointDirectoryPath(FileManager.GetGlobalDesignPointDirectoryName(), false) + Path.DirectorySeparatorChar + uniqueSystemDir + Path.DirectorySeparatorChar + "DM";

                if (Directory.Exists(DM_path))
                {
                    string[] os_files = null;

                    //delete only files in global folder.
                    os_files = Directory.GetFiles(DM_path);

                    foreach (String os_file in os_files)
                    {
                        // Move file to backup
                        context.Project.FileManager.MoveFileToBackup(os_file);
                    }
                }
            }
        }


        /// <summary>
        /// Handles each of the six named transfer cells in three steps. It unregisters the transfer
        /// file with deletion allowed, then deletes the data object from the keyed container under
        /// the write lock, and finally clears the cell's Data link. Blade profile and throughflow
        /// cells hold a BladeGeometryDataObject, and the others a GeometryExportDataObject.
        /// </summary>
        internal static void RemoveGeometryTransferData(IFullContext context, DataReference geomDataRef)
        {
            DataContainerReference container = geomDataRef.Container;

            IEnumerable<DataReference> cell_refs = ProjectSchematicHelper.GetDataReferencesByType(context, container, "TransferData");
            foreach (DataReference cell_ref in cell_refs)
            {
                if (cell_ref.Name != "ANFGeometry" && cell_ref.Name != "STEPGeometry" && cell_ref.Name != "IceModelGeometry" && cell_ref.Name != "Modeler"
                    && cell_ref.Name != "BladeProfileGeometry" && cell_ref.Name != "ThroughflowGeometry")
                    continue;

                DataReference fileRef = null;
                DataReference transferDataRef = DataModelHelper.GetProperty<DataReference>(context, cell_ref, "Data");

                /*
                 * The order in which various bits of our data are deleted is sensitive.
                 *
                 * The "tracker" object is a pure in-memory object, and so destroying it
                 * is harmless.
                 * 
                 * There are double-links between the hoardCAD object and the transfer component,
                 * and so each deletion needs to handle any remaining links.
                 * 
                 * The files somewhat need to be removed last for best cross-reference checking,
                 * through the code also tolerates deleting the files first.
                 */

                // Get file ref from Transfer Data
                if (transferDataRef != null)
                {
                    // The transfer data's TransferFile property links the registered transfer
                    // file, and that file is removed before the data object.
                    fileRef = DataModelHelper.GetProperty<DataReference>(context, transferDataRef, "TransferFile");
                }

                if (fileRef != null)
                {
                    // Delete transfer data file
                    UnregisterGeometryFile(context, container, fileRef, true);
                }

                if (transferDataRef != null)
                {
                    // Delete transfer data object
                    DataObjectContainer projectContainer = null;
                    ITransferDataStatusTracker trackerData = context.Project.Bind<ITransferDataStatusTracker>(transferDataRef);
                    // The write lock covers only fetching the keyed container and deleting the
                    // data object.
                    using (context.ContainerWriteLock(container))
                    {
                        projectContainer = context.Project.GetContainerObject(container, "DesignModelerMagicKey") as DataObjectContainer;
                        if (cell_ref.Name == "BladeProfileGeometry" || cell_ref.Name == "ThroughflowGeometry")
                        {
                            projectContainer.DeleteDataObject(trackerData as BladeGeometryDataObject);
                        }
                        else
                        {
                            projectContainer.DeleteDataObject(trackerData as GeometryExportDataObject);
                        }
                    }

                    DataModelHelper.SetProperty<object>(context, cell_ref, "Data", null);
                }
            }
        }

        /// <summary>
        /// Fetch either the path of a transfer file - if applicable - or the real file path of the provided file reference.
        /// </summary>
        /// <param name="dataRef"></param>
        /// <returns></returns>
        public static string GetFilePathFromDataReference(IQueryContext context, DataReference dataRef)
        {
            string systemFilePath = "";
            if (dataRef != null)
            {
                //Since SimulationStlZip and SimulationPmdb are transfer cells, they may merely point to another file
                if (dataRef.Type == "SimulationModelGeneratedPMDB" || dataRef.Type == "SimulationResultsStlZip")
                {
                    DataReference transferDataRef = DataModelHelper.GetProperty<DataReference>(context, dataRef, "TransferFile");
                    if (transferDataRef != null)
                    {
                        systemFilePath = DataModelHelper.GetProperty<string>(context, transferDataRef, "Location");
                    }
                }
                else
                {
                    systemFilePath = DataModelHelper.GetProperty<string>(context, dataRef, "Location");
                }

            }
            return systemFilePath;
        }

        /// <summary>
        /// Chooses the reset state. Without sources it is eNeedsAttention. With sources it is
        /// ePending, raised to eRequiresUpdate as soon as any source container has generated
        /// outputs and holds significant data. AreParametersOutOfDate is cleared first so that
        /// SetState does not ignore the chosen state.
        /// </summary>
        internal static void ResetGeometryCellState(IFullContext context, DataReference geomDataRef)
        {
            SourceContainerDictionary allSources = GetSourcesForContainerQuery.InvokeAndWait(context, geomDataRef.Container);

            DataModelHelper.SetProperty<bool>(context, geomDataRef, "AreParametersOutOfDate", false);

            State newState = State.eNeedsAttention;
            if(allSources.Count >= 1)
            {
                newState = State.ePending;
                foreach (var system in allSources)
                {
                    foreach (var downstreamContainer in system.Value)
                    {
                        // A last-generated time above zero is taken to mean outputs were produced
                        // at least once.
                        if ((context.Project.GetOutputsLastGeneratedTime(downstreamContainer) > 0) && (context.Project.ContainsSignificantData(downstreamContainer)))
                        {
                            newState = State.eRequiresUpdate;
                            break;
                        }
                    }
                    
                    if (newState == State.eRequiresUpdate)
                        break;
                }
            }

            // SetState decides from here whether to write ObjectState and which downstream signals
            // to send.
            SetState(context, geomDataRef, newState, "ObjectState");
        }

        /// <summary>
        /// Full reset of a geometry cell, in order: transfer data, registered files, global DM
        /// files and parameters are removed. Then the path, plug-in name, file reference, imported
        /// features, pending downstream count and busy flag are blanked, and finally
        /// ResetGeometryCellState recomputes the state.
        /// </summary>
        internal static void CleanUpGeometryCell(IFullContext context, DataReference geomDataRef)
        {
            // Removes files in %project_path%/%system%/ANF/ folder
            RemoveGeometryTransferData(context, geomDataRef);

            UnregisterAllGeometryFiles(context, geomDataRef.Container);

            //unregister global directory info.
            RemoveGeometryContainerGlobalFiles(context, geomDataRef);

            // With clearExistingParameters' two 250 ms waits and the one below, a full clean-up
            // pauses at least 100 + 250 + 250 + 250 = 850 ms.
            Thread.Sleep(100);
            // Clean up existing params and any corresponding values generated from CAD that are not overwritable.
            clearExistingParameters(context, geomDataRef);

            Thread.Sleep(250); // enhance traditional Refresh issues with random settings updates crashes.
            DataModelHelper.SetProperty<String>(context, geomDataRef, "GeometryFilePath", "");
            DataModelHelper.SetProperty<String>(context, geomDataRef, "PlugInName", "");
            DataModelHelper.SetProperty<object>(context, geomDataRef, "GeomFileReference", null);
            DataModelHelper.SetProperty<Dictionary<DataReference, String>>(context, geomDataRef, "ImportedFeatures", new Dictionary<DataReference, string>());
            DataModelHelper.SetProperty<int>(context, geomDataRef, "NumDownstreamContainersRemainingForUpdate", 0);
            DataModelHelper.SetProperty<bool>(context, geomDataRef, "isBusy", false);

            ResetGeometryCellState(context, geomDataRef);
        }

        /// <summary>
        /// Return the system type abbreviation - i.e. FLU or MECH for system type Fluid Flow or Mechanical respectively
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        internal static String GetSystemTypeAbbrForContainer(IQueryContext context, DataContainerReference container)
        {
            String result = null;
            SystemPropertyDictionary dict = null;
            try
            {
                // A throwing query is handled the same way as a missing key.
                dict = GetSystemPropertiesForContainerQuery.InvokeAndWait(context, container, null);
            }
            catch (Exception)
            {}
            if ((dict == null) || !dict.ContainsKey("SystemTypeAbbreviation"))
            {
                // This is a last ditch scratch attempt
                // Otherwise - we fall through and throw an Exception
                DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
                result = DataModelHelper.GetProperty<String>(context, geomDataRef, "CachedSystemTypeAbbr");

                if (String.IsNullOrEmpty(result))
                    throw new Exception("Cannot determine system type abbreviation");

                return result;
            }
	
            // Simplest primary mechanism to get the data.
            return ListOperations.First<String>(dict["SystemTypeAbbreviation"]);
        }

        /// <summary>
        /// Return the system type internal name for the container, would be active worksheet/project/container name.
        /// Used to name directories for our CAD temp storage.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        internal static String GetUniqueSystemDirectoryForContainer(IQueryContext context, DataContainerReference container)
        {
            String result = null;
            SystemPropertyDictionary dict = null;
            try
            {
                dict = GetSystemPropertiesForContainerQuery.InvokeAndWait(context, container, null);
            }
            catch (Exception)
            { }

            if ((dict == null) || !dict.ContainsKey("UniqueSystemDirectoryName"))
            {
                // This is a last ditch scratch attempt
                // Otherwise - we fall through and throw an Exception
                result = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                if (String.IsNullOrEmpty(result))
                {
                    DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
                    result = DataModelHelper.GetProperty<String>(context, geomDataRef, "CachedUniqueSystemDirectory");
                    if (String.IsNullOrEmpty(result))
                        throw new Exception("Cannot determine uniqe system dir");
                }
	    
                return result;
            }

            // Simplest primary mechanism to get the data.
            return ListOperations.First<String>(dict["UniqueSystemDirectoryName"]);
        }

        /// <summary>
        /// An empty path gives an empty icon name, so callers such as UpdateGeometryDataObjectIcon
        /// keep their current icon.
        /// </summary>
        public static String GetIconFromFileReference(IFullContext context, DataReference geomFileRef, bool checkCADSystems)
        {
            string geomFilePath = GetFilePathFromDataReference(context, geomFileRef);
            string iconName = string.IsNullOrEmpty(geomFilePath) ? "" :  GetIconFromFileName(geomFilePath, checkCADSystems);
            return iconName;
        }

        /// <summary>
        /// Finds the CAD source type from the file name through CadUtilities. If that throws and
        /// checkCADSystems is set, it refreshes the plug-in list, lists plug-ins for CAD files with
        /// the given extension, and takes the first whose active document equals fileName. Without
        /// a plug-in manager, only the CadUtilities lookup is tried. No type gives "cad_generic",
        /// otherwise getImageName is used, and "_missing" is appended for an absent file whose path
        /// is not special.
        /// </summary>
        public static String GetIconFromFileName(string fileName, bool checkCADSystems)
        {
            string CADSourceType = "";
            string localcached = "generic";
            
            IPmPlugInMgr plugInMgr = null;

            try
            {
                plugInMgr = GetPluginMgr();
            }
            catch (Exception)
            {
                plugInMgr = null;
            }

            if (plugInMgr != null)
            {
                //Test whether file is a registered CAD file
                try
                {
                    // Tried first; any exception counts as an unknown type before the optional
                    // plug-in search.
                    CADSourceType = CadUtilities.GetCADSourceType(fileName);
                }
                catch (Exception)
                {
                    CADSourceType = "";
                    if (checkCADSystems)
                    {
                        //Use GetCADSourceType to see if CAD files can pick this geometry up. If not, then we'll need the loop
                        plugInMgr.RefreshData((uint)SetSortOrderEnum.eSetSortOrder_PlugInName);
                        IMelvirenBSTRColl CAD_Systems = plugInMgr.get_Names2(ePlugInFilter.ePlugInFilter_CadFilesWithGivenExt, ePlugInOptions.ePlugInOption_None);

                        if (CAD_Systems != null)
                        {
                            // The loop reads items 1 through Count inclusive.
                            for (uint i = 1; i <= CAD_Systems.Count; ++i)
                            {
                                String currentType = CAD_Systems[i];
                                // A plug-in whose open document has exactly this path gives the
                                // source type.
                                string currentFileName = plugInMgr.get_ActiveDocument(currentType);

                                if (currentFileName == fileName)
                                {
                                    CADSourceType = currentType;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                //Check if CAD search function works without the plugin manager
                try
                {
                    CADSourceType = CadUtilities.GetCADSourceType(fileName);
                }
                catch (Exception)
                { }
            }
            localcached = (CADSourceType == "") ? "cad_generic" : getImageName(CADSourceType);

            bool fileExists = !string.IsNullOrEmpty(fileName) && File.Exists(fileName);
            if (!fileExists && !IsFilePathSpecial(fileName))
                localcached += "_missing";
            
            return localcached;
        }

        /// <summary>
        /// Builds a unit-system name from the length unit, so "mm" gives a name ending in "_mm",
        /// with angles in degrees. If no unit system of that name exists yet, one is created from
        /// the base system, set to degree and the length unit, and suppressed. When no base is
        /// given, in, ft and mi use BIN_STANDARD and all other units MKS_STANDARD. In every case
        /// the container is then registered to that unit system.
        /// </summary>
        internal static void CreateAndRegisterDMUnitSystem(IFullContext context, string LengthUnit, string BaseUnitSystemName, DataContainerReference GeometryContainer)
        {
            string DMUnitSystemName = "DesignModelerUnitSystem_" + LengthUnit;
            DataReference unitName = Melmedex.Units.Queries.GetContainerUnitSystemQuery.InvokeAndWait(context, GeometryContainer);

            string DMUnitSystemDescription = "DesignModeler Unit System (" + LengthUnit + ", degree)";

            // Existing names are fetched first, so each length unit's unit system is created only
            // the first time it is needed.
            ReadOnlyCollection<string> existingUnitSystems = Melmedex.Units.Queries.GetUnitSystemsNamesQuery.InvokeAndWait(context, new Output<ReadOnlyCollection<String>>());

            // if unit system already been created before, not neccessary create again
            if (!existingUnitSystems.Contains(DMUnitSystemName))
            {
                if (BaseUnitSystemName == null || BaseUnitSystemName == "")
                {
                    if (LengthUnit == "in" || LengthUnit == "ft" || LengthUnit == "mi")
                        BaseUnitSystemName = "BIN_STANDARD";
                    else
                        BaseUnitSystemName = "MKS_STANDARD";
                }

                Melmedex.Units.Commands.CreateCustomUnitSystemCommand.InvokeAndWait(context, DMUnitSystemName, DMUnitSystemDescription, BaseUnitSystemName);
                Melmedex.Units.Commands.SetQuantityUnitForUnitSystemCommand.InvokeAndWait(context, DMUnitSystemName, "Angle", "degree");
                Melmedex.Units.Commands.SetQuantityUnitForUnitSystemCommand.InvokeAndWait(context, DMUnitSystemName, "Length", LengthUnit);
                Melmedex.Units.Commands.SuppressUnitSystemCommand.InvokeAndWait(context, DMUnitSystemName);
            }
            Melmedex.Units.Commands.RegisterContainerUnitSystemCommand.InvokeAndWait(context, GeometryContainer, DMUnitSystemName);
        }

        /// <summary>
        /// Blocks until the process ends. On Unix it polls /proc/&lt;pid&gt; once a second.
        /// Elsewhere it waits on the process handle, returning at once if the process has exited,
        /// and any exception, such as GetProcessById failing for an unknown id, also returns.
        /// </summary>
        internal static void SleepTillProcessIsDead(int processId)
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
            {
                string path = "/proc/" + processId.ToString();
                // /proc/<pid> exists only while the process is alive, so the loop ends once the
                // process is gone.
                while (Directory.Exists(path))
                {
                    Thread.Sleep(1000);
                }
            }
            else
            {
                // Return if process isn't running.
                // If process is running, wait until it is done;
                System.Diagnostics.Process geomEditorProcess;
                try
                {
                    geomEditorProcess = System.Diagnostics.Process.GetProcessById(processId);
                    if (geomEditorProcess == null)
                        return;
                    if (geomEditorProcess.HasExited)
                        return;
                    // WaitForExit without a timeout blocks the calling thread until the process
                    // ends.
                    geomEditorProcess.WaitForExit();
				}
                catch (Exception)
                {
                    return;
                }
            }
            
        }

        /// <summary>
        /// Determine if a specified file path is rooted by supporting both path references and URIs
        /// </summary>
        /// <param name="filePath">The path or URI of a file</param>
        /// <returns>Whether or not the file path is rooted (path or URI)</returns>
        internal static bool IsFilePathRooted(String filePath)
        {
            if (Path.IsPathRooted(filePath))
            {
                return true;
            }

            Regex nonLocalFileRegEx = new Regex(@"^[a-zA-Z]*?://");
            bool isNonlocalFile = nonLocalFileRegEx.IsMatch(filePath);

            Regex localFileRegEx = new Regex(@"^[a-zA-Z]:");
            // Matches exactly one letter followed by a colon at the start, such as "D:".
            bool isLocalFile = localFileRegEx.IsMatch(filePath);

            return isNonlocalFile || isLocalFile;
        }

        #endregion Clean Up Param Derived Param stuff
        #endregion public methods
        /// <summary>
        /// The handler created in Load; null before Load has run.
        /// </summary>
        public static PreferenceHandler PreferenceHandler
        {
            get
            {
					return _prefHandler;
            }
        }

        #region PRISM Annotation/Analysis Settings changes from WB1

        /// <summary>
        /// This method converts the interface StateType data into our more efficient integer system, to be used
        /// with our scheduler and saved in our DataModel. Note some states are defunct or not used.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int ConvertEnumState2IntObjectState(State s)
        {
            int toReturn = -1;
            switch (s)
            {
                case State.eUpToDate:
                    {
                        toReturn = 0;
                        break;
                    }
                case State.eUpstreamDataChanged:
                    {
                        toReturn = 1;
                        break;
                    }
                case State.eAttentionRequired:
                    {
                        toReturn = 2;
                        break;
                    }
                case State.eRequiresUpdate:
                    {
                        toReturn = 3;
                        break;
                    }
                case State.eUpdateFailure:
                    {
                        toReturn = 4;
                        break;
                    }
                case State.eNeedsAttention:
                    {
                        toReturn = 5;
                        break;
                    }
                case State.ePending:
                    {
                        toReturn = 6;
                        break;
                    }
                case State.eStalePending:
                    {
                        toReturn = 7;
                        break;
                    }
                case State.eDesignPointRequiresUpdate:
                    {
                        toReturn = 8;
                        break;
                    }
                default:
                    throw new Exception("Unhandled State value : " + s.ToString());
            }

            return toReturn;
        }


        /// <summary>
        /// This converts from an internal integer representation to our State enum type.
        /// </summary>
        /// <param name="os"></param>
        /// <returns></returns>
        public static State ConvertIntObjectState2EnumState(int os)
        {
            switch (os)
            {
                case 0:
                    return State.eUpToDate;

                case 1:
                    return State.eUpstreamDataChanged;

                case 2:
                    return State.eAttentionRequired;

                case 3:
                    return State.eRequiresUpdate;

                case 4:
                    return State.eUpdateFailure;

                case 5:
                    return State.eNeedsAttention;

                case 6:
                    return State.ePending;
					
				case 7:
					return State.eStalePending;
				case 8:
					return State.eDesignPointRequiresUpdate;
                default:
                    return State.eRequiresUpdate;
            }
        }

        #endregion 

        /// <summary>
        /// Converts between a human readable string for LENGTH units, to our int internal representation for usage
        /// in the DesignModeler Geometry View.
        /// </summary>
        /// <param name="strLengthUnit"></param>
        /// <returns></returns>
        public static int ConvertLengthString2Int(string strLengthUnit)
        {
            int nUnit = -1;
            switch (strLengthUnit)
            {
                case "km":
                    nUnit = 0;
                    break;
                case "m":
                    nUnit = 1;
                    break;
                case "dm":
                    nUnit = 2;
                    break;
                case "cm":
                    nUnit = 3;
                    break;
                case "mm":
                    nUnit = 4;
                    break;
                case "mi":
                    nUnit = 5;
                    break;
                case "in":
                    nUnit = 6;
                    break;
                case "ft":
                    nUnit = 7;
                    break;
                case "yd":
                    nUnit = 8;
                    break;
                case "um":
                    nUnit = 9;
                    break;
                case "nm":
                    nUnit = 10;
                    break;
            }
            return nUnit;
        }

        /// <summary>
        /// Converts between a human readable string for angles, to our int internal representation for usage
        /// in the DesignModeler Geometry View.
        /// </summary>
        /// <param name="strAngleUnit"></param>
        /// <returns></returns>
        public static int ConvertAngleString2Int(string strAngleUnit)
        {
            int nUnit = -1;
            switch (strAngleUnit)
            {
                case "degree":
                    nUnit = 0;
                    break;
                case "radian":
                    nUnit = 1;
                    break;
            }
            return nUnit;
        }

        /// <summary>
        /// Looks up the connection by GUID; no entry or a null entry reads as not busy. The
        /// dictionary must exist, so this works only between Load and Unload.
        /// </summary>
        public static bool IsDMBusy(Guid guid)
        {
            GeometryApplicationConnectionObject connObj = null;
            StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(guid, out connObj);
            bool isGeometryAppBusy = (connObj != null ? connObj.IsGeometryAppBusy : false);
            return isGeometryAppBusy;
        }

        /// <summary>
        /// Parses the geometry's Guid property; a malformed value makes the Guid constructor throw
        /// before any lookup.
        /// </summary>
        public static bool IsDMBusy(IProtectedContext context, DataReference geomDataRef)
        {
            Guid geomGuid = new Guid(DataModelHelper.GetProperty<string>(context, geomDataRef, "Guid"));
            return IsDMBusy(geomGuid);
        }

        /// <summary>
        /// This method ensures that the geometry file path of containers is OS specific when importing
        /// between systems
        /// </summary>
        /// <param name="filePath">The geometry file path before ensuring OS specific path separators</param>
        /// <returns>A geometry path which before returning ensures path separators match the OS</returns>
        public static string EnsureCorrectOSPathSeparators(string filePath)
        {
            if (filePath != null)
            {
				bool isSpecialPath = IsFilePathSpecial(filePath);
				
				if (!isSpecialPath)
				{
					if (ApplicationConfiguration.DefaultConfiguration.IsUnix == true)
					{
						filePath = filePath.Replace(@"\", "/");
						filePath = filePath.Replace(@"//", "/");
					}
					else
					{
						filePath = filePath.Replace(@"/", @"\");
					}
				}
			}

            return filePath;
        }

        /// <summary>
        /// This function finds all the geometry data objects in the container and sets internal DM preferences based on
        /// what we have specified in our preferences under WB1.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dcref"></param>
        internal static void SetDefaultPreferencesOnContainer(IFullContext context, DataContainerReference dcref)
        {
            bool GeometryImportSolidBodies = true;
            bool GeometryImportSurfaceBodies = true;
            bool GeometryImportLineBodies = true;
            bool GeometryImportCadAttributes = false;
            bool GeometryImportNamedSelections = true;
            bool GeometryImportDPUpdateOptimizeToggle = false;
            bool GeometryImportSpaceClaimExplodeUnsharedComponents = false;
            string GeometryImportParametersFilter = null;
            string GeometryImportCadAttributesFilter = null;
            string GeometryImportNamedSelectionsFilter = null;
            string GeometryImportCoordinateSystemsFilter = null;
            bool GeometryImportMaterialProperties = false;
            bool GeometryImportWorkPoints = false;
            bool GeometryImportCoordinateSystems = false;
            bool GeometryImportSavePartFile = false;
            bool GeometryImportImportUsingInstances = true;
            bool GeometryImportSmartUpdate = true;
            bool GeometryImportFlattenAssembly = true;
            bool GeometryImportCadAssociativity = true;
            bool GeometryImportProcessEnclosures = false;
            bool GeometryImportDecomposeDisjointFaces = true;


            // These enum defaults remain only when a preference text matches none of the options
            // tested below.
            enumComparePartsOnUpdateMethod GeometryImportComparePartsOnUpdate = enumComparePartsOnUpdateMethod.eComparePartsMethod_None;
            eCADImportParameterType GeometryImportParameters = eCADImportParameterType.eCADImportParameterType_Independent;
            enumComparePartsTolerance GeometryImportComparePartsTolerance = enumComparePartsTolerance.eComparePartsTolerance_Tight;
            enumAnalysisType GeometryImportAnalysisType = enumAnalysisType.eAnalysisType_3D;
            enumMixedImportPref GeometryImportMixedResolutionOption = enumMixedImportPref.eMixedImport_None;
            enumImportWeightclass GeometryImportWeightclass = enumImportWeightclass.eImportWeightclass_Heavyweight;

            IEnumerable<DataReference> cell_refs = ProjectSchematicHelper.GetDataReferencesByType(context, dcref, "Geometry");
            foreach (DataReference cell_ref in cell_refs)
            {

                object geometryImportSolidBodies = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportSolidBodies");
                GeometryImportSolidBodies = (bool)geometryImportSolidBodies;

                object geometryImportSurfaceBodies = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportSurfaceBodies");
                GeometryImportSurfaceBodies = (bool)geometryImportSurfaceBodies;

                object geometryImportLineBodies = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportLineBodies");
                GeometryImportLineBodies = (bool)geometryImportLineBodies;

                object geometryImportParameters = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportParameters");
                // Enumerated preferences come back as string arrays, and only element 0 is read.
                string[] geomParameters = (string[])geometryImportParameters;
                // ToUpper makes the match ignore case, so "independent" and "Independent" both
                // select the Independent member.
                if (geomParameters[0].ToUpper().CompareTo("NONE") == 0)
                {
                    GeometryImportParameters = eCADImportParameterType.eCADImportParameterType_None;
                }
                else if (geomParameters[0].ToUpper().CompareTo("INDEPENDENT") == 0)
                {
                    GeometryImportParameters = eCADImportParameterType.eCADImportParameterType_Independent;
                }
                else if (geomParameters[0].ToUpper().CompareTo("ALL") == 0)
                {
                    GeometryImportParameters = eCADImportParameterType.eCADImportParameterType_All;
                }

                object geometryImportParametersFilter = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportParametersFilter");
                GeometryImportParametersFilter = (string)geometryImportParametersFilter;

                object geometryImportCadAttributes = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportCadAttributes");
                GeometryImportCadAttributes = (bool)geometryImportCadAttributes;

                object geometryImportCadAttributesFilter = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportCadAttributesFilter");
                GeometryImportCadAttributesFilter = (string)geometryImportCadAttributesFilter;

                object geometryImportNamedSelections = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportNamedSelections");
                GeometryImportNamedSelections = (bool)geometryImportNamedSelections;

                object geometryImportNamedSelectionsFilter = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportNamedSelectionsFilter");
                GeometryImportNamedSelectionsFilter = (string)geometryImportNamedSelectionsFilter;

                object geometryImportDPUpdateOptimizeToggle = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportDPUpdateOptimizeToggle");
                GeometryImportDPUpdateOptimizeToggle = (bool)geometryImportDPUpdateOptimizeToggle;

                object geometryImportMaterialProperties = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportMaterialProperties");
                GeometryImportMaterialProperties = (bool)geometryImportMaterialProperties;



                object geometryImportSpaceClaimExplodeUnsharedComponents = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportSpaceClaimExplodeUnsharedComponents");
                GeometryImportSpaceClaimExplodeUnsharedComponents = (bool)geometryImportSpaceClaimExplodeUnsharedComponents;

                object geometryImportAnalysisType = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportAnalysisType");
                string[] geomAnalysisType = (string[])geometryImportAnalysisType;
                // Any text other than "2D" selects the 3D analysis type.
                if (geomAnalysisType[0].ToUpper().CompareTo("2D") == 0)
                {
                    GeometryImportAnalysisType = enumAnalysisType.eAnalysisType_2D;
                }
                else
                {
                    GeometryImportAnalysisType = enumAnalysisType.eAnalysisType_3D;
                }


                object geometryImportCadAssociativity = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportCadAssociativity");
                GeometryImportCadAssociativity = (bool)geometryImportCadAssociativity;

                object geometryImportCoordinateSystems = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportCoordinateSystems");
                GeometryImportCoordinateSystems = (bool)geometryImportCoordinateSystems;

                object geometryImportCoordinateSystemsFilter = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportCoordinateSystemsFilter");
                GeometryImportCoordinateSystemsFilter = (string)geometryImportCoordinateSystemsFilter;

                object geometryImportWorkPoints = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportWorkPoints");
                GeometryImportWorkPoints = (bool)geometryImportWorkPoints;

                object geometryImportSavePartFile = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportSavePartFile");
                GeometryImportSavePartFile = (bool)geometryImportSavePartFile;

                object geometryImportImportUsingInstances = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportImportUsingInstances");
                GeometryImportImportUsingInstances = (bool)geometryImportImportUsingInstances;

                object geometryImportSmartUpdate = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportSmartUpdate");
                GeometryImportSmartUpdate = (bool)geometryImportSmartUpdate;

                object geometryImportComparePartsOnUpdate = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportComparePartsOnUpdate");
                string[] geomCompareParts = (string[])geometryImportComparePartsOnUpdate;
                if (geomCompareParts[0].ToUpper().CompareTo("NONE") == 0)
                {
                    GeometryImportComparePartsOnUpdate = enumComparePartsOnUpdateMethod.eComparePartsMethod_None;
                }
                else if (geomCompareParts[0].ToUpper().CompareTo("ASSOCIATIVELY") == 0)
                {
                    GeometryImportComparePartsOnUpdate = enumComparePartsOnUpdateMethod.eComparePartsMethod_Associatively;
                }
                else if (geomCompareParts[0].ToUpper().CompareTo("NON-ASSOCIATIVELY") == 0)
                {
                    GeometryImportComparePartsOnUpdate = enumComparePartsOnUpdateMethod.eComparePartsMethod_NonAssociatively;
                }

                object geometryImportComparePartsTolerance = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportComparePartsTolerance");
                string[] geomCompareTolerance = (string[])geometryImportComparePartsTolerance;
                if (geomCompareTolerance[0].ToUpper().CompareTo("LOOSE") == 0)
                {
                    GeometryImportComparePartsTolerance = enumComparePartsTolerance.eComparePartsTolerance_Loose;
                }
                else if (geomCompareTolerance[0].ToUpper().CompareTo("NORMAL") == 0)
                {
                    GeometryImportComparePartsTolerance = enumComparePartsTolerance.eComparePartsTolerance_Normal;
                }
                else if (geomCompareTolerance[0].ToUpper().CompareTo("TIGHT") == 0)
                {
                    GeometryImportComparePartsTolerance = enumComparePartsTolerance.eComparePartsTolerance_Tight;
                }

                object geometryImportProcessEnclosures = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportProcessEnclosures");
                GeometryImportProcessEnclosures = (bool)geometryImportProcessEnclosures;

                object geometryImportDecomposeDisjointFaces = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportDecomposeDisjointFaces");
                GeometryImportDecomposeDisjointFaces = (bool)geometryImportDecomposeDisjointFaces;

                object geometryImportMixedResolutionOption = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportMixedResolutionOption");
                string[] geomMixedOption = (string[])geometryImportMixedResolutionOption;
                if (geomMixedOption[0].ToUpper().CompareTo("NONE") == 0)
                {
                    GeometryImportMixedResolutionOption = enumMixedImportPref.eMixedImport_None;
                }
                else if (geomMixedOption[0].ToUpper().CompareTo("SOLID") == 0)
                {
                    GeometryImportMixedResolutionOption = enumMixedImportPref.eMixedImport_Solids;
                }
                else if (geomMixedOption[0].ToUpper().CompareTo("SURFACE") == 0)
                {
                    GeometryImportMixedResolutionOption = enumMixedImportPref.eMixedImport_Surfaces;
                }
                else if (geomMixedOption[0].ToUpper().CompareTo("LINE") == 0)
                {
                    GeometryImportMixedResolutionOption = enumMixedImportPref.eMixedImport_Lines;
                }
                else if (geomMixedOption[0].ToUpper().CompareTo("SOLID AND SURFACE") == 0)
                {
                    GeometryImportMixedResolutionOption = enumMixedImportPref.eMixedImport_SolidsAndSurfaces;
                }
                else if (geomMixedOption[0].ToUpper().CompareTo("SURFACE AND LINE") == 0)
                {
                    GeometryImportMixedResolutionOption = enumMixedImportPref.eMixedImport_SurfacesAndLines;
                }

                object geometryImportWeightclass = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportWeightclass");
                string[] geomWeightclass = (string[])geometryImportWeightclass;
                if (geomWeightclass[0].ToUpper().CompareTo("HEAVYWEIGHT") == 0)
                {
                    GeometryImportWeightclass = enumImportWeightclass.eImportWeightclass_Heavyweight;
                }
                else if (geomWeightclass[0].ToUpper().CompareTo("MIDDLEWEIGHT") == 0)
                {
                    GeometryImportWeightclass = enumImportWeightclass.eImportWeightclass_Middleweight;
                }
                else if (geomWeightclass[0].ToUpper().CompareTo("LIGHTWEIGHT") == 0)
                {
                    GeometryImportWeightclass = enumImportWeightclass.eImportWeightclass_Lightweight;
                }
                else if (geomWeightclass[0].ToUpper().CompareTo("FEATHERWEIGHT") == 0)
                {
                    GeometryImportWeightclass = enumImportWeightclass.eImportWeightclass_Featherweight;
                }

                object geometryImportFlattenAssembly = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportFlattenAssembly");
                GeometryImportFlattenAssembly = (bool)geometryImportFlattenAssembly;

                // Values are written only after every preference has been read, so a failed read
                // or cast leaves the entity unchanged.
                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportSolidBodies", GeometryImportSolidBodies);
                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportSurfaceBodies", GeometryImportSurfaceBodies);
                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportLineBodies", GeometryImportLineBodies);

                DataModelHelper.SetProperty<eCADImportParameterType>(context, cell_ref, "GeometryImportParameters", GeometryImportParameters);
                DataModelHelper.SetProperty<string>(context, cell_ref, "GeometryImportParametersFilter", GeometryImportParametersFilter);

                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportCadAttributes", GeometryImportCadAttributes);
                DataModelHelper.SetProperty<string>(context, cell_ref, "GeometryImportCadAttributesFilter", GeometryImportCadAttributesFilter);

                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportNamedSelections", GeometryImportNamedSelections);
                DataModelHelper.SetProperty<string>(context, cell_ref, "GeometryImportNamedSelectionsFilter", GeometryImportNamedSelectionsFilter);

                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportMaterialProperties", GeometryImportMaterialProperties);

                DataModelHelper.SetProperty<enumAnalysisType>(context, cell_ref, "GeometryImportAnalysisType", GeometryImportAnalysisType);

                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportCadAssociativity", GeometryImportCadAssociativity);

                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportCoordinateSystems", GeometryImportCoordinateSystems);
                DataModelHelper.SetProperty<string>(context, cell_ref, "GeometryImportCoordinateSystemsFilter", GeometryImportCoordinateSystemsFilter);

                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportWorkPoints", GeometryImportWorkPoints);

                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportSavePartFile", GeometryImportSavePartFile);

                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportImportUsingInstances", GeometryImportImportUsingInstances);
                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportSmartUpdate", GeometryImportSmartUpdate);

                DataModelHelper.SetProperty<enumComparePartsOnUpdateMethod>(context, cell_ref, "GeometryImportComparePartsOnUpdate", GeometryImportComparePartsOnUpdate);
                DataModelHelper.SetProperty<enumComparePartsTolerance>(context, cell_ref, "GeometryImportComparePartsTolerance", GeometryImportComparePartsTolerance);

                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportProcessEnclosures", GeometryImportProcessEnclosures);
                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportDecomposeDisjointFaces", GeometryImportDecomposeDisjointFaces);

                DataModelHelper.SetProperty<enumMixedImportPref>(context, cell_ref, "GeometryImportMixedResolutionOption", GeometryImportMixedResolutionOption);
                DataModelHelper.SetProperty<enumImportWeightclass>(context, cell_ref, "GeometryImportWeightclass", GeometryImportWeightclass);

                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportFlattenAssembly", GeometryImportFlattenAssembly);
                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportDPUpdateOptimizeToggle", GeometryImportDPUpdateOptimizeToggle);
                DataModelHelper.SetProperty<bool>(context, cell_ref, "GeometryImportSpaceClaimExplodeUnsharedComponents", GeometryImportSpaceClaimExplodeUnsharedComponents);
                // Stops after the first Geometry entity in the container.
                break;
            }
        }

        /// <summary>
        /// Special cad files like Unigraphics get assigned to their own plugin. We don't allow the user to test this
        /// via the interface and instead have generic with no plugin processing as an option. This method tests for special
        /// constructs in file paths to determine if we want to reassign the plugin ourselves.
        /// </summary>
        /// <param name="CADFileName"></param>
        /// <returns></returns>
        internal static String GetDefaultPlugInName(String CADFileName)
        {
            if (CADFileName.StartsWith("%"))
            {
                return "Unigraphics[1]";
            }
            else if(CADFileName.StartsWith("OSDM:"))
            {
                return "OneSpaceDesigner[1]";
            }
            else if (CADFileName.Contains("||"))
            {
                return "ProEngineer[1]";
            }
            //No special file path matches, so either "valid" path or current plugin name will work
            return "";
        }

        /// <summary>
        /// Tests for an SCDOC ending without regard to case and needs at least seven characters, as
        /// in "a.scdoc". Null or empty gives false.
        /// </summary>
        internal static bool IsGeometryFileSCDOC(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }
            int length = filename.Length;
            if (length < 7)
            {
                return false;
            }

            string fileSuffix = filename.Substring(length - 5).ToUpper();
            if (fileSuffix == "SCDOC")
                return true;
            else
                return false;
        }

        //This method returns true if the passed in filename is in the project transfer directory. 
        internal static bool IsSCAddinFile(IFullContext context, string strGeomFilePath)
        {
            if (IsDesignPointFile(context, strGeomFilePath))
            {
                String cachedGeoFilePath = strGeomFilePath;
                String cachedProjectPath = context.Project.FileManager.ProjectFilesDirectoryPath;
                //strip out project path
                cachedGeoFilePath = cachedGeoFilePath.Remove(0, cachedProjectPath.Length);
                //see if this file is a subpath of the MELMEDEX DM working file folder
                if (cachedGeoFilePath.Contains(Path.DirectorySeparatorChar + "DM" + Path.DirectorySeparatorChar))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False unless the license check passes and the add-in with the id string used here is
        /// loaded. Then, when the plug-in preference is set or the cached configuration is not
        /// DirectModeler, the cell's modeler-mode flag decides. Otherwise the result is true.
        /// </summary>
        public static bool IsSCInAddinMode(IQueryContext context, DataContainerReference geometryContainer)
        {
            bool isLicensed = Melmedex.Core.Components.Validation.Validator.Check(10700);
            AddinBase spaceClaimAddin = context.AddinManager.GetAddin("Melmedex.SpaceClaim.Core.Addin");
            bool isSCAddinLoaded = spaceClaimAddin != null;

            // Read before the license and add-in tests and cast directly to bool.
            object prefValue = Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "GeometryUseSpaceClaimAsPlugin");
            bool usePreference = (bool)prefValue;

            // Test whether modeler configuration is DirectModeler vs SpaceClaim/Engineering
            bool isModelerConfiguration = _spaceClaimConfigurationS == eSpaceClaimConfiguration.DirectModeler;

            // Test whether DM/SC Modeler mode is enabled via current cell preference
            bool isModelerModeEnabled = IsModelerModeEnabled(context, geometryContainer);

            if (isLicensed)
            {
                if (isSCAddinLoaded)
                {
                    return (usePreference || !isModelerConfiguration) ? isModelerModeEnabled : true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads IsModelerModeEnabled from the container's bound geometry object.
        /// </summary>
        public static bool IsModelerModeEnabled(IQueryContext context, DataContainerReference geometryContainer)
        {
            DataReference geomDataRef = GetDataReferenceFromContainer(context, geometryContainer, "Geometry");
            GeometryDataObject geomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);
            return geomDataObj.IsModelerModeEnabled;
        }

        /// <summary>
        /// Reads CADConfigurationInfo.XML under the install directory. With no file, or anything
        /// other than exactly one matching element, the DirectModeler default stays. A missing
        /// Configured attribute defaults to "True" and a missing Target to the DirectModeler value.
        /// True with that target gives DirectModeler, True with "ENGINEER" gives Engineering, and
        /// any other pair gives None. All comparisons are case-sensitive.
        /// </summary>
        internal void CacheSpaceClaimConfiguration()
        {
            // By default, configuration is DirectModeler, which the equivalent of SCDM
            _spaceClaimConfigurationS = eSpaceClaimConfiguration.DirectModeler;

            // Builds the path from the install directory through commonfiles and CAD to the XML
            // file name.
            String filePath = PathHelper.InstallDirectory;
            filePath = Path.Combine(filePath, "commonfiles"); // Common files are out of bin directory
            filePath = Path.Combine(filePath, "CAD"); // CAD directory out of common files
            filePath = Path.Combine(filePath, "CADConfigurationInfo.XML");

            if (!File.Exists(filePath))
                return;

            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities during
            // Load.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);

            // Looks the element up by tag name anywhere in the document.
            XmlNodeList l = xmlDoc.GetElementsByTagName("SpaceClaim");

            if (l.Count != 1)
                return;

            XmlNode n = l.Item(0);

            if (n == null)
                return;

            XmlAttribute configNode = n.Attributes["Configured"];
            string configuredAttr = (configNode != null) ? configNode.Value : "True";

            XmlAttribute targetNode = n.Attributes["Target"];
            string targetAttr = (targetNode != null) ? targetNode.Value : "SCDM";

            if (configuredAttr.Equals("True") && targetAttr.Equals("SCDM"))
                _spaceClaimConfigurationS = eSpaceClaimConfiguration.DirectModeler;
            else if (configuredAttr.Equals("True") && targetAttr.Equals("ENGINEER"))
                _spaceClaimConfigurationS = eSpaceClaimConfiguration.Engineering;
            else
                _spaceClaimConfigurationS = eSpaceClaimConfiguration.None;
        }

        public static bool LastParameterUpdateSucceeded
        {
            get { return _lastParameterUpdateSucceeded; }
            set { _lastParameterUpdateSucceeded = value; }
        }

        /// <summary>
        /// Closes every running Geometry editor without saving, through CloseGeometryEditorIfOpen
        /// with saveIfModified false.
        /// </summary>
        internal static void CleanUpFailedDesignPointAttempts(IFullContext context)
        {
            foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry"))
            {
                DataReference geomDataRef = GetDataReferenceFromContainer(context, container, "Geometry");
                GeometryDataObject geomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);
                if (geomDataObj.IsRunning)
                {
                    CloseGeometryEditorIfOpen(context, geomDataRef, false);
                }
            }
        }

        /// <summary>
        /// Appends one line per call to a fixed log file whose location depends on the platform,
        /// opening and closing the writer each time inside the lock. The directory must already
        /// exist, because the StreamWriter constructor throws otherwise.
        /// </summary>
        public static void WriteLogMessage(string message)
        {
            // This is required because the logging will take place
            // from any editor and Mechanical, hence on different thread
            // Can also be convenient for logging when there is external
            // C# worker code in the background somewhere
            lock (_logFileLock)
            {
                StreamWriter fileStream;
                if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
                {
                    fileStream = new StreamWriter("/tmp/RSM_Testing/LogFile.out", true);
                }
                else
                {
                    fileStream = new StreamWriter("C:\\temp\\LogFile.out", true);
                }

                fileStream.WriteLine(message);
                fileStream.Close();
            }
        }

        #region SystemAndUniqueSystemDir Identification Calls
        
        /// <summary>
        /// Returns the system's UniqueSystemDirectoryName. Without a system it falls back to the
        /// unique-directory query for the container. Any exception gives an empty string.
        /// </summary>
        internal static string GetSystemIDForContainer(IQueryContext context, DataContainerReference container)
        {
            // This is pretty hard to find API.
            // Get the component inside the container first.
            try
            {
                // First get the system
                DataReference systemReference = GetSystemForContainer(context, container);

                // If we could not find a system what should we do
                if (systemReference == null)
                {
                    // However this method came into being after NativeRefresh
                    // Hence the call to GetUniqueSystemDirectoryNameForContainerQuery
                    // shouldn't return an empty string if we have some sort of graph.
                    return GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                }

                // Then get the unique system directory name
                string systemID = DataModelHelper.GetProperty<String>(context, systemReference, "UniqueSystemDirectoryName");

                // May be null when the system lacks the property; only exceptions are turned into
                // an empty string.
                return systemID;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Return the system object
        /// </summary>
        /// <param name="context">Command context to use</param>
        /// <param name="container">Container to use to retrieve the system</param>
        /// <returns>The system reference</returns>
        internal static DataReference GetSystemForContainer(IQueryContext context, DataContainerReference container)
        {
            try
            {
                // First get the component.
                DataReference componentReference = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);

                // Then get the system using the component
                return GetSystemForComponentQuery.InvokeAndWait(context, componentReference);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A non-empty systemName is returned as given. Otherwise the container's unique system
        /// directory is looked up, which can throw.
        /// </summary>
        private static String DetermineUniqueSystemDirectoryForContainer(IQueryContext context, DataContainerReference container, String systemName)
        {
            if (!string.IsNullOrEmpty(systemName))
            {
                return systemName;
            }
            return GetUniqueSystemDirectoryForContainer(context, container);
        }
        #endregion SystemAndUniqueSystemDir Identification Calls
    }
}
