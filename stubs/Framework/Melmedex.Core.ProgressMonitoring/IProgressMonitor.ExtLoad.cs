// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        /// <summary>Whether an interrupt stops a long-running task (an outside program) rather than the command.</summary>
        bool IsLongRunningInterrupt { get; set; }
    }
}
