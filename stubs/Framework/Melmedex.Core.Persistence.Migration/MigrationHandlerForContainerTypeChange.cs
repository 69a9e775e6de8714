// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Changes the type of persisted containers from an old container type to a new one when an older project is loaded.</summary>
    public partial class MigrationHandlerForContainerTypeChange : MigrationHandler
    {
        public MigrationHandlerForContainerTypeChange(string name, PersistenceScope scope, string oldContainerType, string newContainerType)
            : base(name)
        {
            Scope = scope;
            OldContainerType = oldContainerType;
            NewContainerType = newContainerType;
        }

        public PersistenceScope Scope { get; private set; }
        public string OldContainerType { get; private set; }
        public string NewContainerType { get; private set; }
    }
}
