// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Threading;

namespace Melmedex.Utilities.Process
{
    /// <summary>Watches processes by id.</summary>
    public static partial class ProcessUtilities
    {
        public delegate void Notification(int processId);

        /// <summary>Calls back once the process has exited (at once if it is gone already).</summary>
        public static void NotifyOnExit(int processId, Notification notification)
        {
            Thread watcher = new Thread(() =>
            {
                try
                {
                    using (System.Diagnostics.Process process = System.Diagnostics.Process.GetProcessById(processId)) process.WaitForExit();
                }
                catch (ArgumentException)
                {
                    // No such process any more: it has exited.
                }
                catch (InvalidOperationException)
                {
                }
                notification(processId);
            });
            watcher.IsBackground = true;
            watcher.Start();
        }

        public static bool HasExited(int processId)
        {
            try
            {
                using (System.Diagnostics.Process process = System.Diagnostics.Process.GetProcessById(processId)) return process.HasExited;
            }
            catch (ArgumentException)
            {
                return true;
            }
            catch (InvalidOperationException)
            {
                return true;
            }
        }
    }
}
