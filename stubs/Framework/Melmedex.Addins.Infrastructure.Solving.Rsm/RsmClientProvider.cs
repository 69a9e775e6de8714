// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Solving.Rsm
{
    /// <summary>
    /// The add-ins' client of the remote solve manager. The manager's stand-in (stubs/RsmClient) runs a job to its end
    /// when it is submitted, so no job is left running on the manager to stop: the requests only record the job.
    /// </summary>
    public class RsmClientProvider
    {
        public string LastAbortedJob { get; private set; }
        public string LastInterruptedJob { get; private set; }

        public void AbortJob(string jobId)
        {
            LastAbortedJob = jobId;
        }

        public void InterruptJob(string jobId)
        {
            LastInterruptedJob = jobId;
        }
    }
}
