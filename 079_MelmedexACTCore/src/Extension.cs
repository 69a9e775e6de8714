/*
 * Wraps one loaded extension: the constructor reads its data model and templates through an
 * ExtensionReader and creates an IronPython script scope for it. Init then runs its scripts, loads
 * its .NET assemblies, expands template controls and builds its wizard, workflow and application
 * definitions. Objects and result readers named by class are built from the loaded assemblies
 * first and from Python classes otherwise. SaveToBuffer and LoadFromBuffer write and read a
 * versioned binary stream of simulation data, attributes, wizards, custom application data and
 * user callback data, in one fixed order. Callbacks held by ExtensionInterface drive the solver
 * command methods and the Raise event methods.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.IO;
using System.Security.Policy;
using System.Linq;
using System.Diagnostics;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.Core.Events;
using IScriptEngine = Microsoft.Scripting.Hosting.ScriptEngine;
using IScriptSource = Microsoft.Scripting.Hosting.ScriptSource;
using Melmedex.ACT.Core.Messages;
using System.Diagnostics.CodeAnalysis;
using IScriptModule = Microsoft.Scripting.Hosting.ScriptScope;
using Melmedex.ACT.Interop;
using Melmedex.ACT.Core.Wizards;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.Workflow;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.XmlDataModel;
using Tag = Melmedex.ACT.Core.XmlDataModel.Tag;
using Wizard = Melmedex.ACT.Core.Wizards.Wizard;
using FileSystem = Melmedex.Utilities.FileSystem;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Interfaces.Analysis;
using System.Xml.Linq;
using Melmedex.ACT.Interfaces.Post;
using File = System.IO.File;
using Guid = System.Guid;
using SimEntity = Melmedex.ACT.Core.SimData.SimEntity;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// Object containing extension information and methods
    /// </summary>
    public class Extension : IExtension, IExtensionInternal, Wizards.IWizardExtension
    {
        #region Enums

        //
        // IMPORTANT: When making changes to the make sure to increment this.
        // This object is serialized!
        //
        private const int _versionObj = 7;

        #endregion

        #region Members

        //
        // .NET instance of extension programmer interface
        //
        private ExtensionInterface _interface;
        /// <summary>
        /// Control templates keyed by control name, filled by the reader in the constructor;
        /// ReplaceControlsUsingTemplates looks up a property's control name here.
        /// </summary>
        internal Dictionary<string, Template> Templates { get; private set; }

        //
        // Indicate if the extension has been made for testing
        //
        readonly bool _tmpExt;

        //
        // True if user interface has been initialised
        //
        private bool _userInterfaceInitialised;

        //
        // Store the defined image directories
        // Directories are expected to be absolute paths.
        List<string> _imagesDirs;

        // 
        // Wizard that was current when the ext context gets saved.
        //
        Wizard _loadedCurrentWizard;

        /// <summary>
        /// Most recently loaded assembly. It is public because the Python snippet built in
        /// AddAssemblyToScope reads it back through ExtAPI to add the reference, so each load
        /// overwrites it.
        /// </summary>
        public System.Reflection.Assembly CurrentAssembly;

        /// <summary>
        /// Chooses which API script file InitializeScope runs, through GetAPIFilePath.
        /// </summary>
        private bool TestMode { get; set; }
        public string Name { get; private set; }
        public int Version { get; private set; }

        /// <summary>
        /// Holds the created simulation objects. Only a temporary extension replaces it outright in
        /// LoadFromBuffer; otherwise loaded objects are added into this instance.
        /// </summary>
        private SimDataManager _simulationDataManager =
            new SimDataManager();

        private List<WizardDefinition> _wizardDefinitions =
            new List<WizardDefinition>();

        private List<ApplicationDefinition> _applicationDefinitions =
            new List<ApplicationDefinition>();

        /// <summary>
        /// Read-only wrapper over the workflow list that Init fills; it reflects the list's current
        /// contents rather than a snapshot.
        /// </summary>
        public ReadOnlyCollection<WorkflowExtensionDefinition> Workflows 
        {
            get { return _workflowDefinitions.AsReadOnly(); }
        }

        private List<WorkflowExtensionDefinition> _workflowDefinitions =
            new List<WorkflowExtensionDefinition>();

        /// <summary>
        /// Names added through AddVariable, recorded so CleanUp removes exactly those from the
        /// script scope; a name added twice is recorded twice.
        /// </summary>
        private List<String> _variables = new List<String>();

        /// <summary>
        /// Identifier in the database of extensions.
        /// </summary>
        private Guid _databaseIdentifier = Guid.NewGuid();

        /// <summary>
        /// Some wizards say that they need to be persistent after being created.
        /// Initialized when resuming the extension context.
        /// </summary>
        private List<Wizard> _persistentWizards = new List<Wizard>();

        /// <summary>
        /// Usage flags keyed by whoever set them; Used reads true when any one flag is true.
        /// </summary>
        protected Dictionary<string, bool> _usedFor = new Dictionary<string, bool>();

        /// <summary>
        /// Assemblies loaded by AddAssemblyToScope, searched in load order by
        /// CreateObjectController and GetReader before any Python class is tried.
        /// </summary>
        private List<System.Reflection.Assembly> Assemblies = new List<System.Reflection.Assembly>();

        /// <summary>
        /// Flag an extension as used context (deprecated).
        /// </summary>
        /// <param name="key">Used by.</param>
        /// <param name="used">Used.</param>
        public void SetUsedFor(string key, bool used)
        {
            // Upsert, so each key holds a single flag: an existing key is overwritten and a new
            // key is added.
            if (_usedFor.ContainsKey(key))
            {
                _usedFor[key] = used;
            }
            else
            {
                _usedFor.Add(key, used);
            }
        }

        /// <summary>
        /// Used in the extension context (deprecated).
        /// </summary>
        public bool Used
        {
            // An empty dictionary gives false. Example: with {"__internal__": false, "x": true}
            // this reads true even right after Used = false, because the setter only changes its
            // own key.
            get { return _usedFor.Values.Any(b => b); }

            set
            {
                SetUsedFor("__internal__", value);
            }
        }

        /// <summary>
        /// Gets the identifier for this extension for the possibility of
        /// caching its items in a database (maybe like SimData items).
        /// </summary>
        public Guid DatabaseIdentifier
        {
            get { return _databaseIdentifier; }
        }
        #endregion

        #region Properties
        public int MinorVersion { get; private set; }
        public IScriptEngine ScriptEngine { get; private set; }
        public string InstallDir { get; private set; }
        public ApplicationContext ApplicationContext { get; private set; }
        public ExtensionReader Reader { get; private set; }
        public IExtensionDefinition Definition { get { return Reader.Definition; } }
        public XmlDataModel.Extension DataModel { get; private set; }
        public IDefinitionIdentifier Identifier { get { return Reader.Definition.Identifier; } }
        public IScriptModule ScriptScope { get; private set; }

        public ExtensionId Id 
        { 
            // A new ExtensionId is built from the reader's identifier on every read.
            get { return new ExtensionId(Reader.Definition.Identifier); } 
        }

        public SimDataManager SimulationDataManager
        {
            get { return _simulationDataManager; }
        }

        public IAttributeCollection Attributes { get; protected set; }

        /// <summary>
        /// Used by the Raise methods to forward each event to every created entity.
        /// </summary>
        private IEnumerable<SimEntity> AllCreatedSimEntities
        {
            get
            {
                return _simulationDataManager.AllCreatedObjects;
            }
        }

        /// <summary>
        /// User-object view of the created objects held by the same manager.
        /// </summary>
        public IEnumerable<IUserObject> AllCreatedObjects
        {
            get { return _simulationDataManager.AllCreatedUserObjects; }
        }

        #endregion

        public ExtensionAPI ExtensionAPI
        {
            get
            {
                // Not cached: each read asks the application API for this extension's API object.
                // InitializeScope and CreateObjectController read it several times.
                return ApplicationContext.ApplicationAPI.GetExtensionApi(this);
            }
        }

        #region Object methods
        /// <summary>
        /// Builds an instance holding only a context, with no reader, data model or script scope.
        /// Because _tmpExt is set, LoadFromBuffer on such an instance only takes the saved
        /// simulation data and returns.
        /// </summary>
        internal Extension(ApplicationContext context)
        {
            ApplicationContext = context;
            _tmpExt = true;
        }

        internal Extension(ApplicationContext context, ExtensionReader reader, bool testMode = false)
        {
            TestMode = testMode;
            Used = false;
            Version = 0;
            MinorVersion = 0;
            Name = null;

            ApplicationContext = context;
            Reader = reader;

            XmlDataModel.Extension dataModel;
            Dictionary<string, Template> templates;
            // The data model must be read first, because the script module name below uses
            // DataModel.Name and the debug flag reads DataModel.Debug.
            Reader.GetDataModelAndTemplates(ApplicationContext, out dataModel, out templates);
            DataModel = dataModel;
            Templates = templates;
            InstallDir = Reader.Definition.Folder;

            Attributes = new AttributeCollection();

            // Debug extension mode (XML only)
            bool debug = false;
            // Only XML-format definitions honour the debug flag; every other format creates the
            // module with debug false.
            if (Reader.Definition.Format == "xml")
            {
                debug = DataModel.Debug || ApplicationContext.DebugMode;
            }

            // Build search path opf the script module
            List<string> paths = new List<string>();
            // The install folder is the only module search path. If it can't be resolved, the
            // error is swallowed and the module is created with an empty path list.
            try
            {
                var di = new System.IO.DirectoryInfo(InstallDir);
                string path = FileSystem.ConvertPathSeparator(FileSystem.ConvertPathSeparator(di.FullName));
                paths.Add(path);
            }
            catch { }

            // The module name is "extension_" + context name + "_" + extension name. For example,
            // context "ctx" and extension "Demo" give "extension_ctx_Demo"; GetModule looks the
            // module up by the same name.
            ScriptScope = context.Manager.CreateScriptModule(ApplicationContext, "extension_" + context.Name + "_" + DataModel.Name, debug, paths);
            ScriptEngine = ScriptScope.Engine;
            // The scope is initialised here, so the API variables and the API script are in place
            // before Init runs any extension script.
            InitializeScope(ScriptScope);

            // Masked definitions start without the log message.
            if (!Reader.Definition.Masked)
            {
                Log.WriteMessage(Melmedex.Core.Locale.Message.Format("Starting Python script engine version {0} for extension {1}.", 
                    ScriptEngine.LanguageVersion.ToString(), DataModel.Name));
            }
        }

        public ACTModule CreateOrUseModule(string name)
        {
            return ApplicationContext.Manager.CreateOrUseModule(ScriptEngine, name);
        }

        void InitializeScope(IScriptModule scriptScope)
        {
            // add all the extension functions and variables
            ExtensionAPI extApi = ExtensionAPI;
            if (extApi != null)
            {
                // The extension API's variables are set first, then the application's own scope
                // setup runs, then ExtAPI is set. Where two steps set the same name, the later
                // value stays.
                var vars = extApi.GetVariables();
                foreach (var entry in vars)
                {
                    scriptScope.SetVariable(entry.Key, entry.Value);
                }
            }

            // add application multi environment functions
            ApplicationContext.ApplicationAPI.InternalInitScope(scriptScope);

            // add new ExtAPI to script scope
            scriptScope.SetVariable("ExtAPI", ExtensionAPI);


            // add globals.
            {
                // The API script file depends on TestMode. A missing file is skipped, and an error
                // while running it is logged without stopping construction.
                string fileName = ApplicationContext.GetAPIFilePath(TestMode);
                try
                {
                    if (File.Exists(fileName))
                    {
                        ExecuteFile(fileName, scriptScope);
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteError(ex);
                }
            }
        }

        public IronPython.Runtime.PythonModule GetModule()
        {
            // First asks the manager for the module under the name used in the constructor. If the
            // manager has none, it falls back to the sys module imported in the scope and looks in
            // sys.modules under the same name.
            var module = ApplicationContext.Manager.GetModule("extension_" + ApplicationContext.Name + "_" + DataModel.Name);
            if (module != null)
            {
                return module.ModuleContext.Module;
            }
            var sys = ScriptScope.GetVariable("sys") as IronPython.Runtime.PythonModule;
            object modulesObj = null;
            if (sys != null)
            {
                object dict;
                sys.Get__dict__().TryGetValue("modules", out dict);
                if (dict != null)
                {
                    (dict as IronPython.Runtime.PythonDictionary).TryGetValue("extension_" + ApplicationContext.Name + "_" + DataModel.Name, out modulesObj);
                }
            }
            // Null when sys isn't imported into the scope, or when the name isn't in sys.modules.
            return modulesObj as IronPython.Runtime.PythonModule;
        }

        public string ReadImageDataModel(string images)
        {
            // Null or empty input yields null rather than a path.
            if (string.IsNullOrEmpty(images))
            {
                return null;
            }

            if (images.Contains("[ext.Folder]"))
            {
                Log.WriteWarning(Message.Format("Obsolete use of '[ext.Folder]', the default path is the extension folder."), LogMessageVisibility.Debug);
            }

            // Fix separator
            string img = images.Replace("[ext.Folder]", InstallDir);

            // The [ext.Folder] token becomes InstallDir, and a path that is still relative is
            // taken under InstallDir. Example: "images" with InstallDir "/ext/demo" becomes
            // "/ext/demo/images" before separators are normalised.
            if (!FileSystem.IsAbsolutePath(img))
            {
                img = Path.Combine(InstallDir, img);
            }
            img = FileSystem.ConvertPathSeparator(img, true);

            DirectoryInfo imageDir = new DirectoryInfo(img);
            // A directory that doesn't exist is logged as an error, and the caller receives null
            // instead of a path.
            if (!imageDir.Exists)
            {
                Log.WriteError(Message.Format("Can't find image directory '{0}', it will be ignored.", img));
                return null;
            }

            return img;
        }

        /// <summary>
        /// Lazily yields the interface's image directories first, then the data-model directories
        /// resolved by Init, so FindImage prefers interface directories. With checkExist false,
        /// entries are yielded without checking the disk. Relies on the list that Init fills.
        /// </summary>
        public IEnumerable<string> GetImageDirectories(bool checkExist = true)
        {
            foreach (string dirName in Interface.ImageDirectories)
            {
                if (checkExist && !Directory.Exists(dirName))
                {
                    continue;
                }

                yield return dirName;
            }

            // Add the images directories defined in the data model
            foreach (string dirName in _imagesDirs)
            {
                if (checkExist && !Directory.Exists(dirName))
                {
                    continue;
                }

                yield return dirName;
            }
        }

        public string FindImage(string name)
        {
            // The pattern matches any file extension: name "logo" finds "logo.png" or "logo.bmp".
            // The query is lazy, so FirstOrDefault stops at the first directory holding a match.
            // The order among files in one directory is whatever GetFiles returns.
            var query = GetImageDirectories()
                        .Select(s => new DirectoryInfo(s))
                        .SelectMany(dir =>
                            {
                                try
                                {
                                    return dir.GetFiles(name + ".*");
                                }
                                // If one of the folders can't be read, skip it and try the next one.
                                catch (Exception)
                                {
                                    return new FileInfo[0];
                                }
                            });
            FileInfo fileInfo = query.FirstOrDefault();
            if (fileInfo == null)
            {
                return null;
            }

            return fileInfo.FullName;
        }

        public void UpdateAttributes()
        {
            // Only a remote context that has services replaces the collection with the remote
            // copy; otherwise the local attributes stay as they are.
            if (ApplicationContext is RemoteApplicationContext)
            {
                if ((ApplicationContext as RemoteApplicationContext).Services != null)
                {
                    Attributes = (ApplicationContext as RemoteApplicationContext).Services.GetExtensionAttributes(Identifier.Serialize());
                }
            }
        }

        public void SetAttributeValueWithSync(string attrName, object attrValue)
        {
            // The local value is always set first. It is then sent to the remote services, keyed
            // by Name, only when the context is remote and has services.
            Attributes.SetValue(attrName, attrValue);
            if (ApplicationContext is RemoteApplicationContext)
            {
                if ((ApplicationContext as RemoteApplicationContext).Services != null)
                {
                    (ApplicationContext as RemoteApplicationContext).Services.SendExtensionAttribute(Name, attrName, attrValue);
                }
            }
        }
        #endregion

        #region Private methods

        #endregion

        #region Methods
        public ExtensionInterface Interface
        {
            // Created on first use and kept for the life of the extension.
            get { return _interface ?? (_interface = new ExtensionInterface(this)); }
        }

        public object ExecuteCommand(String command)
        {
            // Runs in the extension's own scope and discards the captured output.
            string dummy;
            return ExecuteCommand(command, ScriptScope, out dummy);
        }

        public static object ExecuteCommand(String command, IScriptModule scriptScope, out string standardOutput)
        {
            // Compiles first, so a syntax error throws before output is redirected. While the code
            // runs, the engine's output goes to a memory stream that is read back into
            // standardOutput. On success or failure, the previous output stream is then restored
            // with Encoding.Default.
            IScriptSource source = scriptScope.Engine.CreateScriptSourceFromString(command);
            var compiledCode = source.Compile();
            // The engine's current output stream, kept so the redirect can be undone afterwards.
            Stream stream = scriptScope.Engine.Runtime.IO.OutputStream;
            object retVal = null;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamReader sr = new StreamReader(ms))
                    {
                        scriptScope.Engine.Runtime.IO.SetOutput(sr.BaseStream, Encoding.UTF8);
                        retVal = compiledCode.Execute(scriptScope);
                        // Rewinds the captured stream so ReadToEnd returns everything the script
                        // printed.
                        sr.BaseStream.Seek(0, SeekOrigin.Begin);
                        standardOutput = sr.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                if (stream != null)
                {
                    scriptScope.Engine.Runtime.IO.SetOutput(stream, Encoding.Default);
                }
                // Rethrows after the output stream is restored, so callers still see the script's
                // exception.
                throw ex;
            }
            if (stream != null)
            {
                scriptScope.Engine.Runtime.IO.SetOutput(stream, Encoding.Default);
            }
            return retVal;
        }

        public object ExecuteFile(string file, IScriptModule scriptScope)
        {
            // Compiles with this extension's engine but runs in the given scope. Exceptions
            // propagate, which is why InitializeScope and ReadScripts wrap their calls.
            IScriptSource source = ScriptEngine.CreateScriptSourceFromFile(file);
            var compiledCode = source.Compile();
            var result = compiledCode.Execute(scriptScope);
            return result;
        }

        public object ExecuteFile(string file)
        {
            return ExecuteFile(file, ScriptScope);
        }

        public void AddVariable(String name, object value)
        {
            // The name is recorded for CleanUp before it is set in the scope.
            _variables.Add(name);
            ScriptScope.SetVariable(name, value);
        }

        public object CreateObjectController(String className, params object[] args)
        {
            if (String.IsNullOrEmpty(className))
            {
                return null;
            }
            // The timer is stopped on both return paths below.
            Stopwatch sw = TimeMonitoring.StartTimer("CreateObjectController");
            // try to construct object from assembly first
            foreach (var ass in Assemblies)
            {
                // The assembly lookup uses the full class name, including any namespace, before
                // the Python path below splits it.
                var type = ass.GetType(className);
                if (type != null)
                {
                    var ctors = type.GetConstructors();
                    // Picks the first public constructor with one more parameter than args, since
                    // the extension API always goes first. Example: two args need a
                    // three-parameter constructor called as (ExtensionAPI, a, b). Parameter types
                    // aren't checked, and an exception from Invoke isn't caught here.
                    var ctor = ctors.FirstOrDefault(c => c.GetParameters().Count() == args.Count() + 1);
                    if (ctor != null)
                    {
                        var ctorArgs = new object[args.Count() + 1];
                        ctorArgs[0] = ExtensionAPI;
                        int argIdx = 1;
                        foreach (var arg in args)
                        {
                            ctorArgs[argIdx] = arg;
                            ++argIdx;
                        }
                        var obj = ctor.Invoke(ctorArgs);
                        sw.Stop();
                        return obj;
                    }
                }
            }
            // if not found or not constructible via interop then lookup/import python type
            int lastDot = className.LastIndexOf('.');
            // A dotted name is split at its last dot and imported into the scope. Example:
            // "pkg.shapes.Box" runs "import pkg.shapes" then "from pkg.shapes import Box", leaving
            // "Box" to look up below. An import failure is logged, and the lookup is still tried.
            if (lastDot >= 0)
            {
                var mod = className.Substring(0, lastDot);
                className = className.Substring(lastDot + 1);
                try
                {
                    ScriptEngine.Execute("import " + mod, ScriptScope);
                    ScriptEngine.Execute("from " + mod + " import " + className, ScriptScope);
                }
                catch (Exception ex)
                {
                    Log.WriteError(Message.Format("Can't import class '{0}' from module '{1}'", className, mod));
                    Log.WriteError(ex);
                }
            }
            object retObj = null;
            try
            {
                // An undotted name must already be defined in the scope, for example by an
                // extension script.
                var type = ScriptScope.GetVariable(className);
                // The extension API is prepended to at most six args. More than six throws inside
                // the try, so the error is logged and the method returns null.
                if (args.Length == 0)
                {
                    retObj = ScriptEngine.Operations.CreateInstance(type, ExtensionAPI);
                }
                if (args.Length == 1)
                {
                    retObj = ScriptEngine.Operations.CreateInstance(type, ExtensionAPI, args[0]);
                }
                if (args.Length == 2)
                {
                    retObj = ScriptEngine.Operations.CreateInstance(type, ExtensionAPI, args[0], args[1]);
                }
                if (args.Length == 3)
                {
                    retObj = ScriptEngine.Operations.CreateInstance(type, ExtensionAPI, args[0], args[1], args[2]);
                }
                if (args.Length == 4)
                {
                    retObj = ScriptEngine.Operations.CreateInstance(type, ExtensionAPI, args[0], args[1], args[2], args[3]);
                }
                if (args.Length == 5)
                {
                    retObj = ScriptEngine.Operations.CreateInstance(type, ExtensionAPI, args[0], args[1], args[2], args[3], args[4]);
                }
                if (args.Length == 6)
                {
                    retObj = ScriptEngine.Operations.CreateInstance(type, ExtensionAPI, args[0], args[1], args[2], args[3], args[4], args[5]);
                }
                if (args.Length > 6)
                {
                    throw new Exception("Too many arguments.");
                }
            }
            catch (Exception ex)
            {
                Log.WriteError(Message.Format("Unable to instanciate object from class '{0}'.", className));
                Log.WriteError(ex);
            }

            sw.Stop();
            return retObj;
        }

        public void CleanUp()
        {
            //  remove the extension API object reference...
            ApplicationContext.ApplicationAPI.RemoveExtensionApi(this);
            // The extension API is removed first. After that, only the variables added through
            // AddVariable are removed; everything else in the scope stays.
            if (ScriptScope != null)
            {
                foreach (var var in _variables)
                {
                    ScriptScope.RemoveVariable(var);
                }
            }
        }

        public void Init()
        {
            // Must run after the constructor, whose script scope it fills. Image directories are
            // resolved first. Scripts and script blocks run before assemblies load. Interfaces are
            // read before templates replace controls, and definitions are built last.
            Name = DataModel.Name;
            Version = DataModel.Version;
            MinorVersion = DataModel.MinorVersion;

            // resolve image directories

            _imagesDirs = new List<string>();
            foreach (ImageDirectory dir in DataModel.ImageDirectory)
            {
                // Each data-model directory goes through ReadImageDataModel, so a directory that
                // doesn't exist is kept in the list as null.
                _imagesDirs.Add(ReadImageDataModel(dir.Directory));
            }

            // User interface elements
            _userInterfaceInitialised = false;

            // add commands and functions
            {
                string scriptBlocks = Reader.Definition.ScriptBlocks;
                // For wbex definitions the script blocks run here. Errors are logged and, inside a
                // command context, also published as a progress error and waited on. Other formats
                // run their blocks in ReadScripts.
                if(!string.IsNullOrEmpty(scriptBlocks) && Reader.Definition.Format == "wbex")
                {
                    try
                    {
                        ExecuteCommand(scriptBlocks);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteError(ex);
                        if(Melmedex.Core.Commands.CurrentContext.AsCommandContext != null)
                        {
                            var evt = new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.ProgressError, "ACT_Error", "ACT", ex.Message);
                            Melmedex.Core.Commands.CurrentContext.AsCommandContext.EventManager.PublishAndWait(evt);
                        }
                    }
                }

                ReadScripts();

                foreach (Melmedex.ACT.Core.XmlDataModel.Assembly assemblyDm in DataModel.Assemblies)
                {
                    string src = assemblyDm.Src;
                    string nameSpace = assemblyDm.Namespace;
                    string context = assemblyDm.Context;

                    // Context is a '|'-separated list, and the assembly is skipped unless one
                    // trimmed entry equals the application's name. Example: "A | B" loads in
                    // context B and is skipped in context C. An empty context loads everywhere.
                    if (!string.IsNullOrEmpty(context))
                    {
                        string[] contexts = context.Split('|');
                        IEnumerable<string> t = contexts.Select(o => o.Trim());
                        if (t.All(o => o != ApplicationContext.Name))
                        {
                            continue;
                        }
                    }

                    // Same path rules as for image directories: the token is replaced, and
                    // relative paths are taken under InstallDir.
                    if (src.Contains("[ext.Folder]"))
                    {
                        Log.WriteWarning(Message.Format("Obsolete use of '[ext.Folder]', the default path is the extension folder."), LogMessageVisibility.Debug);
                    }

                    // Fix separator
                    src = src.Replace("[ext.Folder]", InstallDir);

                    if (!FileSystem.IsAbsolutePath(src))
                    {
                        src = Path.Combine(InstallDir, src);
                    }

                    // A load failure is logged inside AddAssemblyToScope, and the loop continues
                    // with the next assembly.
                    AddAssemblyToScope(src, nameSpace);
                }

                // Resolve templates
                {
                    string[] defaultTemplateDirs = new string[]  
                    { 
                        // List of default templates directories (User)
                        Path.Combine(Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "templates", "Common"), 
                        Path.Combine(Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "templates", ApplicationContext.Name),

                        // List of default templates directories (Install dir)
                        Path.Combine(Melmedex.ACT.Core.ACTAppConfiguration.ACTInstallFolder, "templates", "Common"), 
                        Path.Combine(Melmedex.ACT.Core.ACTAppConfiguration.ACTInstallFolder, "templates", ApplicationContext.Name)
                    };

                    // Read the user interface definition
                    foreach(Interface interfaceDm in DataModel.Interfaces)
                    {
                        // Every interface whose contexts include this application is applied in
                        // turn to the same ExtensionInterface.
                        if (interfaceDm.Contexts.Contains(ApplicationContext.Name))
                        {
                            Interface.SetDataModel(interfaceDm);
                            Interface.ReadDataModel();
                        }
                    }

                    // Replace controls with templates
                    if (DataModel.ParentPropertiesInfosByType.ContainsKey(typeof(PropertyBase)))
                    {
                        // Maps each parent object to the reflected properties that hold
                        // PropertyBase lists; each such list is rewritten in place.
                        var it = DataModel.ParentPropertiesInfosByType[typeof(PropertyBase)];
                        foreach(var r in it)
                        {
                            var propertiesInfos = r.Value;
                            foreach(var propertiesInfo in propertiesInfos)
                            {
                                var properties = propertiesInfo.GetValue(r.Key, null) as List<PropertyBase>;
                                if(properties != null)
                                {
                                    ReplaceControlsUsingTemplates(properties);
                                }
                            }
                        }
                    }

                    // Runs after controls have been replaced. The object definitions it builds are
                    // then registered with the application's object manager.
                    _simulationDataManager.FillDefinitions(this);

                    // Register object definitions
                    foreach (var objectDef in _simulationDataManager.ObjectDefinitions)
                    {
                        ApplicationContext.ApplicationAPI.ObjectManager.RegisterObjectDefinition(objectDef);
                    }

                    // Read wizards
                    foreach (var wizard in DataModel.Wizards.Where(w => w.Contexts.Contains(ApplicationContext.Name)))
                    {
                        // Wizards and applications are filtered by context name, but workflows are
                        // not: every workflow in the data model gets a definition.
                        WizardDefinition wizardDefinition = new WizardDefinition(wizard, this);
                        _wizardDefinitions.Add(wizardDefinition);
                    }

                    // Read workflows
                    foreach (var workflow in DataModel.Workflows)
                    {
                        var workflowDefinition = new WorkflowExtensionDefinition() 
                        { 
                            Extension = this,
                            DataModel = workflow
                        };
                        _workflowDefinitions.Add(workflowDefinition);
                    }

                    foreach (var app in DataModel.Applications.Where(w => w.Contexts.Contains(ApplicationContext.Name)))
                    {
                        var customApp = new ApplicationDefinition() { DataModel = app, Extension = this };
                        _applicationDefinitions.Add(customApp);
                    }
                }
            }
        }

        private void ReadScripts()
        {
            // When ReadPythonFiles is set, each script file runs in order, except compiled scripts
            // of wbex definitions. Otherwise the script blocks run here for non-wbex formats.
            // Either way, a definition's blocks run once.
            if (DataModel.ReadPythonFiles)
            {
                foreach (Script script in DataModel.Scripts)
                {
                    if(script.Compiled && Reader.Definition.Format == "wbex")
                    {
                        continue;
                    }
                    string fileName = script.Filename;
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        if (fileName.Contains("[ext.Folder]"))
                        {
                            Log.WriteWarning(Message.Format("Obsolete use of '[ext.Folder]', the default path is the extension folder."), LogMessageVisibility.Debug);
                        }

                        // Fix separator
                        string source = fileName.Replace("[ext.Folder]", InstallDir);

                        if (!FileSystem.IsAbsolutePath(source))
                        {
                            source = Path.Combine(InstallDir, source);
                        }

                        // Resolved to a full path before execution. A failing script is logged,
                        // and the next one still runs.
                        source = FileSystem.ConvertPathSeparator(new FileInfo(source).FullName);
                        try
                        {
                            ExecuteFile(source);
                        }
                        catch (Exception ex)
                        {
                            Log.WriteError(ex);
                        }
                    }
                }
            }
            else
            {
                string scriptBlocks = Definition.ScriptBlocks;
                // Unlike the file branch, an exception here isn't caught, so it leaves Init
                // unfinished.
                if (!string.IsNullOrEmpty(scriptBlocks) && Reader.Definition.Format != "wbex")
                {
                    ExecuteCommand(scriptBlocks);
                }
            }

        }

        public IEnumerable<WizardDefinition> WizardDefinitions
        {
            get
            {
                return _wizardDefinitions;
            }
        }
        
        /// <summary>
        /// Replace controls in the data model with templates
        /// </summary>
        /// <param name="propertiesDataModels">Datamodel to replace pirmtives controls</param>
        protected virtual void ReplaceControlsUsingTemplates(List<PropertyBase> propertiesDataModels)
        {
            int i = 0;
            // The index only advances when nothing is replaced, so a freshly inserted control is
            // examined again. A template whose own control names another template is therefore
            // expanded in turn.
            while (i < propertiesDataModels.Count())
            {
                PropertyBase propertyDataModel = propertiesDataModels[i];
                PropertyGroup propertyGroup = propertyDataModel as PropertyGroup;
                PropertyTable table = propertyDataModel as PropertyTable;
                // Nested groups and tables are processed first, depth first, before the property's
                // own control is checked.
                if (propertyGroup != null)
                {
                    ReplaceControlsUsingTemplates(propertyGroup.Properties);
                }
                else
                {
                    if (table != null)
                    {
                        ReplaceControlsUsingTemplates(table.Properties);
                    }
                }
                string control = propertyDataModel.Control;
                // A property is replaced only when its control isn't natively supported and a
                // template of that name exists; otherwise it is left as is.
                if ((control != null) && (!ApplicationContext.ApplicationAPI.SupportedControls.Contains(control)) && Templates.ContainsKey(control))
                {
                    Template template = Templates[control];

                    PropertyBase propertyBaseDataModel = template.NewProperty;
                    List<XmlDataModel.Callbacks> callbacks = propertyDataModel.Callbacks;
                    XmlDataModel.Attributes dataModelAttributes = propertyDataModel.Attributes;

                    // A fresh property is parsed from the template's XML each time, so
                    // replacements don't share objects.
                    PropertyBase newControl = XmlReaders.ReadXml<PropertyBase>(propertyBaseDataModel.Xml);
                    // The template's callbacks stay first, and the property's own callbacks are
                    // appended after them.
                    newControl.Callbacks = newControl.Callbacks.Concat(callbacks).ToList();
                    // The property's own attribute values are written over the template's values.
                    if (dataModelAttributes != null)
                    {
                        if (newControl.Attributes == null)
                        {
                            newControl.Attributes = new XmlDataModel.Attributes();
                        }
                        Dictionary<string, string> values = dataModelAttributes.Values;
                        foreach (KeyValuePair<string, string> val in values)
                        {
                            if (values.ContainsKey(val.Key))
                            {
                                newControl.Attributes.Values[val.Key] = val.Value;
                            }
                            else
                            {
                                newControl.Attributes.Add(val.Key, val.Value);
                            }
                        }
                    }

                    // Every XML-mapped property is copied from the original except the one mapped
                    // to "control", so the new control keeps the template's control name.
                    foreach (var xmlAttr in propertyDataModel.AttributePropertySet)
                    {
                        var attr = from p in xmlAttr.GetAttributes<XmlAttributeAttribute>()
                                   where p.Name == "control"
                                   select p;
                        if (!attr.Any())
                        {
                            object value = xmlAttr.GetValue(propertyDataModel, null);
                            xmlAttr.SetValue(newControl, value, null);
                        }
                    }

                    if (newControl.Attributes == null)
                    {
                        newControl.Attributes = new XmlDataModel.Attributes();
                    }
                    // Tags the result with the template name and its version, formatted in
                    // invariant culture.
                    newControl.Attributes.Add("template", control);
                    newControl.Attributes.Add("template_version", template.Version.ToString(CultureInfo.InvariantCulture));

                    // Puts the new control at the same position, keeping sibling order.
                    propertiesDataModels.RemoveAt(i);
                    propertiesDataModels.Insert(i, newControl);
                }
                else
                {
                    ++i;
                }
            }
        }

        public IEnumerable<ApplicationDefinition> ApplicationDefinitions
        {
            get { return _applicationDefinitions; }
        }

        public FilterDefinition GetFilterDefinitionByName(string filterName)
        {
            // Returns null for an unknown filter name instead of throwing.
            return !Interface.Filters.ContainsKey(filterName) ? null : Interface.Filters[filterName];
        }

        public void InitUserInterface()
        {
            // The guard makes the user interface be read only once; Init resets the flag.
            if (!_userInterfaceInitialised)
            {
                _userInterfaceInitialised = true;
                Interface.ReadUserInterfaceDataModel();
            }
        }

        public ICustomResultReader GetReader(String className, params String[] infos)
        {
            object obj = null;
            if (String.IsNullOrEmpty(className))
            {
                return null;
            }
            // try to construct object from assembly first
            foreach (var ass in Assemblies)
            {
                var type = ass.GetType(className);
                if (type != null)
                {
                    // Takes the first constructor with exactly one parameter and passes the whole
                    // infos array as that argument.
                    var ctor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Count() == 1);
                    if (ctor != null)
                    {
                        obj = ctor.Invoke(new object[] { infos });
                        break;
                    }
                }
            }
            // if not found or not constructible via interop then lookup/import python type
            if (obj == null)
            {
                try
                {
                    var type = ScriptScope.GetVariable(className);
                    // The Python fallback also passes the infos array as the single constructor
                    // argument. A failure is logged and leaves obj null.
                    obj = ScriptEngine.Operations.CreateInstance(type, new object[] { infos });
                }
                catch (Exception ex)
                {
                    string msg = Message.Format("Unable to instantiate object from class '{0}' on extension {1}.", className, Name);
                    Log.WriteError(msg, ex);
                }
            }

            // Readers deriving from ResultReaderBase are wrapped in CustomResultReader. Any object
            // that still isn't an ICustomResultReader comes back as null.
            if (obj is ResultReaderBase)
            {
                obj = new CustomResultReader((ResultReaderBase)obj);
            }

            if (obj == null)
            {
                return null;
            }
            return obj as ICustomResultReader;
        }

        public byte[] SaveToBuffer()
        {
            // Writes, in order: the format version, the simulation data manager and the
            // attributes. Next come a flag plus the current wizard when this extension owns it,
            // and a flag plus custom application data when this extension owns the application.
            // Then come the count and objects of this extension's persistent wizards, followed by
            // whatever SaveCallback writes. LoadFromBuffer reads the same order, so changing it
            // needs a _versionObj bump and a matching branch there.
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // Simple style doesn't require the exact assembly version when the data is read back.
            binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

            MemoryStream memoryStream = new MemoryStream();
            // The writer shares the memory stream, so SaveCallback data lands after the
            // formatter's objects.
            BinaryWriter writer = new BinaryWriter(memoryStream);
            
            try
            {
                binaryFormatter.Serialize(memoryStream, _versionObj);
                
                // Simulation data
                binaryFormatter.Serialize(memoryStream, _simulationDataManager);

                // Attributes
                binaryFormatter.Serialize(memoryStream, (AttributeCollection)Attributes);

                // Current wizard
                Wizard wizard = ApplicationContext.WizardsManager.CurrentWizard;
                // Only a current wizard owned by this extension is saved; a false flag tells the
                // reader that no wizard object follows.
                if (wizard == null || wizard.Extension != this)
                {
                    binaryFormatter.Serialize(memoryStream, false);
                }
                else
                {
                    binaryFormatter.Serialize(memoryStream, true);
                    binaryFormatter.Serialize(memoryStream, ApplicationContext.WizardsManager.CurrentWizard);
                }

                // Application data
                CustomApplication.Application app = null;
                if (ApplicationContext is CustomApplicationContext)
                {
                    app = ApplicationContext.ApplicationAPI as CustomApplication.Application;
                }
                if (app == null || app.Extension != this)
                {
                    binaryFormatter.Serialize(memoryStream, false);
                }
                else
                {
                    binaryFormatter.Serialize(memoryStream, true);
                    // The application writes its data straight to the stream, not through the
                    // formatter.
                    app.SaveApplicationData(memoryStream);
                }

                // hold instances of persistent wizards
                var persistentWizards = ApplicationContext.WizardsManager.PersistentWizards
                                                          .Where(w => w.Extension == this);
                // The count goes first so the reader knows how many wizard objects follow.
                int count = persistentWizards.Count();
                binaryFormatter.Serialize(memoryStream, count);

                foreach (var wizard2 in persistentWizards)
                {
                    binaryFormatter.Serialize(memoryStream, wizard2);
                }
                
                // User calls backs
                if (Interface.SaveCallback != null)
                {
                    Interface.SaveCallback.Invoke(writer);
                }
            }
            catch (SerializationException ex)
            {
                // Only serialization errors are caught here. The buffer then holds what was
                // written up to the failure and is still returned.
                Log.WriteError((Exception)ex);
            }

            memoryStream.Seek(0, SeekOrigin.Begin);
            // ToArray copies the whole stream regardless of its position.
            byte[] array = memoryStream.ToArray();
            memoryStream.Close();

            return array;
        }

        public string SaveToString()
        {
            byte[] array = SaveToBuffer();
            // Base64 text form of the buffer; LoadFromString reverses it.
            string result = Convert.ToBase64String(array);
            return result;
        }

        public void LoadFromBuffer(byte[] array)
        {
            // Reads what SaveToBuffer wrote, branching on the saved version: 1 carries only
            // simulation data; 2-3 a counted list of attribute key/value pairs; 4 and up an
            // AttributeCollection; 5 and up the current wizard; 6 and up application data; 7
            // persistent wizards; 3 and up callback data. Example: a version 5 buffer reads
            // attributes and the wizard flag, skips application data and persistent wizards, then
            // runs ResumeCallback.
            Stopwatch sw1 = TimeMonitoring.StartTimer("LoadExtensionData - " + Name);
            MemoryStream memoryStream = new MemoryStream(array);

            // Passing this extension as the streaming context's extra state lets deserialized
            // objects reach it while they are deserialized.
            StreamingContext context = new StreamingContext(StreamingContextStates.All, this);
            BinaryFormatter binaryFormatter = new BinaryFormatter(null, context);
            binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            ActSerializationBinder binder = new ActSerializationBinder();
            binaryFormatter.Binder = binder;

            // If reading the version fails, this default of 1 makes every later block skip its
            // reads.
            int version = 1;

            // Cleared so a second load doesn't keep wizards left from the previous one.
            _persistentWizards.Clear();

            try
            {
                version = (int)binaryFormatter.Deserialize(memoryStream);

                Stopwatch sw2 = TimeMonitoring.StartTimer("Resume SimData - " + Name);
                SimDataManager sim = binaryFormatter.Deserialize(memoryStream) as SimDataManager;
                sw2.Stop();

                // A temporary extension only swaps in the loaded manager and stops: no entities
                // are registered and nothing further is read.
                if (_tmpExt)
                {
                    _simulationDataManager = sim;
                    memoryStream.Close();
                    TimeMonitoring.StopTimer("LoadExtensionData - " + Name);
                    return;
                }

                // Otherwise the loaded manager isn't kept. After its post-load setup, each of its
                // objects is added to the existing manager and registered with the application
                // context.
                if (sim != null)
                {
                    Stopwatch sw3 = TimeMonitoring.StartTimer("SimData After Load - " + Name);
                    sim.InitAfterLoad();
                    sw3.Stop();
                    Stopwatch sw4 = TimeMonitoring.StartTimer("SimData After Load 2 - " + Name);
                    foreach (var entity in sim.AllCreatedObjects)
                    {
                        _simulationDataManager.AddExistingObject(entity);
                        ApplicationContext.RegisterEntity(entity);
                    }
                    sw4.Stop();
                }
            }
            catch (Exception ex)
            {
                Log.WriteError(ex);
            }

            {

                try
                {
                    // Attribute block: versions 2 and 3 stored a count followed by key/value
                    // pairs, and from version 4 on a whole AttributeCollection is stored.
                    if (version > 1)
                    {
                        if (version < 4)
                        {
                            Attributes = new AttributeCollection();

                            // Load attributes collection
                            int count = (int)binaryFormatter.Deserialize(memoryStream);

                            for (int i = 0; i < count; ++i)
                            {
                                string key = binaryFormatter.Deserialize(memoryStream) as string;
                                object attributeValue = binaryFormatter.Deserialize(memoryStream);
                                Attributes.SetValue(key, attributeValue);
                            }
                        }
                        else
                        {
                            // A collection that fails to deserialize is logged and replaced with
                            // an empty one, and reading continues.
                            try
                            {
                                Attributes = (AttributeCollection)binaryFormatter.Deserialize(memoryStream);
                                ((AttributeCollection)Attributes).PostDeserialization();
                            }
                            catch (Exception ex)
                            {
                                Log.WriteError(ex);
                                Attributes = new AttributeCollection();
                            }
                        }

                        if (version > 4)
                        {
                            // If wizard was saved, load it.
                            bool wizard = (bool)binaryFormatter.Deserialize(memoryStream);
                            if (wizard)
                            {
                                var w = binaryFormatter.Deserialize(memoryStream) as Wizard;
                                _loadedCurrentWizard = w;
                            }
                        }

                        // deserialize the application data if it does exist
                        if (version > 5)
                        {
                            // Expects the application API to be a CustomApplication.Application
                            // when the flag is true, since SaveToBuffer only writes true in that
                            // case.
                            if ((bool)binaryFormatter.Deserialize(memoryStream))
                            {
                                var app = ApplicationContext.ApplicationAPI as CustomApplication.Application;
                                app.ResumeApplicationData(memoryStream);
                            }
                        }
                        // hold instances of persistent wizards
                        if (version > 6)
                        {
                            int count = (int)binaryFormatter.Deserialize(memoryStream);
                            for(int i=0; i<count; ++i)
                            {
                                var wizard = binaryFormatter.Deserialize(memoryStream) as Wizard;
                                _persistentWizards.Add(wizard);
                            }
                        }
                    }

                    // The remaining bytes go to ResumeCallback through a BinaryReader on the same
                    // stream, mirroring SaveCallback.
                    if (version > 2)
                    {
                        BinaryReader reader = new BinaryReader(memoryStream);
                        if (Interface.ResumeCallback != null)
                        {
                            Interface.ResumeCallback.Invoke(reader);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteError(ex);
                }

                // The stream is closed and the timer stopped before the wizards are handed over.
                memoryStream.Close();
                sw1.Stop();

                // Persistent wizards go to the wizards manager first. The saved current wizard is
                // then initialised, and the field is cleared so it is used only once.
                if (_persistentWizards.Any())
                {
                    ApplicationContext.WizardsManager.InitializePersistentWizards(this, _persistentWizards);
                }

                if (_loadedCurrentWizard != null)
                {
                    ApplicationContext.ApplicationAPI.InitializeLoadedWizard(this, _loadedCurrentWizard);
                    _loadedCurrentWizard = null;
                }
            }
        }

        public void LoadFromString(string str)
        {
            byte[] array = Convert.FromBase64String(str);
            LoadFromBuffer(array);
        }

        public void LogErrorMessage(string message)
        {
            Log.WriteError(message);
        }

        /// <summary>
        /// Built-in callbacks returned by GetFilterCB for the reserved names "returnTrue" and
        /// "returnFalse".
        /// </summary>
        public bool DefaultReturnTrueCb()
        {
            return true;
        }

        public bool DefaultReturnFalseCb()
        {
            return false;
        }

        public Func<bool> GetFilterCB(string name)
        {
            // Any name other than the two reserved ones is fetched from the script scope as
            // Func<bool>. A missing or non-convertible variable is logged and gives null.
            if (name == "returnTrue")
            {
                return DefaultReturnTrueCb;
            }
            if (name == "returnFalse")
            {
                return DefaultReturnFalseCb;
            }
            try
            {
                return ScriptScope.GetVariable<Func<bool>>(name);
            }
            catch
            {
                Log.WriteError(Message.Format("Unable to find callback method '{0}', named '{1}', in python file.", name, name));
            }
            return null;
        }

        public void AddAssemblyToScope(string src, string nameSpace)
        {
            try
            {
                // Loads the assembly from its full path and stores it in CurrentAssembly and
                // Assemblies. It then runs a Python snippet that adds the reference through
                // ExtAPI.Extension.CurrentAssembly and imports the namespace. Example: namespace
                // "Tools" runs "import clr", the AddReference line and "import Tools". Any failure
                // is logged; if only the script fails, the assembly stays in Assemblies.
                var file = new FileInfo(src);
                CurrentAssembly = System.Reflection.Assembly.LoadFrom(FileSystem.ConvertPathSeparator(file.FullName));
                Assemblies.Add(CurrentAssembly);
                var module = "import clr\n";
                module += String.Format("clr.AddReference(ExtAPI.Extension.CurrentAssembly)\n");
                module += String.Format("import {0}\n", nameSpace);
                ExecuteCommand(module);
            }
            catch (Exception ex)
            {
                Log.WriteError(Message.Format("Unable to load assembly '{0}' with namespace '{1}'.", src, nameSpace), ex);
            }
        }

        public string UniqueId
        {
            get { return Identifier.UniqueId; }
        }

        public void GetPreCommands(IAnalysis analysis, StringWriter stream)
        {
            // Does nothing without a callback; otherwise the callback writes into the given
            // stream.
            if (Interface.GetPreCommandsCallback == null)
            {
                return;
            }

            Interface.GetPreCommandsCallback.Invoke(analysis, stream);
        }

        public void GetSolveCommands(IAnalysis analysis, int step, StringWriter stream)
        {
            // When the plain solve callback is set it takes precedence and writes only at step 1,
            // so with both set, step 2 writes nothing. The time-dependent callback is called for
            // every step with its number.
            if (Interface.GetSolveCommandsCallback == null && Interface.GetSolveTimeDependentCommandsCallback == null)
            {
                return;
            }

            if (Interface.GetSolveCommandsCallback != null)
            {
                if(step != 1)
                {
                    return;
                }

                Interface.GetSolveCommandsCallback.Invoke(analysis, stream);
            }
            else
            {
                Interface.GetSolveTimeDependentCommandsCallback.Invoke(analysis, step, stream);
            }
        }

        public void GetPostCommands(IAnalysis analysis, StringWriter stream)
        {
            // Same pattern as GetPreCommands, for the post-processing callback.
            if (Interface.GetPostCommandsCallback == null)
            {
                return;
            }

            Interface.GetPostCommandsCallback.Invoke(analysis, stream);
        }

        public void RaiseOnReady()
        {
            // The extension-level callback runs first, then every created simulation entity gets
            // the same event. The other Raise methods follow this pattern, except the units
            // change, which has no entity step.
            if (Interface.OnReadyCallback != null)
            {
                Interface.OnReadyCallback.Invoke();
            }
            foreach (var entity in AllCreatedSimEntities)
            {
                entity.OnReady();
            }
        }

        public void RaiseOnUnitsChanged()
        {
            if (Interface.OnUnitsChangedCallback != null)
            {
                Interface.OnUnitsChangedCallback.Invoke();
            }
        }

        public void RaiseOnBodySuppressStateChange(uint refId, bool suppressed)
        {
            if (Interface.OnBodySuppressStateChangeCallback != null)
            {
                Interface.OnBodySuppressStateChangeCallback.Invoke(refId, suppressed);
            }

            foreach (var entity in AllCreatedSimEntities)
            {
                entity.OnBodySuppressStateChange(refId, suppressed);
            }
        }

        public void RaiseOnAfterGeometryUpdate()
        {
            if (Interface.OnAfterGeometryUpdateCallback != null)
            {
                Interface.OnAfterGeometryUpdateCallback.Invoke();
            }

            foreach (var entity in AllCreatedSimEntities)
            {
                entity.OnAfterGeometryUpdate();
            }
        }

        #region Obsoletes

        /// <summary>
        /// Each obsolete accessor logs the call, then delegates to Attributes.
        /// </summary>
        [Obsolete("Use Attributes.GetValue method instead.")]
        public object GetAttributeValue(string attrName, object defaultValue)
        {
            Log.LogObsoleteCall();
            return Attributes.GetValue(attrName, defaultValue);
        }

        [Obsolete("Use Attributes[\"attributeName\"] instead.")]
        public object GetAttributeValue(string attrName)
        {
            Log.LogObsoleteCall();
            return Attributes.GetValue(attrName);
        }

        [Obsolete("Use Attributes[\"attributeName\"] instead.")]
        public string GetAttributeValueAsString(string attrName)
        {
            Log.LogObsoleteCall();
            return Attributes.GetStringValue(attrName);
        }

        [Obsolete("Use Attributes[\"attributeName\"] = value instead.")]
        public void SetAttributeValue(string attrName, object attrValue)
        {
            Log.LogObsoleteCall();
            Attributes.SetValue(attrName, attrValue);
        }
        #endregion

        #endregion
    }
}
