// Stand-in of the host framework (see README): file helpers the ACT core calls.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        public static bool IsAbsolutePath(string path)
        {
            return !string.IsNullOrEmpty(path) && Path.IsPathRooted(path);
        }

        /// <summary>The path with this platform's directory separator; a full path when asked.</summary>
        public static string ConvertPathSeparator(string path, bool fullPath)
        {
            string converted = ConvertPathSeparator(path);
            return fullPath && converted != null ? Path.GetFullPath(converted) : converted;
        }

        /// <summary>Copies a file; an existing target is resolved by the policy.</summary>
        public static void CopyFile(string source, string target, DuplicateFileResolvePolicy policy)
        {
            if (File.Exists(target) && (policy == DuplicateFileResolvePolicy.Skip || policy == DuplicateFileResolvePolicy.Ignore))
                return;
            File.Copy(source, target, policy == DuplicateFileResolvePolicy.Overwrite);
        }

        /// <summary>
        /// Moves the content of a directory into another one (copies it where a move is not
        /// possible); the source directory goes when asked.
        /// </summary>
        public static void MoveOrCopyDirectory(DirectoryInfo source, DirectoryInfo target, bool deleteSource, DuplicateFileResolvePolicy policy)
        {
            CopyDirectory(source, target, true, policy);
            if (deleteSource)
                source.Delete(true);
        }
    }
}
