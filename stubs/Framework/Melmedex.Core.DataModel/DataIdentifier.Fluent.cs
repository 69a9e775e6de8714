// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataIdentifier
    {
        /// <summary>The identifier as a type and name pair; its type is left out, so a container finds the object by name.</summary>
        public TypeNamePair GetTypeNamePair() { return new TypeNamePair(null, Name); }
    }
}
