// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>Creates the directory where it is missing; where it can be written to, workableDirectory becomes it, else null.</summary>
        public static void CheckOrCreateWorkableDirectory(string directory, out string workableDirectory)
        {
            workableDirectory = null;
            try
            {
                Directory.CreateDirectory(directory);
                string probe = Path.Combine(directory, Path.GetRandomFileName());
                File.WriteAllText(probe, "");
                File.Delete(probe);
                workableDirectory = directory;
            }
            catch (IOException) { }
            catch (System.UnauthorizedAccessException) { }
        }

        /// <summary>An add-in's folder of one system in one design point, created where missing.</summary>
        public string GetAddinDirectoryPath(string designPointDirectoryName, string systemDirectoryName, string addinDirectoryName)
        {
            return GetAddinDirectoryPath(designPointDirectoryName, systemDirectoryName, addinDirectoryName, true);
        }

        /// <summary>An add-in's folder in a design point's folder, outside any system.</summary>
        public string GetGlobalAddinDirectoryPath(string designPointDirectoryName, string addinDirectoryName, bool create)
        {
            string path = Path.Combine(RootDirectory, designPointDirectoryName, addinDirectoryName);
            if (create)
                Directory.CreateDirectory(path);
            return path;
        }
    }
}
