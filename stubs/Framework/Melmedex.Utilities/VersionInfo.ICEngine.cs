// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class VersionInfo
    {
        public string MajorVersionString { get { return MajorVersion.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
    }
}
