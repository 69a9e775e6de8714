// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial class ProgressMonitor
    {
        public void EndTask() { EndTask(null); }
    }
}
