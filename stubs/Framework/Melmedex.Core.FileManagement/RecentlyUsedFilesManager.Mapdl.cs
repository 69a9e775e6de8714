// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.FileManagement
{
    public static partial class RecentlyUsedFilesManager
    {
        /// <summary>The files last picked under the key, the latest first.</summary>
        public static IList<string> GetFiles(string key)
        {
            List<string> list;
            return files.TryGetValue(key, out list) ? list.AsReadOnly() : new List<string>().AsReadOnly();
        }
    }
}
