// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    /// <summary>An id of a data object that stays the same when the project is saved and opened again.</summary>
    public partial class PersistentDataId
    {
        public PersistentDataId(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }
}
