// Stand-in of the host framework: the project's folders on disk.
using System.IO;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class ProjectFileManager
    {
        private readonly string _directory;

        public ProjectFileManager(string directory) { _directory = directory; }

        public string GetUserFilesDirectoryPath()
        {
            string path = Path.Combine(_directory, "user_files");
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
