// Stand-in of the host framework (see README): the host's window manager. The start shows no windows of its
// own and stacks none of other programs: a window it is asked to raise stays where it is.
using System;

namespace Melmedex.UI.Toolkit.Base
{
    public static partial class WinOsWinMgr
    {
        /// <summary>Whether the window could be raised: only an existing window (a non-zero handle) is.</summary>
        public static bool BringWindowToTop(IntPtr window) { return window != IntPtr.Zero; }
    }
}
