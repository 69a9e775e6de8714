// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Addins;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Migration of the solution settings entities of older projects.</summary>
    public static class SolutionSettingsMigration
    {
        /// <summary>Registers the handler that gives the containers of these types the job polling entities, for projects older than the version.</summary>
        public static void RegisterMigrationHandlersForJobPollingProperties(AddinLoadContext context, string addinType, PersistenceScope scope, List<string> containerTypes, Version version)
        {
            context.MigrationManager.RegisterMigrationHandler(new JobPollingPropertiesMigrationHandler(addinType + ":JobPollingProperties", scope, containerTypes) { TargetPersistableModelVersion = version });
        }

        private sealed class JobPollingPropertiesMigrationHandler : MigrationHandler
        {
            public JobPollingPropertiesMigrationHandler(string name, PersistenceScope scope, List<string> containerTypes) : base(name)
            {
                Scope = scope;
                ContainerTypes = containerTypes;
            }

            public PersistenceScope Scope { get; private set; }
            public List<string> ContainerTypes { get; private set; }
        }
    }
}
