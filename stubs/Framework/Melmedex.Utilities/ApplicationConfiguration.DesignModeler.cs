// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>The platform directory name of the installation's binaries (MELMEDEX_SYSDIR, else linx64 or winx64).</summary>
        public string MelmedexPlatform
        {
            get
            {
                string sysdir = Environment.GetEnvironmentVariable("MELMEDEX_SYSDIR");
                return !string.IsNullOrEmpty(sysdir) ? sysdir : IsUnix ? "linx64" : "winx64";
            }
        }

        /// <summary>Whether the host runs as the simulation-only product: not here.</summary>
        public bool IsASimMode { get { return false; } }
    }
}
