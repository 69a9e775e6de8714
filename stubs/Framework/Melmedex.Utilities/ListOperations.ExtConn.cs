// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        public static int Count<T>(IEnumerable<T> items) { return items.Count(); }

        /// <summary>The first item, or the default where there is none.</summary>
        public static T TryFirst<T>(this IEnumerable<T> items) { return items.FirstOrDefault(); }
    }
}
