using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Melviren.MSExcel.ExcelDriver
{
    /// <summary>
    /// The operating system calls of the driver: a bind context to reach the COM running object
    /// table, and the window calls that bring the spreadsheet application to the front.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("ole32.dll")]
        internal static extern int CreateBindCtx(uint reserved, out IBindCtx ppbc);

        [DllImport("user32.dll")]
        internal static extern IntPtr SetActiveWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        [DllImport("user32.dll")]
        internal static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);
    }
}
