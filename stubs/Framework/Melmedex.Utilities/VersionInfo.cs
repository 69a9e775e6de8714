// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class VersionInfo
    {
        public VersionInfo(string versionString) { VersionString = versionString; }

        public string VersionString { get; private set; }
    }
}
