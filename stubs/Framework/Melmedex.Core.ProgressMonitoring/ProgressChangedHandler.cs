// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.ProgressMonitoring
{
    /// <summary>Called when a monitor's progress or texts change, with the values that changed.</summary>
    public delegate void ProgressChangedHandler(IProgressMonitor progressMonitor, IDictionary<string, object> data);
}
