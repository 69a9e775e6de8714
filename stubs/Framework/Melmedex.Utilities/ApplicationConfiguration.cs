// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Utilities
{
    /// <summary>The running installation: its version and platform.</summary>
    public partial class ApplicationConfiguration
    {
        public static ApplicationConfiguration DefaultConfiguration { get; } = new ApplicationConfiguration();

        /// <summary>The installation's version; installed programs and their AWP_ROOT&lt;version&gt; setting carry its VersionString.</summary>
        public VersionInfo VersionInfo { get; } = new VersionInfo("181");

        public bool IsUnix
        {
            get { return Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX; }
        }
    }

    public partial class VersionInfo
    {
        public VersionInfo(string versionString) { VersionString = versionString; }

        public string VersionString { get; private set; }
    }
}
