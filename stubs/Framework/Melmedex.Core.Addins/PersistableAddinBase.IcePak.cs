// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Addins
{
    public abstract partial class PersistableAddinBase
    {
        /// <summary>Brings data saved by an older version of the add-in up to date; nothing by default.</summary>
        public virtual void Migrate(PersistenceContext context, PersistenceScope scope) { }
    }
}
