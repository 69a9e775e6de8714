/*
 * Hosts the extensions loaded for one product application and the simulation entities they create,
 * keyed by integer id. Initialize sets the manager and application API and must run before
 * StartApplication, which marks the context started and loads each definition flagged as loaded.
 * LoadExtension and UnloadExtension register and unregister an extension's wizards, applications
 * and object definitions and raise events. Entities pass through AddEntity and the RemoveEntity
 * family, which maintain the id dictionary and the running maximum id that NewId advances.
 * SaveToArray and LoadFromArray stream extension buffers, keeping those without a loaded extension
 * pending until LoadExtension applies them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Wizards;
using Melmedex.ACT.Debugger;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.ConnectionServices;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Remoting;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;
using Melmedex.Core.Locale;
using Melmedex.Utilities.Collections;
using Guid = System.Guid;
using File = System.IO.File;
using Wizard = Melmedex.ACT.Core.Wizards.Wizard;
using SimEntity = Melmedex.ACT.Core.SimData.SimEntity;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// Implements the interop interface, whose GetSimEntityById is forwarded explicitly further
    /// down so interface callers receive the entity typed as object.
    /// </summary>
    public class ApplicationContext : IApplicationContextInterop
    {
        /// <summary>
        /// Holds the combined handler list for ProjectLoaded; it is null while nobody is
        /// subscribed, which is why FireProjectLoaded tests it before invoking.
        /// </summary>
        private EventHandler _projectLoaded;

        /// <summary>
        /// Raised when the ACT application has been loaded or reloaded
        /// </summary>
        public event EventHandler ProjectLoaded
        {
            // Delegate.Combine builds a new delegate that includes the handler, and
            // Interlocked.Exchange stores it into the field; adding the same handler twice makes
            // it run twice per raise.
            add { System.Threading.Interlocked.Exchange(ref _projectLoaded, (EventHandler)Delegate.Combine(_projectLoaded, value)); }
            // Delegate.Remove drops the last occurrence of the handler; removing one never added
            // leaves the field unchanged, and removing the only one leaves it null.
            remove { System.Threading.Interlocked.Exchange(ref _projectLoaded, (EventHandler)Delegate.Remove(_projectLoaded, value)); }
        }

        /// <summary>
        /// Handler list behind ExtensionLoaded, raised by LoadExtension after the extension's
        /// wizards and applications are registered and before its UI set-up and init callback run.
        /// </summary>
        private EventHandler<ExtensionEventArgs> _extensionLoaded;

        /// <summary>
        /// Raised when an ACT extension has been loaded
        /// </summary>
        public event EventHandler<ExtensionEventArgs> ExtensionLoaded
        {
            add { System.Threading.Interlocked.Exchange(ref _extensionLoaded, (EventHandler<ExtensionEventArgs>)Delegate.Combine(_extensionLoaded, value)); }
            remove { System.Threading.Interlocked.Exchange(ref _extensionLoaded, (EventHandler<ExtensionEventArgs>)Delegate.Remove(_extensionLoaded, value)); }
        }

        /// <summary>
        /// Handler list behind ExtensionUnloaded, raised by UnloadExtension after the terminate
        /// callback and interface clearing but before the extension's entities are removed.
        /// </summary>
        private EventHandler<ExtensionEventArgs> _extensionUnloaded;

        /// <summary>
        /// Raised when an ACT extension has been unloaded
        /// </summary>
        public event EventHandler<ExtensionEventArgs> ExtensionUnloaded
        {
            add { System.Threading.Interlocked.Exchange(ref _extensionUnloaded, (EventHandler<ExtensionEventArgs>)Delegate.Combine(_extensionUnloaded, value)); }
            remove { System.Threading.Interlocked.Exchange(ref _extensionUnloaded, (EventHandler<ExtensionEventArgs>)Delegate.Remove(_extensionUnloaded, value)); }
        }

        /// <summary>
        /// Extension manager that created this context, it will be addition as "dependency" to tell
        /// all extension manager that the extension is used by an extension manager.
        /// </summary>
        public Manager Manager { get; protected set; }

        /// <summary>
        /// Indicate if the context is started
        /// i.e. the product used is ready and ACT can load the extensions.
        /// </summary>
        public bool Started { get; set; }

        /// <summary>
        /// Indicate if the context object is initialized
        /// </summary>
        protected bool Initialized { get; set; }

        /// <summary>
        /// Manage wizards loaded in the context
        /// </summary>
        public WizardsManager WizardsManager { get; private set; }

        /// <summary>
        /// Current wizard loaded
        /// </summary>
        public Wizard CurrentWizardLoaded { get; private set; }

        /// <summary>
        /// Mange custom applications
        /// </summary>
        public ApplicationsManager ApplicationsManager { get; private set; }

        /// <summary>
        /// Every entity created, registered or duplicated by this context, keyed by its Id;
        /// AddEntity fills it and each RemoveEntity variant drops the key. CreateDataModelEntity
        /// also reads it to keep generated captions unique.
        /// </summary>
        private readonly Dictionary<int, SimEntity> _simEntities = new Dictionary<int, SimEntity>();

        /// <summary>
        /// Loaded extensions in load order; LoadExtension appends, UnloadExtension removes, and
        /// Extensions exposes a read-only wrapper over this same list.
        /// </summary>
        private readonly List<Extension> _extensions = new List<Extension>();
        /// <summary>
        /// Saved extension buffers read from a project whose extension is not loaded yet.
        /// LoadExtension consumes a matching entry, and SaveToArray writes the remaining ones back
        /// so their data is kept across saves.
        /// </summary>
        private readonly List<NotLoadedPair> _bufferNotLoaded = new List<NotLoadedPair>();
        /// <summary>
        /// Last active object and location reported to each active-object callback, so a callback
        /// fires only when that pair changes; a null value records that the callback was last given
        /// no object.
        /// </summary>
        private readonly Dictionary<OnActiveObjectChanged, ObjectLocationPair> _activeObjects = new Dictionary<OnActiveObjectChanged, ObjectLocationPair>();

        /// <summary>
        /// Extension API object published through remoting by ConnectToServer or
        /// TryToConnectToServer.
        /// </summary>
        private ExtensionAPI _extAPI;

        public ApplicationContext()
        {
            Started = false;
            Initialized = false;
            // The client service is static and shared by all contexts; when one already exists, it
            // is pointed at the most recently constructed context.
            if(_clientService!=null)
                _clientService.SetApplicationContext(this);
            _debugger = null;
        }

        /// <summary>
        /// True while at least one project buffer is waiting for its extension to be loaded.
        /// </summary>
        internal bool HasPendingBuffers
        {
            get { return _bufferNotLoaded.Any(); }
        }

        public ExtensionManager ExtensionManager
        {
            // Null until Initialize or UpdateManager sets a Manager; LoadExtension returns early
            // while this is null.
            get { return Manager == null ? null : Manager.ExtensionManager; }
        }

        internal int NewId
        {
            // Pre-increments the shared counter, so with _idMax at 5 it returns 6 and leaves 6
            // stored. Because AddEntity raises the counter to every registered entity and property
            // id, fresh ids do not collide with ids already added here.
            get
            {
                _idMax++;
                return _idMax;
            }
        }

        /// <summary>
        /// Raised only when at least one handler is subscribed; handlers run synchronously on the
        /// caller's thread in subscription order.
        /// </summary>
        internal void FireProjectLoaded()
        {
            if (_projectLoaded != null)
                _projectLoaded(this, new EventArgs());
        }

        /// <summary>
        /// Field-like event, unlike the three above; only FireExtensionsReloaded raises it.
        /// </summary>
        public event EventHandler ExtensionsReloaded;

        internal void FireExtensionsReloaded()
        {
            if (ExtensionsReloaded != null)
                ExtensionsReloaded(this, new EventArgs());
        }

        internal void FireExtensionLoaded(IExtension extension)
        {
            if (_extensionLoaded != null)
                _extensionLoaded(this, new ExtensionEventArgs(extension));
        }

        internal void FireExtensionUnloaded(IExtension extension)
        {
            if (_extensionUnloaded != null)
                _extensionUnloaded(this, new ExtensionEventArgs(extension));
        }

        internal bool IsExtensionUsed(IDefinitionIdentifier identifier)
        {
            // Matching uses IsEqual with both flags true, the same test UnloadExtension applies;
            // an identifier with no loaded extension reports false rather than throwing.
            Extension ext = _extensions.FirstOrDefault(o => o.Identifier.IsEqual(identifier, true, true));
            if (ext == null)
                return false;
            return ext.Used;
        }

        /// <summary>
        /// Return the path to the ACT API file used for ACT scripting.
        /// </summary>
        /// <returns></returns>
        public virtual string GetAPIFilePath(bool testMode = false)
        {
            string apiFilesPath;
            // Outside test mode the files live in an apis folder under the install folder, so with
            // Name "Foo" the result ends in apis/Foo.py. Test mode instead climbs three levels up
            // from the working directory before entering apis.
            if (!testMode)
                apiFilesPath = Path.Combine(ACTAppConfiguration.ACTInstallFolder, "apis");
            else
                apiFilesPath = Path.Combine(Directory.GetCurrentDirectory(), "..", "..", "..", "apis");
            string apiFilePath = Path.Combine(apiFilesPath, String.Format("{0}.py", Name));
            return apiFilePath;
        }

        /// <summary>
        /// Return the path where the ACT libraries are located.
        /// </summary>
        /// <returns></returns>
        public virtual string GetLibrariesPath()
        {
            // Returns the per-application folder libraries/<Name> under the install folder;
            // whether the folder exists is not checked.
            string actPath = ACTAppConfiguration.ACTInstallFolder;
            return Path.Combine(actPath, "libraries", Name);
        }

        /// <summary>
        /// Load an extension in this context
        /// </summary>
        /// <param name="definition"></param>
        public virtual void LoadExtension(IExtensionDefinition definition)
        {
            // Loading is silently skipped until a manager is set and StartApplication has marked
            // the context started.
            if (ExtensionManager == null)
                return;
            if (!Started)
                return;
            // The duplicate check uses IsEqual with both flags false, which differs from the flags
            // used by IsExtensionUsed and UnloadExtension; a match logs an error and nothing is
            // loaded.
            bool loaded = _extensions.Any(ext => ext.Identifier.IsEqual(definition.Identifier, false, false));
            if (loaded)
            {
                string message = Message.Format("Extension {0} already loaded for context {1}.", definition.Name, ApplicationAPI.ContextName);
                Log.WriteError(message);
                return;
            }
            try
            {
                IDefinitionIdentifier identifier = definition.Identifier;
                IExtensionInternal extInt = ExtensionManager.CreateExtension(ApplicationAPI.ContextName, definition);
                // A null or non-Extension result is turned into an exception so the catch below
                // logs the failure with the definition name.
                if (extInt == null)
                    throw new Exception();
                Extension ext = extInt as Extension;
                if (ext == null)
                    throw new Exception();
                // Added before any registration step runs, so from here on the extension is listed
                // even if a later step throws into the catch.
                _extensions.Add(ext);
                // Masked definitions load without a log line.
                if (!definition.Masked)
                    Log.WriteMessage(Message.Format("Extension {0} loaded for context {1}.", definition.Name, ApplicationAPI.ContextName));
                foreach (WizardDefinition wizard in ext.WizardDefinitions)
                    WizardsManager.RegisterWizardDefinition(wizard);
                foreach (ApplicationDefinition application in ext.ApplicationDefinitions)
                    ApplicationsManager.RegisterApplicationDefinition(application);
                FireExtensionLoaded(ext);
                // UI set-up runs only when the application is not in batch mode.
                if (!ApplicationAPI.IsBatch)
                    ApplicationAPI.InitUIForExtension(ext);
                // The init callback receives the context name and runs after registration, the
                // loaded event and UI set-up.
                if (ext.Interface.OnInitCallback != null)
                    ext.Interface.OnInitCallback.Invoke(ApplicationAPI.ContextName);
                // Picks the first pending buffer whose saved identifier this extension equals or
                // is newer than, so data saved by an older version of the extension is applied to
                // a newer one. The entry is then removed, so it is applied once and not written
                // again by SaveToArray.
                int indexOfUnloadedExtension = _bufferNotLoaded.FindIndex(obj => identifier.IsEqualOrNewer(obj.Identifier, false));
                if (indexOfUnloadedExtension >= 0)
                {
                    byte[] buffexToLoad = _bufferNotLoaded[indexOfUnloadedExtension].Buffer;
                    ext.LoadFromBuffer(buffexToLoad);
                    _bufferNotLoaded.RemoveAt(indexOfUnloadedExtension);
                }
            }
            catch (Exception ex)
            {
                string message = Message.Format("Can not load extension {0} for context {1}.", definition.Name, ApplicationAPI.ContextName);
                Log.WriteError(message, ex, LogMessageVisibility.Always);
            }
        }

        /// <summary>
        /// Unload an extension previously loaded in this context
        /// </summary>
        /// <param name="identifier"></param>
        public virtual void UnloadExtension(IDefinitionIdentifier identifier)
        {
            // An identifier with no loaded extension makes the call a no-op.
            int indexOfExtension = _extensions.FindIndex(o => o.Identifier.IsEqual(identifier, true, true));
            if (indexOfExtension < 0)
                return;
            Extension ext = _extensions[indexOfExtension];
            // Unregistration runs roughly in reverse of LoadExtension: object definitions,
            // wizards, applications, then the terminate callback with the context name.
            foreach (SimDataDefinition objectDefinition in ext.SimulationDataManager.ObjectDefinitions)
                ApplicationAPI.ObjectManager.UnregisterObjectDefinition(objectDefinition);
            foreach (WizardDefinition wizard in ext.WizardDefinitions)
                WizardsManager.UnregisterWizardDefinition(wizard);
            foreach (ApplicationDefinition application in ext.ApplicationDefinitions)
                ApplicationsManager.UnregisterApplicationDefinition(application);
            if (ext.Interface.OnTerminateCallback != null)
                ext.Interface.OnTerminateCallback.Invoke(ApplicationAPI.ContextName);
            ext.Interface.Clear();
            FireExtensionUnloaded(ext);
            // Entities are removed while the extension's data manager is still intact, since
            // RemoveEntity goes through it; the extension's own CleanUp comes last, after it
            // leaves the list.
            RemoveEntititesForExtension(ext);
            _extensions.RemoveAt(indexOfExtension);
            ext.CleanUp();
        }

        /// <summary>
        /// Register a custom ACT application (an application in the product)
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public virtual CustomApplicationContext RegisterCustomApplication(ApplicationAPI application)
        {
            // The application is added to the repository first, then wrapped in a child context
            // initialized with this context's Manager and registered with that Manager; the new
            // context is not started here.
            ApplicationRepository.RegisterApplication(application);
            CustomApplicationContext context = new CustomApplicationContext(this);
            context.Initialize(Manager, application);
            Manager.RegisterContext(context);
            return context;
        }

        /// <summary>
        /// Unregister a custom ACT application
        /// </summary>
        /// <param name="application"></param>
        public virtual void UnregisterCustomApplication(ApplicationAPI application)
        {
            // Removes the repository entry and unregisters the context the application points to;
            // the child context's CleanUp is not called here.
            ApplicationRepository.UnregisterApplication(application);
            Manager.UnregisterContext(application.ApplicationContext);
        }
#region -------------------------------------------------------
#region Extensions
        /// <summary>
        /// Highest id seen so far for entities and properties; it only grows, through UpdateMaxId
        /// or NewId, and nothing here resets it, so ids are not reused after removals.
        /// </summary>
        private int _idMax;

        /// <summary>
        /// Virtual so a derived context can supply its own Extension; this one passes false as the
        /// constructor's third argument.
        /// </summary>
        internal virtual Extension CreateExtension(ExtensionReader extReader)
        {
            return new Extension(this, extReader, false);
        }

        internal void UpdateMaxId(int id)
        {
            // Keeps the maximum: UpdateMaxId(3) after 5 leaves 5, while UpdateMaxId(9) sets 9.
            if (id > _idMax)
                _idMax = id;
        }

        /// <summary>
        /// Indicate if the scripts are run in debug mode
        /// </summary>
        public virtual bool DebugMode
        {
            get
            {
                // The environment variable set to exactly "1" forces debug mode regardless of
                // preferences; any other value, or none, defers to the preference service.
                string env = Environment.GetEnvironmentVariable("PRIREZA_SCRIPT_DEBUG");
                if (env != null && env == "1")
                    return true;
                else
                {
                    IExtensionsPreferences preferences = this.Manager.GetPreferenceService();
                    // A missing preference service means debug mode is off.
                    return preferences != null && preferences.GetDebugModeStatus();
                }
            }
        }

        /// <summary>
        /// Name of the application
        /// </summary>
        public string Name
        {
            get { return ApplicationAPI.ContextName; }
        }

        /// <summary>
        /// List of extensions loaded in this context
        /// </summary>
        public IList<Extension> Extensions
        {
            // AsReadOnly wraps the live list, so the view reflects later loads and unloads; code
            // that unloads while iterating copies it first, as Reset and CleanUp do.
            get { return _extensions.AsReadOnly(); }
        }

        /// <summary>
        /// The application object from the product. The application object depends of the product,
        /// there is not an API supported by all products, so the access for loading extensions in 
        /// this context need some product dependent interaction.
        /// </summary>
        public ApplicationAPI ApplicationAPI { get; protected set; }

        /// <summary>
        /// Return all the object definitions of all extensions loaded in this context
        /// </summary>
        public IEnumerable<SimDataDefinition> ObjectDefinitions
        {
            // Lazily evaluated, so each enumeration reflects the extensions loaded at that moment.
            get { return _extensions.SelectMany(ext => ext.SimulationDataManager.ObjectDefinitions); }
        }
#endregion  /*Extensions*/
#region Initialization
        /// <summary>
        /// This method have to be call before using this object. It will initalization
        /// the ApplicationsManager and the WizardsManager
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="applicationApi"></param>
        public virtual void Initialize(Manager manager, ApplicationAPI applicationApi)
        {
            // These assignments must precede StartApplication, which returns without loading
            // anything until Initialized is true.
            Manager = manager;
            ApplicationAPI = applicationApi;
            ApplicationsManager = new ApplicationsManager(this);
            WizardsManager = new WizardsManager(this);
            Initialized = true;
            ApplicationAPI.ActiveObjectChanged += ApplicationApiOnActiveObjectChanged;
        }

        /// <summary>
        /// Load all extensions that are asked to be loaded after an ACT application is started.
        /// </summary>
        public virtual void StartApplication()
        {
            // Returns when not initialized, already started, or without a manager, so a second
            // call does not load extensions twice.
            if (!Initialized || Started || Manager == null)
                return;
            // Started is set before the loop because LoadExtension itself returns immediately
            // while Started is false.
            Started = true;
            IEnumerable<IExtensionDefinition> definitions =
                ExtensionHelper.ExtensionDefinitions(ExtensionManager).Where(definition => definition.Loaded);
            foreach (IExtensionDefinition definition in definitions)
                LoadExtension(definition);
        }
#endregion /*Initialization*/
#region ExtensionMethods
        /// <summary>
        /// Reload all extensions at runtime
        /// </summary>
        public virtual void Reset()
        {
            if (!Initialized || !Started)
                return;
            // Readers are copied to a separate list first: UnloadExtension removes from the list
            // behind Extensions, and iterating the live wrapper while it shrinks would throw.
            // Reloading by each reader's definition attempts the same set in the original order,
            // each passing LoadExtension's pending-buffer check again.
            List<ExtensionReader> extensions = Extensions.Select(ext => ext.Reader).ToList();
            foreach (ExtensionReader reader in extensions)
                UnloadExtension(reader.Definition.Identifier);
            foreach (ExtensionReader reader in extensions)
                LoadExtension(reader.Definition);
        }

        /// <summary>
        /// Event handler called by the application when the active object in the product has
        /// changed. It uses to activate the menus and toolbars and to fire the callbacks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ApplicationApiOnActiveObjectChanged(object sender, EventArgs eventArgs)
        {
            // For each loaded extension, refreshes its toolbar entry states and then notifies its
            // active-object callbacks.
            foreach (Extension ext in Extensions)
            {
                foreach (ToolbarFactoryEntry factory in ext.Interface.FactoryEntries)
                {
                    // An entry starts enabled and stays so unless a definition whose Name equals
                    // the entry's ObjectName refuses CanAdd for the current active object; an
                    // entry with no matching definition is always enabled.
                    bool enabled = true;
                    foreach (SimDataDefinition definition in ext.SimulationDataManager.ObjectDefinitions)
                    {
                        if (definition.Name == factory.ObjectName)
                        {
                            IApplicationObject applicationObject =
                                ApplicationAPI.GetActiveApplicationObject(ext, definition.TargetObjectIdentifier, out ObjectLocationEnum location);
                            if (!definition.CanAdd(applicationObject, location))
                            {
                                enabled = false;
                                break;
                            }
                        }
                    }
                    factory.Entry.Enabled = enabled;
                }
                // fire the callbacks registered for the active object
                foreach (OnActiveObjectChanged callback in ext.Interface.OnActiveObjectChangeCallbackList)
                {
                    // TryGetValue leaves objLocPair null both for a callback never seen and for
                    // one whose last notification carried no object.
                    _activeObjects.TryGetValue(callback, out ObjectLocationPair objLocPair);
                    IApplicationObject newObj = ApplicationAPI.GetActiveApplicationObject(ext, callback.ObjectIdentifier, out ObjectLocationEnum newObjLocation);
                    // Nothing active now and nothing reported last time, so the callback is not
                    // invoked.
                    if (newObj == null && objLocPair == null)
                        continue;
                    if (newObj == null)
                    {
                        // The active object disappeared: the callback gets null with MainObject as
                        // location, and the cache records null so later empty states stay silent.
                        callback.Invoke(null, ObjectLocationEnum.MainObject);
                        _activeObjects[callback] = null;
                    }
                    else
                    {
                        // Fires when there was no previous object, when AreEqual reports a
                        // different object, or when only the location changed; the same object at
                        // a new location still fires. The cache keeps the application object,
                        // while the callback receives its DataModelObject.
                        if (objLocPair == null || !newObj.AreEqual(objLocPair.Object) || objLocPair.Location != newObjLocation)
                        {
                            callback.Invoke(newObj.DataModelObject, newObjLocation);
                            _activeObjects[callback] = new ObjectLocationPair(newObjLocation, newObj);
                        }
                    }
                }
            }
        }
#endregion /*ExtensionMethods*/
#region EntityMethods
        internal void RegisterEntity(SimEntity entity)
        {
            try
            {
                // Marks the entity as resumed, then binds it to an application object that already
                // exists rather than creating one.
                entity.IsResume = true;
                ApplicationAPI.ObjectManager.BindEntityWithExistingObject(entity);
                AddEntity(entity);
                entity.OnInit();
            }
            catch (Exception ex)
            {
                // Any failure in binding, adding or OnInit rolls the entity back through
                // RemoveEntity without calling OnRemove, and the error is logged instead of
                // rethrown.
                RemoveEntity(entity);
                Log.WriteError(ex, LogMessageVisibility.Always);
            }
        }

        /// <summary>
        /// Create a new simulation entity for this context.
        /// </summary>
        /// <param name="definition"></param>
        /// <param name="parentObj"></param>
        /// <param name="ignoreCanAdd"></param>
        /// <returns></returns>
        public SimEntity CreateEntity(SimDataDefinition definition, object parentObj = null, bool ignoreCanAdd = false)
        {
            if (definition == null)
                return null;
            // validate the rules
            IApplicationObject dataModelObject;
            ObjectLocationEnum location;
            // With a parent object the target is resolved relative to it; otherwise the
            // application's active object is used. Either lookup also yields the location that
            // CanAdd and binding receive.
            if (parentObj != null)
                dataModelObject = ApplicationAPI.GetApplicationObject(definition.Extension, parentObj, false, definition.TargetObjectIdentifier, out location);
            else
                dataModelObject = ApplicationAPI.GetActiveApplicationObject(definition.Extension, definition.TargetObjectIdentifier, out location);
            // Returns null when the definition's rules refuse the target, unless ignoreCanAdd
            // bypasses the check.
            if (!ignoreCanAdd && !definition.CanAdd(dataModelObject, location))
                return null;
            // now create an entity
            SimEntity entity = definition.Extension.SimulationDataManager.CreateObject(definition);
            try
            {
                // Binding creates a new application object under the resolved target.
                ApplicationAPI.ObjectManager.BindEntityWithNewObject(entity, dataModelObject, location);
            }
            catch (Exception ex)
            {
                string message = Message.Format("Unable to create simulation entity {0}.", definition.Name);
                Log.WriteError(message, ex, LogMessageVisibility.Always);
                // On failure the entity is removed from its data manager; it was never added to
                // this context's dictionary, so nothing else needs undoing.
                definition.Extension.SimulationDataManager.RemoveObject(entity);
                return null;
            }
            // The entity is registered and initialized before it becomes the active object and
            // announces its change.
            AddEntity(entity);
            entity.OnAdd();
            entity.OnInit();
            entity.ApplicationEntity.SetAsActiveObject();
            entity.ApplicationEntity.NotifyChange();
            return entity;
        }

        public DataModelUserObject CreateDataModelEntity(DataModelInstance dataModel, DataModelUserObject parentObject, UserObjectDefinition definition, string caption=null, bool ignoreCanAdd = false)
        {
            if (definition == null)
                return null;
            // validate the rules
            IApplicationObject dataModelObject = null;
            // No application object is resolved here, so CanAdd always sees a null object at the
            // SubObject location.
            ObjectLocationEnum location = ObjectLocationEnum.SubObject;
            if (!ignoreCanAdd && !definition.CanAdd(dataModelObject, location))
                return null;
            // now create an entity
            DataModelUserObject entity = dataModel.CreateObject(definition);
            // A null parent leaves the new object without a parent.
            if (parentObject != null)
                parentObject.AddChild(entity);
            // Binds to a new user-object wrapper with no data model object.
            entity.BindWithApplication(new CustomApplication.UserObject(entity), null); // data model object not defined
            // create a name for the object: caption is unique
            if (caption != null)
                entity.Caption = caption;
            else
            {
                // Auto-naming appends a counter starting at 2 until no registered entity has the
                // caption; with "Item" and "Item2" taken, the object becomes "Item3". A caption
                // passed in is used as given without this check.
                string oldCaption = entity.Caption;
                int i = 1;
                while (_simEntities.Values.Any(e => e.Caption == entity.Caption))
                {
                    i++;
                    entity.Caption = oldCaption + i.ToString();
                }
            }
            // finish the initialization
            AddEntity(entity);
            entity.OnAdd();
            entity.OnInit();
            // The data model is notified last, after the entity is registered and initialized.
            dataModel.OnObjectCreated(entity);
            return entity;
        }

        /// <summary>
        /// Create a new entity and link it with an existing application object
        /// </summary>
        /// <param name="definition"></param>
        /// <param name="appObj"></param>
        /// <returns></returns>
        public virtual SimEntity CreateEntityUsingApplicationObject(SimDataDefinition definition, object appObj)
        {
            // Unlike CreateEntity, no CanAdd check runs, a bind failure is not caught, and the
            // entity is not made active.
            if (definition == null)
                return null;
            SimEntity entity = definition.Extension.SimulationDataManager.CreateObject(definition);
            ApplicationAPI.ObjectManager.BindEntityWithExistingObject(entity, appObj);
            AddEntity(entity);
            entity.OnAdd();
            entity.OnInit();
            entity.ApplicationEntity.NotifyChange();
            return entity;
        }

        public virtual SimEntity DuplicateEntity(SimEntity entity, object appObj)
        {
            // create entity
            SimDataManager manager = entity.Extension.SimulationDataManager;
            SimEntity clone;
            // Definition-based entities are created by type and name through the data manager;
            // others copy name, caption, version and their custom properties by hand.
            if (entity.BasedOnDefinition)
                clone = manager.CreateObject(entity.GetType(), entity.Name);
            else
            {
                clone = manager.CreateObject(entity.GetType());
                clone.Name = entity.Name;
                clone.Caption = entity.Caption;
                clone.Version = entity.Version;
                clone.DuplicateProperties(entity); // custom Simproperties does not need a definition
            }
            
            if (clone == null)
                return null;
            // Copies data from the source after creation; the clone is then treated as resumed and
            // bound to the given existing application object before the usual add and init
            // callbacks, followed by OnDuplicate.
            clone.CopyFrom(entity, true, false);
            clone.InitParent();
            clone.IsResume = true;
            ApplicationAPI.ObjectManager.BindEntityWithExistingObject(clone, appObj);
            AddEntity(clone);
            clone.OnAdd();
            clone.OnInit();
            clone.OnDuplicate();
            return clone;
        }

        public virtual void RemoveEntity(SimEntity entity)
        {
            // This overload skips OnRemove, which suits rollback and teardown paths such as
            // RegisterEntity, RemoveAllEntities and RemoveEntititesForExtension.
            RemoveEntity(entity, false);
        }
        /// <summary>
        /// Remove a simulation entity
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="callRemove"></param>
        public virtual void RemoveEntity(SimEntity entity, bool callRemove)
        {
            // Order: hide, optional OnRemove, drop from the data manager, unbind from the
            // application object, clean up, then drop the id; removing an id absent from the
            // dictionary is harmless.
            entity.OnHide();
            if (callRemove)
                entity.OnRemove();
            SimDataManager manager = entity.Extension.SimulationDataManager;
            manager.RemoveObject(entity);
            ApplicationAPI.ObjectManager.UnbindEntity(entity);
            entity.CleanUp();
            _simEntities.Remove(entity.Id);
        }

        /// <summary>
        /// Same sequence as RemoveEntity except the data manager is not touched, and OnRemove runs
        /// by default.
        /// </summary>
        public virtual void RemoveDataModelUserObject(SimEntity entity, bool callRemove = true)
        {
            entity.OnHide();
            if (callRemove)
                entity.OnRemove();
            ApplicationAPI.ObjectManager.UnbindEntity(entity);
            entity.CleanUp();
            _simEntities.Remove(entity.Id);
        }
        private void RemoveAllEntities()
        {
            // Snapshot first, since each RemoveEntity deletes from the dictionary being
            // enumerated.
            List<SimEntity> entities = _simEntities.Values.ToList();
            entities.ForEach(RemoveEntity);
        }

        private void RemoveEntititesForExtension(Extension extension)
        {
            // Snapshot for the same reason: RemoveEntity removes each object from this data
            // manager while the loop runs.
            List<SimEntity> entities = extension.SimulationDataManager.AllCreatedObjects.ToList();
            entities.ForEach(RemoveEntity);
        }

        private void AddEntity(SimEntity entity)
        {
            // Dictionary.Add throws ArgumentException on an id already present, so an entity
            // cannot be registered twice; the counter is then raised to the entity id and every
            // property id.
            _simEntities.Add(entity.Id, entity);
            UpdateMaxId(entity.Id);
            entity.AllProperties.ForEach(o => UpdateMaxId(o.Id));
        }

        /// <summary>
        /// List of all simulation entities.
        /// </summary>
        public IEnumerable<SimEntity> AllSimEntities
        {
            get { return _simEntities.Values.AsEnumerable(); }
        }

        /// <summary>
        /// Get a simulation entity using its unique identifier.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public SimEntity GetSimEntityById(int id)
        {
            // Returns null for an unknown id instead of throwing.
            if (!_simEntities.ContainsKey(id))
                return null;
            return _simEntities[id];
        }

        object IApplicationContextInterop.GetSimEntityById(int id)
        {
            return GetSimEntityById(id);
        }

        /// <summary>
        /// Get all simulation entities using its name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IEnumerable<SimEntity> GetSimEntitiesByName(string name)
        {
            // Lazy and possibly empty; several entities may share a name.
            return _simEntities.Where(o => o.Value.Name == name).Select(o => o.Value);
        }

        /// <summary>
        /// Get all simulation entities following then type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public IEnumerable<T> GetSimEntities<T>() where T : SimEntity
        {
            // Includes subclasses of T, since the filter tests with is.
            return _simEntities.Where(o => o.Value is T).Select(o => o.Value).Cast<T>();
        }
        /// <summary>
        /// Get all definitions following then type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public IEnumerable<SimDataDefinition> GetObjectDefinitions<T>() where T : SimEntity
        {
            Type type = typeof(T);
            // Exact type match: definitions whose ObjectType is a subclass of T are not returned,
            // unlike GetSimEntities.
            return _extensions.SelectMany(ext => ext.SimulationDataManager.ObjectDefinitions.Where(o => o.ObjectType == type));
        }

        /// <summary>
        /// Get all definitions with following then an extension and a type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="extention"></param>
        /// <returns></returns>
        public IEnumerable<SimDataDefinition> GetObjectDefinitions<T>(Extension extention) where T : SimEntity
        {
            Type type = typeof(T);
            return extention.SimulationDataManager.ObjectDefinitions.Where(o => o.ObjectType == type);
        }
        /// <summary>
        /// Get a definition following an extension and a definition name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="extension"></param>
        /// <param name="definitionName"></param>
        /// <returns></returns>
        public SimDataDefinition GetObjectDefinition<T>(Extension extension, string definitionName) where T : SimEntity
        {
            Type type = typeof(T);
            // SingleOrDefault returns null when nothing matches and throws
            // InvalidOperationException when more than one definition shares the name and type.
            return extension.SimulationDataManager.ObjectDefinitions.SingleOrDefault(o => o.Name == definitionName && o.ObjectType == type);
        }
#endregion /*EntityMethods*/
#endregion

#region Save/Resume
#region Save
        /// <summary>
        /// Save a project to an array
        /// </summary>
        /// <returns></returns>
        public byte[] SaveToArray()
        {
            // Stream layout: an int marker of -2, the object manager's own data written through a
            // BinaryWriter, an int count of loaded plus pending extensions, then for each its
            // serialized identifier string and byte buffer. LoadFromArray reads back in this
            // order.
            BinaryFormatter formatter = new BinaryFormatter();
            //binary formatter used in place of serializer to bypass the issue with throwing an error when the project or library names change 
            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

            MemoryStream memStream = new MemoryStream();
            try
            {
                // save version
                formatter.Serialize(memStream, -2);

                // save application
                BinaryWriter w = new BinaryWriter(memStream);
                ApplicationAPI.ObjectManager.Save(w);

                // save not loaded extensions (plus extensions)
                int count = Extensions.Count;
                // Pending buffers are counted and written after the loaded extensions, so data for
                // extensions that are not loaded survives a save and reload.
                count += _bufferNotLoaded.Count;
                formatter.Serialize(memStream, count);

                // save extension 
                foreach (Extension ext in Extensions)
                {
                    formatter.Serialize(memStream, ext.Identifier.Serialize());
                    // Each loaded extension serializes its own state into a buffer.
                    byte[] buf = ext.SaveToBuffer();
                    formatter.Serialize(memStream, buf);
                }
                // Pending buffers are written back unchanged with their original identifiers.
                foreach (NotLoadedPair pair in _bufferNotLoaded)
                {
                    formatter.Serialize(memStream, pair.Identifier.Serialize());
                    formatter.Serialize(memStream, pair.Buffer);
                }
            }
            // Old project format 
            catch (SerializationException)
            {}
            // A SerializationException above is swallowed, and the bytes written before it are
            // still returned.
            byte[] buffer = memStream.ToArray();
            memStream.Close();
            return buffer;
        }
#endregion /*Save*/
#region Resume
        /// <summary>
        /// Resume a project from an array
        /// </summary>
        /// <returns></returns>
        public void LoadFromArray(byte[] buffer)
        {
            // Previous pending buffers are discarded; loaded extensions are not unloaded.
            _bufferNotLoaded.Clear();
            MemoryStream memStream = new MemoryStream(buffer);
            // The streaming context carries this instance, so objects being deserialized can reach
            // it.
            StreamingContext context = new StreamingContext(StreamingContextStates.All, this);
            BinaryFormatter formatter = new BinaryFormatter(null, context);
            //binary formatter used in place of serializer to bypass the issue with throwing an error when the project or library names change 
            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            // add this line to bypass the issue with omega library
            formatter.Binder = new ActSerializationBinder();
            try
            {
                int version = 0;
                // The first value doubles as a format marker: a negative value is a version, so -2
                // gives version 2 with object manager data and the real count following. A
                // non-negative value means version 0 with no object manager data, and the value
                // itself is the extension count.
                int count = (int)formatter.Deserialize(memStream);
                if(count < 0)
                    version = -count;
                if(version > 0)
                {
                    // resume application
                    BinaryReader r = new BinaryReader(memStream);
                    ApplicationAPI.ObjectManager.Resume(r);
                    count = (int)formatter.Deserialize(memStream);
                }
                // loaded and unloaded extensions
                for (int i = 0; i < count; i++)
                {
                    string extIdSerialized = (string)formatter.Deserialize(memStream);
                    byte[] extBuf = (byte[])formatter.Deserialize(memStream);
                    DefinitionIdentifier id = new DefinitionIdentifier();
                    // Identifiers from versions below 2 are read as names; newer ones use the full
                    // serialized form.
                    if(version < 2)
                        id.InitializeFromName(extIdSerialized);
                    else
                        id.Deserialize(extIdSerialized);
                    // A loaded extension whose identifier equals or is newer than the saved one
                    // receives the buffer directly.
                    Extension ext = Extensions.FirstOrDefault(ex => ex.Identifier.IsEqualOrNewer(id, false));
                    if (ext != null)
                        ext.LoadFromBuffer(extBuf);
                    else
                    {
                        // Otherwise a temporary extension loads the buffer so its objects' ids
                        // raise the max id, keeping NewId clear of them, and the raw buffer waits
                        // as pending until a matching extension loads.
                        ext = new Extension(this);
                        ext.LoadFromBuffer(extBuf);
                        ext.SimulationDataManager.UpdateMaxIdFromTmpObjects();
                        NotLoadedPair pair = new NotLoadedPair(id, extBuf);
                        _bufferNotLoaded.Add(pair);
                    }
                }
            }
            // Old project format 
            catch (SerializationException)
            {}
            // A SerializationException ends reading quietly; extensions processed before it keep
            // their loaded state and pending entries.
            memStream.Close();
        }

        internal void AddNotLoadedBuffer(DefinitionIdentifier id, byte[] buf)
        {
            // Same path as the unmatched branch of LoadFromArray: ids are reserved from the
            // buffer's objects before it is queued as pending.
            Extension ext = new Extension(this);
            ext.LoadFromBuffer(buf);
            ext.SimulationDataManager.UpdateMaxIdFromTmpObjects();
            NotLoadedPair pair = new NotLoadedPair(id, buf);
            _bufferNotLoaded.Add(pair);
        }
#endregion /*Resume*/
#endregion /*Save/Resume*/

        #region Init/CleanUP
        public void CleanUp()
        {
            // Entities are removed before extensions unload, so RemoveEntity still finds each
            // entity's data manager; the extension list is copied because UnloadExtension shrinks
            // it.
            RemoveAllEntities();
            Extensions.ToList().ForEach(o => UnloadExtension(o.Identifier));
            _activeObjects.Clear();
            WizardsManager.CleanUp();
            // Handlers are detached only when an application API was set; removing a handler that
            // was never attached has no effect.
            if (ApplicationAPI != null)
            {
                ApplicationAPI.ActiveObjectChanged -= ApplicationApiOnActiveObjectChanged;
                ApplicationAPI.BeforeCBCalled -= OnBeforeCBCalled;
                ApplicationAPI.AfterCBCalled -= OnAfterCBCalled;
            }
        }
        #endregion /*Init/CleanUp*/

        /// <summary>
        /// Saved state for an extension that is not loaded: the identifier it was saved with and
        /// its raw buffer.
        /// </summary>
        private class NotLoadedPair
        {
            public readonly IDefinitionIdentifier Identifier;
            public readonly byte[] Buffer;

            public NotLoadedPair(IDefinitionIdentifier identifier, byte[] buffer)
            {
                Identifier = identifier;
                Buffer = buffer;
            }
        }
        /// <summary>
        /// Value stored in _activeObjects: the last object and location a callback was given.
        /// </summary>
        private class ObjectLocationPair
        {
            public readonly ObjectLocationEnum Location;
            public readonly IApplicationObject Object;

            public ObjectLocationPair(ObjectLocationEnum location, IApplicationObject obj)
            {
                Location = location;
                Object = obj;
            }
        }

        /// <summary>
        /// Arguments of the events raised when an extension is loaded or unloaded
        /// </summary>
        public class ExtensionEventArgs : EventArgs
        {
            /// <summary>
            /// The extension that was loaded or unloaded.
            /// </summary>
            public IExtension Extension { get; set; }

            public ExtensionEventArgs(IExtension extension)
            {
                Extension = extension;
            }
        }

        #region ApplicationContextAsAServer
        public virtual void UpdateManager(Manager manager)
        {
            // Replacing the manager changes what ExtensionManager and DebugMode consult;
            // extensions already loaded stay loaded.
            Manager = manager;
        }
        public Remoting.Services Client { get; private set; }

        public void ConnectToServer(String id, string uri, Type type)
        {
            // A no-op while a client exists; DisconnectFromServer clears it so a new connection
            // can be made.
            if (Client == null)
            {
                // The registration name joins the caller's id and this context's Name with an
                // underscore, and the extension API object is published under the type's short
                // name.
                Client = Remoting.Services.CreateServices(uri, id + "_" + Name, false);
                _extAPI = ApplicationAPI.GetExtensionApi(null);
                RemotingServices.Marshal(_extAPI, type.Name, type);
                Client.ServiceRegistration.RegisterService(id + "_" + Name, type, Client.RemotingServerUri.ToString());
            }
        }

        public void DisconnectFromServer()
        {
            if (Client != null)
            {
                // Disposing the client and nulling it lets a later connect call build a fresh one.
                Client.Dispose();
                Client = null;
            }
        }

        private string GetProcessName(System.Diagnostics.Process p)
        {
            string processName = "";
            // On Unix the name comes from /proc/<pid>/cmdline, keeping the text before the first
            // whitespace; elsewhere ProcessName is used.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                StreamReader br = new StreamReader(String.Format("/proc/{0}/cmdline", p.Id));
                processName = br.ReadToEnd().Split()[0].Trim();
                br.Close();
            }
            else
                processName = p.ProcessName;
            return processName;
        }

        private System.Diagnostics.Process GetParentProcess(System.Diagnostics.Process p)
        {
            System.Diagnostics.Process parent;
            // Parent lookup is platform specific: /proc on Unix, a helper elsewhere.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                parent = GetParentProcessLinux(p);
            else
                parent = GetParentProcessWindows(p);
            return parent;
        }

        System.Diagnostics.Process GetParentProcessWindows(System.Diagnostics.Process process)
        {
            System.Diagnostics.Process parent = WindowsProcessHelper.GetParentProcess(process);
            return parent;
        }

        System.Diagnostics.Process GetParentProcessLinux(System.Diagnostics.Process process)
        {
            System.Diagnostics.Process parent = null;
            StreamReader br = new StreamReader(String.Format("/proc/{0}/status", process.Id));
            String curLine = "";
            // Scans /proc/<pid>/status for the PPid line and takes its second token; a parent id
            // of 0 or a missing line yields null, which ends the ancestor walk.
            while ((curLine = br.ReadLine()) != null)
            {
                if (curLine.StartsWith("PPid:"))
                {
                    int parentId = Convert.ToInt32(curLine.Split()[1].Trim());
                    if (parentId > 0)
                        parent = System.Diagnostics.Process.GetProcessById(parentId);
                    break;
                }
            }
            br.Close();
            return parent;
        }

        public int GetAppLauncherProcessId()
        {
            Set<System.Diagnostics.Process> processIds = new Set<System.Diagnostics.Process>();
            int appLauncherProcessId = -1;
            // Walks from the current process's parent upward until no parent is found, the
            // launcher name appears in a process name, or a process already in the set turns up
            // again.
            for (System.Diagnostics.Process p = GetParentProcess(System.Diagnostics.Process.GetCurrentProcess());
                p != null;
                p = GetParentProcess(p))
            {
                if (processIds.Contains(p))
                    break;
                processIds.Add(p);
                string processName = GetProcessName(p);

                // Substring match on the process name; the first matching ancestor, the nearest
                // one, wins.
                if (processName.Contains("Melmedex.ACT.AppLauncher"))
                {
                    appLauncherProcessId = p.Id;
                    break;
                }
            }
            // -1 means no launcher among the ancestors.
            return appLauncherProcessId;
        }

        /// <summary>
        /// Connect to the application launcher when one of the parent processes is the launcher.
        /// </summary>
        public void TryToConnectToServer()
        {
            // Skipped when already connected.
            if (Client == null)
            {
                int appLauncherProcessId = GetAppLauncherProcessId();

                // Without a launcher ancestor nothing happens and Client stays null.
                if (appLauncherProcessId != -1)
                {
                    string tempFolder = Path.GetTempPath();
                    // The port file sits in the temp folder, named after the launcher's process
                    // id; when it is absent the method returns with Client still null, so a later
                    // call can try again.
                    string filePath = String.Format("{1}{0}Melmedex.ACT.AppLauncher_{2}.port", Path.DirectorySeparatorChar, tempFolder, appLauncherProcessId);
                    if (!File.Exists(filePath))
                        return;
                    StreamReader sr = new StreamReader(filePath);
                    // The first line of the file is passed to CreateServices as the server
                    // location.
                    string portID = sr.ReadLine();
                    sr.Close();
                    // A new Guid plus the context name forms a registration name unique to this
                    // connection.
                    string processId = Guid.NewGuid().ToString() + "_" + Name;
                    Client = Remoting.Services.CreateServices(portID, processId, false);
                    _extAPI = ApplicationAPI.GetExtensionApi(null);
                    // Published under the fixed name "IExtAPI" rather than a caller-given type,
                    // unlike ConnectToServer.
                    RemotingServices.Marshal(_extAPI, "IExtAPI", typeof(IExtAPI));
                    Client.ServiceRegistration.RegisterService(processId, typeof(IExtAPI), Client.RemotingServerUri.ToString());
                }
            }
        }
        #endregion

        #region ConnectionClientService

        /// <summary>
        /// Static: one client service per process, shared by every context.
        /// </summary>
        private static AppBuilderClientService _clientService;

        public AppBuilderClientService GetOrCreateClientService()
        {
            // Created on the first call and bound to the context that made it; later calls from
            // any context return the same instance.
            if (_clientService == null)
            {
                _clientService = new AppBuilderClientService(this);
            }
            return _clientService;
        }

        #endregion

        #region Debugger Management

        public DebuggerEngine Debugger
        {
            get { return _debugger; }
        }

        private DebuggerEngine _debugger;

        public void SetDebugger()
        {
            // Two separate script executors are created, the second passed as the main-thread
            // executor.
            var scriptExecutor = Manager.CreatePythonScriptExecutor(true, "");
            var mainThreadExecutor = Manager.CreatePythonScriptExecutor(true, "");
            // Source files are collected now; extensions loaded later are not seen by this
            // debugger until SetDebugger runs again.
            IList<SourceFile> sourceFiles = GetSourceFiles();
            _debugger = new DebuggerEngine(scriptExecutor, sourceFiles, mainThreadExecutor);
            // Detaching before attaching keeps a single subscription per handler when SetDebugger
            // is called more than once.
            ApplicationAPI.BeforeCBCalled -= OnBeforeCBCalled;
            ApplicationAPI.AfterCBCalled -= OnAfterCBCalled;
            ApplicationAPI.BeforeCBCalled += OnBeforeCBCalled;
            ApplicationAPI.AfterCBCalled += OnAfterCBCalled;
        }

        private void OnBeforeCBCalled(object sender, EventArgs e)
        {
            // Tracing starts before each callback and stops after it, but only once a debugger has
            // been set.
            if (_debugger != null)
                _debugger.SetTrace();
        }

        private void OnAfterCBCalled(object sender, EventArgs e)
        {
            if (_debugger != null)
                _debugger.StopTrace();
        }

        private IList<SourceFile> GetSourceFiles()
        {
            List<SourceFile> sourceFiles = new List<SourceFile>();
            foreach (Extension ext in Extensions)
            {
                // Extensions without scripts are skipped; each script path is resolved against the
                // extension's folder, and files missing on disk are left out.
                List<Script> scripts = ext.DataModel.Scripts;
                if (scripts != null)
                {
                    string path = ext.Definition.Folder;
                    foreach (Script script in scripts)
                    {
                        string filename = script.Filename;
                        string fullFilename = Path.Combine(path, filename);
                        if (File.Exists(fullFilename))
                        {
                            SourceFile sourceFile = new SourceFile(fullFilename);
                            sourceFiles.Add(sourceFile);
                        }
                    }
                }
            }
            return sourceFiles;
        }

        #endregion  /*Debugger Management*/
    }
}
