/*
 * Coordinates scripted extensions across the registered application contexts: it keeps a
 * dictionary of contexts keyed by name, owns the ExtensionManager, and passes each load, unload
 * and reload to the manager and to every context. The constructor registers the main application
 * and builds the preference helper. Initialize must run before most other members, because it
 * creates ExtensionManager, scans the extension folders and loads the default extensions; CleanUp
 * sets ExtensionManager back to null. Per-context extension state is written to and read from a
 * versioned binary buffer, and the last buffer is kept in _internalArray for copying to unmanaged
 * memory. The class also builds, installs and uninstalls packaged extension files, and forwards
 * progress messages to a progress component held only while a build runs.
 */
#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interop;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Utilities;
using System.Xml;
using Message = Melmedex.Core.Locale.Message;

#endregion

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// Manager of all extensions of this application.
    /// </summary>
    public class GeneralManager : Manager,
        IAAPManager, ILoadUnloadExtensions, IReloadExtensions, IExtensionsPreferences,
        IInstallUninstallExtensions, IExtensionValidContext, IBuildBinaryExtensions, IIsInDebug
    {
        #region Members

        /// <summary>
        /// Context created from the application given to the constructor, or null when none was
        /// given; the preference helper and GetValidContexts both rely on it.
        /// </summary>
        private readonly ApplicationContext _mainContext;

        /// <summary>
        /// Single source for default extensions, additional extension folders and the debug flag;
        /// most preference members below only delegate to it.
        /// </summary>
        private readonly GeneralPreferenceHelper _preferenceHelper;

        /// <summary>
        /// gets/sets whether a addin should search other addins in other folders.
        /// </summary>
        public bool SearchExtensions { get; set; }

        /// <summary>
        /// Flag returned by the SendProgressInfo callbacks when no progress component is set; the
        /// setter writes it under _stopLock.
        /// </summary>
        private bool _stopRequired;

        /// <summary>
        /// One helper instance shared by every caller of GZipHelper().
        /// </summary>
        private readonly GZipHelper _helper = new GZipHelper();

        /// <summary>
        /// Set only by BuildBinaryExtension and cleared by SendProgressFinish; while it is null,
        /// progress messages go nowhere and the callbacks return StopRequired.
        /// </summary>
        private IProgressComponent _progressComponent;

        /// <summary>
        /// Folders already known to the manager, kept in scan order; AddExtensionFolders compares
        /// against this list so that a folder is not scanned twice.
        /// </summary>
        private readonly List<string> _extensionFolders = new List<string>();

        /// <summary>
        /// Contexts keyed by their Name; Dictionary.Add throws ArgumentException if a second
        /// context with the same name is registered.
        /// </summary>
        private readonly Dictionary<string, ApplicationContext> _contexts = new Dictionary<string, ApplicationContext>();

        public override ExtensionManager ExtensionManager { get; protected set; }

        /// <summary>
        /// Entity type names lowercased once at construction; GetSimDataTypeCount and
        /// GetSimDataType expose it by index.
        /// </summary>
        private readonly List<string> _simDataTypes;

        /// <summary>
        /// Buffer from the most recent SaveToBuffer call; GetSavedArray copies from it, so a save
        /// has to happen before a copy.
        /// </summary>
        protected byte[] _internalArray;

        #endregion

        #region Business

        /// <summary>
        /// Constructor. Registers the main application to this manager.
        /// </summary>
        /// <param name="mainApplication">The main application.</param>
        public GeneralManager(ApplicationAPI mainApplication)
        {
            CleanUpInProgress = false;

            // ToLowerInvariant makes the lowercase form the same whatever the current culture is.
            _simDataTypes =
                Attributes.AttributeHelper.GetEntityTypeNames()
                    .Select(name => name.ToLowerInvariant())
                    .ToList();

            // The main application is registered before the preference helper is built, so the
            // helper receives the main context; when mainApplication is null, no context is
            // registered and the helper receives null.
            _mainContext = mainApplication != null ? RegisterApplication(mainApplication) : null;
            _preferenceHelper = new GeneralPreferenceHelper(_mainContext);

            // Defaults to true; if a caller sets it to false before Initialize, Initialize only
            // creates and initializes the ExtensionManager and scans or loads nothing.
            SearchExtensions = true;
        }

        public GeneralPreferenceHelper PreferenceHelper
        {
            get { return _preferenceHelper; }
        }

        #region Contexts

        /// <summary>
        /// Builds a new read-only wrapper around _contexts on every access, so repeated lookups
        /// such as ContainsKey followed by an indexer each create one.
        /// </summary>
        public override Melmedex.Utilities.Collections.ReadOnlyDictionary<string, ApplicationContext> Contexts
        {
            get { return new Melmedex.Utilities.Collections.ReadOnlyDictionary<string, ApplicationContext>(_contexts); }
        }

        /// <summary>
        /// Add a new application to this manager and create a engine to this application.
        /// </summary>
        /// <param name="application">the application</param>
        public ApplicationContext RegisterApplication(ApplicationAPI application)
        {
            // The application is registered with the repository first; the context's Name is read
            // only after Initialize, and that name becomes the dictionary key.
            ApplicationRepository.RegisterApplication(application);

            var context = new ApplicationContext();
            context.Initialize(this, application);
            _contexts.Add(context.Name, context);
            return context;
        }

        /// <summary>
        /// Throws if a context with the same name is already registered.
        /// </summary>
        public override void RegisterContext(ApplicationContext context)
        {
            _contexts.Add(context.Name, context);
        }

        /// <summary>
        /// Removes by name; if the name is absent, Dictionary.Remove returns false and nothing
        /// changes.
        /// </summary>
        public override void UnregisterContext(ApplicationContext context)
        {
            _contexts.Remove(context.Name);
        }

        public ApplicationContext MainContext
        {
            get { return _mainContext; }
        }

        #endregion

        /// <summary>
        /// initialize the manager.
        /// </summary>
        public void Initialize()
        {
            // enable logging
            Log.Stream = new SynchronizedLogStream();
            // Logging is configured before the ExtensionManager is created, so an initialization
            // failure below can be written to the log.
            Log.Formatter = new HtmlLogFormatter();
            Log.LogSession();
            Log.WriteMessage("");
            Log.WriteMessage(Message.Format("Initialize ExtensionManager"));

            // From here on ExtensionManager is non-null, even if its initialization below fails.
            ExtensionManager = new ExtensionManager();

            // On failure the error is logged and Initialize returns early: no folder is scanned,
            // no internal extension is created and no default extension is loaded.
            try
            {
                // initialize extension manager
                ExtensionManager.Initialization(this, _mainContext != null ? _mainContext.Name : "");
            }
            catch (Exception exception)
            {
                var error = Message.Format("Can't initialize ExtensionManager.");
                Log.WriteError(error, exception, LogMessageVisibility.Always);
                return;
            }

            // Stays null when SearchExtensions is false.
            string defaultExtName = null;

            // Folders are collected in this order: user data directory, folders from preferences,
            // install folder, then the folder of the default-extension file. They are then scanned
            // in that order, together with any folders added earlier through AddExtensionFolders.
            if (SearchExtensions)
            {
                #region Process ExtensionFolder variable

                // Get extension folder
                _extensionFolders.Add(
                    Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "extensions"));
                _extensionFolders.AddRange(_preferenceHelper.GetAdditionalExtensionFolders());
                _extensionFolders.Add(Path.Combine(ACTAppConfiguration.ACTInstallFolder, "extensions"));

                // Parse "ACT_Default_Extension" to look for a default extension.
                // "ACT_Default_Extension" = ACT_Extensions_Folder/DefaultExtension/file.xml
                // ACT_Extensions_Folder will be added to _extensionFolders.
                defaultExtName = Environment.GetEnvironmentVariable("ACT_Default_Extension");
                // An unset or whitespace-only variable is treated as if it had no default
                // extension.
                if (string.IsNullOrWhiteSpace(defaultExtName))
                {
                    defaultExtName = null;
                }

                if (defaultExtName != null)
                {
                    // Only the directory that holds the named file is added for scanning; a path
                    // to a file that does not exist is dropped.
                    var fileinfo = new FileInfo(defaultExtName);
                    if (fileinfo.Exists)
                    {
                        _extensionFolders.Add(fileinfo.DirectoryName);
                    }
                    else
                    {
                        defaultExtName = null;
                    }
                }

                // Each collected folder is handed to the ExtensionManager so that the definitions
                // it holds become known before any default extension is looked up.
                _extensionFolders.ForEach(folder => ExtensionManager.InitializeExtensionsFromFolder(folder));

                #endregion

                // Create internal extension
                ExtensionManager.CreateInternalExtension();

                #region List of running application

                // Besides building the log text, each context gets UpdateManager(this) here, after
                // the extension definitions have been collected.
                var messageString = Message.Format("List of running applications:\n");
                foreach (var context in Contexts.Values)
                {
                    messageString += "  - " + context.Name + "\n";
                    context.UpdateManager(this);
                }

                Log.WriteMessage(messageString);

                #endregion

                #region Load defaults extensions

                // Get the Extension Collection from manager
                IExtensionDefinitionCollection definitions = ExtensionManager.ExtensionDefinitionCollection;

                // Process the user environment variables
                List<IDefinitionIdentifier> extIds = _preferenceHelper.GetDefaultExtensions().ToList();

                // extIds is a ToList snapshot, so RemoveDefaultExtension below changes the stored
                // preferences but not this list or its indexes. With three ids the loop visits
                // indexes 2, 1, 0, so the last listed default is loaded first.
                for (var extIndex = extIds.Count() - 1; extIndex >= 0; extIndex--)
                {
                    var extId = extIds[extIndex];

                    // Search the extension
                    IExtensionDefinition ext = definitions.Find(extId, true, true);

                    if (ext == null)
                    {
                        // A default extension that no scanned folder provides is removed from the
                        // preferences for good, not only skipped for this session.
                        _preferenceHelper.RemoveDefaultExtension(extId);
                    }
                    else
                    {
                        // LoadExtension wraps its errors in an outer exception, so
                        // InnerException.Message carries the more specific reason, such as the
                        // extension already being loaded.
                        if (!ext.Loaded)
                        {
                            try
                            {
                                LoadExtension(ext);
                            }
                            catch (Exception exception)
                            {
                                messageString = Message.Format("Unable to load default extension {0}.", ext.Name);
                                Log.WriteWarning(messageString);
                                if (exception.InnerException != null)
                                {
                                    Log.WriteWarning(exception.InnerException.Message);
                                }
                            }
                        }
                    }
                }

                // Second pass over every known definition whose original data model is marked
                // LoadAsDefault; the query is lazy and runs when the foreach below starts.
                var loadDefaultlyExtensions =
                    ExtensionHelper.ExtensionDefinitions(ExtensionManager)
                        .Where(def => GetExtensionReader(def).GetOriginalDataModel().LoadAsDefault);

                foreach (IExtensionDefinition ext in loadDefaultlyExtensions)
                {
                    // Definitions already loaded by the preference pass above are skipped, so an
                    // extension that is both a preferred default and marked LoadAsDefault is
                    // loaded once.
                    if (!ext.Loaded)
                    {
                        try
                        {
                            LoadExtension(ext);
                        }
                        catch (Exception exception)
                        {
                            messageString = Message.Format("Unable to load default extension {0}.", ext.Name);
                            Log.WriteWarning(messageString);
                            if (exception.InnerException != null)
                            {
                                Log.WriteWarning(exception.InnerException.Message);
                            }
                        }
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Filters against folders already known, using exact string equality, so the same folder
        /// spelled differently is treated as new. Before Initialize the folders are only recorded,
        /// and Initialize scans them later together with its own folders, provided SearchExtensions
        /// is true.
        /// </summary>
        public void AddExtensionFolders(IEnumerable<string> folders)
        {
            // remove folders already in the list, and process them
            var newFolders = folders.Where(folder => !_extensionFolders.Contains(folder)).ToList();
            if (ExtensionManager != null)
            {
                // After Initialize, new folders are scanned at once so that their definitions
                // become available without a restart.
                newFolders.ForEach(folder => ExtensionManager.InitializeExtensionsFromFolder(folder));
            }

            _extensionFolders.AddRange(newFolders);
        }

        /// <summary>
        /// Do a cleanup.
        /// </summary>
        public void CleanUp()
        {
            // After this, members that dereference ExtensionManager need Initialize to run again.
            CleanUpInProgress = false;
            ExtensionManager = null;
        }

        public bool CleanUpInProgress { get; set; }

        /// <summary>
        /// returns the active definitions.
        /// </summary>
        /// <returns>active definitions</returns>
        public IEnumerable<IExtensionDefinition> LoadedExtensions
        {
            get
            {
                // Lazy query: each enumeration reads the Loaded flags as they are at that moment.
                return
                    ExtensionHelper.ExtensionDefinitions(ExtensionManager)
                        .Where(definition => definition.Loaded);
            }
        }

        /// <summary>
        /// checks whether a feature should be executed.
        /// </summary>
        /// <param name="licId">the license token for a feature.</param>
        /// <returns>always true.</returns>
        public bool CheckLicFeature(int licId)
        {
            // Returns true for every licId.
            return true;
        }

        /// <summary>
        /// Create an extension.
        /// </summary>
        /// <param name="context">The context in which the extension will be loaded.</param>
        /// <param name="def">the extension definition.</param>
        /// <returns>the extension.</returns>
        public IExtensionInternal CreateExtension(string context, IExtensionDefinition def)
        {
            // An unknown context name returns null instead of throwing.
            if (!Contexts.ContainsKey(context))
            {
                return null;
            }

            var reader = GetExtensionReader(def);
            // A definition for which no reader is available also returns null.
            if (reader == null)
            {
                return null;
            }

            var ext = Contexts[context].CreateExtension(reader);
            return ext;
        }

        /// <summary>
        /// Callback to get stop status during long operations.
        /// </summary>
        /// <returns> If true, stop the current operation. </returns>
        public bool StopRequired
        {
            // The getter reads the field directly; only the setter takes _stopLock.
            get { return _stopRequired; }
            set
            {
                lock (_stopLock)
                {
                    _stopRequired = value;
                }
            }
        }

        readonly object _stopLock = new object();

        /// <summary>
        /// Callback to send progress information.
        /// </summary>
        /// <param name="message">The message that will be displayed in the progress bar.</param>
        /// <param name="pct">The progress percentage.</param>
        /// <returns>The answer of the progress component, or the stop status when there is none.</returns>
        public bool SendProgressInfo(string message, int pct)
        {
            // With a component, its answer to the update is returned; without one, the return
            // value reports only whether a stop was requested. The Warning and Error variants
            // below follow the same pattern.
            if (_progressComponent != null)
            {
                return _progressComponent.UpdateProgress(message, pct, true, ProgressTypeMessage.Log);
            }
            return StopRequired;
        }

        /// <summary>
        /// Callback to send progress warnings.
        /// </summary>
        /// <param name="message">The message that will be displayed in the progress bar, in warning color.</param>
        /// <param name="pct">The progress percentage.</param>
        /// <returns>The answer of the progress component, or the stop status when there is none.</returns>
        public bool SendProgressInfoW(string message, int pct)
        {
            if (_progressComponent != null)
            {
                return _progressComponent.UpdateProgress(message, pct, true, ProgressTypeMessage.Warning);
            }
            return StopRequired;
        }

        /// <summary>
        /// Callback for progress bar to sent error messages.
        /// </summary>
        /// <param name="message">The Error message that will be displayed in the progress bar, in error color.</param>
        /// <param name="pct">The progress percentage.</param>
        /// <returns>The answer of the progress component, or the stop status when there is none.</returns>
        public bool SendProgressInfoE(string message, int pct)
        {
            if (_progressComponent != null)
            {
                return _progressComponent.UpdateProgress(message, pct, true, ProgressTypeMessage.Error);
            }
            return StopRequired;
        }

        /// <summary>
        /// Tell progress bar that the progress has been completed.
        /// </summary>
        public void SendProgressFinish()
        {
            // Only drops the component reference; later progress calls fall back to StopRequired.
            _progressComponent = null;
        }

        /// <summary>
        /// Build an addin.
        /// </summary>
        public void BuildBinaryExtension(IDefinitionIdentifier identifier, string outputFolder, int securityOption, string appStoreId, IProgressComponent progressComponent)
        {
            // The component stays set for the whole build, and every exit path below calls
            // SendProgressFinish to clear it.
            _progressComponent = progressComponent;

            // Get the Extension Collection from manager
            IExtensionManager manager = ExtensionManager;
            IExtensionDefinitionCollection definitions = manager.ExtensionDefinitionCollection;
            // Looks up the "xml" definition for the identifier's unique id and version; a missing
            // definition ends in the exception in the else branch.
            IExtensionDefinition definition = definitions.Query(identifier.UniqueId, "xml", identifier.Version, true, true);

            string messageString;
            if (definition != null)
            {
                // A definition without a GUID is rejected before anything is written.
                if (!definition.Identifier.HasGUID)
                {
                    messageString =
                        Message.Format("The extension does not have a GUID. The build was aborted.");
                    SendProgressFinish();
                    throw new Exception(messageString);
                }

                SendProgressInfo(
                    Message.Format("Starting to build extension {0}...\n\n", definition.Name), 0);

                try
                {
                    // The package is written as the definition name plus ".wbex" inside
                    // outputFolder; for a definition named "Foo" the output is
                    // outputFolder\Foo.wbex. A status above zero counts as a failure and is turned
                    // into an exception, which the handler below reports, logs and rethrows.
                    var status = manager.CompileExtension(definition, Path.Combine(outputFolder, definition.Name + ".wbex"),
                        securityOption, appStoreId);

                    if (status > 0)
                    {
                        SendProgressFinish();
                        throw new Exception();
                    }
                }
                catch (Exception exception)
                {
                    // Every build failure, including a positive status, reaches this handler,
                    // which clears the component and rethrows the original exception.
                    SendProgressInfoE(Message.Format("\nBuild Failed.\n"), 100);
                    SendProgressFinish();
                    Log.WriteError(Message.Format("Build Failed."), exception, LogMessageVisibility.Always);
                    throw;
                }

                // Reached only when CompileExtension returned zero or less without throwing.
                SendProgressInfo(Message.Format("\nBuild Completed.\n"), 100);
                SendProgressFinish();
            }
            else
            {
                messageString = Message.Format("Unable to find the scripted version of the extension.");
                SendProgressFinish();
                throw new Exception(messageString);
            }
        }

        #region Serialize

        /// <summary>
        /// Returns the zip helper.
        /// </summary>
        public IGZipHelper GZipHelper()
        {
            return _helper;
        }

        /// <summary>
        /// Get the internal state with XML serialized extensions and their internal state.
        /// The state is saved in memory.
        /// </summary>
        /// <returns>the internal state as a XML serialized string.</returns>
        public string SaveToString()
        {
            // Never used
            throw new NotSupportedException();
        }

        /// <summary>
        /// Replace the internal state with a buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public void LoadFromString(string buffer)
        {
            // Never used
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unknown context names report size 0 without touching _internalArray. Otherwise the
        /// context's state is serialized, stored in _internalArray and its byte count returned, so
        /// a caller can allocate that many bytes and then call GetSavedArray.
        /// </summary>
        public int SaveAndGetSize(string context)
        {
            if (!Contexts.ContainsKey(context))
            {
                return 0;
            }


            int size;
            byte[] buffer;
            SaveToBuffer(Contexts[context], out size, out buffer);

            return size;
        }


        public void GetSavedArray(IntPtr buffer)
        {
            // Copies the whole of _internalArray to the unmanaged pointer; the target must hold at
            // least as many bytes as the last SaveAndGetSize reported.
            System.Runtime.InteropServices.Marshal.Copy(_internalArray, 0, buffer, _internalArray.Count());
        }

        /// <summary>
        /// Writes the stream as: -1 marker, format version 2, extension count, then for each
        /// extension its serialized identifier string followed by its own byte buffer. With two
        /// extensions the stream holds -1, 2, 2, id1, bytes1, id2, bytes2.
        /// </summary>
        public void SaveToBuffer(ApplicationContext appCtx, out int size, out byte[] buffer)
        {
            var serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            serializer.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            var stream = new MemoryStream();
            try
            {
                // The leading -1 tells LoadFromBuffer that a version number follows; in the older
                // layout the first value was the count itself.
                serializer.Serialize(stream, -1); //marker to roll the version
                serializer.Serialize(stream, 2); //current version
                var count = appCtx.Extensions.Count;

                serializer.Serialize(stream, count);

                foreach (var ext in appCtx.Extensions)
                {
                    // Identifier and state buffer are written in pairs, and LoadFromBuffer reads
                    // them back in the same order.
                    serializer.Serialize(stream, ext.Identifier.Serialize());
                    var array = ext.SaveToBuffer();
                    serializer.Serialize(stream, array);
                }
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }

            // The resulting bytes are both returned through the out parameter and kept in
            // _internalArray for GetSavedArray.
            buffer = stream.ToArray();
            stream.Close();

            size = buffer.Length;

            _internalArray = buffer;
        }

        /// <summary>
        /// Replace the internal state with the provided buffer. 
        /// </summary>
        public void LoadFromBuffer(string ctx,int size, byte[] buffer)
        {
            // An unknown context name leaves every extension unchanged.
            if (!Contexts.ContainsKey(ctx))
            {
                return;
            }

            var appCtx = Contexts[ctx];

            // copy the buffer
            var stream = new MemoryStream(buffer);

            // The streaming context carries this manager as extra state, available to types that
            // take part in deserialization.
            var context = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.All, this);
            var serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(null, context);
            serializer.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            // ActSerializationBinder is consulted for the types met while reading the buffer.
            serializer.Binder = new ActSerializationBinder();

            try
            {
                bool firstTime = false;

                int formatVersion = 0;
                // The first value is either the -1 marker or, in the older layout, the extension
                // count. With the marker, firstTime becomes true and each entry holds a byte
                // buffer; without it, formatVersion stays 0 and each entry holds an XML string.
                int arraySize = (int)serializer.Deserialize(stream);

                if (arraySize == -1) //marker to roll the version
                {
                    formatVersion = (int)serializer.Deserialize(stream);
                    arraySize = (int)serializer.Deserialize(stream);
                    firstTime = true;
                }


                for (var i = 0; i < arraySize; i++)
                {
                    var defId = (string)serializer.Deserialize(stream);

                    var id = new DefinitionIdentifier();
                    // Versions below 2, including the unmarked layout, store a plain name that
                    // InitializeFromName reads; version 2 stores the full serialized identifier.
                    if (formatVersion < 2)
                    {
                        id.InitializeFromName(defId);
                    }
                    else
                    {
                        id.Deserialize(defId);
                    }

                    // The saved state is matched to a loaded extension with the same or a newer
                    // identifier. When none matches, the entry's payload is still read below so
                    // that the next identifier starts at the right position in the stream.
                    var extension = appCtx.Extensions.FirstOrDefault(ext => ext.Identifier.IsEqualOrNewer(id, false));
                    if (!firstTime)
                    {
                        // Older layout: the state is an XML string passed to the extension's
                        // LoadFromString.
                        var xmlBuffer = (string)serializer.Deserialize(stream);

                        //Load from xml state
                        if (extension != null)
                        {
                            extension.LoadFromString(xmlBuffer);
                        }
                    }
                    else
                    {
                        // Newer layout: the state is the byte buffer written by SaveToBuffer.
                        var extDatas = (byte[])serializer.Deserialize(stream);
                        if (extension != null)
                        {
                            extension.LoadFromBuffer(extDatas);
                        }
                    }
                }
            }
            catch (System.Runtime.Serialization.SerializationException exception)
            {
                // Only SerializationException is caught here; other exceptions propagate to the
                // caller.
                Log.WriteError(Message.Format("Unable to restore the extensions state."), exception, LogMessageVisibility.Always);
            }

            stream.Close();
        }

        #endregion

        public string GetACTFileName(IQueryContext context)
        {
            // The state file is always act.dat inside the project's active design point directory.
            return Path.Combine(context.Project.FileManager.GetActiveDesignPointDirectoryPath(), "act.dat");
        }

        public string GetACTFileName()
        {
            // Uses the current context from the base class as the query context.
            return GetACTFileName(CurrentContext.AsQueryContext);
        }

        /// <summary>
        /// Get the version of Workbench.
        /// </summary>
        public string GetWBVersion()
        {
            return ApplicationConfiguration.DefaultConfiguration.VersionInfo.DottedVersionString;
        }

        /// <summary>
        /// Return an unique temp file with the path in the db folder.
        /// </summary>
        public string GetTempFileName()
        {
            return ApplicationConfiguration.DefaultConfiguration.GetTempFileName(false);
        }

        /// <summary>
        /// Inform the engine that a database has been saved.
        /// </summary>
        /// <param name="filename">the filename</param>
        public void DatabaseSaved(string filename)
        {
            // Uses the current command context from the base class.
            DatabaseSaved(filename, CurrentContext.AsCommandContext);
        }

        public void DatabaseSaved(string filename, IProtectedContext context)
        {
            // When act.dat already exists, it is backed up, deleted if the backup left it in
            // place, and replaced by the saved file. When it does not exist, the file is moved in
            // and registered with the project under the "ACTDatabase" file type, so registration
            // happens only the first time.
            var databaseFilename = GetACTFileName(context);
            if (File.Exists(databaseFilename))
            {
                context.Project.FileManager.MoveFileToBackup(databaseFilename);
                if (File.Exists(databaseFilename))
                    File.Delete(databaseFilename);
                File.Move(filename, databaseFilename);
            }
            else
            {
                File.Move(filename, databaseFilename);
                var fileType = GetFileTypeQuery.InvokeAndWait(context, "ACTDatabase");
                RegisterFileCommand.InvokeAndWait(context, databaseFilename, null, fileType);
            }
        }

        #region Check methods

        /// <summary>
        /// Ensures that this definition doesn't duplicat with the existing definitions.
        /// </summary>
        /// <returns>true if the definition is correct. Otherwise return false.</returns>
        public bool CheckDefinition(IExtensionDefinition definition)
        {
            // Returns false without logging the final "can not be loaded" message when the install
            // folder is missing; every other path goes through the error flag below.
            bool error = false;

            if (!Directory.Exists(definition.Folder))
            {
                string messageString = Message.Format("Extension {0} is not properly installed.",
                                                                    definition.Name);
                Log.WriteError(messageString);
                return false;
            }

            IEnumerable<IExtensionDefinition> extensions =
                ExtensionHelper.ExtensionDefinitions(ExtensionManager);

            // Three cases: GUID tag with a valid GUID, GUID tag with an invalid GUID, and no GUID
            // tag. Only the first compares GUID-bearing definitions alone; the other two compare
            // against every known definition. In each case a match is an error.
            if (definition.HasGuidTag)
            {
                if (definition.Identifier.HasGUID)
                {
                    // Every known definition with a GUID that IsEqual reports as equal is
                    // collected, so that all duplicates can be named in one message.
                    List<IExtensionDefinition> definitions = extensions
                        .Where(other => other.Identifier.HasGUID)
                        .Where(other => other.Identifier.IsEqual(definition.Identifier, true, true))
                        .ToList();

                    if (definitions.Any())
                    {
                        // The names are joined with ", "; with duplicates A and B for extension X
                        // the message ends "X, A, B.".
                        string duplicateDefinitions =
                            definitions.Select(def => def.Name).Join(", ");

                        string messageString = Message.Format("The following extensions have the same GUID: {0}, {1}.",
                                                            definition.Name, duplicateDefinitions);
                        Log.WriteError(messageString);
                        error = true;
                    }
                }
                else
                {
                    // An invalid GUID is only a warning; the definition is still rejected if an
                    // equal identifier is already known.
                    string messageString = Message.Format("Invalid GUID format for the extension {0}.",
                                                        definition.Name);

                    Log.WriteWarning(messageString);

                    IExtensionDefinition def = extensions.FirstOrDefault(other => other.Identifier.IsEqual(definition.Identifier, true, true));
                    if (def != null)
                    {
                        messageString = Message.Format("The extension {0} is already defined.",
                                                            definition.Name);
                        Log.WriteError(messageString);
                        error = true;
                    }
                }
            }
            else
            {
                // A missing GUID tag is also only a warning, followed by the same already-defined
                // check.
                string messageString = Message.Format("The GUID tag is not defined for the extension {0}.",
                                                        definition.Name);
                Log.WriteWarning(messageString);

                var def = extensions.FirstOrDefault(other => other.Identifier.IsEqual(definition.Identifier, true, true));
                if (def != null)
                {
                    messageString = Message.Format("The extension {0} is already defined.",
                                                        definition.Name);
                    Log.WriteError(messageString);
                    error = true;
                }
            }

            // Any duplicate found above adds this final error and makes the check fail.
            if (error)
            {
                string messageString = Message.Format("The extension {0} can not be loaded.",
                                                    definition.Name);

                Log.WriteError(messageString);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only logs warnings, one for each distinct invalid character found; the name itself is
        /// not changed here. For "a:b;c" two warnings are logged, for ':' and ';'.
        /// </summary>
        public void CheckExtensionName(string name)
        {
            char[] invalidChars = { ':', '@', '|', ';', '<', '>', '"', '\'', '%', '&' };

            // add warning if an invalid character has been found.
            foreach (var invalidChar in invalidChars)
            {
                if (name.Contains(invalidChar))
                {
                    string messageString = Message.Format("The extension name '{0}' contains the invalid character '{1}'. It will be replaced by '_'.",
                                                        name, invalidChar);
                    Log.WriteWarning(messageString);
                }
            }
        }

        #endregion

        /// <summary>
        /// Parses the whole file with XmlDocument; on any failure it logs the file name and the
        /// parser message, then rethrows the original exception.
        /// </summary>
        public void CheckXMLSyntax(string filename)
        {
            var xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(filename);
            }
            catch (Exception e)
            {
                var errorMsg = Message.Format("An error has been detected in the following xml file: {0}", filename);
                Log.WriteError(errorMsg);
                Log.WriteError(e.Message);
                throw;
            }
        }

        public int GetSimDataTypeCount()
        {
            return _simDataTypes.Count;
        }

        /// <summary>
        /// Valid indexes run from 0 to GetSimDataTypeCount() - 1; List indexing throws
        /// ArgumentOutOfRangeException outside that range.
        /// </summary>
        public string GetSimDataType(int index)
        {
            return _simDataTypes[index];
        }

        /// <summary>
        /// Loads the extension with this identifier, or a newer version of it.
        /// </summary>
        /// <returns>true if the extension has been loaded or is locked. Otherwise return false.</returns>
        public bool LoadExtensionOrNewer(IDefinitionIdentifier identifier)
        {
            // Finds a definition with the same or a newer identifier and loads it only if it is
            // not loaded yet. A load failure is logged and returns false; a definition that is not
            // found also gives false.
            bool result = false;

            IExtensionDefinitionCollection definitions = ExtensionManager.ExtensionDefinitionCollection;
            var ext = definitions.FindEqualOrNewer(identifier, false);
            if (ext != null && !ext.Loaded)
            {
                try
                {
                    LoadExtension(ext);
                }
                catch (Exception exception)
                {
                    Log.WriteError(exception, LogMessageVisibility.Always);
                    return false;
                }

            }

            // A locked definition counts as success even though it is not loaded.
            result = ext != null && (ext.Loaded || ext.Locked);
            return result;
        }

        /// <summary>
        /// Load the selected extension.
        /// </summary>
        /// <param name="definition">The IExtensionDefinition of the extension.</param>
        public void LoadExtension(IExtensionDefinition definition)
        {
            // A null definition is ignored instead of throwing.
            if (definition == null)
            {
                return;
            }

            try
            {
                // Refuses a second load when any loaded definition already has an equal identifier
                // under IsEqual(…, false, false).
                IEnumerable<IExtensionDefinition> res =
                    ExtensionHelper.ExtensionDefinitions(ExtensionManager)
                        .Where(def => def.Loaded)
                        .Where(def => def.Identifier.IsEqual(definition.Identifier, false, false));


                // This exception is caught by the outer handler, so callers receive an outer
                // exception whose InnerException carries the "already loaded" message.
                if (res.Any())
                {
                    var messageString = Message.Format("The extension {0} is already loaded.", definition.Name);
                    throw new Exception(messageString);
                }

                try
                {
                    // A failure here ends up three levels deep: the outer message, then "Unable to
                    // load extension", then the original exception.
                    ExtensionManager.LoadExtension(definition);
                }
                catch (Exception exception)
                {
                    var messageString= Message.Format("Unable to load extension {0}. Look at the log for more details.", definition.Name);
                    throw new Exception(messageString, exception);
                }

                // The ExtensionManager loads the definition first, then every registered context
                // loads it.
                foreach (var context in Contexts.Values)
                {
                    context.LoadExtension(definition);
                }


                // After the contexts have run, the definition must be loaded or locked; otherwise
                // the load is reported as failed.
                if (!definition.Loaded && !definition.Locked)
                {
                    var messageString= Message.Format("Unable to load extension {0}.", definition.Name);
                    throw new Exception(messageString);
                }
            }
            catch (Exception exception)
            {
                var messageString = Message.Format("An error occurred during loading the {0} extension.", definition.Name);
                throw new Exception(messageString, exception);
            }
        }

        /// <summary>
        /// Unload the addin.
        /// </summary>
        public void UnloadExtension(IExtensionDefinition definition)
        {
            // Unloading runs in the opposite order to LoadExtension: first every context, then the
            // ExtensionManager.
            if (definition == null)
            {
                return;
            }

            foreach (var context in Contexts.Values)
            {
                context.UnloadExtension(definition.Identifier);
            }

            ExtensionManager.UnLoadExtension(definition);

            Log.WriteMessage(Message.Format("Extension {0} unloaded.", definition.Name));
        }

        /// <summary>
        /// Reload all extensions.
        /// </summary>
        public void ReloadExtensions()
        {
            // Each context's whole state is saved first, so that it can be put back after all
            // definitions have been reloaded.
            var states = new Dictionary<ApplicationContext, byte[]>();
            foreach (var context in Contexts.Values)
            {
                var buffer = context.SaveToArray();
                states.Add(context, buffer);
            }

            {
                {
                    // Every loaded extension is removed from each context before the
                    // ExtensionManager rereads its definitions.
                    IEnumerable<IExtensionDefinition> extensions = ExtensionHelper.ExtensionDefinitions(ExtensionManager).Where((ext) => ext.Loaded);
                    foreach (IExtensionDefinition definition in extensions)
                    {
                        foreach (var context in Contexts.Values)
                        {
                            context.UnloadExtension(definition.Identifier);
                        }
                    }

                    ExtensionManager.ReloadExtensionsDefinitions();
                }

                {


                    // Queried afresh after the definitions were reloaded, so the extensions loaded
                    // back into the contexts are those marked Loaded in the collection at that
                    // point.
                    IEnumerable<IExtensionDefinition> extensions = ExtensionHelper.ExtensionDefinitions(ExtensionManager).Where((ext) => ext.Loaded);
                    foreach (IExtensionDefinition definition in extensions)
                    {
                        foreach (var context in Contexts.Values)
                        {
                            context.LoadExtension(definition);
                        }
                    }

                    // Reload each previous extensions state
                    foreach (var context in Contexts.Values)
                    {
                        // Each context gets back the state saved at the start, after its
                        // extensions have been loaded again.
                        context.LoadFromArray(states[context]);
                    }
                }
            }
        }

        /// <summary>
        /// Get the path of IronPython.
        /// </summary>
        public string IronPythonFolder { get; set; }

        /// <summary>
        /// A blank IronPythonFolder falls back to the IronPython folder under the install folder.
        /// </summary>
        protected override string GetIronPythonDirectory()
        {
            if (string.IsNullOrWhiteSpace(IronPythonFolder))
            {
                return Path.Combine(ACTAppConfiguration.ACTInstallFolder, "IronPython");
            }

            return IronPythonFolder;
        }

        // IAPPManager Interface

        public override ILoadUnloadExtensions GetLoadServices()
        {
            // This class implements each service interface itself, so every Get…Services accessor
            // returns this instance.
            return this;
        }

        public override IInstallUninstallExtensions GetInstallServices()
        {
            return this;
        }

        public override IBuildBinaryExtensions GetBuildServices()
        {
            return this;
        }

        public override IReloadExtensions GetReloadServices()
        {
            return this;
        }

        public override IIsInDebug GetDebugServices()
        {
            return this;
        }

        /// <summary>
        /// The preference members below all delegate to the preference helper.
        /// </summary>
        public IEnumerable<IDefinitionIdentifier> GetDefaultExtensions()
        {
            return _preferenceHelper.GetDefaultExtensions();
        }

        public bool AddDefaultExtension(IDefinitionIdentifier identifier)
        {
            return _preferenceHelper.AddDefaultExtension(identifier);
        }

        public bool RemoveDefaultExtension(IDefinitionIdentifier identifier)
        {
            return _preferenceHelper.RemoveDefaultExtension(identifier);
        }

        public bool IsDefault(IDefinitionIdentifier identifier)
        {
            return _preferenceHelper.IsDefault(identifier);
        }

        public IEnumerable<string> GetAdditionalExtensionFolders()
        {
            return _preferenceHelper.GetAdditionalExtensionFolders();
        }

        /// <summary>
        /// The in-memory list is updated first, so new folders are scanned at once after
        /// Initialize, and then the preference is stored.
        /// </summary>
        public void SetAdditionalExtensionFolders(IEnumerable<string> folders)
        {
            // update in-memory
            AddExtensionFolders(folders);

            // update preference
            _preferenceHelper.SetAdditionalExtensionFolders(folders);
        }

        public bool GetDebugModeStatus()
        {
            return _preferenceHelper.GetDebugStatus();
        }

        public void SetDebugModeStatus(bool b)
        {
            _preferenceHelper.SetDebugStatus(b);
        }

        /// <summary>
        /// Installs an extension
        /// </summary>
        /// <param name="installDirectory">The repertory in which the extension will be installed</param>
        /// <param name="filename">The path of the *.wbex file</param>
        public bool InstallBinaryExtension(string installDirectory, string filename)
        {
            // read extension file
            var ext = ExtensionManager.ReadExtensionFile(filename);

            // test the validity of the extension
            if (ext == null)
            {
                // A reader error reported by the base class takes priority over the generic
                // invalid-file message.
                if (LastReaderError != null)
                {
                    throw new Exception(LastReaderError);
                }

                var invalidFileMessage = Message.Format("Invalid extension file {0}. This can occur when an extension built with a newer version of MELMEDEX Workbench is installed.", filename);
                Log.WriteError(invalidFileMessage);
                throw new Exception(invalidFileMessage);
            }
            // A package with no recorded version is treated as 14.0. System.Version compares field
            // by field, so 14.0 against 15.1 logs the warning; a package built with a newer
            // version passes without a message.
            var extensionVersion = String.IsNullOrEmpty(ext.WBVersion) ? new Version(14, 0) : new Version(ext.WBVersion);
            var currentWbVersion = new Version(GetWBVersion()); // The version is get since 14.0. For old build, the _wbVersion is 14.0.
            if (extensionVersion < currentWbVersion)
            {
                var message = Message.Format(
                    "The {0} extension was built with an older version of MELMEDEX Workbench. " +
                    "Please use this extension carrefully. If unexpected behavior occured, you should rebuild " +
                    "the extension with the current version.", ext.Name);
                Log.WriteWarning(message);
            }

            // get all information about the path
            var fileInfo = new FileInfo(filename);
            var extension = fileInfo.Extension;
            // Base path for the install: the install directory joined with the package file name
            // without its extension.
            var intendedName = Path.Combine(installDirectory, Path.GetFileNameWithoutExtension(fileInfo.Name)); // get name without its extension
            string outputFolder;
            string outputFile;

            // search if such a file already exist
            {
                outputFolder = intendedName;
                int copyIndex = 0;
                // Picks the first base name for which neither the file copy nor the extraction
                // folder exists. If MyExt.wbex or the folder MyExt already exists, MyExt1 is
                // tried, then MyExt2, and so on.
                while (File.Exists(outputFolder + extension) || Directory.Exists(outputFolder))
                {
                    copyIndex++;
                    outputFolder = intendedName + copyIndex;
                }

                // The copied package and its extraction folder share one base name, e.g.
                // MyExt1.wbex and MyExt1.
                outputFile = outputFolder + extension;
            }

            // and construct path with it.
            var uncompressedFile = outputFolder;

            string messageString = Message.Format("Install {0} extension...", ext.Name);
            Log.WriteMessage(messageString);

            try
            {
                // create the folder that will contain the extension
                var installDirInfo = new DirectoryInfo(installDirectory);
                // The install directory is created on demand.
                if (!installDirInfo.Exists)
                {
                    installDirInfo.Create();
                }

                // copy the *.wbex file
                FileSystem.CopyFile(filename, outputFile, DuplicateFileResolvePolicy.Overwrite);
                // After the package is copied to outputFile, its contents are extracted into the
                // folder with the same base name.
                ExtensionManager.ExtractBinaryExtension(filename, uncompressedFile);

                // check if extracted folders do not contain a one empty folder in the root directory.
                var extractedFilesDirInfo = new DirectoryInfo(uncompressedFile);
                // When the extraction produced a subfolder, the first one found is moved or copied
                // up into the extraction root with overwrite. After that, the copied package is
                // added to the ExtensionManager.
                var childFolder = extractedFilesDirInfo.EnumerateDirectories().FirstOrDefault();
                if (childFolder != null)
                {
                    FileSystem.MoveOrCopyDirectory(childFolder, extractedFilesDirInfo, true, DuplicateFileResolvePolicy.Overwrite);
                }

                // add the extension into the extensions list
                ExtensionManager.AddExtensionFromFile(outputFile);
            }
            catch (Exception e)
            {
                // Every failure is logged and rethrown wrapped in a new exception, so the method
                // either returns true or throws.
                var errorMessage = Message.Format("An error occurred during the install process.");
                Log.WriteError(errorMessage, e, LogMessageVisibility.Always);
                throw new Exception(errorMessage, e);
            }
            return true;
        }

        /// <summary>
        /// Uninstalls an extension
        /// </summary>
        /// <param name="definition">Definition of the extension</param>
        /// <param name="force">Force loading if the extension haven't been unloaded</param>
        /// <returns>An operation result</returns>
        public OperationResult UninstallExtension(IExtensionDefinition definition, bool force = false)
        {
            // A loaded extension cannot be uninstalled; the caller must unload it first.
            if (definition.Loaded)
            {
                string error = Message.Format("Unable to uninstall loaded extension.");
                Log.WriteError(error);
                throw new Exception(error);
            }

            string messageString = Message.Format("Uninstall extension {0}...", definition.Name);
            Log.WriteMessage(messageString);

            try
            {
                // delete file
                {
                    messageString = Message.Format("Removing file '{0}'", definition.Filename);
                    Log.WriteMessage(messageString);

                    // The definition file is deleted before its folder, and the folder is deleted
                    // recursively.
                    File.Delete(definition.Filename);
                }

                // delete folder
                {
                    messageString = Message.Format("Removing directory '{0}'", definition.Folder);
                    Log.WriteMessage(messageString);

                    Directory.Delete(definition.Folder, true);
                }
            }
            catch (Exception exception)
            {
                // A failure here throws before the preference and collection updates below, so
                // both still list the extension.
                var errorMessage = Message.Format("An error occurred during the uninstall process.");
                Log.WriteError(errorMessage, exception, LogMessageVisibility.Always);
                throw new Exception(errorMessage, exception);
            }

            // Remove extension from preference
            RemoveDefaultExtension(definition.Identifier);

            // Runs after the files are deleted, together with removal from the default-extension
            // preferences, so the definition disappears from both.
            ExtensionManager.ExtensionDefinitionCollection.RemoveFromId(definition.Identifier);

            return OperationResult.Success;
        }

        public IEnumerable<string> GetValidContexts()
        {
            // Yields only the main context's name; as an iterator, it reads _mainContext only when
            // the result is enumerated.
            yield return _mainContext.Name;
        }

        /// <summary>
        /// Reload an extension.
        /// </summary>
        /// <param name="extensionDefinition">The extension definition.</param>
        /// <param name="readXml">True if the definition file should be reloaded.</param>
        public void ReloadExtension(IExtensionDefinition extensionDefinition, bool readXml)
        {
            // keep all working data memory
            var datas = new Dictionary<ApplicationContext, byte[]>();
            // Only a loaded extension has its per-context state saved and is unloaded; contexts
            // are matched by UniqueId, and contexts without the extension are skipped.
            if (extensionDefinition.Loaded)
            {
                foreach (var context in Contexts.Values)
                {
                    var id = extensionDefinition.Identifier;

                    var ext = context.Extensions.FirstOrDefault(extension => extension.UniqueId == id.UniqueId);
                    if (ext != null)
                    {
                        datas.Add(context,ext.SaveToBuffer());
                    }
                }

                // unload
                foreach (var context in Contexts.Values)
                {
                    context.UnloadExtension(extensionDefinition.Identifier);
                }
            }

            // load
            if (readXml)
            {
                // With readXml, the definition is reread from its file before being loaded again.
                ExtensionManager.ReloadExtensionDefinition(extensionDefinition);
            }

            foreach (var context in Contexts.Values)
            {
                // Loads into every context, including an extension that was not loaded before the
                // call.
                context.LoadExtension(extensionDefinition);
            }

            // set memory
            foreach (var context in Contexts.Values)
            {
                var id = extensionDefinition.Identifier;
                var ext = context.Extensions.FirstOrDefault(extension => extension.UniqueId == id.UniqueId);
                // State is restored only in contexts where it was saved above.
                if (ext != null && datas.ContainsKey(context))
                {
                    var buffer = datas[context];
                    ext.LoadFromBuffer(buffer);
                }

                // The event fires for every context, whether or not the extension was found in it.
                context.FireExtensionsReloaded();
            }
        }

        /// <summary>
        /// Get if debug mode is on for Scripting Extensions
        /// </summary>
        public bool IsInDebug()
        {
            // Goes through GetPreferenceService, which returns this, and ends at the preference
            // helper's debug flag.
            return GetPreferenceService().GetDebugModeStatus();
        }

        /// <summary>
        /// Returns the interface to get and set custom settings.
        /// </summary>
        public override IExtensionsPreferences GetPreferenceService()
        {
            return this;
        }
        #endregion
    }
}
