// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    /// <summary>What a copy does where the target file is there already.</summary>
    public enum DuplicateFileResolvePolicy
    {
        Overwrite,
        Ignore
    }
}
