// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Whether an unregistered file is deleted from disk where nothing else uses it.</summary>
    public enum DeleteIfNotUsed
    {
        False,
        True,
        DeleteIfNotUsedAndNotReferenced
    }
}
