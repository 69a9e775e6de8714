// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>When a file's registration is taken out of the project.</summary>
    public enum DeleteIfNotUsed
    {
        /// <summary>Once no container keeps the file.</summary>
        Yes,
        /// <summary>Only while no container keeps the file.</summary>
        RequireUnused,
        /// <summary>At once, whoever keeps it.</summary>
        Now,
        // The names the Geometry add-ins give the same choices.
        True = Yes,
        DeleteIfNotUsedAndNotReferenced = RequireUnused
    }
}
