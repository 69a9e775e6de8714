// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Exposes the execution mode of saved solution settings. Registered for projects saved by older versions.</summary>
    public partial class ReplacementExposeExecutionModeForSolutionSettingsEntity : MigrationHandler
    {
        private ReplacementExposeExecutionModeForSolutionSettingsEntity(string name, string containerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(name)
        {
            ContainerType = containerType;
            TargetFrameworkVersion = targetFrameworkVersion;
            TargetPersistableModelVersion = targetPersistableModelVersion;
        }

        public string ContainerType { get; private set; }
        public bool OnlyAddIfNoneExists { get; private set; }

        public static ReplacementExposeExecutionModeForSolutionSettingsEntity NewInstance<TOwner>(string containerType, Version targetFrameworkVersion, Version targetPersistableModelVersion, bool onlyAddIfNoneExists = false)
        {
            return new ReplacementExposeExecutionModeForSolutionSettingsEntity(Melmedex.Utilities.Owned.By<TOwner>("ReplacementExposeExecutionModeForSolutionSettingsEntity"), containerType, targetFrameworkVersion, targetPersistableModelVersion) { OnlyAddIfNoneExists = onlyAddIfNoneExists };
        }
    }
}
