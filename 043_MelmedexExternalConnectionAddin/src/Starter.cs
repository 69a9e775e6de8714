using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.ExternalConnectionAddin.CustomSystems.Utilities;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// The main class of the addin.
    /// </summary>
	[Addin("Melmedex.ExternalConnectionAddin.Addin")]
	public class Addin : PersistableAddinBase, IDefineGui
	{
		#region Members

		/// <summary>
		/// The key used for registering and retrieving data containers from the distribution service.
		/// </summary>
		internal static object ContainerKey = new object();

        internal static DataContainerReference toolbarCRef;

        internal static List<string> GuiOperations = new List<string>();

		private SystemDeleteObserver systemDeleteObserver;

		#endregion

		#region Implementation of the IAddin interface

		/// <summary>
		/// Called when the addin is loaded.
		/// </summary>
		/// <param name="context">The context for addin registration.</param>
		public override void Load(AddinLoadContext context)
		{
			context.CommandManager.RegisterAllFromExecutingAssembly();

			// Goes three directory levels up from the assembly file. The shared folders (Language,
			// Images, Customization, SystemDefinitions) are looked up relative to that base.
			var baseFolder = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)));
			var localFolder = Path.Combine(baseFolder, "Language");
			if (Directory.Exists(localFolder))
			{
				// Translations are loaded only when the Language folder exists; otherwise messages
				// stay untranslated.
				TranslationFile.LoadTranslation("Addins/ExternalConnection");
			}

			// Templates and event subscriptions come first. The toolbar container must exist
			// before the toolbar configuration files can be read into it.
			CreateTemplates(context);
			SubscribeToEvents();
			// The reference is kept in a static field so that other parts of the addin can reach
			// the toolbar container after Load returns.
			toolbarCRef = CreateContainerForToolbarCommand.InvokeAndWait(context.CommandManager.RootContext);
			ReadToolbarConfigurationFilesCommand.InvokeAndWait(context.CommandManager.RootContext, toolbarCRef);
            
            // Custom system definitions are processed before the transfer type maps are built, and
            // before the GUI Load registers their image directories and built operations.
            var customSystemConfigurationProcessor = new CustomSystemConfigurationProcessor(context);
            customSystemConfigurationProcessor.ProcessConfigurations();
            CustomSystems.Utilities.Utilities.ProcessTransferTypesPropertyMap();
            CustomSystems.Utilities.Utilities.ProcessTransferTypesDirectPropertyAccessList();

			// Migration handlers are registered while the addin loads, so they are in place before
			// any project data from older versions is read.
			this.DoMigration(context);

			this.AddinDirectoryName = Constants.AddinDirName;
		}

		/// <summary>
		/// Called when the addin is unloaded.
		/// </summary>
		/// <param name="context">The context for addin unregistration.</param>
		public override void Unload(AddinUnloadContext context)
		{
			if (systemDeleteObserver != null)
			{
				EventManager.FrameworkInstance.Unsubscribe(systemDeleteObserver);
			}
			context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
		}
		#endregion

		#region Implementation of the IDefineGui interface

		/// <summary>
		/// Called when the GUI system needs to load GUI elements for this addin.
		/// </summary>
		/// <param name="context">The context for GUI registration.</param>
		public void Load(GuiDefineContext context)
		{
			context.RegisterAllFromExecutingAssembly();

			// The default image folder sits at the same base as the language folder. If it is
			// missing, a folder two levels higher is tried, but only when an Images folder
			// actually exists there.
			var basePath = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))), "Images");
			if (!Directory.Exists(basePath) && Directory.Exists(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(basePath)), "Images")))
			{
				basePath = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(basePath)), "Images");
			}

			context.RegisterImageDirectory(basePath);

			var contextMenuMediatorObserver = new ContextMenuMediator();
			// Context menu events from the UI manager are routed to this mediator for the whole
			// session.
			UIManager.Instance.EventManager.Subscribe(contextMenuMediatorObserver, new UIContextMenuManagerEventFilter());

			string customToolbarInstallDir = Addin.GetCustomToolbarInstallDir();
			string customToolbarPath = Path.Combine(customToolbarInstallDir, "Images");

			// Install-wide and per-user toolbar images are each registered only if their folder
			// exists; the install folder is registered first.
			if (Directory.Exists(customToolbarPath))
			{
				context.RegisterImageDirectory(customToolbarPath);
			}

			string customToolbarUserDir = Addin.GetCustomToolbarUserDir();
			customToolbarPath = Path.Combine(customToolbarUserDir, "Images");

			if (Directory.Exists(customToolbarPath))
			{
				context.RegisterImageDirectory(customToolbarPath);
			}

			// These directories are collected while custom system definitions are processed during
			// addin Load, so this method depends on that Load having run.
			foreach (string path in CustomSystems.Utilities.Utilities.customImageDirectories)
			{
				context.RegisterImageDirectory(path);
			}

			// Registers the type of each built operation, not the instance.
			foreach (var operation in GuiOperationBuilder.BuiltOperations)
			{
				context.RegisterOperation(operation.Key.GetType());
			}
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		/// <param name="context">The persistence context.</param>
		/// <param name="scope">The persistence scope.</param>
		public override void Clear(PersistenceContext context, PersistenceScope scope)
		{
		}
		#endregion

		#region Overrides of IPersistable

		/// <summary>
		/// Creates a data container of the specified type.
		/// </summary>
		/// <param name="containerType">The type of container to create.</param>
		/// <returns>The created container.</returns>
		public override IDataContainer CreateContainer(string containerType)
		{
			return new DataObjectContainer(containerType);
		}

		/// <summary>
		/// Gets the persistence scope for a container type.
		/// </summary>
		/// <param name="containerType">The container type.</param>
		/// <returns>The persistence scope for the container type.</returns>
		public override PersistenceScope GetContainerPersistenceScope(string containerType)
		{
            // Every container type of this addin persists with component system scope.
            return PersistenceScope.COMPONENT_SYSTEM;
		}

		/// <summary>
		/// Gets the files to skip from being duplicated during design point duplication.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="sourceRootDirectory">The source project root directory.</param>
		/// <returns>List of the files to skip.</returns>
		public override IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext context, string sourceRootDirectory)
		{
			List<string> skipList = new List<string>();

			return skipList;
		}

		/// <summary>
		/// Gets the files to skip from being copied during project archiving.
		/// </summary>
		/// <param name="context">The query context.</param>
		/// <param name="sourceRootDirectory">The source project root directory.</param>
		/// <param name="fileKind">files to query for.</param>
		/// <returns>List of the files to skip.</returns>
		public override IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext context, FileCategory fileKind, string sourceRootDirectory)
		{
			List<string> skipList = new List<string>();

			return skipList;
		}

		/// <summary>
		/// Loads persisted content using the specified persistence manager and persistence scope.
		/// </summary>
		/// <param name="storage">The stream containing the persisted state to be loaded.</param>
		/// <param name="context">The context for this load operation.</param>
		/// <param name="scope">The persistence scope that is to be loaded.</param>
		public override void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope)
		{
		}
                
        /// <summary>
        /// Called when a container is loaded.
        /// </summary>
		/// <param name="container">The container that was loaded.</param>
        /// <param name="reference">The container reference that was loaded.</param>
        /// <param name="context">The context.</param>
		public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
		{
            // Containers are re-keyed with the shared ContainerKey before anything else, so every
            // loaded container can later be retrieved from the distribution service under the same
            // key, whatever its type.
            context.ReKeyContainer(reference, ContainerKey);

            // Only external connection containers carry a configuration file; toolbar containers
            // and other types are re-keyed and left as they are.
            if (reference.Type.Equals(Constants.ExternalConnectionContainerType))
			{
				string configFile = null;
				// The read lock is held only while the data reference and the ConfigFile property
				// are read; the file system checks and the operation building below run after it
				// is released.
				using (context.CommandContext.ContainerReadLock(reference))
				{
					// Takes the first data reference of the external connection type; the
					// container is expected to hold at least one.
					var dataRef = ListOperations.First(context.Project.GetDataReferencesByType(reference, Constants.ExternalConnectionRefType));

					configFile = context.Project.GetProperty(dataRef, "ConfigFile") as string;
				}

				//relative or not? try using the configuration file directory for finding the config file

				if (configFile != null)       
				{
					// A relative path is resolved against the working directory of this container,
					// so a project that is moved together with its configuration file still finds
					// it.
					if (!Path.IsPathRooted(configFile))
					{
						configFile = Path.Combine(GetWorkingDirectoryQuery.InvokeAndWait(reference), configFile);
					}

					if (!string.IsNullOrEmpty(configFile))
					{
                        // A missing file is skipped silently, so the project still loads, but no
                        // menu operations are rebuilt for that container.
                        if (File.Exists(configFile))
                        {
                            var conf = new ConfigFile(configFile);
                            // Menu operations are not persisted, so they are rebuilt from the
                            // configuration file each time a project loads.
                            conf.CreateGuiOperations(context.CommandContext, reference, false, false);
                        }
					}
                }
            }
		}

		/// <summary>
		/// Saves persisted content using the specified persistence manager and persistence scope.
		/// </summary>
		/// <param name="storage">The stream to write the persisted state to.</param>
		/// <param name="context">The context for this save operation.</param>
		/// <param name="scope">The persistence scope that is to be saved.</param>
		public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
		{
		}

		/// <summary>
		/// Gets the version of this class.
		/// </summary>
		public override Version Version
		{
			get { return new Version(14, 1, 0, 0); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates the templates.
		/// </summary>
		/// <param name="context">The context for this load operation.</param>
		private void CreateTemplates(AddinLoadContext context)
		{
            string externalConnectionDisplayName = Message.Format("External Connection");

			// The component is neither shared by default nor shareable, and it needs no inputs; it
			// outputs only the external connection data type.
			context.TemplateRepository.AddComponentTemplate("ExternalConnectionTemplate")
					.SetComponentTypeAbbreviation("Exp")
					.SetCreatingCommand(typeof(CreateExternalConnectionContainerCommand))
					.SetUpdateCommand(typeof(UpdateExternalConnectionCommand))
                    .SetResetCommand(typeof(ResetExternalConnectionContainerCommand))
					.SetComponentStatusQuery(typeof(ExternalConnectionContainerStatusQuery))
                    .SetComponentPropertyDataQuery(typeof(GetExternalConnectionContainerDataPropertiesQuery))
				                                       .SetOutputTypes(Constants.ExternalConnectionRefType)
					.SetDontShareByDefault(true)
					.SetIsShareable(false)
					.SetRequiredInputTypes()
					.SetShowOptionToAlwaysBePartOfDpUpdate(true);
					
			context.TemplateRepository.AddSystemTemplate("ExternalConnection")
                                       .SetCategory("Component Systems")
                                       .SetToolboxGroup("External Connection Systems")
                                       .SetSystemType("ExternalConnection")
                                       .SetComponentTemplateNames("ExternalConnectionTemplate")
                                       .SetComponentNames(externalConnectionDisplayName)
					.SetSystemTypeAbbreviation("Ex")
					.SetImage("process")
                                       .SetDefaultSystemName(externalConnectionDisplayName)
                                       .SetToolboxDisplayText(externalConnectionDisplayName);
		}

		/// <summary>
		/// Subscribes to events.
		/// </summary>
		private void SubscribeToEvents()
		{
			EventManager eventManager = EventManager.FrameworkInstance;
			systemDeleteObserver = new SystemDeleteObserver();

			// The observer instance is passed twice, once as the subscriber and once as its own
			// event filter.
			eventManager.Subscribe(systemDeleteObserver, systemDeleteObserver);
		}

		/// <summary>
		/// Registers the migration handlers.
		/// </summary>
		/// <param name="context">The context for this load operation.</param>
		private void DoMigration(AddinLoadContext context)
		{
			// Changing the Entity Type from "ExternalConnectionObject" to "ExternalConnectionProperties"
			string migrationID = "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionObject_Migration";
            // Renames the entity type only inside external connection containers, for data older
            // than persistable model 2.1 and framework 12.1.103.
            var migration = new MigrationHandlerForEntityTypeRename(
                migrationID,
                PersistenceScope.COMPONENT_SYSTEM,
                new List<string>(new string[] { Constants.ExternalConnectionContainerType }),
                "ExternalConnectionObject",
                "ExternalConnectionProperties")
            {
                TargetPersistableModelVersion = new Version(2, 1, 0, 0),
                TargetFrameworkVersion = new Version(12, 1, 103, 0)
            };

			context.MigrationManager.RegisterMigrationHandler(migration);
            // Both handlers are registered one after the other on the same migration manager.
            MigrateEntityPropertyNamesWithBlankSpace(context);
		}

        private void MigrateEntityPropertyNamesWithBlankSpace(AddinLoadContext context)
        {
            // The target addin version matches the Version property, so the blank-space renames
            // apply to data saved before 14.1.
            Version addinVersion = new Version(14, 1, 0, 0);
            Version ffVersion = new Version(14, 0, 1, 0);
            string parameterAdapterEntityTypeId = "ParameterAdapter";
            // Applies only to ParameterAdapter entities in external connection containers.
            var migration = new EntityPropertyWithBlanksMigrationHandler("Melmedex.ExternalConnectionAddin.Addin:BlankSpaceMigration", "Remove blank spaces from property names",
                PersistenceScope.COMPONENT_SYSTEM, Constants.ExternalConnectionContainerType, parameterAdapterEntityTypeId);
            migration.TargetPersistableModelVersion = addinVersion;
            migration.TargetFrameworkVersion = ffVersion;
            // The new names are the same strings as the UI property name constants in Constants
            // (FileNameDataSpecName and the others).
            migration.AddPropertyToRename("File Name", "FileName");
            migration.AddPropertyToRename("Skip Occurrences", "SkipOccurrences");
            migration.AddPropertyToRename("Start Line", "StartLine");
            migration.AddPropertyToRename("Is Output Parameter", "IsOutputParameter");
            migration.AddPropertyToRename("Value Type", "ValueType");
            migration.AddPropertyToRename("Parameter Reference", "ParameterReference");
            
            context.MigrationManager.RegisterMigrationHandler(migration);
        }

        /// <summary>
        /// Gets the Custom Toolbar install directory.
        /// </summary>
        /// <returns></returns>
        public static string GetCustomToolbarInstallDir()
        {
            string addinDirectory = Assembly.GetExecutingAssembly().Location;
            string installDir = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(addinDirectory))),"Customization");

            return installDir;
        }

        /// <summary>
        /// Gets the Custom Toolbar user directory.
        /// </summary>
        /// <returns></returns>
        public static string GetCustomToolbarUserDir()
        {
            // Per-user customizations go under
            // UserDataDirectoryPath/ExternalConnection/Customization. The install-wide ones use
            // the base folder shown above.
            var userDir = Path.Combine(Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ExternalConnection"), "Customization");

            return userDir;
        }

        public static string GetCustomSystemsUserDir()
        {
            var userdir = Path.Combine(Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ExternalConnection"), "SystemDefinitions");

            return userdir;
        }

        public static string GetCustomSystemsInstallDir()
        {
            string addinDirectory = Assembly.GetExecutingAssembly().Location;
            string installDir = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(addinDirectory))), "SystemDefinitions");

            return installDir;
        }

        internal static string GetFilePathIfNotRooted(string originalFilePath)
        {
            // A relative path is returned unchanged. A rooted path is reduced to its file name,
            // e.g. C:\tools\run.xml becomes run.xml.
            if (!Path.IsPathRooted(originalFilePath))
            {
                return originalFilePath;
            }
            else
            {
                return Path.GetFileName(originalFilePath);
            }
        }

		#endregion
	}

	#region Public constants

	/// <summary>
	/// This struct holds the constants for the plugin.
	/// </summary>
	public struct Constants
	{
		//Data container type
        public const string ExternalConnectionContainerType = "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer";

        //Data container type for toolbar
		public const string ExternalConnectionContainerTypeForToolbar = "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainerForToolbar";

		/// <summary>
		/// Computed from the type spec of ExternalConnectionDataObject at type initialization, so
		/// it follows that type's spec rather than a literal string.
		/// </summary>
		public static readonly string ExternalConnectionRefType = TypeSpecAttribute.GetTypeString(typeof(ExternalConnectionDataObject));
		public static readonly string ExternalConnectionReferenceName = "ExternalConnectionReference";
		public static readonly string cellPropertiesDataRef = "CellProperties";
		public static readonly string ExternalConnectionFileType = "ExternalConnectionFileType";
        public static readonly string ExternalConnectionTransferName = "ExternalConnectionTransferData";

		/// <summary>
		/// Formatted once when the struct's static fields are initialized, so it uses the
		/// translation active at that moment.
		/// </summary>
		public static readonly string DefaultSystemName = Message.Format("External Connection");

		public static readonly string AddinDirName = "Ext";

        public const string AddinIdentifier = "Melmedex.ExternalConnectionAddin.Addin:";

        //UI Property Names
        internal const string FileNameDataSpecName = "FileName";
        internal const string PreStringDataSpecName = "PreString";
        internal const string PrecisionDataSpecName = "Precision";
        internal const string SkipOccurrencesDataSpecName = "SkipOccurrences";
        internal const string StartLineDataSpecName = "StartLine";
        internal const string IsOutputParameterDataSpecName = "IsOutputParameter";
        internal const string ValueTypeDataSpecName = "ValueType";
        internal const string ParameterReferenceDataSpecName = "ParameterReference";
	}
	#endregion
}
