// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement
{
    public static partial class RecentlyUsedFilesManager
    {
        /// <summary>Every remembered file with the key (its file type) it is kept under.</summary>
        public static ReadOnlyCollection<TypeNamePair> GetFileList()
        {
            return files.SelectMany(entry => entry.Value.Select(path => new TypeNamePair(entry.Key, path))).ToList().AsReadOnly();
        }

        /// <summary>Remembers a local file, or a repository file (by its location) where no local one is given.</summary>
        public static void AddFile(string path, DataReference repositoryFile, string key)
        {
            string location = !string.IsNullOrEmpty(path) || repositoryFile == null
                ? path : (string)Melmedex.Core.Framework.Session.Current.Project.GetProperty(repositoryFile, "Location");
            AddFile(location, key);
        }
    }
}
