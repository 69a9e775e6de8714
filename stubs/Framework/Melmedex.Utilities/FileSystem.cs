// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        public static bool DoesFileExist(string path) { return !string.IsNullOrEmpty(path) && File.Exists(path); }

        /// <summary>Copies the directory with its files and subdirectories.</summary>
        public static void CopyDirectory(string source, string target, bool overwrite)
        {
            Directory.CreateDirectory(target);
            if (!Directory.Exists(source)) return;
            foreach (string file in Directory.GetFiles(source)) File.Copy(file, Path.Combine(target, Path.GetFileName(file)), overwrite);
            foreach (string directory in Directory.GetDirectories(source)) CopyDirectory(directory, Path.Combine(target, Path.GetFileName(directory)), overwrite);
        }

        /// <summary>Makes the directories of the path (the path itself taken as a directory).</summary>
        public static void EnsureDirectoriesExistInFilePath(string path)
        {
            Directory.CreateDirectory(path);
        }

        public static bool IsReadOnly(string path)
        {
            return (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
        }

        /// <summary>The path with this platform's directory separator.</summary>
        public static string ConvertPathSeparator(string path)
        {
            return path == null ? null : path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
