// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.FileManagement
{
    public static partial class RecentlyUsedFilesManager
    {
        /// <summary>Takes the file off the list kept under the key.</summary>
        public static void DeleteFile(string path, string key)
        {
            List<string> list;
            if (files.TryGetValue(key, out list)) list.Remove(path);
        }
    }
}
