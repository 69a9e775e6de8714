// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>Called when the project resumes the container from its storage, after its objects are read: each of its
        /// objects takes back the data pairs it added when saved (ProcessAugmentedPersistedData).</summary>
        public virtual void Load(IStorageObjectReader storage, PersistenceContext context)
        {
            foreach (DataObject data in GetAllDataObjects()) data.TakeBackPersistedPairs(context.CommandContext);
        }
    }
}
