// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.ProgressMonitoring
{
    public partial class ProgressMonitor
    {
        public IProgressMonitor Parent { get; private set; }

        public bool IsLongRunningCancel { get; set; }

        public event ProgressChangedHandler ProgressChanged;

        private void OnProgressChanged(string details)
        {
            ProgressChangedHandler handler = ProgressChanged;
            if (handler != null)
                handler(this, new Dictionary<string, object> { { "CompletedWorkUnits", CompletedWorkUnits }, { "TaskDetails", details } });
        }
    }
}
