// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec type of a parameter or property that holds a directory path.</summary>
    public partial class DirectoryPathSpec
    {
    }
}
