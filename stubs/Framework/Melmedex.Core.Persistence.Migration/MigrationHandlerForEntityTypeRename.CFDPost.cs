// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationHandlerForEntityTypeRename
    {
        public MigrationHandlerForEntityTypeRename(string source, string description, PersistenceScope scope, IEnumerable<string> appliesToModelClasses, string oldEntityTypeName, string newEntityTypeName)
            : this(source, scope, appliesToModelClasses.ToList(), oldEntityTypeName, newEntityTypeName)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }
}
