using Melmedex.CFX.Foundation.Data;
using System;
using System.IO;

namespace Melmedex.CFX.CFXCore.Utils
{
    /// <summary>
    /// Class that helps to find and delete the monitor files.
    /// </summary>
    internal class ProjectMonitorFilesHelper
    {
        /// <summary>
        /// Deletes monitor files (e.g.: the ones factory reset when now converging/solving).
        /// </summary>
        /// <param name="runDirectory">The parent directory in which to start to initiate the delete</param>
        internal static void CleanUpProjectRunDirectory(string runDirectory)
        {
            // Recurses depth first so that emptied children are removed before the parent is
            // checked for emptiness.
            if (Directory.Exists(runDirectory))
            {
                // Delete mon file from subdirectories first
                foreach (string subRunDirectory in Directory.GetDirectories(runDirectory))
                {
                    CleanUpProjectRunDirectory(runDirectory: subRunDirectory);
                }

                string[] monFilePaths;
                bool foundTemporaryMonFile = false;
                // Each entry is used as a GetFiles search pattern in this directory only.
                foreach (String tempFileType in BasicSolveProgressFileIdentifier.TemporaryMonFiles)
                {
                    monFilePaths = Directory.GetFiles(runDirectory, tempFileType, SearchOption.TopDirectoryOnly);
                    foreach (String monFilePath in monFilePaths)
                    {
                        foundTemporaryMonFile = true;
                        File.Delete(monFilePath);
                    }
                }

                // If we didn't find any temporary mon files simply ignore the step while if the directory
                // has no files or subdirectories delete the directory as well and we don't wan't to delete
                // files in (for example) bin - instead we ensure we find a monitor file before proceeding.
                if (foundTemporaryMonFile && (Directory.GetFiles(runDirectory).Length == 0))
                {
                    if (Directory.GetDirectories(runDirectory).Length == 0)
                    {
                        // Non-recursive delete, which fails if anything appeared in the meantime.
                        Directory.Delete(runDirectory, false);
                    }
                }
            }
        }
    }
}
