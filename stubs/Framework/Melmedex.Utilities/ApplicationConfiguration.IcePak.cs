// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>The installation's root directory (AWP_ROOT), where the installed programs are.</summary>
        public string WorkbenchInstallRootDirectoryPath { get { return AwpRootEnvironmentVariableValue; } }

        /// <summary>The directory of a module of the installation, e.g. "Addins/Icepak".</summary>
        public string GetModuleRoot(string module)
        {
            return Path.Combine(WorkbenchInstallRootDirectoryPath, module);
        }
    }
}
