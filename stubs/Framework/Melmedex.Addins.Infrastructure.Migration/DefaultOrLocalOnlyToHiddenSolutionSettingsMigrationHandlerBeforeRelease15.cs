// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Replaces local-only solution settings by hidden polling solve settings. Registered for projects saved by older versions.</summary>
    public partial class DefaultOrLocalOnlyToHiddenSolutionSettingsMigrationHandlerBeforeRelease15 : MigrationHandler
    {
        public DefaultOrLocalOnlyToHiddenSolutionSettingsMigrationHandlerBeforeRelease15(string name, PersistenceScope scope, string containerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(name)
        {
            Scope = scope;
            ContainerType = containerType;
            TargetFrameworkVersion = targetFrameworkVersion;
            TargetPersistableModelVersion = targetPersistableModelVersion;
        }

        public PersistenceScope Scope { get; private set; }
        public string ContainerType { get; private set; }
    }
}
