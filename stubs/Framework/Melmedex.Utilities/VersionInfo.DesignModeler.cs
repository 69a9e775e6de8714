// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class VersionInfo
    {
        /// <summary>The version as the installation's directory names it: "v182".</summary>
        public string DirectoryString { get { return "v" + VersionString; } }
    }
}
