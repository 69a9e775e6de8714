// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    /// <summary>
    /// The filters the solve settings call for: members of an entity type changed while the
    /// component is updated through the remote solve manager (RSM) or the portal.
    /// </summary>
    public static partial class ApplicabilityFilterFactory
    {
        private static ApplicabilityFilter ForUpdateOption(string entityType, List<string> members, bool rsm, bool portal, System.Action<DataSpec> change)
        {
            return new ApplicabilityFilter(entityType,
                o =>
                {
                    var target = (KeyValuePair<ContainerKey, DataReference>)o;
                    return (rsm && UpdateUtilities.IsUpdateOptionRsm(target.Value.Container, target.Key))
                        || (portal && UpdateUtilities.IsUpdateOptionPortal(target.Value.Container, target.Key));
                },
                (key, entity, state) => new KeyValuePair<ContainerKey, DataReference>(key, entity), change, members);
        }

        public static ApplicabilityFilter ChangeMemberLabelRsmSolveSettingIsSerial(string entityType, string label, List<string> members)
        {
            return ForUpdateOption(entityType, members, true, false, s => s.Label = label);
        }

        public static ApplicabilityFilter ChangeMemberLabelRsmSolveSettingIsParallel(string entityType, string label, List<string> members)
        {
            return ForUpdateOption(entityType, members, true, false, s => s.Label = label);
        }

        public static ApplicabilityFilter HideMemberWhenRsmSolveSettingIsParallel(string entityType, List<string> members)
        {
            return ForUpdateOption(entityType, members, true, false, s => s.Exposure = ExposureLevel.Hidden);
        }

        public static ApplicabilityFilter CreateReadOnlyMemberWhenPortalFilter(string entityType, List<string> members)
        {
            return ForUpdateOption(entityType, members, false, true, s => s.Usage = SpecUsage.Output);
        }

        public static ApplicabilityFilter CreateHideMemberWhenNotRsmOrPortalFilter(string entityType, List<string> members)
        {
            var filter = ForUpdateOption(entityType, members, true, true, s => { });
            return new ApplicabilityFilter(entityType, o => !filter.Condition(o), filter.GetObject, s => s.Exposure = ExposureLevel.Hidden, members);
        }

        public static ApplicabilityFilter CreateShowMemberForRsmFilter(string entityType, List<string> members)
        {
            return ForUpdateOption(entityType, members, true, false, s => s.Exposure = ExposureLevel.Public);
        }
    }
}
