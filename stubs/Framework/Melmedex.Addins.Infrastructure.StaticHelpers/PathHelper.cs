// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class PathHelper
    {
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
