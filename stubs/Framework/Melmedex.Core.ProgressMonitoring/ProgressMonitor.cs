// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    /// <summary>Counts work units of the running task; the start shows no progress dialog.</summary>
    public partial class ProgressMonitor : IProgressMonitor
    {
        private double total;

        public ProgressMonitor() : this(false) { }

        public ProgressMonitor(bool canInterrupt) { CanInterrupt = canInterrupt; }

        public bool CanInterrupt { get; set; }
        public string TaskStatus { get; set; }
        public string TaskDetails { get; set; }
        public double CompletedWorkUnits { get; private set; }
        public double RemainingWorkUnits { get { return total - CompletedWorkUnits; } }
        public ProgressStatus ProgressStatus { get; private set; }
        public event ProgressCancelledHandler ProgressCancelled;

        public void BeginTask(string name, double totalWorkUnits, string details)
        {
            TaskStatus = name;
            TaskDetails = details;
            total = totalWorkUnits;
            CompletedWorkUnits = 0;
            ProgressStatus = ProgressStatus.Running;
        }

        public void UpdateTask(double workUnits, string details)
        {
            CompletedWorkUnits += workUnits;
            if (details != null) TaskDetails = details;
            OnProgressChanged(details);
        }

        public void EndTask(string details)
        {
            CompletedWorkUnits = total;
            ProgressStatus = ProgressStatus.Finished;
        }

        public IProgressMonitor CreateSubProgressMonitor(double workUnits) { return new ProgressMonitor { Parent = this }; }
    }
}
