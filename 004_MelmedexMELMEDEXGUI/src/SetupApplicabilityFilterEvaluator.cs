/*
 * Registers the applicability filters for this add-in's MapdlSetup and solve-settings entities,
 * which relabel, hide, show or lock members depending on RSM serial or parallel settings, portal
 * mode, solver task updates and the selected GPU accelerator. The filters come from iterators, so
 * each one is built only when the base evaluator enumerates them. After that,
 * PerformAdditionalApplicabilityUpdates picks the first HiddenPollingComponentSolveSettings entity
 * in the MELMEDEXSetup containers and passes it to the solve-settings updater. The GPU filter is
 * assembled from the three private static methods at the end of the class.
 */
using Melmedex.MELMEDEX.Core;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.JobManager.Data;
using Melmedex.ParameterManager;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;

namespace Melmedex.MELMEDEX.GUI
{
    public class SetupApplicabilityFilterEvaluator : ApplicabilityFilterEvaluator
    {
        protected override ContainerKey ContainerKey
        {
            get { return Core.Addin.MelmedexMagicKey; }
        }

        protected override IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters()
        {
            // The serial and parallel filters give the same Processors member two different
            // labels, one for each RSM solve setting.
            yield return
                ApplicabilityFilterFactory.ChangeMemberLabelRsmSolveSettingIsSerial("MapdlSetup", "Number of Processors",
                    new List<string>() {"Processors"});
            yield return
                ApplicabilityFilterFactory.ChangeMemberLabelRsmSolveSettingIsParallel("MapdlSetup",
                    "Number of Processes", new List<string> { "Processors" });
            // In parallel mode Processors is also hidden, in addition to the relabel above.
            yield return
                ApplicabilityFilterFactory.HideMemberWhenRsmSolveSettingIsParallel("MapdlSetup",
                    new List<string> { "Processors" });
            yield return
                ApplicabilityFilterFactory.CreateReadOnlyMemberWhenPortalFilter("MapdlSetup",
                    new List<string> { "Processors", "Distributed", "MPIType", "MachineList" });

            // The development-only filters are yielded one at a time, so they join this sequence
            // in their own order.
            foreach (var filter in ExpertProperties.CreateApplicabilityFilterForDevelopmentOnlyProperties())
            {
                yield return filter;
            }

            yield return ExpertProperties.CreateReadOnlyPropertiesDuringSolverTaskUpdate();

            yield return ExtendedComponentSettingsForRsmDpUpdateHelpers.CreateHideExtendedComponentSettingsForRsmDpUpdateWhenNotDesignPointUpdateViaRsm();

            yield return
                ApplicabilityFilterFactory.CreateHideMemberWhenNotRsmOrPortalFilter("MapdlSetup",
                    new List<string> { "DownloadDistributedFiles" });

            // Both show filters below are built from this one list, so any member added here
            // becomes visible under RSM for both entity types.
            var exposedMembersForRSM = new List<string>()
            {
                "RsmUserString"
            };

            yield return
                ApplicabilityFilterFactory.CreateShowMemberForRsmFilter("ComponentSolveSettingsForAddin", exposedMembersForRSM);
            yield return
                ApplicabilityFilterFactory.CreateShowMemberForRsmFilter("HiddenPollingComponentSolveSettings", exposedMembersForRSM);

            // Targets only NumberOfGpusPerMachine on MapdlSetup and pairs the GPU check with the
            // exposure change defined below.
            yield return new ApplicabilityFilter("MapdlSetup", HasGpuAcceleratorSelected, GetSetupObjectReference, ApplyApplicabilityChange, 
                new List<string>{"NumberOfGpusPerMachine"});
        }

        protected override IEnumerable<ApplicabilityFilter> RegisterDynamicDataObjectApplicabilityFilters()
        {
            yield return ComponentSolveSettingsEntityFactory.CreateReadOnlyComponentSolveSettingsMembersDuringSolverTaskUpdate("HiddenPollingComponentSolveSettings");
        }

        protected override void PerformAdditionalApplicabilityUpdates(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
        {
            var entities = new List<DataReference>(sandbox.GetEntitiesByContainerType("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"));

            DataReference solutionEntity = null;
            // Only the first entity of that type is kept, because the null check skips later
            // matches, but the loop still scans the whole list.
            foreach (var entity in entities)
            {
                if (solutionEntity == null && entity.Type == "HiddenPollingComponentSolveSettings")
                {
                    solutionEntity = entity;
                }
            }

            // If no such entity exists, no additional update runs.
            if (solutionEntity != null)
            {
                SolveSettingsEntityApplicabilityUpdater.Update(sandbox, solutionEntity, context);
            }
            
        }

        private static void ApplyApplicabilityChange(DataSpec dataSpec)
        {
            if (dataSpec == null)
            {
                throw new ArgumentNullException("dataSpec");
            }

            // Sets the spec's exposure level to Get.
            dataSpec.Exposure = ExposureLevel.Get;
        }

        private static object GetSetupObjectReference(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (containerKey == null)
            {
                throw new ArgumentNullException("containerKey");
            }

            // A lookup that returns null, or an object of any other type, fails the cast and leads
            // to the ArgumentException below.
            var container = CurrentContext.AsQueryContext.Project.GetContainerObject(entity.Container, containerKey) as DataObjectContainer;

            if (container == null)
            {
                throw new ArgumentException("container must be of type : " + typeof (DataObjectContainer));
            }

            // Returns the MapdlSetup reference found in the container, not the entity that was
            // passed in.
            return Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", container.ContainerReference);
        }

        private static bool HasGpuAcceleratorSelected(object dataReference)
        {
            if (dataReference == null)
            {
                throw new ArgumentNullException("dataReference");
            }

            var reference = dataReference as DataReference;
            if (reference == null)
            {
                throw new ArgumentException("input must be of type : " + typeof (DataReference));
            }

            // A reference that cannot be bound to a SetupDataObject returns false, so it is
            // handled the same way as having no accelerator.
            var obj = CurrentContext.AsQueryContext.Project.TryBind<SetupDataObject>(reference);
            if (obj == null)
            {
                return false;
            }

            // Any value other than None, whichever accelerator it names, counts as a selection.
            return obj.GPUAccelerator != SetupDataObject.GPUAcceleratorEnum.None;
        }
    }
}
