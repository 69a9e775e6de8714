// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Rewrites saved values of properties of an entity type, each through its own conversion.</summary>
    public partial class EntityPropertyValueProjectMigrationHandler : MigrationHandler
    {
        public EntityPropertyValueProjectMigrationHandler(string name, string description, PersistenceScope scope, IEnumerable<string> containerTypes, string entityType)
            : base(name)
        {
            Description = description;
            Scope = scope;
            ContainerTypes = new List<string>(containerTypes);
            EntityType = entityType;
        }

        public string Description { get; private set; }
        public PersistenceScope Scope { get; private set; }
        public List<string> ContainerTypes { get; private set; }
        public string EntityType { get; private set; }
        public Dictionary<string, Func<EntityPropertyValueMigrationInfo, EntityPropertyValueMigrationInfo>> ValueChanges { get; }
            = new Dictionary<string, Func<EntityPropertyValueMigrationInfo, EntityPropertyValueMigrationInfo>>();

        public void RegisterPropertyValueChange(string propertyName, Func<EntityPropertyValueMigrationInfo, EntityPropertyValueMigrationInfo> change)
        {
            ValueChanges[propertyName] = change;
        }

        /// <summary>The saved value of the property converted by its registered change, or the value itself.</summary>
        public string Migrate(string propertyName, string value)
        {
            Func<EntityPropertyValueMigrationInfo, EntityPropertyValueMigrationInfo> change;
            if (!ValueChanges.TryGetValue(propertyName, out change)) return value;
            return change(new EntityPropertyValueMigrationInfo { PropertyName = propertyName, PropertyValue = value }).PropertyValue;
        }
    }

    /// <summary>A saved property value handed to a conversion.</summary>
    public partial class EntityPropertyValueMigrationInfo
    {
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
    }
}
