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
    }
}
