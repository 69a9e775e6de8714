/*
 * Builds the list of chart members to show for candidate charts. It takes the base chart members,
 * adds a display toggle for each kind of point the data reports as present, and always adds the
 * candidate colouring method.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.DataModel
{
    public static class CandidatesChartDataObjectMemberApplicabilityHandler
    {
        // method: GetApplicableMembers
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // Base members come first. The data dictionary must hold all five Has* keys as
            // booleans, because the indexer throws on a missing key and the unboxing cast throws
            // on null or on a non-boolean value.
            List<string> result = new List<string>(BaseChartDataObjectMemberApplicabilityHandler.GetApplicableMembers(typeSpec, obj, data, context));

            // Each toggle is offered only when its matching Has* flag is true; for example, data
            // with no samples gets no ShowSamples member.
            if ((bool)data["HasSamples"])
                result.Add("ShowSamples");

            if ((bool)data["HasStartingPoint"])
                result.Add("ShowStartingPoint");

            if ((bool)data["HasCandidates"])
                result.Add("ShowCandidates");

            if ((bool)data["HasCustomCandidates"])
                result.Add("ShowCustomCandidates");

            if ((bool)data["HasVerifiedCandidates"])
                result.Add("ShowVerifiedCandidates");

            result.Add("CandidatesColoringMethod");

            return result.ToArray();
        }
    }
}
