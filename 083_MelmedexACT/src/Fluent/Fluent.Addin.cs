/*
 * Hosts the ACT addin inside a Fluent process, started through StartAddin or StartAddinBatch.
 * Startup registers an assembly resolver over computed search folders and extends the native
 * library path. Initialize then builds either a Workbench (remote) or standalone manager and
 * context, wires a FluentApplication to it, loads a Scheme file, and hands the native side two
 * function pointers that run around case read and case write. FluentHelpers sends each of its
 * calls to a Linux or Windows helper, chosen once by platform. FluentApplication runs actions
 * through the native UI-thread hook and opens or closes UDF libraries as extensions load and
 * unload, while SchemeList turns nested Scheme pairs returned by the interpreter into lists and
 * dictionaries.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interop;
using Melmedex.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.ACT.Core.Wizards;
using Melmedex.ACT.Core.Wizards.Gui;
using System.Text;
using Melmedex.Core.Locale;
using System.IO;
using System.Reflection;
using Melviren.ComponentSystem.Interop;
using Melmedex.ACT.Core.XmlDataModel;
using ListDictionary = System.Collections.Generic.Dictionary<object, object>;
using System.Collections.Generic;
using System.Runtime.InteropServices;



using Action = System.Action;
using Extension = Melmedex.ACT.Core.Extension;
using Wizard = Melmedex.ACT.Core.Wizards.Wizard;
using Assembly = System.Reflection.Assembly;
using Object = System.Object;

namespace Melmedex.ACT.Fluent
{
    using Console = System.Console;
    using File = System.IO.File;

    /// <summary>
    /// Resolves assemblies that normal probing could not find by looking for "&lt;simple
    /// name&gt;.dll" in a list of directories filled through AddSearchDirectory before the handler
    /// is attached to AssemblyResolve.
    /// </summary>
    public class AssemblyResolveHandler
    {
        /// <summary>
        /// Directories are searched in the order they were added; the list is only appended to, and
        /// adding the same directory twice yields the same candidate path twice.
        /// </summary>
        private List<string> _searchDirectories = new List<string>();

        /// <summary>
        /// Event handler to be called when an assembly resolution is required. It is call when any "dll" needs to be
        /// resolved during an execution of ACF.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="args">The assembly resolution event corresponding arguments</param>
        /// <returns>Returns the assembly resolved (or null). Note that returning a nul assembly will trigger a failure
        /// if the assembly has not been already resolve</returns>
        public Assembly AsmResolvEventHandler(object sender, ResolveEventArgs args)
        {
            string assemblyName = args.Name.Split(",".ToCharArray()).First() + ".dll";

            List<string> foundAssemblies = LocateAssembly(assemblyName);

            Assembly assembly = null;
            // Every candidate is loaded in search order and each successful load replaces the
            // previous result, so the assembly returned comes from the last directory whose file
            // loaded.
            foreach (string filePath in foundAssemblies)
            {
                try
                {
                    assembly = Assembly.LoadFrom(filePath);
                }
                catch (Exception ex)
                {
                    // A failed load only prints its message and the loop moves on to the next
                    // candidate, so one bad file does not stop resolution from the other
                    // directories.
                    Console.WriteLine(ex.Message);
                }
            }

            // Null when no directory held the file or every load threw, which leaves the runtime
            // to report the original resolution failure.
            return assembly;
        }

        /// <summary>
        /// Returns the full paths of the existing files named filename, one per search directory in
        /// insertion order, or an empty list when none exist.
        /// </summary>
        private List<string> LocateAssembly(string filename)
        {
            List<string> assemblyPaths = new List<string>();
            foreach (string searchDirectory in _searchDirectories)
            {
                string assemblyPath = Path.Combine(searchDirectory, filename);
                if (File.Exists(assemblyPath))
                {
                    assemblyPaths.Add(assemblyPath);
                }
            }

            return assemblyPaths;
        }

        public void AddSearchDirectory(string directory)
        {
            _searchDirectories.Add(directory);
        }
    }

    public class FluentHelpers
    {
        /// <summary>
        /// Evaluated once when the class is first used; PlatformID.Unix selects the Linux helper
        /// and any other platform value selects the Windows helper.
        /// </summary>
        private static bool IsLinux = Environment.OSVersion.Platform == PlatformID.Unix;

        /// <summary>
        /// Each method below has the same shape: it forwards its arguments unchanged to the Linux
        /// or Windows helper and returns that helper's result, if any.
        /// </summary>
        public static void CX_Message(string msg)
        {
            if (IsLinux)
            {
                FluentHelperLinux.CX_Message(msg);
            }
            else
            {
                FluentHelperWindows.CX_Message(msg);
            }
        }

        public static IntPtr CX_Interpret_String(string msg)
        {
            if (IsLinux)
            {
                return FluentHelperLinux.CX_Interpret_String(msg);
            }
            else
            {
                return FluentHelperWindows.CX_Interpret_String(msg);
            }
        }

        public static void invokeUIThread(IntPtr ptr)
        {
            if (IsLinux)
            {
                FluentHelperLinux.invokeUIThread(ptr);
            }
            else
            {
                FluentHelperWindows.invokeUIThread(ptr);
            }
        }

        public static void addLibraryPath(string path)
        {
            if (IsLinux)
            {
                FluentHelperLinux.addLibraryPath(path);
            }
            else
            {
                FluentHelperWindows.addLibraryPath(path);
            }
        }

        public static void createWebBrowserPanel(string name)
        {
            if (IsLinux)
            {
                FluentHelperLinux.createWebBrowserPanel(name);
            }
            else
            {
                FluentHelperWindows.createWebBrowserPanel(name);
            }
        }

        public static void createWebBrowserDialog(string name, IntPtr fct)
        {
            if (IsLinux)
            {
                FluentHelperLinux.createWebBrowserDialog(name, fct);
            }
            else
            {
                FluentHelperWindows.createWebBrowserDialog(name, fct);
            }
        }

        public static void navigateTo(string browserName, string page, string socket, int port)
        {
            if (IsLinux)
            {
                FluentHelperLinux.navigateTo(browserName, page, socket, port);
            }
            else
            {
                FluentHelperWindows.navigateTo(browserName, page, socket, port);
            }
        }

        public static string selectFile(string caption, string dir, string filter)
        {
            if (IsLinux)
            {
                return FluentHelperLinux.selectFile(caption, dir, filter);
            }
            else
            {
                return FluentHelperWindows.selectFile(caption, dir, filter);
            }
        }

        public static string selectFileToSave(string caption, string dir, string filter)
        {
            if (IsLinux)
            {
                return FluentHelperLinux.selectFileToSave(caption, dir, filter);
            }
            else
            {
                return FluentHelperWindows.selectFileToSave(caption, dir, filter);
            }
        }

        public static string selectFolder(string caption, string dir)
        {
            if (IsLinux)
            {
                return FluentHelperLinux.selectFolder(caption, dir);
            }
            else
            {
                return FluentHelperWindows.selectFolder(caption, dir);
            }
        }

        public static void copyToClipboard(string text)
        {
            if (IsLinux)
            {
                FluentHelperLinux.copyToClipboard(text);
            }
            else
            {
                FluentHelperWindows.copyToClipboard(text);
            }
        }

        /// <summary>
        /// The public camel-case name maps onto the helpers' init_subr; the type code is passed
        /// through untouched.
        /// </summary>
        public static void initSubr(String function, int type, IntPtr ptrFunc)
        {
            if (IsLinux)
            {
                FluentHelperLinux.init_subr(function, type, ptrFunc);
            }
            else
            {
                FluentHelperWindows.init_subr(function, type, ptrFunc);
            }
        }
    }

    /// <summary>
    /// Entry object created by StartAddin or StartAddinBatch; the static Instance keeps the single
    /// live addin reachable for as long as the process runs.
    /// </summary>
    public class FluentAddin
    {
        public static FluentAddin Instance;

        /// <summary>
        /// Either a RemoteManager (Workbench) or a GeneralManager (standalone); the case read and
        /// write hooks check for GeneralManager before touching the stored extension list.
        /// </summary>
        private Manager _manager;
        private ApplicationContext _context;
        private FluentApplication _app;
        private FluentScriptEngineScheme _scriptEngine;


        /// <summary>
        /// Cdecl signatures for the Scheme-side subroutines; both return IntPtr.Zero in this class.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr ReadCaseDelegate();
        /// <summary>
        /// Kept in fields because native code holds function pointers made from these delegates,
        /// and a delegate must stay reachable for its marshalled pointer to stay callable.
        /// </summary>
        private ReadCaseDelegate _readCaseDelegate;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr WriteCaseDelegate();
        private WriteCaseDelegate _writeCaseDelegate;



        /// <summary>
        /// Returns 0 without doing any work; the addin starts only through StartAddin or
        /// StartAddinBatch.
        /// </summary>
        public static Int32 Main(String[] args)
        {
            return 0;
        }

        /// <summary>
        /// Picks resolver folders from the assembly's location: when an IronPython folder exists
        /// two levels above the assembly's directory only that folder is added, otherwise the root
        /// four levels up supplies commonfiles/IronPython plus the platform Framework/bin folder.
        /// For an assembly in X/p/q/r/s, the first check looks at X/p/q/IronPython and the fallback
        /// root is X.
        /// </summary>
        public static void SetupAssemblyResolver(FileInfo info)
        {
            AssemblyResolveHandler handler = new AssemblyResolveHandler();

            if (Directory.Exists(Path.Combine(info.Directory.Parent.Parent.FullName, "IronPython")))
            {
                handler.AddSearchDirectory(Path.Combine(info.Directory.Parent.Parent.FullName, "IronPython"));
            }
            else
            {
                // Four Parent hops from the assembly's directory; a directory too close to the
                // filesystem root gives a null Parent and throws, which StartAddin catches and
                // reports.
                string localAwpRootPath = info.Directory.Parent.Parent.Parent.Parent.FullName;
                handler.AddSearchDirectory(Path.Combine(localAwpRootPath, "commonfiles", "IronPython"));
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    handler.AddSearchDirectory(Path.Combine(localAwpRootPath, "Framework", "bin", "Linux64"));
                }
                else
                {
                    handler.AddSearchDirectory(Path.Combine(localAwpRootPath, "Framework", "bin", "Win64"));
                }
            }

            // The assembly's own directory is always searched last, after the IronPython and
            // Framework folders.
            handler.AddSearchDirectory(info.DirectoryName);
            // Attached to the current AppDomain; the handler object lives on through this
            // subscription although no other reference to it is kept.
            AppDomain.CurrentDomain.AssemblyResolve += handler.AsmResolvEventHandler;
        }

        /// <summary>
        /// Uses the same IronPython test as SetupAssemblyResolver: without that folder, native
        /// libraries come from the Framework/bin/&lt;platform&gt; folder under the configured root,
        /// otherwise from the assembly's own directory.
        /// </summary>
        public static void SetupLibraryPath(FileInfo info)
        {
            if (!Directory.Exists(Path.Combine(info.Directory.Parent.Parent.FullName, "IronPython")))
            {
                //framework dlls are located in AWP_ROOT182/Framework/bin/PLATFORM.
                //It can be used for components
                string awpPath = Path.Combine(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue, "Framework", "bin", ApplicationConfiguration.DefaultConfiguration.Platform);
                //Update the library path
                FluentHelpers.addLibraryPath(awpPath);
            }
            else
            {
                FluentHelpers.addLibraryPath(info.Directory.FullName);
            }
        }

        /// <summary>
        /// Interactive startup; the order matters because the resolver and library path must be in
        /// place before Initialize creates objects that depend on those assemblies and native
        /// libraries.
        /// </summary>
        public static Int32 StartAddin(String arg)
        {
            try
            {
                FluentHelpers.CX_Message("\nInitialize ACT addin...\n");
                FileInfo info = new FileInfo(Assembly.GetExecutingAssembly().Location);

                SetupAssemblyResolver(info);

                SetupLibraryPath(info);
                Instance = new FluentAddin();
                Instance.Initialize(false);
            }
            catch (Exception ex)
            {
                // Prints the message of each exception in the chain, outermost first, then returns
                // 1 so the native caller can tell that startup failed; 0 means the addin is
                // initialised.
                for (Exception e = ex; e != null; e = e.InnerException)
                {
                    Console.Out.WriteLine(e.Message);
                }
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Same sequence as StartAddin but initialises in batch mode, in which FluentApplication
        /// creates no wizard panel or launcher.
        /// </summary>
        public static Int32 StartAddinBatch(String arg)
        {
            try
            {
                FluentHelpers.CX_Message("\nInitialize ACT addin in batch mode...\n");
                FileInfo info = new FileInfo(Assembly.GetExecutingAssembly().Location);

                SetupAssemblyResolver(info);

                SetupLibraryPath(info);
                Instance = new FluentAddin();
                Instance.Initialize(true);
            }
            catch (Exception ex)
            {
                for (Exception e = ex; e != null; e = e.InnerException)
                {
                    Console.WriteLine(e.Message);
                }
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Protected, so instances come only from the static start methods; binding the delegates
        /// here means they exist before Initialize turns them into function pointers.
        /// </summary>
        protected FluentAddin()
        {
            _readCaseDelegate = OnAfterCaseRead;
            _writeCaseDelegate = OnBeforeCaseWritten;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~FluentAddin()
        {
            // Runs on the finalizer thread whenever the addin is collected, releasing the
            // application through CleanUp once and clearing the reference.
            if (_app != null)
            {
                _app.CleanUp();
                _app = null;
            }
        }

        /// <summary>
        /// Initialisation method for both Workbench and command line mode
        /// </summary>
        protected void Initialize(bool isBatch)
        {
            FileInfo executingFileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);

            // The install folder is two levels above the assembly's directory, the same base used
            // for the IronPython check during startup.
            ACTAppConfiguration.ACTInstallFolder = executingFileInfo.Directory.Parent.Parent.FullName;

            // The registry load configuration is set before the component system is initialised,
            // and both happen before any manager or context is built.
            MiniCom.MelvirenSetRegistryLoadConfiguration(MiniCom.MELVIRENRegistryLoadConfig.enumRegistryModuleConfigWorkbench);
            MiniCom.MelvirenCoInitialize();

            // Instance Library to define Callbacks
            FluentApplication app = new FluentApplication(isBatch);

            // Root of the install; the standalone path builds the IronPython folder from it and
            // the act.scm path below also uses it, so a missing variable makes Path.Combine throw
            // and startup returns 1.
            var melmedexRootDir = Environment.GetEnvironmentVariable("AWP_ROOT182");

            // A process id other than -1 means a Workbench process is found, so the addin joins it
            // through a remote context; otherwise it builds its own GeneralManager and uses that
            // manager's main context.
            int iid = RemoteApplicationContext.GetWBProcessId();
            if (iid != -1)
            {
                FluentHelpers.CX_Message("   WorkBench integration.\n");
                var remoteContext = new RemoteApplicationContext();
                _context = remoteContext;
                _manager = new RemoteManager(remoteContext);

                // The remote context is initialised with the manager and application here, while
                // the standalone manager does this in its own Initialize.
                _context.Initialize(_manager, app);
            }
            else
            {
                FluentHelpers.CX_Message("   Standalone integration.\n");

                GeneralManager manager = new GeneralManager(app);
                _manager = manager;
                _context = manager.MainContext;
                manager.IronPythonFolder = Path.Combine(melmedexRootDir, "commonfiles", "IronPython");
                manager.Initialize();
            }
            
            // The application is given the context only after the manager exists, because its
            // Initialize subscribes to the context's extension events and may create the wizard
            // panel.
            app.Initialize(_context);
            _context.StartApplication();

            _app = app;

            _scriptEngine = new FluentScriptEngineScheme();
            var filename =  Path.Combine(melmedexRootDir, "Addins", "ACT", "act.scm");
            string cmd = string.Format("(load-file \"{0}\" (the-environment))", filename);
            // Loads act.scm into the Scheme interpreter; the path is inserted between double
            // quotes as it is, so a root containing a quote character would break the command.
            FluentHelpers.CX_Interpret_String(cmd);

            // Registers the two hooks after act.scm is loaded, under the Scheme names
            // %act-on-read-case and %act-on-write-case; the native side calls them through these
            // pointers.
            IntPtr ptrFunc = Marshal.GetFunctionPointerForDelegate(_readCaseDelegate);
            FluentHelpers.initSubr("%act-on-read-case", 25, ptrFunc);

            IntPtr ptrFunc2 = Marshal.GetFunctionPointerForDelegate(_writeCaseDelegate);
            FluentHelpers.initSubr("%act-on-write-case", 25, ptrFunc2);
        }

        /// <summary>
        /// Called from Scheme after a case is read: in standalone mode it loads every extension
        /// named in the case's act/extensions variable that is installed but not loaded, then runs
        /// each active extension's load callback.
        /// </summary>
        protected IntPtr OnAfterCaseRead()
        {
            //Load specifics extension if any
            // Invoke Scheme Method (if available) to retrieve the order list

            if (_manager is GeneralManager)
            {
                try
                {
                    object neededExtensions = null;
                    // The Scheme query runs through the UI-thread hook; the lambda writes the
                    // captured local, which is read once the call returns.
                    _app.UICallDelegate(() =>
                    {
                        neededExtensions = _scriptEngine.SendCommand("(rpgetvar 'act/extensions)", false);
                    });

                    //process list if found
                    if (neededExtensions != null)
                    {
                        // The variable holds a Scheme list, which reaches C# as nested SchemeList
                        // pairs; ToList flattens it, so ("A" "B") yields two identifiers in order.
                        SchemeList orderedList = (SchemeList)neededExtensions;

                        List<object> items = orderedList.ToList();
                        foreach (object identifier in items)
                        {
                            //search for the definition of the extension based on the identifier
                            IExtensionDefinition extensionDefinition = _manager.ExtensionManager.ExtensionDefinitions().FirstOrDefault(def => def.Identifier.Serialize().Equals(identifier.ToString(), StringComparison.InvariantCultureIgnoreCase));
                            // Identifiers match a definition's serialized identifier
                            // case-insensitively; unknown identifiers only produce a console
                            // message and the remaining ones are still processed.
                            if (extensionDefinition == null)
                            {
                                // Extension needed is missing from Extension Manager.
                                FluentHelpers.CX_Message(string.Format("\nError: could not find the extension {0}. Please install it before reading this case.\n", identifier));
                            }
                            else if (!extensionDefinition.Loaded)
                            {
                                LoadExtension(extensionDefinition);
                            }
                        }
                    }
                }
                catch (AccessViolationException) { }
            }

            //Everything is fine, call the extensions OnLoadCallbacks
            foreach (Extension extension in _context.Extensions)
            {
                // Only callbacks whose Callback wrapper reports IsValid are run; each receives an
                // empty string, in the order of the context's extension collection.
                if (extension.Interface.OnLoadCallback != null && ((Callback<Action<string>>)extension.Interface.OnLoadCallback).IsValid)
                {
                    extension.Interface.OnLoadCallback.Invoke("");
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Called from Scheme before a case is written: in standalone mode it stores the serialized
        /// identifiers of all loaded extensions in act/extensions, then runs each active
        /// extension's save callback.
        /// </summary>
        protected IntPtr OnBeforeCaseWritten()
        {
            //Store extension load list into cas/dat file
            //Build a string containing the scheme list
            if (_manager is GeneralManager)
            {
                IList<string> loadedExtensionsOrder = LoadedExtensions.Select(extension => extension.Identifier.Serialize()).ToList();

                // With nothing loaded the variable is not written, so whatever value it already
                // held in the case is kept.
                if (loadedExtensionsOrder.Any())
                {
                    // Builds a space-separated list of quoted identifiers; loaded extensions "A"
                    // and "B" produce "A" "B" and the command (rpsetvar 'act/extensions '("A"
                    // "B")), which OnAfterCaseRead later reads back in the same order.
                    StringBuilder builder = new StringBuilder();

                    for (int i = 0; i < loadedExtensionsOrder.Count(); ++i)
                    {
                        if (i > 0)
                        {
                            builder.Append(" ");
                        }

                        builder.Append("\"");
                        builder.Append(loadedExtensionsOrder[i]);
                        builder.Append("\"");
                    }

                    _app.UICallDelegate(() =>
                    {
                        _scriptEngine.SendCommand(string.Format("(rpsetvar 'act/extensions '({0}))", builder.ToString()), false);
                    });
                }
            }

            //Everything is fine, call the extensions OnSaveCallbacks
            foreach (Extension extension in _context.Extensions)
            {
                if (extension.Interface.OnSaveCallback != null && ((Callback<Action<string>>)extension.Interface.OnSaveCallback).IsValid)
                {
                    extension.Interface.OnSaveCallback.Invoke("");
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Recomputed on each access from the manager's definitions, keeping their enumeration
        /// order, which is the order written to the case.
        /// </summary>
        private IEnumerable<IExtensionDefinition> LoadedExtensions
        {
            get { return _manager.ExtensionManager.ExtensionDefinitions().Where(definition => definition.Loaded); }
        }

        #region Private Methods

        /// <summary>
        /// Loads the specified default extension.
        /// </summary>
        /// <param name="definition">The definition.</param>
        private void LoadExtension(IExtensionDefinition definition)
        {
            // Only a GeneralManager can load here; with any other manager nothing happens. A load
            // failure is reported with the definition name and the inner exception's message, and
            // is not rethrown, so the caller continues with the next extension.
            try
            {
                var generalManager = _manager as GeneralManager;
                if (generalManager != null)
                {
                    generalManager.LoadExtension(definition);
                }
            }
            catch (Exception e)
            {
                string msg = Message.Format("\nUnable to load default extension {0}.", new object[] {definition.Name});
                FluentHelpers.CX_Message(msg);

                if (e.InnerException != null)
                {
                    FluentHelpers.CX_Message(e.InnerException.Message);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Fluent implementation of the application API: forwards log messages to the console, owns the
    /// ACT wizard panel in interactive mode, runs delegates through the native UI-thread hook and
    /// keeps UDF libraries in step with loaded extensions.
    /// </summary>
    public class FluentApplication : ApplicationAPI
    {
        private ApplicationContext _applicationContext;

        private UIContainer _wizardContainer;

        private WizardLauncher _wizardLauncher;

        FluentToolbarManager _toolbarManager = new FluentToolbarManager();
        
        private FluentScriptEngineScheme _scriptEngine;

        /// <summary>
        /// Control types reported as supported through SupportedControls; it is public and static,
        /// so a change here affects every instance.
        /// </summary>
        public static List<string> ProjectControls = new List<string>
        {
            "integer", "float", "text", "select", "custom", "applycancel", "fileopen", "folderopen",
        };

        private bool _isBatch;

        // Implementation of UI Dispatching
        private int _idMax;
        private object _lockKey = new object();
        /// <summary>
        /// Holds each action passed to CBCallDelegate or UICallDelegate under a unique id while its
        /// function pointer is in native use, keeping the delegate reachable until the call
        /// returns.
        /// </summary>
        private ConcurrentDictionary<int, Action> _currentActions = new ConcurrentDictionary<int, Action>();

        public FluentApplication(bool isBatch)
        {
            ContextName = "Fluent";
            _isBatch = isBatch;
            _scriptEngine = new FluentScriptEngineScheme();
        }

        internal WizardLauncher WizardLauncher
        {
            get { return _wizardLauncher; }
        }

        public override ReadOnlyCollection<string> SupportedControls => ProjectControls.AsReadOnly();

        /// <summary>
        /// Must be called once with the context before the wizard or extension features are used;
        /// in batch mode no panel or launcher is created, so WizardLauncher stays null.
        /// </summary>
        public void Initialize(ApplicationContext context)
        {
            _applicationContext = context;
            Log.NewMessagePosted += Log_NewMessagePosted;
            
            // Replace UIRenderer
            _uiRenderer = new FluentRenderer(_applicationContext);
            // Container creation goes through the renderer just assigned, so the ACT panel is
            // drawn by FluentRenderer.
            UIRenderer uiRenderer = _uiRenderer;

            // Create Wizard container
            if (!IsBatch)
            {
                _wizardContainer =
                    uiRenderer.CreatePanelContainer("ACT", "", -1, -1) as UIContainer;
                // The container is initialised before the launcher is built on top of it and told
                // to update and show.
                _wizardContainer.Initialize();

                _wizardLauncher = new RemoteWizardLauncher(_applicationContext.ApplicationAPI,
                    _applicationContext.WizardsManager, _wizardContainer);
                _wizardLauncher.UpdateAndShow();
            }

            // Subscribe Loading/Unloading event
            _applicationContext.ExtensionLoaded += ApplicationContextOnExtensionLoaded;
            _applicationContext.ExtensionUnloaded += ApplicationContextOnExtensionUnloaded;
        }

        private void Log_NewMessagePosted(object sender, NewMessageEventArgs e)
        {
            FluentHelpers.CX_Message(e.Message + "\n");
        }

        private void ApplicationContextOnExtensionUnloaded(object sender,
            ApplicationContext.ExtensionEventArgs extensionEventArgs)
        {
            // The event's extension is cast with as, so any other type arrives as null in both the
            // unregister and UDF steps.
            Extension extension = extensionEventArgs.Extension as Extension;
            UIFactories.UnregisterFromExtension(extension);
            UnLoadUdf(extension);
        }

        private void ApplicationContextOnExtensionLoaded(object sender,
            ApplicationContext.ExtensionEventArgs extensionEventArgs)
        {
            Extension extension = extensionEventArgs.Extension as Extension;
            UIFactories.RegisterFromExtension(extension);
            LoadUdf(extension);
        }

        public override bool IsBatch
        {
            get { return _isBatch; }
        }

        public override bool IsInBeta()
        {
            return false;
        }

        public override ApplicationContext ApplicationContext
        {
            get { return _applicationContext; }
        }

        protected override ExtensionAPI CreateExtensionApi(Extension extension)
        {
            return new FluentExtensionAPI(this, extension);
        }
        
        public override IApplicationToolbarManager ToolbarManager
        {
            get { return _toolbarManager; }
        }

        /// <summary>
        /// Takes the next id under the lock so concurrent callers never share one, stores the
        /// action, runs it through the native hook and removes it afterwards; UICallDelegate
        /// follows the same steps.
        /// </summary>
        public override void CBCallDelegate(Action action)
        {
            //Manage unique Ids
            int id = 0;
            lock (_lockKey)
            {
                id = _idMax++;
            }
            _currentActions.TryAdd(id, action);

            IntPtr ptrAction = Marshal.GetFunctionPointerForDelegate(action);
            FluentHelpers.invokeUIThread(ptrAction);

            Action removingAction;
            _currentActions.TryRemove(id, out removingAction);
        }

        public override void UICallDelegate(Action action)
        {
            //Manage unique Ids
            int id = 0;
            lock (_lockKey)
            {
                id = _idMax++;
            }
            _currentActions.TryAdd(id, action);

            IntPtr ptrAction = Marshal.GetFunctionPointerForDelegate(action);
            FluentHelpers.invokeUIThread(ptrAction);

            Action removingAction;
            _currentActions.TryRemove(id, out removingAction);
        }

        /// <summary>
        /// A running mixed wizard is stopped on exit only in Workbench mode and only after
        /// InitializeLoadedWizard has set HaveToStop; the base cleanup and the log line always
        /// follow.
        /// </summary>
        public override void CleanUp()
        {
            if ((_applicationContext as RemoteApplicationContext) != null &&
                (_applicationContext.WizardsManager.CurrentWizard != null) &&
                _applicationContext.WizardsManager.CurrentWizard.IsMixed &&
                HaveToStop)
            {
                (_applicationContext as RemoteApplicationContext).Services.StopCurrentWizardOnExit();
            }
            base.CleanUp();
            Log.WriteMessage("Fluent CustomApplication stopped.");
        }

        public override void InitializeLoadedWizard(Extension extension, Wizard wizard)
        {
            base.InitializeLoadedWizard(extension, wizard);
            // Marks that a wizard was loaded through this application, which lets CleanUp decide
            // whether to stop the current wizard on exit.
            HaveToStop = true;
        }

        /// <summary>
        /// Opens each versioned UDF folder of the extension in the interpreter and refreshes the
        /// user function cache after each one; missing folders are reported and skipped, and a
        /// failing folder does not stop the rest.
        /// </summary>
        private void LoadUdf(Extension extension)
        {
            IEnumerable<string> udfFolders = GetAbsoluteVersionedUdfPaths(extension);

            foreach (string udfFolder in udfFolders)
            {
                if (!Directory.Exists(udfFolder))
                {
                    string msg = string.Format("\nFollowing UDF library {0}, for extension {1} could not be found.", udfFolder, extension.Name);
                    FluentHelpers.CX_Message(msg);
                    continue;
                }

                try
                {
                    UICallDelegate(() =>
                    {
                        _scriptEngine.SendCommand(string.Format("(%open-udf-library \"{0}\")", udfFolder), false);
                        _scriptEngine.SendCommand("(update-user-function-list-cache)", false);
                    });

                }
                catch (Exception ex)
                {
                    String msg = string.Format("\nExtension{0}: Unable to load the udf {1}.\n", extension.Name, udfFolder);
                    FluentHelpers.CX_Message(msg);
                    FluentHelpers.CX_Message(ex.Message);
                }
            }
        }

        /// <summary>
        /// Closes each versioned UDF folder through the interpreter; unlike LoadUdf it does not
        /// check that the folder exists before sending the command.
        /// </summary>
        private void UnLoadUdf(Extension extension)
        {
            IEnumerable<string> udfFolders = GetAbsoluteVersionedUdfPaths(extension);

            foreach (string udfFolder in udfFolders)
            {
                try
                {
                    String msg = string.Format("\nUnloading udf: {0}...", udfFolder);
                    FluentHelpers.CX_Message(msg);
                    UICallDelegate(() =>
                    {
                        _scriptEngine.SendCommand(string.Format("(%close-udf-library \"{0}\")", udfFolder), false);

                    });

                }
                catch (Exception ex)
                {
                    String msg = string.Format("\nExtension{0}: Unable to unload the udf {1}.\n",  extension.Name, udfFolder);
                    FluentHelpers.CX_Message(msg);
                    FluentHelpers.CX_Message(ex.Message);
                }
            }
        }

        /// <summary>
        /// Joins the extension folder, each UDF folder path and the current version with "/" and
        /// "_"; folder "ext" with UDF path "libudf" gives "ext/libudf_&lt;version&gt;". The
        /// sequence is lazy, so it is built again on each enumeration.
        /// </summary>
        private IEnumerable<string> GetAbsoluteVersionedUdfPaths(Extension extension)
        {
            IEnumerable<Udf> simDataUdfs = extension.DataModel.SimDatas.SelectMany(item => item.Udfs);
            string version = ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString;
            return simDataUdfs.Select(udf => extension.Definition.Folder + "/" + udf.FolderPath + "_" + version);
        }
    }

    /// <summary>
    /// Dialog-based container whose content is a native web browser; it acts as its own browser,
    /// and the native close callback hides and disposes it.
    /// </summary>
    class FluentDialogContainer : UIContainer, IBrowser
    {
        private Action _closeAction;

        internal FluentDialogContainer(string name, UIRenderer renderer) : base(name, renderer)
        {
            // The close delegate is held in a field so its function pointer stays valid for as
            // long as the native dialog can invoke it.
            _closeAction = internalClosePanel;
            var ptr = Marshal.GetFunctionPointerForDelegate(_closeAction);
            FluentHelpers.createWebBrowserDialog(name, ptr);
            _browser = this;
        }

        private void internalClosePanel()
        {
            Hide();

            Dispose();
        }

        /// <summary>
        /// Pulls the socket name and port out of a query-style argument string;
        /// "ACTSocketName=s1&amp;ACTPort=8080" gives socket "s1" and port 8080. Tokens that do not
        /// split into exactly two parts are ignored, missing keys leave "" and 0, and a non-numeric
        /// port makes int.Parse throw.
        /// </summary>
        public void NavigateToPage(string page, string args)
        {
            const string separator = "&";
            const string assign = "=";

            string socket = "";
            int port = 0;
            var tokens = args.Split(separator[0]);
            foreach (var token in tokens)
            {
                var detail = token.Split(assign[0]);
                if (detail.Count() == 2)
                {
                    if (detail[0] == "ACTSocketName") socket = detail[1];
                    if (detail[0] == "ACTPort") port = int.Parse(detail[1]);
                }
            }

            FluentHelpers.navigateTo(_name, page, socket, port);
        }
    }
    

    /// <summary>
    /// Scheme pair with Item1 as its head and Item2 as its tail, so a proper list is a chain of
    /// SchemeList objects ending in a null tail.
    /// </summary>
    public class SchemeList : Tuple<Object, Object>
    {
        public SchemeList(Object p1, Object p2) : base(p1, p2)
        { }

        /// <summary>
        /// Flattens the tail chain only: SchemeList("a", SchemeList("b", null)) gives ["a", "b"],
        /// and a dotted pair SchemeList("a", "b") also gives ["a", "b"]. A SchemeList in head
        /// position is added as one element without being flattened.
        /// </summary>
        public List<Object> ToList()
        {
            List<Object> rList = new List<Object>();

            rList.Add(Item1);

            if (Item2 != null)
            {
                if (Item2 is SchemeList)
                {
                    SchemeList item2 = (SchemeList)Item2;
                    rList.AddRange(item2.ToList());
                }
                else
                {
                    rList.Add(Item2);
                }
            }


            return rList;
            
        }


        

        /// <summary>
        /// Reads pairs as key/value entries: a non-list head becomes a key whose value is the tail,
        /// converted recursively when the tail is itself a SchemeList. SchemeList("a",
        /// SchemeList("b", null)) gives {a: {b: null}}.
        /// </summary>
        public ListDictionary ToDictionary()
        {
            ListDictionary dict = new ListDictionary();

            if (!(Item1 is SchemeList))
            {
                if (Item2 is SchemeList)
                {

                    if (!dict.ContainsKey(Item1))
                    {
                        dict.Add(Item1, (Item2 as SchemeList).ToDictionary());
                    }
                    else
                    {
                        return dict;
                    }

                }
                else
                {
                    if (!dict.ContainsKey(Item1))
                    {
                        dict.Add(Item1, Item2);
                    }
                    else
                    {
                        return dict;
                    }
                }
            }
            else
            {
                // A head that is itself a pair is converted first and its entries are copied in;
                // entries from the tail are merged afterwards, and when both sides map a key to a
                // dictionary the inner entries are combined.
                var key_val_pairs = (Item1 as SchemeList).ToDictionary();

                foreach (KeyValuePair<object, object> kv in key_val_pairs)
                {

                    if (!dict.ContainsKey(kv.Key))
                    {
                        dict.Add(kv.Key, kv.Value);
                    }
                    else if(dict[kv.Key] is ListDictionary && kv.Value is ListDictionary)
                    {
                        foreach (KeyValuePair<object, object> kv1 in (kv.Value as ListDictionary))
                        {
                            (dict[kv.Key] as ListDictionary).Add(kv1.Key, kv1.Value);
                        }
                    }
                }

                if (Item2 is SchemeList)
                {

                    var key_val_pairs2 = (Item2 as SchemeList).ToDictionary();

                    foreach (KeyValuePair<object, object> kv in key_val_pairs2)
                    {

                        if (!dict.ContainsKey(kv.Key))
                        {
                            dict.Add(kv.Key, kv.Value);
                        }
                        else if (dict[kv.Key] is ListDictionary && kv.Value is ListDictionary)
                        {
                            foreach (KeyValuePair<object, object> kv2 in (kv.Value as ListDictionary))
                            {
                                // When merging the tail's nested dictionary, keys already present
                                // are skipped, so the head's value wins for a key that appears on
                                // both sides.
                                if(!(dict[kv.Key] as ListDictionary).ContainsKey(kv2.Key))
                                    (dict[kv.Key] as ListDictionary).Add(kv2.Key, kv2.Value);
                            }
                        }
                    }
                }
            }
            return dict;
        }

    }


}
