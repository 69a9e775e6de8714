// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    /// <summary>What a copy does with a file that is at the target already.</summary>
    public enum DuplicateFileResolvePolicy
    {
        Overwrite,
        Skip,
        /// <summary>As Skip: the file at the target stays.</summary>
        Ignore,
        Replace = Overwrite,
        OverwriteExisting = Overwrite,
        Invalid
    }
}
