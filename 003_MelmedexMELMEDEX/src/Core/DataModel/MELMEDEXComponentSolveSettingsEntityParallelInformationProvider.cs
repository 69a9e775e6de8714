/*
 * Supplies parallel-run information for a component solve settings entity. Every constructor
 * argument except the last is passed to the base provider, and the process count is replaced by a
 * value fixed at construction.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Solving;
using Melmedex.Addins.Infrastructure.Solving.Updating.InformationProviders;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.JobManager.Data;


namespace Melmedex.MELMEDEX.Core.DataModel
{
    class MELMEDEXComponentSolveSettingsEntityParallelInformationProvider: ComponentSolveSettingsEntityComponentParallelInformationProvider
    {
        private int numberOfProcessesOverride;
        public MELMEDEXComponentSolveSettingsEntityParallelInformationProvider(ComponentSolveSettingsEntity componentSolveSettingsEntity, bool enableCommunication, string heldLicenseId, string licenseStatId, bool enableCaptureStdout, bool enableCaptureStderr, int numberOfProcessesOverride) : base(componentSolveSettingsEntity, enableCommunication, heldLicenseId, licenseStatId, enableCaptureStdout, enableCaptureStderr)
        {
            this.numberOfProcessesOverride = numberOfProcessesOverride;
        }


        /// <summary>
        /// Ignores whatever the base type would compute. With an override of 4, this returns 4
        /// whatever the solve settings hold, and zero or negative values pass through unchanged.
        /// </summary>
        public override int NumberOfProcesses
        {
            get { return numberOfProcessesOverride; }
        }
    }
}
