// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>The platform folder name of the installation's binaries (MELMEDEX_SYSDIR, else winx64).</summary>
        public string Platform
        {
            get
            {
                string platform = Environment.GetEnvironmentVariable("MELMEDEX_SYSDIR");
                return string.IsNullOrEmpty(platform) ? "winx64" : platform;
            }
        }
    }
}
