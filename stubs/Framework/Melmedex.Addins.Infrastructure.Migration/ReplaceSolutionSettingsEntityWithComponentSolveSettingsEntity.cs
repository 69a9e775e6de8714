// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Replaces saved solution settings by component solve settings. Registered for projects saved by older versions.</summary>
    public partial class ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity : MigrationHandler
    {
        private ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity(string name, string containerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(name)
        {
            ContainerType = containerType;
            TargetFrameworkVersion = targetFrameworkVersion;
            TargetPersistableModelVersion = targetPersistableModelVersion;
        }

        public string ContainerType { get; private set; }
        public bool OnlyAddIfNoneExists { get; private set; }

        public static ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity NewInstance<TOwner>(string containerType, Version targetFrameworkVersion, Version targetPersistableModelVersion, bool onlyAddIfNoneExists = false)
        {
            return new ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity(Melmedex.Utilities.Owned.By<TOwner>("ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity"), containerType, targetFrameworkVersion, targetPersistableModelVersion) { OnlyAddIfNoneExists = onlyAddIfNoneExists };
        }
    }
}
