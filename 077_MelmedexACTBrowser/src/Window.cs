/*
 * Wraps one native browser panel for remote callers. Every operation is packaged as a delegate,
 * turned into a function pointer and handed to invokeUIThread, so the native library runs it on
 * its UI thread. Initialize creates the panel, whose native callback then reports the new window
 * id back to the container through internalSetParent. Container must be assigned before
 * Initialize, because that callback uses it.
 */
using System;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Browser
{
  using Melmedex.ACT.Interfaces.System;

  public class Window : MarshalByRefObject, IACTBrowser
  {
    [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
    public static extern void addLibraryPath([MarshalAs(UnmanagedType.BStr)] String path);

    [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
    public static extern void createWebBrowserPanel([MarshalAs(UnmanagedType.BStr)] String name, long hWnd, IntPtr ptr);

    [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
    public static extern void navigateTo([MarshalAs(UnmanagedType.BStr)] String browserName, [MarshalAs(UnmanagedType.BStr)] String page, [MarshalAs(UnmanagedType.BStr)] String socket, int port);

    [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
    public static extern void invokeUIThread(IntPtr ptr);

    [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
    public static extern void resizePanel([MarshalAs(UnmanagedType.BStr)] String name, int width, int height);

    [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
    public static extern void updatePanel([MarshalAs(UnmanagedType.BStr)] String name);

    [DllImport("Melmedex.ACT.WinQt.dll", SetLastError = true)]
    public static extern void snapshot([MarshalAs(UnmanagedType.BStr)] String name, [MarshalAs(UnmanagedType.BStr)] String filename);

    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
    public override object InitializeLifetimeService() => null;

    /// <summary>
    /// Signature of the native callback passed to createWebBrowserPanel. It receives two ids, and
    /// internalSetParent uses only the first.
    /// </summary>
    delegate void _actionType(long a, long b);
    private String _name;
    private long _hwnd;
    // callbacks invokable on ui thread
    private Action _createAction;
    /// <summary>
    /// Each delegate is held in a field so it stays reachable while native code may still call
    /// through its function pointer; a collected delegate would leave that pointer dangling.
    /// </summary>
    private Action _navigateAction;
    private Action _resizeAction;
    private Action _updateAction;
    private Action _snapAction;
    private _actionType _action;
    public long WinId;
    private IUIHelpers _ui;

    private IACTBrowserContainer _container;
    public IACTBrowserContainer Container
    {
      get { return _container; }
      set { _container = value; }
    }

    public static bool IsLinux
    {
      get
      {
        int p = (int)Environment.OSVersion.Platform;
        // Chooses the Linux helpers when the numeric platform id matches one of three values, and
        // the Windows helpers otherwise.
        return (p == 4) || (p == 6) || (p == 128);
      }
    }

    public Window(String name, long parentId)
    {
      _name = name;
      _hwnd = parentId;
      _createAction = new Action(internalCreatePanel);
      _updateAction = new Action(internalUpdatePanel);
      if (IsLinux)
      {
        _ui = new LinuxHelpers();
      }
      else
      {
        _ui = new User32Helpers();
      }
      _action = new _actionType(internalSetParent);
    }

    public void internalSetParent(long a, long b)
    {
      // Records the native window id and asks the container to associate it with the parent handle
      // given at construction.
      WinId = a;
      _container.AssociateBrowser(this, a, _hwnd);
    }

    public void Initialize()
    {
      IntPtr ptr = Marshal.GetFunctionPointerForDelegate(_createAction);
      invokeUIThread(ptr);
    }

    private void internalUpdatePanel()
    {
      updatePanel(_name);
    }

    private void internalCreatePanel()
    {
      var ptr = Marshal.GetFunctionPointerForDelegate(_action);
      createWebBrowserPanel(_name, _hwnd, ptr);
    }

    object _lockKey = new object();

    public void Resize(int width, int height)
    {
      lock (_lockKey)
      {
        // A width and height of -1 together request an update of the panel at its current size
        // instead of a resize.
        if ((width == -1) && (height == -1))
        {
          IntPtr ptr = Marshal.GetFunctionPointerForDelegate(_updateAction);
          invokeUIThread(ptr);
        }
        else
        {
          // The lambda captures width and height, and the field holds the newest delegate. The
          // lock keeps concurrent resizes from swapping the field mid-call.
          _resizeAction = new Action(() => resizePanel(_name, width, height));
          IntPtr ptr = Marshal.GetFunctionPointerForDelegate(_resizeAction);
          invokeUIThread(ptr);
        }
      }
    }

    public void TakeSnapshot(string filename)
    {
      // Built on each call, like the resize action, so the file name is captured for the UI
      // thread.
      _snapAction = new Action(() => snapshot(_name, filename));
      var ptr = Marshal.GetFunctionPointerForDelegate(_snapAction);
      invokeUIThread(ptr);
    }

    public void NavigateTo(string page, string socket, int port)
    {
      _navigateAction = new Action(() => navigateTo(_name, page, socket, port));
      IntPtr ptr = Marshal.GetFunctionPointerForDelegate(_navigateAction);
      invokeUIThread(ptr);
    }

    public void Close()
    {
    }


  }
}
