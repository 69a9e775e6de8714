/*
 * Manages the app builder's scratch directory under the system temp path.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.ACT.AppBuilder.Utils
{
    internal static class IDEUtils
    {
        /// <summary>
        /// GetTempFolder("x", "y") creates and returns &lt;temp&gt;/ACT/AppBuilderTmpDir/x/y.
        /// </summary>
        public static string GetTempFolder(params string[] innerPath)
        {
            var folder = Path.GetTempPath();
            var path = new List<string> { folder, "ACT", "AppBuilderTmpDir" };
            path.AddRange(innerPath);
            var pathInFolder = Path.Combine(path.ToArray());
            Directory.CreateDirectory(pathInFolder);
            return pathInFolder;
        }

        public static void ClearTempFolder()
        {
            var folder = GetTempFolder();
            if (!Directory.Exists(folder))
                return;
            try
            {
                // Deletes recursively; any failure is swallowed, possibly leaving the folder
                // partly in place.
                Directory.Delete(folder, true);
            }
            catch (Exception) { }
        }
    }
}
