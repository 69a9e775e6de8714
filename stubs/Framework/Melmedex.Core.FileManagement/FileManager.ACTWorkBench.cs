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

        /// <summary>The directory of an add-in's data common to every system of a design point.</summary>
        public string GetGlobalAddinDirectoryPath(string designPointDirectoryName, string addinDirectoryName, bool create)
        {
            string path = Path.Combine(RootDirectory, designPointDirectoryName, addinDirectoryName);
            if (create) Directory.CreateDirectory(path);
            return path;
        }
    }
}
