using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Tools for process creation
    /// </summary>
    [Published]
    public interface IProcessUtilities
    {
        /// <summary>
        /// Starts a process using the default shell, waits for it to terminate
        /// and returns the process exit code.
        /// </summary>
        /// <param name="target">The target program</param>
        /// <param name="args">Array of arguments passed to the process</param>
        /// <returns>The process exit code</returns>
        [Published]
        int Start(string target, params string[] args);

        /// <summary>
        /// Starts a process and returns the process exit code. Waits for the child process to terminate.
        /// </summary>
        /// <param name="target">The target program</param>
        /// <param name="useShell">True to start the process with the shell, false for a direct execution</param>
        /// <param name="args">Array of arguments passed to the process</param>
        /// <returns>The process exit code</returns>
        [Published]
        int Start(string target, bool useShell, params string[] args);
    }
}
