// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        bool CanInterrupt { get; set; }
        string TaskStatus { get; set; }
        string TaskDetails { get; set; }
        double CompletedWorkUnits { get; }
        double RemainingWorkUnits { get; }
        ProgressStatus ProgressStatus { get; }
        event ProgressCancelledHandler ProgressCancelled;
        void BeginTask(string name, double totalWorkUnits, string details);
        void UpdateTask(double workUnits, string details);
        void EndTask(string details);
        IProgressMonitor CreateSubProgressMonitor(double workUnits);
    }
}
