// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement
{
    public partial class RepositoryFileInfo
    {
        /// <summary>The file's path in the repository.</summary>
        public string FilePath { get { return RepositoryPath; } }
    }
}
