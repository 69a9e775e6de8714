using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Migrator for adding UnconsumedModelAssemblyChanges object storing user's request to refresh meshing model
    /// If the version is less than 181.3, it will automatically add UnconsumedModelAssemblyChanges object
    /// when the file is loaded in GUI. This migrator was initially added to fix viewer toggling bug reported after 
    /// 181.2. Each model container will have UnconsumedModelAssemblyChanges object. This object will
    /// keep track of thickness edit after viewer state restore or viewer tab switch
    /// </summary>
    public static class UnconsumedModelAssemblyChangesMigrationHandler
    {
        /// <summary>
        /// Main entry point from Migration
        /// </summary>
        public static void Migrate(PersistenceContext context, Addin addin)
        {
            // forward requirement: force update to the lastest migration handler version
            System.Version version = new System.Version(18, 0, 2, 0);
            // Models saved at 18.0.2 or later are left as they are.
            if (addin.PersistedVersion >= version)
            {
                return;
            }
            UpdateUnconsumedModelAssemblyChanges(context);
        }
   
        private static void UpdateUnconsumedModelAssemblyChanges(PersistenceContext context)
        {
            foreach (DataContainerReference modelContainerReference in context.CommandContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                UpdateUnconsumedModelAssemblyChanges(context.CommandContext, modelContainerReference);
            }
        }

        private static void UpdateUnconsumedModelAssemblyChanges(IFullContext context, DataContainerReference modelContainerReference)
        {
            if (context == null || modelContainerReference == null)
            {
                return;
            }

            var modelTag1Ref = ProjectSchematicHelper.GetDataReferencesByType(context, modelContainerReference, "UnconsumedModelAssemblyChanges");

            // No UnconsumedModelAssemblyChanges reference means there is nothing to update in this
            // model.
            if (modelTag1Ref == null)
                return;
            
            foreach (DataReference dataRef in modelTag1Ref)
            {
                // References that cannot be bound as UnconsumedModelAssemblyChanges are skipped.
                var dataObj = context.Project.TryBind<UnconsumedModelAssemblyChanges>(dataRef);
                if (dataObj != null)
                {
                    // Thickness processing takes the current model processing flag, so the two
                    // start in step after load.
                    dataObj.ProcessThicknessData = dataObj.ProcessModelData;
                }
            }
        }
    }
}
