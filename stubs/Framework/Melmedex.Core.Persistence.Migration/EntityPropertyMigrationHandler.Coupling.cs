// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class EntityPropertyMigrationHandler
    {
        public EntityPropertyMigrationHandler(string name, string description, PersistenceScope scope, IEnumerable<string> containerTypes, string entityType)
            : this(name, description, scope, containerTypes.ToList(), entityType)
        {
        }
    }
}
