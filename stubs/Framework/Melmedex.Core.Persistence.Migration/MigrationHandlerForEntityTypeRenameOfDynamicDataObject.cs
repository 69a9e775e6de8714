// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Renames the entity type of dynamic data objects in the given container types when an older project is loaded.</summary>
    public partial class MigrationHandlerForEntityTypeRenameOfDynamicDataObject : MigrationHandler
    {
        public MigrationHandlerForEntityTypeRenameOfDynamicDataObject(string name, PersistenceScope scope, string[] containerTypes, string oldEntityType, string newEntityType)
            : base(name)
        {
            Scope = scope;
            ContainerTypes = new List<string>(containerTypes);
            OldEntityType = oldEntityType;
            NewEntityType = newEntityType;
        }

        public PersistenceScope Scope { get; private set; }
        public List<string> ContainerTypes { get; private set; }
        public string OldEntityType { get; private set; }
        public string NewEntityType { get; private set; }
    }
}
