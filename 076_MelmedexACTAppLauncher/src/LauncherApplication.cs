/*
 * Starts the launcher process and runs either a desktop UI or a batch service. Program's static
 * constructor sets up assembly resolution and the process PATH. Main parses the command line into
 * static fields on Program, shows a splash screen, sets the ACT install folder, then creates a
 * LauncherApplication and runs the UI loop. LauncherApplication.Initialize reads those fields to
 * pick batch startup (a web service and a virtual container) or interactive startup (a panel
 * container with either the IDE or the wizard launcher). It then optionally starts a named
 * application, waits for an exit request in EKM mode, or runs a test script. The _running flag,
 * guarded by _lockKey, is shared by the message handler, the exit callbacks and the EKM wait loop.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Melmedex.ACT.AppBuilder;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Wizards;
using Melmedex.ACT.Core.Wizards.Gui;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.SGRenderer;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;

namespace Melmedex.ACT.AppLauncher
{
  /// <summary>
  /// Main creates one instance per process and calls Initialize on it, then Exit after the UI loop
  /// ends; every later method depends on the fields Initialize assigns.
  /// </summary>
  public class LauncherApplication : Core.Application.ApplicationAPI
  {
    /// <summary>
    /// Owns the preference helper and the main context; it is created first in Initialize, and
    /// _context is read from it just before _manager.Initialize() is called.
    /// </summary>
    private GeneralManager _manager;
    private ApplicationContext _context;

    private UIContainer _mainContainer;
    private UIContainer _debugContainer;
    private RemoteWizardLauncher _wizardLauncher;

    /// <summary>
    /// Fixed at construction; it decides the main branch in Initialize and the exit action used for
    /// a command-line application.
    /// </summary>
    private bool _isBatchMode;

    /// <summary>
    /// Main passes Program.BatchMode here, and the -ekm option also sets that flag to true.
    /// </summary>
    public LauncherApplication(bool batchMode)
    {
      ContextName = "AppLauncher";
      _isBatchMode = batchMode;
    }

    public override bool IsBatch
    {
      get { return _isBatchMode; }
    }

    /// <summary>
    /// Must run after Main has filled Program's static fields and, in interactive mode, after
    /// UIServices.InitApplication. The IronPython folder and extension search are set on the
    /// manager before _manager.Initialize() runs.
    /// </summary>
    public void Initialize()
    {
      _manager = new GeneralManager(this);

      if (Program.IsEKM)
      {
        // In EKM mode the IronPython folder sits two levels above the assembly's folder: for
        // X/A/B/launcher.exe, Directory is X/A/B, Parent.Parent is X, giving X/IronPython.
        FileInfo fileInfoACTPath = new FileInfo(Assembly.GetExecutingAssembly().Location);
        _manager.IronPythonFolder = Path.Combine(fileInfoACTPath.Directory.Parent.Parent.FullName, "IronPython");
      }
      else
      {
        // The static constructor sets installDir either to the install root from the environment
        // or to the executable's own folder.
        if (!string.IsNullOrEmpty(Program.installDir))
        {
          _manager.IronPythonFolder = Path.Combine(Program.installDir, "commonfiles", "IronPython");
        }
      }

      if (Program.StartIDE)
      {
        // In IDE mode the manager is told not to search for extensions.
        _manager.SearchExtensions = false;
      }

      _context = _manager.MainContext;

      _manager.Initialize();

      // Batch mode has no window. A web server named after the context listens on Program.Port,
      // and messages on its "Application" sub-service reach AppServiceOnMessageReceived.
      if (_isBatchMode)
      {
        var server = WSServer.GetServer(_context.Name, Program.Port);
        _uiRenderer = new BatchRenderer(_context);
        _mainService = server.CreateAndRegisterService("MainService");
        _appService = new WebSubService(_mainService, "Application");
        _appService.MessageReceived += AppServiceOnMessageReceived;

        // The virtual container is named by Program.SocketName, which defaults to "AppLauncher"
        // and can be changed with -name.
        _mainContainer = _uiRenderer.CreateVirtualContainer(Program.SocketName) as UIContainer;
        _mainContainer.Initialize();

        // With -url the container is pointed at that client, and this branch neither shows the
        // wizard launcher nor starts the context.
        if (!string.IsNullOrWhiteSpace(Program.Url))
        {
          _mainContainer.SetClient(Program.Url);
        }
        else
        {
          _wizardLauncher = new RemoteWizardLauncher(this, _context.WizardsManager, _mainContainer);
          _wizardLauncher.UpdateAndShow();

          // These handlers are attached before StartApplication so that extensions loaded during
          // startup also register their UI factories.
          _context.ExtensionLoaded += ApplicationContextOnExtensionLoaded;
          _context.ExtensionUnloaded += ApplicationContextOnExtensionUnloaded;

          _context.StartApplication();
        }
      }
      else
      {
        // UseSG is true by default; -ide, -nosg or a lone .actpj argument clear it and select
        // BaseRenderer. UICallDelegate casts the renderer according to the same flag.
        if (Program.UseSG)
        {
          _uiRenderer = new Renderer(_context, true);
        }
        else
        {
          _uiRenderer = new BaseRenderer(_context);
        }

        // The 1000x800 size is only a starting value; a saved geometry below replaces it.
        _mainContainer = _uiRenderer.CreatePanelContainer("AppLauncher", "", 1000, 800) as UIContainer;
        _mainContainer.Initialize();

        if (Program.StartIDE)
        {
          _uiRenderer.SetMainTitle("ACT App Builder (Beta)");
          _ideApp = new IDEApp(_mainContainer, Program.ClientUri, Program.Features, Program.Project);
          _mainContainer.ShowPanel(_ideApp.Panel);
          PanelComponentRenderer pcr = _mainContainer.CurrentPanel as PanelComponentRenderer;
          // Clearing _mainContainer when the IDE panel hides makes Exit skip saving window
          // geometry.
          pcr.PrepareHide += (sender, eventArgs) => { _mainContainer = null; };

          // Restore the window state from last session.
          object objWinState = _manager.PreferenceHelper.GetGenericPreferenceAsEnum("WindowState", typeof(Core.UI.WindowState));
          // A missing preference gives null, and the container keeps its default state.
          if (objWinState != null)
          {
            _mainContainer.WindowState = (Core.UI.WindowState)objWinState;
          }

          // Restore the window geometry from last session.
          if (_mainContainer.WindowState == Core.UI.WindowState.Normal)
          {
            int? locx = _manager.PreferenceHelper.GetGenericPreferenceAsInt("LocationX");
            int? locy = _manager.PreferenceHelper.GetGenericPreferenceAsInt("LocationY");
            int? dimx = _manager.PreferenceHelper.GetGenericPreferenceAsInt("SizeW");
            int? dimy = _manager.PreferenceHelper.GetGenericPreferenceAsInt("SizeH");

            if (locx.HasValue && locy.HasValue) _mainContainer.SetLocation(locx.Value, locy.Value);
            if (dimx.HasValue && dimy.HasValue) _mainContainer.SetSize(dimx.Value, dimy.Value);
          }
        }
        else
        {
          _uiRenderer.SetMainTitle("MELMEDEX ACT Launcher");

          // With -application, neither the wizard launcher nor the saved geometry is used here;
          // StartApplication hands the container to the application later. Exit likewise skips
          // saving in that case.
          if (string.IsNullOrWhiteSpace(Program.ApplicationName))
          {
            _wizardLauncher = new RemoteWizardLauncher(this, _context.WizardsManager, _mainContainer);
            _wizardLauncher.UpdateAndShow();

            // Restore the window state from last session.
            object objWinState = _manager.PreferenceHelper.GetGenericPreferenceAsEnum("WindowState", typeof(Core.UI.WindowState));
            if (objWinState != null)
            {
              _mainContainer.WindowState = (Core.UI.WindowState)objWinState;
            }

            // Restore the window geometry from last session.
            if (_mainContainer.WindowState == Core.UI.WindowState.Normal)
            {
              int? locx = _manager.PreferenceHelper.GetGenericPreferenceAsInt("LocationX");
              int? locy = _manager.PreferenceHelper.GetGenericPreferenceAsInt("LocationY");
              int? dimx = _manager.PreferenceHelper.GetGenericPreferenceAsInt("SizeW");
              int? dimy = _manager.PreferenceHelper.GetGenericPreferenceAsInt("SizeH");

              if (locx.HasValue && locy.HasValue) _mainContainer.SetLocation(locx.Value, locy.Value);
              if (dimx.HasValue && dimy.HasValue) _mainContainer.SetSize(dimx.Value, dimy.Value);
            }
          }
        }

        // Same ordering as in batch mode: hooks first, then StartApplication, so startup
        // extensions are covered.
        _context.ExtensionLoaded += ApplicationContextOnExtensionLoaded;
        _context.ExtensionUnloaded += ApplicationContextOnExtensionUnloaded;

        _context.StartApplication();
      }

      if (Program.ViewLog)
      {
        // -log opens a 600x600 dialog; -1, -1 is passed as its location.
        _logContainer = _uiRenderer.CreateDialogContainer("Log", -1, -1, 600, 600) as UIContainer;
        _logPanel = _logContainer.CreatePanelComponentRenderer("DefaultLogLayout");
        _logContainer.Initialize();
        _logContainer.Caption = "Extensions Log File";
        _logContainer.ShowPanel(_logPanel);
      }

      if (Program.DebugACT)
      {
        // -dACT opens the debug tools dialog at 50,50, and its panel is tied to the main
        // container.
        _debugContainer = _uiRenderer.CreateDialogContainer("DebugTools", 50, 50, 600, 800) as UIContainer;
        _debugPanel = _debugContainer.CreatePanelComponentRenderer<DebugToolsPanel>("DebugToolsLayout", true);
        _debugPanel.Initialize(_mainContainer);
        _debugContainer.Initialize();
        _debugContainer.ShowPanel(_debugPanel);
      }

      // The exit action depends on the mode. In batch mode it clears _running under the lock. In
      // interactive mode UIServices.Exit ends UIServices.Run in Main, which then calls Exit.
      if (!string.IsNullOrWhiteSpace(Program.ApplicationName))
      {
        Action action = () =>
        {
          if (_isBatchMode)
          {
            lock (_lockKey)
            {
              _running = false;
            }
          }
          else
          {
            UIServices.Exit();
          }
        };

        StartApplication(Program.ApplicationName, action);
      }
      else if (Program.IsEKM)
      {
        // The first read is outside the lock; _running starts as true, so the loop is always
        // entered at least once.
        bool running = _running;
        while (running)
        {
          lock (_lockKey)
          {
            running = _running;
          }
          System.Threading.Thread.Sleep(100);
        }
      }

      // The script runs in a script scope named "__defaultScope__". A failure is logged with its
      // message only. With -stop_after_script, UIServices.Exit is called whether the script
      // succeeded or failed.
      if (!string.IsNullOrEmpty(Program.TestScriptName))
      {
        ThreadStart thrds = new ThreadStart(() =>
        {
          try
          {
            var scope = _context.ApplicationAPI.CreateScriptScope("__defaultScope__", false);
            scope.Engine.ExecuteFile(Program.TestScriptName, scope);
          }
          catch (Exception err)
          {
            Log.WriteError("error while excecuting test script : " + Program.TestScriptName + " : " + err.Message);
          }
          if (Program.StopAfterScript) { UIServices.Exit(); }
        });

        // A new Thread is a foreground thread by default, so it keeps the process alive until the
        // script finishes.
        new Thread(thrds).Start();
      }
    }

    /// <summary>
    /// Writes window state, position and size under the same keys Initialize reads on the next
    /// start. This happens only in launcher mode and only while _mainContainer has not been cleared
    /// by the IDE panel.
    /// </summary>
    public void Exit()
    {
      if (string.IsNullOrWhiteSpace(Program.ApplicationName) && _mainContainer != null)
      {
        _manager.PreferenceHelper.SetGenericPreference("WindowState", _mainContainer.WindowState);
        int locx, locy;
        _mainContainer.GetLocation(out locx, out locy);
        int dimx, dimy;
        _mainContainer.GetSize(out dimx, out dimy);
        _manager.PreferenceHelper.SetGenericPreference("LocationX", locx);
        _manager.PreferenceHelper.SetGenericPreference("LocationY", locy);
        _manager.PreferenceHelper.SetGenericPreference("SizeW", dimx);
        _manager.PreferenceHelper.SetGenericPreference("SizeH", dimy);
      }

      // Free IDE resources in all cases.
      if (_ideApp != null)
      {
        _ideApp.Dispose();
      }
    }

    /// <summary>
    /// Receives messages from clients and process them
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="messageEventArgs">Message event arguments.</param>
    private void AppServiceOnMessageReceived(object sender, MessageEventArgs messageEventArgs)
    {
      // The payload is cast directly, so a message whose object is not an AppWebObject throws
      // InvalidCastException here.
      var obj = (AppWebObject)messageEventArgs.Object;

      // An Exit request only clears _running; the EKM wait loop in Initialize sees this and lets
      // startup continue.
      if (obj.Request == AppRequestEnum.Exit)
      {
        lock (_lockKey)
        {
          _running = false;
        }

        return;
      }

      // Create actions to be invoked when application or wizard is exited.
      if (obj.Request == AppRequestEnum.Start)
      {
        // When the started application or wizard ends, the client is sent a Stop message back.
        Action action = () =>
        {
          _appService.SendMessage(new AppWebObject { Request = AppRequestEnum.Stop });
        };
        StartApplication(obj.ApplicationName, action);
        return;
      }

      // The end handlers are cleared before exiting, so the action registered at Start does not
      // send Stop back to the client. A running application takes precedence; a wizard is exited
      // only when no application is current.
      if (obj.Request == AppRequestEnum.Stop)
      {
        Core.CustomApplication.Application app = _context.ApplicationsManager.CurrentApplication;
        if (app != null)
        {
          _context.ApplicationsManager.ClearApplicationEndedHandlers();
          app.Exit();
          return;
        }

        Core.Wizards.Wizard wizard = _context.WizardsManager.CurrentWizard;
        if (wizard != null)
        {
          _context.WizardsManager.ClearWizardExitedHandlers();
          _wizardLauncher.OnExitWizard();
        }
      }
    }

    /// <summary>
    /// Start the application passed in parameters.
    /// </summary>
    /// <param name="applicationName">Name of the application.</param>
    /// <param name="exitFct">Exit function.</param>
    private void StartApplication(string applicationName, Action exitFct)
    {
      // Check if an application with the specified name exists.
      var app = _context.ApplicationsManager.ApplicationDefinitions.FirstOrDefault(appDef => appDef.DataModel.Name == applicationName);
      if (app != null)
      {
        // A new handler is added on every call and is not removed here; the Stop branch of the
        // message handler clears them.
        _context.ApplicationsManager.ApplicationEnded += (sender, args) => exitFct();
        // The application receives the main container plus the command-line AppArgs, Project and
        // Debug values.
        _context.ApplicationsManager.StartApplication(app, _mainContainer, Program.AppArgs, Program.Project, Program.Debug);
        return;
      }

      // Check if a wizard with the specified name exists.
      var wiz = _context.WizardsManager.WizardDefinitions.FirstOrDefault(w => w.DataModel.Name == applicationName);
      if (wiz != null)
      {
        _context.WizardsManager.WizardExited += (sender, args) => exitFct();
        _context.WizardsManager.StartWizard(wiz);
        // The wizard launcher is created here on demand, because Initialize does not create one
        // when -application is given. The wizard's current step is then shown.
        if (_wizardLauncher == null)
        {
          _wizardLauncher = new RemoteWizardLauncher(this, _context.WizardsManager, _mainContainer);
        }
        _wizardLauncher.ActivateStep(_context.WizardsManager.CurrentWizard.CurrentStep, false, true);
      }
    }

    private void ApplicationContextOnExtensionUnloaded(object sender, ApplicationContext.ExtensionEventArgs extensionEventArgs)
    {
      var ext = extensionEventArgs.Extension as Core.Extension;
      // Undoes the registration made on load, keeping UIFactories in step with the loaded
      // extensions.
      UIFactories.UnregisterFromExtension(ext);
    }

    private void ApplicationContextOnExtensionLoaded(object sender, ApplicationContext.ExtensionEventArgs extensionEventArgs)
    {
      var ext = extensionEventArgs.Extension as Core.Extension;
      UIFactories.RegisterFromExtension(ext);
    }

    public override ApplicationContext ApplicationContext
    {
      get { return _context; }
    }

    /// <summary>
    /// Each extension gets its own LauncherExtensionAPI bound to this application.
    /// </summary>
    protected override Core.ExtensionAPI CreateExtensionApi(Core.Extension extension)
    {
      return new LauncherExtensionAPI(this, extension);
    }

    public override void UICallDelegate(System.Action action)
    {
      // The action runs on the main window's thread through Invoke. The cast must match the
      // renderer Initialize created from the same UseSG flag.
      if (Program.UseSG)
      {
        (_uiRenderer as Renderer).MainWindow.Invoke(action);
      }
      else
      {
        (_uiRenderer as BaseRenderer).MainWindow.Invoke(action);
      }
    }

    /// <summary>
    /// Runs synchronously on the calling thread, with no marshalling, one callback at a time: an application's
    /// workflow shows its first panel on its own thread while the project's loaded callback runs.
    /// </summary>
    public override void CBCallDelegate(System.Action action)
    {
      // Only one callback runs at a time across threads. C# lock is reentrant, so a callback that
      // calls CBCallDelegate again on the same thread does not block.
      lock (_callbackLock)
      {
        action();
      }
    }

    private readonly object _callbackLock = new object();

    /// <summary>
    /// A new list is built on every read, so callers cannot change the launcher's set of control
    /// type names.
    /// </summary>
    public override ReadOnlyCollection<string> SupportedControls
    {
      get
      {
        var items = new List<string>
        {
          "integer", "float", "text", "select", "custom", "applycancel", "fileopen", "folderopen", "tabulardata",
          "password", "boolean"
        };

        return items.AsReadOnly();
      }
    }

    /// <summary>
    /// Guards _running, which the message handler, the batch exit action and the EKM wait loop all
    /// reach from different call paths.
    /// </summary>
    private object _lockKey = new object();
    private bool _running = true;

    private UIContainer _logContainer;
    private PanelComponentRenderer _logPanel;

    private IDEApp _ideApp;
    private DebugToolsPanel _debugPanel;

    private WebService _mainService;
    private WebSubService _appService;
  }

  /// <summary>
  /// Gives extensions access to the launcher. The base class is built from the application's
  /// context, and this class adds a user interface object and a lazily loaded tools object.
  /// </summary>
  class LauncherExtensionAPI : Core.ExtensionAPI, IExtAPI, IToolsExtAPI<ITools>
  {
    #region Properties

    internal LauncherApplication ApplicationAPI { get; private set; }

    #endregion Properties

    #region ctor

    public LauncherExtensionAPI(LauncherApplication application, Core.Extension extension) : base(application.ApplicationContext, extension)
    {
      ApplicationAPI = application;
      // Each extension API has its own LauncherUserInterface, and every one of them reads the
      // renderer from the same application.
      _userInterface = new LauncherUserInterface(application);
    }

    #endregion ctor

    public override ProgressHelper CreateProgressHelper()
    {
      throw new NotImplementedException();
    }

    public IUserInterface UserInterface
    {
      get { return _userInterface; }
    }

    public override void CleanUp()
    {
    }

    public override IApplicationObject ApplicationDataModel
    {
      get { throw new NotImplementedException(); }
    }

    public ITools Tools
    {
      get
      {
        // The first read loads "Melmedex.ACT.WB1" by name and creates
        // "Melmedex.ACT.Common.ApiHelpers" through reflection. Later reads return the cached
        // object; if the instance is not an ITools, _tools stays null and the load is tried again
        // on the next read.
        if (_tools == null)
        {
          var toolsAssembly = Assembly.Load("Melmedex.ACT.WB1");
          Type toolsClassType = toolsAssembly.GetType("Melmedex.ACT.Common.ApiHelpers");
          _tools = Activator.CreateInstance(toolsClassType) as ITools;
        }
        return _tools;
      }
    }

    private ITools _tools;
    private LauncherUserInterface _userInterface;
  }

  /// <summary>
  /// A thin adapter for extensions; apart from UIRenderer, its members return fixed values or
  /// throw.
  /// </summary>
  public class LauncherUserInterface : IUserInterface
  {
    #region Ctor

    public LauncherUserInterface(LauncherApplication app)
    {
      _app = app;
    }

    #endregion Ctor

    #region Properties

    public bool IsBatchMode
    {
      get { return false; }
    }

    public IntPtr MainHandle
    {
      get { return IntPtr.Zero; }
    }

    public object MainWindow
    {
      get { return null; }
    }

    public IProgressMonitor ProgressMonitor
    {
      get { throw new NotImplementedException(); }
    }

    public ReadOnlyCollection<IToolbar> Toolbars
    {
      get { return null; }
    }

    public IRenderer UIRenderer
    {
      // Read from the application on every access, so it reflects the renderer created in
      // Initialize.
      get { return _app.UIRenderer; }
    }

    #endregion Properties

    public INamedCollection<IToolbar> GetExtensionToolbars(IExtension extension)
    {
      return null;
    }

    private LauncherApplication _app;
  }

  /// <summary>
  /// Holds the process-wide settings that Main fills from the command line and LauncherApplication
  /// reads during Initialize.
  /// </summary>
  class Program
  {
    public static bool BatchMode = false;
    public static string Url = "";
    public static string SocketName = "AppLauncher";
    public static string ApplicationName = null;
    public static string ExtensionName = null;
    public static string Project = null;
    public static bool ViewLog = false;
    public static bool Debug = false;
    public static bool DebugACT = false;
    public static int Port = 0;
    public static string WbexFile = null;
    public static bool IsEKM = false;       // true if a version in Engineering Knowledge Manager, false otherwise.
    public static bool StartIDE = false;
    public static string ClientUri = null;
    public static bool UseSG = true;        // flag to use the OpenGL SceneGraph.
    /// <summary>
    /// Collects every argument Main does not recognise, in order; they are passed to the started
    /// application.
    /// </summary>
    public static List<string> AppArgs = new List<string>();	//the custom arguments for the application.To be used at the command line.
    public static string TestScriptName = null; //name of a test script that is run on launcher starting
    public static bool StopAfterScript = false; //flag indicating launcher has to stop after test script excution ( need TestScriptName be a none null value )

    /// <summary>
    /// Each -feature_X argument adds "X"; the list is passed to the IDE.
    /// </summary>
    public static List<string> Features = new List<string>();

    /// <summary>
    /// Set once by the static constructor and used again by Main and Initialize.
    /// </summary>
    public static string installDir;

    /// <summary>
    /// This runs before Main, so the assembly resolver and the PATH and MELMEDEX_UI_LIB changes are
    /// in place before any toolkit or SceneGraph type is loaded.
    /// </summary>
    static Program()
    {
      AssemblyResolveHandler asmResolver;     //defines the assembly search logic

      // when installed in statndalone we need to locate ActUtilities.dll even when not in the same folder
      // use of the assembly resolver instead of direct functions assembly entry point
      asmResolver = new AssemblyResolveHandler();

      // search for install dir and locate ACT in this location
      // hardcoded dependency
      installDir = Environment.GetEnvironmentVariable("AWP_ROOT182");

      // The folder names follow the platform: Win64/winx64 by default, Linux64/linx64 when
      // PlatformID is Unix.
      string dir = "Win64";
      string dirAIS = "winx64";
      if (Environment.OSVersion.Platform == PlatformID.Unix)
      {
        dir = "Linux64";
        dirAIS = "linx64";
      }
      // Search folders are added whenever the environment variable is set, even if that folder
      // does not exist.
      if (installDir != null)
      {
        // for  MELVIRENVersion.dll
        asmResolver.AddSearchDirectory(Path.Combine(new string[] { installDir, "Addins", "SceneGraph", "bin", dir }));
        // for MELVIRENVersionCommon.dll
        asmResolver.AddSearchDirectory(Path.Combine(installDir, @"aisol", @"bin", dirAIS));
        // for Melviren.UI.Toolkit.dll
        asmResolver.AddSearchDirectory(Path.Combine(installDir, @"Framework", @"bin", @dir));
        // for RSM assemblies
        asmResolver.AddSearchDirectory(Path.Combine(installDir, @"RSM", @"bin"));
      }

      AppDomain domain = AppDomain.CurrentDomain;
      // The handler runs only for assemblies the runtime cannot find on its own.
      domain.AssemblyResolve += asmResolver.AsmResolvEventHandler;

      // define the path where is located the UI TK controls
      if (installDir != null && Directory.Exists(installDir))
      {
        // The variable is changed for this process only, and child processes inherit it.
        Environment.SetEnvironmentVariable("MELMEDEX_UI_LIB", Path.Combine(new string[] { installDir, "Framework", "bin", dir, "Melviren.UI.Toolkit.QT.dll" }), EnvironmentVariableTarget.Process);
        var path = Environment.GetEnvironmentVariable("PATH");
        // The new folders are added after the existing PATH entries.
        path += Path.PathSeparator + Path.Combine(installDir, "Framework", "bin", dir) + Path.PathSeparator +
                Path.Combine(new string[] { installDir, "Addins", "SceneGraph", "bin", dir }) + Path.PathSeparator +
                Path.Combine(new string[] { installDir, "Addins", "AdvancedAddinPackage", "bin", dir });
        Environment.SetEnvironmentVariable("PATH", path, EnvironmentVariableTarget.Process);
      }
      else
      {
        // Falls back to the executable's folder when the root is unset or missing, so installDir
        // is not null once this constructor finishes.
        FileInfo fileInfoACTPath = new FileInfo(Assembly.GetExecutingAssembly().Location);
        installDir = fileInfoACTPath.Directory.FullName;
        Environment.SetEnvironmentVariable("MELMEDEX_UI_LIB", Path.Combine(installDir, "Melviren.UI.Toolkit.QT.dll"), EnvironmentVariableTarget.Process);
        var path = Environment.GetEnvironmentVariable("PATH");
        path += Path.PathSeparator + installDir;
        Environment.SetEnvironmentVariable("PATH", path, EnvironmentVariableTarget.Process);
      }
    }

    [STAThread]
    static void Main(string[] args)
    {
      int count = args.Count();

      // A lone .actpj argument opens the IDE on that project. The loop below still sees the same
      // argument and, since it matches no option, also adds it to AppArgs.
      if (count == 1 && args[0].EndsWith(".actpj"))
      {
        // Open IDE for the project file passed in command line.
        StartIDE = true;
        UseSG = false;
        Project = args[0];
      }

      // Options that take a value advance i. A value missing at the end throws
      // IndexOutOfRangeException, and a non-numeric -port value throws FormatException from
      // int.Parse.
      for (int i = 0; i < count; i++)
      {
        string arg = args[i];

        if (arg == "-batch")
        {
          BatchMode = true;
        }
        else if (arg == "-port")
        {
          i++;
          Port = int.Parse(args[i]);
        }
        else if (arg == "-url")
        {
          i++;
          Url = args[i];
        }
        else if (arg == "-name")
        {
          i++;
          SocketName = args[i];
        }
        else if (arg == "-application")
        {
          i++;
          ApplicationName = args[i];
        }
        else if (arg == "-project")
        {
          i++;
          Project = args[i];
        }
        else if (arg == "-log")
        {
          ViewLog = true;
        }
        else if (arg == "-debug")
        {
          Debug = true;
        }
        else if (arg == "-dACT")
        {
          DebugACT = true;
        }
        else if (arg == "-extension")
        {
          i++;
          ExtensionName = args[i];
        }
        else if (arg == "-ekm")
        {
          // -ekm also implies batch mode, so no splash screen or UI loop is used.
          IsEKM = true;
          BatchMode = true;
        }
        else if (arg == "-wbex")
        {
          i++;
          WbexFile = args[i];
        }
        else if (arg == "-ide")
        {
          StartIDE = true;
          UseSG = false;
            }
        else if (arg == "-uri")
        {
          i++;
          ClientUri = args[i];
        }
        else if (arg == "-nosg")
        {
          UseSG = false;
        }
        else if (arg == "-help")
        {
          System.Console.WriteLine("MELMEDEX ACT Launcher");
          System.Console.WriteLine();
          System.Console.WriteLine("-application: application name.");
          System.Console.WriteLine("-batch: execute in batch mode.");
          System.Console.WriteLine("-debug: display a debug window with log, console and workflow.");
          System.Console.WriteLine("-extension: identifier of the extension to load");
          System.Console.WriteLine("-help: this help page.");
          System.Console.WriteLine("-nosg: not use the SceneGraph.");
          System.Console.WriteLine("-project: with -application option, load a project at startup.");
          // Returns before the native initialization and before any UI or application is created.
          return;
        }
        else if (arg == "-script_test")
        {
          i++;
          TestScriptName = args[i];
          System.Console.WriteLine("Test File : "+ TestScriptName);
        }
        else if (arg == "-stop_after_script")
        {
          StopAfterScript = true;
        }
        else if (arg == "-D")
        {
          i++;
          var definedVariable = args[i];
          if (definedVariable.Contains('='))
          {
            // The text is split at the first '=' only: "a=b=c" sets "a" to "b=c". Without '=', the
            // name gets an empty value.
            var tab = definedVariable.Split(new[] { '=' }, 2);
            UserDefineVariables.Set(tab[0], tab[1]);
          }
          else
          {
            UserDefineVariables.Set(definedVariable, "");
          }
        }
        else if (arg.StartsWith("-feature_"))
        {
          // For example, "-feature_abc" adds "abc".
          Features.Add(arg.Substring("-feature_".Count()));
        }
        else
        {
          AppArgs.Add(arg);
        }
      }

      // The native component system is configured and initialized before any UI or application
      // object is created.
      Melviren.ComponentSystem.Interop.MiniCom.MelvirenSetRegistryLoadConfiguration(Melviren.ComponentSystem.Interop.MiniCom.MELVIRENRegistryLoadConfig.ANSREGLOAD_ALL);
      Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoInitialize(IntPtr.Zero);

      SplashScreen splash = null;

      // The splash object is created in every interactive run, so splash.Hide below always has an
      // instance. It is shown only when the image file exists.
      if (!BatchMode)
      {
        string image = Path.Combine(ACTAppConfiguration.ACTInstallFolder, "html", "images", "ACT_splash3.jpg");

        splash = new SplashScreen();

        if (File.Exists(image))
        {
          using (FileStream fs = new FileStream(image, FileMode.Open, FileAccess.Read))
          {
            splash.Image = Melmedex.UI.Toolkit.Image.FromStream(fs);
          }

          string txt = "ACT Launcher";
          if (StartIDE)
          {
            txt = "ACT App Builder (Beta)";
          }
          else if (!string.IsNullOrWhiteSpace(ApplicationName))
            txt = ApplicationName;

          if (!string.IsNullOrEmpty(TestScriptName))
            txt = "[TEST] " + txt;

          var label = new Label(txt)
          {
            Visible = true,
            Width = 400,
            Location = new Melmedex.UI.Toolkit.Drawing.Point(20, 70),
            Font = new Melmedex.UI.Toolkit.Drawing.Font("Arial", 15.0f),
            ForeColor = Palette.Black,
            BackColor = new Color(0f, 0f, 0f, 0f)
          };
          splash.Controls.Add(label);

          splash.Show();
        }
      }

      FileInfo fileInfoACTPath = new FileInfo(Assembly.GetExecutingAssembly().Location);
      // The install folder is set from installDir as Addins/ACT, or to two levels above the
      // executable when in EKM mode or when installDir does not exist.
      if (!IsEKM)
      {
        if (installDir != null && Directory.Exists(installDir))
        {
          ACTAppConfiguration.ACTInstallFolder = Path.Combine(installDir, "Addins", "ACT");
        }
        else
        {
          ACTAppConfiguration.ACTInstallFolder = fileInfoACTPath.Directory.Parent.Parent.FullName;
        }
      }
      else
      {
        ACTAppConfiguration.ACTInstallFolder = fileInfoACTPath.Directory.Parent.Parent.FullName;
      }

      // display trace in system console.
      Log.NewMessagePosted += LogOnNewMessagePosted;
      
      if (!BatchMode)
      {
        // The UI toolkit must be started before Initialize creates containers and renderers.
        UIServices.InitApplication();
      }

      LauncherApplication app = new LauncherApplication(BatchMode);
      app.Initialize();
      
      // In interactive mode UIServices.Run blocks until the UI exits, and then Exit saves the
      // window preferences. In batch mode Main returns as soon as Initialize returns.
      if (!BatchMode)
      {
        splash.Hide();
        UIServices.Run();
        app.Exit(); // execute some cleaning code.
      }
    }

    private static void LogOnNewMessagePosted(object sender, NewMessageEventArgs newMessageEventArgs)
    {
      // Echoes every log message to the console, including the errors from the test script thread.
      System.Console.WriteLine(newMessageEventArgs.Message);
    }
  }
}
