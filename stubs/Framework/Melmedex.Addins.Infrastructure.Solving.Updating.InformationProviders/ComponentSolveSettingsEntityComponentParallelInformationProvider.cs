// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Updating.InformationProviders
{
    /// <summary>How many processes a component's solve runs with, and how the run talks back.</summary>
    public partial class ComponentSolveSettingsEntityComponentParallelInformationProvider
    {
        public ComponentSolveSettingsEntityComponentParallelInformationProvider(ComponentSolveSettingsEntity componentSolveSettingsEntity, bool enableCommunication, string heldLicenseId, string licenseStatId, bool enableCaptureStdout, bool enableCaptureStderr)
        {
            ComponentSolveSettingsEntity = componentSolveSettingsEntity;
        }

        public ComponentSolveSettingsEntity ComponentSolveSettingsEntity { get; private set; }

        public virtual int NumberOfProcesses { get { return 1; } }
    }
}
