using System.IO;
using Melmedex.Addins.Infrastructure.Solving.Sec;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// The solve controller's input files (.SEC) of the Simulation cells.
    /// </summary>
    internal static class SecBuilder
    {
        /// <summary>
        /// Whether a solve controller's input file lies in the working directory, that is a remote solve
        /// of the cell is in progress there.
        /// </summary>
        internal static bool IsSecInWorkingDirectory(string workingDirectory)
        {
            return !string.IsNullOrEmpty(workingDirectory) && Directory.Exists(workingDirectory)
                && Directory.GetFiles(workingDirectory, "*" + StandaloneSecBootstrapper.SecExtension).Length > 0;
        }
    }
}
