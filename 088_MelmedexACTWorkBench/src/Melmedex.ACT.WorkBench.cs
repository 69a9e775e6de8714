/*
 * Implements the ACT workbench add-in's lifecycle in the host. Load registers commands, file
 * types, preference and design-point handlers, event subscriptions and migration handlers, and
 * Unload detaches and disposes them. Project data flows from Load(storage) to
 * DetermineExtensionsToLoad and then to InitNewProject, which creates the NativeManager, registers
 * the Project ApplicationAPI and starts the registered ApplicationContexts. Save writes the loaded
 * extension identifiers and extension data per persistence scope. Static state is shared by all
 * instances and static helpers: the _addin instance, the _contexts registry, the temp folder, the
 * wizard container and the image library. Static accessors that need _addin or _context only work
 * after Load has run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Melmedex.Core.Addins;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.WindowManager;
using Melmedex.Core;
using Melmedex.Core.Persistence;
using Melmedex.Core.Messaging;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Wizards;
using Melmedex.ACT.Core.Wizards.Gui;
using Melmedex.ACT.Interop;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.Preference;
using Melmedex.Core.Preference.Commands;
using Melmedex.Core.Events;
using Melmedex.ACT.Core.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Standard;
using Melmedex.UI.Workspaces;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Utilities;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.HDF5ThreadSafety;
using Melmedex.ACT.WorkBench.Commands;
using Melmedex.ACT.WorkBench.Schematic;
using Melmedex.ACT.WorkBench.Preferences;
using Melmedex.UI.Standard.Actions;
using Melmedex.ACT.WorkBench.Schematic.Gui;
using Melmedex.ACT.WorkBench.DataSpecs;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.WorkBench.UI;
using Melmedex.ProjectSchematic.Events;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.ACT.WorkBench.Schematic.Queries;
using Melmedex.ACT.WorkBenchData.Schematic.Data;
using Melmedex.Utilities.Collections;
using Message = Melmedex.Core.Locale.Message;
using Task = Melmedex.ACT.WorkBench.Schematic.Task;

namespace Melmedex.ACT.WorkBench
{
	public partial class Addin : PersistableAddinBase, IDefineGui, IEventFilter, IEventObserver
	{
		/// <summary>
		/// Sets ACTAppConfiguration.ACTInstallFolder to the configured root value joined with
		/// Addins and ACT; for example, a root of /opt/root gives /opt/root/Addins/ACT. Manager
		/// stays null until InitNewProject creates it, and the handlers below that use Manager test
		/// it for null first.
		/// </summary>
		public Addin()
		{
			this.ExtensionsToLoad = new List<IDefinitionIdentifier>();
			this.Manager = null;
			string value = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
			string path = Path.Combine(value, "Addins", "ACT");
			ACTAppConfiguration.ACTInstallFolder = path;
			this.JournalRecorder = new WorkbenchJournalRecorder();
		}

		/// <summary>
		/// Resolved through the application registered as "Project" on every access. It returns
		/// null before InitNewProject has registered that application, which is why callers such as
		/// wizardJournalingEvtSrc_PreferenceValueChanged test the result.
		/// </summary>
		public static WizardsManager WizardsManager
		{
			get
			{
				ApplicationAPI application = ApplicationRepository.GetApplication("Project");
				if (application == null)
				{
					return null;
				}
				return application.ApplicationContext.WizardsManager;
			}
		}

		/// <summary>
		/// Returns null both when no "Project" application is registered and when the registered
		/// one is not a ProjectApplicationAPI. Addin_DesignPointChanged guards against null, but
		/// OnContainerLoad and UIEventSource_ViewRefreshed use the result directly, so they rely on
		/// the project application already being registered.
		/// </summary>
		public static SchematicManager SchematicManager
		{
			get
			{
				ApplicationAPI application = ApplicationRepository.GetApplication("Project");
				if (application == null)
				{
					return null;
				}
				ProjectApplicationAPI projectApplication = application as ProjectApplicationAPI;
				if (projectApplication != null)
				{
					return projectApplication.SchematicManager;
				}
				return null;
			}
		}

		/// <summary>
		/// Builds the wizard pane and its panel container on first access, caches the container in
		/// _wizardContainer and returns the cached instance on later calls. It needs an active
		/// workspace and a registered "Project" application with a UI renderer.
		/// </summary>
		public static UIContainer WizardContainer
		{
			get
			{
				if (Addin._wizardContainer == null)
				{
					Workspace workspace = UIManager.Instance.GetActiveWorkspace();
					PaneBuilder panesBuilder = workspace.PanesBuilder;
					Addin.WizardPane = panesBuilder.CreateCustomerPane(workspace, "Wizard");
					// The pane is fixed in place: it cannot be minimized, floated or docked, and
					// the header settings below hide or disable every header control.
					Addin.WizardPane.AllowMinimized = false;
					Addin.WizardPane.AllowFloating = false;
					Addin.WizardPane.AllowDocking = false;
					WindowHeader header = Addin.WizardPane.Header;
					header.CloseVisible = false;
					header.AuxDropDownVisible = false;
					header.DropDownVisible = false;
					header.PinVisible = false;
					header.Active = false;
					((Melmedex.UI.Toolkit.Control)header).Enabled = false;
					header.ArrangeVisible = false;
					header.RestoreVisible = false;
					ApplicationAPI application = ApplicationRepository.GetApplication("Project");
					UIRenderer renderer = application.UIRenderer;
					// The renderer result is cast with as, but the next line casts it to
					// ProjectPanelUIContainer to reach its View, so the renderer must return that
					// type.
					Addin._wizardContainer = renderer.CreatePanelContainer("Wizard", "", -1, -1) as UIContainer;
					Addin._wizardContainer.Initialize();
					workspace.AddViewToPane(Addin.WizardPane, (Addin._wizardContainer as ProjectPanelUIContainer).View);
					// The dedicated "WorkbenchWizard" layout docks the Project pane with
					// proportion 0.25 and the Progress and Messages panes with 0.125 each, all
					// relative to the wizard pane. It then hides all three so that only the wizard
					// shows.
					Layout layout = panesBuilder.CreateNewLayout("WorkbenchWizard", Addin.WizardPane);
					header.Text = "";
					layout.Add(panesBuilder.Panes.Project, Addin.WizardPane, WindowDockLocation.Right, 0.25f);
					layout.Add(panesBuilder.Panes.Progress, Addin.WizardPane, WindowDockLocation.Right, 0.125f);
					layout.Add(panesBuilder.Panes.Messages, Addin.WizardPane, WindowDockLocation.Right, 0.125f);
					layout.Hide(panesBuilder.Panes.Project);
					layout.Hide(panesBuilder.Panes.Progress);
					layout.Hide(panesBuilder.Panes.Messages);
				}
				return Addin._wizardContainer;
			}
		}

		/// <summary>
		/// Stores the load context statically so that Unload can detach the same preference
		/// handlers later. It also sets _addin, which lets static helpers such as
		/// RegisterApplication and LoadInternalExtension reach Manager.
		/// </summary>
		public override void Load(AddinLoadContext context)
		{
			Addin._context = context;
			context.CommandManager.RegisterAllFromExecutingAssembly();
			TranslationFile.LoadTranslation("Addins/ACT");
			// Registers three file type templates: log files (.html), extension packages (.wbex)
			// and the database file (.dat). Save and DetermineExtensionsToLoad later register
			// act.dat files under the "ACTDatabase" type.
			context.FileTypeRepository.RegisterFileTypeTemplate("OBRITECLogFileType", null, "ACT log file", "", null, "html");
			context.FileTypeRepository.RegisterFileTypeTemplate("ACTExtensionFileType", null, "ACT Extension", "", null, "wbex");
			context.FileTypeRepository.RegisterFileTypeTemplate("ACTDatabase", null, "ACT Database", "", null, "dat");
			// If loading the ACTPreferences set fails, the exception is swallowed and the rest of
			// Load still runs.
			try
			{
				LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, "ACTPreferences");
			}
			catch
			{
			}
			PreferenceEventSource foldersEventSource = context.PreferenceManager.GetPreferenceEventSource("ACT_AdditionalExtensionsFolders");
			foldersEventSource.PreferenceValueChanged += this.AdditionalExtensionsFoldersChanged;
			// If GetPreferenceEventSource throws InvalidOperationException for this preference,
			// the handler is not attached. Unload catches the same exception when detaching it.
			try
			{
				PreferenceEventSource journalingEventSource = context.PreferenceManager.GetPreferenceEventSource("ACT_WizardJournaling");
				journalingEventSource.PreferenceValueChanged += this.wizardJournalingEvtSrc_PreferenceValueChanged;
			}
			catch (InvalidOperationException)
			{
			}
			PreferenceEventSource betaEventSource = context.PreferenceManager.GetPreferenceEventSource("ShowBetaOptions");
			betaEventSource.PreferenceValueChanged += this.BetaPreferenceChange;
			this._eventObserver = new EventObserver(this);
			EventManager.FrameworkInstance.SubscribeTopic(this._eventObserver, "Project");
			// If the QCServer constructor throws, _server stays null, and Unload checks for null
			// before disposing it.
			try
			{
				this._server = new QCServer();
			}
			catch
			{
			}
			Addin._addin = this;
			Schematic.Utilities.ProcessTransferTypesPropertyMap();
			Schematic.Utilities.ProcessTransferTypesDirectPropertyAccessList();
			base.AddinDirectoryName = "ACT";
			OBRITECToACTNamespaceMigrationHandler namespaceMigrationHandler = new OBRITECToACTNamespaceMigrationHandler();
			context.MigrationManager.RegisterMigrationHandler(namespaceMigrationHandler);
			OBRITECToACTContainerTypeChangeMigrationHandler containerTypeMigrationHandler = new OBRITECToACTContainerTypeChangeMigrationHandler();
			context.MigrationManager.RegisterMigrationHandler(containerTypeMigrationHandler);
			// The third migration handler targets containers of the custom component type and is
			// passed the two Version values exactly as given.
			context.MigrationManager.RegisterMigrationHandler(ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity.NewInstance<Addin>("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType", new Version(17, 1, 22, 0), new Version(4, 1)));
			// This container type string is the same one that Addin_DesignPointChanged and Migrate
			// use to enumerate this add-in's containers.
			Factory<IApplicabilityEvaluator>.RegisterType(typeof(TaskApplicabilityEvaluator), "Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType");
			DesignPointEventSource.GetEventSource().DesignPointChanged += this.Addin_DesignPointChanged;
		}

		/// <summary>
		/// Acts only when a design point change has completed and at least one ACT task exists. The
		/// first loop collects, for each custom component container, its task and its "ACTObject"
		/// data objects, reading them under a write lock. The second loop, outside the lock scopes,
		/// syncs each object to its task. For example, two containers with three objects each give
		/// two dictionary entries and six sync calls.
		/// </summary>
		private void Addin_DesignPointChanged(object sender, DesignPointChangedEventArgs e)
		{
			if (e.ActionState == ActionState.Completed && Addin.SchematicManager != null && Addin.SchematicManager.GetACTTasks().Count<IUserObject>() > 0)
			{
				IFullContext commandContext = ((CommandContextEventArgs)e).Context;
				Dictionary<Task, IEnumerable<DataObject>> taskObjects = new Dictionary<Task, IEnumerable<DataObject>>();
				foreach (DataContainerReference containerReference in commandContext.Project.GetContainersByType("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType"))
				{
					Task task = ((UserTask)GetACTTaskForContainerQuery.InvokeAndWait(containerReference)).Entity;
					IEnumerable<DataObject> dataObjects;
					using (((IWriteLockContainer)commandContext).ContainerWriteLock(containerReference))
					{
						DataObjectContainer dataObjectContainer = (DataObjectContainer)commandContext.Project.GetContainerObject(containerReference, Schematic.Utilities.ContainerKey);
						dataObjects = dataObjectContainer.GetDataObjectsByType("ACTObject");
					}
					taskObjects.Add(task, dataObjects);
				}
				foreach (KeyValuePair<Task, IEnumerable<DataObject>> pair in taskObjects)
				{
					Task task2 = pair.Key;
					foreach (DataObject dataObject in pair.Value)
					{
						Addin.SchematicManager.SyncTaskPropertyObject(dataObject, task2, false);
					}
				}
			}
		}

		/// <summary>
		/// Re-shows the current wizard panel on the UI thread by first showing no panel and then
		/// the previous one again. Nothing happens if the wizard container was never created.
		/// </summary>
		private void BetaPreferenceChange(object sender, PreferenceValueChangedEventArgs e)
		{
			if (Addin._wizardContainer != null)
			{
				this._projectApplicationApi.UICallDelegateAsync(new Action(delegate()
				{
					IPanelComponent currentPanel = Addin._wizardContainer.CurrentPanel;
					Addin._wizardContainer.ShowPanel((IPanel)null);
					Addin._wizardContainer.ShowPanel((IPanel)currentPanel);
				}));
			}
		}

		/// <summary>
		/// Copies the new preference value into the wizard manager. The cast requires e.Value to be
		/// a bool, and the change is ignored while no Project application is registered.
		/// </summary>
		private void wizardJournalingEvtSrc_PreferenceValueChanged(object sender, PreferenceValueChangedEventArgs e)
		{
			if (Addin.WizardsManager != null)
			{
				Addin.WizardsManager.JournalWizardActions = (bool)e.Value;
			}
		}

		/// <summary>
		/// Ignored until Manager exists. Reads the extension folder list from the preference
		/// (second argument true, as given) and passes it to Manager while the event's command
		/// context is installed as the current context.
		/// </summary>
		private void AdditionalExtensionsFoldersChanged(object sender, PreferenceValueChangedEventArgs e)
		{
			if (this.Manager == null)
			{
				return;
			}
			IEnumerable<string> folders = PreferenceHelper.GetAdditionalExtensionFolders(e.CommandContext, true);
			using (CurrentContext.Use((IQueryContext)e.CommandContext))
			{
				this.Manager.AddExtensionFolders(folders);
			}
		}

		/// <summary>
		/// AddinUnloading is true for the whole body and is cleared in finally even if a step
		/// throws. Teardown runs in this order: preference, design-point and view-refresh handlers
		/// are detached; then Manager, _server and the event subscription are released; then the
		/// wizard container is disposed, every application context is cleaned up, the temp folder
		/// is deleted and the commands are unregistered.
		/// </summary>
		public override void Unload(AddinUnloadContext context)
		{
			Addin.AddinUnloading = true;
			try
			{
				if (Addin._context != null)
				{
					Addin._context.PreferenceManager.GetPreferenceEventSource("ACT_AdditionalExtensionsFolders").PreferenceValueChanged -= this.AdditionalExtensionsFoldersChanged;
					try
					{
						Addin._context.PreferenceManager.GetPreferenceEventSource("ACT_WizardJournaling").PreferenceValueChanged -= this.wizardJournalingEvtSrc_PreferenceValueChanged;
					}
					catch (InvalidOperationException)
					{
					}
					Addin._context.PreferenceManager.GetPreferenceEventSource("ShowBetaOptions").PreferenceValueChanged -= this.BetaPreferenceChange;
				}
				DesignPointEventSource.GetEventSource().DesignPointChanged -= this.Addin_DesignPointChanged;
				// The view-refresh handler is attached only by Load(GuiDefineContext), which also
				// sets GuiContext, so a non-null GuiContext means the handler needs removing.
				if (Addin.GuiContext != null)
				{
					UIManager.Instance.UIEventSource.ViewRefreshed -= this.UIEventSource_ViewRefreshed;
				}
				if (this.Manager != null)
				{
					this.Manager.CleanUp();
				}
				this.Manager = null;
				if (this._server != null)
				{
					this._server.Dispose();
				}
				this._server = null;
				EventManager.FrameworkInstance.Unsubscribe(this._eventObserver);
				if (Addin._wizardContainer != null)
				{
					Addin._wizardContainer.Dispose();
				}
				foreach (ApplicationContext applicationContext in Addin._contexts.Values)
				{
					applicationContext.ApplicationAPI.CleanUp();
				}
				// Errors while deleting the temp folder are ignored so that unloading still
				// reaches command unregistration.
				try
				{
					if (Addin._tempFolder != null)
					{
						DirectoryInfo directoryInfo = new DirectoryInfo(Addin._tempFolder);
						if (directoryInfo.Exists)
						{
							directoryInfo.Delete(true);
						}
						Addin._tempFolder = null;
					}
				}
				catch
				{
				}
				context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
			}
			finally
			{
				Addin.AddinUnloading = false;
			}
		}

		/// <summary>
		/// The first block runs only while _initialized is false. It removes any previous temp
		/// folder, creates a callback context and a NativeManager, and fires ProjectLoaded on the
		/// existing contexts. If manager setup throws, the error is logged, published as an
		/// "ACT_Error" message, and the method returns with _initialized still false, so a later
		/// call tries again. The rest of the method runs on every call.
		/// </summary>
		internal void InitNewProject(IFullContext context)
		{
			if (!this._initialized)
			{
				if (Addin._tempFolder != null)
				{
					try
					{
						DirectoryInfo directoryInfo = new DirectoryInfo(Addin._tempFolder);
						if (directoryInfo.Exists)
						{
							directoryInfo.Delete(true);
						}
						// Clearing _tempFolder makes the next TempFolder access create a fresh
						// unique directory. If Delete throws, this line is skipped and the old
						// path is kept.
						Addin._tempFolder = null;
					}
					catch
					{
					}
				}
				try
				{
					Addin.Context = context.CreateCallbackContext();
					this.Manager = new NativeManager(this, false);
					this.Manager.Initialize(context);
				}
				catch (Exception exception)
				{
					Log.WriteError(exception, LogMessageVisibility.Always);
					this.Manager = null;
					string msg = Message.Format("[ACT] Can't initialize Addin.", new object[0]);
					StandardMessageEvent eventInformation = new StandardMessageEvent(MessageType.Error, "ACT_Error", "ACT", msg, null, null, null, MessageType.NoChange);
					((IProtectedContext)context).EventManager.PublishAndWait(eventInformation);
					return;
				}
				foreach (ApplicationContext applicationContext in Addin._contexts.Values)
				{
					applicationContext.FireProjectLoaded();
				}
				this._initialized = true;
			}
			// The Project application is registered only if no context with its name exists yet.
			// IsBatch follows whether the UI is running interactively, and
			// UIEventSource_ViewRefreshed later clears it.
			if (!Addin.IsApplicationRegistered(ProjectApplicationAPI.ContextName))
			{
				this._projectApplicationApi = new ProjectApplicationAPI();
				ProjectApplicationAPI.InternalCurrentContext = context;
				this._projectApplicationApi.IsBatch = !UIManager.IsRunningInteractively;
				// Initialize receives the proxy returned by registration, so registration has to
				// come first. The proxy is then started and fired as loaded.
				ApplicationContext proxy = Addin.RegisterApplication(this._projectApplicationApi);
				this._projectApplicationApi.Initialize(proxy);
				proxy.StartApplication();
				proxy.FireProjectLoaded();
			}
			// Starts every registered context that has not been started, including ones added
			// through RegisterContext or RegisterApplication.
			foreach (ApplicationContext applicationContext2 in Addin._contexts.Values)
			{
				if (!applicationContext2.Started)
				{
					applicationContext2.StartApplication();
				}
			}
		}

		internal void SyncProjectLoad()
		{
			SchematicManager schematicManager = Addin.SchematicManager;
		}

		/// <summary>
		/// Sets CleanUpInProgress and unloads each loaded extension by identifier before cleaning
		/// up the manager. Afterwards Manager is null, ExtensionsToLoad is empty and _initialized
		/// is false, so the next InitNewProject rebuilds everything.
		/// </summary>
		internal void CleanUp(IFullContext context)
		{
			if (this.Manager != null)
			{
				this.Manager.CleanUpInProgress = true;
				foreach (IExtensionDefinition identifier in this.Manager.LoadedExtensions)
				{
					CommandHelper.UnloadExtension(identifier.Identifier);
				}
				this.Manager.CleanUp();
			}
			this.Manager = null;
			this.ExtensionsToLoad.Clear();
			this._initialized = false;
		}

		public WorkbenchJournalRecorder JournalRecorder { get; private set; }

		/// <summary>
		/// Holds the "Log" string that DetermineExtensionsToLoad read, when storage contained one.
		/// </summary>
		internal string ReadLog { get; set; }

		/// <summary>
		/// Replaced by DetermineExtensionsToLoad with the saved identifiers just before
		/// InitNewProject runs, and emptied by CleanUp.
		/// </summary>
		public List<IDefinitionIdentifier> ExtensionsToLoad { get; private set; }

		public NativeManager Manager { get; private set; }

		/// <summary>
		/// On first access, creates a uniquely named directory with the "act_tmp" prefix under the
		/// configured temp path and caches the path. A failure to create the directory is ignored,
		/// so the returned path may not exist. InitNewProject and Unload clear the cache after
		/// deleting the directory.
		/// </summary>
		public static string TempFolder
		{
			get
			{
				if (Addin._tempFolder == null)
				{
					string tempPath = ApplicationConfiguration.DefaultConfiguration.GetTempPath();
					Addin._tempFolder = FileSystem.GetUniqueDirectoryPath("act_tmp", tempPath);
					try
					{
						Directory.CreateDirectory(Addin._tempFolder);
					}
					catch
					{
					}
				}
				return Addin._tempFolder;
			}
		}

		internal static Melmedex.Utilities.Collections.ReadOnlyDictionary<string, ApplicationContext> Contexts
		{
			get
			{
				return new Melmedex.Utilities.Collections.ReadOnlyDictionary<string, ApplicationContext>(Addin._contexts);
			}
		}

		/// <summary>
		/// Dictionary.Add throws ArgumentException when a context with the same name is already
		/// registered.
		/// </summary>
		internal static void RegisterContext(ApplicationContext context)
		{
			Addin._contexts.Add(context.Name, context);
		}

		/// <summary>
		/// Registers the API with the repository and wraps it in a NativeApplicationContext tied to
		/// the current Manager, which is null if the add-in or its manager does not exist yet. The
		/// context is then stored under its name; a duplicate name makes Add throw after the
		/// repository registration has already happened.
		/// </summary>
		public static ApplicationContext RegisterApplication(ApplicationAPI application)
		{
			ApplicationRepository.RegisterApplication(application);
			NativeManager nativeManager = (Addin._addin != null) ? Addin._addin.Manager : null;
			NativeApplicationContext applicationContext = new NativeApplicationContext();
			applicationContext.Initialize(nativeManager, application);
			Addin._contexts.Add(applicationContext.Name, applicationContext);
			return applicationContext;
		}

		/// <summary>
		/// Built once from the images under the root's Addins/Images directory and reused for all
		/// later calls.
		/// </summary>
		public static ImageLibrary ImageLibrary
		{
			get
			{
				if (Addin._imgLib == null)
				{
					string value = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
					string directory = Path.Combine(value, "Addins", "Images");
					Addin._imgLib = new ImageLibrary();
					Addin._imgLib.AddImagesFromDirectory(directory);
				}
				return Addin._imgLib;
			}
		}

		/// <summary>
		/// Accepts "ProjectUnitSystemChanged" under any topic, and "Context Menu Shown" only under
		/// the "ContextMenu" topic.
		/// </summary>
		public bool IsMatch(IEvent eventInformation)
		{
			if (eventInformation.Name.Equals("ProjectUnitSystemChanged"))
			{
				return true;
			}
			if (eventInformation.Name == "Context Menu Shown" && eventInformation.Topic == "ContextMenu")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only unit system changes lead to action here; context menu events get no handling in
		/// this method. Nothing happens when no wizard launcher is set.
		/// </summary>
		public void Receive(IEvent eventInformation)
		{
			if (eventInformation.Name.Equals("ProjectUnitSystemChanged"))
			{
				if (Addin.WizardLauncher != null)
				{
					Addin.WizardLauncher.UpdateOnUnitSystemChanged();
				}
			}
		}

		/// <summary>
		/// Set by InitNewProject to a callback context created from the project context.
		/// </summary>
		public static IFullContext Context { get; set; }

		public static GuiDefineContext GuiContext { get; private set; }

		/// <summary>
		/// Loads the first extension definition named "__internal__" that is not yet loaded. It
		/// does nothing when the add-in, its Manager or such a definition is missing, so calls
		/// after it has loaded change nothing.
		/// </summary>
		public static void LoadInternalExtension()
		{
			NativeManager nativeManager = (Addin._addin != null) ? Addin._addin.Manager : null;
			if (nativeManager != null)
			{
				IExtensionDefinition identifier = Enumerable.FirstOrDefault<IExtensionDefinition>(Enumerable.Where<IExtensionDefinition>(nativeManager.ExtensionManager.ExtensionDefinitions(), (IExtensionDefinition def) => !def.Loaded && def.Name == "__internal__"));
				if (identifier != null)
				{
					nativeManager.LoadExtension(identifier);
				}
			}
		}

		public static bool IsApplicationRegistered(string contextName)
		{
			return Addin._contexts.ContainsKey(contextName);
		}

		/// <summary>
		/// When true, Load(storage) returns at once, skipping the extension list and project
		/// initialization.
		/// </summary>
		internal bool ReloadingMergedProject;

		/// <summary>
		/// Sets GuiContext, which Unload checks before detaching the view-refresh handler, and
		/// subscribes this object to UI events. It also registers property edit actions: file and
		/// directory browsers, a hover action for data references, and single-click actions for the
		/// argument, input and output properties of "ACTObject".
		/// </summary>
		public void Load(GuiDefineContext context)
		{
			Addin.GuiContext = context;
			context.RegisterAllFromExecutingAssembly();
			UIManager.Instance.UIEventSource.ViewRefreshed += this.UIEventSource_ViewRefreshed;
			((EventManager)UIManager.Instance.EventManager).Subscribe(this, this);
			PropertyEditActionRegistry.RegisterAction(new CustomFilePathSpec().TypeString, typeof(PathBrowse));
			PropertyEditActionRegistry.RegisterAction(new CustomDirectoryPathSpec().TypeString, typeof(DirBrowse));
			PropertyEditActionRegistry.RegisterAction(new CustomDataReferenceSpec().TypeString, typeof(ExploreEntityPropertyOperation), PropertyEditActionRegistry.ActivationMode.Hover);
			PropertyEditActionRegistry.RegisterAction("ACTObject", "Args", typeof(AddTaskCommandLineArgumentOperation), PropertyEditActionRegistry.ActivationMode.SingleClick);
			PropertyEditActionRegistry.RegisterAction("ACTObject", "InputFiles", typeof(AddTaskInputFileOperation), PropertyEditActionRegistry.ActivationMode.SingleClick);
			PropertyEditActionRegistry.RegisterAction("ACTObject", "InputParams", typeof(AddTaskInputParameterOperation), PropertyEditActionRegistry.ActivationMode.SingleClick);
			PropertyEditActionRegistry.RegisterAction("ACTObject", "OutputFiles", typeof(AddTaskOutputFileOperation), PropertyEditActionRegistry.ActivationMode.SingleClick);
			PropertyEditActionRegistry.RegisterAction("ACTObject", "OutputParams", typeof(AddTaskOutputParameterOperation), PropertyEditActionRegistry.ActivationMode.SingleClick);
			CustomHelpProvider customHelpProvider = new CustomHelpProvider();
			customHelpProvider.Register();
		}

		/// <summary>
		/// On each view refresh, once the Project API exists, batch mode is cleared and each
		/// extension's UI is initialized. The task-template loop sits inside the extension loop, so
		/// with two extensions each task template's InitUserInterface is called twice per refresh.
		/// </summary>
		private void UIEventSource_ViewRefreshed(object sender, ViewEventArgs e)
		{
			if (this._projectApplicationApi != null)
			{
				this._isBatch = false;
				this._projectApplicationApi.IsBatch = false;
				foreach (Melmedex.ACT.Core.Extension extension in this._projectApplicationApi.ApplicationContext.Extensions)
				{
					extension.InitUserInterface();
					foreach (TaskTemplate taskTemplate in Addin.SchematicManager.Workflows.SelectMany((Workflow w) => w.Tasks))
					{
						taskTemplate.InitUserInterface();
					}
				}
			}
		}

		/// <summary>
		/// Does nothing before Manager exists. When extensions are loaded, the DesignPoint scope
		/// deletes any act.dat left from pre-2.0 storage and writes the serialized identifiers
		/// under "ExtensionsLoaded", which DetermineExtensionsToLoad reads back. The
		/// GlobalDesignPoint scope rewrites the extensions directory. When no extensions are
		/// loaded, the DesignPoint scope only unregisters a previously registered log.html.
		/// </summary>
		public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
		{
			if (this.Manager == null)
			{
				return;
			}
			if (this.Manager.LoadedExtensions.Any<IExtensionDefinition>())
			{
				if (scope == PersistenceScope.DesignPoint)
				{
					if (base.PersistedVersion < new Version(2, 0))
					{
						try
						{
							string globalDesignPointDirectoryName = FileManager.GetGlobalDesignPointDirectoryName();
							string globalAddinDirectoryPath = context.Project.FileManager.GetGlobalAddinDirectoryPath(globalDesignPointDirectoryName, "AdvancedAddinPackage", false);
							string path = Path.Combine(globalAddinDirectoryPath, "act.dat");
							if (System.IO.File.Exists(path))
							{
								System.IO.File.Delete(path);
							}
						}
						catch
						{
						}
					}
					IEnumerable<string> value = from extension in this.Manager.LoadedExtensions
					select extension.Identifier.Serialize();
					storage.WriteStringCollection("ExtensionsLoaded", value);
				}
				if (scope == PersistenceScope.GlobalDesignPoint)
				{
					// The active design point's act.dat is moved to backup before the extension
					// manager saves. If an act.dat exists there afterwards, it is registered as an
					// "ACTDatabase" file.
					context.Project.FileManager.MoveFileToBackup(Path.Combine(context.Project.FileManager.GetActiveDesignPointDirectoryPath(), "act.dat"));
					string globalDesignPointDirectoryName2 = FileManager.GetGlobalDesignPointDirectoryName();
					string globalAddinDirectoryPath2 = context.Project.FileManager.GetGlobalAddinDirectoryPath(globalDesignPointDirectoryName2, "ACT", true);
					string path2 = Path.Combine(globalAddinDirectoryPath2, "extensions");
					try
					{
						// The extensions directory is deleted and recreated so that only files
						// from this save remain. Any failure in this block is logged as a save
						// error and not rethrown.
						DirectoryInfo directoryInfo = new DirectoryInfo(path2);
						if (directoryInfo.Exists)
						{
							directoryInfo.Delete(true);
						}
						directoryInfo.Create();
						// The security option read here, with 2 passed as the second argument,
						// goes to SaveProject, which runs while the HDF5 instance lock is held.
						int securityOption = PreferenceHelper.GetSecurityOption(context.CommandContext, 2);
						using (HDF5UseLock.LockOnInstance())
						{
							((_ExtensionManagerClass)this.Manager.ExtensionManager).SaveProject(path2, securityOption);
						}
						FileInfo fileInfo = new FileInfo(Path.Combine(context.Project.FileManager.GetActiveDesignPointDirectoryPath(), "act.dat"));
						if (fileInfo.Exists)
						{
							DataReference fileTypeReference = GetFileTypeQuery.InvokeAndWait(context.CommandContext, "ACTDatabase");
							RegisterFileCommand.InvokeAndWait(context.CommandContext, fileInfo.FullName, null, fileTypeReference);
						}
					}
					catch (Exception exception)
					{
						string procDescription = Message.Format("The project can not be saved.", new object[0]);
						Log.WriteError(procDescription, exception, LogMessageVisibility.Always);
					}
				}
			}
			else if (scope == PersistenceScope.DesignPoint)
			{
				try
				{
					string globalDesignPointDirectoryName3 = FileManager.GetGlobalDesignPointDirectoryName();
					string globalAddinDirectoryPath3 = context.Project.FileManager.GetGlobalAddinDirectoryPath(globalDesignPointDirectoryName3, "AdvancedAddinPackage", false);
					string text = Path.Combine(globalAddinDirectoryPath3, "log.html");
					DataReference fileRef = GetRegisteredFileQuery.InvokeAndWait(context.CommandContext, text);
					if (fileRef != null)
					{
						UnregisterFileCommand.InvokeAndWait(context.CommandContext, fileRef, new bool?(false), new bool?(false));
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Only the DesignPoint scope is handled. For storage older than 3.1, the
		/// "AdvancedAddinPackage" global add-in directory is moved to the "ACT" one first. MoveTo
		/// failures, such as a destination that already exists, are ignored.
		/// </summary>
		public override void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope)
		{
			if (this.ReloadingMergedProject)
			{
				return;
			}
			if (scope == PersistenceScope.DesignPoint)
			{
				if (storage.Version < new Version(3, 1))
				{
					string globalDesignPointDirectoryName = FileManager.GetGlobalDesignPointDirectoryName();
					string globalAddinDirectoryPath = context.Project.FileManager.GetGlobalAddinDirectoryPath(globalDesignPointDirectoryName, "AdvancedAddinPackage", false);
					string globalAddinDirectoryPath2 = context.Project.FileManager.GetGlobalAddinDirectoryPath(globalDesignPointDirectoryName, "ACT", false);
					DirectoryInfo directoryInfo = new DirectoryInfo(globalAddinDirectoryPath);
					if (directoryInfo.Exists)
					{
						try
						{
							directoryInfo.MoveTo(globalAddinDirectoryPath2);
						}
						catch
						{
						}
					}
				}
				// Loading is true only while the extension list is read and InitNewProject runs.
				// It is reset in a finally, so an exception here does not leave it set.
				Addin.Loading = true;
				try
				{
					this.DetermineExtensionsToLoad(storage, context);
				}
				finally
				{
					Addin.Loading = false;
				}
			}
		}

		public static bool Loading { get; private set; }

		/// <summary>
		/// Reads "ExtensionsLoaded", treating a missing entry as empty. Each entry is parsed by
		/// name for storage before 2.1 and fully deserialized from 2.1 on. For storage before 2.0,
		/// it also copies the old act.dat into the active design point and registers it. For
		/// example, version 2.0 storage skips the copy but still uses InitializeFromName. It
		/// finally replaces ExtensionsToLoad and calls InitNewProject with the current write
		/// context.
		/// </summary>
		private void DetermineExtensionsToLoad(IStorageObjectReader storage, PersistenceContext context)
		{
			List<IDefinitionIdentifier> identifiers = new List<IDefinitionIdentifier>();
			MethodResult<ReadOnlyCollection<string>> methodResult = storage.TryReadStringCollection("ExtensionsLoaded");
			List<string> storedIdentifiers = methodResult.Success ? methodResult.ResultObject.ToList<string>() : new List<string>();
			foreach (string text in storedIdentifiers)
			{
				DefinitionIdentifier definitionIdentifier = new DefinitionIdentifier();
				if (storage.Version < new Version(2, 1))
				{
					definitionIdentifier.InitializeFromName(text);
				}
				else
				{
					definitionIdentifier.Deserialize(text);
				}
				identifiers.Add(definitionIdentifier);
			}
			if (storage.Version < new Version(2, 0))
			{
				try
				{
					string globalDesignPointDirectoryName = FileManager.GetGlobalDesignPointDirectoryName();
					string globalAddinDirectoryPath = context.Project.FileManager.GetGlobalAddinDirectoryPath(globalDesignPointDirectoryName, "AdvancedAddinPackage", false);
					string path = Path.Combine(globalAddinDirectoryPath, "act.dat");
					FileInfo fileInfo = new FileInfo(path);
					if (fileInfo.Exists)
					{
						string destFileName = Path.Combine(context.Project.FileManager.GetActiveDesignPointDirectoryPath(), "act.dat");
						fileInfo.CopyTo(destFileName, true);
						DataReference fileTypeReference = GetFileTypeQuery.InvokeAndWait(context.CommandContext, "ACTDatabase");
						RegisterFileCommand.InvokeAndWait(context.CommandContext, destFileName, null, fileTypeReference);
					}
				}
				catch
				{
				}
			}
			MethodResult<string> methodResult2 = storage.TryReadString("Log");
			if (methodResult2.Success)
			{
				this.ReadLog = methodResult2.ResultObject;
			}
			this.ExtensionsToLoad.Clear();
			this.ExtensionsToLoad.AddRange(identifiers);
			this.InitNewProject(CurrentContext.AsWriteContext);
		}

		/// <summary>
		/// After the base migration, and only for the LocalDesignPoint scope, each custom component
		/// container with no "GeneralTransfer" data gets a new GenericTransferEntity named
		/// "transferData" if its template enables generic transfer. The check runs under a read
		/// lock and the creation under a write lock. Any failure is published as an
		/// ACT_PROJECT_MIGRATION error and not thrown.
		/// </summary>
		public override void Migrate(PersistenceContext context, PersistenceScope scope)
		{
			base.Migrate(context, scope);
			if (scope == PersistenceScope.LocalDesignPoint)
			{
				try
				{
					IFullContext commandContext = context.CommandContext;
					foreach (DataContainerReference containerReference in commandContext.Project.GetContainersByType("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType"))
					{
						UserTaskTemplate userTaskTemplate = (UserTaskTemplate)GetACTTaskTemplateForContainerQuery.InvokeAndWait(containerReference);
						ReadOnlyCollection<DataReference> dataReferencesByType;
						using (((IReadLockContainer)commandContext).ContainerReadLock(containerReference))
						{
							dataReferencesByType = commandContext.Project.GetDataReferencesByType(containerReference, "GeneralTransfer");
						}
						if (dataReferencesByType.Count == 0 && userTaskTemplate.Entity.EnableGenericTransfer)
						{
							using (((IWriteLockContainer)commandContext).ContainerWriteLock(containerReference))
							{
								DataObjectContainer dataObjectContainer = (DataObjectContainer)commandContext.Project.GetContainerObject(containerReference, Schematic.Utilities.ContainerKey);
								// The new entity is constructed with the container, and the object
								// itself is not kept.
								new GenericTransferEntity("transferData", dataObjectContainer);
							}
						}
					}
				}
				catch (Exception ex)
				{
					Session.PublishError(context.CommandContext, "ACT_PROJECT_MIGRATION", "ACT Load", Message.Format("An error occured when migrating your project.  The general transfer entity could not be added or verified.", new object[0]), string.Format("Error details:  {0}", ex.ToString()), null);
				}
			}
		}

		public override void Clear(PersistenceContext context, PersistenceScope scope)
		{
		}

		/// <summary>
		/// Adds entity types from the assembly of each installed add-in whose class name is in
		/// AddinsToReference. If scanning throws, the error is logged and the container is still
		/// returned, possibly with fewer types.
		/// </summary>
		public override IDataContainer CreateContainer(string containerType)
		{
			DataObjectContainer dataObjectContainer = new DataObjectContainer(containerType);
			try
			{
				foreach (AddinInformation addinInformation in CurrentContext.AsQueryContext.AddinManager.GetAddins())
				{
					if (Addin.AddinsToReference.Contains(addinInformation.AddinClassName))
					{
						dataObjectContainer.AddEntityTypesFromAssembly(addinInformation.AddinAssembly);
					}
				}
			}
			catch (Exception exception)
			{
				Log.WriteError(exception, LogMessageVisibility.Always);
			}
			return dataObjectContainer;
		}

		/// <summary>
		/// Every container of this add-in is persisted at GlobalDesignPoint scope.
		/// </summary>
		public override PersistenceScope GetContainerPersistenceScope(string containerType)
		{
			return PersistenceScope.GlobalDesignPoint;
		}

		/// <summary>
		/// Re-keys the container to the shared schematic key and syncs the task data model. It then
		/// runs the task's OnLoad callback if one is valid, with UseUIThread turned off and
		/// recording disabled, and restores the previous UseUIThread value afterwards. A captured
		/// exception is rethrown as UserReadableFailureException. For example, if A wraps B, which
		/// wraps C, the inner exception passed on is B and the message is taken from C.
		/// </summary>
		public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
		{
			context.ReKeyContainer(reference, Schematic.Utilities.ContainerKey);
			SchematicManager schematicManager = Addin.SchematicManager;
			schematicManager.SyncTaskDataModel(container, reference);
			UserTask userTask = GetACTTaskForContainerQuery.InvokeAndWait(reference) as UserTask;
			if (userTask != null)
			{
				Task entity = userTask.Entity;
				if (entity.OnLoad != null && ((Callback<Action<IUserObject>>)entity.OnLoad).IsValid)
				{
					bool useUIThread = ProjectApplicationAPI.UseUIThread;
					ProjectApplicationAPI.UseUIThread = false;
					using (((IProtectedContext)context.CommandContext.RootContext).DisableRecording())
					{
						entity.OnLoad.Invoke(entity.UserEntity);
					}
					ProjectApplicationAPI.UseUIThread = useUIThread;
					if (((Callback<Action<IUserObject>>)entity.OnLoad).IsInvokeException)
					{
						Exception ex = ((Callback<Action<IUserObject>>)entity.OnLoad).InvokeException;
						ex = ((ex.InnerException == null) ? ex : ex.InnerException);
						string innerExceptionMessage = (ex.InnerException == null) ? ex.Message : ex.InnerException.Message;
						throw new UserReadableFailureException(string.Format("User OnLoad Callback Error:{0}", innerExceptionMessage), ex);
					}
				}
			}
		}

		public override Version Version
		{
			get
			{
				return new Version(4, 2);
			}
		}

		/// <summary>
		/// No files are excluded when a design point is duplicated.
		/// </summary>
		public override IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext context, string sourceRootDirectory)
		{
			List<string> list = new List<string>();
			return list;
		}

		/// <summary>
		/// No files are excluded from a project archive, whatever the file category.
		/// </summary>
		public override IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext context, FileCategory fileKind, string sourceRootDirectory)
		{
			List<string> list = new List<string>();
			return list;
		}

		/// <summary>
		/// Set by Load; static helpers use it to reach this instance's Manager.
		/// </summary>
		private static Addin _addin;

		public static int ANSYSLI_CAP_MELVIREN_ACT = 10207;

		private bool _initialized;

		/// <summary>
		/// Registry of application contexts keyed by context name, shared by all the static helpers
		/// in this class.
		/// </summary>
		private static readonly Dictionary<string, ApplicationContext> _contexts = new Dictionary<string, ApplicationContext>();

		internal static ContainerKey ExtMagicKey = new ContainerKey();

		internal static ContainerKey LogMagicKey = new ContainerKey();

		internal static ContainerKey MagicKey = new ContainerKey();

		internal static AddinLoadContext _context;

		/// <summary>
		/// Cached path backing TempFolder; null means the next access creates a new directory.
		/// </summary>
		internal static string _tempFolder = null;

		private static ImageLibrary _imgLib;

		internal List<StandardEvent> _projectLoadEvents = new List<StandardEvent>();

		internal static bool AddinUnloading = false;

		private bool _isBatch = true;

		private QCServer _server;

		private ProjectApplicationAPI _projectApplicationApi;

		private EventObserver _eventObserver;

		/// <summary>
		/// Add-in class names whose assemblies CreateContainer scans for entity types.
		/// </summary>
		public static List<string> AddinsToReference = new List<string>();

		/// <summary>
		/// Cached by the WizardContainer getter; BetaPreferenceChange and Unload act only when it
		/// is set.
		/// </summary>
		private static UIContainer _wizardContainer = null;

		/// <summary>
		/// Assigned on the first WizardContainer access.
		/// </summary>
		internal static Pane WizardPane = null;

		internal static WizardLauncher WizardLauncher;
	}
}
