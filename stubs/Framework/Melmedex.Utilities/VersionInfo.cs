// Stand-in of the host framework (see README): the application's release number.
namespace Melmedex.Utilities
{
    public partial class VersionInfo
    {
        public VersionInfo(int major, int minor, int build)
        {
            MajorVersion = major;
            MinorVersion = minor;
            BuildVersion = build;
        }

        public int MajorVersion { get; }
        public int MinorVersion { get; }
        public int BuildVersion { get; }

        /// <summary>Major and minor release without a dot, e.g. 182: what installed programs and their AWP_ROOT&lt;version&gt; setting carry.</summary>
        public string VersionString { get { return MajorVersion.ToString() + MinorVersion; } }
    }
}
