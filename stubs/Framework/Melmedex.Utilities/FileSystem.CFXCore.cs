// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        /// <summary>Deletes a folder and all it holds.</summary>
        public static void RemoveDirectoryRecursive(string path)
        {
            if (Directory.Exists(path)) Directory.Delete(path, true);
        }
    }
}
