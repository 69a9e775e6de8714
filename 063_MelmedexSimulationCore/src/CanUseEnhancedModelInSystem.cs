using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Query to determine if the system can use enhanced geometry data in its model.
    /// </summary>
    [Query(Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class CanUseEnhancedModelInSystem : IQuery
    {
        /// <summary>
        /// A list of the system properties.
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary SystemProperties;

        /// <summary>
        /// True if the can use otherwise false.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> CanUse;

        /// <summary>
        /// Executes the query to determine whether a system can use enhanced geometry data in its model.
        /// </summary>
        /// <param name="context">The query context.</param>
        public void Execute(IQueryContext context)
        {
            // Only the first value under "SystemName" is used; a missing key or an empty list
            // skips the lookup and the query reports false.
            if (SystemProperties.ContainsKey("SystemName") && SystemProperties["SystemName"].Count > 0)
            {
                string systemName = SystemProperties["SystemName"][0];
                SystemClass system = Addin.SystemHandler.GetSystem(systemName);

                // An unknown system or one with no additional inputs falls through to false rather
                // than failing.
                if (system != null && system.AdditionalInputs != null)
                {
                    // Any input group counts: one component input of transfer type
                    // "EnhancedMechanicalModel" in any list is enough for true.
                    foreach (KeyValuePair<string, List<ComponentInput>> additionalInput in system.AdditionalInputs)
                    {
                        foreach (var componentInput  in additionalInput.Value)
                        {
                            if (componentInput.TransferType == "EnhancedMechanicalModel")
                            {
                                // Return at once so the later false assignment cannot overwrite
                                // the result.
                                CanUse.SetIfNotNull(true);
                                 return;
                            }
                        }
                    }
                }
            }

            // Reached for every negative path, so the output is set on each call.
            CanUse.SetIfNotNull(false);
            return;
        }
    }
}
