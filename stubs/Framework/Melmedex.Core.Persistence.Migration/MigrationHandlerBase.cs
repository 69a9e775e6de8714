// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>
    /// A migration handler that visits the saved objects one by one: Visit returns true to go on
    /// into an object's children.
    /// </summary>
    public abstract partial class MigrationHandlerBase : MigrationHandler
    {
        protected MigrationHandlerBase(string name, string description, PersistenceScope scope)
            : base(name)
        {
            Description = description;
            Scope = scope;
        }

        public string Description { get; private set; }
        public PersistenceScope Scope { get; private set; }
        public string FullyQualifiedHandlerName { get { return Name; } }

        public virtual bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            return true;
        }
    }
}
