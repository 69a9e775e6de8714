// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>Whether the developers' functions are shown: not in this host (a user's installation).</summary>
        public bool EnableDevelopmentFunctionality { get { return false; } }

        /// <summary>Whether the host runs under a test bench: it does not.</summary>
        public bool IsRunningWithinTestBenchOrArm() { return false; }

        /// <summary>A module's binaries (its "bin/&lt;platform&gt;" folder below its root).</summary>
        public string GetModuleBinDir(string moduleName)
        {
            return System.IO.Path.Combine(GetModuleRoot(moduleName), "bin", Platform);
        }
    }
}
