// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>An add-in's directory in a system's directory of a design point (created on request).</summary>
        public string GetAddinDirectoryPath(string designPointDirectoryName, string systemDirectoryName, string addinDirectoryName, bool create)
        {
            string path = Path.Combine(GetSystemDirectoryPath(designPointDirectoryName, systemDirectoryName, false), addinDirectoryName);
            if (create) Directory.CreateDirectory(path);
            return path;
        }
    }
}
