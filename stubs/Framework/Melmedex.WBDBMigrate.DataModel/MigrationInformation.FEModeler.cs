// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.WBDBMigrate.DataModel
{
    public partial class MigrationInformation
    {
        public MigrationStatus Status { get; set; }

        /// <summary>The systems an add-in made from the item.</summary>
        public List<DataReference> SystemsCreatedByAddin { get; set; } = new List<DataReference>();
    }
}
