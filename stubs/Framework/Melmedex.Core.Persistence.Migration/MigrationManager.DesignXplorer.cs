// Stand-in of the host framework (see README): written from part 017's calls.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationManager
    {
        /// <summary>Properties a migration removed from stored entities, by entity.</summary>
        public Dictionary<DataReference, List<string>> DeletedProperties { get; } = new Dictionary<DataReference, List<string>>();

        /// <summary>Containers a migration removed: the schematic no longer refers to them.</summary>
        public HashSet<string> RemovedContainers { get; } = new HashSet<string>();

        /// <summary>Stored references a migration removed from the reference cache.</summary>
        public HashSet<string> RemovedDataReferences { get; } = new HashSet<string>();

        public void SignalPersistedEntityPropertiesDeleted(DataReference entity, IEnumerable<string> properties)
        {
            List<string> known;
            if (!DeletedProperties.TryGetValue(entity, out known)) DeletedProperties[entity] = known = new List<string>();
            known.AddRange(properties);
        }

        public void RemoveDataContainerReferenceFromSchematic(IEnumerable<string> containers)
        {
            RemovedContainers.UnionWith(containers);
        }

        public void DeleteDataReferenceFromDataReferenceCache(PersistentDataId id)
        {
            RemovedDataReferences.Add(id.Id);
        }
    }
}
