// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement
{
    public static partial class RecentlyUsedFilesManager
    {
        /// <summary>Adds a repository file, by the local path it was fetched to.</summary>
        public static void AddFile(DataReference repositoryFile, string key)
        {
            AddFile((string)CurrentContext.AsQueryContext.Project.GetProperty(repositoryFile, "LocalLocation"), key);
        }
    }
}
