// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Moves saved solution settings to their new namespace. Registered for projects saved by older versions.</summary>
    public partial class SolutionSettingsNamespaceChangeMigrationHandler : MigrationHandler
    {
        public SolutionSettingsNamespaceChangeMigrationHandler(string name, PersistenceScope scope, string containerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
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
