// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>What a migration handler gets while it visits the stored objects.</summary>
    public partial class XmlStorageVisitorContext
    {
    }
}
