using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Preference.Queries;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// A data applicability handler for data that
    /// defines which members to show and hide on the 
    /// Solution data object with the Session Solution data entity.
    /// </summary>
    public class SolutionMemberApplicabilityHandler
    {

        /// <summary>
        /// Returns the member's to remain applicable for the given data entity.
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // Members added here stay applicable on the Solution object; any member not in this
            // list is hidden, so a new setting must be added here to be shown.
            List<string> applicableMembers = new List<string>();

            applicableMembers.Add("KeepLatestSolutionOnly");
            applicableMembers.Add("CacheSolutionData");


            applicableMembers.Add("InitializationOption");
            applicableMembers.Add("ExecutionControlOption");

            applicableMembers.Add("LoadMResOptions");
            
            // The preference query result is cast straight to bool, so the preference must exist
            // and hold a boolean or this cast throws.
            bool showBetaOptions = (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
            if (showBetaOptions)
            {
                // These entries really only apply when we write the before.rc file.
                // Those entries will not exist in the .rc file unless ShowBetaOptions is set to true.
                applicableMembers.Add("SolverPath");
                applicableMembers.Add("SolverArguments");
            }

            // Order in the array follows insertion order: the always-shown members first, then the
            // beta-only ones.
            return applicableMembers.ToArray();
        }
    }
}
