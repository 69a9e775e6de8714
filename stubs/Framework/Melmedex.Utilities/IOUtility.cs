// Stand-in of the host framework (see README): written from its callers (097).
using System.Collections.Generic;
using System.IO;

namespace Melmedex.Utilities
{
    public static class IOUtility
    {
        /// <summary>The files of the paths: a file as it is, a folder as the files beneath it; paths that are neither are left out.</summary>
        public static IEnumerable<string> ExtractExpandedFileList(IEnumerable<string> paths)
        {
            foreach (string path in paths)
            {
                if (File.Exists(path))
                    yield return path;
                else if (Directory.Exists(path))
                    foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                        yield return file;
            }
        }
    }
}
