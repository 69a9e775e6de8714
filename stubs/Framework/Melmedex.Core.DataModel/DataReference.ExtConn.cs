// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>A reference to an object by its identifier alone, not yet bound to a container.</summary>
        public static DataReference CreateUnbound(DataIdentifier id) { return new DataReference(null, id.Name, id.Type, id.Name) { DataIdentifier = id }; }
    }
}
