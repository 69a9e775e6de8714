using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interop;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using IronPython.Runtime;
using Melmedex.Utilities.Collections;
using System.IO;
using Melmedex.Utilities;
using Melmedex.Core.Locale;
using Melmedex.ACT.Interfaces.Common;
using Object = System.Object;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// Engines and modules are static, so every Manager instance in the process shares them, while
    /// extension readers are kept per instance.
    /// </summary>
    public abstract class Manager
    {
        protected static ScriptEngine _releaseEngine;
        protected static ScriptEngine _debugEngine;

        ///<summary> Contains all known modules, determined by their name </summary>
        private static readonly System.Collections.Generic.Dictionary<string, ACTModule> _modules = new System.Collections.Generic.Dictionary<string, ACTModule>();

        public abstract ExtensionManager ExtensionManager { get; protected set; }

        public abstract ILoadUnloadExtensions GetLoadServices();
        public abstract IInstallUninstallExtensions GetInstallServices();
        public abstract IBuildBinaryExtensions GetBuildServices();
        public abstract IReloadExtensions GetReloadServices();
        public abstract IIsInDebug GetDebugServices();
        public abstract IExtensionsPreferences GetPreferenceService();

        // Xml reader per extension
        // Accessible with ExtensionReader GetExtensionReader(IExtensionDefinition definition) function
        private readonly Dictionary<IExtensionDefinition, ExtensionReader> _extensionReaders = new Dictionary<IExtensionDefinition, ExtensionReader>();

        ///<summary>Last ExtensionReader error</summary>
        public string LastReaderError { get; private set; }

        protected Manager()
        {
            ReuseEngine = true;
        }

        /// <summary>
        /// Gets the contexts. The default implementation returns a null object.
        /// </summary>
        /// <value>The contexts.</value>
        public virtual ReadOnlyDictionary<string, ApplicationContext> Contexts
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Stores the context. The default implementation does nothing.
        /// </summary>
        /// <param name="context">The context.</param>
        public virtual void RegisterContext(ApplicationContext context)
        {
        }

        /// <summary>
        /// Unregisters the context. The default implementation does nothing.
        /// </summary>
        /// <param name="context">The context.</param>
        public virtual void UnregisterContext(ApplicationContext context)
        {

        }

        ///<summary>Choose if python reuses the last engine created for the same context or create a new one</summary>
        public bool ReuseEngine { get; set; }

        /// <summary>
        /// Write an info message to ACT (and the corresponding application) log
        /// </summary>
        /// <param name="msg">message content</param>
        public void WriteMessage(string msg)
        {
            Log.WriteMessage(msg);
        }

        /// <summary>
        /// Write an error to ACT (and the corresponding application) log
        /// </summary>
        /// <param name="msg">message content</param>
        public void WriteError(string msg)
        {
            Log.WriteError(msg);
        }

        /// <summary>
        /// Write a warning to ACT (and the corresponding application) log
        /// </summary>
        /// <param name="msg">message content</param>
        public void WriteWarning(string msg)
        {
            Log.WriteWarning(msg);
        }

        /// <summary>
        /// Returns null and logs an error when the definition has not been read by
        /// ReadXmlDataModel.
        /// </summary>
        internal ExtensionReader GetExtensionReader(IExtensionDefinition definition)
        {
            if (!_extensionReaders.ContainsKey(definition))
            {
                Log.WriteError(string.Format("Extension {0} doesn't exist", definition.Name));
                return null;
            }
            return _extensionReaders[definition];
        }

        protected string GetIronPythonVersion()
        {
            Version version = typeof(PythonContext).Assembly.GetName().Version;
            object[] customAttributes = typeof(PythonContext).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), false);
            if (customAttributes.Length > 0)
            {
                version = new Version((customAttributes[0] as System.Reflection.AssemblyFileVersionAttribute).Version);
            }

            return string.Format("{0}_{1}_{2}", version.Major, version.Minor, version.Build);
        }

        protected virtual string GetIronPythonDirectory()
        {
            // Standard installation
            string awpRoot = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
            // Backward compatibility
            string ironPythonName = Path.Combine("commonfiles", "IronPython");
            string ironPythonPath = Path.Combine(awpRoot, ironPythonName);
            if (Directory.Exists(ironPythonPath))
                return ironPythonPath;

            // Remote installation
            ironPythonName = Path.Combine("IronPython", GetIronPythonVersion());
            // Checked only when the variable is set; an unset variable skips straight to the
            // sibling ThirdParty folder.
            string ironPythonRootValue = Environment.GetEnvironmentVariable("ALBION_THIRDPARTY");

            if (ironPythonRootValue != null)
            {
                ironPythonPath = Path.Combine(ironPythonRootValue, ironPythonName);
                if (Directory.Exists(ironPythonPath))
                    return ironPythonPath;
            }

            // Last fallback looks for a ThirdParty folder beside the root folder; this throws if
            // the root has no parent directory.
            ironPythonRootValue = Path.Combine(Directory.GetParent(awpRoot).FullName, "ThirdParty");
            ironPythonPath = Path.Combine(ironPythonRootValue, ironPythonName);
            if (Directory.Exists(ironPythonPath))
                return ironPythonPath;
            // Reached only when no candidate folder exists, so engine creation fails rather than
            // running with a missing standard library.
            throw new DirectoryNotFoundException(Message.Format("Unable to locate IronPython directory."));
        }

        protected ScriptEngine CreateScriptEngine(IDictionary<string, object> options)
        {
            // The search paths are replaced, so the engine starts with only the IronPython Lib
            // folder and callers append to that list.
            ScriptEngine engine = Python.CreateEngine(options);
            var paths = new System.Collections.Generic.List<string>();
            paths.Add(Path.Combine(GetIronPythonDirectory(), "Lib"));
            engine.SetSearchPaths(paths);

            return engine;
        }

        /// <summary>
        /// With reuse on, the first engine passed for a name stays bound to that name, and later
        /// engines given with the same name are ignored.
        /// </summary>
        public ACTModule CreateOrUseModule(ScriptEngine engine, string name)
        {
            ACTModule module = null;
            if (ReuseEngine)
            {
                if (!_modules.TryGetValue(name, out module))
                {
                    module = new ACTModule(engine, name);
                    _modules.Add(name, module);
                }
            }
            else
            {
                // Without reuse the module is not registered, so GetModule cannot find it
                // afterwards.
                module = new ACTModule(engine, name);
            }
            return module;
        }

        public ACTModule GetModule(string name)
        {
            if (_modules.ContainsKey(name))
                return _modules[name];
            return null;
        }

        protected ScriptScope CreateScriptScope(ScriptEngine engine, string name)
        {
            ACTModule module = CreateOrUseModule(engine, name);
            return module.Scope;
        }

        string GetApplicationModuleDirectory(ApplicationContext context)
        {
            return context.ApplicationAPI.ApplicationModuleDirectory;
        }

        /// <summary>
        /// Gets a new ScriptEngine or an existing one depending the value of ReuseEngine
        /// </summary>
        /// <param name="debug">debug or release engine</param>
        public virtual ScriptEngine GetScriptEngine(bool debug)
        {
            // The Debug option is set on every engine, so the shared debug and release engines
            // stay distinct.
            ScriptEngine engine;
            Dictionary<string, Object> options = new Dictionary<string, Object>();
            options["Debug"] = debug;
            if (!ReuseEngine)
            {
                engine = CreateScriptEngine(options);
            }
            else
            {
                if (debug)
                {
                    // Each kind of engine is created lazily once and then shared by all later
                    // callers while ReuseEngine stays true.
                    if (_debugEngine == null)
                    {
                        _debugEngine = CreateScriptEngine(options);
                    }
                    engine = _debugEngine;
                }
                else
                {
                    if (_releaseEngine == null)
                    {
                        _releaseEngine = CreateScriptEngine(options);
                    }
                    engine = _releaseEngine;
                }
            }

            return engine;
        }

        /// <summary>
        /// Initialize a PythonScriptExecutor
        /// </summary>
        /// <param name="debug">release or debug mode</param>
        /// <param name="historyPath">File to be used to store past executed command</param>
        public virtual PythonScriptExecutor CreatePythonScriptExecutor(bool debug, string historyPath = "")
        {
            var engine = GetScriptEngine(debug);
            return new PythonScriptExecutor(engine, historyPath);
        }

        /// <summary>
        /// Create a new python engine or use a existing one (depending of ReuseEngine). Contiguous calls using the same Context (in the reuse case) will use the same python module/scope.
        /// </summary>
        /// <param name="context">Context calling the engine</param>
        /// <param name="name">Engine/module/scope name</param>
        /// <param name="debug">debug mode or release mode</param>
		/// <param name="searchPaths">Search path for python modules</param>
        public virtual ScriptScope CreateScriptModule(ApplicationContext context, string name, bool debug, IEnumerable<string> searchPaths)
        {
            // With a reused engine, each call appends to the paths already set, so repeated calls
            // add duplicate entries.
            ScriptEngine engine = GetScriptEngine(debug);
            var allSearchPaths = engine.GetSearchPaths().ToList();
            allSearchPaths.AddRange(searchPaths);

            allSearchPaths.Add(context.GetLibrariesPath());

            string moduleDirectory = GetApplicationModuleDirectory(context);
            if (!string.IsNullOrEmpty(moduleDirectory))
                allSearchPaths.Add(moduleDirectory);

            engine.SetSearchPaths(allSearchPaths);
            // The scope comes from the registered module when reuse is on, so a second call with
            // the same name gets the existing scope and its globals.
            return CreateScriptScope(engine, name);
        }

        /// <summary>
        /// Read xml file content
        /// </summary>
        /// <param name="filename">Path to the xml file</param>
        public string ReadXmlContent(string filename)
        {
            using (var reader = new StreamReader(filename))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Read the extension xml scripts and properties.
        /// </summary>
        /// <param name="pDef">Extension definition to use</param>
        /// <param name="modifyDefinition">Flag to indicate if the extension definition should be by updated by the extension xml</param>
		/// <exception cref="System.Exception">Occurs if there is an error during extension reading</exception>
        public void ReadXmlDataModel(IExtensionDefinition pDef, bool modifyDefinition)
        {
            // Cleared first so a stale message from an earlier extension never describes this
            // read.
            LastReaderError = null;

            ExtensionReader xmlReader;
            try
            {
                xmlReader = new ExtensionReader(pDef);
            }
            catch (Exception ex)
            {
                LastReaderError = "Error while reading xml '" + pDef.Filename + "' : " + ex.Message;
                Log.WriteError(LastReaderError);
                // The exception is rethrown after logging, so the definition keeps its earlier
                // reader and values.
                throw;
            }
         
            // A reread replaces the stored reader, so later context checks see the new XML.
            if (_extensionReaders.ContainsKey(pDef))
                _extensionReaders[pDef] = xmlReader;
            else
                _extensionReaders.Add(pDef, xmlReader);
            var extension = xmlReader.GetOriginalDataModel();

            pDef.Name = extension.Name;
            pDef.Description = extension.Description;
            pDef.Author = extension.Author;
            // Masked can only be set here, never cleared, so a reread without the flag leaves an
            // earlier mask in place.
            if (extension.Masked)
            {
                pDef.Masked = true;
            }
            var version = new DefinitionVersion {Major = extension.Version, Minor = extension.MinorVersion};
            pDef.Version = version;

            // Without a Guid tag the name doubles as the short identifier; with one, ShortId is
            // overwritten only when the attribute is present.
            if (extension.Guid == null)
            {
                pDef.ShortId = extension.Name;
            }
            else
            {
                pDef.HasGuidTag = true;
                pDef.Guid = extension.Guid.Content;
                if (!string.IsNullOrEmpty(extension.Guid.ShortId))
                {
                    pDef.ShortId = extension.Guid.ShortId;
                    pDef.HasShortIdAttribute = true;
                }
            }       

            // Only compiled scripts are loaded, and only when the caller asks to update the
            // definition.
            if (modifyDefinition)
            {

                foreach (Script script in extension.Scripts)
                {
                    if (script.Compiled)
                    {
                        string path = script.Filename;

                        if (!string.IsNullOrEmpty(path))
                        {
                            if (path.Contains("[ext.Folder]"))
                                Log.WriteWarning(Message.Format("Obsolete use of '[ext.Folder]', the default path is the extension folder."), LogMessageVisibility.Debug);
                            // The obsolete placeholder is still substituted, so old definitions
                            // keep working with only a debug warning.
                            string filename = path.Replace("[ext.Folder]", pDef.Folder);

                            if (!FileSystem.IsAbsolutePath(filename))
                            {
                                // If the path is not absolute, we prepend the extension folder
                                filename = Path.Combine(pDef.Folder, filename);
                            }
                            // The full path normalizes relative parts before separators are
                            // converted.
                            filename = FileSystem.ConvertPathSeparator(new FileInfo(filename).FullName);

                            try
                            {
                                using (var reader = new StreamReader(filename))
                                {
                                    string content = reader.ReadToEnd();
                                    // Blocks are keyed by the filename as written in the XML, not
                                    // by the resolved path.
                                    pDef.AddScriptBlock(script.Filename, content);
                                }
                            }
                            catch (Exception ex)
                            {
                                // One unreadable script logs a warning and does not stop the
                                // remaining scripts from loading.
                                Log.WriteWarning(ex.Message);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check if the extension can be used by the context passed as an argument by checking if the xml file contains it in the onContext tag 
        /// </summary>
        /// <param name="context">Name of the context</param>
        /// <param name="def">Definition of the extension</param>
        /// <returns>True or false wether it's compatible or not</returns>
        public bool IsExtensionValidForContext(string context, IExtensionDefinition def)
        {
            // An unknown definition makes GetExtensionReader return null, so this returns false.
            ExtensionReader reader = GetExtensionReader(def);
            return reader != null && reader.GetOriginalDataModel().GetContexts().Contains(context);
        }

        public virtual IJournalRecorder GetJournalRecorder()
        {
            return null;
        }
    }
}
