// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The active design point's folder: the project's files folder for dp0.</summary>
        public string GetActiveDesignPointDirectoryPath()
        {
            return Directory.CreateDirectory(Path.Combine(RootDirectory, DesignPointWorkDirectoryName)).FullName;
        }



        /// <summary>Copies every file of the add-in's folder of a system to the backup folder.</summary>
        public void BackupAddinFiles(string systemDirectoryName, string addinDirectoryName)
        {
            string dir = GetActiveAddinDirectoryPath(systemDirectoryName, addinDirectoryName);
            if (!Directory.Exists(dir))
                return;
            foreach (string file in Directory.GetFiles(dir))
                BackupFile(file);
        }
    }
}
