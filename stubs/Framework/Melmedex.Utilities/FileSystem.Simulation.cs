// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        /// <summary>Moves a file; an existing target is resolved by the policy.</summary>
        public static void MoveFile(string source, string target, DuplicateFileResolvePolicy policy)
        {
            if (File.Exists(target))
            {
                if (policy == DuplicateFileResolvePolicy.Skip || policy == DuplicateFileResolvePolicy.Ignore)
                    return;
                File.Delete(target);
            }
            File.Move(source, target);
        }
    }
}
