// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial class ProgressMonitor
    {
        /// <summary>Whether the user may stop the task; the same switch as CanInterrupt.</summary>
        public bool CanAbort
        {
            get { return CanInterrupt; }
            set { CanInterrupt = value; }
        }
    }
}
