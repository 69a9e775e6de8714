// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    public static partial class ExtendedComponentSettingsForRsmDpUpdateHelpers
    {
        /// <summary>The settings for design point updates through the remote solve manager are hidden unless such an update runs (never in the stand-in).</summary>
        public static ApplicabilityFilter CreateHideExtendedComponentSettingsForRsmDpUpdateWhenNotDesignPointUpdateViaRsm()
        {
            return new ApplicabilityFilter("ExtendedComponentSettingsForRsmDpUpdate", o => true, (key, entity, state) => entity,
                s => s.Exposure = ExposureLevel.Hidden, new List<string>());
        }
    }
}
