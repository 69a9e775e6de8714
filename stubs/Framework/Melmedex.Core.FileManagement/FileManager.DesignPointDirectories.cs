// Stand-in of the host framework (see README): written from part 017's calls.
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>A design point's directory name: its name in lower case ("DP3" is in "dp3", as the base one is in "dp0").</summary>
        public static string GetDesignPointDirectoryName(string designPointName)
        {
            return designPointName.ToLowerInvariant();
        }

        /// <summary>
        /// The working folder of a task that runs in the background (created, emptied first when asked; kept until removed
        /// by name). Another task never holds it here, so waiting until it is available returns at once.
        /// </summary>
        public string GetClientWorkingDirectoryPathForBackgroundTask(string taskName, bool resetContents = false, bool waitUntilAvailable = false)
        {
            string path = Path.Combine(RootDirectory, DesignPointWorkDirectoryName, "background", taskName);
            if (resetContents && Directory.Exists(path)) Directory.Delete(path, true);
            Directory.CreateDirectory(path);
            if (!backgroundWorkingDirectories.Contains(taskName)) backgroundWorkingDirectories.Add(taskName);
            return path;
        }
    }
}
