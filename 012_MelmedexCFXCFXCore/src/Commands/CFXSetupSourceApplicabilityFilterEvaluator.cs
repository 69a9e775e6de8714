/*
 * Hides the "AllowAssemblyMeshImport" member from "CFXSetupProperties" entities unless the
 * "ShowBetaOptions" preference is true. Each entity from the sandbox is checked by type, and other
 * types are left unchanged. A matching entity gets a cloned type spec, which is edited and then
 * stored back on the sandbox.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.Applicability;

namespace Melmedex.CFX.CFXCore.Commands
{
    internal class CFXSetupSourceApplicabilityFilterEvaluator : IApplicabilityEvaluator
    {
        public void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
        {
            foreach (DataReference entity in sandbox.GetEntities())
            {
                UpdateApplicability(sandbox, context, entity);
            }
        }

        private static void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataReference entity)
        {
            // Only "CFXSetupProperties" is handled; any other type falls through with no change.
            switch (entity.Type)
            {
                case "CFXSetupProperties":
                    UpdateApplicabilityForPhysicsImplementationType(sandbox, context, entity);
                    break;
            }
        }

        private static void UpdateApplicabilityForPhysicsImplementationType(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataReference entity)
        {
            // State is created only when absent, before the spec is replaced.
            if (!sandbox.HasEntityState(entity))
            {
                sandbox.InitializeEntityState(entity, context);
            }
            // get the datamodel's editable data specs
            DataEntitySpec cfxSpec = (DataEntitySpec)entity.GetTypeSpec(context).Clone();
            bool remove = true;
            // remove stays true unless the preference is true, so ShowBetaOptions false hides the
            // member.
            bool showBetaOptions = (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
            if (showBetaOptions)
            {
                remove = false;
            }
            // assembly meshes, needs to be hidden or shown
            // for the cfxsetup
            ModifySpecProperties(cfxSpec, "AllowAssemblyMeshImport", remove);

            // update the dataspec so the ObjectEditor can use this updated exposure
            sandbox.SetEntitySpec(entity, cfxSpec);
        }

        private static void ModifySpecProperties(DataEntitySpec dataEntitySpec, string property, bool remove)
        {
            DataSpec dataSpec = dataEntitySpec.GetMember(property) as DataSpec;
            // When remove is false, the member keeps the exposure the cloned spec already had.
            if (remove)
            {
                dataSpec.Exposure = ExposureLevel.None;
            }
        }
    }
}
