// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        /// <summary>The work units of the current task.</summary>
        double TotalWorkUnits { get; }

        /// <summary>Whether a sub-monitor's details show as the parent's.</summary>
        bool PropagateTaskDetails { get; set; }
    }
}
