// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Changes a saved boolean property value of an entity type. Registered for projects saved by older versions.</summary>
    public partial class EntityPropertyBoolValueMigrationHandler : MigrationHandler
    {
        public EntityPropertyBoolValueMigrationHandler(string name, PersistenceScope scope, List<string> containerTypes, string entityType, string propertyName, string oldValue, string newValue)
            : base(name)
        {
            Scope = scope;
            ContainerTypes = containerTypes;
            EntityType = entityType;
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public PersistenceScope Scope { get; private set; }
        public List<string> ContainerTypes { get; private set; }
        public string EntityType { get; private set; }
        public string PropertyName { get; private set; }
        public string OldValue { get; private set; }
        public string NewValue { get; private set; }
    }
}
