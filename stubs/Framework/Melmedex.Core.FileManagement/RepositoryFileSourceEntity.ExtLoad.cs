// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement
{
    public partial class RepositoryFileSourceEntity
    {
        /// <summary>The local copy of the repository file.</summary>
        public string LocalLocation { get { return FilePath; } }
    }
}
