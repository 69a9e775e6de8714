// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>Copies the files into the project's backup folder of the cell (backup/&lt;system&gt;/&lt;cell&gt;).</summary>
        public void BackupAddinFiles(string cellName, string systemName, IEnumerable<string> fileNames)
        {
            string backup = Path.Combine(RootDirectory, "backup", systemName, cellName);
            Directory.CreateDirectory(backup);
            foreach (string file in fileNames)
                File.Copy(file, Path.Combine(backup, Path.GetFileName(file)), true);
        }
    }
}
