// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>A migration handler that visits an older project's stored objects and rewrites them.</summary>
    public abstract partial class MigrationHandlerBase : MigrationHandler
    {
        protected MigrationHandlerBase(string name, PersistenceScope scope) : this(name, null, scope) { }

        protected MigrationHandlerBase(string name, string description, PersistenceScope scope) : base(name)
        {
            Description = description;
            Scope = scope;
        }

        public string Description { get; private set; }
        public PersistenceScope Scope { get; private set; }

        /// <summary>Returns whether the visitor goes on into the object's children.</summary>
        public virtual bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            return false;
        }
    }
}
