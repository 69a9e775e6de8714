// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement.DataObjects
{
    public partial class FileReference
    {
        /// <summary>Whether the file came from a repository rather than the local disk.</summary>
        public bool IsRepositoryFile;
    }
}
