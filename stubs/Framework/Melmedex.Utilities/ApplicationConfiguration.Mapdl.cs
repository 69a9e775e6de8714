// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>The installation's version; installed programs and their AWP_ROOT&lt;version&gt; setting carry its VersionString.</summary>
        public VersionInfo VersionInfo { get; } = new VersionInfo("181");

        public bool IsUnix
        {
            get { return Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX; }
        }
    }
}
