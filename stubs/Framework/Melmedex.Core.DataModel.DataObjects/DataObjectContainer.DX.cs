// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>Called when the project resumes the container from its storage, after its objects are read: its objects are
        /// loaded one by one, in their order, each taking back the data pairs it added when saved (ProcessAugmentedPersistedData)
        /// while the objects after it are not yet in the container (017's optimization model, taking back its context, refreshes
        /// its method object, which takes back its model after it).</summary>
        public virtual void Load(IStorageObjectReader storage, PersistenceContext context)
        {
            List<DataObject> loaded;
            lock (objects)
            {
                loaded = objects.ToList();
                if (!loaded.Any(o => o.PersistedPairs != null)) return;
                objects.Clear();
            }
            foreach (DataObject data in loaded)
            {
                lock (objects) objects.Add(data);
                data.TakeBackPersistedPairs(context.CommandContext);
            }
        }
    }
}
