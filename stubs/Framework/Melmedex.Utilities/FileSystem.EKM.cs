// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Diagnostics;
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        /// <summary>Copies a folder (its sub-folders too if asked); a file at the target already is kept or replaced by the policy.</summary>
        public static void CopyDirectory(string source, string target, bool recursive, DuplicateFileResolvePolicy policy)
        {
            CopyDirectory(new DirectoryInfo(source), new DirectoryInfo(target), recursive, policy);
        }

        /// <summary>Makes the folder where it is missing; true where a file can be written in it.</summary>
        public static bool CreateDirectoryIfNeededAndCheckWritibility(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
                string probe = Path.Combine(path, Path.GetRandomFileName());
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>Opens the page in the default web browser (the program MELMEDEX_BROWSER names, else the system's opener).</summary>
        public static void OpenHtmlFile(string url)
        {
            string browser = System.Environment.GetEnvironmentVariable("MELMEDEX_BROWSER");
            if (string.IsNullOrEmpty(browser)) browser = System.Environment.OSVersion.Platform == System.PlatformID.Unix ? "xdg-open" : url;
            System.Diagnostics.Process.Start(browser == url ? new ProcessStartInfo(url) { UseShellExecute = true } : new ProcessStartInfo(browser, "\"" + url + "\"") { UseShellExecute = false });
        }
    }
}
