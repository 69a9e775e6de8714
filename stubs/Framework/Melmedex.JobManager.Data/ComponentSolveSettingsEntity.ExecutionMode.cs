// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.JobManager.Data
{
    /// <summary>How a job runs: on one process or on several.</summary>
    public enum JobRunExecutionMode
    {
        Serial,
        Parallel
    }

    public partial class ComponentSolveSettingsEntity
    {
        /// <summary>The name of the NumberOfProcesses property, as the specs name it.</summary>
        public const string NumberOfProcessesTypeName = "NumberOfProcesses";

        /// <summary>Serial or Parallel (a JobRunExecutionMode's name): parallel on more than one process.</summary>
        public string ExecutionMode
        {
            get { return (NumberOfProcesses > 1 ? JobRunExecutionMode.Parallel : JobRunExecutionMode.Serial).ToString(); }
        }
    }

    /// <summary>The names of the remote solve manager's update settings, as the specs name them.</summary>
    public static partial class RSMUpdateControlParametersEntity
    {
        public const string UpdateOptionPropertyName = "UpdateOption";
        public const string ConfiguredQueuePropertyName = "ConfiguredQueue";
        public const string DurationCheckActiveMassageIntervalPropertyName = "DurationCheckActiveMassageInterval";
        public const string ExecutionModePropertyName = "ExecutionMode";
        public const string PollConfiguredQueuePropertyName = "PollConfiguredQueue";
    }
}
