// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        /// <summary>Whether two paths name the same file, once made full; letter case counts only where the platform's file names are case-sensitive.</summary>
        public static bool ArePathsEqual(string first, string second)
        {
            if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second)) return string.IsNullOrEmpty(first) && string.IsNullOrEmpty(second);
            StringComparison comparison = Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return string.Equals(Path.GetFullPath(ConvertPathSeparator(first)).TrimEnd(Path.DirectorySeparatorChar),
                Path.GetFullPath(ConvertPathSeparator(second)).TrimEnd(Path.DirectorySeparatorChar), comparison);
        }
    }
}
