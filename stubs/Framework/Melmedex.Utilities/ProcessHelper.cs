// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public static partial class ProcessHelper
    {
        /// <summary>Kills the process (and, where the platform allows, its children).</summary>
        public static void KillProcessTreeById(int processId, bool waitForExit)
        {
            System.Diagnostics.Process process = System.Diagnostics.Process.GetProcessById(processId);
            process.Kill();
            if (waitForExit) process.WaitForExit();
        }
    }
}
