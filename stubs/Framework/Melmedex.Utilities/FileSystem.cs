// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        public static bool DoesFileExist(string path) { return !string.IsNullOrEmpty(path) && File.Exists(path); }
    }
}
