using System;

namespace Melmedex.ACT.Browser
{
  /// <summary>
  /// Interface to specifc UI helpers that depending on the Operating System
  /// </summary>
  public interface IUIHelpers
  {
    void SetParentWindow(long child, long parent);
    void GetWindowRect(IntPtr win, out int x, out int y, out int w, out int h);
  }
}
