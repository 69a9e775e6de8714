// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>Takes back the objects of an opened project as they were saved (under their saved names), in place of
        /// what their constructors added.</summary>
        internal void Restore(IEnumerable<DataObject> restored)
        {
            lock (objects)
            {
                objects.Clear();
                objects.AddRange(restored);
            }
        }
    }
}
