// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>The progress monitor of a GUI operation (the start shows no progress bar).</summary>
    public partial class ProgressMonitor : Melmedex.Core.ProgressMonitoring.ProgressMonitor
    {
        public ProgressMonitor() { }

        public ProgressMonitor(bool canInterrupt) : base(canInterrupt) { }
    }
}
