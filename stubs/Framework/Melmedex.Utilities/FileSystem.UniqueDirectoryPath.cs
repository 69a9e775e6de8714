// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        /// <summary>A new directory in the parent whose name starts with the prefix (prefix, prefix1, prefix2, ...).</summary>
        public static string GetUniqueDirectoryPath(string prefix, string parent)
        {
            string path = Path.Combine(parent, prefix);
            for (int i = 1; Directory.Exists(path) || File.Exists(path); i++) path = Path.Combine(parent, prefix + i);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
