// Stand-in of the host framework (see README): the platform folder name of the product's binaries.
using System;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        public string Platform
        {
            get { return Environment.OSVersion.Platform == PlatformID.Unix ? "Linux64" : "Win64"; }
        }
    }
}
