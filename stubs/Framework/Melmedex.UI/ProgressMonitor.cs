// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>A progress monitor shown as a progress bar where someone sits at the screen.</summary>
    public partial class ProgressMonitor : Melmedex.Core.ProgressMonitoring.ProgressMonitor
    {
        public ProgressMonitor(bool canInterrupt) : base(canInterrupt) { }
    }
}
