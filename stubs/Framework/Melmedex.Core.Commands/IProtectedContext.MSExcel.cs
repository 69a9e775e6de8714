// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial interface IProtectedContext
    {
        /// <summary>Whether the user cancelled, interrupted or aborted the running command.</summary>
        CommandCancellationStatus CancellationStatus { get; }
    }
}
