using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Handler for Applicable Member computing
    /// </summary>
    public class BaseSamplingMethodDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Get the applicable members for handling the the given data.
        /// </summary>
        /// <param name="typeSpec">The type spec.</param>
        /// <param name="obj">The object expected to instance of DataReference.</param>
        /// <param name="data">The current changed data.</param>
        /// <param name="context">The query context.</param>
        /// <returns>Set of applicable spec member names.</returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // The bound object is used after the read lock is released; only the bind itself
            // happens under the lock.
            BaseDOEMethodDataObject designSampling;
            var methodRef = (DataReference) obj;
            using (context.ContainerReadLock(methodRef.Container))
            {
                designSampling = context.Project.Bind<BaseDOEMethodDataObject>(methodRef);
            }

            List<string> actualMembers = new List<string>();
            actualMembers.AddRange(designSampling.GetApplicableMembers(data));

            // The cast assumes the preference is stored as a bool; a missing or non-bool value
            // throws here.
            bool showAdvancedOption = (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ShowAdvancedOptions");

            var finalMembers = new List<string>();
            foreach (var member in actualMembers)
            {
                var spec = typeSpec.GetMember(member);
                // Hidden members are treated as advanced options and dropped unless the preference
                // is on; every other exposure level always passes.
                if ((spec.Exposure == ExposureLevel.Hidden) && !showAdvancedOption)
                    continue;
                finalMembers.Add(member);
            }
            return finalMembers.ToArray();
        }
    }
}
