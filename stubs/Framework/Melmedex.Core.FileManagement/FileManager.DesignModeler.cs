// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The project's files directory (where the design points' directories are).</summary>
        public string ProjectFilesDirectoryPath { get { return RootDirectory; } }

        /// <summary>Where the project's archive goes: beside the project file, named after it.</summary>
        public string ProjectArchiveFilePath
        {
            get { return GetProjectFilePath().Length > 0 ? Path.ChangeExtension(GetProjectFilePath(), ".wbpz") : Path.Combine(RootDirectory, "project.wbpz"); }
        }

        /// <summary>The project directory: the project file's where the project has one, else the files directory.</summary>
        public string GetProjectDirectoryPath()
        {
            return GetProjectFilePath().Length > 0 ? Path.GetDirectoryName(Path.GetFullPath(GetProjectFilePath())) : RootDirectory;
        }

        /// <summary>The design point whose directory (dp0, dp1, ...) holds the file, or null for a file outside the project's design points.</summary>
        public string GetDesignPointNameFromFile(string path)
        {
            string relative = RelativeToRoot(path);
            if (relative == null) return null;
            string first = relative.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)[0];
            return first.Length > 2 && first.StartsWith("dp") && int.TryParse(first.Substring(2), out int unused) ? first : null;
        }

        public bool IsDesignPointFile(string path)
        {
            return GetDesignPointNameFromFile(path) != null;
        }

        private string RelativeToRoot(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string root = Path.GetFullPath(RootDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root) ? full.Substring(root.Length) : null;
        }
    }
}
