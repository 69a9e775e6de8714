// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        /// <summary>Copies the directory's files (and its subdirectories' when recursive).</summary>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo target, bool recursive, DuplicateFileResolvePolicy policy)
        {
            target.Create();
            foreach (FileInfo file in source.GetFiles())
                CopyFile(file.FullName, Path.Combine(target.FullName, file.Name), policy);
            if (recursive)
                foreach (DirectoryInfo directory in source.GetDirectories())
                    CopyDirectory(directory, new DirectoryInfo(Path.Combine(target.FullName, directory.Name)), true, policy);
        }

        public static void RemoveReadOnlyAttribute(string path)
        {
            File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
        }

        public static bool IsDirectoryEmpty(DirectoryInfo directory)
        {
            return !directory.EnumerateFileSystemInfos().Any();
        }
    }
}
