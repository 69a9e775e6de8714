// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    /// <summary>A monitor ends its task when it is disposed.</summary>
    public partial interface IProgressMonitor : System.IDisposable
    {
        /// <summary>The name of the task running.</summary>
        string TaskName { get; }

        /// <summary>Whether the task's status goes up to the monitor's parent.</summary>
        bool PropagateTaskStatus { get; set; }
    }
}
