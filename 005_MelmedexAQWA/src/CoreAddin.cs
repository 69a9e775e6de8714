using System;
using System.Collections.Generic;
using Melviren.IPC.Remoting.Server;
using Melviren.IPC.Remoting.Client;
using Melmedex.Utilities;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using Melviren.AQWA.RemoteItf;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Addins;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Persistence;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Addins.Infrastructure;
using Melmedex.AQWA.Core.Migration;
using Melmedex.AQWA.Core;
using Melmedex.AQWA.DataModel;
using Melmedex.AQWA.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Preferences;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Preference.Queries;
using System.Collections;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;


namespace Melmedex.AQWA
{
    /// <summary>
    /// API from Core for addin development.
    /// </summary>
    public partial class CoreAddin : PersistableAddinBase
    {
		/// <summary>
        /// Create a data container of the given type and add entities from all available assemblies
        /// </summary>
        /// <param name="typeToCreate">Type of the container</param>
        /// <returns></returns>
        public static DataObjectContainer CreateDataContainer(string typeToCreate)
		{
			// The container type string decides which extra entity types are added; any other type
			// yields a container with no extra assembly entities.
			DataObjectContainer returnContainer = new DataObjectContainer(typeToCreate);
			
			if (typeToCreate == "Melmedex.AQWA.CoreAddin:AqwaSolution")
			{
                // Resolving the assembly through a type it defines makes loading fail here if that
                // assembly is absent, before any entity types are added.
                System.Reflection.Assembly testIfAssemblyExists = System.Reflection.Assembly.GetAssembly(typeof(Melmedex.Addins.Infrastructure.ExternalDataDataTransfer.ExternalDataOutput));
                returnContainer.AddEntityTypesFromAssembly(testIfAssemblyExists);
			}
			else  if (typeToCreate == "Melmedex.AQWA.CoreAddin:AqwaModel")
			    returnContainer.AddEntityTypesFromAssembly(System.Reflection.Assembly.GetAssembly(typeof(Melmedex.Addins.Infrastructure.AssemblyMeshing.GeneratedMeshOutputForAQWAModelProvider)));
			
			return returnContainer;
		}
        /// <summary>
        /// Global Command context accessor 
        /// </summary>
        public static IFullContext Context
        {
            get { return CoreAddin._commandContext; }
            // The setter stores the context, as SetCommandContext does.
            set { CoreAddin._commandContext = value; }
        }

		/// <summary>
        /// Global preference handler used by the project
        /// </summary>
        public static PreferenceHandler PreferenceHandler
        {
            get { return prefHandler; }
        }
		
		/// <summary>
        /// Global System Handler used by the project
        /// </summary>
        public static TemplatesData SystemHandler
        {
            get { return _systemHandler; }
        }
		
		/// <summary>
        /// An instance-specific migrator to handle all migrations for this AddIn.
        /// 
        /// Should be null is no migration registration is necessary.
        /// </summary>
        private AddinMigratorBase migrator = new AQWAAddinMigrator();

      
        #region Content from Templates.cs before - do not 'manually' edit
        public const string DefaultAQWAFilenameWithoutExtension = "AQWA";
        #endregion
        
		/// <summary>
        /// Initializes a new instance of the <see cref="CoreAddin"/> class.
        /// </summary>
        public CoreAddin()
        {
            // Both fields are static, so constructing a second add-in instance clears the
            // connection and context shared by every instance.
            CoreAddin._AQWAConnection = null;
            CoreAddin._commandContext = null;
        }    
		
		/// <summary>
        /// The load method of the class
        /// </summary>
        /// <param name="context"></param>
        public override void Load(AddinLoadContext context)
        {
            // Associate all the Commands to AQWA in this assembly to AQWA command manager
            context.CommandManager.RegisterAllFromExecutingAssembly();
            
            //Load external in memory resource
            TranslationFile.LoadTranslation("Addins/AQWA");

            // The framework event handler is created before file types and preferences so that
            // events raised during the rest of loading have a receiver.
            m_FrameworkEventHandler = new FrameworkEventHandler();
            
            // Set supported file types
            RegisterFileTypes(context);

            // The preference handler must be loaded from the map before the change handler is
            // attached and before templates are registered.
            prefHandler = new PreferenceHandler();

            string appRoot = ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/AQWA");
            string prefMapPath = Path.Combine(appRoot, "Xml/PreferenceMap.xml");
            prefHandler.Load(prefMapPath);

            // Subscribing after Load means the initial preference load does not trigger a push to
            // running editors.
            prefHandler.PreferencesChanged += WB2PreferencesChangedHandler;
            
            // Process templatesdotxml elements
            _systemHandler = TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context, Path.Combine(ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/AQWA"), "Xml/SystemTemplates.xml"));

            //Initialize the addin command
            InitializeAddinInvoker.InvokeAndWait(context.CommandManager.RootContext);
			
			// Migration handlers are registered only after the templates and the addin command are
			// in place, since migration steps run against those registrations.
			migrator.RegisterMigrationHandlers(context);
			
			// Register with the design point file remap observer
			obs = new DesignPointFileRemapObserver(typeof(CoreAddin).ToString(),
												   AQWACommandsStringConstants.MagicKey);
		}
		
        /// <summary>
        /// Unload method of the class
        /// </summary>
        /// <param name="context"></param>
        public override void Unload(AddinUnloadContext context)
        {
            // Unassociate all the Commands to AQWA in this assembly to AQWA command manager
            context.CommandManager.UnregisterAllFromExecutingAssembly();
        }

        /// <summary>
        /// Sets the global command context
        /// </summary>
        /// <param name="context"></param>
        public static void SetCommandContext(IFullContext context)
        {
            _commandContext = context;
        }

        /// <summary>
        /// Gets the global command context
        /// </summary>
        /// <returns></returns>
        public static IFullContext GetCommandContext()
        {
            return _commandContext;
        }

        /// <summary>
		/// CoreAddin API to Migration and allows Migration to continue with core AddIn data.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="scope"></param>
		public override void Migrate(Melmedex.Core.Persistence.PersistenceContext context, PersistenceScope scope)
		{
            // Base migration runs first so the external data output migrator and the post step see
            // containers already migrated by the base class.
            base.Migrate(context, scope);

            ExternalDataAqwaOutputMigrator.Migrate(context, this);

            // The post step runs last and uses the same magic key as container rekeying on load,
            // so both refer to the same container ownership.
            migrator.PostStepMigration(context, scope, this, AQWACommandsStringConstants.MagicKey);
        }

        /// <summary>
        /// Migration the version of this AddIn 
        /// </summary>
        public override Version Version
        {
            // Reported as 18.0.0; changing it alters which stored projects are treated as older
            // and routed through migration.
            get { return new Version(18, 0, 0); }
        }

        /// <summary>
        /// Gets called after a container is loaded. Allows to modify objects.
        /// </summary> 
        /// <param name="container"></param>
        /// <param name="reference"></param>
        /// <param name="context"></param>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, Melmedex.Core.Persistence.PersistenceContext context)
        {
            Console.WriteLine("AQWA Melmedex.AQWA.CoreAddin.IPersistableAddin: OnContainerLoad Called");

            // Rekeying must happen before the container is read, so that later locked reads and
            // binds use this add-in's key.
            context.ReKeyContainer(reference, AQWACommandsStringConstants.MagicKey);

            // Loop over all entities and let each AQWA data object perform its post-resume step
            // The CommandContext is a IReadLockContainer type which provides an interface for executing 
            // a block of code under a read lock of the container.  See IReadLockContainer.ContainerReadLock()
            
            // Calling GetAllDataReferences within a read lock will force the container to be loaded.
            IEnumerable<DataReference> dataReferences = null;

            // Reading the references under a read lock forces the container to load; the list is
            // then used outside the lock.
            using (((IReadLockContainer)context.CommandContext).ContainerReadLock(reference))
            {
                 dataReferences = context.Project.GetAllDataReferences(reference);
            }

            IAQWADataObject ddObject;

            foreach (DataReference ddRef in dataReferences)
            {
                ddObject = null;

                // Each bind takes its own short read lock, and the post-resume step runs after the
                // lock is released so it can take its own locks.
                using (((IReadLockContainer)context.CommandContext).ContainerReadLock(reference))
                {
                    ddObject = context.Project.TryBind<IAQWADataObject>(ddRef);
                }
                // TryBind yields null for entities that are not AQWA data objects; those are
                // skipped.
                if (ddObject != null)
                {
                    ddObject.PerformPostResumeStep(context);
                }
            }
        }

        /// <summary>
		/// Saves the container to the persisted project archive file.
		/// </summary>
		/// <param name="storage"></param>
		/// <param name="context"></param>
		/// <param name="scope"></param>
        public override void Save(Melmedex.Core.Persistence.IStorageObjectWriter storage, Melmedex.Core.Persistence.PersistenceContext context, Melmedex.Core.Persistence.PersistenceScope scope) 
		{
            // Only project-scope saves write external files; session-scope saves do nothing here.
            if (scope.Equals(PersistenceScope.Project))
			{
				Console.WriteLine("AQWA Melmedex.AQWA.CoreAddin.IPersistableAddin: Save Called");
            	
                // For each AQWA Model Container, Set the save directory and call the dat save to write out its files as required.
                foreach (DataContainerReference dcr in context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
                {
                    // The save directory must be set before saving the external project, or the
                    // files would be written to the previous location.
                    SetSaveDirectoryInvoker.InvokeAndWait(context.CommandContext, dcr);
                    SaveAqwaExternalProjectInvoker.InvokeAndWait(context.CommandContext, dcr); 
                }
            }
        }
		
        /// <summary>
        /// Return the persistence scope of the container type (project or session).
        /// Currently supports AQWAModel, AQWASetup, AQWASolution and AQWAResults.
        /// </summary>
        /// <param name="containerType"> The container type to return the scope type for </param>
        /// <returns> The scope type; Project for supported container types, otherwise "Unspecified" if not supported </returns>
		public override PersistenceScope GetContainerPersistenceScope(string containerType) 
        {
            // These four types are the same set that CreateContainer accepts; a type added to one
            // list must be added to the other.
            if ((containerType == "Melmedex.AQWA.CoreAddin:AqwaModel") ||
                (containerType == "Melmedex.AQWA.CoreAddin:AqwaSetup") ||
                (containerType == "Melmedex.AQWA.CoreAddin:AqwaSolution") ||
                (containerType == "Melmedex.AQWA.CoreAddin:AqwaResults"))
                return PersistenceScope.Project;

            return PersistenceScope.Unspecified;
        }
		
		/// <summary>
        /// Gets a list of files generated by the client that should NOT be duplicated when generating a 
        /// new design point.  This method is meant for files that are produced by the client during processing 
        /// that are directory dependent AND NOT meant to be queried by the datamodel.  If a file is meant 
        /// to be queried by the datamodel it should derive from DataObject and NOT be listed here.
        /// </summary>
        /// <param name="sourceRootDirectory"> The parent directory for any client files that should not 
        /// be duplicated for a new design point.  The full path of the design point directory will 
        /// prepend this parameter.</param>
        /// <returns>List of full paths to files that should not be copied from the baseline to the new 
        /// design point directory.</returns>
		public override IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext context, string sourceRootDirectory)
        {
            // Always empty: no client files are excluded when a design point is duplicated.
            List<string> returnList = new List<string>();

            return returnList;
        }

        /// <summary>
        /// Gets a list of files generated by the client that should be skipped for the project archive
        /// </summary>
        /// <param name="sourceRootDirectory"> The parent directory for any client files that should 
        /// be skipped for the project archive.  The full path of the design point directory will 
        /// prepend this parameter.</param>
        /// <param name="fileKind">Type of archive operation in progress</param>
        /// <returns>List of full paths to files that should be skipped for the new project archive</returns>
        public override IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext context, FileCategory fileKind,
            string sourceRootDirectory)
        {
            List<string> returnList = new List<string>();

            // Files are listed only when the archive request includes the NonReproducible
            // category; any other category returns an empty list.
            if ((fileKind & FileCategory.NonReproducible) == FileCategory.NonReproducible)
            {
                // A null context also yields an empty list rather than an exception.
                if (null != context)
                {
                    DataSourceHelper dsh = new DataSourceHelper(context);
                    IEnumerable<DataContainerReference> modelContainers =
                            context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel");

                    foreach(DataContainerReference dcr in modelContainers)
                    {
                        DataReference modelRef = dsh.GetEntity(dcr, "AqwaModel");
                        DataReference aqdbRef = DataModelHelper.GetProperty<DataReference>(context, modelRef, "FileReference");

                        // With no file reference the location stays empty, File.Exists returns
                        // false and the model is skipped.
                        string aqdbLocation = string.Empty;
                        if (null != aqdbRef)
                        {
                            aqdbLocation = DataModelHelper.GetProperty<string>(context, aqdbRef, "Location");
                        }

                        if (File.Exists(aqdbLocation))
                        {
                            // Subfolders of an "AQ" folder are scanned in two places: the active
                            // addin directory and the directory holding the database file.
                            string typeString = "AQ"; //Type of output this client is generating.

                            string systemIdentifier = null;
                            systemIdentifier = GetUniqueSystemDirectoryNameForContainerQuery.
                                               InvokeAndWait(context, modelRef.Container);

                            string activeDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemIdentifier,
                                "AQW");
                            // Example: an active directory of C:\P\dp0\SYS\AQW becomes
                            // C:\P\dp0\SYS\AQW\AQ; only files one level down in its subdirectories
                            // are collected.
                            activeDir = activeDir + "\\" + typeString;
                            if (Directory.Exists(activeDir))
                            {
                                string[] appDirs = Directory.GetDirectories(activeDir);
                                foreach (string appDir in appDirs)
                                {
                                    string[] fileNames = Directory.GetFiles(appDir);
                                    foreach (string fileName in fileNames)
                                    {
                                        DataReference fileRef = null;
                                        // Each file is registered with the project before being
                                        // listed, so the archive step knows of it even if it was
                                        // not registered before.
                                        RegisterFileCommand.InvokeAndWait(CoreAddin.Context, fileName, null, fileRef);
                                        returnList.Add(fileName);
                                    }
                                }
                            }

                            // When the database sits in the active directory the two scans cover
                            // the same folders and the same file can appear twice in the list.
                            activeDir = Path.GetDirectoryName(aqdbLocation);
                            activeDir = activeDir + "\\" + typeString;
                            if (Directory.Exists(activeDir))
                            {
                                string[] appDirs = Directory.GetDirectories(activeDir);
                                foreach (string appDir in appDirs)
                                {
                                    string[] fileNames = Directory.GetFiles(appDir);
                                    foreach (string fileName in fileNames)
                                    {
                                        DataReference fileRef = null;
                                        RegisterFileCommand.InvokeAndWait(CoreAddin.Context, fileName, null, fileRef);
                                        returnList.Add(fileName);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        /// Gets a list of files generated by the client that should be retained after performing a partial design 
        /// point update.
        /// </summary>
        /// <param name="context"> The query context </param>
        /// <param name="sourceRootDirectory"> The parent directory for any client files that should be retained after 
        /// a partial design point update operation.  The full path of the design point directory will 
        /// prepend this parameter.</param>
        /// <returns>List of full paths to files that should be retained after a partial 
        /// design point update.</returns>
        public override IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(IQueryContext context, 
            string sourceRootDirectory)
        {
            // Every database file under the root, in any subfolder, is retained regardless of
            // which container produced it.
            return Directory.GetFiles(sourceRootDirectory, "*.aqdb", SearchOption.AllDirectories);
        }

        /// <summary>
        ///  Gets a list of files generated by the client that are associated with supplied containers, that should 
        ///  be retained after performing a partial design 
        /// point update.
        /// </summary>
        /// <param name="context"> The query context </param>
        /// <param name="designPointDirectoryName"> The parent directory for any client files that should be retained after 
        /// a partial design point update operation.</param>
        /// <param name="forContainers"> The list of containers that are of this addin's type, to retain result files for. </param>
        /// <returns>List of full paths to files that should be retained after a partial 
        /// design point update.</returns>
        public override IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(IQueryContext context,
            string designPointDirectoryName, IEnumerable<DataContainerReference> forContainers)
        {
            string designPointDirFullPath =
                context.Project.FileManager.GetDesignPointDirectoryPath(designPointDirectoryName, false);
            // With no container list, all database files in the design point directory are
            // retained.
            if (null == forContainers)
                return GetFilesToRetainAfterPartialDesignPointUpdate(context, designPointDirFullPath);
            {
                List<string> fileNames = new List<string>();
                string uniqueSystemIdString;
                foreach (DataContainerReference dcr in forContainers)
                {
                    switch (dcr.Type)
                    {
                        case "Melmedex.AQWA.CoreAddin:AqwaSolution":
                        case "Melmedex.AQWA.CoreAddin:AqwaModel":
                        case "Melmedex.AQWA.CoreAddin:AqwaResults":
                        case "Melmedex.AQWA.CoreAddin:AqwaSetup":
                        {
                            // Only a database named after the system's unique directory name is
                            // kept, for example SYS.aqdb for system SYS.
                            uniqueSystemIdString = context.Project.GetUniqueSystemDirectoryName(dcr);
                            string[] retainedFileNames = Directory.GetFiles(designPointDirFullPath,
                                uniqueSystemIdString + ".aqdb", SearchOption.AllDirectories);
                            foreach (string file in retainedFileNames)
                            {
                                // Setup, model, solution and results of one system resolve to the
                                // same file, so duplicates are dropped here.
                                if (false == fileNames.Contains(file))
                                    fileNames.Add(file);
                            }
                        }
                            break;
                    }
                }

                return fileNames;
            }
        }
        
        /// <summary>
        /// Gets the result type of the AQWA setup associated with the container.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dcr"></param>
        /// <returns> Result type of the setup or empty string </returns>
        public static string GetAnalysisTypeString(IQueryContext context, DataContainerReference dcr)
        {
            // A null container yields an empty string rather than an exception; so does a system
            // with no setup entity.
            if (dcr == null)
            {
                return "";
            }

            DataSourceHelper dsh = new DataSourceHelper(context);

            DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, dcr);
            DataContainerReference setupContainerReference = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, systemRef);
            DataReference setupRef = dsh.GetEntity(setupContainerReference, "AqwaSetup");

            if (setupRef != null)
            {
                string stype = DataModelHelper.GetProperty<string>(context, setupRef, "ResultType");
                return stype;
            }
            return "";
        }

        /// <summary>
        /// Gets the Physics Type ("Modal" or "Transient") of the AQWA solution associated with the container.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dcr"></param>
        /// <returns> Physics Type ("Modal" or "Transient") of the container or empty string </returns>
        public static string GetPhysicsTypeString(IQueryContext context, DataContainerReference dcr)
        {
            if (dcr == null)
            {
                return "";
            }

            DataSourceHelper dsh = new DataSourceHelper(context);

            DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, dcr);
            DataContainerReference setupContainerReference = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, systemRef);
            DataReference setupRef = dsh.GetEntity(setupContainerReference, "AqwaSetup");

            if (setupRef != null)
            {
                string setupType = DataModelHelper.GetProperty<string>(context, setupRef, "ResultType");
                // Only the "Hydrodynamic Response" result type maps to Transient; every other
                // setup result type, including empty, maps to Modal.
                if (setupType.Equals("Hydrodynamic Response"))
                {
                    return "Transient";
                }
                return "Modal";
            }
            return "";
        }
		
        public static bool IsUpstreamHDTransferObjectConnected(IQueryContext context, DataContainerReference dcr)
        {
            if (dcr == null)
            {
                return false;
            }

            DataSourceHelper dsh = new DataSourceHelper(context);
            
            DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference((IProtectedContext)context, dcr);
            DataContainerReference setupContainerReference = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", (IProtectedContext)context, systemRef);
            DataReference setupRef = dsh.GetEntity(setupContainerReference, "AqwaSetup");

            if (setupRef != null)
            {
                string setupType = DataModelHelper.GetProperty<string>(context, setupRef, "ResultType");
                // A diffraction setup is itself the hydrodynamic source, so the search stops with
                // true here.
                if(setupType.Equals("Hydrodynamic Diffraction"))
                {
                    return true;
                }

                string sourceHash = DataModelHelper.GetProperty<string>(context, setupRef, "SourceHash");

                // An empty source hash means no upstream solution is linked.
                if(sourceHash.Equals(""))
                {
                    return false;
                }

                string containerType = "Melmedex.AQWA.CoreAddin:AqwaSolution";
                // Otherwise the search recurses through the upstream solution's setup until a
                // diffraction setup or a missing link is found; a chain that loops back on itself
                // would not end.
                DataContainerReference solutionContainerReference = ContainerHelper.GetAnyDataContainerOfTypeStableHash((IProtectedContext)context, sourceHash, containerType);

                return IsUpstreamHDTransferObjectConnected(context, solutionContainerReference);
            }
            return false;
        }

        internal static void WB2PreferencesChangedHandler(object sender, PreferencesChangedEventArgs args)
        {
            IEnumerable<DataContainerReference> containers = args.Context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel");

            foreach (DataContainerReference container in containers)
            {
                DataSourceHelper dsh = new DataSourceHelper(args.Context);

                DataReference modelRef = dsh.GetEntity(container, "AqwaModel");
                string modelHash = DataModelHelper.GetProperty<string>(args.Context, modelRef, "ModelHash");

                AddinConnectionManager curAddinMan = null;
                // Models without a registered connection manager are skipped; only running,
                // connected editors receive the new preferences.
                _addinConMgrDic.TryGetValue(modelHash, out curAddinMan);

                if (curAddinMan != null && curAddinMan._AQWAConnection != null && curAddinMan._AQWAConnection.IsClientRunningAndConnected())
                {
                    GlobalPreferencesUpdateEventArgs updateArg = new GlobalPreferencesUpdateEventArgs();

                    // The preferences are copied into a fresh argument object so the remote call
                    // receives its own dictionary.
                    foreach (KeyValuePair<string, object> item in args.WB1Preferences)
                    {
                        updateArg.Preferences.Add(item.Key, item.Value);
                    }

                    curAddinMan._melvirenHelper.UpdateGlobalPreferences(updateArg);
                }
            }
        }

        public static void ThrowLicenseException(IProtectedContext context, DataContainerReference container)
        {
            DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, container);

            string strDisp = DataModelHelper.GetProperty<string>(context, systemRef, "DisplayText");

            string str = null;
            // Two messages so the system name appears only when it has a display text; the second
            // message has no placeholder.
            if (!string.IsNullOrEmpty(strDisp))
            {
                str = Message.Format("The AQWA application associated with the system {0} does not have a license.  Please select File > Acquire License in the AQWA application first.",
                        strDisp);
            }
            else
            {
                str = Message.Format("The AQWA application associated does not have a license.  Please select File > Acquire License in the AQWA application first.",
                     strDisp);
            }

            throw new UserReadableFailureException(str);
        }

        internal static void ThrowExceptionIfAqwaEditorBusy(IFullContext context, DataContainerReference container)
        {
            Output<bool> isMelmedexOpen = new Output<bool>();
            Output<bool> isMelmedexConnected = new Output<bool>();
            Output<bool> isLicensed = new Output<bool>();

            EditorStatusQuery.InvokeAndWait(context, container, isMelmedexOpen, isMelmedexConnected, isLicensed);

            // A closed editor is never reported as busy; an open editor without a license throws
            // the license error before the busy check.
            if (true == isMelmedexOpen.Get())
            {
                if (false == isLicensed.Get())
                {
                    ThrowLicenseException(context, container);
                }
                else if (isMelmedexConnected.Get())
                {
                    throw new ApplicationBusyException(Message.Format("The AQWA editor is busy and cannot respond!"));
                }
            }
        }

        //This method saves the stable hash in an OldStableHash property of all downstream setup, solution 
        //    and results containers and saves the state of each of them.
        internal static void SaveStableHashForAllDownStreamContainers(IFullContext context, DataContainerReference modelContainer)
        {
            DataSourceHelper dsh = new DataSourceHelper(context);

            // The walk goes model to setups to solutions to results; at each level the current
            // stable hash is copied to OldStableHash before that level's state is saved, and
            // before its downstream containers are visited.
            List<DataContainerReference> setupContainerReferences = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, modelContainer, "Melmedex.AQWA.CoreAddin:AqwaSetup");
            foreach (DataContainerReference setupContainerReference in setupContainerReferences)
            {
                DataReference setupRef = dsh.GetEntity(setupContainerReference, "AqwaSetup");
                string oldstablehash = DataModelHelper.GetProperty<string>(context, setupRef, "StableHash");
                DataModelHelper.SetProperty<string>(context, setupRef, "OldStableHash", oldstablehash);
                
                StateHelper.SaveSetupState(context, setupContainerReference);

                List<DataContainerReference> solutionContainerReferences = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, setupContainerReference, "Melmedex.AQWA.CoreAddin:AqwaSolution");
                foreach (DataContainerReference solutionContainerReference in solutionContainerReferences)
                {
                    DataReference solutionRef = dsh.GetEntity(solutionContainerReference, "AqwaSolution");
                    string oldstablehash2 = DataModelHelper.GetProperty<string>(context, solutionRef, "StableHash");
                    DataModelHelper.SetProperty<string>(context, solutionRef, "OldStableHash", oldstablehash2);
                    
                    StateHelper.SaveSolutionState(context, solutionContainerReference);

                    List<DataContainerReference> resultContainerReferences= ContainerHelper.GetDownstreamReferencingAQWAContainers(context, solutionContainerReference, "Melmedex.AQWA.CoreAddin:AqwaResults");
                    foreach (DataContainerReference resultContainerReference in resultContainerReferences)
                    {
                        DataReference resultRef = dsh.GetEntity(resultContainerReference, "AqwaResults");
                        string oldstablehash3 = DataModelHelper.GetProperty<string>(context, resultRef, "StableHash");
                        DataModelHelper.SetProperty<string>(context, resultRef, "OldStableHash", oldstablehash3);

                        StateHelper.SaveResultsState(context, resultContainerReference);
                    }
                }
            }
        }
	}
}
