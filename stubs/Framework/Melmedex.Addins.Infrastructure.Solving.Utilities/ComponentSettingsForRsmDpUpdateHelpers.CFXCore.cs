// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    public static partial class ComponentSettingsForRsmDpUpdateHelpers
    {
        /// <summary>Hides the design point update settings: design points are never updated through the remote solve manager here.</summary>
        public static ApplicabilityFilter CreateHideComponentSettingsForRsmDpUpdateWhenNotDesignPointUpdateViaRsm()
        {
            return new ApplicabilityFilter("ExtendedComponentSettingsForRsmDpUpdate", o => true, (key, entity, state) => entity,
                s => s.Exposure = ExposureLevel.None, new List<string>());
        }
    }
}
