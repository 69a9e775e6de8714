/*
 * Hosts native browser panels for a remote host. The constructor points the native library at a
 * versioned framework folder and initializes it. CreateBrowser builds and registers a Window for
 * each name, Start runs the native event loop, and Close shuts the library down. The host reaches
 * this object through remoting, so its lifetime lease is disabled.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Browser
{
  using Melmedex.ACT.Interfaces.System;

  public class Controller : MarshalByRefObject, Melmedex.ACT.Interfaces.System.IACTBrowserController
  {
    private IACTBrowserHost _container;

    [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
    public static extern void initializeDll();

    [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
    public static extern void startEventLoop();

    [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
    public static extern void closeDll();

    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
    public override object InitializeLifetimeService() => null;

    /// <summary>
    /// Windows are keyed by browser name. With a duplicate name, TryAdd keeps the first entry, but
    /// the new window is still initialized.
    /// </summary>
    private ConcurrentDictionary<String, Window> _browsers = new ConcurrentDictionary<String, Window>();

    public Controller(IACTBrowserHost container)
    {
      _container = container;
      // Any failure in this block is swallowed, such as Path.Combine throwing on an unset
      // environment variable, so initializeDll still runs.
      try
      {
        var t = GetType();
        // The last folder of the assembly's directory is taken as the version; for example, an
        // assembly under ...\bin\Release yields Release.
        String version = System.IO.Path.GetDirectoryName(t.Assembly.Location).Split(System.IO.Path.DirectorySeparatorChar).Last();
        String envVarWB = System.Environment.GetEnvironmentVariable("AWP_ROOT182");
        String path = System.IO.Path.Combine(envVarWB, "Framework", "bin", version);
        Window.addLibraryPath(path);
      }
      catch (Exception) { }
      initializeDll();
    }

    public void CreateBrowser(IACTBrowserContainer container, string name, long hwnd)
    {
      Window win = new Window(name, hwnd);
      win.Container = container;
      _browsers.TryAdd(name, win);
      win.Initialize();
    }

    public void Start()
    {
      Controller.startEventLoop();
    }

    public void Close()
    {
      Controller.closeDll();
    }
  }
}
