// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Renames saved properties of an entity type. Registered for projects saved by older versions.</summary>
    public partial class EntityPropertyMigrationHandler : MigrationHandler
    {
        public EntityPropertyMigrationHandler(string name, string description, PersistenceScope scope, List<string> containerTypes, string entityType)
            : base(name)
        {
            Description = description;
            Scope = scope;
            ContainerTypes = containerTypes;
            EntityType = entityType;
            PropertiesToRename = new Dictionary<string, string>();
        }

        public string Description { get; private set; }
        public PersistenceScope Scope { get; private set; }
        public List<string> ContainerTypes { get; private set; }
        public string EntityType { get; private set; }
        public Dictionary<string, string> PropertiesToRename { get; private set; }

        public void AddPropertyToRename(string oldName, string newName) { PropertiesToRename[oldName] = newName; }
    }
}
