// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence.Migration
{
    public abstract partial class MigrationHandlerBase
    {
        /// <summary>The scope of the handler, under the name of its type.</summary>
        public PersistenceScope PersistenceScope { get { return Scope; } }
    }
}
