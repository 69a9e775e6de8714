// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Where a migration handler's visit of the saved objects is.</summary>
    public partial class XmlStorageVisitorContext
    {
    }
}
