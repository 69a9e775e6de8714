// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class PathHelper
    {
        /// <summary>The product's installation folder: the setting MELMEDEX_INSTALL_DIR, else the host program's folder.</summary>
        public static string InstallDirectory
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("MELMEDEX_INSTALL_DIR");
                return string.IsNullOrEmpty(dir) ? AppDomain.CurrentDomain.BaseDirectory : dir;
            }
        }
    }
}
