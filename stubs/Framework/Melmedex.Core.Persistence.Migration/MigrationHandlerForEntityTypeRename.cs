// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Renames a persisted container type and its entity types when an older project is loaded.</summary>
    public partial class MigrationHandlerForEntityTypeRename : MigrationHandler
    {
        public MigrationHandlerForEntityTypeRename(string name, PersistenceScope scope, List<string> entityTypes, string oldContainerType, string newContainerType)
            : base(name)
        {
            Scope = scope;
            EntityTypes = entityTypes;
            OldContainerType = oldContainerType;
            NewContainerType = newContainerType;
        }

        public PersistenceScope Scope { get; private set; }
        public List<string> EntityTypes { get; private set; }
        public string OldContainerType { get; private set; }
        public string NewContainerType { get; private set; }
    }
}
