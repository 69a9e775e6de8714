// Stand-in of the host framework (see README): written from part 017's calls.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        /// <summary>The item at that index, or the default when the list is null or shorter.</summary>
        public static T TryItemAt<T>(int index, IEnumerable<T> items)
        {
            return items == null || index < 0 ? default(T) : items.Skip(index).FirstOrDefault();
        }

        public static T TryItemAt<T>(uint index, IEnumerable<T> items)
        {
            return TryItemAt((int)index, items);
        }
    }
}
