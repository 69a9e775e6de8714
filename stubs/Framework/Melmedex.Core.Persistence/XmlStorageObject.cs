// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence
{
    /// <summary>A saved object of an XML project file, as a migration visitor meets it.</summary>
    public partial class XmlStorageObject
    {
    }
}
