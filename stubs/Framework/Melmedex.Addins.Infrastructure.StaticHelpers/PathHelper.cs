// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class PathHelper
    {
        /// <summary>The solver's program directory: %AWP_ROOT&lt;version&gt;%/melmedex/bin (and %MELMEDEX_SYSDIR% on Windows).</summary>
        public static string MelmedexBinDirectory
        {
            get
            {
                string path = "%AWP_ROOT" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString + "%/melmedex/bin";
                if (!ApplicationConfiguration.DefaultConfiguration.IsUnix) path += "/%MELMEDEX_SYSDIR%";
                return Environment.ExpandEnvironmentVariables(path);
            }
        }

        /// <summary>The folder of the host's external programs: the setting MELMEDEX_WB_BIN_DIR, else the host program's folder.</summary>
        public static string MelmedexWBBinDirectory
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("MELMEDEX_WB_BIN_DIR");
                return string.IsNullOrEmpty(dir) ? AppDomain.CurrentDomain.BaseDirectory : dir;
            }
        }
    }
}
