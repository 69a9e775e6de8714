// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The directory of one system in the active design point (created on request).</summary>
        public string GetActiveSystemDirectoryPath(string systemDirectoryName)
        {
            string path = Path.Combine(RootDirectory, DesignPointWorkDirectoryName, systemDirectoryName);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
