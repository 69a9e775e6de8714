// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>A migration handler that visits the stored objects of an older project, depth first.</summary>
    public abstract partial class MigrationHandlerBase : MigrationHandler
    {
        protected MigrationHandlerBase(string name, string description, PersistenceScope scope) : base(name)
        {
            Description = description;
            Scope = scope;
        }

        public string Description { get; private set; }
        public PersistenceScope Scope { get; private set; }

        /// <summary>The manager the handler is registered with.</summary>
        public MigrationManager MigrationManager { get; internal set; }

        /// <summary>Visits the object; true to visit its children too.</summary>
        public virtual bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context) { return true; }
    }
}
