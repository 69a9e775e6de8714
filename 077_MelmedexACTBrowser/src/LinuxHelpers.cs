/*
 * Linux implementation of the window helpers. Reparenting goes through Xlib on the default
 * display, while rectangles come from the gdiuser32 library using the same RECT layout as the
 * Windows helpers.
 */
using System;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Browser
{
  public class LinuxHelpers : IUIHelpers
  {
    [DllImport("gdiuser32", SetLastError = true)]
    public static extern void MwAssociateCurrentThread(IntPtr threadID, bool getHandle);

    [DllImport("gdiuser32", SetLastError = true)]
    public static extern bool MwAssociateXWindow(long hWnd, long window);

    [DllImport("gdiuser32", SetLastError = true)]
    static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

    [DllImport("gdiuser32")]
    private static extern bool GetClientRect(IntPtr hWnd, out User32Helpers.RECT lpRect);

    [DllImport("gdiuser32")]
    private static extern bool GetWindowRect(IntPtr hWnd, out User32Helpers.RECT lpRect);

    [DllImport("libX11")]
    static extern void XReparentWindow(IntPtr display, IntPtr w, IntPtr parent, int x, int y);

    [DllImport("libX11")]
    static extern void XMapRaised(IntPtr display, IntPtr w);

    [DllImport("libX11")]
    static extern IntPtr XOpenDisplay(IntPtr name);

    [DllImport("libX11")]
    static extern int XCloseDisplay(IntPtr display);

    /// <summary>
    /// Opens a fresh display connection on each call, places the child at offset 0,0 inside the
    /// parent, maps and raises the parent, then closes the connection.
    /// </summary>
    public void SetParentWindow(long child, long parent)
    {
      IntPtr display = XOpenDisplay(IntPtr.Zero);
      XReparentWindow(display, (IntPtr)child, (IntPtr)parent, 0, 0);
      XMapRaised(display, (IntPtr)parent);
      XCloseDisplay(display);
    }

    public void GetWindowRect(IntPtr win, out int x, out int y, out int w, out int h)
    {
      User32Helpers.RECT rc = new User32Helpers.RECT();
      User32Helpers.RECT rcw = new User32Helpers.RECT();
      GetClientRect(win, out rc);
      // Position and size come from the window rectangle rather than the client rectangle; for
      // example, {10,20,810,620} gives x=10, y=20, w=800, h=600.
      GetWindowRect(win, out rcw);
      x = rcw.left;
      y = rcw.top;
      w = rcw.right - rcw.left;
      h = rcw.bottom - rcw.top;
    }
  }
}
