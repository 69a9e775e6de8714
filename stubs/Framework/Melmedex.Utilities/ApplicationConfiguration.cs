// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    /// <summary>Where the host's modules lie: a module root is a folder below the host program's folder.</summary>
    public partial class ApplicationConfiguration
    {
        private static readonly ApplicationConfiguration defaultConfiguration = new ApplicationConfiguration();

        public static ApplicationConfiguration DefaultConfiguration
        {
            get { return defaultConfiguration; }
        }

        public string GetModuleRoot(string moduleName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, moduleName);
        }
    }
}
