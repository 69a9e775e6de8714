// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        void EndTask();
    }
}
