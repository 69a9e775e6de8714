// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.JobManager
{
    /// <summary>What an add-in offers the job manager's portal: the names of its server connections.</summary>
    public abstract partial class PortalConnectionProviderBase
    {
        public abstract IEnumerable<string> GetConnectionNames();
    }
}
