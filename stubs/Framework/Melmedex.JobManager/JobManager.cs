// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.JobManager
{
    /// <summary>The id of a job of the remote solve manager.</summary>
    public partial class JobToken
    {
        private JobToken(string id) { Id = id; }

        public string Id { get; private set; }

        public static JobToken Parse(string id) { return new JobToken(id); }

        public override string ToString() { return Id; }
    }

    /// <summary>
    /// The host's view of the remote solve manager's jobs. The manager's stand-in runs a job to its end when it is
    /// submitted, so a job is only recorded here: added, cancelled.
    /// </summary>
    public partial class JobManager
    {
        public static JobManager Instance { get; } = new JobManager();

        public int JobsAdded { get; private set; }
        public List<string> CancelledJobs { get; } = new List<string>();

        public void SignalJobAdded() { JobsAdded++; }

        public void CancelJob(JobToken token, bool abandon) { CancelledJobs.Add(token.Id); }
    }

    /// <summary>Polls the remote solve manager for the state of the project's jobs (here: records what it is asked to poll).</summary>
    public class JobStatusManager
    {
        public static JobStatusManager Instance { get; } = new JobStatusManager();

        public HashSet<string> PolledJobs { get; } = new HashSet<string>();
        public bool Monitoring { get; private set; }

        public void StartPollingForJob(string jobId) { PolledJobs.Add(jobId); Monitoring = true; }

        public void StartPollingForJobs(object storage) { Monitoring = true; }

        public void RequestStopMonitors() { Monitoring = false; }
    }
}
