// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationManager
    {
        /// <summary>Identifiers that stored references give under an old name, by that name.</summary>
        public Dictionary<DataIdentifier, DataIdentifier> RenamedDataIdentifiers { get; } = new Dictionary<DataIdentifier, DataIdentifier>();

        /// <summary>Stored references to the old identifier are read as references to the new one.</summary>
        public void ChangeDataIdentifierForDataReferenceCache(DataIdentifier oldIdentifier, DataIdentifier newIdentifier)
        {
            RenamedDataIdentifiers[oldIdentifier] = newIdentifier;
        }
    }
}
