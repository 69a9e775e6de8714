// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Core.FileManagement
{
    /// <summary>
    /// A lock another session holds on a project: the file .lock in the project's _files folder,
    /// holding the holder's name.
    /// </summary>
    public partial class ProjectLockTool
    {
        private readonly string lockFile;

        private ProjectLockTool(string lockFile) { this.lockFile = lockFile; }

        /// <summary>The lock on the project, or null where none is held.</summary>
        public static ProjectLockTool CheckForExternalProjectLock(string projectFile)
        {
            if (string.IsNullOrEmpty(projectFile)) return null;
            string lockFile = Path.Combine(FileManager.GetProjectFilesDirectory(projectFile), ".lock");
            return File.Exists(lockFile) ? new ProjectLockTool(lockFile) : null;
        }

        /// <summary>Breaks the lock; false where the lock file cannot be removed.</summary>
        public bool ForceUnlock()
        {
            try
            {
                File.Delete(lockFile);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
