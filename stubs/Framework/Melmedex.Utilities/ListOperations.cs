// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        public static bool IsEmpty<T>(this IEnumerable<T> items) { return !items.Any(); }

        public static T First<T>(IEnumerable<T> items) { return items.First(); }

        /// <summary>The one item of the list; throws where there are none or several.</summary>
        public static T GetSingleItem<T>(this IEnumerable<T> items) { return items.Single(); }
    }
}
