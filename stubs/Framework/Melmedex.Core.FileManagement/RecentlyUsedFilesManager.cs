// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;

namespace Melmedex.Core.FileManagement
{
    /// <summary>The files last picked, by the key of the dialog that picked them.</summary>
    public static partial class RecentlyUsedFilesManager
    {
        private static readonly Dictionary<string, List<string>> files = new Dictionary<string, List<string>>();

        public static void AddFile(string path, string key)
        {
            if (!AdditionsEnabled) return;
            if (!files.ContainsKey(key)) files[key] = new List<string>();
            files[key].Remove(path);
            files[key].Insert(0, path);
        }

        /// <summary>The directory of the file last picked under the key; empty where none was.</summary>
        public static string GetLastDirectory(string key)
        {
            List<string> list;
            return files.TryGetValue(key, out list) && list.Count > 0 ? Path.GetDirectoryName(list[0]) : "";
        }
    }
}
