// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.ProgressMonitoring
{
    public partial class ProgressMonitor
    {
        public IFullContext CommandContext { get; set; }

        public event ProgressInterruptedHandler ProgressInterrupted;

        /// <summary>The user interrupts the task: it stops at the next safe point.</summary>
        public void Interrupt()
        {
            ProgressStatus = ProgressStatus.Interrupted;
            ProgressInterrupted?.Invoke(this);
        }
    }
}
