// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class VersionInfo
    {
        /// <summary>The version with its minor digit after a dot: "181" gives "18.1".</summary>
        public string DottedVersionString
        {
            get { return VersionString.Length < 2 ? VersionString : VersionString.Insert(VersionString.Length - 1, "."); }
        }
    }
}
