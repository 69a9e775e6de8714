// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public abstract partial class SolverTask
    {
        /// <summary>How the task runs; a task of the stand-in runs here, in the foreground.</summary>
        public Melmedex.JobManager.Data.JobRunMode RunMode { get; set; }
    }
}
