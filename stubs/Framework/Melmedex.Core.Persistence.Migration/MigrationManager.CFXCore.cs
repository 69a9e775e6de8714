// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationManager
    {
        /// <summary>The data of the project being migrated, by its persistent id.</summary>
        public Dictionary<string, DataIdentifier> PersistentIds { get; } = new Dictionary<string, DataIdentifier>();

        /// <summary>The entity types renamed while migrating: (container type, old type) to new type.</summary>
        public Dictionary<KeyValuePair<string, string>, string> RenamedEntityTypes { get; } = new Dictionary<KeyValuePair<string, string>, string>();

        /// <summary>A reference to the data of that persistent id, not bound to an object; null where the project holds none.</summary>
        public DataReference GetUnboundDataReference(PersistentDataId id)
        {
            DataIdentifier identifier;
            return id != null && PersistentIds.TryGetValue(id.Id, out identifier) ? DataReference.CreateUnbound(identifier) : null;
        }

        /// <summary>The persistent id of the data, or null.</summary>
        public PersistentDataId GetPersistentId(DataIdentifier identifier)
        {
            string id = PersistentIds.Where(p => p.Value == identifier).Select(p => p.Key).FirstOrDefault();
            return id == null ? null : new PersistentDataId(id);
        }

        public void SignalPersistedEntityTypeChanged(string containerType, string oldType, string newType)
        {
            RenamedEntityTypes[new KeyValuePair<string, string>(containerType, oldType)] = newType;
        }
    }
}
