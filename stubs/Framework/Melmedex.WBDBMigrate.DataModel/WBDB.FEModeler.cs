// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.WBDBMigrate.Parameters;

namespace Melmedex.WBDBMigrate.DataModel
{
    public partial class WBDB
    {
        /// <summary>The legacy project's parameters.</summary>
        public ParameterMigration ParameterMigration { get; } = new ParameterMigration();
    }
}
