// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        public bool IsUnix
        {
            get { return Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX; }
        }
    }
}
