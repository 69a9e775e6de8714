// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        /// <summary>The context of the command the monitor follows.</summary>
        IFullContext CommandContext { get; set; }

        event ProgressInterruptedHandler ProgressInterrupted;
    }
}
