// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Diagnostics;

namespace Melmedex.UI
{
    public static partial class Application
    {
        /// <summary>Brings the program's main window to the front, where it has one and someone sits at the screen.</summary>
        public static void ActivateWindow(Process process)
        {
            if (UIManager.IsRunningInteractively && process != null && !process.HasExited) Console.WriteLine("activate window of " + process.ProcessName);
        }
    }
}
