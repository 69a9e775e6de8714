// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    public partial class InvokeConfiguration
    {
        public bool WillBeWaitedFor { get; set; }
        public IProgressMonitor ProgressMonitor { get; set; }

        public InvokeConfiguration Clone() { return (InvokeConfiguration)MemberwiseClone(); }
    }
}
