// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        public string WorkbenchInstallRootDirectoryPath { get { return PathHelper.InstallDirectory; } }
    }
}
