// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>What a migration visit knows of the saved file it walks.</summary>
    public partial class XmlStorageVisitorContext
    {
        public XmlStorageVisitorContext(PersistenceScope scope) { Scope = scope; }
        public PersistenceScope Scope { get; private set; }
    }
}
