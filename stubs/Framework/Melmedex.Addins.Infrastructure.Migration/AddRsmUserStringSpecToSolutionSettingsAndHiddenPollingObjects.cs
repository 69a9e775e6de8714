// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Adds the RSM user string to saved solve settings. Registered for projects saved by older versions.</summary>
    public partial class AddRsmUserStringSpecToSolutionSettingsAndHiddenPollingObjects : MigrationHandler
    {
        public AddRsmUserStringSpecToSolutionSettingsAndHiddenPollingObjects(string name, PersistenceScope scope, string containerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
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
