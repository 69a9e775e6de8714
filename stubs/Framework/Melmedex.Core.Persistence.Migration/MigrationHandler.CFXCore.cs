// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Persistence.Migration
{
    public abstract partial class MigrationHandler
    {
        /// <summary>Visits one stored object of an older project; true where the handler changed it.</summary>
        public virtual bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context) { return false; }

        /// <summary>The handler's full name, as its messages give it.</summary>
        public string FullyQualifiedHandlerName { get { return Name; } }
    }
}
