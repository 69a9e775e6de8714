// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        private readonly Dictionary<string, string> managedDirectories = new Dictionary<string, string>();
        private readonly List<string> backgroundWorkingDirectories = new List<string>();

        /// <summary>Names a folder kind the project manages for its containers.</summary>
        public void RegisterManagedDirectory(string name, string description) { managedDirectories[name] = description; }

        /// <summary>The working folders of solver tasks that run in the background.</summary>
        public IList<string> BackgroundWorkingDirectories { get { return backgroundWorkingDirectories; } }

        public void RemoveClientWorkingDirectoryPathForBackgroundTask(string path) { backgroundWorkingDirectories.Remove(path); }
    }
}
