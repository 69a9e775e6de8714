// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public enum ProgressStatus
    {
        NotStarted,
        Running,
        Cancelled,
        Interrupted,
        Finished,
        Stopped,
        InProgress = Running,
        Started,
        Failed = 6,
        Ready = 7,
        // Spellings part 017 uses.
        Free = NotStarted,
        Aborted = Stopped,
        Canceled = Cancelled
    }
}
