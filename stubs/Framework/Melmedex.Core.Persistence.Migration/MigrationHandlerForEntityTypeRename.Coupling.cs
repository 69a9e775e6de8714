// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationHandlerForEntityTypeRename
    {
        public MigrationHandlerForEntityTypeRename(string name, PersistenceScope scope, IEnumerable<string> entityTypes, string oldContainerType, string newContainerType)
            : this(name, scope, entityTypes.ToList(), oldContainerType, newContainerType)
        {
        }
    }
}
