// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Replaces one value of an entity property in the named container types of an older project (e.g. an enum member renamed).</summary>
    public partial class EntityPropertyValueMigrationHandler : MigrationHandler
    {
        public EntityPropertyValueMigrationHandler(string name, PersistenceScope scope, IEnumerable<string> containerTypes, string entityType,
            string propertyName, object oldValue, object newValue)
            : this(name, scope, containerTypes, entityType, null, propertyName, oldValue, newValue)
        {
        }

        public EntityPropertyValueMigrationHandler(string name, PersistenceScope scope, IEnumerable<string> containerTypes, string entityType,
            string entityName, string propertyName, object oldValue, object newValue)
            : base(name)
        {
            Scope = scope;
            ContainerTypes = new List<string>(containerTypes);
            EntityType = entityType;
            EntityName = entityName;
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public PersistenceScope Scope { get; private set; }
        public List<string> ContainerTypes { get; private set; }
        public string EntityType { get; private set; }
        public string EntityName { get; private set; }
        public string PropertyName { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }
}
