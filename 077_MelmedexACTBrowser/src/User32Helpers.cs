/*
 * Windows implementation of the window helpers, calling user32 directly to reparent a window and
 * to read its client area.
 */
using System;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Browser
{
  public class User32Helpers : IUIHelpers
  {
    [DllImport("user32.dll", SetLastError = true)]
    static extern IntPtr SetParent(long hWndChild, long hWndNewParent);

    [DllImport("user32.dll")]
    private static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

    [DllImport("user32.dll")]
    private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);


    public void SetParentWindow(long child, long parent)
    {
      SetParent(child, parent);
    }

    public void GetWindowRect(IntPtr win, out int x, out int y, out int w, out int h)
    {
      RECT rc = new RECT();
      // Reads the client rectangle, whose left and top are 0 under Win32, so x and y come out as
      // 0; for example, an 800x600 client area gives w=800, h=600.
      GetClientRect(win, out rc);
      x = rc.left;
      y = rc.top;
      w = rc.right - rc.left;
      h = rc.bottom - rc.top;
    }    

    public struct RECT
    {
      public int left;
      public int top;
      public int right;
      public int bottom;
    }
  }
}
