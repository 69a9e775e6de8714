/*
 * Adds external model output provider data objects to each simulation results container of a
 * project whose add-in persisted version is below 3.13.0.0. Migrate checks that version; the first
 * overload then walks every container of the results type, and the second binds each one through
 * the project with a key constant, looks up its system type and passes its analysis, physics and
 * solver types to the helper that creates the objects.
 */
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Scripting;
using Melmedex.Simulation.Core.Commands;
using ResultDataModel = Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Migrator for adding ExternalModelOutputProviderForResult object.
    /// If the persisted version is less than 3.13, it will automatically add ExternalModelOutputProviderForResult object
    /// when the file is loaded in GUI. 
    /// </summary>
    public class ExternalModelOutputProviderForResultMigrator
    {
        /// <summary>
        /// Main entry point from Migration
        /// </summary>
        public static void Migrate(PersistenceContext context, Addin addin)
        {
            System.Version version = new System.Version(3, 13, 0, 0);
            if (addin.PersistedVersion >= version)
            {
                return;
            }
            UpdateExternalModelOutputProviderForResult(context);
        }

        private static void UpdateExternalModelOutputProviderForResult(PersistenceContext context)
        {
            // Each results container is handled on its own, so one that is skipped below does not
            // stop the rest.
            foreach(DataContainerReference resultContainerReference in context.CommandContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationResults"))
            {
                UpdateExternalModelOutputProviderForResult(context.CommandContext, resultContainerReference);
            }
        }

        private static void UpdateExternalModelOutputProviderForResult(IFullContext context, DataContainerReference resultContainerReference)
        {
            if (context == null || resultContainerReference == null)
            {
                // A null context or reference is skipped instead of failing the whole migration.
                return;
            }

            var resultContainer = context.Project.GetContainerObject(resultContainerReference, ResultDataModel.StringConstants.SimulationStringConstants.szMagicKey) as DataObjectContainer;
            // get data container from result container
            if (resultContainer == null)
            {
                // A reference that does not bind to a DataObjectContainer is skipped with nothing
                // created.
                return;
            }

            // GetSystemType with dataContainerReference
            var systemType = Addin.GetSystemType(context, resultContainerReference);
            if (systemType == null)
            {
                // Without a system type the analysis, physics and solver types are unknown, so no
                // objects are created for this container.
                return;
            }
            string analysisType = systemType.AnalysisType;
            string physicsType = systemType.PhysicsType;
            string solverType = systemType.SolverType;
            // The helper gets the bound container and the three type strings taken from the system
            // type.
            ExternalModelOutputProviderHelper.CreateDataObjectsForExternalModelOutputProvider(context, resultContainer, analysisType, physicsType, solverType);
        }
    }
}
