// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.JobManager
{
    /// <summary>A submitted job.</summary>
    public partial class JobToken
    {
        public JobToken(ulong jobId, int exitCode)
        {
            JobId = jobId;
            Id = jobId.ToString();
            ExitCode = exitCode;
        }

        public ulong JobId { get; private set; }
        public int ExitCode { get; private set; }
    }
}
