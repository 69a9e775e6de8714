// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>What becomes of a file on disk that is taken out of the project.</summary>
    public enum DeleteIfNotUsed
    {
        /// <summary>Deleted where no container keeps it any more.</summary>
        Yes,
        /// <summary>Taken out of the project only where no container keeps it; then deleted.</summary>
        RequireUnused,
        /// <summary>Deleted at once.</summary>
        Now,
        // The names the Geometry add-ins give the same choices.
        True = Yes,
        DeleteIfNotUsedAndNotReferenced = RequireUnused
    }
}
