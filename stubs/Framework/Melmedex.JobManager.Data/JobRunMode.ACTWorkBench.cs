// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.JobManager.Data
{
    public partial struct JobRunMode
    {
        /// <summary>The update runs on this machine.</summary>
        public const string Local = "RunInForeground";
        /// <summary>The update is a job of the remote solve manager, as its configuration says.</summary>
        public const string UseRsmConfiguration = "SubmitToRemoteSolveManager";
        /// <summary>The update runs in the background with the job submission options.</summary>
        public const string UseSubmitJobOptions = "UseSubmitJobOptions";
    }
}
