/*
 * Applicability evaluator for the Icepak container key, registered in the add-in's Load. It adds
 * the shared development-only property filters and the filter that hides the remote design-point
 * update settings. It also adds a filter on the "ComponentSolveSettingsForAddin" entity that
 * relabels the choices of its "UpdateOption" property. After the filters run,
 * PerformAdditionalApplicabilityUpdates finds the first solve-settings entity among the solution
 * container's entities and passes it to SolveSettingsEntityApplicabilityUpdater.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.JobManager.Data;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.IcePak.Core;
using Melmedex.IceUtils;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;

namespace Melmedex.Icepak.GUI
{
    internal class SolutionApplicabilityFilterEvaluator : ApplicabilityFilterEvaluator
    {
        protected override ContainerKey ContainerKey
        {
            get { return Melmedex.IcePak.Core.Addin.IcepakContainerKey; }
        }

        /// <summary>
        /// The filters are produced lazily with yield, in the order listed.
        /// </summary>
        protected override IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters()
        {
            //common
            foreach (var applicabilityFilter in ExpertProperties.CreateApplicabilityFilterForDevelopmentOnlyProperties())
                yield return applicabilityFilter;

            yield return ComponentSettingsForRsmDpUpdateHelpers.CreateHideComponentSettingsForRsmDpUpdateWhenNotDesignPointUpdateViaRsm();

            // The always-true predicate makes this filter apply unconditionally.
            // ExtractionDelegate locates the settings entity, and ChangeSpecDelegate rewrites the
            // spec of the "UpdateOption" property.
            yield return new ApplicabilityFilter("ComponentSolveSettingsForAddin",
                                                 AlwaysTrue,
                                                 ExtractionDelegate,
                                                 ChangeSpecDelegate,
                                                 new List<string> { "UpdateOption" },
                                                 true);
        }

        protected override void PerformAdditionalApplicabilityUpdates(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
        {
            // This container type string is the key used to register the evaluator in the add-in's
            // Load.
            var componentDataReferences = new List<DataReference>(sandbox.GetEntitiesByContainerType("Melmedex.IcePak.Core.Addin:SolutionContainer"));
            DataReference addinComponentDataReference = null;
            foreach (DataReference c in componentDataReferences)
            {
                // Only the first entity of this type is kept; any later ones are ignored.
                if (addinComponentDataReference == null && c.Type == "ComponentSolveSettingsForAddin")
                    addinComponentDataReference = c;

            }
            // When the solution container has no solve-settings entity, no extra update is made.
            if (addinComponentDataReference != null)
            {
                SolveSettingsEntityApplicabilityUpdater.Update(sandbox, addinComponentDataReference, context);
            }
        }

        private static bool AlwaysTrue(object extractedData)
        {
            return true;
        }
        private static object ExtractionDelegate(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {
            // Gets the container object of the entity's container for the Icepak key, then looks
            // up the solve-settings entity inside it.
            IDataContainer PhysicsContainerObj = CurrentContext.AsQueryContext.Project.GetContainerObject(entity.Container, containerKey);
            DataObjectContainer physicsContainer = PhysicsContainerObj as DataObjectContainer;
            return Melmedex.IceUtils.Utilities.GetDataReferenceFromContainerByType("ComponentSolveSettingsForAddin", CurrentContext.AsQueryContext, physicsContainer.ContainerReference);
        }
        private static void ChangeSpecDelegate(DataSpec dataSpec)
        {
            // Only enum specs of JobRunMode are rewritten; any other spec is left as it is.
            var enumDataSpec = dataSpec as EnumSpec<JobRunMode>;
            if (enumDataSpec == null)
                return;
            // Labels and options are paired by index. For example, index 1 shows "Run in
            // Background" and stores JobRunMode.Concurrent.
            enumDataSpec.OptionLabels = new[]
                                            {
                                                "Run in Foreground",
                                                "Run in Background",
                                                "Submit to Remote Solve Manager"
                                            };
            enumDataSpec.Options = new[]
                                       {
                                           JobRunMode.Foreground.ToString(),
                                           JobRunMode.Concurrent.ToString(),
                                           JobRunMode.Remote.ToString()
                                       };
        }
    }
}
