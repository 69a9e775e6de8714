/*
 * Empties a working location by deleting each of its subdirectories, then unregisters the location
 * from the current project's file manager as a background-task working directory.
 */
using System;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Core;

namespace Melmedex.CFX.CFXCore.Utils
{
    internal class SolutionCleanupHandler
    {
        private string _cleanupPath;
        public SolutionCleanupHandler(string cleanupPath)
        {
            _cleanupPath = cleanupPath;
        }
        public void Cleanup()
        {
            System.Console.WriteLine("SolutionCleanupHandler: Cleaning up working location " + _cleanupPath);
            var workingLocationDir = new System.IO.DirectoryInfo(_cleanupPath);
            if (workingLocationDir.Exists)
            {
                // Only subdirectories are removed; files directly in the location, and the
                // location itself, stay. An IO or access failure on one subdirectory is logged and
                // the rest are still tried.
                foreach (var tempDir in workingLocationDir.GetDirectories())
                {
                    try
                    {
                        FileSystem.RemoveDirectoryRecursive(tempDir.FullName);
                    }
                    catch (System.IO.IOException ioe)
                    {
                        System.Console.WriteLine("SolutionCleanupHandler: Suppressing IOException on temp directory cleanup:\n" + ioe.ToString());
                    }
                    catch (System.UnauthorizedAccessException uae)
                    {
                        System.Console.WriteLine("SolutionCleanupHandler: Suppressing UnauthorizedAccessException on temp directory cleanup:\n" + uae.ToString());
                    }
                }
                // Runs only when the location existed, after every subdirectory was attempted.
                CurrentContext.AsQueryContext.Project.FileManager.RemoveClientWorkingDirectoryPathForBackgroundTask(workingLocationDir.FullName);
            }
        }
        
    }
}
