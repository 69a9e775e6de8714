// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        /// <summary>The files of the directory; none where it can't be read.</summary>
        public static string[] GetFilesWithoutError(string directory)
        {
            try { return Directory.GetFiles(directory); }
            catch (IOException) { return new string[0]; }
            catch (System.UnauthorizedAccessException) { return new string[0]; }
        }

        public static FileInfo GetFileInfo(string path) { return new FileInfo(path); }

        public static void MoveOrCopyDirectory(string source, string target, bool deleteSource, DuplicateFileResolvePolicy policy)
        {
            MoveOrCopyDirectory(new DirectoryInfo(source), new DirectoryInfo(target), deleteSource, policy);
        }

        /// <summary>Copies the file over any file at the target.</summary>
        public static void CopyFile(string source, string target) { CopyFile(source, target, DuplicateFileResolvePolicy.Overwrite); }
    }
}
