// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial class ProgressMonitor
    {
        /// <summary>The name the running task began with.</summary>
        public string TaskName { get { return TaskStatus; } }

        public bool PropagateTaskStatus { get; set; }
    }
}
