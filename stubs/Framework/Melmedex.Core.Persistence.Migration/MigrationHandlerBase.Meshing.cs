// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Persistence.Migration
{
    public abstract partial class MigrationHandlerBase
    {
        /// <summary>Called when the visitor leaves an object, after its children.</summary>
        public virtual void EndVisit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
        }
    }
}
