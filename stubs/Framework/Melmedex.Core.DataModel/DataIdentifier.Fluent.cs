// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataIdentifier
    {
        /// <summary>The identifier as a type and name pair; the stand-in's identifiers carry no type.</summary>
        public TypeNamePair GetTypeNamePair() { return new TypeNamePair(null, Name); }
    }
}
