using System;
using System.Linq;
using System.IO;

namespace Melmedex.CFX.CFXCore.Utils
{
    /// <summary>
    /// Utilities to help work with filenames
    /// </summary>
    public static class RsmPathHelper
    {

        /// <summary>
        /// This method appends RSM's random process working directory to the cluster shared directory provided.
        /// </summary>
        public static string CombineClusterSharedDirectoryAndCellDirectory(string clusterSharedDirectory, string cellDirectory)
        {
            // The mapping splits on the local separator and is kept to Windows paths.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                throw new InvalidOperationException("Currently expected to only run on Windows.");
            }

            // cluster shared directory is chopped of orphan '\' if present
            // the part of the cell directory following the last name of the cluster shared directory is appended to the cluster shared directory.
            var trimmedClusterSharedDirectory = clusterSharedDirectory.TrimEnd(Path.DirectorySeparatorChar);
            // E.g. "\\\\srv\\share\\abc\\" trims to "...\\abc", and "abc" is the name looked for
            // in the cell directory.
            var lastClusterSharedDirectory = trimmedClusterSharedDirectory.Split(Path.DirectorySeparatorChar).Last();
            var cellDirList = cellDirectory.Split(Path.DirectorySeparatorChar);
            for (int i = 0; i < cellDirList.Length; i++)
            {
                // The first matching segment wins, so a repeated name earlier in the cell path
                // picks the wrong spot.
                if (cellDirList[i] == lastClusterSharedDirectory)
                {
                        // E.g. cell "C:\\x\\abc\\p1\\q" with shared "\\\\srv\\abc" gives
                        // "\\\\srv\\abc\\p1\\q"; a match on the last segment adds nothing.
                        return Path.Combine(clusterSharedDirectory, string.Join(Path.DirectorySeparatorChar.ToString(), cellDirList, i + 1, cellDirList.Length - i - 1));
                }
            }
            // Thrown when the shared directory's last name is absent from the cell path.
            throw new Exception(Melmedex.Core.Locale.Message.Format("Could not find RSM-generated random working directory name [{0}] in CellDirectory.", lastClusterSharedDirectory));
        }

    }
}
