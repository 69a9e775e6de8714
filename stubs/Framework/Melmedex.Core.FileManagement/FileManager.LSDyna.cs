// Stand-in of the host framework (see README): written from its callers (097).
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>Copies the files of a system's directory into the project's backup directory, under the same name.</summary>
        public void BackupSystemFiles(string systemDirectoryName)
        {
            string source = Path.Combine(RootDirectory, systemDirectoryName);
            if (!Directory.Exists(source))
                return;
            string target = Path.Combine(RootDirectory, "backup", systemDirectoryName);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(target, file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
        }
    }
}
