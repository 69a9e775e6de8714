// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>Writes to the session log the output files an update wrote.</summary>
    public static partial class LogOutputFilesHelper
    {
        public static void Log(string path)
        {
            Console.WriteLine("Output file: " + path + (File.Exists(path) ? " (" + new FileInfo(path).Length + " bytes)" : " (missing)"));
        }

        /// <summary>Logs every file of the folder whose name starts as the given file's.</summary>
        public static void LogFilesWithFilename(string path)
        {
            string dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
            {
                Log(path);
                return;
            }
            foreach (string file in Directory.GetFiles(dir, Path.GetFileNameWithoutExtension(path) + "*"))
                Log(file);
        }
    }
}
