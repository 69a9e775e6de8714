// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>A directory path is a spec of a string value.</summary>
    public partial class DirectoryPathSpec : DataSpec
    {
        public DirectoryPathSpec() : base(typeof(string)) { }
    }
}
