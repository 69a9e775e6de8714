// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Inquiring
{
    /// <summary>The answer of the remote solve manager to an inquiry about a job.</summary>
    public class RsmInquireCompletedEventArgs : EventArgs
    {
        public RsmInquireCompletedEventArgs(JobStatus jobStatus) { JobStatus = jobStatus; }

        public JobStatus JobStatus { get; private set; }
    }
}
