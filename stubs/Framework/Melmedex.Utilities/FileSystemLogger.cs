// Stand-in of the host framework (see README): the log of file operations, written from its callers (097).
using System;

namespace Melmedex.Utilities
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }

    public static class FileSystemLogger
    {
        /// <summary>Logs that a file or folder was deleted.</summary>
        public static void LogDeleted(LogLevel level, bool isDirectory, string path)
        {
            Console.Error.WriteLine("{0}: deleted {1} {2}", level, isDirectory ? "folder" : "file", path);
        }
    }
}
