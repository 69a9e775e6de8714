// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Removes a property that entities of a type no longer have from projects saved between two versions.</summary>
    public class RemoveEntityPropertyMigrationHandler : MigrationHandler
    {
        public RemoveEntityPropertyMigrationHandler(string name, PersistenceScope scope, string containerType, string entityType, string propertyName, Version fromVersion, Version targetVersion)
            : base(name)
        {
            Scope = scope;
            ContainerType = containerType;
            EntityType = entityType;
            PropertyName = propertyName;
            FromVersion = fromVersion;
            TargetPersistableModelVersion = targetVersion;
        }

        public PersistenceScope Scope { get; private set; }
        public string ContainerType { get; private set; }
        public string EntityType { get; private set; }
        public string PropertyName { get; private set; }
        public Version FromVersion { get; private set; }
    }
}
