// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The add-in's folder of the active design point's global files (created on request).</summary>
        public string GetActiveGlobalAddinDirectoryPath(string addinDirectoryName)
        {
            return GetGlobalAddinWorkDirectoryPath(addinDirectoryName);
        }

        /// <summary>An add-in's folder of one system in one design point.</summary>
        public string GetAddinDirectoryPath(string designPointDirectoryName, string systemDirectoryName, string addinDirectoryName, bool create)
        {
            string path = Path.Combine(RootDirectory, designPointDirectoryName, systemDirectoryName, addinDirectoryName);
            if (create)
                Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The design point folder (directly under the project's folder) that holds the file; null for a file outside them.</summary>
        public string GetDesignPointDirectoryFromFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return null;
            string root = Path.GetFullPath(RootDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(filePath);
            if (!full.StartsWith(root, StringComparison.Ordinal))
                return null;
            string relative = full.Substring(root.Length);
            int separator = relative.IndexOf(Path.DirectorySeparatorChar);
            return separator < 0 ? null : Path.Combine(root, relative.Substring(0, separator));
        }
    }
}
