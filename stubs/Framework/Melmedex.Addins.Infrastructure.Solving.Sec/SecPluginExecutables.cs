// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    /// <summary>
    /// The executable each solver plug-in of the solve manager starts, with environment variables
    /// still to expand. "{0}" stands for the version string.
    /// </summary>
    public static partial class SecPluginExecutables
    {
        private static readonly Dictionary<string, string[]> executables = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            // Unix, Windows
            { "melmedex", new[] { "%AWP_ROOT{0}%/melmedex/bin/melmedex{0}", "%AWP_ROOT{0}%/melmedex/bin/%MELMEDEX_SYSDIR%/melmedex{0}.exe" } },
            { "cfx", new[] { "%AWP_ROOT%/CFX/bin/cfx5solve", "%AWP_ROOT%/CFX/bin/cfx5solve.exe" } },
        };

        public static string GetExecutable(string pluginName)
        {
            string[] paths;
            if (!executables.TryGetValue(pluginName, out paths))
                throw new KeyNotFoundException("No solver plug-in '" + pluginName + "'.");
            string path = ApplicationConfiguration.DefaultConfiguration.IsUnix ? paths[0] : paths[1];
            return Environment.ExpandEnvironmentVariables(string.Format(path, ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString));
        }
    }
}
