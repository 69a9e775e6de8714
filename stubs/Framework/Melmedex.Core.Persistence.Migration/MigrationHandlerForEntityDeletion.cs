// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Removes the entities of a type from containers of the given types when an older project is loaded.</summary>
    public partial class MigrationHandlerForEntityDeletion : MigrationHandler
    {
        public MigrationHandlerForEntityDeletion(string name, string description, PersistenceScope scope, IEnumerable<string> containerTypes, string entityType)
            : base(name)
        {
            Description = description;
            Scope = scope;
            ContainerTypes = containerTypes.ToList();
            EntityType = entityType;
        }

        public string Description { get; private set; }
        public PersistenceScope Scope { get; private set; }
        public List<string> ContainerTypes { get; private set; }
        public string EntityType { get; private set; }
    }
}
