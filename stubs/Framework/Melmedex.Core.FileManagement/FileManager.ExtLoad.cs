// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using System.Linq;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>Whether the path lies in a design point's folder of the project (dp0, dp1, ...).</summary>
        public bool IsDesignPointFile(string path)
        {
            return GetDesignPointNameFromFile(path) != null;
        }

        /// <summary>The design point folder name (dpN) the path lies in, or null.</summary>
        public string GetDesignPointNameFromFile(string path)
        {
            string root = Path.GetFullPath(RootDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase)) return null;
            string first = full.Substring(root.Length).Split(Path.DirectorySeparatorChar).FirstOrDefault() ?? string.Empty;
            return first.Length > 2 && first.StartsWith("dp") && first.Substring(2).All(char.IsDigit) ? first : null;
        }

        /// <summary>Whether the design point is the one the project works in.</summary>
        public bool IsActiveDesignPoint(string designPointName)
        {
            return designPointName == DesignPointWorkDirectoryName;
        }
    }
}
