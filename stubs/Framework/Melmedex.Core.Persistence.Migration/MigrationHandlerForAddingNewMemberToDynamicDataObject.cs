// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Adds a member to the dynamic data objects of an entity type when an older project is loaded.</summary>
    public partial class MigrationHandlerForAddingNewMemberToDynamicDataObject : MigrationHandlerBase
    {
        public MigrationHandlerForAddingNewMemberToDynamicDataObject(string name, string description, PersistenceScope scope, IEnumerable<string> targetContainerTypes, string entityType)
            : base(name, description, scope)
        {
            TargetContainerTypes = targetContainerTypes;
            EntityType = entityType;
        }

        public IEnumerable<string> TargetContainerTypes { get; private set; }
        public string EntityType { get; private set; }
    }
}
