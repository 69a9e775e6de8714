// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The folder of the user's own files in the project directory; the first request creates it.</summary>
        public string GetUserFilesDirectoryPath()
        {
            string path = Path.Combine(RootDirectory, "user_files");
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
