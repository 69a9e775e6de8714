// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    /// <summary>File system helpers of the framework.</summary>
    public static partial class FileSystem
    {
        /// <summary>Makes the directories of the path (the path itself taken as a directory).</summary>
        public static void EnsureDirectoriesExistInFilePath(string path)
        {
            Directory.CreateDirectory(path);
        }
    }
}
