// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>The object's entity type and name, by which its container finds it.</summary>
        public TypeNamePair GetTypeNamePair()
        {
            return new TypeNamePair(EntityType, Name);
        }
    }
}
