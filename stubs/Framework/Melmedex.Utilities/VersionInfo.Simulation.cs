// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class VersionInfo
    {
        /// <summary>The framework version in full, dotted: "18.2.0".</summary>
        public string DottedFullFrameworkVersionString { get { return MajorVersion + "." + MinorVersion + "." + BuildVersion; } }
    }
}
