// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial class ProgressMonitor
    {
        public void BeginTask(string name, double totalWorkUnits) { BeginTask(name, totalWorkUnits, null); }

        public void UpdateTask(double workUnits) { UpdateTask(workUnits, null); }

        /// <summary>Ends the task where it still runs.</summary>
        public void Dispose()
        {
            if (ProgressStatus == ProgressStatus.Running) EndTask(null);
        }
    }
}
