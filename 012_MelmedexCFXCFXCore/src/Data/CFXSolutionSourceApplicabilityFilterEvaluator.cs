using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;

using Melmedex.CFX.Foundation;
using Melmedex.JobManager.Data;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// Applicability filters for the CFX Solution Source
    /// </summary>
    public class CFXSolutionSourceApplicabilityFilterEvaluator : ApplicabilityFilterEvaluator
    {
        /// <summary>
        /// ContainerKey for foundation
        /// </summary>
        protected override ContainerKey ContainerKey
        {
            get { return FoundationAddin.ContainerKey; }
        }

        /// <summary>
        /// This method is used by the framework and should not be called by the user.
        /// In general, it returns an enumerable list of the filters representing
        /// the applicability logic for the data.
        /// </summary>
        protected override IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters()
        {
            // read only development-only properties
            foreach (ApplicabilityFilter filter in ExpertProperties.CreateApplicabilityFilterForDevelopmentOnlyProperties())
            {
                // Each development-only filter is yielded individually so the framework sees them
                // as separate filters alongside the ones below.
                yield return filter;
            }

            // read only or hide settings based on the solver task update
            yield return ExpertProperties.CreateReadOnlyPropertiesDuringSolverTaskUpdate();

            // Hide the design point update settings unless design points are updated via RSM
            yield return ComponentSettingsForRsmDpUpdateHelpers.CreateHideComponentSettingsForRsmDpUpdateWhenNotDesignPointUpdateViaRsm();

            // Show the user string only for RSM.
            List<string> requiredMembers = new List<string>();
            // Only RsmUserString is passed, so this filter shows just that member of
            // ComponentSolveSettingsForAddin, and only when solving through RSM.
            requiredMembers.Add("RsmUserString");
            yield return ApplicabilityFilterFactory.CreateShowMemberForRsmFilter("ComponentSolveSettingsForAddin", requiredMembers);
        }

        /// <summary>
        /// This method is used by the framework and should not be called by the user.
        /// In general, it returns an enumerable list of the filters representing
        /// the applicability logic for the data.
        /// </summary>
        protected override IEnumerable<ApplicabilityFilter> RegisterDynamicDataObjectApplicabilityFilters()
        {
            // This is the dynamic-object counterpart of the read-only filter registered above,
            // applied to the component solve settings members during a solver task update.
            yield return ComponentSolveSettingsEntityFactory.CreateReadOnlyComponentSolveSettingsMembersDuringSolverTaskUpdate();
        }

        /// <summary>
        /// Performs additional updates in response to setting validation, 
        /// such as applying applicability or message regions.
        /// </summary>
        protected override void PerformAdditionalApplicabilityUpdates(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
        {
            // The entities are copied into a list so the loop below works on a snapshot rather
            // than on the sandbox enumeration.
            List<DataReference> cfxSolutions = new List<DataReference>(sandbox.GetEntitiesByContainerType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer"));
          
            DataReference componentSolveSettings = null;
            foreach (DataReference reference in cfxSolutions)
            {
                // Only the first ComponentSolveSettingsForAddin entity is kept; later ones of the
                // same type are ignored.
                if (componentSolveSettings == null && reference.Type == "ComponentSolveSettingsForAddin")
                {
                    componentSolveSettings = reference;
                }
            }
                

            // When the container holds no solve settings entity, no extra applicability update is
            // made.
            if (componentSolveSettings != null)
            {
                SolveSettingsEntityApplicabilityUpdater.Update(sandbox, componentSolveSettings, context);
            }
        }        
    }
}
