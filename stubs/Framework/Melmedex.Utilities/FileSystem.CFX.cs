// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        /// <summary>The full path of the file, as paths of the same file compare equal.</summary>
        public static string GetPhysicalFilePath(string path) { return Path.GetFullPath(path); }
    }
}
