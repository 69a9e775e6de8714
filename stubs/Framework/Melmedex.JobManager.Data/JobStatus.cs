// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.JobManager.Data
{
    /// <summary>The state of a job of the remote solve manager.</summary>
    public enum JobStatus
    {
        Unknown,
        Queued,
        Running,
        Finished,
        Failed,
        Cancelled
    }
}
