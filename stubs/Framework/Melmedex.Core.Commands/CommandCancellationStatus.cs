// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public enum CommandCancellationStatus
    {
        NotCancelled,
        Cancelled,
        Interrupted,
        Aborted,
        Aborting,
        Uncanceled,
        AbortAlwaysImpossible,
        AbortPossible,
        UserCancelled,
        ExceptionHappened,
        Canceled,
        Active,
        Stopped,
        CancelComplete,
        CancelInProgress,
        CancelQueued,
        Cancelling,
        InterruptQueued,
        ErasedByUser,
        // Other spellings (017).
        CancelRequested = CancelQueued,
        Terminating = Aborting
    }
}
