// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    public static partial class ComponentSettingsForRsmDpUpdateHelpers
    {
        /// <summary>
        /// Hides the component's settings for design point updates through the remote solve manager
        /// while the design points are not updated that way: the stand-in's design points are always
        /// updated on this machine, so the settings are always hidden.
        /// </summary>
        public static ApplicabilityFilter CreateHideComponentSettingsForRsmDpUpdateWhenNotDesignPointUpdateViaRsm()
        {
            return new ApplicabilityFilter("ComponentSettingsForRsmDpUpdate",
                o => true,
                (key, entity, state) => entity,
                s => s.Exposure = ExposureLevel.Hidden,
                new List<string> { "UpdateViaRsm" });
        }
    }
}
