// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    /// <summary>Where the installation and the user's data are, read from the environment.</summary>
    public partial class ApplicationConfiguration
    {
        private static readonly ApplicationConfiguration defaultConfiguration = new ApplicationConfiguration();

        public ApplicationConfiguration() { PathExpander = new PathExpander(); }

        public static ApplicationConfiguration DefaultConfiguration { get { return defaultConfiguration; } }

        public PathExpander PathExpander { get; private set; }

        /// <summary>The installation's root directory (AWP_ROOT).</summary>
        public string AwpRootEnvironmentVariableValue { get { return Environment.GetEnvironmentVariable("AWP_ROOT") ?? ""; } }

        public string MelmedexApplicationDataDirectoryPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Melmedex"); }
        }

        public string GetTempPath() { return Path.GetTempPath(); }
    }
}
