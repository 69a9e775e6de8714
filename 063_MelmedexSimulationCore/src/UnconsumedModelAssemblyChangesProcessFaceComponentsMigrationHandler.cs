/*
 * Turns off the ProcessFaceComponents flag on each UnconsumedModelAssemblyChanges object found in
 * every simulation model container, for projects whose add-in persisted version is below 18.1.0.0.
 * Migrate checks that version, the first overload walks the model containers, and the second looks
 * up the objects by type name in one container and binds each before setting the flag.
 */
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
    /// Migrator for adding ProcessFaceComponents object stored in UnconsumedModelAssemblyChanges object.
    /// </summary>
    public static class UnconsumedModelAssemblyChangesProcessFaceComponentsMigrationHandler
    {
        /// <summary>
        /// Main entry point from Migration
        /// </summary>
        public static void Migrate(PersistenceContext context, Addin addin)
        {
            // forward requirement: force update to the lastest migration handler version
            System.Version version = new System.Version(18, 1, 0, 0);
            if (addin.PersistedVersion >= version)
            {
                return;
            }
            UpdateUnconsumedModelAssemblyChanges(context);
        }

        private static void UpdateUnconsumedModelAssemblyChanges(PersistenceContext context)
        {
            // Every model container is processed; a container with no matching objects is simply
            // left unchanged.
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

            // Objects are found by type name within this container only; a null result means there
            // is nothing to change.
            var modelTag1Ref = ProjectSchematicHelper.GetDataReferencesByType(context, modelContainerReference, "UnconsumedModelAssemblyChanges");

            if (modelTag1Ref == null)
                return;

            foreach (DataReference dataRef in modelTag1Ref)
            {
                // A reference that yields null here is skipped, so only bound objects get the flag
                // set.
                var dataObj = context.Project.TryBind<UnconsumedModelAssemblyChanges>(dataRef);
                if (dataObj != null)
                {
                    // Set to false for each bound object, whatever value it held before.
                    dataObj.ProcessFaceComponents = false;
                }
            }
        }
    }
}
