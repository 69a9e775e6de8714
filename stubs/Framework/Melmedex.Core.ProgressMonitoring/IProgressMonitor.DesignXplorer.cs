// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        /// <summary>The monitor this one was created under (null for a top monitor).</summary>
        IProgressMonitor Parent { get; }

        /// <summary>Set when a long running task is cancelled (rather than interrupted).</summary>
        bool IsLongRunningCancel { get; set; }

        event ProgressChangedHandler ProgressChanged;
    }
}
