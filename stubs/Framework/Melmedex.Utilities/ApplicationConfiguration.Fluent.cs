// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>The name of the variable that holds the installation's root directory.</summary>
        public string AwpRootEnvironmentVariableName { get { return "AWP_ROOT"; } }

        /// <summary>A new temporary file's path; the file is made unless create is false.</summary>
        public string GetTempFileName(bool create)
        {
            string path = Path.GetTempFileName();
            if (!create) File.Delete(path);
            return path;
        }
    }
}
