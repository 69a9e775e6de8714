using System;
using Melmedex.Core.Persistence;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Data migrator for mesh conversion options.
    /// </summary>
    public static class MeshConversionOptionsMigrator
    {
        /// <summary>
        /// Data migrator
        /// </summary>
        /// <param name="context"></param>
        /// <param name="addin"></param>
        public static void Migrate(PersistenceContext context, Addin addin)
        {
            const string migrationToVersion = @"3.11.0.0";
            Version ver = new Version(migrationToVersion);

            // Only proceed if we are in the process of upgrading the 
            // addin's data to a new and higher version than what is 
            // currently persisted on the project.
            if (addin.PersistedVersion >= ver)
            {
                return;
            }

            UpdateMeshConversionOptions(context);
        }

        private static void UpdateMeshConversionOptions(PersistenceContext context)
        {
            // find all model containers in this project
            foreach (var mcRef in context.CommandContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                // Every simulation model in the project is updated, not just the active one.
                UpdateMeshConversionOptions(context.CommandContext, mcRef);
            }
        }

        private static void UpdateMeshConversionOptions(IFullContext context, DataContainerReference modelContainerReference)
        {
            // Null context, null reference or missing options are skipped quietly, so a model
            // without mesh conversion options never stops the upgrade.
            if (context == null || modelContainerReference == null)
                return;

            // The options object is changed in place, which assumes Addin returns the stored
            // instance.
            var options = Addin.GetMeshConversionOptions(context, modelContainerReference);
            if (options == null)
                return;

            // Group bodies by material number.
            options.BodyGroupingType = BodyGroupingType.MaterialNumber;
        }
    }
}
