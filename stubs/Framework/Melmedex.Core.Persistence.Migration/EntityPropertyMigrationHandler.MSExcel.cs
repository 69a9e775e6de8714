// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class EntityPropertyMigrationHandler
    {
        /// <summary>The properties dropped from the entities' saved data.</summary>
        public List<string> PropertiesToDelete { get; } = new List<string>();

        public void AddPropertyToDelete(string name) { PropertiesToDelete.Add(name); }
    }
}
