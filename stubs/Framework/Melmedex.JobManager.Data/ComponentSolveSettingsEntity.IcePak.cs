// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.JobManager.Data
{
    public partial class ComponentSolveSettingsEntity
    {
        [Spec(Label = "Number of Processes")]
        public int NumberOfProcesses { get; set; } = 1;

        [Spec(Label = "Enable Polling")]
        public bool EnablePolling { get; set; }

        [Spec(Label = "Polling Interval")]
        public Quantity PollingInterval { get; set; } = new Quantity(30, "s");

        [Spec(Label = "Queue")]
        public string ConfiguredQueue { get; set; }
    }
}
