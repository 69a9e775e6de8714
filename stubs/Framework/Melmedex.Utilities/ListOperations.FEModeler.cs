// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        /// <summary>A copy of the items, so the source may change while the copy is enumerated.</summary>
        public static List<T> Capture<T>(IEnumerable items)
        {
            return items.Cast<T>().ToList();
        }
    }
}
