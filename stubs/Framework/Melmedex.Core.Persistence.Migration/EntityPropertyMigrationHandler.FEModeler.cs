// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class EntityPropertyMigrationHandler
    {
        public List<string> PropertiesToDelete { get; } = new List<string>();

        public void AddPropertyToDelete(string name) { if (!PropertiesToDelete.Contains(name)) PropertiesToDelete.Add(name); }
    }
}
