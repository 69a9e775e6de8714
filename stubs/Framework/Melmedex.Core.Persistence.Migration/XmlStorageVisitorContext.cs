// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>What a migration visitor is told about the project being migrated.</summary>
    public partial class XmlStorageVisitorContext
    {
        public XmlStorageVisitorContext(PersistenceContext persistenceContext)
        {
            PersistenceContext = persistenceContext;
        }

        public PersistenceContext PersistenceContext { get; private set; }
    }
}
