// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationManager
    {
        private readonly Dictionary<DataReference, Dictionary<string, string>> renamedProperties = new Dictionary<DataReference, Dictionary<string, string>>();

        public void SignalPersistedEntityPropertiesRenamed(DataReference entity, Dictionary<string, string> renames)
        {
            Dictionary<string, string> known;
            if (!renamedProperties.TryGetValue(entity, out known)) renamedProperties[entity] = known = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> rename in renames) known[rename.Key] = rename.Value;
        }
    }
}
