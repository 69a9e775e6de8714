// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        /// <summary>The last item, or the default when there is none.</summary>
        public static T TryLast<T>(this IEnumerable<T> items)
        {
            return items == null ? default(T) : items.LastOrDefault();
        }
    }
}
