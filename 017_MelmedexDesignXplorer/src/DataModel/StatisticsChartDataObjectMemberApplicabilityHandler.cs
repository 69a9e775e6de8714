/*
 * Builds the member list for statistics charts by taking the base chart handler's members and
 * adding one more when a feature flag is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    public static class StatisticsChartDataObjectMemberApplicabilityHandler
    {
        public static string[] GetApplicableMembers(
            TypeSpec typeSpec,
            Object obj,
            Dictionary<String, Object> data,
            IQueryContext context)
        {
            // The base members are copied into a list and keep their order, so any added member
            // comes last.
            List<string> members = new List<string>(
                BaseChartDataObjectMemberApplicabilityHandler.GetApplicableMembers(typeSpec, obj, data, context));

            // Checked on each call; when the flag is off, the result holds the same members as the
            // base handler's.
            if (Features.Current.GetFeatureState("DesignXplorer.FittingDistributionType").IsEnabled)
            {
                members.Add("FittingDistributionType");
            }

            return members.ToArray();
        }
    }
}
