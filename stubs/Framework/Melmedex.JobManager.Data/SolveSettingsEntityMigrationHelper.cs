// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Addins;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.JobManager.Data
{
    public static partial class SolveSettingsEntityMigrationHelper
    {
        /// <summary>Registers the handler that drops the solve manager and queue from saved solve settings of the entity type.</summary>
        public static void RegisterMigrationHandlerToRemoveSolveManagerAndQueue(AddinLoadContext context, string name, string entityType, PersistenceScope scope, string[] containerTypes, Version targetVersion)
        {
            var handler = new EntityPropertyMigrationHandler(name, "Remove the solve manager and queue of " + entityType, scope, new System.Collections.Generic.List<string>(containerTypes), entityType)
            {
                TargetFrameworkVersion = targetVersion,
                TargetPersistableModelVersion = targetVersion
            };
            context.MigrationManager.RegisterMigrationHandler(handler);
        }
    }
}
