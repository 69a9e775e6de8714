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
        public string ProjectArchiveFilePath { get { return Path.ChangeExtension(GetProjectFilePath(), ".wbpz"); } }

        /// <summary>The project directory: the files directory's parent where the project has a file, else the files directory.</summary>
        public string GetProjectDirectoryPath()
        {
            return ProjectFile != null ? Path.GetDirectoryName(Path.GetFullPath(ProjectFile)) : RootDirectory;
        }

        /// <summary>The project file's path; a project not yet saved has one named after its files directory.</summary>
        public string GetProjectFilePath()
        {
            return ProjectFile ?? Path.Combine(RootDirectory, Path.GetFileName(RootDirectory.TrimEnd(Path.DirectorySeparatorChar)) + ".wbpj");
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
