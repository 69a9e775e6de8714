// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>The directory the program's assemblies are installed in (AWP_ROOT, else the start's directory).</summary>
        public string WorkbenchInstallRootDirectoryPath
        {
            get
            {
                string root = AwpRootEnvironmentVariableValue;
                return root.Length > 0 ? root : Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            }
        }
    }
}
