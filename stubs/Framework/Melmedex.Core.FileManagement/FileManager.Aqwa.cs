// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The project file, once the project was saved; the stand-in's project is never saved to one.</summary>
        public string ProjectFile { get; set; }

        /// <summary>The project file as a registered file; null while the project is unsaved.</summary>
        public DataReference GetProjectFile()
        {
            string file = ProjectFile ?? ProjectFilePath;
            return file == null ? null : RegisterFile(file, null);
        }

        /// <summary>The base design point's directory name and name.</summary>
        public string BaseDesignPointDirectoryName
        {
            get { return DesignPointWorkDirectoryName; }
        }

        public string BaseDesignPointName
        {
            get { return "0"; }
        }

        public string ProjectFilesBackupDirectoryPath
        {
            get { return Path.Combine(RootDirectory, "backup"); }
        }

        /// <summary>An add-in's directory shared by all its systems (created on request).</summary>
        public string GetGlobalAddinWorkDirectoryPath(string addinDirectoryName)
        {
            string path = Path.Combine(RootDirectory, DesignPointWorkDirectoryName, "global", addinDirectoryName);
            Directory.CreateDirectory(path);
            return path;
        }

        public string GetDesignPointDirectoryPath(string designPointDirectoryName, bool create)
        {
            string path = Path.Combine(RootDirectory, designPointDirectoryName);
            if (create)
                Directory.CreateDirectory(path);
            return path;
        }
    }
}
