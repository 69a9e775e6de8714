// Stand-in of the host framework (see README): what a copy does with a file that is already there.
namespace Melmedex.Utilities
{
    public enum DuplicateFileResolvePolicy
    {
        Overwrite,
        Skip,
        Fail
    }
}
