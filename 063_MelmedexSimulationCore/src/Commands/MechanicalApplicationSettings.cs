/*
 * Holds the options that MechanicalApplicationClient reads for Mechanical: batch mode decides
 * whether Hide disposes the connection or only hides the window, and the license flag and
 * SetupContainer shape the license lookup in Show.
 */
using Melmedex.Addins.Infrastructure.ApplicationManager;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
    public class MechanicalApplicationSettings : ApplicationSettings
    {
        /// <summary>
        /// Only isBatchMode is required; for example MechanicalWantsToHide passes (false, false,
        /// true), which means not batch, not hidden and license required.
        /// </summary>
        public MechanicalApplicationSettings(bool isBatchMode, bool isHidden = false, bool isLicenseRequired = true, string heldLicenseId = null, string licenseStatsId = null, DataContainerReference setupContainer = null)
        {
            this.IsBatchMode = isBatchMode;
            this.IsHidden = isHidden;
            this.IsLicenseRequired = isLicenseRequired;
            this.HeldLicenseId = heldLicenseId;
            this.LicenseStatsId = licenseStatsId;
            this.SetupContainer = setupContainer;
        }

        public bool IsBatchMode { get; set; }

        public bool IsHidden { get; set; }

        public bool IsLicenseRequired { get; set; }

        public string HeldLicenseId { get; set; }

        public string LicenseStatsId { get; set; }

        public DataContainerReference SetupContainer { get; set; }
    }
}
